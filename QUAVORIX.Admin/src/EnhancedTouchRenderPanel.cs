/*
 * Provides a layout-editing overlay that sits over an owner panel, shows a captured image of that
 * panel as its background, and lets the user select, drag, resize, align, create, copy and paste
 * layout controls. The mouse handlers branch on CurrentMode: a press records the point and the
 * selection, a move drags a temporary preview control or stretches a rectangle, and a release
 * commits or discards the result and usually returns to Normal. Positions and sizes are snapped to
 * GridSize with integer division, and each change is checked with the parent form's
 * IsInValidPosition. After a committed change RepaintBackground recaptures the owner panel so the
 * overlay shows the new layout.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.GraphicsHelper;
using QUAVORIX.Translation;
using QUAVORIX.Utilities.Win;
using QUAVORIX.Admin.Components;

#endregion

namespace QUAVORIX.Admin
{
    /// <summary>
    /// Real controls stay in ownerPanel, while previews being dragged, copied or pasted become
    /// children of this panel. The mouse handlers share state only through the fields below, so a
    /// mode set in one handler decides what the next OnMouseMove and OnMouseUp do. StartMove is one
    /// example of a method that sets such a mode. Hit tests, validity checks and property copying
    /// go to parentForm, and its ControlResized is called after each accepted move, resize or
    /// creation.
    /// </summary>
    public class EnhancedTouchRenderPanel : Panel
    {
        #region Private Fields

        /// <summary>
        /// Panel whose controls are edited. Its client coordinates are used for cursor positions,
        /// selection boxes and new-control rectangles, and its window handle is what the background
        /// image is captured from.
        /// </summary>
        private readonly Panel ownerPanel;
        /// <summary>
        /// Form that owns the toolbar buttons toggled here and answers hit tests, validity checks
        /// and property copying.
        /// </summary>
        private readonly EnhancedTouchKeyboardForm parentForm;
        /// <summary>
        /// Clipboard used by CopySelectedControls and PasteControls. It is assigned from outside
        /// this class, and both methods do nothing while it is null.
        /// </summary>
        internal EnhancedClipboard PanelClipboard;
        /// <summary>
        /// Check images drawn in the corner of selection rectangles. They stay null if resource
        /// loading fails, and DrawFocusRectangle then draws the rectangles without them.
        /// </summary>
        private Bitmap greenCheck;
        private Bitmap blueCheck;

        /// <summary>
        /// Side of each square grab handle in pixels. Handles, and the areas that count as hitting
        /// them, extend GrabSize / 2 = 9 pixels on each side of a corner.
        /// </summary>
        private const int GrabSize = 18;

        /// <summary>
        /// Corner being dragged in the current resize. It is decided once per drag from the
        /// mouse-down point and reset to None at the end of OnMouseUp.
        /// </summary>
        private GrabCorners selectedGrabCorner;
        /// <summary>
        /// Cursor position at the last press, in ownerPanel client coordinates. It is used for
        /// grab-corner tests and as the target point in CopyGraphicalProperties mode.
        /// </summary>
        private Point MouseDownCursorPosition;
        /// <summary>
        /// Anchor of the Alt rubber-band selection. SelectionBoxRectangle is rebuilt from it and
        /// the current cursor on each move, and both are reset once OnMouseUp has used the box.
        /// </summary>
        private Point SelectionBoxStartPoint;
        private Rectangle SelectionBoxRectangle;
        /// <summary>
        /// Preview shown on this panel while one control is moved, resized or copied. A non-null
        /// value means a drag is in progress, and OnMouseUp removes, disposes and clears it.
        /// </summary>
        private FakeControlClass fakeControl;
        /// <summary>
        /// Identifier of the control being copied, taken in StartMove from the source's KeyID,
        /// PanelID, GraphicID, PosAbcAreaID or PosDeviceAreaID. It is passed to the parent form's
        /// matching copy method once the copy is placed.
        /// </summary>
        private int copyControlSourceID;
        /// <summary>
        /// Bounds of a control being drawn or copied. A zero Location with zero size, as set by
        /// StartDrawControl, marks that no drawing has started yet.
        /// </summary>
        private Rectangle newControlRectangle;
        /// <summary>
        /// Snapped point where drawing a new control started; the rectangle is stretched from it in
        /// whichever direction the cursor goes.
        /// </summary>
        private Point newControlStartCoords;
        /// <summary>
        /// Offset between the screen cursor and the selected control's Left/Top, taken in
        /// EnableButtonsOnSelection. Subtracting it from a later screen cursor position gives the
        /// original Left/Top plus the mouse travel, so the screen origin cancels out. Example: Left
        /// 100 and cursor X 700 at the press give an offset of 600. A later cursor X of 735 then
        /// gives 135, snapped to 130.
        /// </summary>
        private Point relativeStartMovePosition = new Point(0, 0);
        /// <summary>
        /// When false, OnMouseMove only passes the event to the base class, so no drag, resize,
        /// rubber band or paste tracking happens.
        /// </summary>
        private bool moveResizeEnabled = true;
        /// <summary>
        /// Cursor shown in CopyGraphicalProperties mode; it stays Default if the resource image
        /// cannot be loaded.
        /// </summary>
        private Cursor CopyFormatCursor = Cursors.Default;

        #endregion

        #region Nested Types

        /// <summary>
        /// Editing state that selects the branch taken in each mouse handler. Creation modes are
        /// entered through the StartDraw methods, copy modes through StartMove when Control is
        /// held, and PasteFromClipboard through PasteControls. Each creation, copy and paste branch
        /// of OnMouseUp sets the mode back to Normal. CopyGraphicalProperties lasts until
        /// CancelCopyGraphicalProperties.
        /// </summary>
        public enum CurrentModes
        {
            Normal = 0,
            NewButtonCreation = 1,
            NewInfoCreation = 2,
            ButtonCopy = 3,
            InfoCopy = 4,
            SellingListCreation = 5,
            OperatorDisplayCreation = 6,
            PrintButtonsCreation = 7,
            PasteFromClipboard = 8,
            NewGraphicCreation = 9,
            GraphicCopy = 10,
            CopyGraphicalProperties = 11,
            NewAcbCreation = 12,
            AbcAreaCopy = 13,
            NewDeviceAreaCreation = 14,
            DeviceAreaCopy = 15,
        }

        /// <summary>
        /// Handle under the cursor. None means the press was not on a handle, so a drag moves the
        /// control instead of resizing it.
        /// </summary>
        private enum GrabCorners
        {
            None = 0,
            TopLeft = 1,
            TopRight = 2,
            BottomLeft = 3,
            BottomRight = 4,
        }
        /// <summary>
        /// Left edge, center or right edge of the reference control that AlignHorizontal lines the
        /// other controls up with.
        /// </summary>
        public enum HorizontalAlignments
        {
            Left = 0,
            Middle = 1,
            Right = 2,
        }

        /// <summary>
        /// Direction of one grid step in MoveResizeSelectedControlsOnGrid. When resizing, Up and
        /// Left shrink the control, and Down and Right grow it.
        /// </summary>
        internal enum MovementDirections
        {
            Up = 0,
            Left = 1,
            Down = 2,
            Right = 3,
        }
        /// <summary>
        /// Top edge, center or bottom edge of the reference control that AlignVertical lines the
        /// other controls up with.
        /// </summary>
        public enum VerticalAlignments
        {
            Top = 0,
            Middle = 1,
            Bottom = 2,
        }

        /// <summary>
        /// Selected control plus its Location and Size at the moment it was added to the selection.
        /// OnMouseUp uses these to put a control back when a drag ends in an invalid position.
        /// </summary>
        public class SelectedControlData
        {
            #region Public Fields

            public Control Control;
            public Size InitialSize;
            public Point InitialLocation;

            #endregion

            #region Constructors

            public SelectedControlData(Control c, Point l, Size s)
            {
                Control = c;
                InitialLocation = l;
                InitialSize = s;
            }

            #endregion
        }

        /// <summary>
        /// Ordered selection without duplicates, compared by reference. The last item added is the
        /// reference for the align and same-size operations, and it is drawn in different colors
        /// when several controls are selected.
        /// </summary>
        public class SelectedControlList
        {
            #region Private Fields

            private readonly List<SelectedControlData> list = new List<SelectedControlData>();

            #endregion

            #region Public Properties

            public int Count
            {
                get
                {
                    return this.list.Count;
                }
            }

            public Control this[int i]
            {
                get
                {
                    return this.list[i].Control;
                }
            }

            /// <summary>
            /// Builds a new list on every call, so callers may move controls while iterating the
            /// result. Reading it repeatedly inside a loop allocates a list each time.
            /// </summary>
            public List<Control> Controls
            {
                get
                {
                    var result = new List<Control>();
                    foreach (SelectedControlData data in this.list)
                        result.Add(data.Control);

                    return result;
                }
            }

            #endregion

            #region Public Methods

            public void Clear()
            {
                this.list.Clear();
            }

            /// <summary>
            /// Adds a control only if it is not already present. The Location and Size snapshot is
            /// taken now, not when a later drag starts.
            /// </summary>
            public void AddItem(Control c)
            {
                if (this.IndexOf(c) >= 0)
                    return;
                var newData = new SelectedControlData(c, c.Location, c.Size);
                this.list.Add(newData);
            }

            /// <summary>
            /// Toggles membership, so a Shift-click on a control that is already selected deselects
            /// it.
            /// </summary>
            public void AddRemoveItem(Control c)
            {
                int index = this.IndexOf(c);
                if (index < 0)
                {
                    var newData = new SelectedControlData(c, c.Location, c.Size);
                    this.list.Add(newData);
                }
                else
                {
                    this.list.RemoveAt(index);
                }
            }

            /// <summary>
            /// Linear search by reference identity; returns -1 when the control is not in the list.
            /// </summary>
            public int IndexOf(Control c)
            {
                for (int i = 0; i < this.list.Count; i++)
                {
                    if (ReferenceEquals(this.list[i].Control, c))
                        return i;
                }

                return -1;
            }

            public SelectedControlData GetItem(int index)
            {
                return this.list[index];
            }

            #endregion
        }

        /// <summary>
        /// Wraps a preview control and forwards DrawInvalid, DrawFocusRectangle and SetVisible to
        /// it when it implements the matching interface. For other controls the getters return
        /// false, the setters do nothing and SetVisible falls back to Control.Visible, so callers
        /// need not test the type.
        /// </summary>
        public class FakeControlClass
        {
            #region Public Fields

            public Control Control;

            #endregion

            #region Constructors

            public FakeControlClass(Control ctrl)
            {
                this.Control = ctrl;
            }

            #endregion

            #region Public Properties

            public bool DrawInvalid
            {
                get
                {
                    if (typeof(IMoveableControl).IsAssignableFrom(this.Control.GetType()))
                        return ((IMoveableControl)this.Control).DrawInvalid;
                    return false;
                }

                set
                {
                    if (typeof(IMoveableControl).IsAssignableFrom(this.Control.GetType()))
                        ((IMoveableControl)this.Control).DrawInvalid = value;
                }
            }

            public bool DrawFocusRectangle
            {
                get
                {
                    if (typeof(ICopyAndPasteControl).IsAssignableFrom(this.Control.GetType()))
                        return ((ICopyAndPasteControl)this.Control).DrawFocusRectangle;
                    return false;
                }

                set
                {
                    if (typeof(ICopyAndPasteControl).IsAssignableFrom(this.Control.GetType()))
                        ((ICopyAndPasteControl)this.Control).DrawFocusRectangle = value;
                }
            }

            #endregion

            #region Public Methods

            public void SetVisible(bool visible)
            {
                if (typeof(IMoveableControl).IsAssignableFrom(this.Control.GetType()))
                    ((IMoveableControl)this.Control).SetVisible(visible);
                else
                    this.Control.Visible = visible;
            }

            #endregion
        }

        /// <summary>
        /// Snapshot of one control's location and size taken at construction; PerformUndo writes
        /// both back.
        /// </summary>
        private class UndoMoveResize
        {
            private readonly Control UndoControl;
            private Point originalLocation;
            private Size originalSize;

            public UndoMoveResize(Control ctrl)
            {
                this.UndoControl = ctrl;
                this.originalLocation = new Point(ctrl.Left, ctrl.Top);
                this.originalSize = new Size(ctrl.Width, ctrl.Height);
            }

            public void PerformUndo()
            {
                this.UndoControl.Location = new Point(this.originalLocation.X, this.originalLocation.Y);
                this.UndoControl.Size = new Size(this.originalSize.Width, this.originalSize.Height);
            }
        }
        /// <summary>
        /// Orders controls by ascending Left, so a group can be processed from left to right.
        /// </summary>
        private class ControlHorizontalComparer : IComparer<Control>
        {
            public int Compare(Control x, Control y)
            {
                return x.Left - y.Left;
            }
        }
        /// <summary>
        /// Orders controls by ascending Top, so a group can be processed from top to bottom.
        /// </summary>
        private class ControlVerticalComparer : IComparer<Control>
        {
            public int Compare(Control x, Control y)
            {
                return x.Top - y.Top;
            }
        }
        #endregion

        #region Public Fields

        /// <summary>
        /// Current editing state; it is public, so the owning form can read it or set it directly.
        /// </summary>
        public CurrentModes CurrentMode;
        /// <summary>
        /// Modifier flags read by the mouse handlers. Nothing in this class assigns them, so the
        /// owner must keep them in step with the keyboard. ShiftDown adds to the selection,
        /// ControlDown turns a drag into a copy, and AltDown starts a rubber-band selection.
        /// </summary>
        public bool ShiftDown;
        public bool ControlDown;
        public bool AltDown;
        /// <summary>
        /// Current selection. In copy modes it holds only the preview control.
        /// </summary>
        public SelectedControlList SelectedControls = new SelectedControlList();

        /// <summary>
        /// Grid step in pixels, shared by every instance. Snapping uses integer division, which
        /// rounds toward zero: 47 becomes 40, and -15 becomes -10.
        /// </summary>
        public static int GridSize = 10;

        #endregion

        #region Public Properties

        public bool MoveResizeEnabled
        {
            get
            {
                return this.moveResizeEnabled;
            }
            set
            {
                this.moveResizeEnabled = value;
            }
        }

        #endregion

        /// <summary>
        /// Takes the first background image from the owner panel's window and loads three embedded
        /// images. The copy-format image is drawn into a 55 by 25 bitmap, and that bitmap's icon
        /// handle becomes CopyFormatCursor. Any exception while loading is caught and ignored, so
        /// the cursor stays Default and any check bitmap not yet loaded stays null.
        /// </summary>
        public EnhancedTouchRenderPanel(Panel owner, EnhancedTouchKeyboardForm ownerForm, bool isPocketPC)
        {
            this.ownerPanel = owner;
            this.parentForm = ownerForm;
            this.BackgroundImage = ScreenCapture.CaptureWindow(owner.Handle);
            var assembly = Assembly.GetExecutingAssembly();

            if (assembly != null)
            {
                try
                {
                    // The image is drawn at the top-left of a fixed 55 by 25 canvas, so the cursor
                    // is that size whatever the size of the image.
                    var holderBitmap = new Bitmap(55, 25);
                    var copyFormatBitmap = new Bitmap(assembly.GetManifestResourceStream("QUAVORIX.Admin.Resources.copyformat.png"));
                    if (copyFormatBitmap != null)
                    {
                        Graphics.FromImage(holderBitmap).DrawImage(copyFormatBitmap, new Point(0, 0));
                        var copyIcon = holderBitmap.GetHicon();
                        this.CopyFormatCursor = new Cursor(copyIcon);
                    }
                    this.greenCheck = new Bitmap(assembly.GetManifestResourceStream("QUAVORIX.Admin.Resources.GreenCheck.png"));
                    this.blueCheck = new Bitmap(assembly.GetManifestResourceStream("QUAVORIX.Admin.Resources.BlueCheck.png"));
                }
                catch (Exception)
                {
                }
            }
        }

        #region Protected Methods

        /// <summary>
        /// Draws selection feedback over the captured background. In Normal and
        /// CopyGraphicalProperties modes it outlines the preview during a drag and otherwise
        /// outlines each selected control. Grab handles are added when exactly one control is
        /// selected, and the Alt rubber band is drawn when nothing is selected. In the other modes
        /// it outlines newControlRectangle and crosses it with a red diagonal when the parent form
        /// rejects that position.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (this.CurrentMode == CurrentModes.Normal || this.CurrentMode == CurrentModes.CopyGraphicalProperties)
            {
                if (this.SelectedControls.Count > 0)
                {
                    if (this.fakeControl != null)
                    {
                        // During a drag a single thin rectangle one pixel outside the preview
                        // replaces the dashed double rectangle, so the outline follows the
                        // preview.
                        var tempRectSelect = new Rectangle(this.fakeControl.Control.Left - 1, this.fakeControl.Control.Top - 1, this.fakeControl.Control.Width + 2, this.fakeControl.Control.Height + 2);
                        ControlPaint.DrawFocusRectangle(e.Graphics, tempRectSelect);
                    }
                    else
                    {
                        foreach (Control c in this.SelectedControls.Controls)
                        {
                            var controlRect = new Rectangle(c.Left, c.Top, c.Width, c.Height);
                            // With several controls selected, the last one, which the align and
                            // same-size operations use as reference, is drawn in red and blue with
                            // the blue check; the others are drawn in black and lime.
                            if (this.SelectedControls.Count > 1 && ReferenceEquals(c, this.SelectedControls[this.SelectedControls.Count - 1]))
                            {
                                this.DrawFocusRectangle(e.Graphics, controlRect, Color.Red, Color.Blue);
                            }
                            else
                            {
                                this.DrawFocusRectangle(e.Graphics, controlRect, Color.Black, Color.Lime);
                            }
                        }
                    }

                    if (this.SelectedControls.Count == 1)
                    {
                        // During a drag the handles follow the preview, so they match the size
                        // being set.
                        Control cSelected = this.fakeControl != null ? this.fakeControl.Control : this.SelectedControls.Controls[0];
                        var rect = new Rectangle(cSelected.Left - 1, cSelected.Top - 1, cSelected.Width + 2, cSelected.Height + 2);
                        var penGreen = new Pen(Color.Green, 2);
                        // Each handle is an 18 pixel square centered on a corner of the rectangle
                        // one pixel outside the control, the same geometry GetSelectedGrabCorner
                        // tests, so the drawn handles match the areas that can be grabbed.
                        var rectangle = new Rectangle(rect.Left - (GrabSize / 2), rect.Top - (GrabSize / 2), GrabSize, GrabSize);
                        e.Graphics.DrawRectangle(penGreen, rectangle);
                        rectangle = new Rectangle(rect.Right - (GrabSize / 2), rect.Top - (GrabSize / 2), GrabSize, GrabSize);
                        e.Graphics.DrawRectangle(penGreen, rectangle);
                        rectangle = new Rectangle(rect.Right - (GrabSize / 2), rect.Bottom - (GrabSize / 2), GrabSize, GrabSize);
                        e.Graphics.DrawRectangle(penGreen, rectangle);
                        rectangle = new Rectangle(rect.Left - (GrabSize / 2), rect.Bottom - (GrabSize / 2), GrabSize, GrabSize);
                        e.Graphics.DrawRectangle(penGreen, rectangle);
                        penGreen.Dispose();
                    }
                }
                else
                {
                    // The rubber band is drawn only while Alt is held and the box has both width
                    // and height.
                    if (this.AltDown && this.SelectionBoxRectangle.Width > 0 && this.SelectionBoxRectangle.Height > 0)
                        ControlPaint.DrawFocusRectangle(e.Graphics, this.SelectionBoxRectangle, Color.Red, Color.Yellow);
                }
            }
            else
            {
                // This branch is also reached in copy modes, where OnMouseMove keeps
                // newControlRectangle equal to the preview's bounds, so a copy gets the same
                // validity cross as a new control.
                if (this.newControlRectangle.Width > 0 && this.newControlRectangle.Height > 0)
                {
                    ControlPaint.DrawFocusRectangle(e.Graphics, this.newControlRectangle);
                    // The third argument is true only for new graphics, matching the check
                    // OnMouseUp makes before creating one.
                    if (!this.parentForm.IsInValidPosition(this.newControlRectangle, null, this.CurrentMode == CurrentModes.NewGraphicCreation))
                        e.Graphics.DrawLine(new Pen(Color.Red, 2), new Point(this.newControlRectangle.X, this.newControlRectangle.Y), new Point(this.newControlRectangle.Right, this.newControlRectangle.Bottom));
                }
            }
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Entries for the current align, spacing or centering operation only. Each of these
        /// operations clears the list first, and PerformUndo restores every entry in it.
        /// </summary>
        private readonly List<UndoMoveResize> undoList = new List<UndoMoveResize>();
        /// <summary>
        /// Preview controls shown while pasting, in clipboard order. Index 0 leads the group when
        /// it follows the cursor.
        /// </summary>
        private readonly List<FakeControlClass> pasteControls = new List<FakeControlClass>();

        #endregion

        #region Private Methods

        /// <summary>
        /// Cursor position in ownerPanel client coordinates. The handlers use this rather than the
        /// event's X and Y, so events forwarded from pasted preview controls still give the right
        /// position.
        /// </summary>
        private Point GetFormCursorPosition()
        {
            return this.ownerPanel.PointToClient(Cursor.Position);
        }

        #endregion
        public void RepaintBackground()
        {
            RepaintBackground(false);
        }

        /// <summary>
        /// Refreshes the background snapshot. With forceBackgroundRegenerate the parent form first
        /// rebuilds its background image and invalidates all buttons. This panel is hidden before
        /// the form refresh and the capture, so the image shows ownerPanel itself rather than this
        /// overlay. The previous image is disposed only after the new one is assigned.
        /// </summary>
        public void RepaintBackground(bool forceBackgroundRegenerate)
        {
            if (forceBackgroundRegenerate)
            {
                this.parentForm.RegenerateOnlyBackgroundImage();
                this.parentForm.InvalidateAllButtons();
            }

            this.Visible = false;
            this.parentForm.Refresh();
            var oldBackground = this.BackgroundImage;
            this.BackgroundImage = ScreenCapture.CaptureWindow(this.ownerPanel.Handle);
            if (oldBackground != null)
                oldBackground.Dispose();
            this.Visible = true;
        }
        #region Private Methods

        /// <summary>
        /// Corner under the mouse-down point, or None unless exactly one control is selected.
        /// </summary>
        private GrabCorners GetSelectedGrabCorner()
        {
            return this.SelectedControls.Count != 1 ? GrabCorners.None : this.GetSelectedGrabCorner(this.SelectedControls[0], this.MouseDownCursorPosition);
        }

        /// <summary>
        /// Tests the four handle squares in the order top-left, top-right, bottom-right,
        /// bottom-left, and the first hit wins. Example: a control at Left 100, Top 50, Width 80
        /// gives an outer rectangle from X 99 to 181 that starts at Y 49. A point with X from 90 to
        /// 108 and Y from 40 to 58 is then TopLeft. On controls smaller than a handle the squares
        /// overlap, and the earlier corner in this order is returned.
        /// </summary>
        private GrabCorners GetSelectedGrabCorner(Control ctrl, Point p)
        {
            var rect = new Rectangle(ctrl.Left - 1, ctrl.Top - 1, ctrl.Width + 2, ctrl.Height + 2);

            if (p.X >= rect.Left - (GrabSize / 2) && p.X <= rect.Left + (GrabSize / 2) && p.Y >= rect.Top - (GrabSize / 2) && p.Y <= rect.Top + (GrabSize / 2))
                return GrabCorners.TopLeft;

            if (p.X >= rect.Right - (GrabSize / 2) && p.X <= rect.Right + (GrabSize / 2) && p.Y >= rect.Top - (GrabSize / 2) && p.Y <= rect.Top + (GrabSize / 2))
                return GrabCorners.TopRight;

            if (p.X >= rect.Right - (GrabSize / 2) && p.X <= rect.Right + (GrabSize / 2) && p.Y >= rect.Bottom - (GrabSize / 2) && p.Y <= rect.Bottom + (GrabSize / 2))
                return GrabCorners.BottomRight;

            return p.X >= rect.Left - (GrabSize / 2) && p.X <= rect.Left + (GrabSize / 2) && p.Y >= rect.Bottom - (GrabSize / 2) && p.Y <= rect.Bottom + (GrabSize / 2) ? GrabCorners.BottomLeft : GrabCorners.None;
        }

        /// <summary>
        /// Records the press and prepares what the next move and release will do. In Normal mode
        /// the selection is kept when the press is on a grab handle or inside the only selected
        /// control, so a drag can start. Otherwise it is cleared unless Shift is held, and the
        /// control under the cursor is toggled in. With Alt only the rubber-band anchor is stored.
        /// In a creation mode the snapped press point starts the new rectangle.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Takes keyboard focus, so key presses after a click go to this panel.
            this.Focus();
            Point p = this.GetFormCursorPosition();
            this.MouseDownCursorPosition = p;

            if (this.CurrentMode == CurrentModes.Normal)
            {
                bool grabSelected = false;
                if (!this.ShiftDown && !this.AltDown && this.SelectedControls.Count == 1)
                {
                    grabSelected = this.GetSelectedGrabCorner(this.SelectedControls[0], this.MouseDownCursorPosition) != GrabCorners.None;
                    if (!grabSelected)
                        grabSelected = this.SelectedControls[0] == this.parentForm.GetControlInPosition(p.X, p.Y);
                }

                // Holding Shift keeps the existing selection, so the click adds or removes a
                // single control.
                if (!this.ShiftDown && !grabSelected)
                    this.SelectedControls.Clear();

                if (this.AltDown)
                {
                    this.SelectionBoxStartPoint = this.MouseDownCursorPosition;
                }
                else
                {
                    if (!grabSelected)
                    {
                        Control c = this.parentForm.GetControlInPosition(p.X, p.Y);
                        if (c != null)
                            this.SelectedControls.AddRemoveItem(c);
                    }

                    // On a read-only layer the toolbar buttons are not updated, and
                    // relativeStartMovePosition keeps its previous value.
                    if (!this.parentForm.CurrentLayerReadOnly)
                        this.EnableButtonsOnSelection();
                    this.Invalidate();
                    this.parentForm.Refresh();
                }
            }
            else if (this.CurrentMode == CurrentModes.NewButtonCreation || this.CurrentMode == CurrentModes.SellingListCreation || this.CurrentMode == CurrentModes.OperatorDisplayCreation || this.CurrentMode == CurrentModes.PrintButtonsCreation || this.CurrentMode == CurrentModes.NewInfoCreation || this.CurrentMode == CurrentModes.NewGraphicCreation || this.CurrentMode == CurrentModes.NewAcbCreation || this.CurrentMode == CurrentModes.NewDeviceAreaCreation)
            {
                // The start point is snapped so the rectangle's origin lies on the grid; for
                // example, (47, 63) becomes (40, 60).
                p = ConvertSnapped(p);
                this.newControlRectangle.Location = p;
                this.newControlStartCoords = p;
            }

            base.OnMouseDown(e);
        }

        /// <summary>
        /// Enables the toolbar actions that need two or more controls only for a multiple
        /// selection, and centering for one or more. Copy format is enabled only for a single
        /// button or info panel, and properties only for a single control of the listed types. When
        /// exactly one control is selected it also stores the drag offset that OnMouseMove uses.
        /// </summary>
        private void EnableButtonsOnSelection()
        {
            var multiSelected = this.SelectedControls.Count > 1;
            this.parentForm.biAlignLeft.Enabled = multiSelected;
            this.parentForm.biAlignHMiddle.Enabled = multiSelected;
            this.parentForm.biAlignRight.Enabled = multiSelected;
            this.parentForm.biAlignTop.Enabled = multiSelected;
            this.parentForm.biAlignVMiddle.Enabled = multiSelected;
            this.parentForm.biAlignBottom.Enabled = multiSelected;
            this.parentForm.biRemoveHorizontalSpace.Enabled = multiSelected;
            this.parentForm.biRemoveVerticalSpace.Enabled = multiSelected;
            this.parentForm.biSameHeight.Enabled = multiSelected;
            this.parentForm.biSameWidth.Enabled = multiSelected;
            this.parentForm.biCenterHorizontal.Enabled = this.SelectedControls.Count >= 1;
            this.parentForm.biCenterVertical.Enabled = this.SelectedControls.Count >= 1;
            this.parentForm.biCopyFormat.Enabled = this.SelectedControls.Count == 1 &&
                                                   (this.SelectedControls[0] is PosButton2 || this.SelectedControls[0] is PosInfoPanel);
            this.parentForm.biProperties.Enabled = this.SelectedControls.Count == 1 && (this.SelectedControls[0] is PosButton2 || this.SelectedControls[0] is PosListBox || this.SelectedControls[0] is PrintButtonsContainer || this.SelectedControls[0] is PosInfoPanel || this.SelectedControls[0] is PosAbcArea || this.SelectedControls[0] is PosDeviceArea);
            // Uses the screen cursor position, the same screen position OnMouseMove later
            // subtracts this offset from.
            if (this.SelectedControls.Count == 1) this.relativeStartMovePosition = new Point(Cursor.Position.X - this.SelectedControls[0].Left, Cursor.Position.Y - this.SelectedControls[0].Top);
        }

        /// <summary>
        /// Finishes the action of the current mode. A move or resize either copies the preview's
        /// bounds to the real control or restores the saved ones. A creation or copy builds the
        /// real control in newControlRectangle only if the parent form accepts that position. A
        /// paste creates all the controls or none of them. The grab corner is reset at the end
        /// whatever the mode.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (this.CurrentMode == CurrentModes.Normal)
            {
                // A drag is running: StartMove created fakeControl on the first move with the left
                // button held.
                if (this.fakeControl != null && this.SelectedControls.Count == 1)
                {
                    // DrawInvalid was set on the last move from IsInValidPosition, so the decision
                    // here matches what the user last saw.
                    if (this.fakeControl.DrawInvalid)
                    {
                        // Restores the Location and Size saved when the control was added to the
                        // selection.
                        this.SelectedControls[0].Location = this.SelectedControls.GetItem(0).InitialLocation;
                        this.SelectedControls[0].Size = this.SelectedControls.GetItem(0).InitialSize;
                    }
                    else
                    {
                        this.SelectedControls[0].Location = this.fakeControl.Control.Location;
                        this.SelectedControls[0].Size = this.fakeControl.Control.Size;
                        this.parentForm.ControlResized(this.SelectedControls[0]);
                    }

                    // The preview leaves this panel's Controls before it is disposed, and
                    // fakeControl is cleared so the next drag creates a new one.
                    this.Controls.Remove(this.fakeControl.Control);
                    this.fakeControl.Control.Dispose();
                    this.fakeControl = null;

                    // StartMove hid the original; it is shown again whether or not the move was
                    // accepted.
                    if (this.SelectedControls[0] is IMoveableControl)
                        ((IMoveableControl)this.SelectedControls[0]).SetVisible(true);
                    else
                        this.SelectedControls[0].Visible = true;

                    // bring to front new location, the graphic control must stay behind of all user controls
                    if (!(this.SelectedControls[0] is PosGraphicControl))
                        this.SelectedControls[0].BringToFront();

                    // Forced regeneration, because the real layout has changed.
                    this.RepaintBackground(true);
                }
                else
                {
                    // A rubber band with area selects the controls inside it. A plain click leaves
                    // the rectangle empty, so this step is skipped.
                    if (this.SelectionBoxRectangle.Width > 0 && this.SelectionBoxRectangle.Height > 0)
                    {
                        this.parentForm.SelectControlsInRectangle(this.SelectionBoxRectangle);
                        this.EnableButtonsOnSelection();
                        // Both are reset so the box is not drawn again on the next paint.
                        this.SelectionBoxStartPoint = default(Point);
                        this.SelectionBoxRectangle = default(Rectangle);
                        this.Invalidate();
                    }
                }
            }
            else if (this.CurrentMode == CurrentModes.NewButtonCreation)
            {
                PosButton2 newButton = null;
                // The rectangle was snapped during the drag. If it is rejected nothing is created,
                // and because the mode returns to Normal below, the next paint no longer draws the
                // outline.
                if (this.parentForm.IsInValidPosition(this.newControlRectangle, null))
                {
                    newButton = new PosButton2
                    {
                        Parent = this.ownerPanel,
                        Location = this.newControlRectangle.Location,
                        Size = this.newControlRectangle.Size,
                        Text = "new",
                    };
                    // BringToFront puts the new button above the controls already in ownerPanel.
                    this.ownerPanel.Controls.Add(newButton);
                    newButton.BringToFront();

                    this.SelectedControls.AddItem(newButton);
                    this.RepaintBackground();
                }
                else
                {
                    this.Invalidate();
                }
                // The mode is reset and the toolbar toggle released whether or not a control was
                // created.
                this.CurrentMode = CurrentModes.Normal;
                this.parentForm.biNewButton.Down = false;
                if (newButton != null)
                {
                    // Only when a control was created are its properties opened and its bounds
                    // reported with ControlResized.
                    this.parentForm.ShowControlProperties(null, null);
                    this.parentForm.ControlResized(newButton);
                }
            }
            else if (this.CurrentMode == CurrentModes.NewInfoCreation)
            {
                PosInfoPanel newInfo = null;
                if (this.parentForm.IsInValidPosition(this.newControlRectangle, null))
                {
                    // A new info panel starts with sample text, a centered title and a single text
                    // line "new".
                    newInfo = new PosInfoPanel { ShowSampleText = true, Parent = this.ownerPanel, Location = this.newControlRectangle.Location, TitlePosition = InfoPanelTitlePositions.Center, Size = this.newControlRectangle.Size, InfoText = new[] { "new" } };

                    this.ownerPanel.Controls.Add(newInfo);
                    newInfo.BringToFront();

                    this.SelectedControls.AddItem(newInfo);
                    this.RepaintBackground();
                }
                else
                {
                    this.Invalidate();
                }
                this.CurrentMode = CurrentModes.Normal;
                this.parentForm.biNewInfo.Down = false;
                if (newInfo != null)
                {
                    this.parentForm.ShowControlProperties(null, null);
                    this.parentForm.ControlResized(newInfo);
                }
            }
            else if (this.CurrentMode == CurrentModes.NewGraphicCreation)
            {
                PosGraphicControl newPanel = null;
                // Graphics pass true as the third argument, the same flag OnPaint used while
                // drawing the outline.
                if (this.parentForm.IsInValidPosition(this.newControlRectangle, null, true))
                {
                    // A new graphic starts as a square with SkipBackgroundPaint set.
                    newPanel = new PosGraphicControl { GraphicType = PosGraphicControl.GraphicTypes.Square, Parent = this.ownerPanel, Location = this.newControlRectangle.Location, Size = this.newControlRectangle.Size, SkipBackgroundPaint = true };
                    this.ownerPanel.Controls.Add(newPanel);
                    this.SelectedControls.AddItem(newPanel);

                    // the graphic control must stay behind of all user controls
                    newPanel.SendToBack();

                    // Forced regeneration here, unlike the button, info panel and list creation
                    // branches.
                    this.RepaintBackground(true);
                }
                else
                {
                    this.Invalidate();
                }

                this.CurrentMode = CurrentModes.Normal;
                this.parentForm.biNewGraphic.Down = false;
                if (newPanel != null)
                {
                    this.parentForm.ShowControlProperties(null, null);
                    this.parentForm.ControlResized(newPanel);
                }
            }
            else if (this.CurrentMode == CurrentModes.ButtonCopy)
            {
                // Completes a Control-drag copy of a button. The preview's last bounds, kept in
                // newControlRectangle by OnMouseMove, become the new button. The source's
                // properties are then copied through copyControlSourceID, and the selection holds
                // only the new button. On rejection, CleanSelections also resets the mode and the
                // rectangle.
                PosButton2 newButton = null;
                if (this.parentForm.IsInValidPosition(this.newControlRectangle, null))
                {
                    newButton = new PosButton2 { Parent = this.ownerPanel, Location = this.newControlRectangle.Location, Size = this.newControlRectangle.Size };
                    newButton.BringToFront();
                    this.ownerPanel.Controls.Add(newButton);

                    this.SelectedControls.Clear();
                    this.SelectedControls.AddItem(newButton);
                    this.Invalidate();
                }
                else
                {
                    this.CleanSelections();
                }
                // The preview is removed and disposed in both outcomes.
                this.Controls.Remove(this.fakeControl.Control);
                this.fakeControl.Control.Dispose();
                this.fakeControl = null;
                this.CurrentMode = CurrentModes.Normal;
                if (newButton != null)
                {
                    this.parentForm.ControlResized(newButton);
                    // ControlResized is called both before and after the source's properties are
                    // copied.
                    this.parentForm.CopyButtonProperties(this.copyControlSourceID, newButton);
                    this.parentForm.ControlResized(newButton);
                    this.RepaintBackground();
                }
            }
            else if (this.CurrentMode == CurrentModes.InfoCopy)
            {
                // Same steps as the button copy, for an info panel, with the source's properties
                // copied by CopyInfoProperties.
                PosInfoPanel newInfo = null;
                if (this.parentForm.IsInValidPosition(this.newControlRectangle, null))
                {
                    newInfo = new PosInfoPanel { ShowSampleText = true, Parent = this.ownerPanel, Location = this.newControlRectangle.Location, Size = this.newControlRectangle.Size };
                    this.ownerPanel.Controls.Add(newInfo);
                    newInfo.BringToFront();

                    this.SelectedControls.Clear();
                    this.SelectedControls.AddItem(newInfo);
                    this.Invalidate();
                }
                else
                {
                    this.CleanSelections();
                }
                this.Controls.Remove(this.fakeControl.Control);
                this.fakeControl.Control.Dispose();
                this.fakeControl = null;
                this.CurrentMode = CurrentModes.Normal;
                if (newInfo != null)
                {
                    this.parentForm.ControlResized(newInfo);
                    this.parentForm.CopyInfoProperties(this.copyControlSourceID, newInfo);
                    this.parentForm.ControlResized(newInfo);
                    this.RepaintBackground();
                }
            }
            else if (this.CurrentMode == CurrentModes.GraphicCopy)
            {
                // Same steps as the button copy, for a graphic. This check passes no third
                // argument, unlike the check for a new graphic.
                PosGraphicControl newPanel = null;
                if (this.parentForm.IsInValidPosition(this.newControlRectangle, null))
                {
                    newPanel = new PosGraphicControl { Parent = this.ownerPanel, Location = this.newControlRectangle.Location, Size = this.newControlRectangle.Size, SkipBackgroundPaint = true };
                    this.ownerPanel.Controls.Add(newPanel);

                    this.SelectedControls.Clear();
                    this.SelectedControls.AddItem(newPanel);
                    this.Invalidate();
                }
                else
                {
                    this.CleanSelections();
                }
                this.Controls.Remove(this.fakeControl.Control);
                this.fakeControl.Control.Dispose();
                this.fakeControl = null;
                this.CurrentMode = CurrentModes.Normal;
                if (newPanel != null)
                {
                    this.parentForm.ControlResized(newPanel);
                    this.parentForm.CopyGraphicProperties(this.copyControlSourceID, newPanel);
                    this.parentForm.ControlResized(newPanel);
                    this.RepaintBackground(true);
                }
            }
            else if (this.CurrentMode == CurrentModes.AbcAreaCopy)
            {
                // Same steps as the button copy, for an area control, with properties copied by
                // CopyAbcAreaProperties and a forced background regeneration.
                PosAbcArea newPanel = null;
                if (this.parentForm.IsInValidPosition(this.newControlRectangle, null))
                {
                    newPanel = new PosAbcArea { Parent = this.ownerPanel, Location = this.newControlRectangle.Location, Size = this.newControlRectangle.Size };
                    this.ownerPanel.Controls.Add(newPanel);

                    this.SelectedControls.Clear();
                    this.SelectedControls.AddItem(newPanel);
                    this.Invalidate();
                }
                else
                {
                    this.CleanSelections();
                }
                this.Controls.Remove(this.fakeControl.Control);
                this.fakeControl.Control.Dispose();
                this.fakeControl = null;
                this.CurrentMode = CurrentModes.Normal;
                if (newPanel != null)
                {
                    this.parentForm.ControlResized(newPanel);
                    this.parentForm.CopyAbcAreaProperties(this.copyControlSourceID, newPanel);
                    this.parentForm.ControlResized(newPanel);
                    this.RepaintBackground(true);
                }
            }

            else if (this.CurrentMode == CurrentModes.SellingListCreation)
            {
                PosListBox newList = null;
                if (this.parentForm.IsInValidPosition(this.newControlRectangle, null))
                {
                    newList = new PosListBox { Parent = this.ownerPanel, Location = this.newControlRectangle.Location, Size = this.newControlRectangle.Size };
                    this.ownerPanel.Controls.Add(newList);
                    newList.BringToFront();

                    this.SelectedControls.AddItem(newList);
                    this.RepaintBackground();
                }
                else
                {
                    this.Invalidate();
                }
                // Selling lists, operator displays and print-button containers open no properties
                // dialog; they are only reported with ControlResized.
                this.CurrentMode = CurrentModes.Normal;
                this.parentForm.biAddSalesList.Down = false;
                if (newList != null)
                {
                    this.parentForm.ControlResized(newList);
                }
            }
            else if (this.CurrentMode == CurrentModes.OperatorDisplayCreation)
            {
                Pos2LineDisplay newDisplay = null;
                if (this.parentForm.IsInValidPosition(this.newControlRectangle, null))
                {
                    newDisplay = new Pos2LineDisplay { Parent = this.ownerPanel, Location = this.newControlRectangle.Location, Size = this.newControlRectangle.Size };
                    this.ownerPanel.Controls.Add(newDisplay);
                    newDisplay.BringToFront();

                    this.SelectedControls.AddItem(newDisplay);
                    this.RepaintBackground();
                }
                else
                {
                    this.Invalidate();
                }
                this.CurrentMode = CurrentModes.Normal;
                this.parentForm.biAddDisplay.Down = false;
                if (newDisplay != null)
                {
                    this.parentForm.ControlResized(newDisplay);
                }
            }
            else if (this.CurrentMode == CurrentModes.PrintButtonsCreation)
            {
                PrintButtonsContainer container = null;
                if (this.parentForm.IsInValidPosition(this.newControlRectangle, null))
                {
                    container = new PrintButtonsContainer { Parent = this.ownerPanel, Location = this.newControlRectangle.Location, Size = this.newControlRectangle.Size };
                    this.ownerPanel.Controls.Add(container);
                    container.BringToFront();

                    this.SelectedControls.AddItem(container);
                    this.RepaintBackground();
                }
                else
                {
                    this.Invalidate();
                }
                this.CurrentMode = CurrentModes.Normal;
                this.parentForm.biAddPrintButtons.Down = false;
                if (container != null)
                {
                    this.parentForm.ControlResized(container);
                }
            }
            else if (this.CurrentMode == CurrentModes.PasteFromClipboard && this.pasteControls.Count > 0)
            {
                // allValid becomes true as soon as one preview fails IsInValidPosition, and a true
                // value means nothing at all is pasted. Graphic controls pass true as the second
                // argument.
                bool allValid = false;
                for (int i = 0; i < this.pasteControls.Count; i++)
                {
                    // be carefull with graphic control ...
                    if (!this.parentForm.IsInValidPosition(this.pasteControls[i].Control, this.pasteControls[i].Control is PosGraphicControl))
                    {
                        allValid = true;
                        break;
                    }
                }

                // Every preview is removed from this panel in both outcomes. Real controls are
                // requested from the clipboard's GetPasteControl, one per preview.
                for (int i = 0; i < this.pasteControls.Count; i++)
                {
                    this.pasteControls[i].DrawFocusRectangle = false;
                    this.Controls.Remove(this.pasteControls[i].Control);
                    if (!allValid)
                    {
                        Control newControl = this.PanelClipboard.GetPasteControl(this.pasteControls[i].Control);
                        bool exists = false;
                        if (newControl != null)
                        {
                            // Only one selling list and one operator display may exist on a layer.
                            // When one of the same type is already in ownerPanel, this control is
                            // skipped, and a warning is shown for each existing one found.
                            if (newControl is PosListBox)
                            {
                                foreach (object check in this.ownerPanel.Controls)
                                {
                                    if ((Control)check is PosListBox)
                                    {
                                        exists = true;
                                        QUAVORIXMessageBox.Show(Trl.T("A selling list already exists on the destination layer.\nCopy skipped."), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    }
                                }
                            }

                            if (newControl is Pos2LineDisplay)
                            {
                                foreach (object check in this.ownerPanel.Controls)
                                {
                                    if ((Control)check is Pos2LineDisplay)
                                    {
                                        exists = true;
                                        QUAVORIXMessageBox.Show(Trl.T("A display already exists on the destination layer.\nCopy skipped."), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    }
                                }
                            }
                        }

                        // When the clipboard returns null, nothing is added.
                        if (!exists && newControl != null)
                        {
                            // The pasted control goes into ownerPanel, above the existing
                            // controls, and lists and displays then receive their specific
                            // properties from the parent form.
                            newControl.Parent = this.ownerPanel;
                            this.ownerPanel.Controls.Add(newControl);
                            newControl.BringToFront();

                            if (newControl != null)
                            {
                                if (newControl is PosListBox)
                                {
                                    this.parentForm.SetSellingListProperties(newControl as PosListBox);
                                }
                                else if (newControl is Pos2LineDisplay)
                                {
                                    this.parentForm.SetOperatorDisplayProperties(newControl as Pos2LineDisplay);
                                }
                            }
                        }
                    }
                }
                // The previews are forgotten, the mode returns to Normal, and the layer is
                // refreshed after a forced background regeneration.
                this.pasteControls.Clear();
                this.CurrentMode = CurrentModes.Normal;
                this.RepaintBackground(true);
                this.parentForm.RefreshLayer(-1, false);
            }
            else if (this.CurrentMode == CurrentModes.CopyGraphicalProperties)
            {
                // The target is the control under the press point, not the release point. The mode
                // is not reset here, so further controls can be clicked until
                // CancelCopyGraphicalProperties is called.
                Control destControl = this.parentForm.GetControlInPosition(this.MouseDownCursorPosition.X, this.MouseDownCursorPosition.Y);
                if (destControl != null)
                    this.PasteGraphicProperties(this.SelectedControls[0], destControl);
            }
            else if (this.CurrentMode == CurrentModes.NewAcbCreation)
            {
                // Unlike the other creation branches, ControlResized runs only when the new area's
                // LogicalAbcAreaID is above zero after the properties call.
                PosAbcArea newAcb = null;
                if (this.parentForm.IsInValidPosition(this.newControlRectangle, null))
                {
                    newAcb = new PosAbcArea { Parent = this.ownerPanel, Location = this.newControlRectangle.Location, Size = this.newControlRectangle.Size };
                    this.ownerPanel.Controls.Add(newAcb);
                    newAcb.BringToFront();

                    this.SelectedControls.AddItem(newAcb);
                    this.RepaintBackground();
                }
                else
                {
                    this.Invalidate();
                }
                this.CurrentMode = CurrentModes.Normal;
                this.parentForm.biNewAbcArea.Down = false;
                if (newAcb != null)
                {
                    this.parentForm.ShowControlProperties(null, null);
                    if (newAcb.LogicalAbcAreaID > 0)
                    {
                        this.parentForm.ControlResized(newAcb);
                    }
                }
            }
            else if (this.CurrentMode == CurrentModes.NewDeviceAreaCreation)
            {
                // Same steps as the button creation, for a device area, with the properties opened
                // after creation.
                PosDeviceArea newDa = null;
                if (this.parentForm.IsInValidPosition(this.newControlRectangle, null))
                {
                    newDa = new PosDeviceArea { Parent = this.ownerPanel, Location = this.newControlRectangle.Location, Size = this.newControlRectangle.Size };
                    this.ownerPanel.Controls.Add(newDa);
                    newDa.BringToFront();

                    this.SelectedControls.AddItem(newDa);
                    this.RepaintBackground();
                }
                else
                {
                    this.Invalidate();
                }

                this.CurrentMode = CurrentModes.Normal;
                this.parentForm.biNewDeviceArea.Down = false;
                if (newDa != null)
                {
                    this.parentForm.ShowControlProperties(null, null);
                    this.parentForm.ControlResized(newDa);
                }
            }
            else if (this.CurrentMode == CurrentModes.DeviceAreaCopy)
            {
                // Same steps as the button copy, for a device area, with properties copied by
                // CopyDeviceAreaProperties.
                PosDeviceArea newPanel = null;
                if (this.parentForm.IsInValidPosition(this.newControlRectangle, null))
                {
                    newPanel = new PosDeviceArea { Parent = this.ownerPanel, Location = this.newControlRectangle.Location, Size = this.newControlRectangle.Size };
                    this.ownerPanel.Controls.Add(newPanel);

                    this.SelectedControls.Clear();
                    this.SelectedControls.AddItem(newPanel);
                    this.Invalidate();
                }
                else
                {
                    this.CleanSelections();
                }
                this.Controls.Remove(this.fakeControl.Control);
                this.fakeControl.Control.Dispose();
                this.fakeControl = null;
                this.CurrentMode = CurrentModes.Normal;
                if (newPanel != null)
                {
                    this.parentForm.ControlResized(newPanel);
                    this.parentForm.CopyDeviceAreaProperties(this.copyControlSourceID, newPanel);
                    this.parentForm.ControlResized(newPanel);
                    this.RepaintBackground(true);
                }
            }

            // Reset in every mode so that the next drag decides its corner again.
            this.selectedGrabCorner = GrabCorners.None;
            base.OnMouseUp(e);
            this.Focus();
        }
        #endregion

        #region Internal Methods

        /// <summary>
        /// Moves or resizes every selected control by one GridSize step, for all of them or none.
        /// The first pass checks each shifted bounds with IsInValidPositionSkipAllSelected and
        /// returns false at the first rejection, before anything changes. The second pass applies
        /// the step. The step is added, not snapped, so an off-grid control stays off-grid: Top 45
        /// moved up becomes 35. An empty selection returns true.
        /// </summary>
        internal bool MoveResizeSelectedControlsOnGrid(MovementDirections moveDir, bool resize)
        {
            if (this.SelectedControls.Count == 0)
                return true;

            // first check if all of them will fit inside new position
            for (int i = 0; i < this.SelectedControls.Count; i++)
            {
                // Bounds returns a Rectangle value, so changing it here only tests the new
                // position and leaves the control as it is.
                Rectangle ctrlBounds = this.SelectedControls.GetItem(i).Control.Bounds;
                switch (moveDir)
                {
                    case MovementDirections.Up:
                        if (resize)
                            ctrlBounds.Height -= GridSize;
                        else
                            ctrlBounds.Y -= GridSize;
                        break;
                    case MovementDirections.Down:
                        if (resize)
                            ctrlBounds.Height += GridSize;
                        else
                            ctrlBounds.Y += GridSize;
                        break;
                    case MovementDirections.Left:
                        if (resize)
                            ctrlBounds.Width -= GridSize;
                        else
                            ctrlBounds.X -= GridSize;
                        break;
                    case MovementDirections.Right:
                        if (resize)
                            ctrlBounds.Width += GridSize;
                        else
                            ctrlBounds.X += GridSize;
                        break;
                }

                if (!this.parentForm.IsInValidPositionSkipAllSelected(ctrlBounds))
                    return false;
            }

            for (int i = 0; i < this.SelectedControls.Count; i++)
            {
                SelectedControlData s = this.SelectedControls.GetItem(i);
                switch (moveDir)
                {
                    case MovementDirections.Up:
                        if (resize)
                            s.Control.Height -= GridSize;
                        else
                            s.Control.Top -= GridSize;
                        break;
                    case MovementDirections.Down:
                        if (resize)
                            s.Control.Height += GridSize;
                        else
                            s.Control.Top += GridSize;
                        break;
                    case MovementDirections.Left:
                        if (resize)
                            s.Control.Width -= GridSize;
                        else
                            s.Control.Left -= GridSize;
                        break;
                    case MovementDirections.Right:
                        if (resize)
                            s.Control.Width += GridSize;
                        else
                            s.Control.Left += GridSize;
                        break;
                }

                // Each changed control is reported to the parent form.
                this.parentForm.ControlResized(s.Control);
            }

            this.RepaintBackground();
            this.Focus();

            return true;
        }

        #endregion

        #region Protected Methods
        /// <summary>
        /// Opens properties only for a single selected control of one of these types.
        /// </summary>
        protected override void OnDoubleClick(EventArgs e)
        {
            if (this.SelectedControls.Count == 1)
            {
                if (this.SelectedControls[0] is PosButton2 ||
                    this.SelectedControls[0] is PosListBox ||
                    this.SelectedControls[0] is PrintButtonsContainer ||
                    this.SelectedControls[0] is PosInfoPanel ||
                    this.SelectedControls[0] is PosGraphicControl ||
                    this.SelectedControls[0] is Pos2LineDisplay ||
                    this.SelectedControls[0] is PosAbcArea ||
                    this.SelectedControls[0] is PosDeviceArea)
                {
                    this.parentForm.ShowControlProperties(null, null);
                }
            }

            base.OnDoubleClick(e);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Creates the preview for a drag of selectedControl, copying the appearance properties of
        /// its type, and adds it to this panel. For a copy it also records the source ID, switches
        /// to the matching copy mode, starts newControlRectangle at the source's bounds and makes
        /// the preview the only selection. Selling lists, operator displays and print-button
        /// containers can only be moved. Asking to copy one of them, or passing any unlisted type,
        /// returns false and changes nothing.
        /// </summary>
        private bool StartMove(Control selectedControl, bool isCopyControl)
        {
            if (selectedControl is PosButton2)
            {
                PosButton2 b = (PosButton2)selectedControl;
                var newControl = new PosButton2
                {
                    Location = b.Location,
                    Size = b.Size,
                    BackColor = b.BackColor,
                    ForeColor = b.ForeColor,
                    ButtonFillMode = b.ButtonFillMode,
                    CornerRoundedBottomLeft = b.CornerRoundedBottomLeft,
                    CornerRoundedBottomRight = b.CornerRoundedBottomRight,
                    CornerRoundedTopLeft = b.CornerRoundedTopLeft,
                    CornerRoundedTopRight = b.CornerRoundedTopRight,
                    Text = b.Text,
                    Font = b.Font,
                    DrawShadow = b.DrawShadow,
                    DrawBorders = b.DrawBorders,
                    RadiusPercent = b.RadiusPercent,
                    DrawInvalid = false,
                };
                this.fakeControl = new FakeControlClass(newControl);
                if (isCopyControl)
                {
                    this.copyControlSourceID = b.KeyID;
                    this.CurrentMode = CurrentModes.ButtonCopy;
                    this.newControlRectangle.Location = b.Location;
                    this.newControlStartCoords = b.Location;
                    this.newControlRectangle.Size = b.Size;

                    // From here on, selection, painting and moving apply to the preview, while the
                    // source stays visible where it is.
                    selectedControl = this.fakeControl.Control;
                    this.SelectedControls.Clear();
                    this.SelectedControls.AddItem(this.fakeControl.Control);
                }
            }
            else if (selectedControl is PosInfoPanel)
            {
                PosInfoPanel p = (PosInfoPanel)selectedControl;
                var newControl = new PosInfoPanel
                {
                    ShowSampleText = true,
                    Location = p.Location,
                    Size = p.Size,
                    InfoText = p.InfoText,
                    Title = p.Title,
                    TitlePosition = p.TitlePosition,
                    TitleBackColor = p.TitleBackColor,
                    TitleFont = p.TitleFont,
                    TitleForeColor = p.TitleForeColor,
                    BackColor = p.BackColor,
                    Font = p.Font,
                    ForeColor = p.ForeColor,
                    BorderStyle = p.BorderStyle,
                    DrawInvalid = true,
                };
                this.fakeControl = new FakeControlClass(newControl);
                if (isCopyControl)
                {
                    this.copyControlSourceID = p.PanelID;
                    this.CurrentMode = CurrentModes.InfoCopy;
                    this.newControlRectangle.Location = p.Location;
                    this.newControlStartCoords = p.Location;
                    this.newControlRectangle.Size = p.Size;

                    selectedControl = this.fakeControl.Control;
                    this.SelectedControls.Clear();
                    this.SelectedControls.AddItem(this.fakeControl.Control);
                }
            }
            else if (selectedControl is PosGraphicControl)
            {
                PosGraphicControl g = (PosGraphicControl)selectedControl;
                var newControl = new PosGraphicControl
                {
                    Location = g.Location,
                    Size = g.Size,
                    GraphicType = g.GraphicType,
                    BorderColor = g.BorderColor,
                    FillColor = g.FillColor,
                    Radius = g.Radius,
                    ArrowShape = g.ArrowShape,
                    LineDirection = g.LineDirection,
                    BorderWidth = g.BorderWidth,
                    DrawInvalid = true,
                };
                this.fakeControl = new FakeControlClass(newControl);
                if (isCopyControl)
                {
                    this.copyControlSourceID = g.GraphicID;
                    this.CurrentMode = CurrentModes.GraphicCopy;
                    this.newControlRectangle.Location = g.Location;
                    this.newControlStartCoords = g.Location;
                    this.newControlRectangle.Size = g.Size;

                    selectedControl = this.fakeControl.Control;
                    this.SelectedControls.Clear();
                    this.SelectedControls.AddItem(this.fakeControl.Control);
                }
            }
            else if (selectedControl is PosAbcArea)
            {
                PosAbcArea g = (PosAbcArea)selectedControl;
                var newControl = new PosAbcArea
                {
                    LogicalAbcAreaID = g.LogicalAbcAreaID,
                    Location = g.Location,
                    Size = g.Size,
                    BackColor = g.BackColor,
                    BorderStyle = g.BorderStyle,
                    DrawInvalid = true,
                };
                this.fakeControl = new FakeControlClass(newControl);
                if (isCopyControl)
                {
                    this.copyControlSourceID = g.PosAbcAreaID;
                    this.CurrentMode = CurrentModes.AbcAreaCopy;
                    this.newControlRectangle.Location = g.Location;
                    this.newControlStartCoords = g.Location;
                    this.newControlRectangle.Size = g.Size;

                    selectedControl = this.fakeControl.Control;
                    this.SelectedControls.Clear();
                    this.SelectedControls.AddItem(this.fakeControl.Control);
                }
            }
            else if (selectedControl is PosListBox && !isCopyControl)
            {
                PosListBox g = (PosListBox)selectedControl;
                var newControl = new PosListBox
                {
                    Location = g.Location,
                    Size = g.Size,
                    ScrollButtonsPercentWidth = g.ScrollButtonsPercentWidth,
                    DrawInvalid = false,
                };
                this.fakeControl = new FakeControlClass(newControl);
            }
            else if (selectedControl is Pos2LineDisplay && !isCopyControl)
            {
                Pos2LineDisplay g = (Pos2LineDisplay)selectedControl;
                var newControl = new Pos2LineDisplay
                {
                    Location = g.Location,
                    Size = g.Size,
                    DrawInvalid = false,
                };
                this.fakeControl = new FakeControlClass(newControl);
            }
            else if (selectedControl is PrintButtonsContainer && !isCopyControl)
            {
                PrintButtonsContainer g = (PrintButtonsContainer)selectedControl;
                var newControl = new PrintButtonsContainer
                {
                    Location = g.Location,
                    Size = g.Size,
                    DrawInvalid = false,
                };
                this.fakeControl = new FakeControlClass(newControl);
            }
            else if (selectedControl is PosDeviceArea)
            {
                PosDeviceArea g = (PosDeviceArea)selectedControl;
                var newControl = new PosDeviceArea
                {
                    Location = g.Location,
                    Size = g.Size,
                    BackColor = g.BackColor,
                    BorderStyle = g.BorderStyle,
                    DrawInvalid = true,
                };
                this.fakeControl = new FakeControlClass(newControl);
                if (isCopyControl)
                {
                    this.copyControlSourceID = g.PosDeviceAreaID;
                    this.CurrentMode = CurrentModes.DeviceAreaCopy;
                    this.newControlRectangle.Location = g.Location;
                    this.newControlStartCoords = g.Location;
                    this.newControlRectangle.Size = g.Size;

                    selectedControl = this.fakeControl.Control;
                    this.SelectedControls.Clear();
                    this.SelectedControls.AddItem(this.fakeControl.Control);
                }
            }
            else
                return false;

            // For a move, the original is hidden before the background is recaptured, so the
            // snapshot no longer shows it in its old place.
            if (!isCopyControl)
            {
                if (typeof(IMoveableControl).IsAssignableFrom(selectedControl.GetType()))
                    ((IMoveableControl)selectedControl).SetVisible(false);
                else
                    selectedControl.Hide();
            }

            // The preview is added to this panel only after the recapture, so it is drawn over the
            // new background.
            this.RepaintBackground(true);
            this.fakeControl.Control.Parent = this;
            this.fakeControl.SetVisible(true);
            this.fakeControl.Control.Anchor = AnchorStyles.None;
            this.Controls.Add(this.fakeControl.Control);
            this.parentForm.Refresh();

            return true;
        }

        /// <summary>
        /// Updates the action in progress. In Normal mode with Alt and the left button it stretches
        /// the rubber band. In Normal and copy modes it sets the cursor shape from the handle under
        /// the cursor. With the left button and a single selection, it starts the drag on the first
        /// move and then moves or resizes the preview on the grid, marking it invalid when the
        /// parent form rejects it. In creation modes it stretches newControlRectangle, and while
        /// pasting it moves all the previews together.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (!this.MoveResizeEnabled)
            {
                base.OnMouseMove(e);
                return;
            }

            Point p = this.GetFormCursorPosition();
            if (this.CurrentMode == CurrentModes.Normal && this.AltDown && e.Button == MouseButtons.Left)
            {
                // Min and max keep the box valid whichever way the drag goes. For example, start
                // (50, 80) and cursor (20, 90) give left 20, top 80, right 50 and bottom 90.
                int leftPos = Math.Min(p.X, this.SelectionBoxStartPoint.X);
                int rightPos = Math.Max(p.X, this.SelectionBoxStartPoint.X);
                int topPos = Math.Min(p.Y, this.SelectionBoxStartPoint.Y);
                int bottomPos = Math.Max(p.Y, this.SelectionBoxStartPoint.Y);
                this.SelectionBoxRectangle = Rectangle.FromLTRB(leftPos, topPos, rightPos, bottomPos);
                this.Invalidate();
                return;
            }

            if (this.CurrentMode == CurrentModes.Normal || this.CurrentMode == CurrentModes.ButtonCopy || this.CurrentMode == CurrentModes.InfoCopy || this.CurrentMode == CurrentModes.GraphicCopy || this.CurrentMode == CurrentModes.AbcAreaCopy || this.CurrentMode == CurrentModes.DeviceAreaCopy)
            {
                // cursor changes
                if (this.fakeControl == null && this.SelectedControls.Count == 1)
                {
                    switch (this.GetSelectedGrabCorner(this.SelectedControls[0], p))
                    {
                        case GrabCorners.TopRight:
                        case GrabCorners.BottomLeft:
                            this.Cursor = Cursors.SizeNESW;
                            break;

                        case GrabCorners.TopLeft:
                        case GrabCorners.BottomRight:
                            this.Cursor = Cursors.SizeNWSE;
                            break;

                        case GrabCorners.None:
                            if (this.SelectedControls[0] == this.parentForm.GetControlInPosition(p.X, p.Y))
                                this.Cursor = Cursors.SizeAll;
                            else
                                this.Cursor = Cursors.Default;
                            break;
                    }
                }
                // moving/resizing the control
                if (e.Button == MouseButtons.Left && this.SelectedControls.Count == 1)
                {
                    Control selectedControl = this.SelectedControls[0];

                    // The corner is taken from the mouse-down point rather than the current
                    // cursor. It is set only once per drag, because OnMouseUp resets it.
                    if (this.selectedGrabCorner == GrabCorners.None && this.CurrentMode == CurrentModes.Normal)
                        this.selectedGrabCorner = this.GetSelectedGrabCorner();

                    if (this.fakeControl == null)
                    {
                        // The preview is created on the first move with the button held, so a
                        // plain click never creates one. Holding Control makes the drag a copy,
                        // and an unsupported type ends the handler without moving anything.
                        if (!this.StartMove(selectedControl, this.ControlDown))
                            return;
                    }

                    if (this.selectedGrabCorner == GrabCorners.None)
                    {
                        // Moves by the mouse travel since the press, through the offset stored in
                        // EnableButtonsOnSelection, and snaps the result to the grid.
                        int newLeft = Cursor.Position.X - this.relativeStartMovePosition.X;
                        newLeft = newLeft / GridSize * GridSize;
                        int newTop = Cursor.Position.Y - this.relativeStartMovePosition.Y;
                        newTop = newTop / GridSize * GridSize;
                        this.fakeControl.Control.Left = newLeft;
                        this.fakeControl.Control.Top = newTop;
                        // In copy modes the preview's bounds are copied to newControlRectangle,
                        // which OnPaint and OnMouseUp use for the new control.
                        if (this.CurrentMode == CurrentModes.ButtonCopy || this.CurrentMode == CurrentModes.InfoCopy || this.CurrentMode == CurrentModes.GraphicCopy || this.CurrentMode == CurrentModes.AbcAreaCopy || this.CurrentMode == CurrentModes.DeviceAreaCopy)
                        {
                            this.newControlRectangle = this.fakeControl.Control.Bounds;
                        }

                        this.Cursor = Cursors.SizeAll;
                    }
                    else
                    {
                        switch (this.selectedGrabCorner)
                        {
                            case GrabCorners.TopRight:
                            case GrabCorners.BottomLeft:
                                this.Cursor = Cursors.SizeNESW;
                                break;

                            case GrabCorners.TopLeft:
                            case GrabCorners.BottomRight:
                                this.Cursor = Cursors.SizeNWSE;
                                break;
                        }

                        // Right and bottom edges follow the snapped cursor. Left and top edges are
                        // measured from the fixed opposite edge, and then the size is snapped.
                        // Example with the preview at Left 100, Top 50, Width and Height 100:
                        // BottomRight with the cursor at (237, 148) gives width 230 - 100 = 130
                        // and height 140 - 50 = 90. TopLeft with the cursor at X 83 gives width
                        // 200 - 83 = 117, snapped to 110.
                        int cursorX = p.X / GridSize * GridSize;
                        int cursorY = p.Y / GridSize * GridSize;
                        int newWidth;
                        if (this.selectedGrabCorner == GrabCorners.TopRight || this.selectedGrabCorner == GrabCorners.BottomRight)
                            newWidth = cursorX - this.fakeControl.Control.Left;
                        else
                        {
                            newWidth = this.fakeControl.Control.Right - p.X;
                            newWidth = newWidth / GridSize * GridSize;
                        }

                        int newHeight;
                        if (this.selectedGrabCorner == GrabCorners.BottomLeft || this.selectedGrabCorner == GrabCorners.BottomRight)
                            newHeight = cursorY - this.fakeControl.Control.Top;
                        else
                        {
                            newHeight = this.fakeControl.Control.Bottom - p.Y;
                            newHeight = newHeight / GridSize * GridSize;
                        }

                        // Only a changed dimension is applied, and it is clamped to the preview's
                        // MinimumSize.
                        if (newHeight != this.fakeControl.Control.Height)
                        {
                            if (newHeight < this.fakeControl.Control.MinimumSize.Height)
                                newHeight = this.fakeControl.Control.MinimumSize.Height;

                            // Dragging a top handle moves Top by the height change, so Bottom
                            // stays fixed: a height change from 100 to 110 moves Top up by 10.
                            if (this.selectedGrabCorner == GrabCorners.TopRight || this.selectedGrabCorner == GrabCorners.TopLeft)
                                this.fakeControl.Control.Top -= newHeight - this.fakeControl.Control.Height;

                            this.fakeControl.Control.Height = newHeight;
                        }

                        if (newWidth != this.fakeControl.Control.Width)
                        {
                            if (newWidth < this.fakeControl.Control.MinimumSize.Width)
                                newWidth = this.fakeControl.Control.MinimumSize.Width;

                            // Dragging a left handle moves Left by the width change, so Right
                            // stays fixed.
                            if (this.selectedGrabCorner == GrabCorners.TopLeft || this.selectedGrabCorner == GrabCorners.BottomLeft)
                                this.fakeControl.Control.Left -= newWidth - this.fakeControl.Control.Width;

                            this.fakeControl.Control.Width = newWidth;
                        }
                    }

                    // Recomputed on every move; OnMouseUp uses the last value to accept or revert
                    // the drag.
                    this.fakeControl.DrawInvalid = !this.parentForm.IsInValidPosition(this.fakeControl.Control, selectedControl);

                    this.Invalidate();
                    this.parentForm.Refresh();
                }
            }
            else if ((this.CurrentMode == CurrentModes.NewButtonCreation || this.CurrentMode == CurrentModes.SellingListCreation || this.CurrentMode == CurrentModes.OperatorDisplayCreation || this.CurrentMode == CurrentModes.PrintButtonsCreation || this.CurrentMode == CurrentModes.NewInfoCreation || this.CurrentMode == CurrentModes.NewGraphicCreation || this.CurrentMode == CurrentModes.NewAcbCreation || this.CurrentMode == CurrentModes.NewDeviceAreaCreation) && this.newControlRectangle.Location != new Point(0, 0))
            {
                // verify if new control will be valid
                p = this.GetFormCursorPosition();
                // This branch runs only after OnMouseDown has moved the rectangle away from (0,
                // 0), the value StartDrawControl sets, so a press that snaps to (0, 0) counts as
                // no press. Width and height are distances from the start point, and X and Y take
                // the smaller coordinate, so the rectangle can grow in any direction; then all
                // four values are snapped. Example: start (40, 60) and cursor (18, 95) give X 18,
                // Y 60, width 22 and height 35, which snap to X 10, Y 60, width 20 and height 30.
                int maxWidth = Math.Abs(p.X - this.newControlStartCoords.X);
                int maxHeight = Math.Abs(p.Y - this.newControlStartCoords.Y);
                this.newControlRectangle.Width = maxWidth;
                this.newControlRectangle.Height = maxHeight;
                if (p.X < this.newControlStartCoords.X)
                    this.newControlRectangle.X = p.X;
                else
                    this.newControlRectangle.X = this.newControlStartCoords.X;
                if (p.Y < this.newControlStartCoords.Y)
                    this.newControlRectangle.Y = p.Y;
                else
                    this.newControlRectangle.Y = this.newControlStartCoords.Y;

                this.newControlRectangle = ConvertSnapped(this.newControlRectangle);

                this.Invalidate();
            }
            else if (this.CurrentMode == CurrentModes.PasteFromClipboard && this.pasteControls.Count > 0)
            {
                // The cursor is snapped, and the whole group is shifted by the same delta, so the
                // first preview lands on the snapped point and the others keep their offsets to
                // it. If any preview is rejected, all of them are marked invalid together.
                Point newPos = this.GetFormCursorPosition();
                int newX = newPos.X;
                newX = newX / GridSize * GridSize;
                int newY = newPos.Y;
                newY = newY / GridSize * GridSize;
                Point firstPos = this.pasteControls[0].Control.Location;
                int deltaPos = firstPos.X - newX;
                int deltaVert = firstPos.Y - newY;
                bool invalid = false;
                for (int i = 0; i < this.pasteControls.Count; i++)
                {
                    FakeControlClass f = this.pasteControls[i];
                    f.Control.Left -= deltaPos;
                    f.Control.Top -= deltaVert;
                    if (!invalid && !this.parentForm.IsInValidPosition(f.Control, f.Control is PosGraphicControl))
                        invalid = true;
                }

                for (int i = 0; i < this.pasteControls.Count; i++)
                {
                    this.pasteControls[i].DrawInvalid = invalid;
                }

                this.Invalidate();
            }

            base.OnMouseMove(e);
        }

        /// <summary>
        /// Restores every snapshot in undoList, including the control that was just rejected,
        /// because each operation records a control before changing it.
        /// </summary>
        private void PerformUndo()
        {
            if (this.undoList == null || this.undoList.Count == 0)
                return;
            foreach (UndoMoveResize u in this.undoList)
            {
                u.PerformUndo();
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Aligns every selected control except the last-selected one to that control's left edge,
        /// center or right edge, snapping each new Left to the grid. The first rejected position
        /// undoes all changes of this call, stops and returns false. With fewer than two controls
        /// selected it changes nothing and returns true. Example for Middle: a reference at Left
        /// 100, Width 80 and a control of width 50 give 100 + 40 - 25 = 115, snapped to 110.
        /// </summary>
        public bool AlignHorizontal(HorizontalAlignments hAlign)
        {
            bool success = true;
            if (this.SelectedControls.Count > 1)
            {
                Control lastControl = this.SelectedControls[this.SelectedControls.Count - 1];
                this.undoList.Clear();
                foreach (Control c in this.SelectedControls.Controls)
                {
                    if (ReferenceEquals(c, lastControl))
                        continue;

                    this.undoList.Add(new UndoMoveResize(c));
                    if (hAlign == HorizontalAlignments.Left)
                        c.Left = lastControl.Left;
                    else if (hAlign == HorizontalAlignments.Middle)
                        c.Left = lastControl.Left + (lastControl.Width / 2) - (c.Width / 2);
                    else if (hAlign == HorizontalAlignments.Right)
                        c.Left = lastControl.Right - c.Width;

                    c.Left = c.Left / GridSize * GridSize;

                    if (!this.parentForm.IsInValidPosition(c, c))
                    {
                        success = false;
                        this.PerformUndo();
                        break;
                    }
                    else
                        this.parentForm.ControlResized(c);
                }
                // The background is recaptured whether or not the alignment succeeded.
                this.RepaintBackground();
            }

            return success;
        }

        /// <summary>
        /// Same procedure as AlignHorizontal on the vertical axis, snapping each new Top to the
        /// grid.
        /// </summary>
        public bool AlignVertical(VerticalAlignments vAlign)
        {
            bool success = true;
            if (this.SelectedControls.Count > 1)
            {
                Control lastControl = this.SelectedControls[this.SelectedControls.Count - 1];
                this.undoList.Clear();
                foreach (Control c in this.SelectedControls.Controls)
                {
                    if (ReferenceEquals(c, lastControl))
                        continue;
                    this.undoList.Add(new UndoMoveResize(c));
                    if (vAlign == VerticalAlignments.Top)
                        c.Top = lastControl.Top;
                    else if (vAlign == VerticalAlignments.Middle)
                        c.Top = lastControl.Top + (lastControl.Height / 2) - (c.Height / 2);
                    else if (vAlign == VerticalAlignments.Bottom)
                        c.Top = lastControl.Bottom - c.Height;

                    c.Top = c.Top / GridSize * GridSize;

                    if (!this.parentForm.IsInValidPosition(c, c))
                    {
                        success = false;
                        this.PerformUndo();
                        break;
                    }
                    else
                        this.parentForm.ControlResized(c);
                }
                this.RepaintBackground();
            }

            return success;
        }

        /// <summary>
        /// Sorts the controls by Left and places each one at the previous one's Right. Because the
        /// previous control has already moved, the row closes up starting from the leftmost
        /// control. These positions are not snapped. The first rejection undoes everything done by
        /// this call and returns false.
        /// </summary>
        public bool RemoveHorizontalSpacing()
        {
            bool success = true;
            if (this.SelectedControls.Count > 1)
            {
                var lList = new List<Control>();
                foreach (Control c in this.SelectedControls.Controls)
                    lList.Add(c);
                lList.Sort(new ControlHorizontalComparer());
                this.undoList.Clear();
                for (int i = 1; i < lList.Count; i++)
                {
                    this.undoList.Add(new UndoMoveResize(lList[i]));
                    lList[i].Left = lList[i - 1].Right;

                    if (!this.parentForm.IsInValidPosition(lList[i], lList[i]))
                    {
                        success = false;
                        this.PerformUndo();
                        break;
                    }
                    else
                        this.parentForm.ControlResized(lList[i]);
                }

                this.RepaintBackground();
            }

            return success;
        }

        /// <summary>
        /// Same procedure as RemoveHorizontalSpacing from top to bottom, placing each control at
        /// the previous one's Bottom.
        /// </summary>
        public bool RemoveVerticalSpacing()
        {
            bool success = true;
            if (this.SelectedControls.Count > 1)
            {
                var lList = new List<Control>();
                foreach (Control c in this.SelectedControls.Controls)
                    lList.Add(c);
                lList.Sort(new ControlVerticalComparer());
                this.undoList.Clear();
                for (int i = 1; i < lList.Count; i++)
                {
                    this.undoList.Add(new UndoMoveResize(lList[i]));
                    lList[i].Top = lList[i - 1].Bottom;

                    if (!this.parentForm.IsInValidPosition(lList[i], lList[i]))
                    {
                        success = false;
                        this.PerformUndo();
                        break;
                    }
                    else
                        this.parentForm.ControlResized(lList[i]);
                }

                this.RepaintBackground();
            }

            return success;
        }

        /// <summary>
        /// Gives every other selected control the height of the last-selected control. Tops stay
        /// where they are, and the first rejection undoes this call.
        /// </summary>
        public bool MakeSameHeight()
        {
            bool success = true;
            if (this.SelectedControls.Count > 1)
            {
                Control lastControl = this.SelectedControls[this.SelectedControls.Count - 1];
                this.undoList.Clear();
                foreach (Control c in this.SelectedControls.Controls)
                {
                    if (ReferenceEquals(c, lastControl))
                        continue;

                    this.undoList.Add(new UndoMoveResize(c));
                    c.Height = lastControl.Height;

                    if (!this.parentForm.IsInValidPosition(c, c))
                    {
                        success = false;
                        this.PerformUndo();
                        break;
                    }
                    else
                        this.parentForm.ControlResized(c);
                }
                this.RepaintBackground();
            }

            return success;
        }
        /// <summary>
        /// Gives every other selected control the width of the last-selected control. Lefts stay
        /// where they are, and the first rejection undoes this call.
        /// </summary>
        public bool MakeSameWidth()
        {
            bool success = true;
            if (this.SelectedControls.Count > 1)
            {
                Control lastControl = this.SelectedControls[this.SelectedControls.Count - 1];
                this.undoList.Clear();
                foreach (Control c in this.SelectedControls.Controls)
                {
                    if (ReferenceEquals(c, lastControl))
                        continue;

                    this.undoList.Add(new UndoMoveResize(c));
                    c.Width = lastControl.Width;

                    if (!this.parentForm.IsInValidPosition(c, c))
                    {
                        success = false;
                        this.PerformUndo();
                        break;
                    }
                    else
                        this.parentForm.ControlResized(c);
                }
                this.RepaintBackground();
            }

            return success;
        }

        /// <summary>
        /// Centers one control, or the selected group as a block, vertically in ownerPanel. The new
        /// top is snapped to the grid, and a group keeps the distances between its controls. A
        /// rejection undoes the changes of this call and returns false. The background is
        /// recaptured even when nothing is selected.
        /// </summary>
        public bool CenterVertical()
        {
            bool success = true;
            this.undoList.Clear();
            // center the single control
            if (this.SelectedControls.Count == 1)
            {
                Control c = this.SelectedControls[0];
                this.undoList.Add(new UndoMoveResize(c));
                int top = (this.ownerPanel.Height - c.Height) / 2;
                top = top / GridSize * GridSize;
                c.Top = top;
                if (!this.parentForm.IsInValidPosition(c, c))
                {
                    success = false;
                    this.PerformUndo();
                }
                else
                {
                    this.parentForm.ControlResized(c);
                }
            }
            else if (this.SelectedControls.Count > 1)
            {
                var lList = new List<Control>();
                foreach (Control c in this.SelectedControls.Controls)
                    lList.Add(c);
                lList.Sort(new ControlVerticalComparer());
                // The block spans from the first control's Top to the Bottom of the control with
                // the greatest Top. Example: panel height 600, tops 100 and 160, and a second
                // control 50 high give a span of 110. The new top is then (600 - 110) / 2 = 245,
                // snapped to 240.
                int itemsHeight = lList[lList.Count - 1].Bottom - lList[0].Top;
                int top = (this.ownerPanel.Height - itemsHeight) / 2;
                top = top / GridSize * GridSize;
                for (int i = 0; i < lList.Count; i++)
                {
                    // The next top is computed before this control moves, from the original
                    // distance between the two tops; continuing the example, 240 + 160 - 100 =
                    // 300.
                    int nextTopPos = 0;
                    if (i < lList.Count - 1)
                        nextTopPos = top + lList[i + 1].Top - lList[i].Top;
                    this.undoList.Add(new UndoMoveResize(lList[i]));
                    lList[i].Top = top;

                    if (!this.parentForm.IsInValidPosition(lList[i], lList[i]))
                    {
                        success = false;
                        this.PerformUndo();
                        break;
                    }
                    else
                        this.parentForm.ControlResized(lList[i]);

                    top = nextTopPos;
                }
            }

            this.RepaintBackground();

            return success;
        }

        /// <summary>
        /// Same procedure as CenterVertical on the horizontal axis, using Left, Right and the
        /// panel's width.
        /// </summary>
        public bool CenterHorizontal()
        {
            bool success = true;
            this.undoList.Clear();
            if (this.SelectedControls.Count == 1)
            {
                Control c = this.SelectedControls[0];
                this.undoList.Add(new UndoMoveResize(c));
                int left = (this.ownerPanel.Width - c.Width) / 2;
                left = left / GridSize * GridSize;
                c.Left = left;
                if (!this.parentForm.IsInValidPosition(c, c))
                {
                    success = false;
                    this.PerformUndo();
                }
                else
                {
                    this.parentForm.ControlResized(c);
                }
            }
            else if (this.SelectedControls.Count > 1)
            {
                var lList = new List<Control>();
                foreach (Control c in this.SelectedControls.Controls)
                    lList.Add(c);
                lList.Sort(new ControlHorizontalComparer());
                int itemsWidth = lList[lList.Count - 1].Right - lList[0].Left;
                int left = (this.ownerPanel.Width - itemsWidth) / 2;
                left = left / GridSize * GridSize;
                for (int i = 0; i < lList.Count; i++)
                {
                    int nextLeftPos = 0;
                    if (i < lList.Count - 1)
                        nextLeftPos = left + lList[i + 1].Left - lList[i].Left;
                    this.undoList.Add(new UndoMoveResize(lList[i]));
                    lList[i].Left = left;

                    if (!this.parentForm.IsInValidPosition(lList[i], lList[i]))
                    {
                        success = false;
                        this.PerformUndo();
                        break;
                    }
                    else
                        this.parentForm.ControlResized(lList[i]);

                    left = nextLeftPos;
                }
            }

            this.RepaintBackground();

            return success;
        }

        /// <summary>
        /// Each StartDraw method enters one creation mode; the next press, drag and release then
        /// create the control.
        /// </summary>
        public void StartDrawButton()
        {
            this.StartDrawControl(CurrentModes.NewButtonCreation);
        }

        public void StartDrawInfoPanel()
        {
            this.StartDrawControl(CurrentModes.NewInfoCreation);
        }

        public void StartDrawSellingList()
        {
            this.StartDrawControl(CurrentModes.SellingListCreation);
        }

        public void StartDrawOperatorDisplay()
        {
            this.StartDrawControl(CurrentModes.OperatorDisplayCreation);
        }

        public void StartDrawPrintButtons()
        {
            this.StartDrawControl(CurrentModes.PrintButtonsCreation);
        }

        public void StartDrawGraphic()
        {
            this.StartDrawControl(CurrentModes.NewGraphicCreation);
        }

        public void StartDrawAbcArea()
        {
            this.StartDrawControl(CurrentModes.NewAcbCreation);
        }

        public void StartDrawDeviceArea()
        {
            this.StartDrawControl(CurrentModes.NewDeviceAreaCreation);
        }

        /// <summary>
        /// Clears the selection and zeroes the rectangle and the start point. The zero Location
        /// keeps OnMouseMove from stretching a rectangle before the press.
        /// </summary>
        private void StartDrawControl(CurrentModes newMode)
        {
            this.SelectedControls.Clear();
            this.CurrentMode = newMode;
            this.newControlRectangle = new Rectangle(0, 0, 0, 0);
            this.newControlStartCoords = new Point(0, 0);
            this.Invalidate();
        }

        /// <summary>
        /// Leaves creation mode without creating anything. It does not change the selection or the
        /// toolbar buttons, and being virtual, it can be overridden.
        /// </summary>
        public virtual void CancelDrawNewControl()
        {
            this.CurrentMode = CurrentModes.Normal;
            this.newControlRectangle = new Rectangle(0, 0, 0, 0);
            this.newControlStartCoords = new Point(0, 0);
            this.Invalidate();
        }

        /// <summary>
        /// Rounds each coordinate toward zero onto the grid; for example, (47, 63) becomes (40,
        /// 60).
        /// </summary>
        private static Point ConvertSnapped(Point p)
        {
            return new Point { X = p.X / GridSize * GridSize, Y = p.Y / GridSize * GridSize };
        }

        /// <summary>
        /// Snaps the size as well as the position, so a rectangle narrower or lower than GridSize
        /// gets zero width or height, and OnPaint does not draw it.
        /// </summary>
        private static Rectangle ConvertSnapped(Rectangle r)
        {
            return new Rectangle { X = r.X / GridSize * GridSize, Y = r.Y / GridSize * GridSize, Width = r.Width / GridSize * GridSize, Height = r.Height / GridSize * GridSize };
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Returns to Normal with no selection and no drawing rectangle, resets the cursor and,
        /// unless the layer is read-only, updates the toolbar buttons.
        /// </summary>
        public void CleanSelections()
        {
            this.SelectedControls.Clear();
            this.CurrentMode = CurrentModes.Normal;
            this.Cursor = Cursors.Default;
            this.newControlRectangle = new Rectangle(0, 0, 0, 0);
            this.newControlStartCoords = new Point(0, 0);
            if (!this.parentForm.CurrentLayerReadOnly)
                this.EnableButtonsOnSelection();
            this.Invalidate();
        }

        /// <summary>
        /// Enters format-copy mode only when exactly one control is selected; that control is the
        /// source for every later release in this mode.
        /// </summary>
        public void StartCopyGraphicalProperties()
        {
            if (this.SelectedControls.Count == 1)
            {
                this.CurrentMode = CurrentModes.CopyGraphicalProperties;
                this.Cursor = this.CopyFormatCursor;
            }
        }

        public void CancelCopyGraphicalProperties()
        {
            this.Cursor = Cursors.Default;
            this.CurrentMode = CurrentModes.Normal;
        }

        /// <summary>
        /// Applies the source's layout properties only when both controls have exactly the same
        /// runtime type and that type is a button or an info panel. Any other pair is ignored.
        /// </summary>
        private void PasteGraphicProperties(Control sourceControl, Control destControl)
        {
            if (sourceControl.GetType() == destControl.GetType())
            {
                if (sourceControl is PosButton2 || sourceControl is PosInfoPanel)
                {
                    if (sourceControl is PosButton2)
                        this.parentForm.CopyButtonLayoutProperties((PosButton2)sourceControl, (PosButton2)destControl);
                    else
                        this.parentForm.CopyInfoPanelLayoutProperties((PosInfoPanel)sourceControl, (PosInfoPanel)destControl);
                    this.parentForm.ControlResized(destControl);
                    this.RepaintBackground();
                }
            }
        }
        /// <summary>
        /// Replaces the clipboard contents with the selected controls of the supported types, in
        /// selection order; print-button containers are not added. Any pending paste is cancelled
        /// first, and the selection is cleared afterwards whether or not anything was copied.
        /// </summary>
        internal void CopySelectedControls()
        {
            this.CancelPaste();
            if (this.PanelClipboard != null && (this.CurrentMode == CurrentModes.Normal) && this.SelectedControls.Count > 0)
            {
                this.PanelClipboard.Clean();
                this.pasteControls.Clear();
                for (int i = 0; i < this.SelectedControls.Count; i++)
                {
                    SelectedControlData s = this.SelectedControls.GetItem(i);
                    if (s.Control is PosButton2)
                    {
                        this.PanelClipboard.AddItem(s.Control as PosButton2);
                    }
                    else if (s.Control is PosInfoPanel)
                    {
                        this.PanelClipboard.AddItem(s.Control as PosInfoPanel);
                    }
                    else if (s.Control is PosGraphicControl)
                    {
                        this.PanelClipboard.AddItem(s.Control as PosGraphicControl);
                    }
                    else if (s.Control is PosAbcArea)
                    {
                        this.PanelClipboard.AddItem(s.Control as PosAbcArea);
                    }
                    else if (s.Control is PosListBox)
                    {
                        this.PanelClipboard.AddItem(s.Control as PosListBox);
                    }
                    else if (s.Control is Pos2LineDisplay)
                    {
                        this.PanelClipboard.AddItem(s.Control as Pos2LineDisplay);
                    }
                    else if (s.Control is PosDeviceArea)
                    {
                        this.PanelClipboard.AddItem(s.Control as PosDeviceArea);
                    }

                }
            }

            this.CleanSelections();
        }

        /// <summary>
        /// Removes the paste previews from this panel and returns to Normal; outside paste mode it
        /// does nothing.
        /// </summary>
        internal void CancelPaste()
        {
            if (this.CurrentMode == CurrentModes.PasteFromClipboard)
            {
                for (int i = 0; i < this.pasteControls.Count; i++)
                {
                    this.pasteControls[i].DrawFocusRectangle = false;
                    this.Controls.Remove(this.pasteControls[i].Control);
                }
                this.pasteControls.Clear();
                this.CurrentMode = CurrentModes.Normal;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Starts a paste in Normal mode when the clipboard has items. The first item is placed at
        /// the cursor, and the others keep their offsets to it. Example: items at (100, 100) and
        /// (150, 120) with the cursor at (30, 40) give a delta of (70, 60), so the second item
        /// lands at (80, 60). Placement is snapped only on the first mouse move.
        /// </summary>
        internal void PasteControls()
        {
            if (this.PanelClipboard != null && (this.CurrentMode == CurrentModes.Normal) && this.PanelClipboard.ItemsCount > 0)
            {
                this.pasteControls.Clear();
                this.CurrentMode = CurrentModes.PasteFromClipboard;

                Point newPos = this.GetFormCursorPosition();
                Point p = this.PanelClipboard.GetControl(0).Location;
                int deltaPos = p.X - newPos.X;
                int deltaVert = p.Y - newPos.Y;
                for (int i = 0; i < this.PanelClipboard.ItemsCount; i++)
                {
                    var f = new FakeControlClass(this.PanelClipboard.GetControl(i));
                    this.pasteControls.Add(f);
                    f.DrawFocusRectangle = true;
                    if (i == 0)
                        f.Control.Location = newPos;
                    else
                        f.Control.Location = new Point(f.Control.Location.X - deltaPos, f.Control.Location.Y - deltaVert);

                    // The previews forward their mouse events to this panel, so the paste keeps
                    // following the cursor and can be dropped while the pointer is over a preview.
                    f.Control.MouseMove += this.Control_MouseMove;
                    f.Control.MouseUp += this.Control_MouseUp;
                    this.Controls.Add(f.Control);
                }
            }
        }

        /// <summary>
        /// A release over a preview counts as this panel's own release, which commits the paste.
        /// </summary>
        private void Control_MouseUp(object sender, MouseEventArgs e)
        {
            this.OnMouseUp(e);
        }

        private void Control_MouseMove(object sender, MouseEventArgs e)
        {
            this.OnMouseMove(e);
        }

        /// <summary>
        /// Draws a dashed three-pixel rectangle in outColor, and another one three pixels inside it
        /// in inColor. It then puts a check image at the inner rectangle's top-left corner. The
        /// blue check is used when inColor is Blue and that image loaded; otherwise the green check
        /// is used if it loaded.
        /// </summary>
        private void DrawFocusRectangle(Graphics g, Rectangle r, Color outColor, Color inColor)
        {
            using (var greenDash = new Pen(outColor, 3) { DashStyle = DashStyle.Dash })
                g.DrawRectangle(greenDash, r);
            r.Inflate(-3, -3);
            using (var grayDash = new Pen(inColor, 3) { DashStyle = DashStyle.Dash })
                g.DrawRectangle(grayDash, r);

            if (inColor == Color.Blue && this.blueCheck != null)
            {
                g.DrawImage(this.blueCheck, r.Location);
                return;
            }

            if (this.greenCheck != null)
                g.DrawImage(this.greenCheck, r.Location);
        }
        #endregion
    }
}
