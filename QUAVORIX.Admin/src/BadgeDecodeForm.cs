/*
 * Lets an administrator search and edit badge decode definitions. dbController lists BADGE_DECODES
 * rows by id, code and description, ordered by code and searchable on Code and Description. The
 * first tab holds the code, description, visibility criterion, the barcode-as-card flag and a
 * free-text decoding description. The second tab holds the track to read and its length, three
 * identificator position and string pairs, three segment start and length pairs, and a child grid
 * of pricelevel conversions. Apart from disposal, the only code is the designer setup in
 * InitializeComponent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin
{

  /// <summary>
  /// Admin form for one BADGE_DECODES row. Every editor is bound through dbController by
  /// DbFieldName, so renaming a field breaks the binding to its column, not the build.
  /// </summary>
  public class BadgeDecodeForm: FormBase
  {
    /// <summary>
    /// Has two pages, and tabMainDefinitions is the page selected when the form opens.
    /// </summary>
    protected DevExpress.XtraTab.XtraTabControl tabControl;
    protected DevExpress.XtraTab.XtraTabPage tabMainDefinitions;
    protected QUAVORIX.Admin.Components.DbCheckEdit chkBarcodeCard;
    /// <summary>
    /// Searched with Equal mode, so a code search must match exactly, while edDescription uses
    /// Like.
    /// </summary>
    protected QUAVORIX.Admin.Components.DbTextEdit edCode;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblCode;
    protected QUAVORIX.Admin.Components.DbTextEdit edDescription;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblDescription;
    protected DevExpress.XtraTab.XtraTabPage tabDecode;
    protected DevExpress.XtraEditors.GroupControl pnlTrackID;
    protected DevExpress.XtraEditors.GroupControl pnlTrackSegments;
    protected QUAVORIX.Admin.Components.DbTextEdit edTrackLength;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblTrackLength;
    /// <summary>
    /// Item values 0 to 3 are what goes into USE_TRACK; 0 stands for any track, so the order and
    /// numbers must stay as they are.
    /// </summary>
    protected QUAVORIX.Admin.Components.DbComboBox cbUseTrack;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblUseTrack;
    /// <summary>
    /// Each identificator group pairs a Position editor bound to IDn_START with a String editor
    /// bound to IDn_STRING. Group 1 keeps the default anchor, group 2 anchors Top and group 3
    /// anchors Top and Right, so the three spread out when pnlTrackID widens.
    /// </summary>
    protected DevExpress.XtraEditors.GroupControl gbID1;
    /// <summary>
    /// Each segment group pairs SEGMENTn_START with SEGMENTn_LENGTH and uses the same left, centre
    /// and right anchoring as the identificator groups.
    /// </summary>
    protected DevExpress.XtraEditors.GroupControl gbSegment3;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblSeg3Len;
    protected QUAVORIX.Admin.Components.DbTextEdit edSeg3Len;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblSeg3Start;
    protected QUAVORIX.Admin.Components.DbTextEdit edSeg3Start;
    protected DevExpress.XtraEditors.GroupControl gbSegment1;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblSeg1Len;
    protected QUAVORIX.Admin.Components.DbTextEdit edSeg1Len;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblSeg1Start;
    protected QUAVORIX.Admin.Components.DbTextEdit edSeg1Start;
    protected DevExpress.XtraEditors.GroupControl gbSegment2;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblSeg2Len;
    protected QUAVORIX.Admin.Components.DbTextEdit edSeg2Len;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblSeg2Start;
    protected QUAVORIX.Admin.Components.DbTextEdit edSeg2Start;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblID1String;
    protected QUAVORIX.Admin.Components.DbTextEdit edID1String;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblID1Start;
    protected QUAVORIX.Admin.Components.DbTextEdit edID1Start;
    protected DevExpress.XtraEditors.GroupControl gbID3;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblID3String;
    protected QUAVORIX.Admin.Components.DbTextEdit edID3String;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblID3Start;
    protected QUAVORIX.Admin.Components.DbTextEdit edID3Start;
    protected DevExpress.XtraEditors.GroupControl gbID2;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblID2String;
    protected QUAVORIX.Admin.Components.DbTextEdit edID2String;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblID2Start;
    protected QUAVORIX.Admin.Components.DbTextEdit edID2Start;
    protected DevExpress.XtraEditors.GroupControl gbFuncDesc;
    /// <summary>
    /// Docked to fill gbFuncDesc, which is anchored on all four sides, so the memo grows with the
    /// tab page.
    /// </summary>
    protected QUAVORIX.Admin.Components.DbMemoEdit edDecodingDescription;
    protected DevExpress.XtraEditors.GroupControl gbPricelevelConversion;
    /// <summary>
    /// Conversion rows are children of the decode through BADGE_DECODE_ID and are listed by
    /// card_pricelevel_code. The pricelevel lookup offers only rows with global_pricelevel = 1.
    /// </summary>
    protected QUAVORIX.Admin.Components.DbGrid grdPricelevelConversions;
    /// <summary>
    /// Filtering, grouping and column, footer and group-panel menus are turned off. The built-in
    /// navigator buttons, Append and Remove among them, are hidden, leaving only the custom export
    /// button. The new-item row is shown at the bottom of the grid.
    /// </summary>
    protected DevExpress.XtraGrid.Views.Grid.GridView vwPricelevelConversions;
    /// <summary>
    /// The lookup keeps criteria whose category has apply_articles = 1, and criteria with no
    /// category, because COALESCE turns the missing join into 1.
    /// </summary>
    protected QUAVORIX.Admin.Components.DbSearchComboBox cbVisibilityCriteria;
    protected QUAVORIX.Admin.Components.QUAVORIXLabelControl lblVisibilityCriteria;
    private System.ComponentModel.IContainer components;

    public BadgeDecodeForm()
    {
      // FormBase's constructor has already run here, and InitializeComponent relies on the
      // pnlControls and dbController it inherits.
      this.InitializeComponent();
    }

    /// <summary>
    /// Only managed components are disposed, and only when called from Dispose rather than a
    /// finalizer.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
      {
        this.components.Dispose();
      }
      // Runs on both the disposing and the finalizer path, so FormBase and the Form still release
      // their own resources.
      base.Dispose(disposing);
    }

    /// <summary>
    /// Every BeginInit and SuspendLayout here is matched by an EndInit or ResumeLayout at the end.
    /// Editing the fields in a DevExpress editor while its Properties are still in BeginInit keeps
    /// it from reacting to each change; a member added to one list needs the other too.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BadgeDecodeForm));
      this.tabMainDefinitions = new DevExpress.XtraTab.XtraTabPage();
      this.cbVisibilityCriteria = new QUAVORIX.Admin.Components.DbSearchComboBox();
      this.lblVisibilityCriteria = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.gbFuncDesc = new DevExpress.XtraEditors.GroupControl();
      this.edDecodingDescription = new QUAVORIX.Admin.Components.DbMemoEdit();
      this.chkBarcodeCard = new QUAVORIX.Admin.Components.DbCheckEdit();
      this.edCode = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblCode = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edDescription = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblDescription = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.tabControl = new DevExpress.XtraTab.XtraTabControl();
      this.tabDecode = new DevExpress.XtraTab.XtraTabPage();
      this.gbPricelevelConversion = new DevExpress.XtraEditors.GroupControl();
      this.grdPricelevelConversions = new QUAVORIX.Admin.Components.DbGrid();
      this.vwPricelevelConversions = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.pnlTrackID = new DevExpress.XtraEditors.GroupControl();
      this.gbID3 = new DevExpress.XtraEditors.GroupControl();
      this.lblID3String = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edID3String = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblID3Start = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edID3Start = new QUAVORIX.Admin.Components.DbTextEdit();
      this.gbID2 = new DevExpress.XtraEditors.GroupControl();
      this.lblID2String = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edID2String = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblID2Start = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edID2Start = new QUAVORIX.Admin.Components.DbTextEdit();
      this.gbID1 = new DevExpress.XtraEditors.GroupControl();
      this.lblID1String = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edID1String = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblID1Start = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edID1Start = new QUAVORIX.Admin.Components.DbTextEdit();
      this.edTrackLength = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblTrackLength = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.cbUseTrack = new QUAVORIX.Admin.Components.DbComboBox();
      this.lblUseTrack = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.pnlTrackSegments = new DevExpress.XtraEditors.GroupControl();
      this.gbSegment3 = new DevExpress.XtraEditors.GroupControl();
      this.lblSeg3Len = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edSeg3Len = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblSeg3Start = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edSeg3Start = new QUAVORIX.Admin.Components.DbTextEdit();
      this.gbSegment1 = new DevExpress.XtraEditors.GroupControl();
      this.lblSeg1Len = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edSeg1Len = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblSeg1Start = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edSeg1Start = new QUAVORIX.Admin.Components.DbTextEdit();
      this.gbSegment2 = new DevExpress.XtraEditors.GroupControl();
      this.lblSeg2Len = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edSeg2Len = new QUAVORIX.Admin.Components.DbTextEdit();
      this.lblSeg2Start = new QUAVORIX.Admin.Components.QUAVORIXLabelControl();
      this.edSeg2Start = new QUAVORIX.Admin.Components.DbTextEdit();
      ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).BeginInit();
      this.pnlControls.SuspendLayout();
      this.tabMainDefinitions.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gbFuncDesc)).BeginInit();
      this.gbFuncDesc.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.edDecodingDescription.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkBarcodeCard.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
      this.tabControl.SuspendLayout();
      this.tabDecode.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gbPricelevelConversion)).BeginInit();
      this.gbPricelevelConversion.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.grdPricelevelConversions)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.vwPricelevelConversions)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pnlTrackID)).BeginInit();
      this.pnlTrackID.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gbID3)).BeginInit();
      this.gbID3.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.edID3String.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edID3Start.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gbID2)).BeginInit();
      this.gbID2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.edID2String.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edID2Start.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gbID1)).BeginInit();
      this.gbID1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.edID1String.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edID1Start.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edTrackLength.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbUseTrack.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pnlTrackSegments)).BeginInit();
      this.pnlTrackSegments.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gbSegment3)).BeginInit();
      this.gbSegment3.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.edSeg3Len.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edSeg3Start.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gbSegment1)).BeginInit();
      this.gbSegment1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.edSeg1Len.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edSeg1Start.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gbSegment2)).BeginInit();
      this.gbSegment2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.edSeg2Len.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.edSeg2Start.Properties)).BeginInit();
      this.SuspendLayout();
      // 
      // pnlControls
      // 
      this.pnlControls.Controls.Add(this.tabControl);
      this.pnlControls.Margin = new System.Windows.Forms.Padding(2);
      this.pnlControls.TabIndex = 1;
      // 
      // dbController
      // 
      this.dbController.DbTableName = "BADGE_DECODES";
      this.dbController.SearchColumnNames = new string[] {
        "Code",
        "Description"};
      this.dbController.SearchStatement = new string[] {
        "SELECT id,code,description, !!ReadOnlyVisibility FROM badge_decodes WHERE 1=1 !!VisibilityChildFilter ORDER BY code"};
      // 
      // tabMainDefinitions
      // 
      this.tabMainDefinitions.Controls.Add(this.cbVisibilityCriteria);
      this.tabMainDefinitions.Controls.Add(this.lblVisibilityCriteria);
      this.tabMainDefinitions.Controls.Add(this.gbFuncDesc);
      this.tabMainDefinitions.Controls.Add(this.chkBarcodeCard);
      this.tabMainDefinitions.Controls.Add(this.edCode);
      this.tabMainDefinitions.Controls.Add(this.edDescription);
      this.tabMainDefinitions.Controls.Add(this.lblCode);
      this.tabMainDefinitions.Controls.Add(this.lblDescription);
      this.tabMainDefinitions.Name = "tabMainDefinitions";
      this.tabMainDefinitions.Size = new System.Drawing.Size(775, 579);
      this.tabMainDefinitions.Text = "Main definitions";
      // 
      // cbVisibilityCriteria
      // 
      this.cbVisibilityCriteria.AlphanumericSort = true;
      this.cbVisibilityCriteria.ComboFillSql = new string[] {
        "SELECT ",
        "visibility_criteria.id,",
        "  visibility_criteria.code,",
        "  visibility_criteria.description,",
        "  !!ReadOnlyVisibilityTable",
        "FROM visibility_criteria",
        "LEFT OUTER JOIN visibility_categories vc ON ",
        "  visibility_criteria.visibility_category_id = vc.id",
        "WHERE",
        "  COALESCE (vc.apply_articles, 1) = 1",
        "!!VisibilityTableFilter"};
      this.cbVisibilityCriteria.DbController = this.dbController;
      this.cbVisibilityCriteria.DbFieldName = "VISIBILITY_CRITERIA_ID";
      this.cbVisibilityCriteria.EditValue = "";
      this.cbVisibilityCriteria.EditWidth = 80;
      this.cbVisibilityCriteria.LabelControl = this.lblVisibilityCriteria;
      this.cbVisibilityCriteria.Location = new System.Drawing.Point(125, 87);
      this.cbVisibilityCriteria.Name = "cbVisibilityCriteria";
      this.cbVisibilityCriteria.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cbVisibilityCriteria.SearchColumnNames = new string[] {
        "Code",
        "Description"};
      this.cbVisibilityCriteria.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
      this.cbVisibilityCriteria.Size = new System.Drawing.Size(264, 20);
      this.cbVisibilityCriteria.TabIndex = 5;
      this.cbVisibilityCriteria.ToOpenFormName = null;
      // 
      // lblVisibilityCriteria
      // 
      this.lblVisibilityCriteria.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.lblVisibilityCriteria.Appearance.Options.UseBackColor = true;
      this.lblVisibilityCriteria.Appearance.Options.UseTextOptions = true;
      this.lblVisibilityCriteria.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblVisibilityCriteria.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblVisibilityCriteria.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      this.lblVisibilityCriteria.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblVisibilityCriteria.Location = new System.Drawing.Point(9, 83);
      this.lblVisibilityCriteria.Name = "lblVisibilityCriteria";
      this.lblVisibilityCriteria.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblVisibilityCriteria.Size = new System.Drawing.Size(110, 26);
      this.lblVisibilityCriteria.TabIndex = 4;
      this.lblVisibilityCriteria.Text = "Visibility criteria";
      this.lblVisibilityCriteria.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // gbFuncDesc
      // 
      this.gbFuncDesc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.gbFuncDesc.Controls.Add(this.edDecodingDescription);
      this.gbFuncDesc.Location = new System.Drawing.Point(10, 151);
      this.gbFuncDesc.Name = "gbFuncDesc";
      this.gbFuncDesc.Size = new System.Drawing.Size(755, 416);
      this.gbFuncDesc.TabIndex = 7;
      this.gbFuncDesc.Text = "Decoding description";
      // 
      // edDecodingDescription
      // 
      this.edDecodingDescription.DbController = this.dbController;
      this.edDecodingDescription.DbFieldName = "DECODING_DESCRIPTION";
      this.edDecodingDescription.Dock = System.Windows.Forms.DockStyle.Fill;
      this.edDecodingDescription.Location = new System.Drawing.Point(2, 23);
      this.edDecodingDescription.MaxLineLength = null;
      this.edDecodingDescription.Name = "edDecodingDescription";
      this.edDecodingDescription.Size = new System.Drawing.Size(751, 391);
      this.edDecodingDescription.TabIndex = 0;
      // 
      // chkBarcodeCard
      // 
      this.chkBarcodeCard.DbController = this.dbController;
      this.chkBarcodeCard.DbFieldName = "BARCODE_CARD";
      this.chkBarcodeCard.Location = new System.Drawing.Point(10, 118);
      this.chkBarcodeCard.Name = "chkBarcodeCard";
      this.chkBarcodeCard.Properties.Caption = "Barcode as card";
      this.chkBarcodeCard.Size = new System.Drawing.Size(179, 20);
      this.chkBarcodeCard.TabIndex = 6;
      // 
      // edCode
      // 
      this.edCode.DbController = this.dbController;
      this.edCode.DbFieldName = "CODE";
      this.edCode.LabelControl = this.lblCode;
      this.edCode.Location = new System.Drawing.Point(125, 21);
      this.edCode.Name = "edCode";
      this.edCode.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Equal;
      this.edCode.Size = new System.Drawing.Size(136, 20);
      this.edCode.TabIndex = 1;
      // 
      // lblCode
      // 
      this.lblCode.Appearance.Options.UseTextOptions = true;
      this.lblCode.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblCode.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblCode.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      this.lblCode.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblCode.Location = new System.Drawing.Point(9, 18);
      this.lblCode.Name = "lblCode";
      this.lblCode.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblCode.Size = new System.Drawing.Size(110, 26);
      this.lblCode.TabIndex = 0;
      this.lblCode.Text = "Code";
      this.lblCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // edDescription
      // 
      this.edDescription.DbController = this.dbController;
      this.edDescription.DbFieldName = "DESCRIPTION";
      this.edDescription.LabelControl = this.lblDescription;
      this.edDescription.Location = new System.Drawing.Point(125, 54);
      this.edDescription.Name = "edDescription";
      this.edDescription.SearchMode = QUAVORIX.Admin.Components.DbSearchMode.Like;
      this.edDescription.Size = new System.Drawing.Size(264, 20);
      this.edDescription.TabIndex = 3;
      // 
      // lblDescription
      // 
      this.lblDescription.Appearance.Options.UseTextOptions = true;
      this.lblDescription.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblDescription.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblDescription.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblDescription.Location = new System.Drawing.Point(9, 51);
      this.lblDescription.Name = "lblDescription";
      this.lblDescription.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblDescription.Size = new System.Drawing.Size(110, 26);
      this.lblDescription.TabIndex = 2;
      this.lblDescription.Text = "Description";
      this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tabControl
      // 
      this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tabControl.Location = new System.Drawing.Point(0, 0);
      this.tabControl.MultiLine = DevExpress.Utils.DefaultBoolean.True;
      this.tabControl.Name = "tabControl";
      this.tabControl.SelectedTabPage = this.tabMainDefinitions;
      this.tabControl.Size = new System.Drawing.Size(777, 604);
      this.tabControl.TabIndex = 0;
      this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
        this.tabMainDefinitions,
        this.tabDecode});
      // 
      // tabDecode
      // 
      this.tabDecode.Controls.Add(this.gbPricelevelConversion);
      this.tabDecode.Controls.Add(this.pnlTrackID);
      this.tabDecode.Controls.Add(this.pnlTrackSegments);
      this.tabDecode.Name = "tabDecode";
      this.tabDecode.Size = new System.Drawing.Size(775, 579);
      this.tabDecode.Text = "Decode configuration";
      // 
      // gbPricelevelConversion
      // 
      this.gbPricelevelConversion.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.gbPricelevelConversion.Controls.Add(this.grdPricelevelConversions);
      this.gbPricelevelConversion.Location = new System.Drawing.Point(5, 359);
      this.gbPricelevelConversion.Name = "gbPricelevelConversion";
      this.gbPricelevelConversion.Size = new System.Drawing.Size(767, 217);
      this.gbPricelevelConversion.TabIndex = 2;
      this.gbPricelevelConversion.Text = "Pricelevel conversions";
      // 
      // grdPricelevelConversions
      // 
      this.grdPricelevelConversions.CanMerge = false;
      this.grdPricelevelConversions.ChildGrids = new QUAVORIX.Admin.Components.DbGrid[0];
      this.grdPricelevelConversions.DbColumns.AddRange(new QUAVORIX.Admin.Components.GridColumnData[] {
        new QUAVORIX.Admin.Components.GridColumnData("CARD_PRICELEVEL_CODE", "Card pricelevel", ((string[])(null)), QUAVORIX.Admin.Components.DbSearchMode.None, ((QUAVORIX.Admin.Components.ComboItem[])(null)), "", ((string[])(null)), false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, ((string[])(null)), System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
        new QUAVORIX.Admin.Components.GridColumnData("PRICELEVEL_ID", "Pricelevel", new string[] {
              "SELECT pricelevels.id, pricelevels.code, pricelevels.description",
              "FROM pricelevels",
              "WHERE pricelevels.global_pricelevel = 1",
              "ORDER BY pricelevels.code"}, QUAVORIX.Admin.Components.DbSearchMode.None, ((QUAVORIX.Admin.Components.ComboItem[])(null)), "", ((string[])(null)), false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, ((string[])(null)), System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default),
        new QUAVORIX.Admin.Components.GridColumnData("COMPANY_ID", "Company", new string[] {
              "SELECT companies.id,CAST(companies.code AS VARCHAR(30))||\' \'||companies.description",
              "FROM companies",
              "ORDER BY companies.code"}, QUAVORIX.Admin.Components.DbSearchMode.None, ((QUAVORIX.Admin.Components.ComboItem[])(null)), "", ((string[])(null)), false, int.MaxValue, QUAVORIX.Admin.Components.ColumnModes.Normal, ((string[])(null)), System.Drawing.Color.Transparent, QUAVORIX.Admin.Components.GridColumnFieldTypes.String, false, QUAVORIX.Admin.Components.DbSortMode.Default)});
      this.grdPricelevelConversions.DbController = this.dbController;
      this.grdPricelevelConversions.DbTableName = "CARD_PLEVEL_CONVERSIONS";
      this.grdPricelevelConversions.Dock = System.Windows.Forms.DockStyle.Fill;
      this.grdPricelevelConversions.EmbeddedNavigator.Buttons.Append.Visible = false;
      this.grdPricelevelConversions.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
      this.grdPricelevelConversions.EmbeddedNavigator.Buttons.Edit.Visible = false;
      this.grdPricelevelConversions.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
      this.grdPricelevelConversions.EmbeddedNavigator.Buttons.Next.Visible = false;
      this.grdPricelevelConversions.EmbeddedNavigator.Buttons.Prev.Visible = false;
      this.grdPricelevelConversions.EmbeddedNavigator.Buttons.Remove.Visible = false;
      this.grdPricelevelConversions.EmbeddedNavigator.CustomButtons.AddRange(new DevExpress.XtraEditors.NavigatorCustomButton[] {
        new DevExpress.XtraEditors.NavigatorCustomButton(-1, 12, true, true, "Export grid data", "export")});
      this.grdPricelevelConversions.ForeignKeyField = "BADGE_DECODE_ID";
      this.grdPricelevelConversions.Location = new System.Drawing.Point(2, 23);
      this.grdPricelevelConversions.MainView = this.vwPricelevelConversions;
      this.grdPricelevelConversions.Name = "grdPricelevelConversions";
      this.grdPricelevelConversions.OrderBy = "card_pricelevel_code";
      this.grdPricelevelConversions.Size = new System.Drawing.Size(763, 192);
      this.grdPricelevelConversions.TabIndex = 0;
      this.grdPricelevelConversions.UseEmbeddedNavigator = true;
      this.grdPricelevelConversions.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
        this.vwPricelevelConversions});
      // 
      // vwPricelevelConversions
      // 
      this.vwPricelevelConversions.GridControl = this.grdPricelevelConversions;
      this.vwPricelevelConversions.Name = "vwPricelevelConversions";
      this.vwPricelevelConversions.OptionsCustomization.AllowFilter = false;
      this.vwPricelevelConversions.OptionsCustomization.AllowGroup = false;
      this.vwPricelevelConversions.OptionsMenu.EnableColumnMenu = false;
      this.vwPricelevelConversions.OptionsMenu.EnableFooterMenu = false;
      this.vwPricelevelConversions.OptionsMenu.EnableGroupPanelMenu = false;
      this.vwPricelevelConversions.OptionsView.EnableAppearanceEvenRow = true;
      this.vwPricelevelConversions.OptionsView.EnableAppearanceOddRow = true;
      this.vwPricelevelConversions.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
      this.vwPricelevelConversions.OptionsView.ShowGroupPanel = false;
      // 
      // pnlTrackID
      // 
      this.pnlTrackID.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
      this.pnlTrackID.Controls.Add(this.gbID3);
      this.pnlTrackID.Controls.Add(this.gbID2);
      this.pnlTrackID.Controls.Add(this.gbID1);
      this.pnlTrackID.Controls.Add(this.edTrackLength);
      this.pnlTrackID.Controls.Add(this.lblTrackLength);
      this.pnlTrackID.Controls.Add(this.cbUseTrack);
      this.pnlTrackID.Controls.Add(this.lblUseTrack);
      this.pnlTrackID.Location = new System.Drawing.Point(5, 12);
      this.pnlTrackID.Name = "pnlTrackID";
      this.pnlTrackID.Size = new System.Drawing.Size(767, 199);
      this.pnlTrackID.TabIndex = 0;
      this.pnlTrackID.Text = "Track identification";
      // 
      // gbID3
      // 
      this.gbID3.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
      this.gbID3.Controls.Add(this.lblID3String);
      this.gbID3.Controls.Add(this.edID3String);
      this.gbID3.Controls.Add(this.lblID3Start);
      this.gbID3.Controls.Add(this.edID3Start);
      this.gbID3.Location = new System.Drawing.Point(538, 90);
      this.gbID3.Name = "gbID3";
      this.gbID3.Size = new System.Drawing.Size(222, 100);
      this.gbID3.TabIndex = 6;
      this.gbID3.Text = "Identificator 3";
      // 
      // lblID3String
      // 
      this.lblID3String.Appearance.Options.UseTextOptions = true;
      this.lblID3String.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblID3String.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblID3String.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      this.lblID3String.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblID3String.Location = new System.Drawing.Point(8, 61);
      this.lblID3String.Name = "lblID3String";
      this.lblID3String.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblID3String.Size = new System.Drawing.Size(72, 26);
      this.lblID3String.TabIndex = 2;
      this.lblID3String.Text = "String";
      this.lblID3String.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // edID3String
      // 
      this.edID3String.DbController = this.dbController;
      this.edID3String.DbFieldName = "ID3_STRING";
      this.edID3String.LabelControl = this.lblID3String;
      this.edID3String.Location = new System.Drawing.Point(90, 64);
      this.edID3String.Name = "edID3String";
      this.edID3String.Size = new System.Drawing.Size(118, 20);
      this.edID3String.TabIndex = 3;
      // 
      // lblID3Start
      // 
      this.lblID3Start.Appearance.Options.UseTextOptions = true;
      this.lblID3Start.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblID3Start.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblID3Start.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      this.lblID3Start.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblID3Start.Location = new System.Drawing.Point(8, 27);
      this.lblID3Start.Name = "lblID3Start";
      this.lblID3Start.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblID3Start.Size = new System.Drawing.Size(72, 26);
      this.lblID3Start.TabIndex = 0;
      this.lblID3Start.Text = "Position";
      this.lblID3Start.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // edID3Start
      // 
      this.edID3Start.DbController = this.dbController;
      this.edID3Start.DbFieldName = "ID3_START";
      this.edID3Start.LabelControl = this.lblID3Start;
      this.edID3Start.Location = new System.Drawing.Point(90, 30);
      this.edID3Start.Name = "edID3Start";
      this.edID3Start.Size = new System.Drawing.Size(118, 20);
      this.edID3Start.TabIndex = 1;
      // 
      // gbID2
      // 
      this.gbID2.Anchor = System.Windows.Forms.AnchorStyles.Top;
      this.gbID2.Controls.Add(this.lblID2String);
      this.gbID2.Controls.Add(this.edID2String);
      this.gbID2.Controls.Add(this.lblID2Start);
      this.gbID2.Controls.Add(this.edID2Start);
      this.gbID2.Location = new System.Drawing.Point(272, 90);
      this.gbID2.Name = "gbID2";
      this.gbID2.Size = new System.Drawing.Size(222, 100);
      this.gbID2.TabIndex = 5;
      this.gbID2.Text = "Identificator 2";
      // 
      // lblID2String
      // 
      this.lblID2String.Appearance.Options.UseTextOptions = true;
      this.lblID2String.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblID2String.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblID2String.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      this.lblID2String.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblID2String.Location = new System.Drawing.Point(8, 61);
      this.lblID2String.Name = "lblID2String";
      this.lblID2String.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblID2String.Size = new System.Drawing.Size(72, 26);
      this.lblID2String.TabIndex = 2;
      this.lblID2String.Text = "String";
      this.lblID2String.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // edID2String
      // 
      this.edID2String.DbController = this.dbController;
      this.edID2String.DbFieldName = "ID2_STRING";
      this.edID2String.LabelControl = this.lblID2String;
      this.edID2String.Location = new System.Drawing.Point(90, 64);
      this.edID2String.Name = "edID2String";
      this.edID2String.Size = new System.Drawing.Size(118, 20);
      this.edID2String.TabIndex = 3;
      // 
      // lblID2Start
      // 
      this.lblID2Start.Appearance.Options.UseTextOptions = true;
      this.lblID2Start.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblID2Start.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblID2Start.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      this.lblID2Start.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblID2Start.Location = new System.Drawing.Point(8, 27);
      this.lblID2Start.Name = "lblID2Start";
      this.lblID2Start.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblID2Start.Size = new System.Drawing.Size(72, 26);
      this.lblID2Start.TabIndex = 0;
      this.lblID2Start.Text = "Position";
      this.lblID2Start.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // edID2Start
      // 
      this.edID2Start.DbController = this.dbController;
      this.edID2Start.DbFieldName = "ID2_START";
      this.edID2Start.LabelControl = this.lblID2Start;
      this.edID2Start.Location = new System.Drawing.Point(90, 30);
      this.edID2Start.Name = "edID2Start";
      this.edID2Start.Size = new System.Drawing.Size(118, 20);
      this.edID2Start.TabIndex = 1;
      // 
      // gbID1
      // 
      this.gbID1.Controls.Add(this.lblID1String);
      this.gbID1.Controls.Add(this.edID1String);
      this.gbID1.Controls.Add(this.lblID1Start);
      this.gbID1.Controls.Add(this.edID1Start);
      this.gbID1.Location = new System.Drawing.Point(8, 90);
      this.gbID1.Name = "gbID1";
      this.gbID1.Size = new System.Drawing.Size(222, 100);
      this.gbID1.TabIndex = 4;
      this.gbID1.Text = "Identificator 1";
      // 
      // lblID1String
      // 
      this.lblID1String.Appearance.Options.UseTextOptions = true;
      this.lblID1String.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblID1String.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblID1String.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      this.lblID1String.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblID1String.Location = new System.Drawing.Point(8, 61);
      this.lblID1String.Name = "lblID1String";
      this.lblID1String.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblID1String.Size = new System.Drawing.Size(72, 26);
      this.lblID1String.TabIndex = 2;
      this.lblID1String.Text = "String";
      this.lblID1String.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // edID1String
      // 
      this.edID1String.DbController = this.dbController;
      this.edID1String.DbFieldName = "ID1_STRING";
      this.edID1String.LabelControl = this.lblID1String;
      this.edID1String.Location = new System.Drawing.Point(90, 64);
      this.edID1String.Name = "edID1String";
      this.edID1String.Size = new System.Drawing.Size(118, 20);
      this.edID1String.TabIndex = 3;
      // 
      // lblID1Start
      // 
      this.lblID1Start.Appearance.Options.UseTextOptions = true;
      this.lblID1Start.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblID1Start.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblID1Start.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      this.lblID1Start.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblID1Start.Location = new System.Drawing.Point(8, 27);
      this.lblID1Start.Name = "lblID1Start";
      this.lblID1Start.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblID1Start.Size = new System.Drawing.Size(72, 26);
      this.lblID1Start.TabIndex = 0;
      this.lblID1Start.Text = "Position";
      this.lblID1Start.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // edID1Start
      // 
      this.edID1Start.DbController = this.dbController;
      this.edID1Start.DbFieldName = "ID1_START";
      this.edID1Start.LabelControl = this.lblID1Start;
      this.edID1Start.Location = new System.Drawing.Point(90, 30);
      this.edID1Start.Name = "edID1Start";
      this.edID1Start.Size = new System.Drawing.Size(118, 20);
      this.edID1Start.TabIndex = 1;
      // 
      // edTrackLength
      // 
      this.edTrackLength.DbController = this.dbController;
      this.edTrackLength.DbFieldName = "TRACK_LENGTH";
      this.edTrackLength.LabelControl = this.lblTrackLength;
      this.edTrackLength.Location = new System.Drawing.Point(125, 60);
      this.edTrackLength.Name = "edTrackLength";
      this.edTrackLength.Size = new System.Drawing.Size(91, 20);
      this.edTrackLength.TabIndex = 3;
      // 
      // lblTrackLength
      // 
      this.lblTrackLength.Appearance.Options.UseTextOptions = true;
      this.lblTrackLength.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblTrackLength.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblTrackLength.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      this.lblTrackLength.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblTrackLength.Location = new System.Drawing.Point(10, 57);
      this.lblTrackLength.Name = "lblTrackLength";
      this.lblTrackLength.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblTrackLength.Size = new System.Drawing.Size(110, 26);
      this.lblTrackLength.TabIndex = 2;
      this.lblTrackLength.Text = "Track length";
      this.lblTrackLength.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // cbUseTrack
      // 
      this.cbUseTrack.ComboFillSql = null;
      this.cbUseTrack.DbController = this.dbController;
      this.cbUseTrack.DbFieldName = "USE_TRACK";
      this.cbUseTrack.LabelControl = this.lblUseTrack;
      this.cbUseTrack.Location = new System.Drawing.Point(125, 30);
      this.cbUseTrack.Name = "cbUseTrack";
      this.cbUseTrack.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cbUseTrack.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
        new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Any track", 0, -1),
        new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Track 1", 1, -1),
        new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Track 2", 2, -1),
        new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Track 3", 3, -1)});
      this.cbUseTrack.Properties.PopupSizeable = true;
      this.cbUseTrack.Size = new System.Drawing.Size(91, 20);
      this.cbUseTrack.TabIndex = 1;
      // 
      // lblUseTrack
      // 
      this.lblUseTrack.Appearance.Options.UseTextOptions = true;
      this.lblUseTrack.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblUseTrack.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblUseTrack.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      this.lblUseTrack.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblUseTrack.Location = new System.Drawing.Point(10, 27);
      this.lblUseTrack.Name = "lblUseTrack";
      this.lblUseTrack.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblUseTrack.Size = new System.Drawing.Size(110, 26);
      this.lblUseTrack.TabIndex = 0;
      this.lblUseTrack.Text = "Use track";
      this.lblUseTrack.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // pnlTrackSegments
      // 
      this.pnlTrackSegments.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
      this.pnlTrackSegments.Controls.Add(this.gbSegment3);
      this.pnlTrackSegments.Controls.Add(this.gbSegment1);
      this.pnlTrackSegments.Controls.Add(this.gbSegment2);
      this.pnlTrackSegments.Location = new System.Drawing.Point(5, 217);
      this.pnlTrackSegments.Name = "pnlTrackSegments";
      this.pnlTrackSegments.Size = new System.Drawing.Size(767, 136);
      this.pnlTrackSegments.TabIndex = 1;
      this.pnlTrackSegments.Text = "Track segments";
      // 
      // gbSegment3
      // 
      this.gbSegment3.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
      this.gbSegment3.Controls.Add(this.lblSeg3Len);
      this.gbSegment3.Controls.Add(this.edSeg3Len);
      this.gbSegment3.Controls.Add(this.lblSeg3Start);
      this.gbSegment3.Controls.Add(this.edSeg3Start);
      this.gbSegment3.Location = new System.Drawing.Point(536, 30);
      this.gbSegment3.Name = "gbSegment3";
      this.gbSegment3.Size = new System.Drawing.Size(222, 100);
      this.gbSegment3.TabIndex = 2;
      this.gbSegment3.Text = "Segment 3";
      // 
      // lblSeg3Len
      // 
      this.lblSeg3Len.Appearance.Options.UseTextOptions = true;
      this.lblSeg3Len.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblSeg3Len.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblSeg3Len.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      this.lblSeg3Len.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblSeg3Len.Location = new System.Drawing.Point(8, 61);
      this.lblSeg3Len.Name = "lblSeg3Len";
      this.lblSeg3Len.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblSeg3Len.Size = new System.Drawing.Size(72, 26);
      this.lblSeg3Len.TabIndex = 2;
      this.lblSeg3Len.Text = "Length";
      this.lblSeg3Len.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // edSeg3Len
      // 
      this.edSeg3Len.DbController = this.dbController;
      this.edSeg3Len.DbFieldName = "SEGMENT3_LENGTH";
      this.edSeg3Len.LabelControl = this.lblSeg3Len;
      this.edSeg3Len.Location = new System.Drawing.Point(90, 64);
      this.edSeg3Len.Name = "edSeg3Len";
      this.edSeg3Len.Size = new System.Drawing.Size(118, 20);
      this.edSeg3Len.TabIndex = 3;
      // 
      // lblSeg3Start
      // 
      this.lblSeg3Start.Appearance.Options.UseTextOptions = true;
      this.lblSeg3Start.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblSeg3Start.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblSeg3Start.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      this.lblSeg3Start.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblSeg3Start.Location = new System.Drawing.Point(8, 27);
      this.lblSeg3Start.Name = "lblSeg3Start";
      this.lblSeg3Start.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblSeg3Start.Size = new System.Drawing.Size(72, 26);
      this.lblSeg3Start.TabIndex = 0;
      this.lblSeg3Start.Text = "Start";
      this.lblSeg3Start.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // edSeg3Start
      // 
      this.edSeg3Start.DbController = this.dbController;
      this.edSeg3Start.DbFieldName = "SEGMENT3_START";
      this.edSeg3Start.LabelControl = this.lblSeg3Start;
      this.edSeg3Start.Location = new System.Drawing.Point(90, 30);
      this.edSeg3Start.Name = "edSeg3Start";
      this.edSeg3Start.Size = new System.Drawing.Size(118, 20);
      this.edSeg3Start.TabIndex = 1;
      // 
      // gbSegment1
      // 
      this.gbSegment1.Controls.Add(this.lblSeg1Len);
      this.gbSegment1.Controls.Add(this.edSeg1Len);
      this.gbSegment1.Controls.Add(this.lblSeg1Start);
      this.gbSegment1.Controls.Add(this.edSeg1Start);
      this.gbSegment1.Location = new System.Drawing.Point(8, 30);
      this.gbSegment1.Name = "gbSegment1";
      this.gbSegment1.Size = new System.Drawing.Size(222, 100);
      this.gbSegment1.TabIndex = 0;
      this.gbSegment1.Text = "Segment 1";
      // 
      // lblSeg1Len
      // 
      this.lblSeg1Len.Appearance.Options.UseTextOptions = true;
      this.lblSeg1Len.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblSeg1Len.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblSeg1Len.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      this.lblSeg1Len.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblSeg1Len.Location = new System.Drawing.Point(8, 61);
      this.lblSeg1Len.Name = "lblSeg1Len";
      this.lblSeg1Len.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblSeg1Len.Size = new System.Drawing.Size(72, 26);
      this.lblSeg1Len.TabIndex = 2;
      this.lblSeg1Len.Text = "Length";
      this.lblSeg1Len.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // edSeg1Len
      // 
      this.edSeg1Len.DbController = this.dbController;
      this.edSeg1Len.DbFieldName = "SEGMENT1_LENGTH";
      this.edSeg1Len.LabelControl = this.lblSeg1Len;
      this.edSeg1Len.Location = new System.Drawing.Point(90, 64);
      this.edSeg1Len.Name = "edSeg1Len";
      this.edSeg1Len.Size = new System.Drawing.Size(118, 20);
      this.edSeg1Len.TabIndex = 3;
      // 
      // lblSeg1Start
      // 
      this.lblSeg1Start.Appearance.Options.UseTextOptions = true;
      this.lblSeg1Start.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblSeg1Start.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblSeg1Start.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      this.lblSeg1Start.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblSeg1Start.Location = new System.Drawing.Point(8, 27);
      this.lblSeg1Start.Name = "lblSeg1Start";
      this.lblSeg1Start.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblSeg1Start.Size = new System.Drawing.Size(72, 26);
      this.lblSeg1Start.TabIndex = 0;
      this.lblSeg1Start.Text = "Start";
      this.lblSeg1Start.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // edSeg1Start
      // 
      this.edSeg1Start.DbController = this.dbController;
      this.edSeg1Start.DbFieldName = "SEGMENT1_START";
      this.edSeg1Start.LabelControl = this.lblSeg1Start;
      this.edSeg1Start.Location = new System.Drawing.Point(90, 30);
      this.edSeg1Start.Name = "edSeg1Start";
      this.edSeg1Start.Size = new System.Drawing.Size(118, 20);
      this.edSeg1Start.TabIndex = 1;
      // 
      // gbSegment2
      // 
      this.gbSegment2.Anchor = System.Windows.Forms.AnchorStyles.Top;
      this.gbSegment2.Controls.Add(this.lblSeg2Len);
      this.gbSegment2.Controls.Add(this.edSeg2Len);
      this.gbSegment2.Controls.Add(this.lblSeg2Start);
      this.gbSegment2.Controls.Add(this.edSeg2Start);
      this.gbSegment2.Location = new System.Drawing.Point(271, 30);
      this.gbSegment2.Name = "gbSegment2";
      this.gbSegment2.Size = new System.Drawing.Size(222, 100);
      this.gbSegment2.TabIndex = 1;
      this.gbSegment2.Text = "Segment 2";
      // 
      // lblSeg2Len
      // 
      this.lblSeg2Len.Appearance.Options.UseTextOptions = true;
      this.lblSeg2Len.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblSeg2Len.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblSeg2Len.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      this.lblSeg2Len.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblSeg2Len.Location = new System.Drawing.Point(8, 61);
      this.lblSeg2Len.Name = "lblSeg2Len";
      this.lblSeg2Len.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblSeg2Len.Size = new System.Drawing.Size(72, 26);
      this.lblSeg2Len.TabIndex = 2;
      this.lblSeg2Len.Text = "Length";
      this.lblSeg2Len.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // edSeg2Len
      // 
      this.edSeg2Len.DbController = this.dbController;
      this.edSeg2Len.DbFieldName = "SEGMENT2_LENGTH";
      this.edSeg2Len.LabelControl = this.lblSeg2Len;
      this.edSeg2Len.Location = new System.Drawing.Point(90, 64);
      this.edSeg2Len.Name = "edSeg2Len";
      this.edSeg2Len.Size = new System.Drawing.Size(118, 20);
      this.edSeg2Len.TabIndex = 3;
      // 
      // lblSeg2Start
      // 
      this.lblSeg2Start.Appearance.Options.UseTextOptions = true;
      this.lblSeg2Start.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.lblSeg2Start.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.lblSeg2Start.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      this.lblSeg2Start.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.lblSeg2Start.Location = new System.Drawing.Point(8, 27);
      this.lblSeg2Start.Name = "lblSeg2Start";
      this.lblSeg2Start.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
      this.lblSeg2Start.Size = new System.Drawing.Size(72, 26);
      this.lblSeg2Start.TabIndex = 0;
      this.lblSeg2Start.Text = "Start";
      this.lblSeg2Start.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // edSeg2Start
      // 
      this.edSeg2Start.DbController = this.dbController;
      this.edSeg2Start.DbFieldName = "SEGMENT2_START";
      this.edSeg2Start.LabelControl = this.lblSeg2Start;
      this.edSeg2Start.Location = new System.Drawing.Point(90, 30);
      this.edSeg2Start.Name = "edSeg2Start";
      this.edSeg2Start.Size = new System.Drawing.Size(118, 20);
      this.edSeg2Start.TabIndex = 1;
      // 
      // BadgeDecodeForm
      // 
      this.AutoResize = false;
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.ClientSize = new System.Drawing.Size(974, 601);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MenuText = "Badge decode";
      this.MinimumSize = new System.Drawing.Size(899, 598);
      this.Name = "BadgeDecodeForm";
      this.RibbonBigButton = true;
      this.RibbonPageGroupName = "Devices";
      this.RibbonPageName = "System";
      this.Text = "Badge decode definition";
      ((System.ComponentModel.ISupportInitialize)(this.pnlControls)).EndInit();
      this.pnlControls.ResumeLayout(false);
      this.tabMainDefinitions.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.cbVisibilityCriteria.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gbFuncDesc)).EndInit();
      this.gbFuncDesc.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.edDecodingDescription.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.chkBarcodeCard.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edCode.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edDescription.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
      this.tabControl.ResumeLayout(false);
      this.tabDecode.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gbPricelevelConversion)).EndInit();
      this.gbPricelevelConversion.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.grdPricelevelConversions)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.vwPricelevelConversions)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pnlTrackID)).EndInit();
      this.pnlTrackID.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gbID3)).EndInit();
      this.gbID3.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.edID3String.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edID3Start.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gbID2)).EndInit();
      this.gbID2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.edID2String.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edID2Start.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gbID1)).EndInit();
      this.gbID1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.edID1String.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edID1Start.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edTrackLength.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbUseTrack.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pnlTrackSegments)).EndInit();
      this.pnlTrackSegments.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gbSegment3)).EndInit();
      this.gbSegment3.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.edSeg3Len.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edSeg3Start.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gbSegment1)).EndInit();
      this.gbSegment1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.edSeg1Len.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edSeg1Start.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gbSegment2)).EndInit();
      this.gbSegment2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.edSeg2Len.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.edSeg2Start.Properties)).EndInit();
      this.ResumeLayout(false);
    }
  }
}
