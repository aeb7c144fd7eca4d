using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Extensions;
using DevExpress.XtraEditors;
using QUAVORIX.Core.Debug;

namespace QUAVORIX.Admin.Components
{
	/// <summary>
	/// Provides the ability to resize a form at run time.
	/// </summary>
	[ProvideProperty("AutoResize", typeof(Form))]
	public class FormResizer : Component
	{
		/// <summary>
		/// Determines whether controls will be automatically resized with the form at run-time.
		/// </summary>
		[DefaultValue(true), Description("Determines whether controls will be automatically resized with the form at run-time.")]
		public bool Enabled
		{
			// Turning this on rebuilds the baseline from the current layout, so later ratios are
			// measured from that moment. Before StartAutoResize it has no effect.
			get
			{
				return enabled;
			}
			set
			{
				enabled = value;
				if (enabled)
					InitializeData();
			}
		}
		bool enabled = true;

		/// <summary>
		/// Baseline snapshot of the root control and all its descendants. It stays null until
		/// StartAutoResize.
		/// </summary>
		private ControlData formData;
		private bool resized;

		/// <summary>
		/// Initializes a new instance of FormResizer() to resize the controls on your form.
		/// </summary>
		public FormResizer(System.ComponentModel.IContainer container)
		{
			container.Add(this);
		}

		/// <summary>
		/// Initializes a new instance of FormResizer() to resize the controls on your form.
		/// </summary>
		public FormResizer()
		{ }

		/// <summary>
		/// Starts automatic resizing process for the specified form and its controls.
		/// </summary>
		public void StartAutoResize(ScrollableControl frm)
		{
			// Sizes at this moment become the "original" baseline that every later ratio divides
			// by.
			formData = new ControlData(frm, null);

			formData.MainControl.SizeChanged += new EventHandler(FormSizeChanged);
			formData.MainControl.Layout += new LayoutEventHandler(FormLayoutChanged);
		}

		/// <summary>
		/// A layout raised by a child (added, removed, moved) rebuilds the baseline. A layout on
		/// the main control itself is ignored, so resizing the window does not reset the baseline.
		/// </summary>
		private void FormLayoutChanged(object o, LayoutEventArgs e)
		{
			// Mono names the main control only as AffectedComponent, and replays the layout its
			// ScrollableControl holds back at each resize with no component but "Bounds" (after
			// the first resize, which still takes the baseline as before).
			if (e.AffectedComponent == formData.MainControl || (e.AffectedComponent == null && e.AffectedProperty == "Bounds" && resized))
				return;

			InitializeData();
		}

		private void FormSizeChanged(object o, EventArgs e)
		{
			// A resizer that was never added to a container has no Site and resizes at run time.
			if (enabled && (Site == null || !Site.DesignMode))
			{
				resized = true;
				// Suspended so the child moves below do not raise Layout on the main control and
				// rebuild the baseline mid-pass. ResumeLayout(false) skips the pending layout
				// pass.
				formData.MainControl.SuspendLayout();

				ResizeControls(formData);
				formData.MainControl.ResumeLayout(false);
			}
		}

		private void InitializeData()
		{
			if (formData == null || formData.MainControl == null)
				return;

			formData = new ControlData(formData.MainControl, null);
		}

		private static void ResizeControls(ControlData data)
		{
			if (data.ChildrenControls.Count == 0)
				return;

			// Horizontal must run first: the vertical pass keeps each control's current X and
			// Width, which this call has just set.
			ResizeControlsHorizontally(data);
			ResizeControlsVertically(data);

			// This last loop goes into any container sub control regardless of wether they are
			//   containers that will be resized, or containers that will simply get
			//   moved around, but themselve not resized.  It will pass judgement on
			//   the containers' sub controls.
			foreach (ControlData controlData in data.ChildrenControls)
			{
				Control ctrl = controlData.MainControl;
				if (!(ctrl is MemoEdit) && !(ctrl is DevExpress.XtraGrid.GridControl) && !ctrl.GetType().Name.StartsWith("Db")) // these can contain other control and do the resizing themselves.
					ResizeControls(controlData);
			}
		}

		private static void ResizeControlsHorizontally(ControlData data)
		{
			// Stays 0 when the baseline width is 0, avoiding a division by zero. For example,
			// baseline 400 and current 600 give 1.5.
			float widthRatio = 0.0f;
			if (data.OriginalUsableBounds.Width > 0.0f)
				widthRatio = data.CurrentUsableBounds.Width / data.OriginalUsableBounds.Width;

			foreach (ControlData controlData in data.ChildrenControls)
			{
				Control ctrl = controlData.MainControl;

				//only controls that are either 'normal', left-docked, or right-docked can be resized horizontally.  Fill-event, Fill, top, bottom can not be resized this way (other algorithms take care of those cases).
				if (ctrl.Dock == DockStyle.None || ctrl.Dock == DockStyle.Left || ctrl.Dock == DockStyle.Right)
				{
					// Baseline X and Width, but the current Y and Height, which belong to the
					// vertical pass.
					RectangleF resizableNldMovableArea = controlData.OriginalControlBounds;
					resizableNldMovableArea.Y = ctrl.Bounds.Y;
					resizableNldMovableArea.Height = ctrl.Bounds.Height;

					// Buttons keep their baseline width and only move. Otherwise width 100 at
					// ratio 1.5 becomes 149.
					if (!(ctrl is DevExpress.XtraEditors.BaseButton))
					    resizableNldMovableArea.Width = (widthRatio * resizableNldMovableArea.Width) - 1; //left and right edges keep same distance!

					// Right-anchored controls keep a scaled right margin. With baseline width 400,
					// right edge 380 (margin 20), ratio 1.5, usable width 600 and new width 149, X
					// = 600 - 30 - 149 - 1 = 420. Docked controls keep their X.
					if (ctrl.Anchor.HasFlag(AnchorStyles.Right))
						resizableNldMovableArea.X = data.CurrentUsableBounds.Width - (widthRatio * (data.OriginalControlBounds.Width - controlData.OriginalControlBounds.Right)) - resizableNldMovableArea.Width - 1;
					else if (ctrl.Dock == DockStyle.None)
						resizableNldMovableArea.X = (widthRatio * resizableNldMovableArea.X) + 1;

					// Right edge 610 in a 600-wide container with width 149 gives 149 - 10 - 1 =
					// 138. A negative result is floored at 0.
					if (resizableNldMovableArea.Right > data.MainControl.Bounds.Width) //just making sure there's no part of the control that goes out of range to the left by making sure it doesn't go out of range to the right.
					{
						float newWidth = resizableNldMovableArea.Width - (resizableNldMovableArea.Right - data.MainControl.Bounds.Width) - 1;
						resizableNldMovableArea.Width = (newWidth > 0.0f ? newWidth : 0.0f);
					}

					//this management of normal-docked (none) items is done within this iteration!
					if (ctrl.Dock == DockStyle.None)
						ctrl.Location = Point.Truncate(resizableNldMovableArea.Location);

					// Limits are applied after the clip, so a minimum width can still push the
					// control past the container edge. A limit of 0 means none.
					if (ctrl.MinimumSize.Width > 0)
						if (resizableNldMovableArea.Width < ctrl.MinimumSize.Width)
							resizableNldMovableArea.Width = ctrl.MinimumSize.Width;

					if (ctrl.MaximumSize.Width > 0)
						if (resizableNldMovableArea.Width > ctrl.MaximumSize.Width)
							resizableNldMovableArea.Width = ctrl.MaximumSize.Width;

					ctrl.Size = Size.Truncate(resizableNldMovableArea.Size);
				}
			}
		}

		private static void ResizeControlsVertically(ControlData mainControlData)
		{
			float heightRatio = 0.0f;
			if (mainControlData.OriginalUsableBounds.Height > 0.0f)
				heightRatio = mainControlData.CurrentUsableBounds.Height / mainControlData.OriginalUsableBounds.Height;

			foreach (ControlData childControlData in mainControlData.ChildrenControls)
			{
				Control childControl = childControlData.MainControl;

				// Baseline Y and Height, combined with the X and Width just set by the horizontal
				// pass.
				RectangleF childResizableArea = childControlData.OriginalControlBounds;
				childResizableArea.X = childControl.Bounds.X;
				childResizableArea.Width = childControl.Bounds.Width;

				if (childControl.Dock == DockStyle.None || childControl.Dock == DockStyle.Top || childControl.Dock == DockStyle.Bottom)
				{
					ApplyYResize(ref childResizableArea, heightRatio, childControl);
					ApplyYReposition(ref childResizableArea, heightRatio, heightRatio, childControlData, mainControlData);
					ApplyYConstraints(ref childResizableArea, childControl);
				}

				// Runs for every dock style, so Fill, Left and Right docked controls can still be
				// shrunk, moved or made to scroll.
				ApplyYAccessibility(ref childResizableArea, childControl, childControlData, mainControlData, heightRatio, heightRatio);

				childControl.Size = Size.Truncate(childResizableArea.Size);

				// Location is set after Size, and controls are visited top to bottom, so a control
				// above has already been placed when MoveVertically reads its bottom.
				MoveYControlAndLabel(childResizableArea.Location, childControl, childControlData, mainControlData);
			}
		}

		/// <summary>
		/// Returns whether the height was scaled. Labels and buttons keep their height.
		/// </summary>
		private static bool ApplyYResize(ref RectangleF resizableArea, float heightFactor, Control control)
		{
			bool res = false;
			if (!control.GetType().Name.StartsWith("Db") || control is DbGrid || control is DbBoundCheckedListBox || control is DbMemoEdit) //don't touch the db-controls that don't automatically take care of their own size (the dbtext and dbcombo for example)
			{
				if (!(control is Label) && !(control is QUAVORIXLabelControl) && !(control is DevExpress.XtraEditors.BaseButton)) // simple labels don't need to be resized
				{
					ResizeVertically(ref resizableArea, heightFactor);
					res = true;
				}
			}
			return res;
		}

		/// <summary>
		/// Only undocked controls move. A zero top distance, as for the top-most control, leaves
		/// the baseline Y in place.
		/// </summary>
		private static bool ApplyYReposition(ref RectangleF movableArea, float heightFactor, float yMovementFactor, ControlData movableControlData, ControlData containerControlData)
		{
			bool res = false;
			Control movableControl = movableControlData.MainControl;
			if (movableControl.Dock == DockStyle.None)
			{
				if (movableControlData.OriginalTopDistance != 0) //Labels are not fixed themselves but the single locked position in the Y-axis of their related editors.
				{
					MoveVertically(ref movableArea, movableControl, movableControlData, containerControlData, heightFactor, yMovementFactor);
				}
				res = true;
			}
			return res;
		}

		/// <summary>
		/// The linked label is realigned only when it is a sibling in the same container, shared a
		/// row with the control in the baseline, and sits to its left. It is placed 3 px above the
		/// control's top.
		/// </summary>
		private static void MoveYControlAndLabel(PointF newLocation, Control control, ControlData controlData, ControlData containerData)
		{
			control.Location = Point.Truncate(newLocation);

			//here the label is either locked on the exuse bottom(bottom aligned) or one distance from top.
			if (control is IDbControl && ((IDbControl)control).LabelControl != null)
			{
				ControlData labelControlData = containerData.GetControlByName(((IDbControl)control).LabelControl.Name);
				if (labelControlData != null && controlData.IsOnSameRow(labelControlData.OriginalControlBounds))
				{
					if (((IDbControl)control).LabelControl.Left < control.Left)
						((IDbControl)control).LabelControl.Top = control.Top - 3;
				}
			}
		}

		/// <summary>
		/// Runs before ApplyYAccessibility, which may still shrink the height below this minimum. A
		/// limit of 0 means none.
		/// </summary>
		private static void ApplyYConstraints(ref RectangleF constrainableArea, Control control)
		{
			if (control.MinimumSize.Height > 0)
				if (constrainableArea.Height < control.MinimumSize.Height)
					constrainableArea.Height = control.MinimumSize.Height;

			if (control.MaximumSize.Height > 0)
				if (constrainableArea.Height > control.MaximumSize.Height)
					constrainableArea.Height = control.MaximumSize.Height;
		}

		/// <summary>
		/// Escalating steps, each tried only while the control still ends below the container:
		/// trim, scale, move, then enable scrolling on the parent.
		/// </summary>
		private static void ApplyYAccessibility(ref RectangleF accessibleArea, Control accessibleControl, ControlData accessibleControlData, ControlData containerControlData, float heightFactor, float yMovementFactor)
		{
			if (accessibleArea.Bottom > containerControlData.MainControl.Bounds.Height)
			{
				// Y 250 and height 80 in a 300-high container give 80 - 30 - 1 = 49. A result of 0
				// or less leaves the height unchanged.
				float newHeight = accessibleArea.Height - (accessibleArea.Bottom - containerControlData.MainControl.Bounds.Height) - 1f;
				if (newHeight > 0)
					accessibleArea.Height = newHeight;
			}

			if (accessibleArea.Bottom > containerControlData.MainControl.Bounds.Height)
			{
				ResizeVertically(ref accessibleArea, heightFactor);
			}

			if (accessibleArea.Bottom > containerControlData.MainControl.Bounds.Height)
			{
				MoveVertically(ref accessibleArea, accessibleControl, accessibleControlData, containerControlData, heightFactor, yMovementFactor);
			}

			// Operand order matters: scrolling is set up only when the control still overflows
			// after the earlier steps.
			if (accessibleArea.Bottom > containerControlData.MainControl.Bounds.Height && !SetScrollableY(accessibleControl.Parent, true)) //if it still doesn't fit everything (after resize and movement) notify in debug
			{
				if (!string.IsNullOrEmpty(accessibleControlData.MainControl.Name))
					Trace.Log("FormResizer: Control " + accessibleControlData.MainControl.Name + " is going to be outside of " + containerControlData.MainControl.Name);
			}
		}

		/// <summary>
		/// A parent that cannot scroll has all its children moved into a new fill-docked
		/// XtraScrollableControl, which then scrolls.
		/// </summary>
		private static bool SetScrollableY(Control control, bool enable)
		{
			bool res = false;
			ScrollableControl scrollableControl = control as ScrollableControl;
			if (scrollableControl == null)
			{
				ScrollableControl xtrScrollableControl = new XtraScrollableControl();
				xtrScrollableControl.Width = control.Width;
				xtrScrollableControl.Height = control.Height;
				xtrScrollableControl.Dock = DockStyle.Fill;

				// The list is copied first because removing from Controls while enumerating it
				// would throw.
				foreach (Control c in control.Controls.Cast<Control>().ToList())
				{
					control.Controls.Remove(c);
					xtrScrollableControl.AddControl(c);
				}
				control.AddControl(xtrScrollableControl);
				scrollableControl = xtrScrollableControl;
			}
			if (scrollableControl != null)
			{
				scrollableControl.AutoScroll = enable;
				// The horizontal bar is shown as well, even though vertical overflow triggered
				// this.
				scrollableControl.HorizontalScroll.Visible = enable;
				scrollableControl.HorizontalScroll.Enabled = enable;
				scrollableControl.Invalidate();
				res = enable;
			}
			return res;
		}

		private static void MoveVertically(ref RectangleF moveableArea, Control moveableControl, ControlData moveableControlData, ControlData containerControlData, float heightFactor, float yMovementFactor)
		{
			if (!moveableControl.Anchor.HasFlag(AnchorStyles.Bottom)) //meaning it has an upper-anchor
			{
				// Top-anchored controls sit below the already-placed control above, plus the
				// scaled baseline gap. For example, above bottom 120, gap 8 and factor 1.5 give
				// 132. With nothing above, Y is 0.
				moveableArea.Y = containerControlData.GetAboveControl(moveableControlData)?.MainControl?.Bounds.Bottom + (moveableControlData.OriginalTopDistance * yMovementFactor) ?? 0;
			}
			else //meaning it has a bottom-anchor
			{
				// Bottom-anchored controls keep a scaled bottom margin. With baseline height 400,
				// bottom 360 (margin 40), factor 1.5, usable height 600 and height 30, Y = 600 -
				// 60 - 30 - 1 = 509.
				float minimumSpaceNeeded = heightFactor * (containerControlData.OriginalControlBounds.Height - moveableControlData.OriginalControlBounds.Bottom);
				moveableArea.Y = containerControlData.CurrentUsableBounds.Height - minimumSpaceNeeded - moveableArea.Height - 1f; //Height instead of Bottom because we're doing it in the same Layout event call, and this alows the grid, to adjust it's height (when anchored to bottom too) before we move it. Otherwise we move the grid, and then the grid changes it height and overlaps the buttons below it!
			}
		}

		private static void ResizeVertically(ref RectangleF resizableArea, float heightFactor)
		{
			// Height 80 at factor 1.5 gives 119.
			resizableArea.Height = (heightFactor * resizableArea.Height) - 1;
		}
	}

	/// <summary>
	/// Baseline node for one control, holding its children sorted by CompareTo and the gaps to
	/// their neighbours. The whole tree is rebuilt on every reinitialisation.
	/// </summary>
	internal class ControlData : IComparable
	{
		internal System.Collections.Generic.List<ControlData> ChildrenControls;

		internal Control MainControl;
		internal float OriginalFontSize;
		
		/// <summary>
		/// Usable bounds are the client rectangle; control bounds are the outer rectangle in parent
		/// coordinates. Both are readonly, so a new baseline always means a new instance.
		/// </summary>
		internal readonly RectangleF OriginalUsableBounds;
		internal readonly RectangleF OriginalControlBounds;
		/// <summary>
		/// These stay 0 when no neighbour is found in that direction, and are negative when
		/// neighbours overlap.
		/// </summary>
		internal int OriginalTopDistance, OriginalBottomDistance, OriginalLeftDistance, OriginalRightDistance;

		internal ControlData(Control container, ControlData parentData = null)
		{
			MainControl = container;
			OriginalFontSize = MainControl.Font.Size;
			OriginalUsableBounds = ControlRectangle(MainControl, true, parentData);
			OriginalControlBounds = ControlRectangle(MainControl, false, parentData);
			ChildrenControls = new List<ControlData>();
			foreach (Control c in MainControl.Controls)
				ChildrenControls.Add(new ControlData(c, this));

			//Take the controls
			ChildrenControls = ChildrenControls
				//Sort them Vertically
				.OrderBy(i => i.OriginalControlBounds.Top)
				//And then Horizontally
				.ThenBy(i => i.OriginalControlBounds.Left)
				.ToList();
			// The final order comes from CompareTo, which replaces the LINQ ordering above.
			ChildrenControls.Sort();
			// Must follow the sort, because the neighbour lookups walk list order.
			CalculateDistances();
		}

		private void CalculateDistances()
		{
			foreach (ControlData data in ChildrenControls)
			{
				ControlData nData = GetLeftControl(data);
				if (nData != null)
					data.OriginalLeftDistance = (int)(data.OriginalControlBounds.Left - nData.OriginalControlBounds.Right);

				nData = GetRightControl(data);
				if (nData != null)
					data.OriginalRightDistance = (int)(nData.OriginalControlBounds.Left - data.OriginalControlBounds.Right);

				nData = GetAboveControl(data);
				if (nData != null)
					data.OriginalTopDistance = (int)(data.OriginalControlBounds.Top - nData.OriginalControlBounds.Bottom);

				nData = GetBelowControl(data);
				if (nData != null)
					data.OriginalBottomDistance = (int)(nData.OriginalControlBounds.Top - data.OriginalControlBounds.Bottom);
			}
		}

		/// <summary>
		/// Read fresh on every access. Without parentData, the tab page height override does not
		/// apply here.
		/// </summary>
		internal Rectangle CurrentUsableBounds
		{
			get
			{
				return ControlRectangle(MainControl, true);
			}
		}

		/// <summary>
		/// For a tab page, an empty rectangle is replaced by the selected page's client area, and
		/// the height by the parent's baseline height. Any exception, such as a parent that is not
		/// an XtraTabControl, leaves the plain rectangle.
		/// </summary>
		private static Rectangle ControlRectangle(Control ctrl, bool usableBounds, ControlData parentData = null)
		{
			Rectangle rect = usableBounds ? ctrl.ClientRectangle : ctrl.Bounds;

			try
			{
				if (ctrl is DevExpress.XtraTab.XtraTabPage)
				{
					if (rect.IsEmpty && ctrl.Parent != null)
						rect = ((DevExpress.XtraTab.XtraTabControl)ctrl.Parent).SelectedTabPage.ClientRectangle;
					//Height seems to always be 0! :(
					if (parentData != null)
						rect.Height = (int)parentData.OriginalControlBounds.Height;
				}
			}
			catch { }

			return rect;
		}
		/// <summary>
		/// Returns true when both controls are in the same row (having one control at least partially above and partially below the other control). 
		/// </summary>
		/// <param name="CompareControl"></param>
		/// <returns></returns>
		public bool IsOnSameRow(RectangleF CompareControl)
		{
			// Edges that touch count as the same row. For example, spans 10-30 and 30-50 share a
			// row.
			if (OriginalControlBounds.Top > CompareControl.Bottom || CompareControl.Top > OriginalControlBounds.Bottom)
				return false;

			return true;
		}
		/// <summary>
		/// Returns true when both controls are in the same column (having one control at least partially left and partially right from the other control). 
		/// </summary>
		/// <param name="CompareControl"></param>
		/// <returns></returns>
		public bool IsOnSameColumn(RectangleF CompareControl)
		{
			if (OriginalControlBounds.Left > CompareControl.Right || CompareControl.Left > OriginalControlBounds.Right)
				return false;

			return true;
		}

		/// <summary>
		/// Relies on the sort: the first later entry on the same row is the nearest one to the
		/// right.
		/// </summary>
		public ControlData GetRightControl(ControlData control)
		{
			if (ChildrenControls == null || ChildrenControls.Count <= 1)
				return null;

			int currentIndex = ChildrenControls.IndexOf(control);
			for (int i = currentIndex + 1; i < ChildrenControls.Count; i++)
			{
				if (control.IsOnSameRow(ChildrenControls[i].OriginalControlBounds)) //because the array is sorted, we just take whatever comes first.
					return ChildrenControls[i];
			}
			return null;
		}

		/// <summary>
		/// Among earlier entries on the same row that do not overlap horizontally, the one with the
		/// greatest right edge wins.
		/// </summary>
		public ControlData GetLeftControl(ControlData control)
		{
			if (ChildrenControls == null || ChildrenControls.Count <= 1)
				return null;
			ControlData nData = null;
			int currentIndex = ChildrenControls.IndexOf(control);
			for (int i = currentIndex - 1; i >= 0; i--)
			{
				if (!control.IsOnSameColumn(ChildrenControls[i].OriginalControlBounds) && control.IsOnSameRow(ChildrenControls[i].OriginalControlBounds))
					if (nData == null || ChildrenControls[i].OriginalControlBounds.Right > nData.OriginalControlBounds.Right) //because the array is sorted, if for example there are more controls that are in the same row and the very same column, but different top, we take the right-most.
						nData = ChildrenControls[i];
			}
			return nData;
		}

		/// <summary>
		/// The nearest earlier entry overlapping this column is preferred, then any earlier entry
		/// on another row. A control not in the list gets null, since IndexOf returns -1.
		/// </summary>
		public ControlData GetAboveControl(ControlData control)
		{
			if (ChildrenControls == null || ChildrenControls.Count <= 1)
				return null;

			int currentIndex = ChildrenControls.IndexOf(control);
			for (int i = currentIndex - 1; i >= 0; i--)
			{
				if (!control.IsOnSameRow(ChildrenControls[i].OriginalControlBounds) && control.IsOnSameColumn(ChildrenControls[i].OriginalControlBounds))
					return ChildrenControls[i]; //because the array is sorted, if for example there are more controls that are in the same row and the very same column, but different top, we take the first.
			}
			for (int i = currentIndex - 1; i >= 0; i--) // This part fallbacks to previous controls if actually no element in the column has been found (sub controls that overlap two column's widths for example)
			{
				if (!control.IsOnSameRow(ChildrenControls[i].OriginalControlBounds))
					return ChildrenControls[i]; //because the array is sorted, we just take the first we come to.
			}
			return null;
		}

		public ControlData GetBelowControl(ControlData control)
		{
			if (ChildrenControls == null || ChildrenControls.Count <= 1)
				return null;

			int currentIndex = ChildrenControls.IndexOf(control);
			for (int i = currentIndex + 1; i < ChildrenControls.Count; i++)
			{
				if (!control.IsOnSameRow(ChildrenControls[i].OriginalControlBounds) && control.IsOnSameColumn(ChildrenControls[i].OriginalControlBounds))
					return ChildrenControls[i]; //because the array is sorted, we just take wharever comes first.
			}
			for (int i = currentIndex + 1; i < ChildrenControls.Count; i++) // This part fallbacks to next controls if actually no element in the column has been found (sub controls that overlap two column's widths for example)
			{
				if (!control.IsOnSameRow(ChildrenControls[i].OriginalControlBounds))
					return ChildrenControls[i]; //because the array is sorted, we just take wharever comes first.
			}
			return null;
		}

		public ControlData GetControlByName(string name)
		{
			// Returns null with fewer than two children, even if the only child matches. With
			// duplicate names, the first match wins.
			if (ChildrenControls == null || ChildrenControls.Count <= 1)
				return null;

			foreach (ControlData data in ChildrenControls)
			{
				if (data.MainControl.Name == name)
					return data;
			}
			return null;
		}

		public int CompareTo(object obj)
		{
			ControlData compareData = (ControlData)obj;
			// Adding 10000 orders right- or bottom-anchored controls after the rest. Multiplying
			// by 1000 keeps sub-pixel gaps from truncating to 0: lefts 10.5 and 10.2 compare as
			// 300.
			if (IsOnSameRow(compareData.OriginalControlBounds))
				return (int)(((OriginalControlBounds.Left + (MainControl.Anchor.HasFlag(AnchorStyles.Right) ? 10000 : 0)) - (compareData.OriginalControlBounds.Left + (compareData.MainControl.Anchor.HasFlag(AnchorStyles.Right) ? 10000 : 0))) * 1000);
			else
				return (int)(((OriginalControlBounds.Top + (MainControl.Anchor.HasFlag(AnchorStyles.Bottom) ? 10000 : 0)) - (compareData.OriginalControlBounds.Top + (compareData.MainControl.Anchor.HasFlag(AnchorStyles.Bottom) ? 10000 : 0))) * 1000);
		}
	}
}
