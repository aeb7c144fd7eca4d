namespace Report.CustomerStatement {
    partial class CustomerStatementReport {

        private void InitializeComponentPart2() {
            DevExpress.XtraReports.UI.XRSummary xrSummary1 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary2 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary3 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary4 = new DevExpress.XtraReports.UI.XRSummary();
            this.xrtcHdrCompanyLabel.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrtcHdrCompanyLabel.Weight = 0.18222856268049376D;
            this.xrtcHdrCompanyCode.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.company_code")});
            this.xrtcHdrCompanyCode.Dpi = 254F;
            this.xrtcHdrCompanyCode.Multiline = true;
            this.xrtcHdrCompanyCode.Name = "xrtcHdrCompanyCode";
            this.xrtcHdrCompanyCode.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcHdrCompanyCode.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrtcHdrCompanyCode.Weight = 0.11786090894573904D;
            this.xrtcHdrCompanyDescription.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.company_desc")});
            this.xrtcHdrCompanyDescription.Dpi = 254F;
            this.xrtcHdrCompanyDescription.Multiline = true;
            this.xrtcHdrCompanyDescription.Name = "xrtcHdrCompanyDescription";
            this.xrtcHdrCompanyDescription.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcHdrCompanyDescription.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrtcHdrCompanyDescription.Weight = 0.6999105283737672D;

            this.customerHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrlCustomerLabel,
            this.xrlNameLabel,
            this.xrlCodeLabel,
            this.xrlCardLabel,
            this.xrlCustomerDescription,
            this.xrlCustomerCode,
            this.xrlCardNum});
            this.customerHeader.Dpi = 254F;
            this.customerHeader.GroupFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("card_num", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new DevExpress.XtraReports.UI.GroupField("cust_code", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new DevExpress.XtraReports.UI.GroupField("cust_desc", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            this.customerHeader.GroupUnion = DevExpress.XtraReports.UI.GroupUnion.WithFirstDetail;
            this.customerHeader.HeightF = 165F;
            this.customerHeader.Level = 1;
            this.customerHeader.Name = "customerHeader";
            this.customerHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.customerHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.customerHeader.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.customerHeader_BeforePrint);
            // 
            // xrlCustomerLabel
            // 
            this.xrlCustomerLabel.CanGrow = false;
            this.xrlCustomerLabel.Dpi = 254F;
            this.xrlCustomerLabel.Font = new System.Drawing.Font("Calibri", 12.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrlCustomerLabel.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrlCustomerLabel.Name = "xrlCustomerLabel";
            this.xrlCustomerLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlCustomerLabel.SizeF = new System.Drawing.SizeF(2775F, 50F);
            this.xrlCustomerLabel.StyleName = "Header2";
            this.xrlCustomerLabel.StylePriority.UseFont = false;
            this.xrlCustomerLabel.Text = "Customer";
            this.xrlCustomerLabel.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            //
            // xrlNameLabel
            //
            this.xrlNameLabel.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlNameLabel.CanGrow = false;
            this.xrlNameLabel.Dpi = 254F;
            this.xrlNameLabel.Font = new System.Drawing.Font("Calibri", 12.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrlNameLabel.LocationFloat = new DevExpress.Utils.PointFloat(0F, 100F);
            this.xrlNameLabel.Name = "xrlNameLabel";
            this.xrlNameLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlNameLabel.SizeF = new System.Drawing.SizeF(319F, 50.00002F);
            this.xrlNameLabel.StyleName = "Header2";
            this.xrlNameLabel.StylePriority.UseBorders = false;
            this.xrlNameLabel.StylePriority.UseFont = false;
            this.xrlNameLabel.Text = "Name";
            this.xrlNameLabel.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlNameLabel.WordWrap = false;

            this.xrlCodeLabel.BorderColor = System.Drawing.Color.Navy;
            this.xrlCodeLabel.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrlCodeLabel.CanGrow = false;
            this.xrlCodeLabel.Dpi = 254F;
            this.xrlCodeLabel.Font = new System.Drawing.Font("Calibri", 12.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrlCodeLabel.LocationFloat = new DevExpress.Utils.PointFloat(1009.236F, 50.00002F);
            this.xrlCodeLabel.Name = "xrlCodeLabel";
            this.xrlCodeLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlCodeLabel.SizeF = new System.Drawing.SizeF(251.4096F, 50.00002F);
            this.xrlCodeLabel.StyleName = "Header2";
            this.xrlCodeLabel.StylePriority.UseBorderColor = false;
            this.xrlCodeLabel.StylePriority.UseBorders = false;
            this.xrlCodeLabel.StylePriority.UseFont = false;
            this.xrlCodeLabel.Text = "Code";
            this.xrlCodeLabel.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlCodeLabel.WordWrap = false;
            //
            // xrlCardLabel
            //
            this.xrlCardLabel.BorderColor = System.Drawing.Color.Navy;
            this.xrlCardLabel.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrlCardLabel.CanGrow = false;
            this.xrlCardLabel.Dpi = 254F;
            this.xrlCardLabel.Font = new System.Drawing.Font("Calibri", 12.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrlCardLabel.LocationFloat = new DevExpress.Utils.PointFloat(0F, 50.00002F);
            this.xrlCardLabel.Name = "xrlCardLabel";
            this.xrlCardLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlCardLabel.SizeF = new System.Drawing.SizeF(319F, 50F);
            this.xrlCardLabel.StyleName = "Header2";
            this.xrlCardLabel.StylePriority.UseBorderColor = false;
            this.xrlCardLabel.StylePriority.UseBorders = false;
            this.xrlCardLabel.StylePriority.UseFont = false;
            this.xrlCardLabel.Text = "Card";
            this.xrlCardLabel.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlCardLabel.WordWrap = false;
            //
            // xrlCustomerDescription
            //
            this.xrlCustomerDescription.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrlCustomerDescription.CanGrow = false;
            this.xrlCustomerDescription.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.cust_desc")});
            this.xrlCustomerDescription.Dpi = 254F;
            this.xrlCustomerDescription.Font = new System.Drawing.Font("Calibri", 12.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrlCustomerDescription.LocationFloat = new DevExpress.Utils.PointFloat(319.0001F, 100F);
            this.xrlCustomerDescription.Name = "xrlCustomerDescription";
            this.xrlCustomerDescription.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlCustomerDescription.SizeF = new System.Drawing.SizeF(2456F, 50F);
            this.xrlCustomerDescription.StyleName = "Header2";
            this.xrlCustomerDescription.StylePriority.UseBorders = false;
            this.xrlCustomerDescription.StylePriority.UseFont = false;
            this.xrlCustomerDescription.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlCustomerDescription.WordWrap = false;

            this.xrlCustomerCode.BorderColor = System.Drawing.Color.Navy;
            this.xrlCustomerCode.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrlCustomerCode.CanGrow = false;
            this.xrlCustomerCode.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.cust_code")});
            this.xrlCustomerCode.Dpi = 254F;
            this.xrlCustomerCode.Font = new System.Drawing.Font("Calibri", 12.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrlCustomerCode.LocationFloat = new DevExpress.Utils.PointFloat(1260.646F, 50.00002F);
            this.xrlCustomerCode.Name = "xrlCustomerCode";
            this.xrlCustomerCode.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlCustomerCode.SizeF = new System.Drawing.SizeF(1514.354F, 50.00002F);
            this.xrlCustomerCode.StyleName = "Header2";
            this.xrlCustomerCode.StylePriority.UseBorderColor = false;
            this.xrlCustomerCode.StylePriority.UseBorders = false;
            this.xrlCustomerCode.StylePriority.UseFont = false;
            this.xrlCustomerCode.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlCustomerCode.WordWrap = false;

            this.xrlCardNum.BorderColor = System.Drawing.Color.Navy;
            this.xrlCardNum.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrlCardNum.CanGrow = false;
            this.xrlCardNum.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.card_num")});
            this.xrlCardNum.Dpi = 254F;
            this.xrlCardNum.Font = new System.Drawing.Font("Calibri", 12.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrlCardNum.LocationFloat = new DevExpress.Utils.PointFloat(319F, 50.00002F);
            this.xrlCardNum.Name = "xrlCardNum";
            this.xrlCardNum.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlCardNum.SizeF = new System.Drawing.SizeF(690.236F, 50.00002F);
            this.xrlCardNum.StyleName = "Header2";
            this.xrlCardNum.StylePriority.UseBorderColor = false;
            this.xrlCardNum.StylePriority.UseBorders = false;
            this.xrlCardNum.StylePriority.UseFont = false;
            this.xrlCardNum.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlCardNum.WordWrap = false;
            // 
            // xrtCardType
            // 
            this.xrtCardType.Dpi = 254F;
            this.xrtCardType.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrtCardType.Name = "xrtCardType";
            this.xrtCardType.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrtrCardTypeRow1,
            this.xrtrCardTypeRow2});
            this.xrtCardType.SizeF = new System.Drawing.SizeF(2775F, 84F);
            this.xrtCardType.StyleName = "DetailHeader";
            // 
            // xrtrCardTypeRow1
            // 
            this.xrtrCardTypeRow1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrtcCardTypeHeader,
            this.xrtcCardType});
            this.xrtrCardTypeRow1.Dpi = 254F;
            this.xrtrCardTypeRow1.Name = "xrtrCardTypeRow1";
            this.xrtrCardTypeRow1.Weight = 0.66141732283464558D;
            // 
            // xrtcCardTypeHeader
            // 
            this.xrtcCardTypeHeader.Dpi = 254F;
            this.xrtcCardTypeHeader.Name = "xrtcCardTypeHeader";
            this.xrtcCardTypeHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcCardTypeHeader.StylePriority.UsePadding = false;
            this.xrtcCardTypeHeader.Text = "Card type";
            this.xrtcCardTypeHeader.Weight = 0.32595859844659409D;
            // 
            // xrtcCardType
            // 
            this.xrtcCardType.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.card_type")});
            this.xrtcCardType.Dpi = 254F;
            this.xrtcCardType.Name = "xrtcCardType";
            this.xrtcCardType.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcCardType.StylePriority.UsePadding = false;
            this.xrtcCardType.Weight = 2.6389126508916396D;
            // 
            // xrtrCardTypeRow2
            // 
            this.xrtrCardTypeRow2.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrtcStartDate,
            this.xrtcStartBalance,
            this.xrtcEndDate,
            this.xrtcEndBalance});
            this.xrtrCardTypeRow2.Dpi = 254F;
            this.xrtrCardTypeRow2.Name = "xrtrCardTypeRow2";
            this.xrtrCardTypeRow2.Weight = 0.66141732283466586D;
            // 
            // xrtcStartDate
            // 
            this.xrtcStartDate.CanGrow = false;
            this.xrtcStartDate.Dpi = 254F;
            this.xrtcStartDate.Name = "xrtcStartDate";
            this.xrtcStartDate.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcStartDate.StylePriority.UsePadding = false;
            this.xrtcStartDate.Weight = 0.73189177405526698D;
            // 
            // xrtcStartBalance
            // 
            this.xrtcStartBalance.CanGrow = false;
            this.xrtcStartBalance.Dpi = 254F;
            this.xrtcStartBalance.Name = "xrtcStartBalance";
            this.xrtcStartBalance.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcStartBalance.StylePriority.UsePadding = false;
            this.xrtcStartBalance.Weight = 0.75764334834302247D;
            // 
            // xrtcEndDate
            // 
            this.xrtcEndDate.CanGrow = false;
            this.xrtcEndDate.Dpi = 254F;
            this.xrtcEndDate.Name = "xrtcEndDate";
            this.xrtcEndDate.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcEndDate.StylePriority.UsePadding = false;
            this.xrtcEndDate.Weight = 0.55303952841652545D;
            // 
            // xrtcEndBalance
            // 
            this.xrtcEndBalance.CanGrow = false;
            this.xrtcEndBalance.Dpi = 254F;
            this.xrtcEndBalance.Name = "xrtcEndBalance";
            this.xrtcEndBalance.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcEndBalance.StylePriority.UsePadding = false;
            this.xrtcEndBalance.Weight = 0.95742534918518498D;

            this.standardGroupHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrtHdrSpecial,
            this.xrtStandardHeader});
            this.standardGroupHeader.Dpi = 254F;
            this.standardGroupHeader.Level = 2;
            this.standardGroupHeader.Name = "standardGroupHeader";
            this.standardGroupHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.standardGroupHeader.RepeatEveryPage = true;
            this.standardGroupHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrtHdrSpecial
            // 
            this.xrtHdrSpecial.Dpi = 254F;
            this.xrtHdrSpecial.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.xrtHdrSpecial.LocationFloat = new DevExpress.Utils.PointFloat(0F, 50.00002F);
            this.xrtHdrSpecial.Name = "xrtHdrSpecial";
            this.xrtHdrSpecial.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrtrSpecialHeaderRow});
            this.xrtHdrSpecial.SizeF = new System.Drawing.SizeF(2775F, 50F);
            this.xrtHdrSpecial.StyleName = "DetailHeader";
            this.xrtHdrSpecial.StylePriority.UseBorders = false;
            this.xrtHdrSpecial.StylePriority.UseTextAlignment = false;
            this.xrtHdrSpecial.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrtHdrSpecial.Visible = false;
            // 
            // xrtrSpecialHeaderRow
            // 
            this.xrtrSpecialHeaderRow.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrtcEmpty1,
            this.xrtcLoadPreCollected,
            this.xrtcLoadPostCollected,
            this.xrtcAmountPreCollected,
            this.xrtcAmountPostCollected,
            this.xrtcBonusPreCollected,
            this.xrtcBonusPostCollected,
            this.xrtcBalancePreCollected,
            this.xrtcBalancePostCollected,
            this.xrtcEmpty2});
            this.xrtrSpecialHeaderRow.Dpi = 254F;
            this.xrtrSpecialHeaderRow.Name = "xrtrSpecialHeaderRow";
            this.xrtrSpecialHeaderRow.Weight = 1D;
            // 
            // xrtcEmpty1
            // 
            this.xrtcEmpty1.CanGrow = false;
            this.xrtcEmpty1.Dpi = 254F;
            this.xrtcEmpty1.Name = "xrtcEmpty1";
            this.xrtcEmpty1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcEmpty1.StylePriority.UsePadding = false;
            this.xrtcEmpty1.Weight = 2.7055679219677446D;
            this.xrtcEmpty1.WordWrap = false;
            // 
            // xrtcLoadPreCollected
            // 
            this.xrtcLoadPreCollected.Dpi = 254F;
            this.xrtcLoadPreCollected.Name = "xrtcLoadPreCollected";
            this.xrtcLoadPreCollected.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcLoadPreCollected.StylePriority.UsePadding = false;
            this.xrtcLoadPreCollected.Text = "Pre";
            this.xrtcLoadPreCollected.Weight = 0.24857584812951355D;
            // 
            // xrtcLoadPostCollected
            // 
            this.xrtcLoadPostCollected.Dpi = 254F;
            this.xrtcLoadPostCollected.Name = "xrtcLoadPostCollected";
            this.xrtcLoadPostCollected.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcLoadPostCollected.StylePriority.UsePadding = false;
            this.xrtcLoadPostCollected.Text = "Post";
            this.xrtcLoadPostCollected.Weight = 0.25097854562463734D;
            // 
            // xrtcAmountPreCollected
            // 
            this.xrtcAmountPreCollected.Dpi = 254F;
            this.xrtcAmountPreCollected.Name = "xrtcAmountPreCollected";
            this.xrtcAmountPreCollected.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcAmountPreCollected.StylePriority.UsePadding = false;
            this.xrtcAmountPreCollected.Text = "Pre";
            this.xrtcAmountPreCollected.Weight = 0.25249041971544842D;
            // 
            // xrtcAmountPostCollected
            // 
            this.xrtcAmountPostCollected.Dpi = 254F;
            this.xrtcAmountPostCollected.Name = "xrtcAmountPostCollected";
            this.xrtcAmountPostCollected.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcAmountPostCollected.StylePriority.UsePadding = false;
            this.xrtcAmountPostCollected.Text = "Post";
            this.xrtcAmountPostCollected.Weight = 0.25248756945725889D;
            // 
            // xrtcBonusPreCollected
            // 
            this.xrtcBonusPreCollected.Dpi = 254F;
            this.xrtcBonusPreCollected.Name = "xrtcBonusPreCollected";
            this.xrtcBonusPreCollected.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcBonusPreCollected.StylePriority.UsePadding = false;
            this.xrtcBonusPreCollected.Text = "Pre";
            this.xrtcBonusPreCollected.Weight = 0.25249042482183092D;
            // 
            // xrtcBonusPostCollected
            // 
            this.xrtcBonusPostCollected.Dpi = 254F;
            this.xrtcBonusPostCollected.Name = "xrtcBonusPostCollected";
            this.xrtcBonusPostCollected.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcBonusPostCollected.StylePriority.UsePadding = false;
            this.xrtcBonusPostCollected.Text = "Post";
            this.xrtcBonusPostCollected.Weight = 0.25248631383976939D;
            // 
            // xrtcBalancePreCollected
            // 
            this.xrtcBalancePreCollected.Dpi = 254F;
            this.xrtcBalancePreCollected.Name = "xrtcBalancePreCollected";
            this.xrtcBalancePreCollected.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcBalancePreCollected.StylePriority.UsePadding = false;
            this.xrtcBalancePreCollected.Text = "Pre";
            this.xrtcBalancePreCollected.Weight = 0.26031957918187926D;
            // 
            // xrtcBalancePostCollected
            // 
            this.xrtcBalancePostCollected.Dpi = 254F;
            this.xrtcBalancePostCollected.Name = "xrtcBalancePostCollected";
            this.xrtcBalancePostCollected.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcBalancePostCollected.StylePriority.UsePadding = false;
            this.xrtcBalancePostCollected.Text = "Post";
            this.xrtcBalancePostCollected.Weight = 0.26415588225981762D;
            // 
            // xrtcEmpty2
            // 
            this.xrtcEmpty2.Dpi = 254F;
            this.xrtcEmpty2.Name = "xrtcEmpty2";
            this.xrtcEmpty2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcEmpty2.StylePriority.UsePadding = false;
            this.xrtcEmpty2.Weight = 0.69192798939879167D;
            // 
            // xrtStandardHeader
            // 
            this.xrtStandardHeader.Dpi = 254F;
            this.xrtStandardHeader.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.xrtStandardHeader.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrtStandardHeader.Name = "xrtStandardHeader";
            this.xrtStandardHeader.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrtrStandardHeaderRow});
            this.xrtStandardHeader.SizeF = new System.Drawing.SizeF(2775F, 50F);
            this.xrtStandardHeader.StyleName = "DetailHeader";
            this.xrtStandardHeader.StylePriority.UseBorders = false;
            // 
            // xrtrStandardHeaderRow
            // 
            this.xrtrStandardHeaderRow.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrtcTransDate,
            this.xrtcShop,
            this.xrtcTill,
            this.xrtcOperator,
            this.xrtcLoad,
            this.xrtcAmount,
            this.xrtcBonus,
            this.xrtcBalance,
            this.xrtcCollected,
            this.xrtcOffline});
            this.xrtrStandardHeaderRow.Dpi = 254F;
            this.xrtrStandardHeaderRow.Name = "xrtrStandardHeaderRow";
            this.xrtrStandardHeaderRow.Weight = 1D;
            // 
            // xrtcTransDate
            // 
            this.xrtcTransDate.CanGrow = false;
            this.xrtcTransDate.Dpi = 254F;
            this.xrtcTransDate.Name = "xrtcTransDate";
            this.xrtcTransDate.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcTransDate.StylePriority.UsePadding = false;
            this.xrtcTransDate.Text = "Trans.date";
            this.xrtcTransDate.Weight = 0.8307086013433501D;
            this.xrtcTransDate.WordWrap = false;
            // 
            // xrtcShop
            // 
            this.xrtcShop.CanGrow = false;
            this.xrtcShop.Dpi = 254F;
            this.xrtcShop.Name = "xrtcShop";
            this.xrtcShop.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcShop.StylePriority.UsePadding = false;
            this.xrtcShop.Text = "Shop";
            this.xrtcShop.Weight = 1.0126832924060953D;
            this.xrtcShop.WordWrap = false;
            // 
            // xrtcTill
            // 
            this.xrtcTill.CanGrow = false;
            this.xrtcTill.Dpi = 254F;
            this.xrtcTill.Name = "xrtcTill";
            this.xrtcTill.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcTill.StylePriority.UsePadding = false;
            this.xrtcTill.Text = "Till";
            this.xrtcTill.Weight = 0.90463912172176495D;
            this.xrtcTill.WordWrap = false;
            // 
            // xrtcOperator
            // 
            this.xrtcOperator.CanGrow = false;
            this.xrtcOperator.Dpi = 254F;
            this.xrtcOperator.Name = "xrtcOperator";
            this.xrtcOperator.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcOperator.StylePriority.UsePadding = false;
            this.xrtcOperator.Text = "Operator";
            this.xrtcOperator.Weight = 1.0036124083921174D;
            this.xrtcOperator.WordWrap = false;
            // 
            // xrtcLoad
            // 
            this.xrtcLoad.CanGrow = false;
            this.xrtcLoad.Dpi = 254F;
            this.xrtcLoad.Name = "xrtcLoad";
            this.xrtcLoad.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcLoad.StylePriority.UsePadding = false;
            this.xrtcLoad.StylePriority.UseTextAlignment = false;
            this.xrtcLoad.Text = "Load";
            this.xrtcLoad.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrtcLoad.Weight = 0.69270130333196805D;
            this.xrtcLoad.WordWrap = false;
            // 
            // xrtcAmount
            // 
            this.xrtcAmount.CanGrow = false;
            this.xrtcAmount.Dpi = 254F;
            this.xrtcAmount.Name = "xrtcAmount";
            this.xrtcAmount.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcAmount.StylePriority.UsePadding = false;
            this.xrtcAmount.StylePriority.UseTextAlignment = false;
            this.xrtcAmount.Text = "  Amount";
            this.xrtcAmount.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrtcAmount.Weight = 0.70022053735697516D;
            this.xrtcAmount.WordWrap = false;
            // 
            // xrtcBonus
            // 
            this.xrtcBonus.CanGrow = false;
            this.xrtcBonus.Dpi = 254F;
            this.xrtcBonus.Name = "xrtcBonus";
            this.xrtcBonus.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcBonus.StylePriority.UsePadding = false;
            this.xrtcBonus.StylePriority.UseTextAlignment = false;
            this.xrtcBonus.Text = "Bonus";
            this.xrtcBonus.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrtcBonus.Weight = 0.70022081668140161D;
            this.xrtcBonus.WordWrap = false;
            // 
            // xrtcBalance
            // 
            this.xrtcBalance.CanGrow = false;
            this.xrtcBalance.Dpi = 254F;
            this.xrtcBalance.Name = "xrtcBalance";
            this.xrtcBalance.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcBalance.StylePriority.UsePadding = false;
            this.xrtcBalance.StylePriority.UseTextAlignment = false;
            this.xrtcBalance.Text = "Balance";
            this.xrtcBalance.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrtcBalance.Weight = 0.7272585204465309D;
            this.xrtcBalance.WordWrap = false;
            // 
            // xrtcCollected
            // 
            this.xrtcCollected.Dpi = 254F;
            this.xrtcCollected.Name = "xrtcCollected";
            this.xrtcCollected.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcCollected.StylePriority.UsePadding = false;
            this.xrtcCollected.StylePriority.UseTextAlignment = false;
            this.xrtcCollected.Text = "Collected";
            this.xrtcCollected.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrtcCollected.Weight = 0.57638844786408588D;
            // 
            // xrtcOffline
            // 
            this.xrtcOffline.CanGrow = false;
            this.xrtcOffline.Dpi = 254F;
            this.xrtcOffline.Name = "xrtcOffline";
            this.xrtcOffline.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcOffline.StylePriority.UsePadding = false;
            this.xrtcOffline.Text = "Offl.";
            this.xrtcOffline.Weight = 0.38306301344783555D;
            this.xrtcOffline.WordWrap = false;

            this.pageFooterBand.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrFooterLine,
            this.xrPageInfo2,
            this.xrlVisibility,
            this.xrlPrintedBy,
            this.xrPageInfo1});
            this.pageFooterBand.Dpi = 254F;
            this.pageFooterBand.HeightF = 92.66664F;
            this.pageFooterBand.Name = "pageFooterBand";
            this.pageFooterBand.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.pageFooterBand.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrFooterLine
            // 
            this.xrFooterLine.Dpi = 254F;
            this.xrFooterLine.LineWidth = 2F;
            this.xrFooterLine.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrFooterLine.Name = "xrFooterLine";
            this.xrFooterLine.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xrFooterLine.SizeF = new System.Drawing.SizeF(2766F, 40F);
            this.xrFooterLine.StyleName = "SeparatorLine";
            // 
            // xrPageInfo2
            // 
            this.xrPageInfo2.Dpi = 254F;
            this.xrPageInfo2.LocationFloat = new DevExpress.Utils.PointFloat(2499F, 50.66664F);
            this.xrPageInfo2.Name = "xrPageInfo2";
            this.xrPageInfo2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrPageInfo2.SizeF = new System.Drawing.SizeF(266.9998F, 41.99998F);
            this.xrPageInfo2.StyleName = "PageFooter";
            this.xrPageInfo2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrPageInfo2.TextFormatString = "Page {0} of {1}";
            // 
            // xrlVisibility
            // 
            this.xrlVisibility.Dpi = 254F;
            this.xrlVisibility.LocationFloat = new DevExpress.Utils.PointFloat(1731F, 50.66664F);
            this.xrlVisibility.Name = "xrlVisibility";
            this.xrlVisibility.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlVisibility.SizeF = new System.Drawing.SizeF(762F, 42F);
            this.xrlVisibility.StyleName = "PageFooter";
            this.xrlVisibility.StylePriority.UseTextAlignment = false;
            this.xrlVisibility.Text = "Visibility";
            this.xrlVisibility.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrlPrintedBy
            // 
            this.xrlPrintedBy.Dpi = 254F;
            this.xrlPrintedBy.LocationFloat = new DevExpress.Utils.PointFloat(705.9997F, 50.66664F);
            this.xrlPrintedBy.Name = "xrlPrintedBy";
            this.xrlPrintedBy.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlPrintedBy.SizeF = new System.Drawing.SizeF(826F, 42F);
            this.xrlPrintedBy.StyleName = "PageFooter";
            this.xrlPrintedBy.Text = "Printed by";
            this.xrlPrintedBy.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrPageInfo1
            // 
            this.xrPageInfo1.Dpi = 254F;
            this.xrPageInfo1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 50.66664F);
            this.xrPageInfo1.Name = "xrPageInfo1";
            this.xrPageInfo1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrPageInfo1.PageInfo = DevExpress.XtraPrinting.PageInfo.DateTime;
            this.xrPageInfo1.SizeF = new System.Drawing.SizeF(677F, 42F);
            this.xrPageInfo1.StyleName = "PageFooter";
            this.xrPageInfo1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrPageInfo1.TextFormatString = "{0:dddd, dd MMMM yyyy HH:mm}";

            this.reportHeader.Dpi = 254F;
            this.reportHeader.HeightF = 0F;
            this.reportHeader.Name = "reportHeader";
            this.reportHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.reportHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;

            this.customerFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrtCustomerSummary});
            this.customerFooter.Dpi = 254F;
            this.customerFooter.HeightF = 150F;
            this.customerFooter.Level = 1;
            this.customerFooter.Name = "customerFooter";
            this.customerFooter.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.customerFooter.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrtCustomerSummary
            // 
            this.xrtCustomerSummary.AnchorVertical = DevExpress.XtraReports.UI.VerticalAnchorStyles.Top;
            this.xrtCustomerSummary.Dpi = 254F;
            this.xrtCustomerSummary.Font = new System.Drawing.Font("Calibri", 12.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrtCustomerSummary.LocationFloat = new DevExpress.Utils.PointFloat(0F, 10F);
            this.xrtCustomerSummary.Name = "xrtCustomerSummary";
            this.xrtCustomerSummary.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 96F);
            this.xrtCustomerSummary.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.xrtrCustomerSummaryRow1,
            this.xrtrCustomerSummaryRow2});
            this.xrtCustomerSummary.SizeF = new System.Drawing.SizeF(2775F, 110F);
            this.xrtCustomerSummary.StyleName = "Footer2";
            this.xrtCustomerSummary.StylePriority.UseFont = false;
            this.xrtCustomerSummary.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrtrCustomerSummaryRow1
            // 
            this.xrtrCustomerSummaryRow1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrtcTotalCustomerLabel,
            this.xrtcCustomerDescription,
            this.xrtcCustomerLoadHeader,
            this.xrtcCustomerAmountHeader,
            this.xrtcCustomerBonusHeader,
            this.xrtcCustomerCollectedHeader});
            this.xrtrCustomerSummaryRow1.Dpi = 254F;
            this.xrtrCustomerSummaryRow1.Name = "xrtrCustomerSummaryRow1";
            this.xrtrCustomerSummaryRow1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 96F);
            this.xrtrCustomerSummaryRow1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrtrCustomerSummaryRow1.Weight = 1D;
            // 
            // xrtcTotalCustomerLabel
            // 
            this.xrtcTotalCustomerLabel.Dpi = 254F;
            this.xrtcTotalCustomerLabel.Name = "xrtcTotalCustomerLabel";
            this.xrtcTotalCustomerLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcTotalCustomerLabel.Text = "Total customer";
            this.xrtcTotalCustomerLabel.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrtcTotalCustomerLabel.Weight = 0.10459265608186027D;
            // 
            // xrtcCustomerDescription
            // 
            this.xrtcCustomerDescription.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.cust_desc")});
            this.xrtcCustomerDescription.Dpi = 254F;
            this.xrtcCustomerDescription.Multiline = true;
            this.xrtcCustomerDescription.Name = "xrtcCustomerDescription";
            this.xrtcCustomerDescription.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcCustomerDescription.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrtcCustomerDescription.Weight = 0.19581161894618365D;
            // 
            // xrtcCustomerLoadHeader
            // 
            this.xrtcCustomerLoadHeader.Dpi = 254F;
            this.xrtcCustomerLoadHeader.Multiline = true;
            this.xrtcCustomerLoadHeader.Name = "xrtcCustomerLoadHeader";
            this.xrtcCustomerLoadHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrSummary1.FormatString = "Load: {0:N}";
            xrSummary1.Running = DevExpress.XtraReports.UI.SummaryRunning.None;
            this.xrtcCustomerLoadHeader.Summary = xrSummary1;
            this.xrtcCustomerLoadHeader.Text = "Load";
            this.xrtcCustomerLoadHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrtcCustomerLoadHeader.Weight = 0.16397416572660706D;
            // 
            // xrtcCustomerAmountHeader
            // 
            this.xrtcCustomerAmountHeader.Dpi = 254F;
            this.xrtcCustomerAmountHeader.Multiline = true;
            this.xrtcCustomerAmountHeader.Name = "xrtcCustomerAmountHeader";
            this.xrtcCustomerAmountHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrSummary2.FormatString = "Amount: {0:N}";
            this.xrtcCustomerAmountHeader.Summary = xrSummary2;
            this.xrtcCustomerAmountHeader.Text = "  Amount";
            this.xrtcCustomerAmountHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrtcCustomerAmountHeader.Weight = 0.14632868804011678D;
            // 
            // xrtcCustomerBonusHeader
            // 
            this.xrtcCustomerBonusHeader.Dpi = 254F;
            this.xrtcCustomerBonusHeader.Multiline = true;
            this.xrtcCustomerBonusHeader.Name = "xrtcCustomerBonusHeader";
            this.xrtcCustomerBonusHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            xrSummary3.FormatString = "Collected: {0:n2}";
            this.xrtcCustomerBonusHeader.Summary = xrSummary3;
            this.xrtcCustomerBonusHeader.Text = "Bonus";
            this.xrtcCustomerBonusHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrtcCustomerBonusHeader.Weight = 0.10772340322000615D;
            // 
            // xrtcCustomerCollectedHeader
            // 
            this.xrtcCustomerCollectedHeader.Dpi = 254F;
            this.xrtcCustomerCollectedHeader.Name = "xrtcCustomerCollectedHeader";
            this.xrtcCustomerCollectedHeader.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcCustomerCollectedHeader.StylePriority.UseTextAlignment = false;
            this.xrtcCustomerCollectedHeader.Text = "Collected";
            this.xrtcCustomerCollectedHeader.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrtcCustomerCollectedHeader.Weight = 0.10488363421627683D;
            // 
            // xrtrCustomerSummaryRow2
            // 
            this.xrtrCustomerSummaryRow2.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrtcCardLabel,
            this.xrtcCardNum,
            this.xrtcCustomerTotalLoad,
            this.xrtcCustomerTotalAmount,
            this.xrtcCustomerTotalBonus,
            this.xrtcCustomerTotalCollected});
            this.xrtrCustomerSummaryRow2.Dpi = 254F;
            this.xrtrCustomerSummaryRow2.Name = "xrtrCustomerSummaryRow2";
            this.xrtrCustomerSummaryRow2.Weight = 1D;
            // 
            // xrtcCardLabel
            // 
            this.xrtcCardLabel.Dpi = 254F;
            this.xrtcCardLabel.Name = "xrtcCardLabel";
            this.xrtcCardLabel.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcCardLabel.StylePriority.UsePadding = false;
            this.xrtcCardLabel.Text = "Card";
            this.xrtcCardLabel.Weight = 0.10459265608186027D;
            // 
            // xrtcCardNum
            // 
            this.xrtcCardNum.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.card_num")});
            this.xrtcCardNum.Dpi = 254F;
            this.xrtcCardNum.Name = "xrtcCardNum";
            this.xrtcCardNum.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcCardNum.StylePriority.UsePadding = false;
            this.xrtcCardNum.Weight = 0.19581161894618365D;
            // 
            // xrtcCustomerTotalLoad
            // 
            this.xrtcCustomerTotalLoad.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.total_load")});
            this.xrtcCustomerTotalLoad.Dpi = 254F;
            this.xrtcCustomerTotalLoad.Name = "xrtcCustomerTotalLoad";
            this.xrtcCustomerTotalLoad.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcCustomerTotalLoad.StylePriority.UsePadding = false;
            this.xrtcCustomerTotalLoad.StylePriority.UseTextAlignment = false;
            xrSummary4.FormatString = "{0:N}";
            xrSummary4.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            this.xrtcCustomerTotalLoad.Summary = xrSummary4;
            this.xrtcCustomerTotalLoad.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrtcCustomerTotalLoad.Weight = 0.16397416572660706D;
            // 
            // xrtcCustomerTotalAmount
            // 
            this.xrtcCustomerTotalAmount.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "customer_statement.total_amount")});
            this.xrtcCustomerTotalAmount.Dpi = 254F;
            this.xrtcCustomerTotalAmount.Name = "xrtcCustomerTotalAmount";
            this.xrtcCustomerTotalAmount.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrtcCustomerTotalAmount.StylePriority.UsePadding = false;
            this.xrtcCustomerTotalAmount.StylePriority.UseTextAlignment = false;
        }

    }
}
