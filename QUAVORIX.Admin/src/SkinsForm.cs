using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

using QUAVORIX.GraphicsHelper;
using QUAVORIX.Translation;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.Utilities;

using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin
{
    /// <summary>
    /// Form to define the skins
    /// </summary>
    public class SkinsForm : FormBase
    {
        /// <summary>
        /// Container that the five image lists are created with in InitializeComponent; Dispose
        /// releases it and, through it, those lists.
        /// </summary>
        private System.ComponentModel.IContainer components;
        #region Form controls
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDescription;
        protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCode;
        /// <summary>
        /// Bound by the designer to the CODE field of dbController; a skin import never overwrites
        /// this field.
        /// </summary>
        protected QUAVORIX.Admin.Components.DbTextEdit edCode;
        /// <summary>
        /// Bound to the DESCRIPTION field; like CODE and ID, it is skipped when a skin file is
        /// imported.
        /// </summary>
        protected QUAVORIX.Admin.Components.DbTextEdit dbTextEdit1;
        /// <summary>
        /// Host of the main preview controls; its BackgroundImage is the generated solid or
        /// gradient skin background, rebuilt on resize, on every record change and during the
        /// background-color dialog.
        /// </summary>
        private System.Windows.Forms.Panel pnlSample;
        private System.Windows.Forms.Label lblSampleLabel;
        /// <summary>
        /// Selling-list preview, refilled with five placeholder rows on every SetupSampleComponents
        /// call; its ButtonsColor is also passed to GenerateBackgroundImage by the background
        /// dialog to color the icon strips.
        /// </summary>
        private QUAVORIX.FrontEnd.UserInterface.Controls.PosListBox lbSampleListbox;
        /// <summary>
        /// Preview key; its BackColor comes from key_bg_color, the same field that colors the
        /// listbox scroll buttons and the backgrounds of the icon strips.
        /// </summary>
        private QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2 btnSampleButton;
        /// <summary>
        /// Two-line display preview; OperatorDisplayParametersForm receives this control, and its
        /// colors are read back from it into the record afterwards.
        /// </summary>
        private QUAVORIX.FrontEnd.UserInterface.Controls.Pos2LineDisplay odSampleDisplay;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblInstructions;
        private DevExpress.XtraEditors.SimpleButton btnExport;
        private DevExpress.XtraEditors.SimpleButton btnImport;
        /// <summary>
        /// dlgImport and dlgExport both filter on the .tcs extension set in the designer, with an
        /// all-files option.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog dlgImport;
        private System.Windows.Forms.SaveFileDialog dlgExport;
        private System.Windows.Forms.Label lblSampleInputBox;
        private QUAVORIX.FrontEnd.UserInterface.Controls.PosInfoPanel ipSample;
        /// <summary>
        /// Bound to BORDERLESS_DIALOGS; being an ordinary record field, it is copied by import
        /// along with the color and font fields.
        /// </summary>
        private QUAVORIX.Admin.Components.DbCheckEdit chkBorderlessDialogs;
        private DevExpress.XtraEditors.GroupControl grpSkinSample;
        private DevExpress.XtraTab.XtraTabControl tabControl;
        private DevExpress.XtraTab.XtraTabPage tabMainDefinitions;
        private DevExpress.XtraTab.XtraTabPage tabIcons;
        private DevExpress.XtraEditors.GroupControl grpMessageBoxIcons;
        private System.Windows.Forms.Panel pnlSampleMessageBox;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblMessageBoxIcons;
        private System.Windows.Forms.PictureBox pbInfo;
        private System.Windows.Forms.PictureBox pbQuestion;
        private System.Windows.Forms.PictureBox pbWarning;
        private System.Windows.Forms.PictureBox pbError;
        /// <summary>
        /// Default message-box icons in the fixed order error, warning, question, information,
        /// close program; SetupSampleComponents reads them by position, so inserting an image
        /// shifts every later icon.
        /// </summary>
        private System.Windows.Forms.ImageList imlMessageBoxIcons;
        private DevExpress.XtraEditors.SimpleButton btnResetMessageBoxIcons;
        /// <summary>
        /// Image picker for the icon boxes, filtered to bmp, tif, jpg, gif and png files.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog dlgLoadImage;
        private DevExpress.XtraEditors.GroupControl grpListboxIcons;
        private System.Windows.Forms.Panel pnlSampleListbox;
        private DevExpress.XtraEditors.SimpleButton btnResetListboxIcons;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblListboxIcons;
        private System.Windows.Forms.PictureBox pbPageDown;
        private System.Windows.Forms.PictureBox pbDown;
        private System.Windows.Forms.PictureBox pbUp;
        private System.Windows.Forms.PictureBox pbPageUp;
        /// <summary>
        /// Default listbox icons, read by index 0 to 7 as page up, line up, page down, line down,
        /// preview, printer, smile and not owner.
        /// </summary>
        private System.Windows.Forms.ImageList imlListboxIcons;
        private DevExpress.XtraEditors.GroupControl grpKeyboardIcons;
        private System.Windows.Forms.Panel pnlSampleKeyboard;
        private DevExpress.XtraEditors.SimpleButton btnResetKeyboardIcons;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblKeyboardIcons;
        private System.Windows.Forms.PictureBox pbEsc;
        private System.Windows.Forms.PictureBox pbEnter;
        private System.Windows.Forms.PictureBox pbBackspace;
        /// <summary>
        /// Default keyboard icons, read by index 0 to 4 as backspace, enter, esc, close and shift
        /// up.
        /// </summary>
        private System.Windows.Forms.ImageList imlKeyboardIcons;
        private System.Windows.Forms.PictureBox pbClose;
        private System.Windows.Forms.PictureBox pbPrinter;
        private System.Windows.Forms.PictureBox pbPreview;
        private System.Windows.Forms.PictureBox pbShiftUp;
        private System.Windows.Forms.PictureBox pbSmile;
        /// <summary>
        /// Scrolls the five icon groups that are stacked on the Icons tab.
        /// </summary>
        private DevExpress.XtraEditors.XtraScrollableControl scrIconsScroller;
        private DevExpress.XtraEditors.GroupControl grpSplitFormIcons;
        private System.Windows.Forms.Panel pnlSampleMultiSplitForm;
        /// <summary>
        /// Shows SkinIconIdentifiers.Fractionate and image-list index 4, while pbFractionate shows
        /// SkinIconIdentifiers.Divide and index 3; loading, saving and display all follow this
        /// pairing, so change them together.
        /// </summary>
        private System.Windows.Forms.PictureBox pbDivide;
        private System.Windows.Forms.PictureBox pbFractionate;
        private DevExpress.XtraEditors.SimpleButton btnResetMultiSplitFormIcons;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl label1;
        /// <summary>
        /// Hidden by the designer, yet it is still filled, saved and reset like the visible boxes.
        /// </summary>
        private System.Windows.Forms.PictureBox pbRightAll;
        private System.Windows.Forms.PictureBox pbRight;
        private System.Windows.Forms.PictureBox pbLeft;
        /// <summary>
        /// Default split-form icons: left, right and right-all at indexes 0 to 2, followed by the
        /// two images shown in pbFractionate and pbDivide.
        /// </summary>
        private System.Windows.Forms.ImageList imlSplitFormIcons;
        private System.Windows.Forms.PictureBox pbCloseProgram;
        private System.Windows.Forms.PictureBox pbNotOwner;
        private DevExpress.XtraEditors.GroupControl grpOnlineOfflineIcons;
        private System.Windows.Forms.Panel pnlSampleOnlineOfflineIcons;
        private System.Windows.Forms.PictureBox pbP2POffline;
        private DevExpress.XtraEditors.SimpleButton btnResetOnlineOfflineIcons;
        private QUAVORIX.Admin.Components.QUAVORIXLabelControl lblOnlineOfflineIcons;
        private System.Windows.Forms.PictureBox pbDBOffline;
        private System.Windows.Forms.PictureBox pbOffline;
        private System.Windows.Forms.PictureBox pbOnline;
        /// <summary>
        /// Default online/offline icons by index: online, offline, DB offline, P2P offline, then
        /// the two refresh images.
        /// </summary>
        private System.Windows.Forms.ImageList imlOnlineOfflineIcons;
        private System.Windows.Forms.PictureBox pbRefresh2;
        private System.Windows.Forms.PictureBox pbRefresh1;
        #endregion

        /// <summary>
        /// Background colors last delivered by ChooseBackgroundColorForm's change event;
        /// Transparent means unset. pnlSample_DoubleClick writes these fields, not a value returned
        /// by the dialog, into the record on OK, and puts both back to Transparent on cancel.
        /// </summary>
        Color currentBackgroundColor1 = Color.Transparent;
        Color currentBackgroundColor2 = Color.Transparent;

        #region Constructor and destructor
        public SkinsForm()
        {
            // The override below only holds because it runs after InitializeComponent, which sets
            // DoubleClickToClick to true on the sample key.
            InitializeComponent();
            // set different defaults for PosButton2
            btnSampleButton.DoubleClickToClick = false;
        }
        #endregion

        #region Form events
        private void SkinsForm_Load(object sender, System.EventArgs e)
        {
            // Skipped when the forms designer hosts the form; at run time the samples start in
            // their reset state until dbController raises AssignUnboundedControls with a record.
            if (!DesignMode)
            {
                // Passing null selects the reset branch, so icons and fonts show the built-in
                // defaults before any skin is loaded.
                SetupSampleComponents(null);
            }
        }
        #endregion
        #region Other methods
        #region Skin sample
        /// <summary>
        /// Sets properties for sample components (input box, buttons, display, selling list and info panel) based on the currently selected record
        /// Resets them instead if no record is available
        /// </summary>
        private void SetupSampleComponents()
        {
            // GetRecord(0) is called without checking RecordCount; the reset buttons that use this
            // overload call it only after their one-record guard.
            DbDataRecord rec = dbController.SelectedRecords.GetRecord(0);
            SetupSampleComponents(rec);
        }

        /// <summary>
        /// Sets properties for sample components (input box, buttons, display, selling list and info panel) based on the specified record
        /// Resets them instead if the record is null
        /// </summary>
        private void SetupSampleComponents(DbDataRecord rec)
        {
            // Clearing comes first because both branches below append five placeholder rows;
            // without it, every refresh would add five more.
            lbSampleListbox.Clear();

            #region Clear the skin properties instead of applying the specified ones
            // A null record resets every sample to the same values the record branch uses for
            // unset fields, reloads all icons from the image lists and returns early.
            if (rec == null)
            {
                // Sample panel
                GenerateBackgroundImage(Color.Transparent, Color.Transparent, Color.Transparent);

                // Button
                btnSampleButton.BackColor = SystemColors.Control;
                btnSampleButton.ForeColor = SystemColors.ControlText;
                btnSampleButton.ButtonFillMode = FrontEnd.UserInterface.Controls.PosButton2.FillModes.FillFromColor0ToColor1;
                btnSampleButton.Font = FontEx.Create("Tahoma", 12.0f, FontStyle.Regular);
                btnSampleButton.DrawBorders = true;
                btnSampleButton.BorderWidth = 1;
                btnSampleButton.DrawShadow = false;
                btnSampleButton.SetInvalidate();

                // Label
                lblSampleLabel.ForeColor = SystemColors.ControlText;
                lblSampleLabel.Font = FontEx.Create("Tahoma", 12.0f, FontStyle.Regular);

                // Input box
                lblSampleInputBox.ForeColor = SystemColors.ControlText;
                lblSampleInputBox.BackColor = Color.White;
                lblSampleInputBox.Font = FontEx.Create("Tahoma", 12.0f, FontStyle.Regular);

                // Display
                odSampleDisplay.ForeColor = Color.LightGreen;
                odSampleDisplay.BackColor = Color.Black;

                // Selling list
                lbSampleListbox.Font = FontEx.Create("Tahoma", 10.0f, FontStyle.Regular);
                lbSampleListbox.DefaultListBackColor = Color.White;
                lbSampleListbox.BackColor = Color.White;
                lbSampleListbox.DefaultListAlternateBackColor = Color.Transparent;
                lbSampleListbox.ButtonsColor = SystemColors.Control;
                
                // Five unselectable rows, "Item 0" to "Item 4", give the back and alternate row
                // colors something to show; ShowLastItem then scrolls to the end of the list.
                for (int i = 0; i < 5; i++)
                {
                    lbSampleListbox.AddItem(new PosListBoxItem(0, 0, 0, false) { Selectable = false, Description = "Item " + i.ToString() });
                }
                lbSampleListbox.ShowLastItem();

                // Info panel
                ipSample.TitleFont = FontEx.Create("Tahoma", 10.0f, FontStyle.Regular);
                ipSample.TitleForeColor = SystemColors.ControlText;
                ipSample.TitleBackColor = Color.Transparent;
                ipSample.Font = FontEx.Create("Tahoma", 12.0f, FontStyle.Regular);
                ipSample.ForeColor = SystemColors.ControlText;
                ipSample.BackColor = SystemColors.Control;
                ipSample.BorderColor = Color.DimGray;
                ipSample.PanelBorderStyle = FrontEnd.UserInterface.Controls.PosInfoPanel.PanelBorderStyles.BorderAllAround;

                // Error, warning, question and information icons
                pbError.Image = GetTransparentImage(imlMessageBoxIcons.Images[0]);
                pbWarning.Image = GetTransparentImage(imlMessageBoxIcons.Images[1]);
                pbQuestion.Image = GetTransparentImage(imlMessageBoxIcons.Images[2]);
                pbInfo.Image = GetTransparentImage(imlMessageBoxIcons.Images[3]);
                pbCloseProgram.Image = GetTransparentImage(imlMessageBoxIcons.Images[4]);

                // Listbox icons
                pbPageUp.Image = GetTransparentImage(imlListboxIcons.Images[0]);
                pbUp.Image = GetTransparentImage(imlListboxIcons.Images[1]);
                pbPageDown.Image = GetTransparentImage(imlListboxIcons.Images[2]);
                pbDown.Image = GetTransparentImage(imlListboxIcons.Images[3]);
                pbPreview.Image = GetTransparentImage(imlListboxIcons.Images[4]);
                pbPrinter.Image = GetTransparentImage(imlListboxIcons.Images[5]);
                pbSmile.Image = GetTransparentImage(imlListboxIcons.Images[6]);
                pbNotOwner.Image = GetTransparentImage(imlListboxIcons.Images[7]);
                
                // Keyboard icons
                pbBackspace.Image = GetTransparentImage(imlKeyboardIcons.Images[0]);
                pbEnter.Image = GetTransparentImage(imlKeyboardIcons.Images[1]);
                pbEsc.Image = GetTransparentImage(imlKeyboardIcons.Images[2]);
                pbClose.Image = GetTransparentImage(imlKeyboardIcons.Images[3]);
                pbShiftUp.Image = GetTransparentImage(imlKeyboardIcons.Images[4]);

                // Split form icons
                pbLeft.Image = GetTransparentImage(imlSplitFormIcons.Images[0]);
                pbRight.Image = GetTransparentImage(imlSplitFormIcons.Images[1]);
                pbRightAll.Image = GetTransparentImage(imlSplitFormIcons.Images[2]);
                pbFractionate.Image = GetTransparentImage(imlSplitFormIcons.Images[3]);
                pbDivide.Image = GetTransparentImage(imlSplitFormIcons.Images[4]);

                // Online/offline icons
                pbOnline.Image = GetTransparentImage(imlOnlineOfflineIcons.Images[0]);
                pbOffline.Image = GetTransparentImage(imlOnlineOfflineIcons.Images[1]);
                pbDBOffline.Image = GetTransparentImage(imlOnlineOfflineIcons.Images[2]);
                pbP2POffline.Image = GetTransparentImage(imlOnlineOfflineIcons.Images[3]);
                pbRefresh1.Image = GetTransparentImage(imlOnlineOfflineIcons.Images[4]);
                pbRefresh2.Image = GetTransparentImage(imlOnlineOfflineIcons.Images[5]);

                // Invalidated here as well, because the early return skips the invalidation at the
                // end of the method.
                pnlSample.Invalidate();
                return;
            }
            #endregion 

            // Sample panel
            Color backColor1 = ColorsHelper.GetSavedOrDefault(rec["background_color_1"], Color.Transparent);
            Color backColor2 = ColorsHelper.GetSavedOrDefault(rec["background_color_2"], Color.Transparent);
            Color listboxButtonsColor = ColorsHelper.GetSavedOrDefault(rec["key_bg_color"], Color.Transparent);
            GenerateBackgroundImage(backColor1, backColor2, listboxButtonsColor);

            // Label
            lblSampleLabel.Font = (rec["font_name"] != DBNull.Value) ? FontEx.Create(rec["font_name"].ToString(), 12.0f, FontStyle.Regular) : FontEx.Create("Tahoma", 12.0f, FontStyle.Regular);
            lblSampleLabel.ForeColor = ColorsHelper.GetSavedOrDefault(rec["text_fg_color"], SystemColors.ControlText);
            lblSampleLabel.BackColor = ColorsHelper.GetSavedOrDefault(rec["text_bg_color"], SystemColors.Control);

            // Input box
            lblSampleInputBox.Font = (rec["input_font_name"] != DBNull.Value) ? FontEx.Create(rec["input_font_name"].ToString(), 12.0f, FontStyle.Regular) : FontEx.Create("Tahoma", 12.0f, FontStyle.Regular);
            lblSampleInputBox.ForeColor = ColorsHelper.GetSavedOrDefault(rec["input_fg_color"], SystemColors.ControlText);
            lblSampleInputBox.BackColor = ColorsHelper.GetSavedOrDefault(rec["input_bg_color"], Color.White);

            // Display
            odSampleDisplay.ForeColor = ColorsHelper.GetSavedOrDefault(rec["op_display_fgcolor"], Color.LightGreen);
            odSampleDisplay.BackColor = ColorsHelper.GetSavedOrDefault(rec["op_display_bgcolor"], Color.Black);

            // Button
            btnSampleButton.Font = (rec["key_font_name"] != DBNull.Value) ? FontEx.Create(rec["key_font_name"].ToString(), btnSampleButton.Font.Size, FontStyle.Regular) : FontEx.Create("Tahoma", 12.0f, FontStyle.Regular);
            btnSampleButton.ForeColor = ColorsHelper.GetSavedOrDefault(rec["key_fg_color"], SystemColors.ControlText);
            btnSampleButton.BackColor = ColorsHelper.GetSavedOrDefault(rec["key_bg_color"], SystemColors.Control);
            btnSampleButton.BorderColor = ColorsHelper.GetSavedOrDefault(rec["key_border_color"], SystemColors.Control);
            // The listbox scroll buttons take the key background color so that they match the
            // sample key.
            lbSampleListbox.ButtonsColor = btnSampleButton.BackColor;
            // key_fill_mode is saved as an int; Enum.Parse also accepts a numeric string, so a
            // stored 2 parses back to the FillModes member whose value is 2.
            btnSampleButton.ButtonFillMode = (rec["key_fill_mode"] != DBNull.Value) ?
                (FrontEnd.UserInterface.Controls.PosButton2.FillModes)Enum.Parse(typeof(FrontEnd.UserInterface.Controls.PosButton2.FillModes), rec["key_fill_mode"].ToString()) :
                FrontEnd.UserInterface.Controls.PosButton2.FillModes.FillFromColor0ToColor1;
            // When unset, the shape falls back to four rounded corners, a 20 percent radius, drawn
            // borders of width 1 and no shadow.
            btnSampleButton.CornerRoundedTopLeft = (rec["key_corner_topleft"] != DBNull.Value) ? Convert.ToBoolean(rec["key_corner_topleft"]) : true;
            btnSampleButton.CornerRoundedTopRight = (rec["key_corner_topright"] != DBNull.Value) ? Convert.ToBoolean(rec["key_corner_topright"]) : true;
            btnSampleButton.CornerRoundedBottomLeft = (rec["key_corner_bottomleft"] != DBNull.Value) ? Convert.ToBoolean(rec["key_corner_bottomleft"]) : true;
            btnSampleButton.CornerRoundedBottomRight = (rec["key_corner_bottomright"] != DBNull.Value) ? Convert.ToBoolean(rec["key_corner_bottomright"]) : true;
            btnSampleButton.RadiusPercent = (rec["key_corner_radius"] != DBNull.Value) ? Convert.ToInt32(rec["key_corner_radius"]) : 20;
            btnSampleButton.DrawBorders = (rec["key_draw_borders"] != DBNull.Value) ? Convert.ToBoolean(rec["key_draw_borders"]) : true;
            btnSampleButton.BorderWidth = (rec["key_border_width"] != DBNull.Value) ? Convert.ToInt32(rec["key_border_width"]) : 1;
            btnSampleButton.DrawShadow = (rec["key_draw_shadow"] != DBNull.Value) ? Convert.ToBoolean(rec["key_draw_shadow"]) : false;
            btnSampleButton.SetInvalidate();

            // Selling list
            lbSampleListbox.Font = (rec["sellinglist_font_name"] != DBNull.Value) ? FontEx.Create(rec["sellinglist_font_name"].ToString(), 10.0f, FontStyle.Regular) : FontEx.Create("Tahoma", 10.0f, FontStyle.Regular);
            // The list back color is set on both DefaultListBackColor and BackColor; when the
            // field is unset both become White, and lbSampleListbox_DoubleClick stores White as
            // DBNull.
            if (rec["selling_list_backcolor"] != DBNull.Value)
            {
                lbSampleListbox.DefaultListBackColor = ColorsHelper.GetColor(rec["selling_list_backcolor"]);
                lbSampleListbox.BackColor = lbSampleListbox.DefaultListBackColor;
            }
            else
            {
                lbSampleListbox.DefaultListBackColor = Color.White;
                lbSampleListbox.BackColor = Color.White;
            }
            lbSampleListbox.DefaultListAlternateBackColor = ColorsHelper.GetSavedOrDefault(rec["selling_list_altcolor"], Color.Transparent);
            // The same five placeholder rows as in the reset branch, drawn with the skin's list
            // colors.
            for (int i = 0; i < 5; i++)
            {
                lbSampleListbox.AddItem(new PosListBoxItem(0, 0, 0, false) { Selectable = false, Description = "Item " + i.ToString() });
            }
            lbSampleListbox.ShowLastItem();

            // Info panel
            ipSample.TitleFont = (rec["info_title_font_name"] != DBNull.Value) ? FontEx.Create(rec["info_title_font_name"].ToString(), 10.0f, FontStyle.Regular) : FontEx.Create("Tahoma", 10.0f, FontStyle.Regular);
            ipSample.TitleForeColor = ColorsHelper.GetSavedOrDefault(rec["info_title_fg_color"], SystemColors.ControlText);
            ipSample.TitleBackColor = ColorsHelper.GetSavedOrDefault(rec["info_title_bg_color"], Color.Transparent);
            ipSample.Font = (rec["info_cont_font_name"] != DBNull.Value) ? FontEx.Create(rec["info_cont_font_name"].ToString(), 12.0f, FontStyle.Regular) : FontEx.Create("Tahoma", 12.0f, FontStyle.Regular);
            ipSample.ForeColor = ColorsHelper.GetSavedOrDefault(rec["info_cont_fg_color"], SystemColors.ControlText);
            ipSample.BackColor = ColorsHelper.GetSavedOrDefault(rec["info_cont_bg_color"], SystemColors.Control);
            ipSample.BorderColor = ColorsHelper.GetSavedOrDefault(rec["info_cont_border_color"], Color.DimGray);
            // info_border_style is parsed the same way as the fill mode, from the string form of
            // the stored value.
            ipSample.PanelBorderStyle = (rec["info_border_style"] != DBNull.Value) ? 
                (FrontEnd.UserInterface.Controls.PosInfoPanel.PanelBorderStyles)Enum.Parse(typeof(FrontEnd.UserInterface.Controls.PosInfoPanel.PanelBorderStyles), rec["info_border_style"].ToString()) :
                FrontEnd.UserInterface.Controls.PosInfoPanel.PanelBorderStyles.BorderAllAround;

            // Error, warning, question and information icons
            DbDataTable recIcons = rec.GetTable("skin_icons");
            if (recIcons != null)
            {
                // GetIconFromTable returns the skin's stored image when a skin_icons row with a
                // blob exists, otherwise a transparent copy of the image-list default at the same
                // index the null branch uses.
                pbError.Image = GetIconFromTable(recIcons, SkinIconIdentifiers.MessageBoxError, imlMessageBoxIcons.Images[0]);
                pbWarning.Image = GetIconFromTable(recIcons, SkinIconIdentifiers.MessageBoxWarning, imlMessageBoxIcons.Images[1]);
                pbQuestion.Image = GetIconFromTable(recIcons, SkinIconIdentifiers.MessageBoxQuestion, imlMessageBoxIcons.Images[2]);
                pbInfo.Image = GetIconFromTable(recIcons, SkinIconIdentifiers.MessageBoxInfo, imlMessageBoxIcons.Images[3]);
                pbCloseProgram.Image = GetIconFromTable(recIcons, SkinIconIdentifiers.CloseProgram, imlMessageBoxIcons.Images[4]);

                // Listbox icons
                pbPageUp.Image = GetIconFromTable(recIcons, SkinIconIdentifiers.ListboxPageUp, imlListboxIcons.Images[0]);
                pbUp.Image = GetIconFromTable(recIcons, SkinIconIdentifiers.ListboxUp, imlListboxIcons.Images[1]);
                pbPageDown.Image = GetIconFromTable(recIcons, SkinIconIdentifiers.ListboxPageDown, imlListboxIcons.Images[2]);
                pbDown.Image = GetIconFromTable(recIcons, SkinIconIdentifiers.ListboxDown, imlListboxIcons.Images[3]);
                pbPreview.Image = GetIconFromTable(recIcons, SkinIconIdentifiers.Preview, imlListboxIcons.Images[4]);
                pbPrinter.Image = GetIconFromTable(recIcons, SkinIconIdentifiers.Printer, imlListboxIcons.Images[5]);
                pbSmile.Image = GetIconFromTable(recIcons, SkinIconIdentifiers.Smile, imlListboxIcons.Images[6]);
                pbNotOwner.Image = GetIconFromTable(recIcons, SkinIconIdentifiers.NotOwner, imlListboxIcons.Images[7]);

                // Keyboard icons
                pbBackspace.Image = GetIconFromTable(recIcons, SkinIconIdentifiers.Backspace, imlKeyboardIcons.Images[0]);
                pbEnter.Image = GetIconFromTable(recIcons, SkinIconIdentifiers.Enter, imlKeyboardIcons.Images[1]);
                pbEsc.Image = GetIconFromTable(recIcons, SkinIconIdentifiers.Esc, imlKeyboardIcons.Images[2]);
                pbClose.Image = GetIconFromTable(recIcons, SkinIconIdentifiers.Close, imlKeyboardIcons.Images[3]);
                pbShiftUp.Image = GetIconFromTable(recIcons, SkinIconIdentifiers.ShiftUp, imlKeyboardIcons.Images[4]);

                // Split form icons
                pbLeft.Image = GetIconFromTable(recIcons, SkinIconIdentifiers.Left, imlSplitFormIcons.Images[0]);
                pbRight.Image = GetIconFromTable(recIcons, SkinIconIdentifiers.Right, imlSplitFormIcons.Images[1]);
                pbRightAll.Image = GetIconFromTable(recIcons, SkinIconIdentifiers.RightAll, imlSplitFormIcons.Images[2]);
                // Divide and Fractionate are crossed here relative to the box names;
                // pictureBox_DoubleClick uses the same crossing, so a loaded image reappears in
                // the box it was loaded into.
                pbFractionate.Image = GetIconFromTable(recIcons, SkinIconIdentifiers.Divide, imlSplitFormIcons.Images[3]);
                pbDivide.Image = GetIconFromTable(recIcons, SkinIconIdentifiers.Fractionate, imlSplitFormIcons.Images[4]);

                // Online/offline icons
                pbOnline.Image = GetIconFromTable(recIcons, SkinIconIdentifiers.Online, imlOnlineOfflineIcons.Images[0]);
                pbOffline.Image = GetIconFromTable(recIcons, SkinIconIdentifiers.Offline, imlOnlineOfflineIcons.Images[1]);
                pbDBOffline.Image = GetIconFromTable(recIcons, SkinIconIdentifiers.DBOffline, imlOnlineOfflineIcons.Images[2]);
                pbP2POffline.Image = GetIconFromTable(recIcons, SkinIconIdentifiers.P2POffline, imlOnlineOfflineIcons.Images[3]);
                pbRefresh1.Image = GetIconFromTable(recIcons, SkinIconIdentifiers.Refresh1, imlOnlineOfflineIcons.Images[4]);
                pbRefresh2.Image = GetIconFromTable(recIcons, SkinIconIdentifiers.Refresh2, imlOnlineOfflineIcons.Images[5]);

                // Also see if the skin defines different images for the listboxes (possible according to documentation)
                lbSampleListbox.ForceButtonImages(GetIconFromTable(recIcons, SkinIconIdentifiers.ListboxPageUp, null),
                    GetIconFromTable(recIcons, SkinIconIdentifiers.ListboxUp, null),
                    GetIconFromTable(recIcons, SkinIconIdentifiers.ListboxPageDown, null),
                    GetIconFromTable(recIcons, SkinIconIdentifiers.ListboxDown, null),
                    GetIconFromTable(recIcons, SkinIconIdentifiers.Printer, null));
            }
            pnlSample.Invalidate();
        }

        /// <summary>
        /// Returns a version of the image with a transparent background
        /// </summary>
        private Bitmap GetTransparentImage(Image img)
        {
            // A null image yields null instead of an exception, which lets GetIconFromTable pass
            // null defaults straight through.
            if (img == null) return null;
            // new Bitmap(img) draws a separate copy, so MakeTransparent leaves the image-list
            // image unchanged.
            Bitmap ret = new Bitmap(img);
            ret.MakeTransparent();
            return ret;
        }
        /// <summary>
        /// Retrieves the icon with the specified identifier from the database table of the skin, or the default value otherwise
        /// </summary>
        private Bitmap GetIconFromTable(DbDataTable iconTable, SkinIconIdentifiers identifier, Image defaultImage)
        {
            // The enum is cast to int because icon_identifier holds the numeric value; the lookup
            // gives null when the skin has no row for it.
            DbDataRecord rec = iconTable.GetRecordByFieldValue("icon_identifier", (int)identifier);
            // Both a C# null and DBNull count as no stored image, and both lead to the default.
            if (rec == null || rec["bitmap_file"] == null || rec["bitmap_file"] == DBNull.Value) return GetTransparentImage(defaultImage);
            // Ok, create a bitmap from the stream
            MemoryStream stream = new MemoryStream((byte[])rec["BITMAP_FILE"]);
            Bitmap ret = new Bitmap(stream);
            ret.MakeTransparent();
            return ret;
        }

        /// <summary>
        /// Generates the skin's background image for the sample panel
        /// </summary>
        private void GenerateBackgroundImage(Color backColor1, Color backColor2, Color listboxButtonsColor)
        {
            // new Bitmap throws for a zero width or height, so nothing is drawn while pnlSample
            // has no size; only pnlSample's size is checked before all five panel bitmaps are
            // built.
            if (pnlSample.Width == 0 || pnlSample.Height == 0) return;
            // Create background image
            // Color the background of the sample panel
            Bitmap newImg = new Bitmap(pnlSample.Width, pnlSample.Height);
            Graphics g = Graphics.FromImage(newImg);
            if (backColor1 == Color.Transparent)
            {
                g.Clear(SystemColors.Control);
            }
            else if (backColor2 == Color.Transparent)
            {
                g.Clear(backColor1);
            }
            else
            {
                using (System.Drawing.Drawing2D.LinearGradientBrush brush =
                    new System.Drawing.Drawing2D.LinearGradientBrush(new Point(0, 0), new Point(pnlSample.Width, pnlSample.Height), backColor1, backColor2))
                {
                    g.FillRectangle(brush, 0, 0, pnlSample.Width, pnlSample.Height);
                }
            }
            // pnlSample's previous image is not disposed here; the cancel branch of
            // pnlSample_DoubleClick puts such an earlier image back, so it has to remain usable.
            g.Dispose();
            pnlSample.BackgroundImage = newImg;
            pnlSample.Invalidate();
            // The sample key is repainted too, because it sits on pnlSample and the background
            // behind it has changed.
            btnSampleButton.SetInvalidate();

            // Do the same for the MessageBox sample panel
            newImg = new Bitmap(pnlSampleMessageBox.Width, pnlSampleMessageBox.Height);
            g = Graphics.FromImage(newImg);
            if (backColor1 == Color.Transparent)
            {
                g.Clear(SystemColors.Control);
            }
            else if (backColor2 == Color.Transparent)
            {
                g.Clear(backColor1);
            }
            else
            {
                using (System.Drawing.Drawing2D.LinearGradientBrush brush =
                    new System.Drawing.Drawing2D.LinearGradientBrush(new Point(0, 0), new Point(pnlSample.Width, pnlSample.Height), backColor1, backColor2))
                {
                    g.FillRectangle(brush, 0, 0, pnlSample.Width, pnlSample.Height);
                }
            }
            g.Dispose();
            // The old strip image is disposed before it is replaced; these images are referenced
            // only by their panel.
            if (pnlSampleMessageBox.BackgroundImage != null) pnlSampleMessageBox.BackgroundImage.Dispose();
            pnlSampleMessageBox.BackgroundImage = newImg;
            pnlSampleMessageBox.Invalidate();

            // Color the background of the listbox sample panel
            newImg = new Bitmap(pnlSampleListbox.Width, pnlSampleListbox.Height);
            g = Graphics.FromImage(newImg);
            if (listboxButtonsColor == Color.Transparent)
            {
                g.Clear(SystemColors.Control);
            }
            else
            {
                g.Clear(listboxButtonsColor);
            }
            g.Dispose();
            if (pnlSampleListbox.BackgroundImage != null) pnlSampleListbox.BackgroundImage.Dispose();
            pnlSampleListbox.BackgroundImage = newImg;
            pnlSampleListbox.Invalidate();

            // Color the background of the keyboard sample panel
            newImg = new Bitmap(pnlSampleKeyboard.Width, pnlSampleKeyboard.Height);
            g = Graphics.FromImage(newImg);
            if (listboxButtonsColor == Color.Transparent)
            {
                g.Clear(SystemColors.Control);
            }
            else
            {
                g.Clear(listboxButtonsColor);
            }
            g.Dispose();
            if (pnlSampleKeyboard.BackgroundImage != null) pnlSampleKeyboard.BackgroundImage.Dispose();
            pnlSampleKeyboard.BackgroundImage = newImg;
            pnlSampleKeyboard.Invalidate();

            // Color the background of the multi split form sample panel
            newImg = new Bitmap(pnlSampleMultiSplitForm.Width, pnlSampleMultiSplitForm.Height);
            g = Graphics.FromImage(newImg);
            if (listboxButtonsColor == Color.Transparent)
            {
                g.Clear(SystemColors.Control);
            }
            else
            {
                g.Clear(listboxButtonsColor);
            }
            g.Dispose();
            if (pnlSampleMultiSplitForm.BackgroundImage != null) pnlSampleMultiSplitForm.BackgroundImage.Dispose();
            pnlSampleMultiSplitForm.BackgroundImage = newImg;
            pnlSampleMultiSplitForm.Invalidate();

            // Color the background of the online/offline sample panel
            newImg = new Bitmap(pnlSampleOnlineOfflineIcons.Width, pnlSampleOnlineOfflineIcons.Height);
            g = Graphics.FromImage(newImg);
            if (listboxButtonsColor == Color.Transparent)
            {
                g.Clear(SystemColors.Control);
            }
            else
            {
                g.Clear(listboxButtonsColor);
            }
            g.Dispose();
            if (pnlSampleOnlineOfflineIcons.BackgroundImage != null) pnlSampleOnlineOfflineIcons.BackgroundImage.Dispose();
            pnlSampleOnlineOfflineIcons.BackgroundImage = newImg;
            pnlSampleOnlineOfflineIcons.Invalidate();
        }
        #endregion

        /// <summary>
        /// Called any time a skin is loaded in the edit form
        /// </summary>
        private void DbController_AssignUnboundedControls(DbDataTable table)
        {
            // Load sample parameters in the graphical form
            DbDataRecord currentRecord = null;
            // Only a table with exactly one record fills the samples; a null, empty or
            // multi-record table resets them.
            if (table != null && table.RecordCount == 1)
            {
                currentRecord = table.GetRecord(0);
            }
            SetupSampleComponents(currentRecord);
        }

        /// <summary>
        /// To regenerate the background of the sample panel when it is resized
        /// </summary>
        private void pnlSample_Resize(object sender, System.EventArgs e)
        {
            // Each color starts as Transparent and is replaced only by a non-DBNull field,
            // matching the way GenerateBackgroundImage treats Transparent as unset.
            Color backColor1 = Color.Transparent;
            Color backColor2 = Color.Transparent;
            Color listboxButtonsColor = Color.Transparent;
            // With no single selected record, the panels are repainted in the unset colors at
            // their new size.
            if (dbController.SelectedRecords != null && dbController.SelectedRecords.RecordCount == 1)
            {
                DbDataRecord rec = dbController.SelectedRecords.GetRecord(0);
                if (rec["background_color_1"] != DBNull.Value) backColor1 = ColorsHelper.GetColor(rec["background_color_1"]);
                if (rec["background_color_2"] != DBNull.Value) backColor2 = ColorsHelper.GetColor(rec["background_color_2"]);
                if (rec["key_bg_color"] != DBNull.Value) listboxButtonsColor = ColorsHelper.GetColor(rec["key_bg_color"]);
            }
            GenerateBackgroundImage(backColor1, backColor2, listboxButtonsColor);
        }

        /// <summary>
        /// To reset the background of the sample panel when the records are cleared
        /// </summary>
        private void dbController_ClearExtraControls()
        {
            // Runs when the controller clears its editing controls; it reverts every sample and
            // icon to the fallback state.
            SetupSampleComponents(null);
        }

        /// <summary>
        /// To choose the background colors of the sample panel
        /// </summary>
        private void pnlSample_DoubleClick(object sender, System.EventArgs e)
        {
            // The dialog edits the selected record directly, so it needs exactly one record.
            if (dbController.SelectedRecords == null || dbController.SelectedRecords.RecordCount != 1) return;
            using (ChooseBackgroundColorForm frm = new ChooseBackgroundColorForm())
            {
                DbDataRecord rec = dbController.SelectedRecords.GetRecord(0);
                // While the dialog is open, each color change runs ChooseBackgroundColorChanged,
                // which stores the colors and repaints all panels as a live preview.
                frm.OnBackgroundColorChanged +=
                    new ChooseBackgroundColorForm.BackgroundColorChangedEvent(ChooseBackgroundColorChanged);
                // Restore background of the image in background if user decides to cancel the changes
                Image defaultSampleBackground = pnlSample.BackgroundImage;
                Color backColor1 = Color.Transparent;
                if (rec["background_color_1"] != DBNull.Value) backColor1 = ColorsHelper.GetColor(rec["background_color_1"]);
                Color backColor2 = Color.Transparent;
                if (rec["background_color_2"] != DBNull.Value) backColor2 = ColorsHelper.GetColor(rec["background_color_2"]);
                // The dialog opens at the mouse position and starts from the record's current
                // colors, with Transparent for the unset ones.
                if (frm.GetBackgroundColors(Cursor.Position, backColor1, backColor2) == DialogResult.OK)
                {
                    // The record is written from the fields last set by the change event;
                    // Transparent becomes DBNull, so the color counts as unset when it is read
                    // again.
                    if (currentBackgroundColor1 != Color.Transparent)
                    {
                        // Masking with 0x00ffffff drops the alpha byte: opaque red, ARGB
                        // 0xFFFF0000, is stored as 0x00FF0000, which is 16711680.
                        rec["background_color_1"] = currentBackgroundColor1.ToArgb() & 0x00ffffff;
                    }
                    else rec["background_color_1"] = DBNull.Value;
                    if (currentBackgroundColor2 != Color.Transparent)
                    {
                        rec["background_color_2"] = currentBackgroundColor2.ToArgb() & 0x00ffffff;
                    }
                    else
                    {
                        rec["background_color_2"] = DBNull.Value;
                    }
                    // The listbox ButtonsColor already holds the key background, so the icon
                    // strips keep their color while the main panels change.
                    GenerateBackgroundImage(currentBackgroundColor1, currentBackgroundColor2, lbSampleListbox.ButtonsColor);
                }
                else
                {
                    // On cancel both fields go back to Transparent and only pnlSample's image is
                    // put back.
                    currentBackgroundColor1 = Color.Transparent;
                    currentBackgroundColor2 = Color.Transparent;
                    pnlSample.BackgroundImage = defaultSampleBackground;
                }
            }
        }
        /// <summary>
        /// To update the sample panel's background color
        /// </summary>
        private void ChooseBackgroundColorChanged(Color color1, Color color2)
        {
            // Stores the colors for pnlSample_DoubleClick to save on OK, then regenerates every
            // panel at once for the preview.
            currentBackgroundColor1 = color1;
            currentBackgroundColor2 = color2;
            GenerateBackgroundImage(currentBackgroundColor1, currentBackgroundColor2, lbSampleListbox.ButtonsColor);
        }


        /// <summary>
        /// To choose the color of the sample label text
        /// </summary>
        private void lblSampleLabel_DoubleClick(object sender, System.EventArgs e)
        {
            if (dbController.SelectedRecords == null || dbController.SelectedRecords.RecordCount != 1) return;
            using (ChooseFontAndColorForm frm = new ChooseFontAndColorForm())
            {
                // The dialog starts from the label's current font name and colors, which
                // SetupSampleComponents took from the record.
                frm.SelectFontAndColor(Trl.T("Choose font and color"), lblSampleLabel.Font.Name, lblSampleLabel.ForeColor, lblSampleLabel.BackColor);
                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    // Update sample
                    DbDataRecord rec = dbController.SelectedRecords.GetRecord(0);
                    // Only the font family changes; the label keeps its current size, so the
                    // sample stays at 12 points.
                    lblSampleLabel.Font = FontEx.Create(frm.FontName, lblSampleLabel.Font.Size, FontStyle.Regular);
                    lblSampleLabel.ForeColor = frm.ChosenForeColor;
                    lblSampleLabel.BackColor = frm.ChosenBackColor;
                    // Update record data
                    rec["font_name"] = frm.FontName;
                    rec["text_fg_color"] = (frm.ChosenForeColor == Color.Transparent) ? DBNull.Value : frm.ChosenForeColor.ToArgb() & 0x00ffffff;
                    rec["text_bg_color"] = (frm.ChosenBackColor == Color.Transparent) ? DBNull.Value : frm.ChosenBackColor.ToArgb() & 0x00ffffff;
                }
            }
        }
        /// <summary>
        /// To choose the color of the sample display characters and background
        /// </summary>
        private void odSampleDisplay_DoubleClick(object sender, System.EventArgs e)
        {
            if (dbController.SelectedRecords == null || dbController.SelectedRecords.RecordCount != 1) return;
            using (OperatorDisplayParametersForm frm = new OperatorDisplayParametersForm())
            {
                DbDataRecord rec = dbController.SelectedRecords.GetRecord(0);
                // Offsetting by the dialog's own width opens it just left of the display: for a
                // 300-pixel-wide dialog and a display at screen x 900, the point is x 600.
                Point locationPoint = odSampleDisplay.PointToScreen(new Point(-frm.Width, 0));
                if (frm.GetDisplayProperties(locationPoint, odSampleDisplay, null) == DialogResult.OK)
                {
                    // The colors are read back from odSampleDisplay after the dialog returns;
                    // values equal to the LightGreen and Black fallbacks are stored as DBNull, and
                    // any other color as masked RGB.
                    rec["op_display_fgcolor"] = (odSampleDisplay.ForeColor == Color.LightGreen) ? DBNull.Value : odSampleDisplay.ForeColor.ToArgb() & 0x00ffffff;
                    rec["op_display_bgcolor"] = (odSampleDisplay.BackColor == Color.Black) ? DBNull.Value : odSampleDisplay.BackColor.ToArgb() & 0x00ffffff;
                }
            }
        }
        /// <summary>
        /// To choose the color items of the sample button
        /// </summary>
        private void btnSampleButton_DoubleClick(object sender, System.EventArgs e)
        {
            if (dbController.SelectedRecords == null || dbController.SelectedRecords.RecordCount != 1) return;
            DbDataRecord rec = dbController.SelectedRecords.GetRecord(0);
            using (KeyDesigner2Form frm = new KeyDesigner2Form())
            {
                // KeyDesigner2Form is seeded from the record together with the sample's size, text
                // and font size.
                frm.SetSkinButtonParameters(rec, btnSampleButton.Size, btnSampleButton.Text, btnSampleButton.Font.Size);
                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    // These values go into the record as the getters return them, with no RGB
                    // masking or DBNull mapping, unlike the label and input-box colors.
                    rec["key_font_name"] = frm.FontName;
                    rec["key_fg_color"] = frm.GetForeColor();
                    rec["key_bg_color"] = frm.GetBackColor();
                    rec["key_border_color"] = frm.GetBorderColor();
                    // The fill mode is stored as its int value; SetupSampleComponents parses it
                    // back with Enum.Parse.
                    rec["key_fill_mode"] = (int)frm.GetFillMode();
                    rec["key_corner_topleft"] = frm.GetCornerRoundedTopLeft();
                    rec["key_corner_topright"] = frm.GetCornerRoundedTopRight();
                    rec["key_corner_bottomleft"] = frm.GetCornerRoundedBottomLeft();
                    rec["key_corner_bottomright"] = frm.GetCornerRoundedBottomRight();
                    rec["key_corner_radius"] = frm.GetCornerRadius();
                    rec["key_draw_borders"] = frm.GetDrawAllBorders();
                    rec["key_border_width"] = frm.GetBorderWidth();
                    rec["key_draw_shadow"] = frm.GetDrawShadow();

                    // Rebuilding from the record refreshes the key and, through key_bg_color, the
                    // listbox buttons and the icon-strip backgrounds.
                    SetupSampleComponents(rec);
                }
            }
        }
        /// <summary>
        /// To choose the color items of the sample listbox
        /// </summary>
        private void lbSampleListbox_DoubleClick(object sender, System.EventArgs e)
        {
            if (dbController.SelectedRecords == null || dbController.SelectedRecords.RecordCount != 1) return;
            using (SellingListParametersForm frm = new SellingListParametersForm())
            {
                DbDataRecord rec = dbController.SelectedRecords.GetRecord(0);
                // The dialog is positioned from odSampleDisplay, the same anchor point the display
                // editor uses.
                Point locationPoint = odSampleDisplay.PointToScreen(new Point(-frm.Width, 0));
                // GetListboxProperties receives the sample listbox and the record; afterwards the
                // font name and colors are read back from the listbox.
                if (frm.GetListboxProperties(locationPoint, lbSampleListbox, rec) == DialogResult.OK)
                {
                    rec["sellinglist_font_name"] = lbSampleListbox.Font.Name;
                    // White and Transparent both count as default and are stored as DBNull; for
                    // the back color, reading DBNull gives White again.
                    rec["selling_list_backcolor"] = (lbSampleListbox.DefaultListBackColor == Color.Transparent || lbSampleListbox.DefaultListBackColor == Color.White) ? DBNull.Value : lbSampleListbox.DefaultListBackColor.ToArgb() & 0x00ffffff;
                    rec["selling_list_altcolor"] = (lbSampleListbox.DefaultListAlternateBackColor == Color.Transparent || lbSampleListbox.DefaultListAlternateBackColor == Color.White) ? DBNull.Value : lbSampleListbox.DefaultListAlternateBackColor.ToArgb() & 0x00ffffff;
                }
            }
        }

        /// <summary>
        /// To import a previously saved skin
        /// </summary>
        protected virtual void btnImport_Click(object sender, EventArgs e)
        {
            // Unlike the double-click editors, import warns the user when no single record is
            // selected.
            if (dbController.SelectedRecords == null || dbController.SelectedRecords.RecordCount != 1)
            {
                QUAVORIXMessageBox.Show(Trl.T("No record currently selected"), Trl.T("Warning"),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            DbDataRecord rec = dbController.SelectedRecords.GetRecord(0);
            dlgImport.Title = Trl.T("Import skin from file");
            // File.Exists also covers a name typed into the dialog that does not exist; in that
            // case nothing happens.
            if (dlgImport.ShowDialog() == DialogResult.OK && File.Exists(dlgImport.FileName))
            {
                try
                {
                    // Read data from file
                    BinaryFormatter binaryFormatter = new BinaryFormatter { Binder = new DbDataRecordBinder() };
                    DbDataRecord importedRec = null;
                    using (FileStream fs = new FileStream(dlgImport.FileName, FileMode.Open, FileAccess.Read))
                    {
                        importedRec = binaryFormatter.Deserialize(fs) as DbDataRecord;
                    }
                    if (importedRec == null) throw new ApplicationException(Trl.T("Unable to deserialize file data"));
                    // Assign all the fields to the record currently being edited
                    for (int i = 0; i < importedRec.FieldCount; i++)
                    {
                        DbDataField fld = importedRec.GetField(i);
                        // Do not assign temporary fields
                        if (fld.Temporary) continue;
                        // Do not assign ID, CODE and DESCRIPTION fields
                        if (fld.DbFieldName.ToLower() == "id") continue;
                        if (fld.DbFieldName.ToLower() == "code") continue;
                        if (fld.DbFieldName.ToLower() == "description") continue;
                        // So assign remaining fields
                        rec[fld.DbFieldName] = importedRec[fld.DbFieldName];
                    }
                    // Copy the icons table
                    DbDataTable skinIconsTable = rec.GetTable("skin_icons");
                    // If the file's record has no skin_icons table, enumerating null throws and
                    // the catch block reports it.
                    foreach (DbDataRecord iconRec in importedRec.GetTable("skin_icons"))
                    {
                        int identifier = Convert.ToInt32(iconRec["icon_identifier"]);
                        DbDataRecord currentSkinIconRec = skinIconsTable.GetRecordByFieldValue("icon_identifier", identifier);
                        if (currentSkinIconRec == null)
                        {
                            // New rows get id -1, the current skin's ID as skin_id and the
                            // imported identifier, the same layout that pictureBox_DoubleClick
                            // creates.
                            currentSkinIconRec = new DbDataRecord("skin_icons");
                            currentSkinIconRec["id"] = -1;
                            currentSkinIconRec["skin_id"] = rec.ID;
                            currentSkinIconRec["icon_identifier"] = identifier;
                            skinIconsTable.AddRecord(currentSkinIconRec);
                        }
                        currentSkinIconRec["bitmap_file"] = iconRec["bitmap_file"];
                    }
                    // Regenerate sample
                    SetupSampleComponents(rec);
                }
                catch (Exception ex)
                {
                    // Any exception shows its message and then calls dbController.Undo, even when
                    // some fields were already copied into rec.
                    QUAVORIXMessageBox.Show(Trl.T("Exception while retrieving skin from file\n{0}", ex.Message),
                        Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    dbController.Undo();
                }
            }
        }

        /// <summary>
        /// To export the currently defined skin
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            // The DialogResult that DoExport returns is not used by this handler.
            DoExport();
        }

        /// <summary>
        /// Actual export to a file
        /// </summary>
        protected virtual DialogResult DoExport()
        {
            // Starts as Cancel so that a missing selection reports Cancel to the caller.
            DialogResult ret = DialogResult.Cancel;

            if (dbController.SelectedRecords == null || dbController.SelectedRecords.RecordCount != 1)
            {
                QUAVORIXMessageBox.Show(Trl.T("No record currently selected"), Trl.T("Warning"),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return ret;
            }
            dlgExport.Title = Trl.T("Save current skin to file");
            // ret holds the save dialog's result, and only OK writes a file.
            ret = dlgExport.ShowDialog();
            if (ret == DialogResult.OK)
            {
                DbDataRecord rec = dbController.SelectedRecords.GetRecord(0);
                // Save current data to file
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                // FileMode.Create overwrites an existing file of the same name.
                using (FileStream fs = new FileStream(dlgExport.FileName, FileMode.Create))
                {
                    // The selected record is serialized as one object; btnImport_Click reads the
                    // skin_icons table back out of such a file.
                    binaryFormatter.Serialize(fs, rec);
                }
            }
            return ret;
        }

        /// <summary>
        /// To choose the font and colors for the sample input box
        /// </summary>
        private void lblSampleInputBox_DoubleClick(object sender, System.EventArgs e)
        {
            if (dbController.SelectedRecords == null || dbController.SelectedRecords.RecordCount != 1) return;
            using (ChooseFontAndColorForm frm = new ChooseFontAndColorForm())
            {
                frm.SelectFontAndColor(Trl.T("Choose font and color"), lblSampleInputBox.Font.Name, lblSampleInputBox.ForeColor, lblSampleInputBox.BackColor);
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // Update sample
                    DbDataRecord rec = dbController.SelectedRecords.GetRecord(0);
                    // Same steps as the label editor: the input box keeps its size, and the input_
                    // fields receive the font name and the masked colors, with DBNull for
                    // Transparent.
                    lblSampleInputBox.Font = FontEx.Create(frm.FontName, lblSampleInputBox.Font.Size, FontStyle.Regular);
                    lblSampleInputBox.ForeColor = frm.ChosenForeColor;
                    lblSampleInputBox.BackColor = frm.ChosenBackColor;
                    // Update record data
                    rec["input_font_name"] = frm.FontName;
                    rec["input_fg_color"] = (frm.ChosenForeColor == Color.Transparent) ? DBNull.Value : frm.ChosenForeColor.ToArgb() & 0x00ffffff;
                    rec["input_bg_color"] = (frm.ChosenBackColor == Color.Transparent) ? DBNull.Value : frm.ChosenBackColor.ToArgb() & 0x00ffffff;
                }
            }
        }

        /// <summary>
        /// To choose the colors and properties of the sample InfoPanel
        /// </summary>
        private void ipSample_DoubleClick(object sender, System.EventArgs e)
        {
            if (dbController.SelectedRecords == null || dbController.SelectedRecords.RecordCount != 1) return;
            DbDataRecord rec = dbController.SelectedRecords.GetRecord(0);
            using (EnhancedInfoDefinition2Form frm = new EnhancedInfoDefinition2Form())
            {
                // The panel editor receives the record and the sample's size, title, text and both
                // font sizes.
                frm.SetSkinPanelParameters(rec, ipSample.Size, ipSample.Title, ipSample.InfoText, ipSample.TitleFont.Size, ipSample.Font.Size);
                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    rec["info_title_font_name"] = frm.GetTitleFontName();
                    rec["info_cont_font_name"] = frm.GetBodyFontName();
                    // The color getters return integers, which are masked to RGB here; no value is
                    // mapped to DBNull, so after this editor every info color is stored
                    // explicitly.
                    rec["info_title_fg_color"] = frm.GetTitleForeColor() & 0x00ffffff;
                    rec["info_title_bg_color"] = frm.GetTitleBackColor() & 0x00ffffff;
                    rec["info_cont_fg_color"] = frm.GetBodyForeColor() & 0x00ffffff;
                    rec["info_cont_bg_color"] = frm.GetBodyBackColor() & 0x00ffffff;
                    rec["info_cont_border_color"] = frm.GetBorderColor() & 0x00ffffff;
                    // The border style is stored as returned and parsed back with Enum.Parse in
                    // SetupSampleComponents.
                    rec["info_border_style"] = frm.GetBorderStyle();
                    SetupSampleComponents(rec);
                }
            }
        }

        /// <summary>
        /// To load extra data (subtables) when records are loaded
        /// </summary>
        private void dbController_LoadExtraRecordData(DbDataRecord record)
        {
            // Loads the icon rows of one skin by its ID and attaches them to the record as the
            // skin_icons table that every icon method reads; the ID is inserted as text into the
            // query.
            var d = Globals.SelectTable("skin_icons", "SELECT * FROM skin_icons WHERE skin_id = " + record.ID.ToString());
            record.AddTable(d);
        }

        /// <summary>
        /// To load an image file to replace display or popup dialog boxes icons
        /// </summary>
        private void pictureBox_DoubleClick(object sender, EventArgs e)
        {
            // Icons are stored in the selected record's subtable, so exactly one record must be
            // selected.
            if (dbController.SelectedRecords == null || dbController.SelectedRecords.RecordCount != 1) return;
            DbDataRecord rec = dbController.SelectedRecords.GetRecord(0);
            if (dlgLoadImage.ShowDialog() == DialogResult.OK)
            {
                Bitmap bmp;
                try
                {
                    // A file that cannot be loaded ends in a message naming only the file name,
                    // and nothing else changes.
                    bmp = new Bitmap(dlgLoadImage.FileName);
                }
                catch (Exception)
                {
                    QUAVORIXMessageBox.Show(Trl.T("Unable to load image from file {0}", Path.GetFileName(dlgLoadImage.FileName)));
                    return;
                }
                // Every image is scaled to 32 by 32, the size of the picture boxes, regardless of
                // its proportions; a 64 by 48 file is stretched to 32 by 32.
                Bitmap newImage = new Bitmap(bmp, new Size(32, 32));
                // The loaded bitmap is disposed once it has been copied, which also releases the
                // lock GDI+ keeps on the source file.
                bmp.Dispose();
                newImage.MakeTransparent();
                // The designer wires this handler to every icon picture box, and sender tells
                // which box was clicked.
                PictureBox currentPicture = sender as PictureBox;
                currentPicture.Image = newImage;
                // Insert image to the icons table
                SkinIconIdentifiers identifier = SkinIconIdentifiers.MessageBoxError;
                if (currentPicture == pbError) identifier = SkinIconIdentifiers.MessageBoxError;
                else if (currentPicture == pbWarning) identifier = SkinIconIdentifiers.MessageBoxWarning;
                else if (currentPicture == pbQuestion) identifier = SkinIconIdentifiers.MessageBoxQuestion;
                else if (currentPicture == pbInfo) identifier = SkinIconIdentifiers.MessageBoxInfo;
                else if (currentPicture == pbCloseProgram) identifier = SkinIconIdentifiers.CloseProgram;
                else if (currentPicture == pbPageUp) identifier = SkinIconIdentifiers.ListboxPageUp;
                else if (currentPicture == pbUp) identifier = SkinIconIdentifiers.ListboxUp;
                else if (currentPicture == pbPageDown) identifier = SkinIconIdentifiers.ListboxPageDown;
                else if (currentPicture == pbDown) identifier = SkinIconIdentifiers.ListboxDown;
                else if (currentPicture == pbPreview) identifier = SkinIconIdentifiers.Preview;
                else if (currentPicture == pbPrinter) identifier = SkinIconIdentifiers.Printer;
                else if (currentPicture == pbSmile) identifier = SkinIconIdentifiers.Smile;
                else if (currentPicture == pbNotOwner) identifier = SkinIconIdentifiers.NotOwner;
                else if (currentPicture == pbBackspace) identifier = SkinIconIdentifiers.Backspace;
                else if (currentPicture == pbEnter) identifier = SkinIconIdentifiers.Enter;
                else if (currentPicture == pbEsc) identifier = SkinIconIdentifiers.Esc;
                else if (currentPicture == pbClose) identifier = SkinIconIdentifiers.Close;
                else if (currentPicture == pbShiftUp) identifier = SkinIconIdentifiers.ShiftUp;
                else if (currentPicture == pbLeft) identifier = SkinIconIdentifiers.Left;
                else if (currentPicture == pbRight) identifier = SkinIconIdentifiers.Right;
                else if (currentPicture == pbRightAll) identifier = SkinIconIdentifiers.RightAll;
                else if (currentPicture == pbFractionate) identifier = SkinIconIdentifiers.Divide;
                else if (currentPicture == pbDivide) identifier = SkinIconIdentifiers.Fractionate;
                else if (currentPicture == pbOnline) identifier = SkinIconIdentifiers.Online;
                else if (currentPicture == pbOffline) identifier = SkinIconIdentifiers.Offline;
                else if (currentPicture == pbDBOffline) identifier = SkinIconIdentifiers.DBOffline;
                else if (currentPicture == pbP2POffline) identifier = SkinIconIdentifiers.P2POffline;
                else if (currentPicture == pbRefresh1) identifier = SkinIconIdentifiers.Refresh1;
                else if (currentPicture == pbRefresh2) identifier = SkinIconIdentifiers.Refresh2;

                // An existing row for the identifier is reused, so loading twice replaces the blob
                // instead of adding a second row.
                DbDataTable skinIconsTable = rec.GetTable("skin_icons");
                DbDataRecord currentSkinIconRec = skinIconsTable.GetRecordByFieldValue("icon_identifier", (int)identifier);
                if (currentSkinIconRec == null)
                {
                    currentSkinIconRec = new DbDataRecord("skin_icons");
                    currentSkinIconRec["id"] = -1;
                    currentSkinIconRec["skin_id"] = rec.ID;
                    currentSkinIconRec["icon_identifier"] = (int)identifier;
                    skinIconsTable.AddRecord(currentSkinIconRec);
                }
                // Turn the image into a binary array for BLOB assignment
                MemoryStream stream = new MemoryStream();
                newImage.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                byte[] imgBytes = stream.ToArray();
                currentSkinIconRec["bitmap_file"] = imgBytes;
            }
        }

        /// <summary>
        /// Reset the icon with the identifier specified, i.e. removes the record in the skin_icons table
        /// </summary>
        private void ResetIcon(SkinIconIdentifiers id)
        {
            // Callers have already checked that exactly one record is selected.
            DbDataRecord rec = dbController.SelectedRecords.GetRecord(0);
            if (rec != null)
            {
                DbDataTable skinIconsTable = rec.GetTable("skin_icons");
                if (skinIconsTable != null)
                {
                    DbDataRecord skinIconRec = skinIconsTable.GetRecordByFieldValue("icon_identifier", (int)id);
                    if (skinIconRec != null)
                    {
                        // Deleting the row instead of clearing its blob makes GetIconFromTable
                        // fall back to the image-list default.
                        skinIconsTable.DeleteRecord(skinIconRec);
                    }
                }
            }
        }
        /// <summary>
        /// Reset images to their graphical form defaults for error, warning, question and information message boxes
        /// </summary>
        private void btnResetMessageBoxIcons_Click(object sender, EventArgs e)
        {
            if (dbController.SelectedRecords == null || dbController.SelectedRecords.RecordCount != 1) return;
            // Nothing is removed unless the user answers Yes.
            if (QUAVORIXMessageBox.Show(Trl.T("Are you sure you want to reset the icons to their defaults?"), Trl.T("Question"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
            // This group resets four identifiers: error, warning, question and information.
            ResetIcon(SkinIconIdentifiers.MessageBoxError);
            ResetIcon(SkinIconIdentifiers.MessageBoxWarning);
            ResetIcon(SkinIconIdentifiers.MessageBoxQuestion);
            ResetIcon(SkinIconIdentifiers.MessageBoxInfo);
            // The parameterless overload rebuilds every sample from the selected record, so the
            // deleted identifiers show their defaults.
            SetupSampleComponents();
        }
        /// <summary>
        /// Reset images to their graphical form defaults for the listbox
        /// </summary>
        private void btnResetListboxIcons_Click(object sender, EventArgs e)
        {
            if (dbController.SelectedRecords == null || dbController.SelectedRecords.RecordCount != 1) return;
            if (QUAVORIXMessageBox.Show(Trl.T("Are you sure you want to reset the icons to their defaults?"), Trl.T("Question"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
            // All eight listbox identifiers are removed, including preview, printer, smile and not
            // owner.
            ResetIcon(SkinIconIdentifiers.ListboxPageUp);
            ResetIcon(SkinIconIdentifiers.ListboxUp);
            ResetIcon(SkinIconIdentifiers.ListboxPageDown);
            ResetIcon(SkinIconIdentifiers.ListboxDown);
            ResetIcon(SkinIconIdentifiers.Preview);
            ResetIcon(SkinIconIdentifiers.Printer);
            ResetIcon(SkinIconIdentifiers.Smile);
            ResetIcon(SkinIconIdentifiers.NotOwner);
            SetupSampleComponents();
        }
        /// <summary>
        /// Reset images to their graphical form defaults for the keyboard icons
        /// </summary>
        private void btnResetKeyboardIcons_Click(object sender, EventArgs e)
        {
            if (dbController.SelectedRecords == null || dbController.SelectedRecords.RecordCount != 1) return;
            if (QUAVORIXMessageBox.Show(Trl.T("Are you sure you want to reset the icons to their defaults?"), Trl.T("Question"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
            ResetIcon(SkinIconIdentifiers.Backspace);
            ResetIcon(SkinIconIdentifiers.Enter);
            ResetIcon(SkinIconIdentifiers.Esc);
            ResetIcon(SkinIconIdentifiers.Close);
            ResetIcon(SkinIconIdentifiers.ShiftUp);
            SetupSampleComponents();
        }
        /// <summary>
        /// Reset images to their graphical form defaults for the multi split form icons
        /// </summary>
        private void btnResetMultiSplitFormIcons_Click(object sender, EventArgs e)
        {
            if (dbController.SelectedRecords == null || dbController.SelectedRecords.RecordCount != 1) return;
            if (QUAVORIXMessageBox.Show(Trl.T("Are you sure you want to reset the icons to their defaults?"), Trl.T("Question"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
            // All five split-form identifiers are removed, including RightAll, whose box the
            // designer hides.
            ResetIcon(SkinIconIdentifiers.Left);
            ResetIcon(SkinIconIdentifiers.Right);
            ResetIcon(SkinIconIdentifiers.RightAll);
            ResetIcon(SkinIconIdentifiers.Divide);
            ResetIcon(SkinIconIdentifiers.Fractionate);
            SetupSampleComponents();
        }
        /// <summary>
        /// Reset images to their graphical form defaults for the online/offline icons
        /// </summary>
        private void btnResetOnlineOfflineIcons_Click(object sender, EventArgs e)
        {
            if (dbController.SelectedRecords == null || dbController.SelectedRecords.RecordCount != 1) return;
            if (QUAVORIXMessageBox.Show(Trl.T("Are you sure you want to reset the icons to their defaults?"), Trl.T("Question"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
            // All six online/offline identifiers are removed, including both refresh images.
            ResetIcon(SkinIconIdentifiers.Online);
            ResetIcon(SkinIconIdentifiers.Offline);
            ResetIcon(SkinIconIdentifiers.DBOffline);
            ResetIcon(SkinIconIdentifiers.P2POffline);
            ResetIcon(SkinIconIdentifiers.Refresh1);
            ResetIcon(SkinIconIdentifiers.Refresh2);
            SetupSampleComponents();
        }
        #endregion

        #region WinForms Designer generated code
        protected override void Dispose( bool disposing )
        {
            // components holds the image lists; the controls themselves are released by
            // base.Dispose through the form's control tree.
            if( disposing && components != null )
                components.Dispose();
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SkinsForm));
            this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
            this.dbTextEdit1 = new QUAVORIX.Admin.Components.DbTextEdit();
            this.pnlSample = new System.Windows.Forms.Panel();
            this.ipSample = new QUAVORIX.FrontEnd.UserInterface.Controls.PosInfoPanel();
            this.lblSampleInputBox = new System.Windows.Forms.Label();
            this.odSampleDisplay = new QUAVORIX.FrontEnd.UserInterface.Controls.Pos2LineDisplay();
            this.lbSampleListbox = new QUAVORIX.FrontEnd.UserInterface.Controls.PosListBox();
            this.btnSampleButton = new QUAVORIX.FrontEnd.UserInterface.Controls.PosButton2();
            this.lblSampleLabel = new System.Windows.Forms.Label();
            this.lblInstructions = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.btnImport = new DevExpress.XtraEditors.SimpleButton();
            this.btnExport = new DevExpress.XtraEditors.SimpleButton();
            this.dlgImport = new System.Windows.Forms.OpenFileDialog();
            this.dlgExport = new System.Windows.Forms.SaveFileDialog();
            this.chkBorderlessDialogs = new QUAVORIX.Admin.Components.DbCheckEdit();
            this.grpSkinSample = new DevExpress.XtraEditors.GroupControl();
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.tabMainDefinitions = new DevExpress.XtraTab.XtraTabPage();
            this.tabIcons = new DevExpress.XtraTab.XtraTabPage();
            this.scrIconsScroller = new DevExpress.XtraEditors.XtraScrollableControl();
            this.grpOnlineOfflineIcons = new DevExpress.XtraEditors.GroupControl();
            this.pnlSampleOnlineOfflineIcons = new System.Windows.Forms.Panel();
            this.pbRefresh2 = new System.Windows.Forms.PictureBox();
            this.pbRefresh1 = new System.Windows.Forms.PictureBox();
            this.pbP2POffline = new System.Windows.Forms.PictureBox();
            this.btnResetOnlineOfflineIcons = new DevExpress.XtraEditors.SimpleButton();
            this.lblOnlineOfflineIcons = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.pbDBOffline = new System.Windows.Forms.PictureBox();
            this.pbOffline = new System.Windows.Forms.PictureBox();
            this.pbOnline = new System.Windows.Forms.PictureBox();
            this.grpSplitFormIcons = new DevExpress.XtraEditors.GroupControl();
            this.pnlSampleMultiSplitForm = new System.Windows.Forms.Panel();
            this.pbDivide = new System.Windows.Forms.PictureBox();
            this.pbFractionate = new System.Windows.Forms.PictureBox();
            this.btnResetMultiSplitFormIcons = new DevExpress.XtraEditors.SimpleButton();
            this.label1 = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.pbRightAll = new System.Windows.Forms.PictureBox();
            this.pbRight = new System.Windows.Forms.PictureBox();
            this.pbLeft = new System.Windows.Forms.PictureBox();
            this.grpKeyboardIcons = new DevExpress.XtraEditors.GroupControl();
            this.pnlSampleKeyboard = new System.Windows.Forms.Panel();
            this.pbShiftUp = new System.Windows.Forms.PictureBox();
            this.pbClose = new System.Windows.Forms.PictureBox();
            this.btnResetKeyboardIcons = new DevExpress.XtraEditors.SimpleButton();
            this.lblKeyboardIcons = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.pbEsc = new System.Windows.Forms.PictureBox();
            this.pbEnter = new System.Windows.Forms.PictureBox();
            this.pbBackspace = new System.Windows.Forms.PictureBox();
            this.grpMessageBoxIcons = new DevExpress.XtraEditors.GroupControl();
            this.pnlSampleMessageBox = new System.Windows.Forms.Panel();
            this.pbCloseProgram = new System.Windows.Forms.PictureBox();
            this.btnResetMessageBoxIcons = new DevExpress.XtraEditors.SimpleButton();
            this.lblMessageBoxIcons = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.pbInfo = new System.Windows.Forms.PictureBox();
            this.pbQuestion = new System.Windows.Forms.PictureBox();
            this.pbWarning = new System.Windows.Forms.PictureBox();
            this.pbError = new System.Windows.Forms.PictureBox();
            this.grpListboxIcons = new DevExpress.XtraEditors.GroupControl();
            this.pnlSampleListbox = new System.Windows.Forms.Panel();
            this.pbNotOwner = new System.Windows.Forms.PictureBox();
            this.pbSmile = new System.Windows.Forms.PictureBox();
            this.pbPrinter = new System.Windows.Forms.PictureBox();
            this.pbPreview = new System.Windows.Forms.PictureBox();
            this.btnResetListboxIcons = new DevExpress.XtraEditors.SimpleButton();
            this.lblListboxIcons = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
            this.pbPageDown = new System.Windows.Forms.PictureBox();
            this.pbDown = new System.Windows.Forms.PictureBox();
            this.pbUp = new System.Windows.Forms.PictureBox();
            this.pbPageUp = new System.Windows.Forms.PictureBox();
            this.imlMessageBoxIcons = new System.Windows.Forms.ImageList(this.components);
            this.dlgLoadImage = new System.Windows.Forms.OpenFileDialog();
            this.imlListboxIcons = new System.Windows.Forms.ImageList(this.components);
            this.imlKeyboardIcons = new System.Windows.Forms.ImageList(this.components);
            this.imlSplitFormIcons = new System.Windows.Forms.ImageList(this.components);
            this.imlOnlineOfflineIcons = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
            this.pnlControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbTextEdit1.Properties)).BeginInit();
            this.pnlSample.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkBorderlessDialogs.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpSkinSample)).BeginInit();
            this.grpSkinSample.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabMainDefinitions.SuspendLayout();
            this.tabIcons.SuspendLayout();
            this.scrIconsScroller.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpOnlineOfflineIcons)).BeginInit();
            this.grpOnlineOfflineIcons.SuspendLayout();
            this.pnlSampleOnlineOfflineIcons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbRefresh2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRefresh1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbP2POffline)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbDBOffline)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbOffline)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbOnline)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpSplitFormIcons)).BeginInit();
            this.grpSplitFormIcons.SuspendLayout();
            this.pnlSampleMultiSplitForm.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbDivide)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbFractionate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRightAll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpKeyboardIcons)).BeginInit();
            this.grpKeyboardIcons.SuspendLayout();
            this.pnlSampleKeyboard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbShiftUp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbEsc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbEnter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbBackspace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpMessageBoxIcons)).BeginInit();
            this.grpMessageBoxIcons.SuspendLayout();
            this.pnlSampleMessageBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbCloseProgram)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbQuestion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbWarning)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbError)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpListboxIcons)).BeginInit();
            this.grpListboxIcons.SuspendLayout();
            this.pnlSampleListbox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbNotOwner)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSmile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPrinter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPreview)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPageDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbUp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPageUp)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlControls
            // 
            this.pnlControls.Controls.Add(this.tabControl);
            this.pnlControls.Size = new System.Drawing.Size(700, 610);
            // 
            // dbController
            // 
            this.dbController.DbTableName = "SKINS";
            this.dbController.MultipleSelection = false;
            this.dbController.SearchStatement = new string[] {
        "SELECT",
        "id, code, description",
        "FROM skins",
        "ORDER BY code"};
            this.dbController.LoadExtraRecordData += new QUAVORIX.Admin.Components.RecordHandlingEvent(this.dbController_LoadExtraRecordData);
            this.dbController.AssignUnboundedControls += new QUAVORIX.Admin.Components.TableHandlingEvent(this.DbController_AssignUnboundedControls);
            this.dbController.ClearExtraControls += new QUAVORIX.Admin.Components.SimpleEvent(this.dbController_ClearExtraControls);
            // 
            // lblDescription
            // 
            this.lblDescription.Appearance.Options.UseTextOptions = true;
            this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblDescription.Location = new System.Drawing.Point(12, 32);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblDescription.Size = new System.Drawing.Size(96, 26);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = "Description";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCode
            // 
            this.lblCode.Appearance.Options.UseTextOptions = true;
            this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblCode.Location = new System.Drawing.Point(12, 6);
            this.lblCode.Name = "lblCode";
            this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblCode.Size = new System.Drawing.Size(96, 26);
            this.lblCode.TabIndex = 0;
            this.lblCode.Text = "Code";
            this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edCode
            // 
            this.edCode.DbController = this.dbController;
            this.edCode.DbFieldName = "CODE";
            this.edCode.LabelControl = this.lblCode;
            this.edCode.Location = new System.Drawing.Point(116, 9);
            this.edCode.Name = "edCode";
            this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.edCode.Size = new System.Drawing.Size(104, 20);
            this.edCode.TabIndex = 1;
            // 
            // dbTextEdit1
            // 
            this.dbTextEdit1.DbController = this.dbController;
            this.dbTextEdit1.DbFieldName = "DESCRIPTION";
            this.dbTextEdit1.LabelControl = this.lblDescription;
            this.dbTextEdit1.Location = new System.Drawing.Point(116, 35);
            this.dbTextEdit1.Name = "dbTextEdit1";
            this.dbTextEdit1.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
            this.dbTextEdit1.Size = new System.Drawing.Size(249, 20);
            this.dbTextEdit1.TabIndex = 3;
            // 
            // pnlSample
            // 
            this.pnlSample.Controls.Add(this.ipSample);
            this.pnlSample.Controls.Add(this.lblSampleInputBox);
            this.pnlSample.Controls.Add(this.odSampleDisplay);
            this.pnlSample.Controls.Add(this.lbSampleListbox);
            this.pnlSample.Controls.Add(this.btnSampleButton);
            this.pnlSample.Controls.Add(this.lblSampleLabel);
            this.pnlSample.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSample.Location = new System.Drawing.Point(2, 20);
            this.pnlSample.Name = "pnlSample";
            this.pnlSample.Size = new System.Drawing.Size(572, 368);
            this.pnlSample.TabIndex = 0;
            this.pnlSample.DoubleClick += new System.EventHandler(this.pnlSample_DoubleClick);
            this.pnlSample.Resize += new System.EventHandler(this.pnlSample_Resize);
            // 
            // ipSample
            // 
            this.ipSample.BackColor = System.Drawing.SystemColors.Control;
            this.ipSample.BorderColor = System.Drawing.Color.DimGray;
            this.ipSample.DisplaySkinCheckbox = false;
            this.ipSample.DrawFocusRectangle = false;
            this.ipSample.DrawInvalid = false;
            this.ipSample.Font = new System.Drawing.Font("Tahoma", 12F);
            this.ipSample.FunctionCode = (int)QUAVORIX.FrontEnd.UserInterface.Interfaces.InfoPanelFunctions.InfoText;
            this.ipSample.FunctionParameter = 0;
            this.ipSample.InfoText = new string[] {
        "Sample text"};
            this.ipSample.Location = new System.Drawing.Point(212, 126);
            this.ipSample.MinimumSize = new System.Drawing.Size(50, 30);
            this.ipSample.Name = "ipSample";
            this.ipSample.PanelBorderStyle = QUAVORIX.FrontEnd.UserInterface.Controls.PosInfoPanel.PanelBorderStyles.BorderTopOnly;
            this.ipSample.ShowSampleText = false;
            this.ipSample.Size = new System.Drawing.Size(150, 131);
            this.ipSample.TabIndex = 3;
            this.ipSample.Title = "Sample title";
            this.ipSample.TitleBackColor = System.Drawing.Color.Transparent;
            this.ipSample.TitleFont = new System.Drawing.Font("Tahoma", 9.75F);
            this.ipSample.TitleForeColor = System.Drawing.SystemColors.ControlText;
            this.ipSample.TitlePosition = QUAVORIX.FrontEnd.UserInterface.Interfaces.InfoPanelTitlePositions.TopLeft;
            this.ipSample.DoubleClick += new System.EventHandler(this.ipSample_DoubleClick);
            // 
            // lblSampleInputBox
            // 
            this.lblSampleInputBox.BackColor = System.Drawing.Color.White;
            this.lblSampleInputBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblSampleInputBox.Font = new System.Drawing.Font("Tahoma", 12F);
            this.lblSampleInputBox.Location = new System.Drawing.Point(22, 76);
            this.lblSampleInputBox.Name = "lblSampleInputBox";
            this.lblSampleInputBox.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblSampleInputBox.Size = new System.Drawing.Size(289, 38);
            this.lblSampleInputBox.TabIndex = 1;
            this.lblSampleInputBox.Text = "Sample input (input box)";
            this.lblSampleInputBox.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblSampleInputBox.DoubleClick += new System.EventHandler(this.lblSampleInputBox_DoubleClick);
            // 
            // odSampleDisplay
            // 
            this.odSampleDisplay.BackColor = System.Drawing.Color.Black;
            this.odSampleDisplay.DisplaySkinCheckbox = false;
            this.odSampleDisplay.DrawInvalid = false;
            this.odSampleDisplay.Font = new System.Drawing.Font("Lucida Console", 10.10001F, System.Drawing.FontStyle.Bold);
            this.odSampleDisplay.ForeColor = System.Drawing.Color.LightGreen;
            this.odSampleDisplay.Location = new System.Drawing.Point(385, 3);
            this.odSampleDisplay.MinimumSize = new System.Drawing.Size(30, 20);
            this.odSampleDisplay.Name = "odSampleDisplay";
            this.odSampleDisplay.SampleLine1 = "Line 1";
            this.odSampleDisplay.SampleLine2 = "Line 2";
            this.odSampleDisplay.Size = new System.Drawing.Size(183, 43);
            this.odSampleDisplay.TabIndex = 4;
            this.odSampleDisplay.DoubleClick += new System.EventHandler(this.odSampleDisplay_DoubleClick);
            // 
            // lbSampleListbox
            // 
            this.lbSampleListbox.AutomaticScrollHandling = false;
            this.lbSampleListbox.BackColor = System.Drawing.SystemColors.Window;
            this.lbSampleListbox.ButtonsColor = System.Drawing.SystemColors.Control;
            this.lbSampleListbox.ButtonsOnLeft = false;
            this.lbSampleListbox.DefaultListAlternateBackColor = System.Drawing.Color.Transparent;
            this.lbSampleListbox.DefaultListBackColor = System.Drawing.Color.White;
            this.lbSampleListbox.DisableAlternateColors = false;
            this.lbSampleListbox.DisplaySkinCheckbox = false;
            this.lbSampleListbox.DrawInvalid = false;
            this.lbSampleListbox.Header = null;
            this.lbSampleListbox.ItemHeightPercent = 130F;
            this.lbSampleListbox.Location = new System.Drawing.Point(385, 52);
            this.lbSampleListbox.MinimumSize = new System.Drawing.Size(50, 40);
            this.lbSampleListbox.MultiSelect = false;
            this.lbSampleListbox.Name = "lbSampleListbox";
            this.lbSampleListbox.ScrollButtonsPercentWidth = ((byte)(13));
            this.lbSampleListbox.ShowCloseButton = false;
            this.lbSampleListbox.ShowLoadingIcon = false;
            this.lbSampleListbox.ShowOfflineIcon = false;
            this.lbSampleListbox.ShowP2POfflineIcon = null;
            this.lbSampleListbox.ShowPrintButton = false;
            this.lbSampleListbox.ShowSelectAllButton = false;
            this.lbSampleListbox.ShowStatusPanel = false;
            this.lbSampleListbox.ShowTrainingBackground = false;
            this.lbSampleListbox.Size = new System.Drawing.Size(183, 205);
            this.lbSampleListbox.SortDirections = ((System.Collections.Generic.List<QUAVORIX.FrontEnd.UserInterface.Interfaces.SortDirection>)(resources.GetObject("lbSampleListbox.SortDirections")));
            this.lbSampleListbox.TabIndex = 5;
            this.lbSampleListbox.DoubleClick += new System.EventHandler(this.lbSampleListbox_DoubleClick);
            // 
            // btnSampleButton
            // 
            this.btnSampleButton.BorderColor = System.Drawing.Color.DimGray;
            this.btnSampleButton.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnSampleButton.DisplaySkinCheckbox = false;
            this.btnSampleButton.DoubleClickToClick = true;
            this.btnSampleButton.DrawFocusRectangle = false;
            this.btnSampleButton.DrawInvalid = false;
            this.btnSampleButton.DrawPushed = false;
            this.btnSampleButton.DrawShadow = false;
            this.btnSampleButton.Font = new System.Drawing.Font("Tahoma", 12F);
            this.btnSampleButton.ForcedParent = null;
            this.btnSampleButton.Image = null;
            this.btnSampleButton.InvertedColors = false;
            this.btnSampleButton.Location = new System.Drawing.Point(22, 179);
            this.btnSampleButton.MinimumSize = new System.Drawing.Size(30, 20);
            this.btnSampleButton.Name = "btnSampleButton";
            this.btnSampleButton.ShadowBorderDepth = 7;
            this.btnSampleButton.Size = new System.Drawing.Size(168, 78);
            this.btnSampleButton.TabIndex = 2;
            this.btnSampleButton.Text = "Sample button";
            this.btnSampleButton.TextAreaPercent = 35;
            this.btnSampleButton.DoubleClick += new System.EventHandler(this.btnSampleButton_DoubleClick);
            // 
            // lblSampleLabel
            // 
            this.lblSampleLabel.BackColor = System.Drawing.Color.Transparent;
            this.lblSampleLabel.Font = new System.Drawing.Font("Tahoma", 12F);
            this.lblSampleLabel.Location = new System.Drawing.Point(22, 13);
            this.lblSampleLabel.Name = "lblSampleLabel";
            this.lblSampleLabel.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblSampleLabel.Size = new System.Drawing.Size(289, 51);
            this.lblSampleLabel.TabIndex = 0;
            this.lblSampleLabel.Text = "Sample text (label)";
            this.lblSampleLabel.DoubleClick += new System.EventHandler(this.lblSampleLabel_DoubleClick);
            // 
            // lblInstructions
            // 
            this.lblInstructions.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Italic);
            this.lblInstructions.Appearance.Options.UseFont = true;
            this.lblInstructions.Appearance.Options.UseTextOptions = true;
            this.lblInstructions.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblInstructions.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblInstructions.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblInstructions.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblInstructions.Location = new System.Drawing.Point(12, 494);
            this.lblInstructions.Name = "lblInstructions";
            this.lblInstructions.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblInstructions.Size = new System.Drawing.Size(566, 72);
            this.lblInstructions.TabIndex = 8;
            this.lblInstructions.Text = "Double click on the sample text, input box, button, display, selling list, info p" +
    "anel title or content, or on the background to set the skin item properties.";
            this.lblInstructions.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // btnImport
            // 
            this.btnImport.Location = new System.Drawing.Point(455, 9);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(127, 33);
            this.btnImport.TabIndex = 5;
            this.btnImport.Text = "Import from file";
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(455, 48);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(127, 33);
            this.btnExport.TabIndex = 6;
            this.btnExport.Text = "Export to file";
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // dlgImport
            // 
            this.dlgImport.DefaultExt = "tcs";
            this.dlgImport.FileName = "openFileDialog1";
            this.dlgImport.Filter = "QUAVORIX Skins (*.tcs)|*.tcs|All files (*.*)|*.*";
            // 
            // dlgExport
            // 
            this.dlgExport.DefaultExt = "tcs";
            this.dlgExport.Filter = "QUAVORIX Skins (*.tcs)|*.tcs|All files (*.*)|*.*";
            // 
            // chkBorderlessDialogs
            // 
            this.chkBorderlessDialogs.DbController = this.dbController;
            this.chkBorderlessDialogs.DbFieldName = "BORDERLESS_DIALOGS";
            this.chkBorderlessDialogs.Location = new System.Drawing.Point(116, 62);
            this.chkBorderlessDialogs.Name = "chkBorderlessDialogs";
            this.chkBorderlessDialogs.Properties.Caption = "Borderless dialogs";
            this.chkBorderlessDialogs.Size = new System.Drawing.Size(249, 19);
            this.chkBorderlessDialogs.TabIndex = 4;
            // 
            // grpSkinSample
            // 
            this.grpSkinSample.Controls.Add(this.pnlSample);
            this.grpSkinSample.Location = new System.Drawing.Point(8, 87);
            this.grpSkinSample.Name = "grpSkinSample";
            this.grpSkinSample.Size = new System.Drawing.Size(576, 390);
            this.grpSkinSample.TabIndex = 7;
            this.grpSkinSample.Text = "Skin Sample";
            // 
            // tabControl
            // 
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.tabMainDefinitions;
            this.tabControl.Size = new System.Drawing.Size(699, 613);
            this.tabControl.TabIndex = 0;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabMainDefinitions,
            this.tabIcons});
            // 
            // tabMainDefinitions
            // 
            this.tabMainDefinitions.Controls.Add(this.lblCode);
            this.tabMainDefinitions.Controls.Add(this.grpSkinSample);
            this.tabMainDefinitions.Controls.Add(this.edCode);
            this.tabMainDefinitions.Controls.Add(this.chkBorderlessDialogs);
            this.tabMainDefinitions.Controls.Add(this.lblDescription);
            this.tabMainDefinitions.Controls.Add(this.btnExport);
            this.tabMainDefinitions.Controls.Add(this.dbTextEdit1);
            this.tabMainDefinitions.Controls.Add(this.btnImport);
            this.tabMainDefinitions.Controls.Add(this.lblInstructions);
            this.tabMainDefinitions.Name = "tabMainDefinitions";
            this.tabMainDefinitions.Size = new System.Drawing.Size(693, 585);
            this.tabMainDefinitions.Text = "Main definitions";
            // 
            // tabIcons
            // 
            this.tabIcons.Controls.Add(this.scrIconsScroller);
            this.tabIcons.Name = "tabIcons";
            this.tabIcons.Size = new System.Drawing.Size(693, 585);
            this.tabIcons.Text = "Icons";
            // 
            // scrIconsScroller
            // 
            this.scrIconsScroller.Controls.Add(this.grpOnlineOfflineIcons);
            this.scrIconsScroller.Controls.Add(this.grpSplitFormIcons);
            this.scrIconsScroller.Controls.Add(this.grpKeyboardIcons);
            this.scrIconsScroller.Controls.Add(this.grpMessageBoxIcons);
            this.scrIconsScroller.Controls.Add(this.grpListboxIcons);
            this.scrIconsScroller.Location = new System.Drawing.Point(3, 3);
            this.scrIconsScroller.Name = "scrIconsScroller";
            this.scrIconsScroller.Size = new System.Drawing.Size(674, 559);
            this.scrIconsScroller.TabIndex = 0;
            // 
            // grpOnlineOfflineIcons
            // 
            this.grpOnlineOfflineIcons.Controls.Add(this.pnlSampleOnlineOfflineIcons);
            this.grpOnlineOfflineIcons.Location = new System.Drawing.Point(3, 445);
            this.grpOnlineOfflineIcons.Name = "grpOnlineOfflineIcons";
            this.grpOnlineOfflineIcons.Size = new System.Drawing.Size(637, 105);
            this.grpOnlineOfflineIcons.TabIndex = 4;
            this.grpOnlineOfflineIcons.Text = "Online/Offline icons";
            // 
            // pnlSampleOnlineOfflineIcons
            // 
            this.pnlSampleOnlineOfflineIcons.Controls.Add(this.pbRefresh2);
            this.pnlSampleOnlineOfflineIcons.Controls.Add(this.pbRefresh1);
            this.pnlSampleOnlineOfflineIcons.Controls.Add(this.pbP2POffline);
            this.pnlSampleOnlineOfflineIcons.Controls.Add(this.btnResetOnlineOfflineIcons);
            this.pnlSampleOnlineOfflineIcons.Controls.Add(this.lblOnlineOfflineIcons);
            this.pnlSampleOnlineOfflineIcons.Controls.Add(this.pbDBOffline);
            this.pnlSampleOnlineOfflineIcons.Controls.Add(this.pbOffline);
            this.pnlSampleOnlineOfflineIcons.Controls.Add(this.pbOnline);
            this.pnlSampleOnlineOfflineIcons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSampleOnlineOfflineIcons.Location = new System.Drawing.Point(2, 20);
            this.pnlSampleOnlineOfflineIcons.Name = "pnlSampleOnlineOfflineIcons";
            this.pnlSampleOnlineOfflineIcons.Size = new System.Drawing.Size(633, 83);
            this.pnlSampleOnlineOfflineIcons.TabIndex = 0;
            // 
            // pbRefresh2
            // 
            this.pbRefresh2.BackColor = System.Drawing.Color.Transparent;
            this.pbRefresh2.Location = new System.Drawing.Point(270, 15);
            this.pbRefresh2.MinimumSize = new System.Drawing.Size(32, 32);
            this.pbRefresh2.Name = "pbRefresh2";
            this.pbRefresh2.Size = new System.Drawing.Size(32, 32);
            this.pbRefresh2.TabIndex = 37;
            this.pbRefresh2.TabStop = false;
            this.pbRefresh2.DoubleClick += new System.EventHandler(this.pictureBox_DoubleClick);
            // 
            // pbRefresh1
            // 
            this.pbRefresh1.BackColor = System.Drawing.Color.Transparent;
            this.pbRefresh1.Location = new System.Drawing.Point(220, 15);
            this.pbRefresh1.MinimumSize = new System.Drawing.Size(32, 32);
            this.pbRefresh1.Name = "pbRefresh1";
            this.pbRefresh1.Size = new System.Drawing.Size(32, 32);
            this.pbRefresh1.TabIndex = 36;
            this.pbRefresh1.TabStop = false;
            this.pbRefresh1.DoubleClick += new System.EventHandler(this.pictureBox_DoubleClick);
            // 
            // pbP2POffline
            // 
            this.pbP2POffline.BackColor = System.Drawing.Color.Transparent;
            this.pbP2POffline.Location = new System.Drawing.Point(165, 15);
            this.pbP2POffline.MinimumSize = new System.Drawing.Size(32, 32);
            this.pbP2POffline.Name = "pbP2POffline";
            this.pbP2POffline.Size = new System.Drawing.Size(32, 32);
            this.pbP2POffline.TabIndex = 35;
            this.pbP2POffline.TabStop = false;
            this.pbP2POffline.DoubleClick += new System.EventHandler(this.pictureBox_DoubleClick);
            // 
            // btnResetOnlineOfflineIcons
            // 
            this.btnResetOnlineOfflineIcons.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnResetOnlineOfflineIcons.Appearance.Options.UseTextOptions = true;
            this.btnResetOnlineOfflineIcons.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnResetOnlineOfflineIcons.Location = new System.Drawing.Point(504, 3);
            this.btnResetOnlineOfflineIcons.Name = "btnResetOnlineOfflineIcons";
            this.btnResetOnlineOfflineIcons.Size = new System.Drawing.Size(126, 44);
            this.btnResetOnlineOfflineIcons.TabIndex = 0;
            this.btnResetOnlineOfflineIcons.Text = "Reset to default";
            this.btnResetOnlineOfflineIcons.Click += new System.EventHandler(this.btnResetOnlineOfflineIcons_Click);
            // 
            // lblOnlineOfflineIcons
            // 
            this.lblOnlineOfflineIcons.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblOnlineOfflineIcons.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblOnlineOfflineIcons.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Italic);
            this.lblOnlineOfflineIcons.Appearance.Options.UseBackColor = true;
            this.lblOnlineOfflineIcons.Appearance.Options.UseFont = true;
            this.lblOnlineOfflineIcons.Appearance.Options.UseTextOptions = true;
            this.lblOnlineOfflineIcons.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblOnlineOfflineIcons.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Bottom;
            this.lblOnlineOfflineIcons.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblOnlineOfflineIcons.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblOnlineOfflineIcons.Location = new System.Drawing.Point(362, 58);
            this.lblOnlineOfflineIcons.Name = "lblOnlineOfflineIcons";
            this.lblOnlineOfflineIcons.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblOnlineOfflineIcons.Size = new System.Drawing.Size(268, 21);
            this.lblOnlineOfflineIcons.TabIndex = 1;
            this.lblOnlineOfflineIcons.Text = "Double click on an icon to load a file.";
            this.lblOnlineOfflineIcons.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // pbDBOffline
            // 
            this.pbDBOffline.BackColor = System.Drawing.Color.Transparent;
            this.pbDBOffline.Location = new System.Drawing.Point(115, 15);
            this.pbDBOffline.MinimumSize = new System.Drawing.Size(32, 32);
            this.pbDBOffline.Name = "pbDBOffline";
            this.pbDBOffline.Size = new System.Drawing.Size(32, 32);
            this.pbDBOffline.TabIndex = 2;
            this.pbDBOffline.TabStop = false;
            this.pbDBOffline.DoubleClick += new System.EventHandler(this.pictureBox_DoubleClick);
            // 
            // pbOffline
            // 
            this.pbOffline.BackColor = System.Drawing.Color.Transparent;
            this.pbOffline.Location = new System.Drawing.Point(65, 15);
            this.pbOffline.MinimumSize = new System.Drawing.Size(32, 32);
            this.pbOffline.Name = "pbOffline";
            this.pbOffline.Size = new System.Drawing.Size(32, 32);
            this.pbOffline.TabIndex = 1;
            this.pbOffline.TabStop = false;
            this.pbOffline.DoubleClick += new System.EventHandler(this.pictureBox_DoubleClick);
            // 
            // pbOnline
            // 
            this.pbOnline.BackColor = System.Drawing.Color.Transparent;
            this.pbOnline.Location = new System.Drawing.Point(16, 15);
            this.pbOnline.MinimumSize = new System.Drawing.Size(32, 32);
            this.pbOnline.Name = "pbOnline";
            this.pbOnline.Size = new System.Drawing.Size(32, 32);
            this.pbOnline.TabIndex = 0;
            this.pbOnline.TabStop = false;
            this.pbOnline.DoubleClick += new System.EventHandler(this.pictureBox_DoubleClick);
            // 
            // grpSplitFormIcons
            // 
            this.grpSplitFormIcons.Controls.Add(this.pnlSampleMultiSplitForm);
            this.grpSplitFormIcons.Location = new System.Drawing.Point(3, 334);
            this.grpSplitFormIcons.Name = "grpSplitFormIcons";
            this.grpSplitFormIcons.Size = new System.Drawing.Size(637, 105);
            this.grpSplitFormIcons.TabIndex = 3;
            this.grpSplitFormIcons.Text = "Multi Split window icons";
            // 
            // pnlSampleMultiSplitForm
            // 
            this.pnlSampleMultiSplitForm.Controls.Add(this.pbDivide);
            this.pnlSampleMultiSplitForm.Controls.Add(this.pbFractionate);
            this.pnlSampleMultiSplitForm.Controls.Add(this.btnResetMultiSplitFormIcons);
            this.pnlSampleMultiSplitForm.Controls.Add(this.label1);
            this.pnlSampleMultiSplitForm.Controls.Add(this.pbRightAll);
            this.pnlSampleMultiSplitForm.Controls.Add(this.pbRight);
            this.pnlSampleMultiSplitForm.Controls.Add(this.pbLeft);
            this.pnlSampleMultiSplitForm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSampleMultiSplitForm.Location = new System.Drawing.Point(2, 20);
            this.pnlSampleMultiSplitForm.Name = "pnlSampleMultiSplitForm";
            this.pnlSampleMultiSplitForm.Size = new System.Drawing.Size(633, 83);
            this.pnlSampleMultiSplitForm.TabIndex = 0;
            // 
            // pbDivide
            // 
            this.pbDivide.BackColor = System.Drawing.Color.Transparent;
            this.pbDivide.Location = new System.Drawing.Point(165, 15);
            this.pbDivide.MinimumSize = new System.Drawing.Size(32, 32);
            this.pbDivide.Name = "pbDivide";
            this.pbDivide.Size = new System.Drawing.Size(32, 32);
            this.pbDivide.TabIndex = 36;
            this.pbDivide.TabStop = false;
            this.pbDivide.DoubleClick += new System.EventHandler(this.pictureBox_DoubleClick);
            // 
            // pbFractionate
            // 
            this.pbFractionate.BackColor = System.Drawing.Color.Transparent;
            this.pbFractionate.Location = new System.Drawing.Point(115, 15);
            this.pbFractionate.MinimumSize = new System.Drawing.Size(32, 32);
            this.pbFractionate.Name = "pbFractionate";
            this.pbFractionate.Size = new System.Drawing.Size(32, 32);
            this.pbFractionate.TabIndex = 35;
            this.pbFractionate.TabStop = false;
            this.pbFractionate.DoubleClick += new System.EventHandler(this.pictureBox_DoubleClick);
            // 
            // btnResetMultiSplitFormIcons
            // 
            this.btnResetMultiSplitFormIcons.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnResetMultiSplitFormIcons.Appearance.Options.UseTextOptions = true;
            this.btnResetMultiSplitFormIcons.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnResetMultiSplitFormIcons.Location = new System.Drawing.Point(504, 3);
            this.btnResetMultiSplitFormIcons.Name = "btnResetMultiSplitFormIcons";
            this.btnResetMultiSplitFormIcons.Size = new System.Drawing.Size(126, 44);
            this.btnResetMultiSplitFormIcons.TabIndex = 0;
            this.btnResetMultiSplitFormIcons.Text = "Reset to default";
            this.btnResetMultiSplitFormIcons.Click += new System.EventHandler(this.btnResetMultiSplitFormIcons_Click);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.label1.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Italic);
            this.label1.Appearance.Options.UseBackColor = true;
            this.label1.Appearance.Options.UseFont = true;
            this.label1.Appearance.Options.UseTextOptions = true;
            this.label1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.label1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Bottom;
            this.label1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.label1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.label1.Location = new System.Drawing.Point(362, 58);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.label1.Size = new System.Drawing.Size(268, 21);
            this.label1.TabIndex = 1;
            this.label1.Text = "Double click on an icon to load a file.";
            this.label1.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // pbRightAll
            // 
            this.pbRightAll.BackColor = System.Drawing.Color.Transparent;
            this.pbRightAll.Location = new System.Drawing.Point(220, 15);
            this.pbRightAll.MinimumSize = new System.Drawing.Size(32, 32);
            this.pbRightAll.Name = "pbRightAll";
            this.pbRightAll.Size = new System.Drawing.Size(32, 32);
            this.pbRightAll.TabIndex = 2;
            this.pbRightAll.TabStop = false;
            this.pbRightAll.Visible = false;
            this.pbRightAll.DoubleClick += new System.EventHandler(this.pictureBox_DoubleClick);
            // 
            // pbRight
            // 
            this.pbRight.BackColor = System.Drawing.Color.Transparent;
            this.pbRight.Location = new System.Drawing.Point(65, 15);
            this.pbRight.MinimumSize = new System.Drawing.Size(32, 32);
            this.pbRight.Name = "pbRight";
            this.pbRight.Size = new System.Drawing.Size(32, 32);
            this.pbRight.TabIndex = 1;
            this.pbRight.TabStop = false;
            this.pbRight.DoubleClick += new System.EventHandler(this.pictureBox_DoubleClick);
            // 
            // pbLeft
            // 
            this.pbLeft.BackColor = System.Drawing.Color.Transparent;
            this.pbLeft.Location = new System.Drawing.Point(16, 15);
            this.pbLeft.MinimumSize = new System.Drawing.Size(32, 32);
            this.pbLeft.Name = "pbLeft";
            this.pbLeft.Size = new System.Drawing.Size(32, 32);
            this.pbLeft.TabIndex = 0;
            this.pbLeft.TabStop = false;
            this.pbLeft.DoubleClick += new System.EventHandler(this.pictureBox_DoubleClick);
            // 
            // grpKeyboardIcons
            // 
            this.grpKeyboardIcons.Controls.Add(this.pnlSampleKeyboard);
            this.grpKeyboardIcons.Location = new System.Drawing.Point(3, 223);
            this.grpKeyboardIcons.Name = "grpKeyboardIcons";
            this.grpKeyboardIcons.Size = new System.Drawing.Size(637, 105);
            this.grpKeyboardIcons.TabIndex = 2;
            this.grpKeyboardIcons.Text = "Keyboard icons";
            // 
            // pnlSampleKeyboard
            // 
            this.pnlSampleKeyboard.Controls.Add(this.pbShiftUp);
            this.pnlSampleKeyboard.Controls.Add(this.pbClose);
            this.pnlSampleKeyboard.Controls.Add(this.btnResetKeyboardIcons);
            this.pnlSampleKeyboard.Controls.Add(this.lblKeyboardIcons);
            this.pnlSampleKeyboard.Controls.Add(this.pbEsc);
            this.pnlSampleKeyboard.Controls.Add(this.pbEnter);
            this.pnlSampleKeyboard.Controls.Add(this.pbBackspace);
            this.pnlSampleKeyboard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSampleKeyboard.Location = new System.Drawing.Point(2, 20);
            this.pnlSampleKeyboard.Name = "pnlSampleKeyboard";
            this.pnlSampleKeyboard.Size = new System.Drawing.Size(633, 83);
            this.pnlSampleKeyboard.TabIndex = 0;
            // 
            // pbShiftUp
            // 
            this.pbShiftUp.BackColor = System.Drawing.Color.Transparent;
            this.pbShiftUp.Location = new System.Drawing.Point(220, 15);
            this.pbShiftUp.MinimumSize = new System.Drawing.Size(32, 32);
            this.pbShiftUp.Name = "pbShiftUp";
            this.pbShiftUp.Size = new System.Drawing.Size(32, 32);
            this.pbShiftUp.TabIndex = 36;
            this.pbShiftUp.TabStop = false;
            this.pbShiftUp.DoubleClick += new System.EventHandler(this.pictureBox_DoubleClick);
            // 
            // pbClose
            // 
            this.pbClose.BackColor = System.Drawing.Color.Transparent;
            this.pbClose.Location = new System.Drawing.Point(165, 15);
            this.pbClose.MinimumSize = new System.Drawing.Size(32, 32);
            this.pbClose.Name = "pbClose";
            this.pbClose.Size = new System.Drawing.Size(32, 32);
            this.pbClose.TabIndex = 35;
            this.pbClose.TabStop = false;
            this.pbClose.DoubleClick += new System.EventHandler(this.pictureBox_DoubleClick);
            // 
            // btnResetKeyboardIcons
            // 
            this.btnResetKeyboardIcons.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnResetKeyboardIcons.Appearance.Options.UseTextOptions = true;
            this.btnResetKeyboardIcons.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnResetKeyboardIcons.Location = new System.Drawing.Point(504, 3);
            this.btnResetKeyboardIcons.Name = "btnResetKeyboardIcons";
            this.btnResetKeyboardIcons.Size = new System.Drawing.Size(126, 44);
            this.btnResetKeyboardIcons.TabIndex = 0;
            this.btnResetKeyboardIcons.Text = "Reset to default";
            this.btnResetKeyboardIcons.Click += new System.EventHandler(this.btnResetKeyboardIcons_Click);
            // 
            // lblKeyboardIcons
            // 
            this.lblKeyboardIcons.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblKeyboardIcons.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblKeyboardIcons.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Italic);
            this.lblKeyboardIcons.Appearance.Options.UseBackColor = true;
            this.lblKeyboardIcons.Appearance.Options.UseFont = true;
            this.lblKeyboardIcons.Appearance.Options.UseTextOptions = true;
            this.lblKeyboardIcons.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblKeyboardIcons.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Bottom;
            this.lblKeyboardIcons.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblKeyboardIcons.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblKeyboardIcons.Location = new System.Drawing.Point(362, 58);
            this.lblKeyboardIcons.Name = "lblKeyboardIcons";
            this.lblKeyboardIcons.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblKeyboardIcons.Size = new System.Drawing.Size(268, 21);
            this.lblKeyboardIcons.TabIndex = 1;
            this.lblKeyboardIcons.Text = "Double click on an icon to load a file.";
            this.lblKeyboardIcons.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // pbEsc
            // 
            this.pbEsc.BackColor = System.Drawing.Color.Transparent;
            this.pbEsc.Location = new System.Drawing.Point(115, 15);
            this.pbEsc.MinimumSize = new System.Drawing.Size(32, 32);
            this.pbEsc.Name = "pbEsc";
            this.pbEsc.Size = new System.Drawing.Size(32, 32);
            this.pbEsc.TabIndex = 2;
            this.pbEsc.TabStop = false;
            this.pbEsc.DoubleClick += new System.EventHandler(this.pictureBox_DoubleClick);
            // 
            // pbEnter
            // 
            this.pbEnter.BackColor = System.Drawing.Color.Transparent;
            this.pbEnter.Location = new System.Drawing.Point(65, 15);
            this.pbEnter.MinimumSize = new System.Drawing.Size(32, 32);
            this.pbEnter.Name = "pbEnter";
            this.pbEnter.Size = new System.Drawing.Size(32, 32);
            this.pbEnter.TabIndex = 1;
            this.pbEnter.TabStop = false;
            this.pbEnter.DoubleClick += new System.EventHandler(this.pictureBox_DoubleClick);
            // 
            // pbBackspace
            // 
            this.pbBackspace.BackColor = System.Drawing.Color.Transparent;
            this.pbBackspace.Location = new System.Drawing.Point(16, 15);
            this.pbBackspace.MinimumSize = new System.Drawing.Size(32, 32);
            this.pbBackspace.Name = "pbBackspace";
            this.pbBackspace.Size = new System.Drawing.Size(32, 32);
            this.pbBackspace.TabIndex = 0;
            this.pbBackspace.TabStop = false;
            this.pbBackspace.DoubleClick += new System.EventHandler(this.pictureBox_DoubleClick);
            // 
            // grpMessageBoxIcons
            // 
            this.grpMessageBoxIcons.Controls.Add(this.pnlSampleMessageBox);
            this.grpMessageBoxIcons.Location = new System.Drawing.Point(3, 3);
            this.grpMessageBoxIcons.Name = "grpMessageBoxIcons";
            this.grpMessageBoxIcons.Size = new System.Drawing.Size(637, 105);
            this.grpMessageBoxIcons.TabIndex = 0;
            this.grpMessageBoxIcons.Text = "Message box and additional icons";
            // 
            // pnlSampleMessageBox
            // 
            this.pnlSampleMessageBox.Controls.Add(this.pbCloseProgram);
            this.pnlSampleMessageBox.Controls.Add(this.btnResetMessageBoxIcons);
            this.pnlSampleMessageBox.Controls.Add(this.lblMessageBoxIcons);
            this.pnlSampleMessageBox.Controls.Add(this.pbInfo);
            this.pnlSampleMessageBox.Controls.Add(this.pbQuestion);
            this.pnlSampleMessageBox.Controls.Add(this.pbWarning);
            this.pnlSampleMessageBox.Controls.Add(this.pbError);
            this.pnlSampleMessageBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSampleMessageBox.Location = new System.Drawing.Point(2, 20);
            this.pnlSampleMessageBox.Name = "pnlSampleMessageBox";
            this.pnlSampleMessageBox.Size = new System.Drawing.Size(633, 83);
            this.pnlSampleMessageBox.TabIndex = 0;
            // 
            // pbCloseProgram
            // 
            this.pbCloseProgram.BackColor = System.Drawing.Color.Transparent;
            this.pbCloseProgram.Location = new System.Drawing.Point(220, 15);
            this.pbCloseProgram.MinimumSize = new System.Drawing.Size(32, 32);
            this.pbCloseProgram.Name = "pbCloseProgram";
            this.pbCloseProgram.Size = new System.Drawing.Size(32, 32);
            this.pbCloseProgram.TabIndex = 35;
            this.pbCloseProgram.TabStop = false;
            this.pbCloseProgram.DoubleClick += new System.EventHandler(this.pictureBox_DoubleClick);
            // 
            // btnResetMessageBoxIcons
            // 
            this.btnResetMessageBoxIcons.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnResetMessageBoxIcons.Appearance.Options.UseTextOptions = true;
            this.btnResetMessageBoxIcons.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnResetMessageBoxIcons.Location = new System.Drawing.Point(504, 3);
            this.btnResetMessageBoxIcons.Name = "btnResetMessageBoxIcons";
            this.btnResetMessageBoxIcons.Size = new System.Drawing.Size(126, 44);
            this.btnResetMessageBoxIcons.TabIndex = 0;
            this.btnResetMessageBoxIcons.Text = "Reset to default";
            this.btnResetMessageBoxIcons.Click += new System.EventHandler(this.btnResetMessageBoxIcons_Click);
            // 
            // lblMessageBoxIcons
            // 
            this.lblMessageBoxIcons.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMessageBoxIcons.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblMessageBoxIcons.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Italic);
            this.lblMessageBoxIcons.Appearance.Options.UseBackColor = true;
            this.lblMessageBoxIcons.Appearance.Options.UseFont = true;
            this.lblMessageBoxIcons.Appearance.Options.UseTextOptions = true;
            this.lblMessageBoxIcons.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblMessageBoxIcons.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Bottom;
            this.lblMessageBoxIcons.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblMessageBoxIcons.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblMessageBoxIcons.Location = new System.Drawing.Point(362, 58);
            this.lblMessageBoxIcons.Name = "lblMessageBoxIcons";
            this.lblMessageBoxIcons.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblMessageBoxIcons.Size = new System.Drawing.Size(268, 21);
            this.lblMessageBoxIcons.TabIndex = 1;
            this.lblMessageBoxIcons.Text = "Double click on an icon to load a file.";
            this.lblMessageBoxIcons.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // pbInfo
            // 
            this.pbInfo.BackColor = System.Drawing.Color.Transparent;
            this.pbInfo.Location = new System.Drawing.Point(165, 15);
            this.pbInfo.MinimumSize = new System.Drawing.Size(32, 32);
            this.pbInfo.Name = "pbInfo";
            this.pbInfo.Size = new System.Drawing.Size(32, 32);
            this.pbInfo.TabIndex = 3;
            this.pbInfo.TabStop = false;
            this.pbInfo.DoubleClick += new System.EventHandler(this.pictureBox_DoubleClick);
            // 
            // pbQuestion
            // 
            this.pbQuestion.BackColor = System.Drawing.Color.Transparent;
            this.pbQuestion.Location = new System.Drawing.Point(115, 15);
            this.pbQuestion.MinimumSize = new System.Drawing.Size(32, 32);
            this.pbQuestion.Name = "pbQuestion";
            this.pbQuestion.Size = new System.Drawing.Size(32, 32);
            this.pbQuestion.TabIndex = 2;
            this.pbQuestion.TabStop = false;
            this.pbQuestion.DoubleClick += new System.EventHandler(this.pictureBox_DoubleClick);
            // 
            // pbWarning
            // 
            this.pbWarning.BackColor = System.Drawing.Color.Transparent;
            this.pbWarning.Location = new System.Drawing.Point(65, 15);
            this.pbWarning.MinimumSize = new System.Drawing.Size(32, 32);
            this.pbWarning.Name = "pbWarning";
            this.pbWarning.Size = new System.Drawing.Size(32, 32);
            this.pbWarning.TabIndex = 1;
            this.pbWarning.TabStop = false;
            this.pbWarning.DoubleClick += new System.EventHandler(this.pictureBox_DoubleClick);
            // 
            // pbError
            // 
            this.pbError.BackColor = System.Drawing.Color.Transparent;
            this.pbError.Location = new System.Drawing.Point(16, 15);
            this.pbError.MaximumSize = new System.Drawing.Size(32, 32);
            this.pbError.MinimumSize = new System.Drawing.Size(32, 32);
            this.pbError.Name = "pbError";
            this.pbError.Size = new System.Drawing.Size(32, 32);
            this.pbError.TabIndex = 0;
            this.pbError.TabStop = false;
            this.pbError.DoubleClick += new System.EventHandler(this.pictureBox_DoubleClick);
            // 
            // grpListboxIcons
            // 
            this.grpListboxIcons.Controls.Add(this.pnlSampleListbox);
            this.grpListboxIcons.Location = new System.Drawing.Point(3, 114);
            this.grpListboxIcons.Name = "grpListboxIcons";
            this.grpListboxIcons.Size = new System.Drawing.Size(637, 105);
            this.grpListboxIcons.TabIndex = 1;
            this.grpListboxIcons.Text = "Listbox icons";
            // 
            // pnlSampleListbox
            // 
            this.pnlSampleListbox.Controls.Add(this.pbNotOwner);
            this.pnlSampleListbox.Controls.Add(this.pbSmile);
            this.pnlSampleListbox.Controls.Add(this.pbPrinter);
            this.pnlSampleListbox.Controls.Add(this.pbPreview);
            this.pnlSampleListbox.Controls.Add(this.btnResetListboxIcons);
            this.pnlSampleListbox.Controls.Add(this.lblListboxIcons);
            this.pnlSampleListbox.Controls.Add(this.pbPageDown);
            this.pnlSampleListbox.Controls.Add(this.pbDown);
            this.pnlSampleListbox.Controls.Add(this.pbUp);
            this.pnlSampleListbox.Controls.Add(this.pbPageUp);
            this.pnlSampleListbox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSampleListbox.Location = new System.Drawing.Point(2, 20);
            this.pnlSampleListbox.Name = "pnlSampleListbox";
            this.pnlSampleListbox.Size = new System.Drawing.Size(633, 83);
            this.pnlSampleListbox.TabIndex = 0;
            // 
            // pbNotOwner
            // 
            this.pbNotOwner.BackColor = System.Drawing.Color.Transparent;
            this.pbNotOwner.Location = new System.Drawing.Point(375, 15);
            this.pbNotOwner.MinimumSize = new System.Drawing.Size(32, 32);
            this.pbNotOwner.Name = "pbNotOwner";
            this.pbNotOwner.Size = new System.Drawing.Size(32, 32);
            this.pbNotOwner.TabIndex = 38;
            this.pbNotOwner.TabStop = false;
            this.pbNotOwner.DoubleClick += new System.EventHandler(this.pictureBox_DoubleClick);
            // 
            // pbSmile
            // 
            this.pbSmile.BackColor = System.Drawing.Color.Transparent;
            this.pbSmile.Location = new System.Drawing.Point(328, 15);
            this.pbSmile.MinimumSize = new System.Drawing.Size(32, 32);
            this.pbSmile.Name = "pbSmile";
            this.pbSmile.Size = new System.Drawing.Size(32, 32);
            this.pbSmile.TabIndex = 37;
            this.pbSmile.TabStop = false;
            this.pbSmile.DoubleClick += new System.EventHandler(this.pictureBox_DoubleClick);
            // 
            // pbPrinter
            // 
            this.pbPrinter.BackColor = System.Drawing.Color.Transparent;
            this.pbPrinter.Location = new System.Drawing.Point(275, 15);
            this.pbPrinter.MinimumSize = new System.Drawing.Size(32, 32);
            this.pbPrinter.Name = "pbPrinter";
            this.pbPrinter.Size = new System.Drawing.Size(32, 32);
            this.pbPrinter.TabIndex = 36;
            this.pbPrinter.TabStop = false;
            this.pbPrinter.DoubleClick += new System.EventHandler(this.pictureBox_DoubleClick);
            // 
            // pbPreview
            // 
            this.pbPreview.BackColor = System.Drawing.Color.Transparent;
            this.pbPreview.Location = new System.Drawing.Point(220, 15);
            this.pbPreview.MinimumSize = new System.Drawing.Size(32, 32);
            this.pbPreview.Name = "pbPreview";
            this.pbPreview.Size = new System.Drawing.Size(32, 32);
            this.pbPreview.TabIndex = 35;
            this.pbPreview.TabStop = false;
            this.pbPreview.DoubleClick += new System.EventHandler(this.pictureBox_DoubleClick);
            // 
            // btnResetListboxIcons
            // 
            this.btnResetListboxIcons.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnResetListboxIcons.Appearance.Options.UseTextOptions = true;
            this.btnResetListboxIcons.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnResetListboxIcons.Location = new System.Drawing.Point(504, 3);
            this.btnResetListboxIcons.Name = "btnResetListboxIcons";
            this.btnResetListboxIcons.Size = new System.Drawing.Size(126, 44);
            this.btnResetListboxIcons.TabIndex = 0;
            this.btnResetListboxIcons.Text = "Reset to default";
            this.btnResetListboxIcons.Click += new System.EventHandler(this.btnResetListboxIcons_Click);
            // 
            // lblListboxIcons
            // 
            this.lblListboxIcons.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblListboxIcons.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblListboxIcons.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Italic);
            this.lblListboxIcons.Appearance.Options.UseBackColor = true;
            this.lblListboxIcons.Appearance.Options.UseFont = true;
            this.lblListboxIcons.Appearance.Options.UseTextOptions = true;
            this.lblListboxIcons.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblListboxIcons.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Bottom;
            this.lblListboxIcons.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblListboxIcons.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblListboxIcons.Location = new System.Drawing.Point(362, 58);
            this.lblListboxIcons.Name = "lblListboxIcons";
            this.lblListboxIcons.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.lblListboxIcons.Size = new System.Drawing.Size(268, 21);
            this.lblListboxIcons.TabIndex = 1;
            this.lblListboxIcons.Text = "Double click on an icon to load a file.";
            this.lblListboxIcons.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // pbPageDown
            // 
            this.pbPageDown.BackColor = System.Drawing.Color.Transparent;
            this.pbPageDown.Location = new System.Drawing.Point(165, 15);
            this.pbPageDown.MinimumSize = new System.Drawing.Size(32, 32);
            this.pbPageDown.Name = "pbPageDown";
            this.pbPageDown.Size = new System.Drawing.Size(32, 32);
            this.pbPageDown.TabIndex = 3;
            this.pbPageDown.TabStop = false;
            this.pbPageDown.DoubleClick += new System.EventHandler(this.pictureBox_DoubleClick);
            // 
            // pbDown
            // 
            this.pbDown.BackColor = System.Drawing.Color.Transparent;
            this.pbDown.Location = new System.Drawing.Point(115, 15);
            this.pbDown.MinimumSize = new System.Drawing.Size(32, 32);
            this.pbDown.Name = "pbDown";
            this.pbDown.Size = new System.Drawing.Size(32, 32);
            this.pbDown.TabIndex = 2;
            this.pbDown.TabStop = false;
            this.pbDown.DoubleClick += new System.EventHandler(this.pictureBox_DoubleClick);
            // 
            // pbUp
            // 
            this.pbUp.BackColor = System.Drawing.Color.Transparent;
            this.pbUp.Location = new System.Drawing.Point(65, 15);
            this.pbUp.MinimumSize = new System.Drawing.Size(32, 32);
            this.pbUp.Name = "pbUp";
            this.pbUp.Size = new System.Drawing.Size(32, 32);
            this.pbUp.TabIndex = 1;
            this.pbUp.TabStop = false;
            this.pbUp.DoubleClick += new System.EventHandler(this.pictureBox_DoubleClick);
            // 
            // pbPageUp
            // 
            this.pbPageUp.BackColor = System.Drawing.Color.Transparent;
            this.pbPageUp.Location = new System.Drawing.Point(16, 15);
            this.pbPageUp.MinimumSize = new System.Drawing.Size(32, 32);
            this.pbPageUp.Name = "pbPageUp";
            this.pbPageUp.Size = new System.Drawing.Size(32, 32);
            this.pbPageUp.TabIndex = 0;
            this.pbPageUp.TabStop = false;
            this.pbPageUp.DoubleClick += new System.EventHandler(this.pictureBox_DoubleClick);
            // 
            // imlMessageBoxIcons
            // 
            this.imlMessageBoxIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlMessageBoxIcons.ImageStream")));
            Properties.Resources.FillBlankImages(this.imlMessageBoxIcons, 5);
            this.imlMessageBoxIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.imlMessageBoxIcons.Images.SetKeyName(0, "Error.png");
            this.imlMessageBoxIcons.Images.SetKeyName(1, "Warning.png");
            this.imlMessageBoxIcons.Images.SetKeyName(2, "Question.png");
            this.imlMessageBoxIcons.Images.SetKeyName(3, "Information.png");
            this.imlMessageBoxIcons.Images.SetKeyName(4, "CloseProgram.png");
            // 
            // dlgLoadImage
            // 
            this.dlgLoadImage.Filter = "Image files|*.bmp;*.tif;*.jpg;*.gif;*.png";
            this.dlgLoadImage.Title = "Choose an image file";
            // 
            // imlListboxIcons
            // 
            this.imlListboxIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlListboxIcons.ImageStream")));
            Properties.Resources.FillBlankImages(this.imlListboxIcons, 8);
            this.imlListboxIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.imlListboxIcons.Images.SetKeyName(0, "PageUP.png");
            this.imlListboxIcons.Images.SetKeyName(1, "LineUP.png");
            this.imlListboxIcons.Images.SetKeyName(2, "PageDN.png");
            this.imlListboxIcons.Images.SetKeyName(3, "LineDN.png");
            this.imlListboxIcons.Images.SetKeyName(4, "Preview.png");
            this.imlListboxIcons.Images.SetKeyName(5, "Printer.png");
            this.imlListboxIcons.Images.SetKeyName(6, "Smile.png");
            this.imlListboxIcons.Images.SetKeyName(7, "NotOwner.png");
            // 
            // imlKeyboardIcons
            // 
            this.imlKeyboardIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlKeyboardIcons.ImageStream")));
            Properties.Resources.FillBlankImages(this.imlKeyboardIcons, 5);
            this.imlKeyboardIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.imlKeyboardIcons.Images.SetKeyName(0, "Backspace.png");
            this.imlKeyboardIcons.Images.SetKeyName(1, "Enter.png");
            this.imlKeyboardIcons.Images.SetKeyName(2, "Esc.png");
            this.imlKeyboardIcons.Images.SetKeyName(3, "Close.png");
            this.imlKeyboardIcons.Images.SetKeyName(4, "ShiftUp.png");
            // 
            // imlSplitFormIcons
            // 
            this.imlSplitFormIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlSplitFormIcons.ImageStream")));
            Properties.Resources.FillBlankImages(this.imlSplitFormIcons, 5);
            this.imlSplitFormIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.imlSplitFormIcons.Images.SetKeyName(0, "Left.png");
            this.imlSplitFormIcons.Images.SetKeyName(1, "Right.png");
            this.imlSplitFormIcons.Images.SetKeyName(2, "RightAll.png");
            this.imlSplitFormIcons.Images.SetKeyName(3, "RightAmount.png");
            this.imlSplitFormIcons.Images.SetKeyName(4, "RightPartially.png");
            // 
            // imlOnlineOfflineIcons
            // 
            this.imlOnlineOfflineIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlOnlineOfflineIcons.ImageStream")));
            Properties.Resources.FillBlankImages(this.imlOnlineOfflineIcons, 6);
            this.imlOnlineOfflineIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.imlOnlineOfflineIcons.Images.SetKeyName(0, "ListboxStatus-OK.png");
            this.imlOnlineOfflineIcons.Images.SetKeyName(1, "ListboxStatus-Offline.png");
            this.imlOnlineOfflineIcons.Images.SetKeyName(2, "ListboxStatus-DBOffline.png");
            this.imlOnlineOfflineIcons.Images.SetKeyName(3, "ListboxStatus-P2POffline.png");
            this.imlOnlineOfflineIcons.Images.SetKeyName(4, "ListboxStatus-Loading1.png");
            this.imlOnlineOfflineIcons.Images.SetKeyName(5, "ListboxStatus-Loading2.png");
            // 
            // SkinsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.ClientSize = new System.Drawing.Size(897, 610);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MenuText = "Skins";
            this.Name = "SkinsForm";
            this.RibbonPageGroupName = "Shops";
            this.RibbonPageName = "Shops";
            this.Text = "Skins definition";
            this.Load += new System.EventHandler(this.SkinsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
            this.pnlControls.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dbTextEdit1.Properties)).EndInit();
            this.pnlSample.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkBorderlessDialogs.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpSkinSample)).EndInit();
            this.grpSkinSample.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabMainDefinitions.ResumeLayout(false);
            this.tabIcons.ResumeLayout(false);
            this.scrIconsScroller.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpOnlineOfflineIcons)).EndInit();
            this.grpOnlineOfflineIcons.ResumeLayout(false);
            this.pnlSampleOnlineOfflineIcons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbRefresh2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRefresh1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbP2POffline)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbDBOffline)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbOffline)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbOnline)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpSplitFormIcons)).EndInit();
            this.grpSplitFormIcons.ResumeLayout(false);
            this.pnlSampleMultiSplitForm.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbDivide)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbFractionate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRightAll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpKeyboardIcons)).EndInit();
            this.grpKeyboardIcons.ResumeLayout(false);
            this.pnlSampleKeyboard.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbShiftUp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbEsc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbEnter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbBackspace)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpMessageBoxIcons)).EndInit();
            this.grpMessageBoxIcons.ResumeLayout(false);
            this.pnlSampleMessageBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbCloseProgram)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbQuestion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbWarning)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbError)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpListboxIcons)).EndInit();
            this.grpListboxIcons.ResumeLayout(false);
            this.pnlSampleListbox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbNotOwner)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSmile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPrinter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPreview)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPageDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbUp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPageUp)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
