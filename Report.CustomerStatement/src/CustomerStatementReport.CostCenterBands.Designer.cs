namespace Report.CustomerStatement
{
    using DevExpress.XtraReports.UI;
    using System;
    using System.ComponentModel;
    using System.Drawing;

    public partial class CustomerStatementReport : DevExpress.XtraReports.UI.XtraReport

    {
        private void  InitializeComponentPart4()
        {
            DevExpress.XtraReports.UI.XRSummary xrSummary1 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary2 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary3 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary4 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary5 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary6 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary7 = new DevExpress.XtraReports.UI.XRSummary();
            this.DetailEven.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.DetailEven.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.Title.BackColor = System.Drawing.Color.Transparent;
            this.Title.BorderColor = System.Drawing.SystemColors.ControlText;
            this.Title.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.Title.BorderWidth = 1F;
            this.Title.Font = new System.Drawing.Font("Calibri", 36F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Title.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.Title.Name = "Title";
            this.DetailOdd.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(236)))), ((int)(((byte)(236)))));
            this.DetailOdd.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(166)))), ((int)(((byte)(166)))));
            this.DetailOdd.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.DetailOdd.BorderWidth = 1F;
            this.DetailOdd.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DetailOdd.ForeColor = System.Drawing.Color.Black;
            this.DetailOdd.Name = "DetailOdd";
            this.DetailOdd.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.DetailOdd.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.PageFooter.BackColor = System.Drawing.Color.Transparent;
            this.PageFooter.BorderColor = System.Drawing.SystemColors.ControlText;
            this.PageFooter.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.PageFooter.BorderWidth = 1F;
            this.PageFooter.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PageFooter.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(36)))), ((int)(((byte)(92)))));
            this.PageFooter.Name = "PageFooter";
            this.ParameterValues.BackColor = System.Drawing.Color.Transparent;
            this.ParameterValues.BorderColor = System.Drawing.SystemColors.ControlText;
            this.ParameterValues.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.ParameterValues.BorderWidth = 1F;
            this.ParameterValues.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ParameterValues.ForeColor = System.Drawing.Color.Black;
            this.ParameterValues.Name = "ParameterValues";
            this.ParameterValues.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.ParameterBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(236)))), ((int)(((byte)(226)))));
            this.ParameterBox.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(166)))), ((int)(((byte)(166)))));
            this.ParameterBox.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.ParameterBox.BorderWidth = 2F;
            this.ParameterBox.Name = "ParameterBox";
            this.ParameterLabels.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.ParameterLabels.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ParameterLabels.ForeColor = System.Drawing.Color.Black;
            this.ParameterLabels.Name = "ParameterLabels";
            this.ParameterLabels.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 254F);
            this.ParameterLabels.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.SeparatorLine.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.SeparatorLine.BorderWidth = 2F;
            this.SeparatorLine.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(36)))), ((int)(((byte)(64)))), ((int)(((byte)(98)))));
            this.SeparatorLine.Name = "SeparatorLine";
            this.DetailFooter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(217)))), ((int)(((byte)(196)))));
            this.DetailFooter.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(166)))), ((int)(((byte)(166)))));
            this.DetailFooter.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.DetailFooter.BorderWidth = 1F;
            this.DetailFooter.Font = new System.Drawing.Font("Calibri", 9.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))));
            this.DetailFooter.ForeColor = System.Drawing.Color.Black;
            this.DetailFooter.Name = "DetailFooter";
            this.DetailFooter.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.DetailFooter.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.Header1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(36)))), ((int)(((byte)(64)))), ((int)(((byte)(98)))));
            this.Header1.Font = new System.Drawing.Font("Calibri", 17.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Header1.ForeColor = System.Drawing.Color.White;
            this.Header1.Name = "Header1";
            this.Header1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.Footer1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(36)))), ((int)(((byte)(64)))), ((int)(((byte)(98)))));
            this.Footer1.Font = new System.Drawing.Font("Calibri", 17.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Footer1.ForeColor = System.Drawing.Color.White;
            this.Footer1.Name = "Footer1";
            this.Footer1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.Header2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(96)))), ((int)(((byte)(146)))));
            this.Header2.Font = new System.Drawing.Font("Calibri", 15F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Header2.ForeColor = System.Drawing.Color.White;
            this.Header2.Name = "Header2";
            this.Header2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.Header3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(141)))), ((int)(((byte)(213)))));
            this.Header3.Font = new System.Drawing.Font("Calibri", 12.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Header3.ForeColor = System.Drawing.Color.White;
            this.Header3.Name = "Header3";
            this.Header3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.Header4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(184)))), ((int)(((byte)(229)))));
            this.Header4.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Header4.ForeColor = System.Drawing.Color.Black;
            this.Header4.Name = "Header4";
            this.Header4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.Footer4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(184)))), ((int)(((byte)(229)))));
            this.Footer4.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Footer4.Name = "Footer4";
            this.Footer4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.Footer3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(141)))), ((int)(((byte)(213)))));
            this.Footer3.Font = new System.Drawing.Font("Calibri", 12.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Footer3.ForeColor = System.Drawing.Color.White;
            this.Footer3.Name = "Footer3";
            this.Footer3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.Footer2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(96)))), ((int)(((byte)(146)))));
            this.Footer2.Font = new System.Drawing.Font("Calibri", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Footer2.ForeColor = System.Drawing.Color.White;
            this.Footer2.Name = "Footer2";
            this.Footer2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.rptSignaures.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
        this.dtlSignatures});
            this.rptSignaures.DataMember = "customer_statement.customer_statement_CustomerSignatures";
            this.rptSignaures.DataSource = this.customerStatementDataset1;
            this.rptSignaures.Dpi = 254F;
            this.rptSignaures.Level = 0;
            this.rptSignaures.Name = "rptSignaures";
            this.rptSignaures.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.rptSignaures_BeforePrint);
            this.dtlSignatures.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { this.xrlSignature, this.xrpbSignature });
            this.dtlSignatures.Dpi = 254F;
            this.dtlSignatures.HeightF = 150F;
            this.dtlSignatures.Name = "dtlSignatures";
            this.xrlSignature.AnchorVertical = DevExpress.XtraReports.UI.VerticalAnchorStyles.Top | DevExpress.XtraReports.UI.VerticalAnchorStyles.Bottom;
            this.xrlSignature.BorderColor = System.Drawing.Color.Navy;
            this.xrlSignature.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrlSignature.CanGrow = false;
            this.xrlSignature.Dpi = 254F;
            this.xrlSignature.Font = new System.Drawing.Font("Calibri", 12.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrlSignature.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrlSignature.Name = "xrlSignature";
            this.xrlSignature.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlSignature.SizeF = new System.Drawing.SizeF(676.9998F, 150F);
            this.xrlSignature.StyleName = "DetailHeader";
            this.xrlSignature.StylePriority.UseBorders = false;
            this.xrlSignature.Text = "Signature";
            this.xrlSignature.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlSignature.WordWrap = false;
            this.xrpbSignature.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrpbSignature.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("ImageSource", null, "customer_statement.customer_statement_CustomerSignatures.SignatureImage")});
            this.xrpbSignature.Dpi = 254F;
            this.xrpbSignature.LocationFloat = new DevExpress.Utils.PointFloat(676.9999F, 0F);
            this.xrpbSignature.Name = "xrpbSignature";
            this.xrpbSignature.SizeF = new System.Drawing.SizeF(2098F, 150F);
            this.xrpbSignature.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            this.xrpbSignature.StyleName = "DetailEven";
            this.xrpbSignature.StylePriority.UseBorders = false;
            this.xrtCostCenterGroupHeader.Dpi = 254F;
            this.xrtCostCenterGroupHeader.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrtCostCenterGroupHeader.Name = "xrtCostCenterGroupHeader";
            this.xrtCostCenterGroupHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 96F);
            this.xrtCostCenterGroupHeader.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrtrCostCenterGroupHeaderRow});
            this.xrtCostCenterGroupHeader.SizeF = new System.Drawing.SizeF(2775F, 75F);
            this.xrtCostCenterGroupHeader.StyleName = "Header1";
            this.xrtCostCenterGroupHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrtrCostCenterGroupHeaderRow.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrtcHdrCostCenterLabel,
            this.xrtcHdrCostCenterCode,
            this.xrtcHdrCostCenterDescription});
            this.xrtrCostCenterGroupHeaderRow.Dpi = 254F;
            this.xrtrCostCenterGroupHeaderRow.Name = "xrtrCostCenterGroupHeaderRow";
            this.xrtrCostCenterGroupHeaderRow.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 96F);
            this.xrtrCostCenterGroupHeaderRow.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrtrCostCenterGroupHeaderRow.Weight = 1;
            this.xrtcHdrCostCenterLabel.Dpi = 254F;
            this.xrtcHdrCostCenterLabel.Name = "xrtcHdrCostCenterLabel";
            this.xrtcHdrCostCenterLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcHdrCostCenterLabel.Text = "Cost Center";
            this.xrtcHdrCostCenterLabel.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrtcHdrCostCenterLabel.Weight = 0.18222867022137934D;
            this.xrtcHdrCostCenterCode.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.cost_center_code")});
            this.xrtcHdrCostCenterCode.Dpi = 254F;
            this.xrtcHdrCostCenterCode.Multiline = true;
            this.xrtcHdrCostCenterCode.Name = "xrtcHdrCostCenterCode";
            this.xrtcHdrCostCenterCode.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcHdrCostCenterCode.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrtcHdrCostCenterCode.Weight = 0.11786044897209105D;
            this.xrtcHdrCostCenterDescription.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.cost_center_desc")});
            this.xrtcHdrCostCenterDescription.Dpi = 254F;
            this.xrtcHdrCostCenterDescription.Multiline = true;
            this.xrtcHdrCostCenterDescription.Name = "xrtcHdrCostCenterDescription";
            this.xrtcHdrCostCenterDescription.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcHdrCostCenterDescription.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrtcHdrCostCenterDescription.Weight = 0.6999108808065296D;
            this.costCenterGroupHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { this.xrtCostCenterGroupHeader });
            this.costCenterGroupHeader.Dpi = 254F;
            this.costCenterGroupHeader.GroupFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("cost_center_code", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new DevExpress.XtraReports.UI.GroupField("cost_center_desc", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            this.costCenterGroupHeader.HeightF = 80.29161F;
            this.costCenterGroupHeader.Level = 3;
            this.costCenterGroupHeader.Name = "costCenterGroupHeader";
            this.costCenterGroupHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.costCenterGroupHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.costCenterGroupHeader.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.costCenterHeader_BeforePrint);
            this.costCenterGroupFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { this.xrtCostCenterSummary });
            this.costCenterGroupFooter.Dpi = 254F;
            this.costCenterGroupFooter.HeightF = 145.5208F;
            this.costCenterGroupFooter.KeepTogether = true;
            this.costCenterGroupFooter.Level = 3;
            this.costCenterGroupFooter.Name = "costCenterGroupFooter";
            this.xrtCostCenterSummary.AnchorVertical = DevExpress.XtraReports.UI.VerticalAnchorStyles.Top;
            this.xrtCostCenterSummary.Dpi = 254F;
            this.xrtCostCenterSummary.Font = new System.Drawing.Font("Calibri", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrtCostCenterSummary.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrtCostCenterSummary.Name = "xrtCostCenterSummary";
            this.xrtCostCenterSummary.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 96F);
            this.xrtCostCenterSummary.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrtrCostCenterSummaryRow1,
            this.xrtrCostCenterSummaryRow2});
            this.xrtCostCenterSummary.SizeF = new System.Drawing.SizeF(2775F, 130F);
            this.xrtCostCenterSummary.StyleName = "Footer1";
            this.xrtCostCenterSummary.StylePriority.UseFont = false;
            this.xrtCostCenterSummary.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;

            this.xrtrCostCenterSummaryRow1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrtcTotalCostCenterLabel,
            this.xrtcTotalCostCenterDesc,
            this.xrtcCostCenterLoadHeader,
            this.xrtcCostCenterAmountHeader,
            this.xrtcCostCenterBonusHeader,
            this.xrtcCostCenterCollectedHeader});
            this.xrtrCostCenterSummaryRow1.Dpi = 254F;
            this.xrtrCostCenterSummaryRow1.Name = "xrtrCostCenterSummaryRow1";
            this.xrtrCostCenterSummaryRow1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 96F);
            this.xrtrCostCenterSummaryRow1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrtrCostCenterSummaryRow1.Weight = 1;
            this.xrtcTotalCostCenterLabel.Dpi = 254F;
            this.xrtcTotalCostCenterLabel.Name = "xrtcTotalCostCenterLabel";
            this.xrtcTotalCostCenterLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcTotalCostCenterLabel.Text = "Total cost center";
            this.xrtcTotalCostCenterLabel.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrtcTotalCostCenterLabel.Weight = 0.15003138571643976D;
            this.xrtcTotalCostCenterDesc.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.cost_center_desc", "{0:}")});
            this.xrtcTotalCostCenterDesc.Dpi = 254F;
            this.xrtcTotalCostCenterDesc.Multiline = true;
            this.xrtcTotalCostCenterDesc.Name = "xrtcTotalCostCenterDesc";
            this.xrtcTotalCostCenterDesc.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcTotalCostCenterDesc.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrtcTotalCostCenterDesc.Weight = 0.15037286917833206D;
            this.xrtcCostCenterLoadHeader.Dpi = 254F;
            this.xrtcCostCenterLoadHeader.Multiline = true;
            this.xrtcCostCenterLoadHeader.Name = "xrtcCostCenterLoadHeader";
            this.xrtcCostCenterLoadHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrSummary1.FormatString = "Load: {0:N}";
            this.xrtcCostCenterLoadHeader.Summary = xrSummary1;
            this.xrtcCostCenterLoadHeader.Text = "Load";
            this.xrtcCostCenterLoadHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrtcCostCenterLoadHeader.Weight = 0.16397420402730822D;
            this.xrtcCostCenterAmountHeader.Dpi = 254F;
            this.xrtcCostCenterAmountHeader.Multiline = true;
            this.xrtcCostCenterAmountHeader.Name = "xrtcCostCenterAmountHeader";
            this.xrtcCostCenterAmountHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrSummary2.FormatString = "Amount: {0:N}";
            this.xrtcCostCenterAmountHeader.Summary = xrSummary2;
            this.xrtcCostCenterAmountHeader.Text = "  Amount";
            this.xrtcCostCenterAmountHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrtcCostCenterAmountHeader.Weight = 0.14632868668188517D;
            this.xrtcCostCenterBonusHeader.Dpi = 254F;
            this.xrtcCostCenterBonusHeader.Name = "xrtcCostCenterBonusHeader";
            this.xrtcCostCenterBonusHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcCostCenterBonusHeader.StylePriority.UsePadding = false;
            this.xrtcCostCenterBonusHeader.StylePriority.UseTextAlignment = false;
            this.xrtcCostCenterBonusHeader.Text = "Bonus";
            this.xrtcCostCenterBonusHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrtcCostCenterBonusHeader.Weight = 0.10772348128804418D;
            this.xrtcCostCenterCollectedHeader.Dpi = 254F;
            this.xrtcCostCenterCollectedHeader.Multiline = true;
            this.xrtcCostCenterCollectedHeader.Name = "xrtcCostCenterCollectedHeader";
            this.xrtcCostCenterCollectedHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrSummary3.FormatString = "Collected: {0:N}";
            this.xrtcCostCenterCollectedHeader.Summary = xrSummary3;
            this.xrtcCostCenterCollectedHeader.Text = "Collected";
            this.xrtcCostCenterCollectedHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrtcCostCenterCollectedHeader.Weight = 0.10488353933904136D;
            this.xrtrCostCenterSummaryRow2.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrtcCostCenterCodeLabel,
            this.xrtcTotalCostCenterCode,
            this.xrtcCostCenterTotalLoad,
            this.xrtcCostCenterTotalAmount,
            this.xrtcCostCenterTotalBonus,
            this.xrtcCostCenterTotalCollected});
            this.xrtrCostCenterSummaryRow2.Dpi = 254F;
            this.xrtrCostCenterSummaryRow2.Name = "xrtrCostCenterSummaryRow2";
            this.xrtrCostCenterSummaryRow2.Weight = 1;
            this.xrtcCostCenterCodeLabel.Dpi = 254F;
            this.xrtcCostCenterCodeLabel.Name = "xrtcCostCenterCodeLabel";
            this.xrtcCostCenterCodeLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcCostCenterCodeLabel.StylePriority.UsePadding = false;
            this.xrtcCostCenterCodeLabel.Text = "Code";
            this.xrtcCostCenterCodeLabel.Weight = 0.15003138571643976D;
            this.xrtcTotalCostCenterCode.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.cost_center_code")});
            this.xrtcTotalCostCenterCode.Dpi = 254F;
            this.xrtcTotalCostCenterCode.Name = "xrtcTotalCostCenterCode";
            this.xrtcTotalCostCenterCode.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcTotalCostCenterCode.StylePriority.UsePadding = false;
            this.xrtcTotalCostCenterCode.Weight = 0.15037286917833206D;
            this.xrtcCostCenterTotalLoad.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.total_load")});
            this.xrtcCostCenterTotalLoad.Dpi = 254F;
            this.xrtcCostCenterTotalLoad.Name = "xrtcCostCenterTotalLoad";
            this.xrtcCostCenterTotalLoad.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcCostCenterTotalLoad.StylePriority.UsePadding = false;
            this.xrtcCostCenterTotalLoad.StylePriority.UseTextAlignment = false;
            xrSummary4.FormatString = "{0:N}";
            xrSummary4.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            this.xrtcCostCenterTotalLoad.Summary = xrSummary4;
            this.xrtcCostCenterTotalLoad.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrtcCostCenterTotalLoad.Weight = 0.16397420402730822D;
            this.xrtcCostCenterTotalAmount.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.total_amount")});
            this.xrtcCostCenterTotalAmount.Dpi = 254F;
            this.xrtcCostCenterTotalAmount.Name = "xrtcCostCenterTotalAmount";
            this.xrtcCostCenterTotalAmount.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcCostCenterTotalAmount.StylePriority.UseBorders = false;
            this.xrtcCostCenterTotalAmount.StylePriority.UsePadding = false;
            this.xrtcCostCenterTotalAmount.StylePriority.UseTextAlignment = false;
            xrSummary5.FormatString = "{0:N}";
            xrSummary5.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            this.xrtcCostCenterTotalAmount.Summary = xrSummary5;
            this.xrtcCostCenterTotalAmount.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrtcCostCenterTotalAmount.Weight = 0.14632868668188517D;
            this.xrtcCostCenterTotalBonus.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.bonus_amount")});
            this.xrtcCostCenterTotalBonus.Dpi = 254F;
            this.xrtcCostCenterTotalBonus.Name = "xrtcCostCenterTotalBonus";
            this.xrtcCostCenterTotalBonus.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcCostCenterTotalBonus.StylePriority.UsePadding = false;
            this.xrtcCostCenterTotalBonus.StylePriority.UseTextAlignment = false;
            xrSummary6.FormatString = "{0:N}";
            xrSummary6.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            this.xrtcCostCenterTotalBonus.Summary = xrSummary6;
            this.xrtcCostCenterTotalBonus.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrtcCostCenterTotalBonus.Weight = 0.10772348128804418D;
            this.xrtcCostCenterTotalCollected.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.trans_amount")});
            this.xrtcCostCenterTotalCollected.Dpi = 254F;
            this.xrtcCostCenterTotalCollected.Name = "xrtcCostCenterTotalCollected";
            this.xrtcCostCenterTotalCollected.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcCostCenterTotalCollected.StylePriority.UsePadding = false;
            this.xrtcCostCenterTotalCollected.StylePriority.UseTextAlignment = false;
            xrSummary7.FormatString = "{0:N}";
            xrSummary7.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            this.xrtcCostCenterTotalCollected.Summary = xrSummary7;
            this.xrtcCostCenterTotalCollected.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrtcCostCenterTotalCollected.Weight = 0.10488353933904136D;
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.companyGroupHeader,
            this.customerHeader,
            this.standardGroupHeader,
            this.pageFooterBand,
            this.reportHeader,
            this.customerFooter,
            this.companyGroupFooter,
            this.mainFooter,
            this.PageHeader,
            this.topMarginBand1,
            this.bottomMarginBand1,
            this.cardTypeHeader,
            this.rptSignaures,
            this.costCenterGroupHeader,
            this.costCenterGroupFooter
        });
            this.DataMember = "customer_statement";
            this.DataSource = this.customerStatementDataset1;
            this.Dpi = 254F;
            this.DrawGrid = false;
            this.FormattingRuleSheet.AddRange(new DevExpress.XtraReports.UI.FormattingRule[] {
            this.formattingRule1});
            this.Landscape = true;
            this.Version = "18.2";
            this.Margins = new System.Drawing.Printing.Margins(101, 77, 99, 99);
            this.PageHeight = 2100;
            this.PageWidth = 2970;
            this.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            this.SnapGridSize = 25F;
            this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            this.DetailHeader,
            this.DetailEven,
            this.Title,
            this.DetailOdd,
            this.PageFooter,
            this.ParameterValues,
            this.ParameterBox,
            this.ParameterLabels,
            this.SeparatorLine,
            this.DetailFooter,
            this.Header1,
            this.Footer1,
            this.Header2,
            this.Header3,
            this.Header4,
            this.Footer4,
            this.Footer3,
            this.Footer2});
            ((System.ComponentModel.ISupportInitialize)(this.xrtDtlSpecial)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrtDtlStandard)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.customerStatementDataset1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrtCompanyGroupHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrtCardType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrtHdrSpecial)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrtStandardHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrtCustomerSummary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrtCompanySummary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrtGrandTotals)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrtCostCenterGroupHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrtCostCenterSummary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
