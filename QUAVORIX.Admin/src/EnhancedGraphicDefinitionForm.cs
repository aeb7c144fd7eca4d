/*
 * Edits one graphic item in a modal dialog with a live preview control, grSample.
 * SetGraphicParameters copies a data record's colors, graphic type, corner radius, arrow shape,
 * line direction and border width into the editors and into grSample. The change handlers then
 * keep grSample in step with the editors. After the dialog closes, the Get methods read the result
 * back from grSample (or from the radius box) in record form, returning DBNull for values that do
 * not apply. Colors are stored as 0xRRGGBB integers, and Color.Transparent stands for "no color".
 */
using DevExpress.Utils;
using DevExpress.Utils.Behaviors;
using QUAVORIX.Admin.Extensions;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Behaviors;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using QUAVORIX.Admin.Components;
using System;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.UserInterface.Controls;
using System.Collections.Generic;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin
{
    public class EnhancedGraphicDefinitionForm : XtraForm
    {
        private KeyboardConfig configurator;
        /// <summary>
        /// Holds the last color picked for the border, even while "No border" is checked, so
        /// unchecking it restores that color instead of leaving the border transparent.
        /// </summary>
        private Color lastBorderColor;
        /// <summary>
        /// Holds the last color picked for the fill, and restores it when "No filling" is
        /// unchecked, in the same way as lastBorderColor.
        /// </summary>
        private Color lastFillColor;

        private System.ComponentModel.IContainer components;
        private GroupControl grpGraphicPreview;
        private PosGraphicControl grSample;
        private BehaviorManager behaviorManager;
        private QUAVORIXLabelControl lblInheritedKey;
        private SimpleButton btnClose;
        private SimpleButton btnSave;
        private SimpleButton btnHelp;
        private GroupControl grpFillColor;
        private CheckEdit chkNoFill;
        private ColorPickEdit cpeFillColor;
        private GroupControl grpBorderColor;
        private CheckEdit chkNoBorder;
        private ColorPickEdit cpeBorderColor;
        private GroupControl grpBorderWidth;
        private DbTextEdit edBorderWidth;
        private TrackBarControl tbBorderWidth;
        private GroupControl grpBorderStyle;
        private CheckEdit chkShapeLine;
        private CheckEdit chkShapeArrow;
        private CheckEdit chkShapeCircle;
        private CheckEdit chkShapeRoundRectangle;
        private CheckEdit chkShapeRectangle;
        private GroupControl grpLineDirection;
        private CheckEdit chkLineVertical;
        private CheckEdit chkLineHorizontal;
        private GroupControl grpArrowShape;
        private CheckEdit chkArrowDown;
        private CheckEdit chkArrowRight;
        private CheckEdit chkArrowUp;
        private CheckEdit chkArrowLeft;
        private GroupControl grpRadius;
        private DbTextEdit edCornerRadius;
        private TrackBarControl tbRadius;

        public EnhancedGraphicDefinitionForm()
        {
            InitializeComponent();
            // Seeds the recent-color lists of both pickers from Admin.CustomColors; the Load
            // handler does this again.
            cpeBorderColor.SetRecentColors(Admin.CustomColors);
            cpeFillColor.SetRecentColors(Admin.CustomColors);
        }

        public void InitializeForm(KeyboardConfig configurator)
        {
            this.configurator = configurator;
        }

        /// <summary>
        /// Loads a stored graphic into the dialog. graphic_type and border_width go through
        /// Convert.ToInt32, which throws on DBNull, so both columns must hold values. When
        /// readOnlyPanel is true, Save is disabled and the inherited-item notice is shown.
        /// </summary>
        public void SetGraphicParameters(DbDataRecord record, Size graphicSize, bool readOnlyPanel)
        {
            grSample.Size = graphicSize;
            // Grows the form with the graphic, leaving 500 pixels for the option groups and
            // buttons; for example, a 200-high graphic gives a form height of 700.
            Height = graphicSize.Height + 500;
            // Centers the preview horizontally in its group; for example, a client width of 797
            // and a graphic width of 400 give Left = (797 - 400) / 2 = 198.
            grSample.Left = (grpGraphicPreview.ClientRectangle.Width - grSample.Width) / 2;

            if (record["fill_color"] == DBNull.Value)
            {
                grSample.FillColor = Color.Transparent;
            }
            else
            {
                int fillColor = Convert.ToInt32(record["fill_color"]);
                // Unpacks a stored 0xRRGGBB value into an opaque color; for example, 0x336699
                // becomes R 51, G 102, B 153. A null column becomes Transparent, which means no
                // fill.
                grSample.FillColor = Color.FromArgb((fillColor >> 16) & 0xFF, (fillColor >> 8) & 0xFF, fillColor & 0xFF);
            }
            if (record["border_color"] == DBNull.Value)
            {
                grSample.BorderColor = Color.Transparent;
            }
            else
            {
                int borderColor = Convert.ToInt32(record["border_color"]);
                grSample.BorderColor = Color.FromArgb((borderColor >> 16) & 0xFF, (borderColor >> 8) & 0xFF, borderColor & 0xFF);
            }

            // Captures the starting colors from the preview, so toggling "No border" or "No
            // filling" has a color to fall back to.
            lastBorderColor = grSample.BorderColor;
            lastFillColor = grSample.FillColor;

            cpeFillColor.Color = lastFillColor;
            cpeBorderColor.Color = lastBorderColor;

            int graphicType = Convert.ToInt32(record["graphic_type"]);

            // At most one of these radios ends up checked. If graphic_type matches none of them,
            // none is checked and the preview keeps the type it already had.
            chkShapeRectangle.Checked = graphicType == (int)PosGraphicControl.GraphicTypes.Rectangle;
            chkShapeRoundRectangle.Checked = graphicType == (int)PosGraphicControl.GraphicTypes.RoundRectangle;
            chkShapeCircle.Checked = graphicType == (int)PosGraphicControl.GraphicTypes.Circle;
            chkShapeArrow.Checked = graphicType == (int)PosGraphicControl.GraphicTypes.Arrow;
            chkShapeLine.Checked = graphicType == (int)PosGraphicControl.GraphicTypes.Line;

            if (record["radius"] != DBNull.Value)
            {
                tbRadius.Value = Convert.ToInt32(record["radius"]);
            }
            else
            {
                // A missing radius defaults to 10, the same as the designer default.
                tbRadius.Value = 10;
            }
            edCornerRadius.DbValue = tbRadius.Value;

            // The stored number is turned into text and parsed back into the enum. Enum.Parse
            // accepts any numeric string, so an undefined number still yields a value, and then
            // none of the four arrow radios is checked.
            grSample.ArrowShape = (ArrowDirection)Enum.Parse(typeof(ArrowDirection), SafeConvert.ToInt32(record["arrow_shape"]).ToString());
            chkArrowLeft.Checked = grSample.ArrowShape == ArrowDirection.Left;
            chkArrowUp.Checked = grSample.ArrowShape == ArrowDirection.Up;
            chkArrowRight.Checked = grSample.ArrowShape == ArrowDirection.Right;
            chkArrowDown.Checked = grSample.ArrowShape == ArrowDirection.Down;

            grSample.LineDirection = (PosGraphicControl.LineDirections)Enum.Parse(typeof(PosGraphicControl.LineDirections), SafeConvert.ToInt32(record["line_direction"]).ToString());
            chkLineHorizontal.Checked = grSample.LineDirection == PosGraphicControl.LineDirections.Horizontal;
            chkLineVertical.Checked = grSample.LineDirection == PosGraphicControl.LineDirections.Vertical;

            tbBorderWidth.Value = Convert.ToInt32(record["border_width"]);
            edBorderWidth.DbValue = tbBorderWidth.Value;

            btnSave.Enabled = !readOnlyPanel;
            lblInheritedKey.Visible = readOnlyPanel;
        }

        /// <summary>
        /// Shared by all five shape radios, so it runs for the radio being unchecked as well as the
        /// one being checked. It reads every radio's current state each time, so both calls leave
        /// the same result.
        /// </summary>
        private void chkShape_CheckedChanged(object sender, EventArgs e)
        {
            // The arrow, line and radius groups share one position on the form; at most one is
            // shown, and for a rectangle or circle all three are hidden.
            grpArrowShape.Visible = chkShapeArrow.Checked;
            grpLineDirection.Visible = chkShapeLine.Checked;
            grpRadius.Visible = chkShapeRoundRectangle.Checked;
            // Lines have no interior, so the fill group is hidden only for the Line type.
            grpFillColor.Visible = !chkShapeLine.Checked;

            if (chkShapeRectangle.Checked)
            {
                grSample.GraphicType = PosGraphicControl.GraphicTypes.Rectangle;
            }
            else if (chkShapeRoundRectangle.Checked)
            {
                grSample.GraphicType = PosGraphicControl.GraphicTypes.RoundRectangle;
            }
            else if (chkShapeCircle.Checked)
            {
                grSample.GraphicType = PosGraphicControl.GraphicTypes.Circle;
            }
            else if (chkShapeArrow.Checked)
            {
                grSample.GraphicType = PosGraphicControl.GraphicTypes.Arrow;
            }
            else if (chkShapeLine.Checked)
            {
                grSample.GraphicType = PosGraphicControl.GraphicTypes.Line;
            }
        }

        /// <summary>
        /// The preview stays transparent while "No border" is checked, but the picked color is
        /// still remembered in lastBorderColor for later.
        /// </summary>
        private void cpeBorderColor_ColorChanged(object sender, EventArgs e)
        {
            grSample.BorderColor = chkNoBorder.Checked ? Color.Transparent : cpeBorderColor.Color;
            lastBorderColor = cpeBorderColor.Color;
        }

        private void CpeFillColor_ColorChanged(object sender, EventArgs e)
        {
            grSample.FillColor = chkNoFill.Checked ? Color.Transparent : cpeFillColor.Color;
            lastFillColor = cpeFillColor.Color;
        }

        private void chkNoBorder_CheckedChanged(object sender, EventArgs e)
        {
            grSample.BorderColor = chkNoBorder.Checked ? Color.Transparent : lastBorderColor;
        }

        private void chkNoFill_CheckedChanged(object sender, EventArgs e)
        {
            grSample.FillColor = chkNoFill.Checked ? Color.Transparent : lastFillColor;
        }

        /// <summary>
        /// Arrow radio changes reach the preview only while the graphic type is Arrow.
        /// </summary>
        private void chkArrowShape_CheckedChanged(object sender, EventArgs e)
        {
            if (grSample.GraphicType == PosGraphicControl.GraphicTypes.Arrow)
            {
                if (chkArrowDown.Checked)
                {
                    grSample.ArrowShape = ArrowDirection.Down;
                }
                else if (chkArrowLeft.Checked)
                {
                    grSample.ArrowShape = ArrowDirection.Left;
                }
                else if (chkArrowRight.Checked)
                {
                    grSample.ArrowShape = ArrowDirection.Right;
                }
                else if (chkArrowUp.Checked)
                {
                    grSample.ArrowShape = ArrowDirection.Up;
                }
            }
        }

        /// <summary>
        /// Line direction radios reach the preview only while the graphic type is Line.
        /// </summary>
        private void chkLineDirection_CheckedChanged(object sender, EventArgs e)
        {
            if (grSample.GraphicType == PosGraphicControl.GraphicTypes.Line)
            {
                if (chkLineHorizontal.Checked)
                {
                    grSample.LineDirection = PosGraphicControl.LineDirections.Horizontal;
                }
                else if (chkLineVertical.Checked)
                {
                    grSample.LineDirection = PosGraphicControl.LineDirections.Vertical;
                }
            }
        }

        private void tbRadius_Scroll(object sender, EventArgs e)
        {
            if (grSample.GraphicType == PosGraphicControl.GraphicTypes.RoundRectangle)
            {
                edCornerRadius.DbValue = tbRadius.Value;
                grSample.Radius = tbRadius.Value;
            }
        }

        /// <summary>
        /// Copies the track bar value, which ranges from 0 to 90, into the text box and the
        /// preview. Nothing changes unless the type is RoundRectangle.
        /// </summary>
        private void tbRadius_EditValueChanged(object sender, EventArgs e)
        {
            if (grSample.GraphicType == PosGraphicControl.GraphicTypes.RoundRectangle)
            {
                edCornerRadius.DbValue = tbRadius.Value;
                grSample.Radius = tbRadius.Value;
            }
        }

        /// <summary>
        /// Pushes a typed radius back onto the track bar and the preview. Nothing changes unless
        /// the type is RoundRectangle.
        /// </summary>
        private void edCornerRadius_EditValueChanged(object sender, EventArgs e)
        {
            if (grSample.GraphicType == PosGraphicControl.GraphicTypes.RoundRectangle)
            {
                tbRadius.Value = SafeConvert.ToInt32(edCornerRadius.DbValue);
                grSample.Radius = tbRadius.Value;
            }
        }

        private void tbBorderWidth_Scroll(object sender, EventArgs e)
        {
            edBorderWidth.DbValue = tbBorderWidth.Value;
            grSample.BorderWidth = tbBorderWidth.Value;
        }

        /// <summary>
        /// Copies the track bar value, which ranges from 0 to 100, into the width box and the
        /// preview, for every graphic type.
        /// </summary>
        private void tbBorderWidth_EditValueChanged(object sender, EventArgs e)
        {
            edBorderWidth.DbValue = tbBorderWidth.Value;
            grSample.BorderWidth = tbBorderWidth.Value;
        }

        /// <summary>
        /// Pushes a typed border width back onto the track bar, then applies the track bar's value
        /// to the preview.
        /// </summary>
        private void edBorderWidth_EditValueChanged(object sender, EventArgs e)
        {
            tbBorderWidth.Value = SafeConvert.ToInt32(edBorderWidth.DbValue);
            grSample.BorderWidth = tbBorderWidth.Value;
        }

        /// <summary>
        /// Setting DialogResult closes the modal dialog, so the caller can tell Cancel apart from
        /// Save.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// The caller is expected to read the Get methods once OK is returned.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            Globals.ShowHelp(this, this);
        }

        private void EnhancedGraphicDefinitionForm_Load(object sender, EventArgs e)
        {
            // Translates the form's texts before the recent-color lists are seeded again.
            Globals.TranslateForm(this, false, null, null);
            cpeFillColor.SetRecentColors(Admin.CustomColors);
            cpeBorderColor.SetRecentColors(Admin.CustomColors);
        }

        public int GetGraphicType()
        {
            return (int)grSample.GraphicType;
        }

        /// <summary>
        /// Returns DBNull when the border is transparent. Otherwise the mask drops the alpha byte,
        /// reversing the unpacking in SetGraphicParameters; for example, pure red, 0xFFFF0000, is
        /// stored as 0xFF0000 (16711680).
        /// </summary>
        public Object GetBorderColor()
        {
            if (grSample.BorderColor == Color.Transparent)
            {
                return DBNull.Value;
            }
            return grSample.BorderColor.ToArgb() & 0x00FFFFFF;
        }

        /// <summary>
        /// Returns DBNull for a transparent fill. Otherwise it returns the fill color as a 0xRRGGBB
        /// integer with the alpha byte masked off.
        /// </summary>
        public Object GetFillColor()
        {
            if (grSample.FillColor == Color.Transparent)
            {
                return DBNull.Value;
            }
            return grSample.FillColor.ToArgb() & 0x00FFFFFF;
        }

        /// <summary>
        /// Takes the radius from the text box rather than from the preview. Types other than
        /// RoundRectangle get DBNull.
        /// </summary>
        public Object GetRadius()
        {
            if (grSample.GraphicType == PosGraphicControl.GraphicTypes.RoundRectangle)
            {
                return edCornerRadius.DbValue;
            }
            return DBNull.Value;
        }

        /// <summary>
        /// Returns the enum's numeric value, the same form SetGraphicParameters reads from
        /// arrow_shape, or DBNull when the type is not Arrow.
        /// </summary>
        public Object GetArrowShape()
        {
            if (grSample.GraphicType == PosGraphicControl.GraphicTypes.Arrow)
            {
                return (int)grSample.ArrowShape;
            }
            return DBNull.Value;
        }

        public Object GetLineDirection()
        {
            if (grSample.GraphicType == PosGraphicControl.GraphicTypes.Line)
            {
                return (int)grSample.LineDirection;
            }
            return DBNull.Value;
        }

        /// <summary>
        /// Returned for every graphic type, unlike radius, arrow shape and line direction.
        /// </summary>
        public int GetBorderWidth()
        {
            return grSample.BorderWidth;
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the container that owns the behavior manager, and then lets the base form
            // dispose its child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. grpLineDirection, grpArrowShape and grpRadius all sit at (582, 7),
        /// and chkShape_CheckedChanged decides which of them is visible. The two track bars are
        /// wired through EditValueChanged only.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            EditorButtonImageOptions editorButtonImageOptions1 = new EditorButtonImageOptions();
            EditorButtonImageOptions editorButtonImageOptions2 = new EditorButtonImageOptions();
            this.grpGraphicPreview = new GroupControl();
            this.grSample = new PosGraphicControl();
            this.behaviorManager = new BehaviorManager(this.components);
            this.cpeFillColor = new ColorPickEdit();
            this.cpeBorderColor = new ColorPickEdit();
            this.btnClose = new SimpleButton();
            this.btnSave = new SimpleButton();
            this.btnHelp = new SimpleButton();
            this.grpFillColor = new GroupControl();
            this.chkNoFill = new CheckEdit();
            this.grpBorderColor = new GroupControl();
            this.chkNoBorder = new CheckEdit();
            this.grpBorderWidth = new GroupControl();
            this.edBorderWidth = new DbTextEdit();
            this.tbBorderWidth = new TrackBarControl();
            this.grpBorderStyle = new GroupControl();
            this.chkShapeLine = new CheckEdit();
            this.chkShapeArrow = new CheckEdit();
            this.chkShapeCircle = new CheckEdit();
            this.chkShapeRoundRectangle = new CheckEdit();
            this.chkShapeRectangle = new CheckEdit();
            this.grpLineDirection = new GroupControl();
            this.chkLineVertical = new CheckEdit();
            this.chkLineHorizontal = new CheckEdit();
            this.grpArrowShape = new GroupControl();
            this.chkArrowDown = new CheckEdit();
            this.chkArrowRight = new CheckEdit();
            this.chkArrowUp = new CheckEdit();
            this.chkArrowLeft = new CheckEdit();
            this.grpRadius = new GroupControl();
            this.edCornerRadius = new DbTextEdit();
            this.tbRadius = new TrackBarControl();
            this.lblInheritedKey = new QUAVORIXLabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.grpGraphicPreview)).BeginInit();
            this.grpGraphicPreview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cpeFillColor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cpeBorderColor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpFillColor)).BeginInit();
            this.grpFillColor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkNoFill.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpBorderColor)).BeginInit();
            this.grpBorderColor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkNoBorder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpBorderWidth)).BeginInit();
            this.grpBorderWidth.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edBorderWidth.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbBorderWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbBorderWidth.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpBorderStyle)).BeginInit();
            this.grpBorderStyle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkShapeLine.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShapeArrow.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShapeCircle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShapeRoundRectangle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShapeRectangle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpLineDirection)).BeginInit();
            this.grpLineDirection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkLineVertical.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLineHorizontal.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpArrowShape)).BeginInit();
            this.grpArrowShape.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkArrowDown.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkArrowRight.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkArrowUp.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkArrowLeft.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpRadius)).BeginInit();
            this.grpRadius.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edCornerRadius.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbRadius)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbRadius.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // grpGraphicPreview
            // 
            this.grpGraphicPreview.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.grpGraphicPreview.Controls.Add(this.grSample);
            this.grpGraphicPreview.Location = new Point(10, 245);
            this.grpGraphicPreview.Name = "grpGraphicPreview";
            this.grpGraphicPreview.Padding = new Padding(2);
            this.grpGraphicPreview.Size = new Size(797, 155);
            this.grpGraphicPreview.TabIndex = 10;
            this.grpGraphicPreview.Text = "Graphic preview";
            // 
            // grSample
            // 
            this.grSample.ArrowShape = ArrowDirection.Right;
            this.grSample.BackColor = Color.Transparent;
            this.grSample.BorderColor = Color.Black;
            this.grSample.BorderWidth = 1;
            this.grSample.DrawFocusRectangle = false;
            this.grSample.DrawInvalid = false;
            this.grSample.FillColor = Color.Transparent;
            this.grSample.GraphicType = PosGraphicControl.GraphicTypes.Rectangle;
            this.grSample.LineDirection = PosGraphicControl.LineDirections.Horizontal;
            this.grSample.Location = new Point(186, 33);
            this.grSample.MinimumSize = new Size(50, 30);
            this.grSample.Name = "grSample";
            this.grSample.Radius = 10;
            this.grSample.Size = new Size(400, 200);
            this.grSample.SkipBackgroundPaint = false;
            this.grSample.TabIndex = 0;
            // 
            // cpeFillColor
            // 
            this.behaviorManager.SetBehaviors(this.cpeFillColor, new Behavior[] {
                MagnifierBehavior.Create(typeof(MagnifierBehaviorSourceForColorEdit), editorButtonImageOptions1, 2F, true, false, default(ColorFormat), true)});
            this.cpeFillColor.EditValue = Color.Empty;
            this.cpeFillColor.Location = new Point(6, 21);
            this.cpeFillColor.Name = "cpeFillColor";
            this.cpeFillColor.Properties.AutomaticColor = Color.Black;
            this.cpeFillColor.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo)});
            this.cpeFillColor.Properties.ColorDialogOptions.AllowTransparency = false;
            this.cpeFillColor.Properties.ColorDialogType = DevExpress.XtraEditors.Popup.ColorDialogType.Advanced;
            this.cpeFillColor.Size = new Size(150, 20);
            this.cpeFillColor.TabIndex = 15;
            this.cpeFillColor.ColorChanged += new EventHandler(this.CpeFillColor_ColorChanged);
            // 
            // cpeBorderColor
            // 
            this.behaviorManager.SetBehaviors(this.cpeBorderColor, new Behavior[] {
                MagnifierBehavior.Create(typeof(MagnifierBehaviorSourceForColorEdit), editorButtonImageOptions2, 2F, true, false, default(ColorFormat), true)});
            this.cpeBorderColor.EditValue = Color.Empty;
            this.cpeBorderColor.Location = new Point(6, 21);
            this.cpeBorderColor.Name = "cpeBorderColor";
            this.cpeBorderColor.Properties.AutomaticColor = Color.Black;
            this.cpeBorderColor.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo)});
            this.cpeBorderColor.Properties.ColorDialogOptions.AllowTransparency = false;
            this.cpeBorderColor.Size = new Size(150, 20);
            this.cpeBorderColor.TabIndex = 15;
            this.cpeBorderColor.ColorChanged += new EventHandler(this.cpeBorderColor_ColorChanged);
            // 
            // btnClose
            // 
            this.btnClose.Location = new Point(582, 199);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(65, 35);
            this.btnClose.TabIndex = 26;
            this.btnClose.Text = "&Cancel";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new Point(659, 199);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(65, 35);
            this.btnSave.TabIndex = 27;
            this.btnSave.Text = "&Save";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new Point(736, 199);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new Size(65, 35);
            this.btnHelp.TabIndex = 28;
            this.btnHelp.Text = "&Help";
            this.btnHelp.Click += new EventHandler(this.btnHelp_Click);
            // 
            // grpFillColor
            // 
            this.grpFillColor.Controls.Add(this.chkNoFill);
            this.grpFillColor.Controls.Add(this.cpeFillColor);
            this.grpFillColor.Location = new Point(184, 150);
            this.grpFillColor.Name = "grpFillColor";
            this.grpFillColor.Size = new Size(169, 75);
            this.grpFillColor.TabIndex = 31;
            this.grpFillColor.Text = "Fill color";
            // 
            // chkNoFill
            // 
            this.chkNoFill.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.chkNoFill.Location = new Point(7, 50);
            this.chkNoFill.Name = "chkNoFill";
            this.chkNoFill.Properties.Caption = "No filling";
            this.chkNoFill.Size = new Size(149, 19);
            this.chkNoFill.TabIndex = 17;
            this.chkNoFill.CheckedChanged += new EventHandler(this.chkNoFill_CheckedChanged);
            // 
            // grpBorderColor
            // 
            this.grpBorderColor.Controls.Add(this.chkNoBorder);
            this.grpBorderColor.Controls.Add(this.cpeBorderColor);
            this.grpBorderColor.Location = new Point(10, 150);
            this.grpBorderColor.Name = "grpBorderColor";
            this.grpBorderColor.Size = new Size(169, 75);
            this.grpBorderColor.TabIndex = 30;
            this.grpBorderColor.Text = "Border color";
            // 
            // chkNoBorder
            // 
            this.chkNoBorder.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.chkNoBorder.Location = new Point(7, 50);
            this.chkNoBorder.Name = "chkNoBorder";
            this.chkNoBorder.Properties.Caption = "No border";
            this.chkNoBorder.Size = new Size(149, 19);
            this.chkNoBorder.TabIndex = 17;
            this.chkNoBorder.CheckedChanged += new EventHandler(this.chkNoBorder_CheckedChanged);
            // 
            // grpBorderWidth
            // 
            this.grpBorderWidth.Controls.Add(this.edBorderWidth);
            this.grpBorderWidth.Controls.Add(this.tbBorderWidth);
            this.grpBorderWidth.Location = new Point(332, 7);
            this.grpBorderWidth.Name = "grpBorderWidth";
            this.grpBorderWidth.Size = new Size(226, 127);
            this.grpBorderWidth.TabIndex = 32;
            this.grpBorderWidth.Text = "Border width";
            // 
            // edBorderWidth
            // 
            this.edBorderWidth.DbController = null;
            this.edBorderWidth.DbFieldName = null;
            this.edBorderWidth.EditType = TextEditEditTypes.Integer;
            this.edBorderWidth.Location = new Point(83, 72);
            this.edBorderWidth.Name = "edBorderWidth";
            this.edBorderWidth.Properties.Appearance.Options.UseTextOptions = true;
            this.edBorderWidth.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            this.edBorderWidth.Properties.DisplayFormat.FormatType = FormatType.Numeric;
            this.edBorderWidth.Properties.EditFormat.FormatType = FormatType.Numeric;
            this.edBorderWidth.Size = new Size(60, 20);
            this.edBorderWidth.TabIndex = 20;
            this.edBorderWidth.EditValueChanged += new EventHandler(this.edBorderWidth_EditValueChanged);
            // 
            // tbBorderWidth
            // 
            this.tbBorderWidth.EditValue = 10;
            this.tbBorderWidth.Location = new Point(6, 23);
            this.tbBorderWidth.Name = "tbBorderWidth";
            this.tbBorderWidth.Properties.AutoSize = false;
            this.tbBorderWidth.Properties.LargeChange = 10;
            this.tbBorderWidth.Properties.Maximum = 100;
            this.tbBorderWidth.Size = new Size(212, 40);
            this.tbBorderWidth.TabIndex = 19;
            this.tbBorderWidth.Value = 10;
            this.tbBorderWidth.EditValueChanged += new EventHandler(this.tbBorderWidth_EditValueChanged);
            // 
            // grpBorderStyle
            // 
            this.grpBorderStyle.Controls.Add(this.chkShapeLine);
            this.grpBorderStyle.Controls.Add(this.chkShapeArrow);
            this.grpBorderStyle.Controls.Add(this.chkShapeCircle);
            this.grpBorderStyle.Controls.Add(this.chkShapeRoundRectangle);
            this.grpBorderStyle.Controls.Add(this.chkShapeRectangle);
            this.grpBorderStyle.Location = new Point(10, 7);
            this.grpBorderStyle.Name = "grpBorderStyle";
            this.grpBorderStyle.Size = new Size(298, 127);
            this.grpBorderStyle.TabIndex = 34;
            this.grpBorderStyle.Text = "Graphic type";
            // 
            // chkShapeLine
            // 
            this.chkShapeLine.Location = new Point(147, 61);
            this.chkShapeLine.Name = "chkShapeLine";
            this.chkShapeLine.Properties.Caption = "Line";
            this.chkShapeLine.Properties.CheckStyle = CheckStyles.Radio;
            this.chkShapeLine.Properties.RadioGroupIndex = 3;
            this.chkShapeLine.Size = new Size(134, 19);
            this.chkShapeLine.TabIndex = 4;
            this.chkShapeLine.TabStop = false;
            this.chkShapeLine.CheckedChanged += new EventHandler(this.chkShape_CheckedChanged);
            // 
            // chkShapeArrow
            // 
            this.chkShapeArrow.Location = new Point(147, 26);
            this.chkShapeArrow.Name = "chkShapeArrow";
            this.chkShapeArrow.Properties.Caption = "Arrow";
            this.chkShapeArrow.Properties.CheckStyle = CheckStyles.Radio;
            this.chkShapeArrow.Properties.RadioGroupIndex = 3;
            this.chkShapeArrow.Size = new Size(134, 19);
            this.chkShapeArrow.TabIndex = 3;
            this.chkShapeArrow.TabStop = false;
            this.chkShapeArrow.CheckedChanged += new EventHandler(this.chkShape_CheckedChanged);
            // 
            // chkShapeCircle
            // 
            this.chkShapeCircle.Location = new Point(7, 96);
            this.chkShapeCircle.Name = "chkShapeCircle";
            this.chkShapeCircle.Properties.Caption = "Circle";
            this.chkShapeCircle.Properties.CheckStyle = CheckStyles.Radio;
            this.chkShapeCircle.Properties.RadioGroupIndex = 3;
            this.chkShapeCircle.Size = new Size(134, 19);
            this.chkShapeCircle.TabIndex = 2;
            this.chkShapeCircle.TabStop = false;
            this.chkShapeCircle.CheckedChanged += new EventHandler(this.chkShape_CheckedChanged);
            // 
            // chkShapeRoundRectangle
            // 
            this.chkShapeRoundRectangle.Location = new Point(7, 61);
            this.chkShapeRoundRectangle.Name = "chkShapeRoundRectangle";
            this.chkShapeRoundRectangle.Properties.Caption = "Rounded rectangle";
            this.chkShapeRoundRectangle.Properties.CheckStyle = CheckStyles.Radio;
            this.chkShapeRoundRectangle.Properties.RadioGroupIndex = 3;
            this.chkShapeRoundRectangle.Size = new Size(134, 19);
            this.chkShapeRoundRectangle.TabIndex = 1;
            this.chkShapeRoundRectangle.TabStop = false;
            this.chkShapeRoundRectangle.CheckedChanged += new EventHandler(this.chkShape_CheckedChanged);
            // 
            // chkShapeRectangle
            // 
            this.chkShapeRectangle.Location = new Point(7, 26);
            this.chkShapeRectangle.Name = "chkShapeRectangle";
            this.chkShapeRectangle.Properties.Caption = "Rectangle";
            this.chkShapeRectangle.Properties.CheckStyle = CheckStyles.Radio;
            this.chkShapeRectangle.Properties.RadioGroupIndex = 3;
            this.chkShapeRectangle.Size = new Size(134, 19);
            this.chkShapeRectangle.TabIndex = 0;
            this.chkShapeRectangle.TabStop = false;
            this.chkShapeRectangle.CheckedChanged += new EventHandler(this.chkShape_CheckedChanged);
            // 
            // grpLineDirection
            // 
            this.grpLineDirection.Controls.Add(this.chkLineVertical);
            this.grpLineDirection.Controls.Add(this.chkLineHorizontal);
            this.grpLineDirection.Location = new Point(582, 7);
            this.grpLineDirection.Name = "grpLineDirection";
            this.grpLineDirection.Size = new Size(226, 127);
            this.grpLineDirection.TabIndex = 21;
            this.grpLineDirection.Text = "Line direction";
            // 
            // chkLineVertical
            // 
            this.chkLineVertical.Location = new Point(7, 51);
            this.chkLineVertical.Name = "chkLineVertical";
            this.chkLineVertical.Properties.Caption = "Vertical";
            this.chkLineVertical.Properties.CheckStyle = CheckStyles.Radio;
            this.chkLineVertical.Properties.RadioGroupIndex = 3;
            this.chkLineVertical.Size = new Size(211, 19);
            this.chkLineVertical.TabIndex = 1;
            this.chkLineVertical.TabStop = false;
            this.chkLineVertical.CheckedChanged += new EventHandler(this.chkLineDirection_CheckedChanged);
            // 
            // chkLineHorizontal
            // 
            this.chkLineHorizontal.Location = new Point(7, 26);
            this.chkLineHorizontal.Name = "chkLineHorizontal";
            this.chkLineHorizontal.Properties.Caption = "Horizontal";
            this.chkLineHorizontal.Properties.CheckStyle = CheckStyles.Radio;
            this.chkLineHorizontal.Properties.RadioGroupIndex = 3;
            this.chkLineHorizontal.Size = new Size(211, 19);
            this.chkLineHorizontal.TabIndex = 0;
            this.chkLineHorizontal.TabStop = false;
            this.chkLineHorizontal.CheckedChanged += new EventHandler(this.chkLineDirection_CheckedChanged);
            // 
            // grpArrowShape
            // 
            this.grpArrowShape.Controls.Add(this.chkArrowDown);
            this.grpArrowShape.Controls.Add(this.chkArrowRight);
            this.grpArrowShape.Controls.Add(this.chkArrowUp);
            this.grpArrowShape.Controls.Add(this.chkArrowLeft);
            this.grpArrowShape.Location = new Point(582, 7);
            this.grpArrowShape.Name = "grpArrowShape";
            this.grpArrowShape.Size = new Size(226, 127);
            this.grpArrowShape.TabIndex = 22;
            this.grpArrowShape.Text = "Arrow shape";
            // 
            // chkArrowDown
            // 
            this.chkArrowDown.Location = new Point(7, 101);
            this.chkArrowDown.Name = "chkArrowDown";
            this.chkArrowDown.Properties.Caption = "Down";
            this.chkArrowDown.Properties.CheckStyle = CheckStyles.Radio;
            this.chkArrowDown.Properties.RadioGroupIndex = 3;
            this.chkArrowDown.Size = new Size(211, 19);
            this.chkArrowDown.TabIndex = 3;
            this.chkArrowDown.TabStop = false;
            this.chkArrowDown.CheckedChanged += new EventHandler(this.chkArrowShape_CheckedChanged);
            // 
            // chkArrowRight
            // 
            this.chkArrowRight.Location = new Point(7, 76);
            this.chkArrowRight.Name = "chkArrowRight";
            this.chkArrowRight.Properties.Caption = "Right";
            this.chkArrowRight.Properties.CheckStyle = CheckStyles.Radio;
            this.chkArrowRight.Properties.RadioGroupIndex = 3;
            this.chkArrowRight.Size = new Size(211, 19);
            this.chkArrowRight.TabIndex = 2;
            this.chkArrowRight.TabStop = false;
            this.chkArrowRight.CheckedChanged += new EventHandler(this.chkArrowShape_CheckedChanged);
            // 
            // chkArrowUp
            // 
            this.chkArrowUp.Location = new Point(7, 51);
            this.chkArrowUp.Name = "chkArrowUp";
            this.chkArrowUp.Properties.Caption = "Up";
            this.chkArrowUp.Properties.CheckStyle = CheckStyles.Radio;
            this.chkArrowUp.Properties.RadioGroupIndex = 3;
            this.chkArrowUp.Size = new Size(211, 19);
            this.chkArrowUp.TabIndex = 1;
            this.chkArrowUp.TabStop = false;
            this.chkArrowUp.CheckedChanged += new EventHandler(this.chkArrowShape_CheckedChanged);
            // 
            // chkArrowLeft
            // 
            this.chkArrowLeft.Location = new Point(7, 26);
            this.chkArrowLeft.Name = "chkArrowLeft";
            this.chkArrowLeft.Properties.Caption = "Left";
            this.chkArrowLeft.Properties.CheckStyle = CheckStyles.Radio;
            this.chkArrowLeft.Properties.RadioGroupIndex = 3;
            this.chkArrowLeft.Size = new Size(211, 19);
            this.chkArrowLeft.TabIndex = 0;
            this.chkArrowLeft.TabStop = false;
            this.chkArrowLeft.CheckedChanged += new EventHandler(this.chkArrowShape_CheckedChanged);
            // 
            // grpRadius
            // 
            this.grpRadius.Controls.Add(this.edCornerRadius);
            this.grpRadius.Controls.Add(this.tbRadius);
            this.grpRadius.Location = new Point(582, 7);
            this.grpRadius.Name = "grpRadius";
            this.grpRadius.Size = new Size(226, 127);
            this.grpRadius.TabIndex = 23;
            this.grpRadius.Text = "Corner radius";
            // 
            // edCornerRadius
            // 
            this.edCornerRadius.DbController = null;
            this.edCornerRadius.DbFieldName = null;
            this.edCornerRadius.EditType = TextEditEditTypes.Integer;
            this.edCornerRadius.Location = new Point(83, 72);
            this.edCornerRadius.Name = "edCornerRadius";
            this.edCornerRadius.Properties.Appearance.Options.UseTextOptions = true;
            this.edCornerRadius.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            this.edCornerRadius.Properties.DisplayFormat.FormatType = FormatType.Numeric;
            this.edCornerRadius.Properties.EditFormat.FormatType = FormatType.Numeric;
            this.edCornerRadius.Size = new Size(60, 20);
            this.edCornerRadius.TabIndex = 20;
            this.edCornerRadius.EditValueChanged += new EventHandler(this.edCornerRadius_EditValueChanged);
            // 
            // tbRadius
            // 
            this.tbRadius.EditValue = 10;
            this.tbRadius.Location = new Point(6, 23);
            this.tbRadius.Name = "tbRadius";
            this.tbRadius.Properties.AutoSize = false;
            this.tbRadius.Properties.LargeChange = 10;
            this.tbRadius.Properties.Maximum = 90;
            this.tbRadius.Size = new Size(212, 40);
            this.tbRadius.TabIndex = 19;
            this.tbRadius.Value = 10;
            this.tbRadius.EditValueChanged += new EventHandler(this.tbRadius_EditValueChanged);
            // 
            // lblInheritedKey
            // 
            this.lblInheritedKey.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblInheritedKey.Appearance.Font = new Font("Tahoma", 8.25F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
            this.lblInheritedKey.Appearance.ForeColor = Color.Firebrick;
            this.lblInheritedKey.Appearance.Options.UseFont = true;
            this.lblInheritedKey.Appearance.Options.UseForeColor = true;
            this.lblInheritedKey.Appearance.Options.UseTextOptions = true;
            this.lblInheritedKey.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this.lblInheritedKey.Appearance.TextOptions.VAlignment = VertAlignment.Top;
            this.lblInheritedKey.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            this.lblInheritedKey.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblInheritedKey.Location = new Point(414, 150);
            this.lblInheritedKey.Name = "lblInheritedKey";
            this.lblInheritedKey.Padding = new Padding(3, 0, 3, 0);
            this.lblInheritedKey.Size = new Size(288, 47);
            this.lblInheritedKey.TabIndex = 29;
            this.lblInheritedKey.Text = "This graphic is inherited and cannot be modified";
            this.lblInheritedKey.TextAlign = ContentAlignment.TopLeft;
            // 
            // EnhancedGraphicDefinitionForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(820, 407);
            this.Controls.Add(this.grpLineDirection);
            this.Controls.Add(this.grpArrowShape);
            this.Controls.Add(this.grpRadius);
            this.Controls.Add(this.grpBorderStyle);
            this.Controls.Add(this.grpBorderWidth);
            this.Controls.Add(this.grpFillColor);
            this.Controls.Add(this.grpBorderColor);
            this.Controls.Add(this.lblInheritedKey);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.grpGraphicPreview);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "EnhancedGraphicDefinitionForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Graphic item definition";
            this.Load += new EventHandler(this.EnhancedGraphicDefinitionForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grpGraphicPreview)).EndInit();
            this.grpGraphicPreview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cpeFillColor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cpeBorderColor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpFillColor)).EndInit();
            this.grpFillColor.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkNoFill.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpBorderColor)).EndInit();
            this.grpBorderColor.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkNoBorder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpBorderWidth)).EndInit();
            this.grpBorderWidth.ResumeLayout(false);
            this.grpBorderWidth.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edBorderWidth.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbBorderWidth.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbBorderWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpBorderStyle)).EndInit();
            this.grpBorderStyle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkShapeLine.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShapeArrow.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShapeCircle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShapeRoundRectangle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShapeRectangle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpLineDirection)).EndInit();
            this.grpLineDirection.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkLineVertical.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLineHorizontal.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpArrowShape)).EndInit();
            this.grpArrowShape.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkArrowDown.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkArrowRight.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkArrowUp.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkArrowLeft.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpRadius)).EndInit();
            this.grpRadius.ResumeLayout(false);
            this.grpRadius.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edCornerRadius.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbRadius.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbRadius)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
