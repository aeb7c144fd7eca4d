using System.Drawing;
using System.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Report.SubsidyInvoicing
{
    // Layout of the subsidy invoicing report (hundredths of an inch, A4 portrait, 727 wide).
    //
    // Columns of a subsidy row, left to right, with their widths:
    //   card 130 | subsidy 110 | shop 100 | period 37 | discount 70 | done passages 60 |
    //   available passages 60 | spent amount 80 | available amount 80
    // ShowNotConsumedDetails = false drops period and the two "available" columns, each folded into
    // its left neighbour, so the header rows that stay visible are cut at the boundaries left over:
    //   130 | 110 | 137 | 70 | 120 | 160.
    // The second header row of every caption table (the "done / available" row) is the one hidden.
    // The rows of a transaction (detail report) keep trans. number in the period column.
    public partial class SubsidyInvoicingReport
    {
        private const float W = 727F;
        private const string DetailsMember = "SubsidyDataTable." + SubsidyInvoicingDataSet.DetailsRelation;

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            fatturaConvenzioniDataSet1 = new SubsidyInvoicingDataSet();
            CreateStyles();

            // ---------- report header: title, logo and the choices of the form ----------
            ReportHeader = new ReportHeaderBand { Name = "ReportHeader", HeightF = 185F };
            xrlTitle = new XRLabel { Name = "xrlTitle", Text = "Subsidy invoicing", StyleName = "Title", LocationFloat = new PointFloat(0F, 0F), SizeF = new SizeF(500F, 35F) };
            xrLabel1 = new XRLabel { Name = "xrLabel1", Text = "Subsidies used by customers, per company and cost center", LocationFloat = new PointFloat(0F, 36F), SizeF = new SizeF(500F, 18F), ForeColor = Color.DimGray };
            xpbLogo = new XRPictureBox { Name = "xpbLogo", LocationFloat = new PointFloat(527F, 0F), SizeF = new SizeF(200F, 60F), Sizing = ImageSizeMode.ZoomImage };
            xrpVariables = new XRPanel { Name = "xrpVariables", StyleName = "ParameterBox", LocationFloat = new PointFloat(0F, 62F), SizeF = new SizeF(W, 114F) };
            string[] captions = { "Shops :", "Companies :", "Date range :", "Customer :", "Visibility :" };
            XRLabel[] names = { xrlShops = new XRLabel(), xrlCompanies = new XRLabel(), xrlDateRange = new XRLabel(), xrlCustomer = new XRLabel(), xrlVisibilityCriteria = new XRLabel() };
            XRLabel[] values = { xrlShopsText = new XRLabel(), xrlCompaniesText = new XRLabel(), xrlDateRangeText = new XRLabel(), xrlCustomerText = new XRLabel(), xrlVisibilityCriteriaText = new XRLabel() };
            string[] ids = { "Shops", "Companies", "DateRange", "Customer", "VisibilityCriteria" };
            for (int i = 0; i < names.Length; i++)
            {
                names[i].Name = "xrl" + ids[i];
                names[i].Text = captions[i];
                names[i].StyleName = "ParameterLabels";
                names[i].LocationFloat = new PointFloat(5F, 4F + i * 20F);
                names[i].SizeF = new SizeF(120F, 18F);
                values[i].Name = "xrl" + ids[i] + "Text";
                values[i].StyleName = "ParameterValues";
                values[i].LocationFloat = new PointFloat(130F, 4F + i * 20F);
                values[i].SizeF = new SizeF(592F, 18F);
                xrpVariables.Controls.Add(names[i]);
                xrpVariables.Controls.Add(values[i]);
            }
            xrlGroupBy = new XRLabel { Name = "xrlGroupBy", StyleName = "ParameterLabels", LocationFloat = new PointFloat(5F, 4F + 5 * 20F - 2F), SizeF = new SizeF(717F, 12F), Font = new Font("Calibri", 7F, FontStyle.Italic) };
            xrpVariables.Controls.Add(xrlGroupBy);
            xrLine4 = new XRLine { Name = "xrLine4", StyleName = "SeparatorLine", LocationFloat = new PointFloat(0F, 178F), SizeF = new SizeF(W, 5F), LineWidth = 2 };
            ReportHeader.Controls.AddRange(new XRControl[] { xrlTitle, xrLabel1, xpbLogo, xrpVariables, xrLine4 });

            // ---------- page header: nothing but a little air under the margin ----------
            PageHeader = new PageHeaderBand { Name = "PageHeader", HeightF = 5F };

            // ---------- company header: the company, then the column captions ----------
            CompanyHeader = new GroupHeaderBand { Name = "CompanyHeader", Level = 1, HeightF = 70F, GroupUnion = GroupUnion.WithFirstDetail };
            CompanyHeader.GroupFields.Add(new GroupField("company", XRColumnSortOrder.Ascending));
            xrCompanyCostCenterLabel = new XRLabel { Name = "xrCompanyCostCenterLabel", Text = "Company", StyleName = "Header2", LocationFloat = new PointFloat(0F, 2F), SizeF = new SizeF(130F, 20F) };
            xrlCompanyCostCenterDesc = new XRLabel { Name = "xrlCompanyCostCenterDesc", StyleName = "Header2", LocationFloat = new PointFloat(130F, 2F), SizeF = new SizeF(W - 130F, 20F) };
            xrlCompanyCostCenterDesc.DataBindings.Add("Text", null, "SubsidyDataTable.company");
            xrtCompanyHdr = Table("xrtCompanyHdr", 24F, 44F,
                xrTableRow9 = Row("xrTableRow9", 0.2,
                    xrTableCell46 = Text("xrTableCell46", "", 130F), xrTableCell47 = Text("xrTableCell47", "", 247F),
                    xrTableCell48 = Text("xrTableCell48", "", 70F), xrTableCell49 = Text("xrTableCell49", "", 280F)),
                xrTableRow6 = Row("xrTableRow6", 1,
                    xrTableCell20 = Text("xrTableCell20", "Customer", 130F), xrTableCell23 = Text("xrTableCell23", "Subsidy", 110F),
                    xrTableCell24 = Text("xrTableCell24", "Shop", 137F), xrTableCell25 = Text("xrTableCell25", "Discount", 70F, true),
                    xrTableCell26 = Text("xrTableCell26", "Passages", 120F, true), xrTableCell53 = Text("xrTableCell53", "Amount", 160F, true)),
                xrtrCompanyHdr1 = Row("xrtrCompanyHdr1", 1,
                    xrTableCell3 = Text("xrTableCell3", "", 340F), xrTableCell8 = Text("xrTableCell8", "Per.", 37F),
                    xrTableCell11 = Text("xrTableCell11", "", 70F), xrTableCell12 = Text("xrTableCell12", "done", 60F, true),
                    xrTableCell50 = Text("xrTableCell50", "available", 60F, true), xrTableCell52 = Text("xrTableCell52", "spent", 80F, true),
                    xrTableCell51 = Text("xrTableCell51", "available", 80F, true)));
            xrtCompanyHdr.StyleName = "DetailHeader";
            CompanyHeader.Controls.AddRange(new XRControl[] { xrCompanyCostCenterLabel, xrlCompanyCostCenterDesc, xrtCompanyHdr });
            CompanyHeader.BeforePrint += new PrintEventHandler(CompanyHeader_BeforePrint);

            // ---------- cost center header (subsidy header when grouped by subsidy) ----------
            CostCenterHeader = new GroupHeaderBand { Name = "CostCenterHeader", Level = 0, HeightF = 62F, GroupUnion = GroupUnion.WithFirstDetail };
            CostCenterHeader.GroupFields.Add(new GroupField("cc", XRColumnSortOrder.Ascending));
            xrtcHdrCostCenterLabel = new XRLabel { Name = "xrtcHdrCostCenterLabel", Text = "Cost center", StyleName = "Header3", LocationFloat = new PointFloat(0F, 2F), SizeF = new SizeF(130F, 18F) };
            xrtcHdrCostCenterCode = new XRLabel { Name = "xrtcHdrCostCenterCode", StyleName = "Header3", LocationFloat = new PointFloat(130F, 2F), SizeF = new SizeF(W - 130F, 18F) };
            xrtcHdrCostCenterCode.DataBindings.Add("Text", null, "SubsidyDataTable.cc");
            xrtCostCenterHdr = Table("xrtCostCenterHdr", 22F, 36F,
                xrTableRow1 = Row("xrTableRow1", 1,
                    xrTableCell1 = Text("xrTableCell1", "Customer", 130F), xrcSubsidyHeader = Text("xrcSubsidyHeader", "Subsidy", 110F),
                    xrTableCell2 = Text("xrTableCell2", "Shop", 137F), xrTableCell4 = Text("xrTableCell4", "Discount", 70F, true),
                    xrTableCell5 = Text("xrTableCell5", "Passages", 120F, true), xrTableCell57 = Text("xrTableCell57", "Amount", 160F, true)),
                xrtrCostCenterHdr1 = Row("xrtrCostCenterHdr1", 1,
                    xrTableCell9 = Text("xrTableCell9", "", 340F), xrTableCell10 = Text("xrTableCell10", "Per.", 37F),
                    xrTableCell54 = Text("xrTableCell54", "", 70F), xrTableCell55 = Text("xrTableCell55", "done", 60F, true),
                    xrTableCell58 = Text("xrTableCell58", "available", 60F, true), xrTableCell56 = Text("xrTableCell56", "spent", 80F, true),
                    xrTableCell59 = Text("xrTableCell59", "available", 80F, true)));
            xrtCostCenterHdr.StyleName = "DetailHeader";
            CostCenterHeader.Controls.AddRange(new XRControl[] { xrtcHdrCostCenterLabel, xrtcHdrCostCenterCode, xrtCostCenterHdr });
            CostCenterHeader.BeforePrint += new PrintEventHandler(CostCenterHeader_BeforePrint);

            // ---------- one row per card, shop and subsidy ----------
            Detail = new DetailBand { Name = "Detail", HeightF = 16F };
            xrtDetail = Table("xrtDetail", 0F, 16F,
                xrtrDetail1 = Row("xrtrDetail1", 1,
                    xrTableCell6 = Field("xrTableCell6", "card_num", 130F, null, SummaryRunning.None),
                    xrcSubsidyDetail = Field("xrcSubsidyDetail", "subsidy", 110F, null, SummaryRunning.None),
                    xrTableCell7 = Field("xrTableCell7", "shop", 100F, null, SummaryRunning.None),
                    xrcSubsidyPeriod = Field("xrcSubsidyPeriod", "scaling_period", 37F, null, SummaryRunning.None),
                    xrTableCell14 = Field("xrTableCell14", "subsidy_discount", 70F, "{0:n2}", SummaryRunning.None),
                    xrtcDetailDonePassages = Field("xrtcDetailDonePassages", "passages", 60F, "{0:0}", SummaryRunning.None),
                    xrtcDetailAvailablePassages = Field("xrtcDetailAvailablePassages", "scalable_passages", 60F, "{0:0}", SummaryRunning.None),
                    xrtcDetailSpentAmount = Field("xrtcDetailSpentAmount", "amount", 80F, "{0:n2}", SummaryRunning.None),
                    xrtcDetailAvailableAmount = Field("xrtcDetailAvailableAmount", "scalable_amount", 80F, "{0:n2}", SummaryRunning.None)));
            xrtrDetail1.EvenStyleName = "DetailEven";
            xrtrDetail1.OddStyleName = "DetailOdd";
            Detail.Controls.Add(xrtDetail);
            Detail.BeforePrint += new PrintEventHandler(Detail_BeforePrint);

            // ---------- the transactions of a row (shown when the form asks for details) ----------
            DetailReport = new DetailReportBand { Name = "DetailReport", Level = 0, DataMember = DetailsMember };
            GroupHeader1 = new GroupHeaderBand { Name = "GroupHeader1", HeightF = 28F };
            xrtDetailHeader = Table("xrtDetailHeader", 0F, 28F,
                xrTableRow7 = Row("xrTableRow7", 1,
                    xrTableCell27 = Text("xrTableCell27", "", 130F), Date = Text("Date", "Date", 110F),
                    xrTableCell28 = Text("xrTableCell28", "Till", 100F), xrTableCell29 = Text("xrTableCell29", "Trans.", 37F),
                    xrTableCell30 = Text("xrTableCell30", "Discount", 70F, true), xrTableCell31 = Text("xrTableCell31", "Passages", 120F, true),
                    xrTableCell35 = Text("xrTableCell35", "Amount", 160F, true)),
                xrtrDetailHeader1 = Row("xrtrDetailHeader1", 1,
                    xrTableCell17 = Text("xrTableCell17", "", 130F), xrTableCell18 = Text("xrTableCell18", "", 110F),
                    xrTableCell21 = Text("xrTableCell21", "", 100F), xrTableCell22 = Text("xrTableCell22", "", 37F),
                    xrTableCell44 = Text("xrTableCell44", "", 70F), xrTableCell45 = Text("xrTableCell45", "scaled", 60F, true),
                    xrTableCell60 = Text("xrTableCell60", "available", 60F, true), xrTableCell61 = Text("xrTableCell61", "spent", 80F, true),
                    xrTableCell68 = Text("xrTableCell68", "available", 80F, true)));
            xrtDetailHeader.StyleName = "DetailHeaderSmall";
            GroupHeader1.Controls.Add(xrtDetailHeader);
            Detail1 = new DetailBand { Name = "Detail1", HeightF = 14F };
            xrTable7 = Table("xrTable7", 0F, 14F,
                xrtrDetail11 = Row("xrtrDetail11", 1,
                    xrTableCell39 = Text("xrTableCell39", "", 130F),
                    xrTableCell40 = Field("xrTableCell40", "transaction_date", 110F, "{0:g}", SummaryRunning.None, DetailsMember),
                    xrTableCell41 = Field("xrTableCell41", "till", 100F, null, SummaryRunning.None, DetailsMember),
                    xrTableCell42 = Field("xrTableCell42", "trans_num", 37F, "{0}", SummaryRunning.None, DetailsMember),
                    xrTableCell43 = Field("xrTableCell43", "subsidy_discount", 70F, "{0:n2}", SummaryRunning.None, DetailsMember),
                    xrtcDetail1DonePassages = Field("xrtcDetail1DonePassages", "scaled_passages", 60F, "{0:0}", SummaryRunning.None, DetailsMember),
                    xrtcDetail1AvailablePassages = Field("xrtcDetail1AvailablePassages", "scalable_passages", 60F, "{0:0}", SummaryRunning.None, DetailsMember),
                    xrtcDetail1SpentAmount = Field("xrtcDetail1SpentAmount", "amount", 80F, "{0:n2}", SummaryRunning.None, DetailsMember),
                    xrtcDetail1AvailableAmount = Field("xrtcDetail1AvailableAmount", "scalable_amount", 80F, "{0:n2}", SummaryRunning.None, DetailsMember)));
            xrTable7.Font = new Font("Calibri", 7F);
            xrTable7.ForeColor = Color.DimGray;
            Detail1.Controls.Add(xrTable7);
            Detail1.BeforePrint += new PrintEventHandler(Detail1_BeforePrint);
            DetailReport.Bands.AddRange(new Band[] { GroupHeader1, Detail1 });

            // ---------- cost center totals ----------
            CostCenterFooter = new GroupFooterBand { Name = "CostCenterFooter", Level = 0, HeightF = 22F };
            xrtCostCenterFooter = Table("xrtCostCenterFooter", 2F, 18F,
                xrtrCostCenterFooter1 = Row("xrtrCostCenterFooter1", 1,
                    xrcTotalCostCenter = Text("xrcTotalCostCenter", "Total cost center", 130F),
                    xrcTotalCostCenterDesc = Field("xrcTotalCostCenterDesc", "cc", 247F, null, SummaryRunning.None),
                    xrTableCell15 = Field("xrTableCell15", "subsidy_discount", 70F, "{0:n2}", SummaryRunning.Group),
                    xrtcCostCenterFooterDonePassages = Field("xrtcCostCenterFooterDonePassages", "passages", 60F, "{0:0}", SummaryRunning.Group),
                    xrtcCostCenterFooterAvailablePassages = Field("xrtcCostCenterFooterAvailablePassages", "scalable_passages", 60F, "{0:0}", SummaryRunning.Group),
                    xrtcCostCenterFooterSpentAmount = Field("xrtcCostCenterFooterSpentAmount", "amount", 80F, "{0:n2}", SummaryRunning.Group),
                    xrtcCostCenterFooterAvailableAmount = Field("xrtcCostCenterFooterAvailableAmount", "scalable_amount", 80F, "{0:n2}", SummaryRunning.Group)));
            xrtCostCenterFooter.StyleName = "Footer3";
            CostCenterFooter.Controls.Add(xrtCostCenterFooter);
            CostCenterFooter.BeforePrint += new PrintEventHandler(CostCenterFooter_BeforePrint);

            // ---------- company totals ----------
            CompanyFooter = new GroupFooterBand { Name = "CompanyFooter", Level = 1, HeightF = 26F };
            xrtCompanyFooter = Table("xrtCompanyFooter", 4F, 20F,
                xrtrCompanyFooter1 = Row("xrtrCompanyFooter1", 1,
                    xrTableCell13 = Text("xrTableCell13", "Total company", 130F),
                    xrTableCell16 = Field("xrTableCell16", "company", 247F, null, SummaryRunning.None),
                    xrTableCell36 = Field("xrTableCell36", "subsidy_discount", 70F, "{0:n2}", SummaryRunning.Group),
                    xrtcCompanyFooterDonePassages = Field("xrtcCompanyFooterDonePassages", "passages", 60F, "{0:0}", SummaryRunning.Group),
                    xrtcCompanyFooterAvailablePassages = Field("xrtcCompanyFooterAvailablePassages", "scalable_passages", 60F, "{0:0}", SummaryRunning.Group),
                    xrtcCompanyFooterSpentAmount = Field("xrtcCompanyFooterSpentAmount", "amount", 80F, "{0:n2}", SummaryRunning.Group),
                    xrtcCompanyFooterAvailableAmount = Field("xrtcCompanyFooterAvailableAmount", "scalable_amount", 80F, "{0:n2}", SummaryRunning.Group)));
            xrtCompanyFooter.StyleName = "Footer2";
            CompanyFooter.Controls.Add(xrtCompanyFooter);
            CompanyFooter.BeforePrint += new PrintEventHandler(CompanyFooter_BeforePrint);

            // ---------- grand totals and the legend of the scaling periods ----------
            ReportFooter = new ReportFooterBand { Name = "ReportFooter", HeightF = 205F };
            xrtTotalFooter = Table("xrtTotalFooter", 5F, 40F,
                xrtrTotalFooter2 = Row("xrtrTotalFooter2", 1,
                    xrTableCell62 = Text("xrTableCell62", "", 377F), xrTableCell63 = Text("xrTableCell63", "Discount", 70F, true),
                    xrTableCell64 = Text("xrTableCell64", "done", 60F, true), xrTableCell65 = Text("xrTableCell65", "available", 60F, true),
                    xrTableCell66 = Text("xrTableCell66", "spent", 80F, true), xrTableCell67 = Text("xrTableCell67", "available", 80F, true)),
                xrtrTotalFooter3 = Row("xrtrTotalFooter3", 1,
                    xrTableCell19 = Text("xrTableCell19", "Grand total", 377F),
                    xrTableCell38 = Field("xrTableCell38", "subsidy_discount", 70F, "{0:n2}", SummaryRunning.Report),
                    xrtcTotalFooterDonePassages = Field("xrtcTotalFooterDonePassages", "passages", 60F, "{0:0}", SummaryRunning.Report),
                    xrtcTotalFooterAvailablePassages = Field("xrtcTotalFooterAvailablePassages", "scalable_passages", 60F, "{0:0}", SummaryRunning.Report),
                    xrtcTotalFooterSpentAmount = Field("xrtcTotalFooterSpentAmount", "amount", 80F, "{0:n2}", SummaryRunning.Report),
                    xrtcTotalFooterAvailableAmount = Field("xrtcTotalFooterAvailableAmount", "scalable_amount", 80F, "{0:n2}", SummaryRunning.Report)));
            xrtrTotalFooter2.StyleName = "DetailHeaderSmall";
            xrtrTotalFooter3.StyleName = "Footer1";
            xrPanel1 = new XRPanel { Name = "xrPanel1", LocationFloat = new PointFloat(0F, 55F), SizeF = new SizeF(260F, 145F) };
            xrtPeriodLegend = new XRTable { Name = "xrtPeriodLegend", LocationFloat = new PointFloat(0F, 0F), SizeF = new SizeF(260F, 140F), Font = new Font("Calibri", 7F) };
            xrtPeriodLegend.Rows.AddRange(new XRTableRow[] {
                xrTableRow2 = Row("xrTableRow2", 1, xrTableCell70 = Text("xrTableCell70", "Scaling periods", 260F)),
                xrTableRow11 = Row("xrTableRow11", 1, xrTableCell81 = Text("xrTableCell81", "", 40F), xrTableCell82 = Text("xrTableCell82", "", 220F)),
                xrTableRow3 = Row("xrTableRow3", 1, xrTableCell71 = Text("xrTableCell71", "", 40F), xrTableCell72 = Text("xrTableCell72", "", 220F)),
                xrTableRow5 = Row("xrTableRow5", 1, xrTableCell75 = Text("xrTableCell75", "", 40F), xrTableCell76 = Text("xrTableCell76", "", 220F)),
                xrTableRow4 = Row("xrTableRow4", 1, xrTableCell73 = Text("xrTableCell73", "", 40F), xrTableCell74 = Text("xrTableCell74", "", 220F)),
                xrTableRow10 = Row("xrTableRow10", 1, xrTableCell79 = Text("xrTableCell79", "", 40F), xrTableCell80 = Text("xrTableCell80", "", 220F)),
                xrTableRow8 = Row("xrTableRow8", 1, xrTableCell77 = Text("xrTableCell77", "", 40F), xrTableCell78 = Text("xrTableCell78", "", 220F)),
                xrTableRow12 = Row("xrTableRow12", 1, xrTableCell83 = Text("xrTableCell83", "", 40F), xrTableCell84 = Text("xrTableCell84", "", 220F)),
                xrTableRow13 = Row("xrTableRow13", 1, xrTableCell69 = Text("xrTableCell69", "", 40F), xrTableCell85 = Text("xrTableCell85", "", 220F)),
                xrTableRow14 = Row("xrTableRow14", 1, xrTableCell86 = Text("xrTableCell86", "", 40F), xrTableCell87 = Text("xrTableCell87", "", 220F)) });
            xrTableRow2.StyleName = "DetailHeaderSmall";
            xrPanel1.Controls.Add(xrtPeriodLegend);
            ReportFooter.Controls.AddRange(new XRControl[] { xrtTotalFooter, xrPanel1 });
            ReportFooter.BeforePrint += new PrintEventHandler(ReportFooter_BeforePrint);

            // ---------- page footer: who printed, when, page n of m ----------
            PageFooter = new PageFooterBand { Name = "PageFooter", HeightF = 30F };
            xrLine1 = new XRLine { Name = "xrLine1", StyleName = "SeparatorLine", LocationFloat = new PointFloat(0F, 0F), SizeF = new SizeF(W, 4F) };
            xrlPrintedBy = new XRLabel { Name = "xrlPrintedBy", StyleName = "PageFooterStyle", LocationFloat = new PointFloat(0F, 8F), SizeF = new SizeF(300F, 18F) };
            xrPageInfo1 = new XRPageInfo { Name = "xrPageInfo1", PageInfo = PageInfo.DateTime, Format = "{0:g}", StyleName = "PageFooterStyle", LocationFloat = new PointFloat(300F, 8F), SizeF = new SizeF(227F, 18F), TextAlignment = TextAlignment.TopCenter };
            xrPageInfo2 = new XRPageInfo { Name = "xrPageInfo2", PageInfo = PageInfo.NumberOfTotal, Format = "Page {0} of {1}", StyleName = "PageFooterStyle", LocationFloat = new PointFloat(527F, 8F), SizeF = new SizeF(200F, 18F), TextAlignment = TextAlignment.TopRight };
            PageFooter.Controls.AddRange(new XRControl[] { xrLine1, xrlPrintedBy, xrPageInfo1, xrPageInfo2 });

            topMarginBand1 = new TopMarginBand { Name = "topMarginBand1", HeightF = 50F };
            bottomMarginBand1 = new BottomMarginBand { Name = "bottomMarginBand1", HeightF = 50F };

            Bands.AddRange(new Band[] { topMarginBand1, ReportHeader, PageHeader, CompanyHeader, CostCenterHeader, Detail, DetailReport, CostCenterFooter, CompanyFooter, ReportFooter, PageFooter, bottomMarginBand1 });
            StyleSheet.AddRange(new XRControlStyle[] { TitleStyle, DetailHeaderStyle, DetailHeaderSmallStyle, DetailEvenStyle, DetailOddStyle, DetailFooterStyle, PageFooterStyle, ParameterValuesStyle, ParameterBoxStyle, ParameterLabelsStyle, SeparatorLineStyle, Header1Style, Header2Style, Header3Style, Header4Style, Footer1Style, Footer2Style, Footer3Style, Footer4Style });
            DataMember = "SubsidyDataTable";
            DataSource = fatturaConvenzioniDataSet1;
            PaperKind = PaperKind.A4;
            Margins = new Margins(50, 50, 50, 50);
            Font = new Font("Calibri", 8F);
            DataSourceRowChanged += new DataSourceRowEventHandler(FatturaConvenzioniReport_DataSourceRowChanged);
        }

        private void CreateStyles()
        {
            Color dark = Color.FromArgb(36, 64, 98), mid = Color.FromArgb(54, 96, 146), light = Color.FromArgb(147, 184, 229), sand = Color.FromArgb(221, 217, 196);
            TitleStyle = Style("Title", new Font("Calibri", 18F, FontStyle.Bold), Color.Empty, Color.FromArgb(234, 0, 0), BorderSide.None);
            DetailHeaderStyle = Style("DetailHeader", new Font("Calibri", 8F, FontStyle.Bold), dark, Color.White, BorderSide.None);
            DetailHeaderSmallStyle = Style("DetailHeaderSmall", new Font("Calibri", 7F, FontStyle.Bold), light, Color.Black, BorderSide.None);
            DetailEvenStyle = Style("DetailEven", null, Color.White, Color.Black, BorderSide.None);
            DetailOddStyle = Style("DetailOdd", null, Color.FromArgb(236, 236, 236), Color.Black, BorderSide.None);
            DetailFooterStyle = Style("DetailFooter", new Font("Calibri", 8F, FontStyle.Bold), sand, Color.Black, BorderSide.Top);
            PageFooterStyle = Style("PageFooterStyle", new Font("Calibri", 8F, FontStyle.Bold), Color.Empty, Color.FromArgb(15, 36, 92), BorderSide.None);
            ParameterValuesStyle = Style("ParameterValues", new Font("Calibri", 8F), Color.Empty, Color.Black, BorderSide.None);
            ParameterBoxStyle = Style("ParameterBox", null, Color.FromArgb(238, 236, 226), Color.Empty, BorderSide.All);
            ParameterLabelsStyle = Style("ParameterLabels", new Font("Calibri", 8F, FontStyle.Bold), Color.Empty, Color.Black, BorderSide.None);
            SeparatorLineStyle = Style("SeparatorLine", null, Color.Empty, dark, BorderSide.None);
            Header1Style = Style("Header1", new Font("Calibri", 11F, FontStyle.Bold), dark, Color.White, BorderSide.None);
            Header2Style = Style("Header2", new Font("Calibri", 10F, FontStyle.Bold), mid, Color.White, BorderSide.None);
            Header3Style = Style("Header3", new Font("Calibri", 9F, FontStyle.Bold), Color.FromArgb(83, 141, 213), Color.White, BorderSide.None);
            Header4Style = Style("Header4", new Font("Calibri", 8F, FontStyle.Bold), light, Color.Black, BorderSide.None);
            Footer1Style = Style("Footer1", new Font("Calibri", 9F, FontStyle.Bold), dark, Color.White, BorderSide.None);
            Footer2Style = Style("Footer2", new Font("Calibri", 8F, FontStyle.Bold), mid, Color.White, BorderSide.None);
            Footer3Style = Style("Footer3", new Font("Calibri", 8F, FontStyle.Bold), sand, Color.Black, BorderSide.Top);
            Footer4Style = Style("Footer4", new Font("Calibri", 8F, FontStyle.Bold), light, Color.Black, BorderSide.None);
        }

        private static XRControlStyle Style(string name, Font font, Color back, Color fore, BorderSide borders)
        {
            XRControlStyle s = new XRControlStyle { Name = name, BackColor = back, ForeColor = fore, Borders = borders, Padding = new PaddingInfo(2, 2, 0, 0, 100F) };
            if (font != null)
            {
                s.Font = font;
            }
            return s;
        }

        private static XRTable Table(string name, float top, float height, params XRTableRow[] rows)
        {
            XRTable t = new XRTable { Name = name, LocationFloat = new PointFloat(0F, top), SizeF = new SizeF(W, height) };
            t.Rows.AddRange(rows);
            return t;
        }

        private static XRTableRow Row(string name, double weight, params XRTableCell[] cells)
        {
            XRTableRow r = new XRTableRow { Name = name, Weight = weight };
            r.Cells.AddRange(cells);
            return r;
        }

        /// <summary>A caption cell; Width and Weight both hold its width, RemoveRightCell keeps them together.</summary>
        private static XRTableCell Text(string name, string text, float width, bool right = false)
        {
            XRTableCell c = new XRTableCell { Name = name, Text = text, Weight = width };
            c.WidthF = width;
            if (right)
            {
                c.TextAlignment = TextAlignment.TopRight;
            }
            return c;
        }

        /// <summary>A cell bound to a column of SubsidyDataTable (or of the member given); a format aligns it right, a running value totals it.</summary>
        private static XRTableCell Field(string name, string column, float width, string format, SummaryRunning running, string member = "SubsidyDataTable")
        {
            XRTableCell c = Text(name, "", width, format != null);
            c.DataBindings.Add("Text", null, member + "." + column, format);
            if (running != SummaryRunning.None)
            {
                c.Summary = new XRSummary(running, SummaryFunc.Sum, format);
            }
            return c;
        }
    }
}
