using System;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.XtraPrinting.BarCode;
using Report.SetupQRCode;

namespace Report.SetupQRCode
{
    partial class SetupQRCodeReport
    {
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraReports.UI.DetailBand QRCodes;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.ReportHeaderBand ReportHeader;
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo1;
        internal DevExpress.XtraReports.UI.XRLabel xrlPrintedBy;
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo2;
        internal DevExpress.XtraReports.UI.XRPictureBox xpbLogo;
        private DevExpress.XtraReports.UI.XRLabel xrlTitle;
        internal DevExpress.XtraReports.UI.XRPanel xrpVariables;
        internal DevExpress.XtraReports.UI.XRLabel xrlTillsLbl;
        internal DevExpress.XtraReports.UI.XRLabel xrlShopsLbl;
        private SetupQRCodeDataSet setupQRCodeDataSet1;
        private DevExpress.XtraReports.UI.XRLabel xrlTillCode;
        private DevExpress.XtraReports.UI.XRLabel xrlTillDescription;
        private DevExpress.XtraReports.UI.XRLabel xrLabel20;
        private DevExpress.XtraReports.UI.XRLabel xrLabel19;
        private DevExpress.XtraReports.UI.XRLabel xrLabel10;
        private DevExpress.XtraReports.UI.XRLabel xrLabel11;
        private DevExpress.XtraReports.UI.XRLabel xrLabel12;
        private DevExpress.XtraReports.UI.XRControlStyle DetailHeaderStyle;
        private DevExpress.XtraReports.UI.XRControlStyle DetailEvenStyle;
        private DevExpress.XtraReports.UI.XRControlStyle TitleStyle;
        private DevExpress.XtraReports.UI.XRControlStyle DetailOddStyle;
        private DevExpress.XtraReports.UI.XRControlStyle PageFooterStyle;
        private DevExpress.XtraReports.UI.XRControlStyle ParameterValuesStyle;
        private DevExpress.XtraReports.UI.XRControlStyle ParameterBoxStyle;
        private DevExpress.XtraReports.UI.XRControlStyle ParameterLabelsStyle;
        private DevExpress.XtraReports.UI.XRControlStyle SeparatorLineStyle;
        private DevExpress.XtraReports.UI.XRControlStyle DetailFooterStyle;
        private DevExpress.XtraReports.UI.XRControlStyle Header1Style;
        private DevExpress.XtraReports.UI.XRControlStyle Footer1Style;
        private DevExpress.XtraReports.UI.XRControlStyle Header2Style;
        private DevExpress.XtraReports.UI.XRControlStyle Header3Style;
        private DevExpress.XtraReports.UI.XRControlStyle Header4Style;
        private DevExpress.XtraReports.UI.XRControlStyle Footer4Style;
        private DevExpress.XtraReports.UI.XRControlStyle Footer3Style;
        private DevExpress.XtraReports.UI.XRControlStyle Footer2Style;
        private DevExpress.XtraReports.UI.XRBarCode xrQRCode;
        private DevExpress.XtraReports.UI.XRLine xrLine1;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader2;
        internal DevExpress.XtraReports.UI.XRLabel lblIPAddress;
        internal DevExpress.XtraReports.UI.XRLabel lblApplyNetParams;
        internal DevExpress.XtraReports.UI.XRLabel lblComputer;
        internal DevExpress.XtraReports.UI.XRLabel lblConnection;
        internal DevExpress.XtraReports.UI.XRLabel lblTill;
        internal DevExpress.XtraReports.UI.XRLabel lblDNSServer;
        internal DevExpress.XtraReports.UI.XRLabel lblDefaultGateway;
        internal DevExpress.XtraReports.UI.XRLabel lblSubnetMask;
        internal DevExpress.XtraReports.UI.XRLabel xrlConnection;
        internal DevExpress.XtraReports.UI.XRLabel xrlDNSServer;
        internal DevExpress.XtraReports.UI.XRLabel xrlDefaultGateway;
        internal DevExpress.XtraReports.UI.XRLabel xrlSubnetMask;
        internal DevExpress.XtraReports.UI.XRLabel xrlIPAddress;
        internal DevExpress.XtraReports.UI.XRLabel xrlApplyNetParams;
        internal DevExpress.XtraReports.UI.XRLabel xrlComputerName;
        internal DevExpress.XtraReports.UI.XRLabel xrlTills;
        internal DevExpress.XtraReports.UI.XRLabel xrlShops;
        private DevExpress.XtraReports.UI.XRLine xrLine3;
        private DevExpress.XtraReports.UI.XRLine xrLine2;
        internal DevExpress.XtraReports.UI.XRLabel xrlVisibility;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.XtraPrinting.BarCode.QRCodeGenerator qrCodeGenerator1 = new DevExpress.XtraPrinting.BarCode.QRCodeGenerator();
            DevExpress.XtraReports.UI.XRGroupSortingSummary xrGroupSortingSummary1 = new DevExpress.XtraReports.UI.XRGroupSortingSummary();
            this.QRCodes = new DevExpress.XtraReports.UI.DetailBand();
            this.xrlDNSServer = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlDefaultGateway = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlSubnetMask = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlIPAddress = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlApplyNetParams = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlComputerName = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlConnection = new DevExpress.XtraReports.UI.XRLabel();
            this.lblDNSServer = new DevExpress.XtraReports.UI.XRLabel();
            this.lblDefaultGateway = new DevExpress.XtraReports.UI.XRLabel();
            this.lblSubnetMask = new DevExpress.XtraReports.UI.XRLabel();
            this.lblIPAddress = new DevExpress.XtraReports.UI.XRLabel();
            this.lblApplyNetParams = new DevExpress.XtraReports.UI.XRLabel();
            this.lblComputer = new DevExpress.XtraReports.UI.XRLabel();
            this.lblConnection = new DevExpress.XtraReports.UI.XRLabel();
            this.lblTill = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlTillCode = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlTillDescription = new DevExpress.XtraReports.UI.XRLabel();
            this.xrQRCode = new DevExpress.XtraReports.UI.XRBarCode();
            this.xrLine1 = new DevExpress.XtraReports.UI.XRLine();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.ReportHeader = new DevExpress.XtraReports.UI.ReportHeaderBand();
            this.xrlTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.xpbLogo = new DevExpress.XtraReports.UI.XRPictureBox();
            this.xrpVariables = new DevExpress.XtraReports.UI.XRPanel();
            this.xrlTillsLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlShopsLbl = new DevExpress.XtraReports.UI.XRLabel();
            this.PageFooter = new DevExpress.XtraReports.UI.PageFooterBand();
            this.xrPageInfo1 = new DevExpress.XtraReports.UI.XRPageInfo();
            this.xrlPrintedBy = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPageInfo2 = new DevExpress.XtraReports.UI.XRPageInfo();
            this.setupQRCodeDataSet1 = new Report.SetupQRCode.SetupQRCodeDataSet();
            this.xrLabel20 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel19 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel10 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel11 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel12 = new DevExpress.XtraReports.UI.XRLabel();
            this.DetailHeaderStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.DetailEvenStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.TitleStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.DetailOddStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.PageFooterStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.ParameterValuesStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.ParameterBoxStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.ParameterLabelsStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.SeparatorLineStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.DetailFooterStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Header1Style = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Footer1Style = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Header2Style = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Header3Style = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Header4Style = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Footer4Style = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Footer3Style = new DevExpress.XtraReports.UI.XRControlStyle();
            this.Footer2Style = new DevExpress.XtraReports.UI.XRControlStyle();
            this.GroupHeader1 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.GroupHeader2 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.xrlShops = new DevExpress.XtraReports.UI.XRLabel();
            this.xrlTills = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLine3 = new DevExpress.XtraReports.UI.XRLine();
            this.xrLine2 = new DevExpress.XtraReports.UI.XRLine();
            this.xrlVisibility = new DevExpress.XtraReports.UI.XRLabel();
            ((System.ComponentModel.ISupportInitialize)(this.setupQRCodeDataSet1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // QRCodes
            // 
            this.QRCodes.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrlDNSServer,
            this.xrlDefaultGateway,
            this.xrlSubnetMask,
            this.xrlIPAddress,
            this.xrlApplyNetParams,
            this.xrlComputerName,
            this.xrlConnection,
            this.lblDNSServer,
            this.lblDefaultGateway,
            this.lblSubnetMask,
            this.lblIPAddress,
            this.lblApplyNetParams,
            this.lblComputer,
            this.lblConnection,
            this.lblTill,
            this.xrlTillCode,
            this.xrlTillDescription,
            this.xrQRCode,
            this.xrLine1});
            this.QRCodes.Dpi = 254F;
            this.QRCodes.HeightF = 535.0002F;
            this.QRCodes.Name = "QRCodes";
            this.QRCodes.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.QRCodes.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrlDNSServer
            // 
            this.xrlDNSServer.BorderColor = System.Drawing.Color.White;
            this.xrlDNSServer.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "QRCodes.dns_server")});
            this.xrlDNSServer.Dpi = 254F;
            this.xrlDNSServer.EvenStyleName = "DetailEvenStyle";
            this.xrlDNSServer.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.xrlDNSServer.LocationFloat = new DevExpress.Utils.PointFloat(339.8765F, 398.4792F);
            this.xrlDNSServer.Name = "xrlDNSServer";
            this.xrlDNSServer.OddStyleName = "DetailOddStyle";
            this.xrlDNSServer.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlDNSServer.SizeF = new System.Drawing.SizeF(660.1234F, 42F);
            this.xrlDNSServer.StyleName = "DetailEvenStyle";
            this.xrlDNSServer.StylePriority.UseBorderColor = false;
            this.xrlDNSServer.StylePriority.UseFont = false;
            this.xrlDNSServer.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrlDefaultGateway
            // 
            this.xrlDefaultGateway.BorderColor = System.Drawing.Color.White;
            this.xrlDefaultGateway.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "QRCodes.default_gateway")});
            this.xrlDefaultGateway.Dpi = 254F;
            this.xrlDefaultGateway.EvenStyleName = "DetailEvenStyle";
            this.xrlDefaultGateway.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.xrlDefaultGateway.LocationFloat = new DevExpress.Utils.PointFloat(339.8765F, 342.2502F);
            this.xrlDefaultGateway.Name = "xrlDefaultGateway";
            this.xrlDefaultGateway.OddStyleName = "DetailOddStyle";
            this.xrlDefaultGateway.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlDefaultGateway.SizeF = new System.Drawing.SizeF(660.1234F, 42F);
            this.xrlDefaultGateway.StyleName = "DetailEvenStyle";
            this.xrlDefaultGateway.StylePriority.UseBorderColor = false;
            this.xrlDefaultGateway.StylePriority.UseFont = false;
            this.xrlDefaultGateway.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrlSubnetMask
            // 
            this.xrlSubnetMask.BorderColor = System.Drawing.Color.White;
            this.xrlSubnetMask.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "QRCodes.subnet_mask")});
            this.xrlSubnetMask.Dpi = 254F;
            this.xrlSubnetMask.EvenStyleName = "DetailEvenStyle";
            this.xrlSubnetMask.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.xrlSubnetMask.LocationFloat = new DevExpress.Utils.PointFloat(339.8766F, 284.0418F);
            this.xrlSubnetMask.Name = "xrlSubnetMask";
            this.xrlSubnetMask.OddStyleName = "DetailOddStyle";
            this.xrlSubnetMask.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlSubnetMask.SizeF = new System.Drawing.SizeF(660.1234F, 42F);
            this.xrlSubnetMask.StyleName = "DetailEvenStyle";
            this.xrlSubnetMask.StylePriority.UseBorderColor = false;
            this.xrlSubnetMask.StylePriority.UseFont = false;
            this.xrlSubnetMask.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrlIPAddress
            // 
            this.xrlIPAddress.BorderColor = System.Drawing.Color.White;
            this.xrlIPAddress.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "QRCodes.ip_address")});
            this.xrlIPAddress.Dpi = 254F;
            this.xrlIPAddress.EvenStyleName = "DetailEvenStyle";
            this.xrlIPAddress.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.xrlIPAddress.LocationFloat = new DevExpress.Utils.PointFloat(339.8766F, 225.8335F);
            this.xrlIPAddress.Name = "xrlIPAddress";
            this.xrlIPAddress.OddStyleName = "DetailOddStyle";
            this.xrlIPAddress.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlIPAddress.SizeF = new System.Drawing.SizeF(660.1234F, 42F);
            this.xrlIPAddress.StyleName = "DetailEvenStyle";
            this.xrlIPAddress.StylePriority.UseBorderColor = false;
            this.xrlIPAddress.StylePriority.UseFont = false;
            this.xrlIPAddress.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrlApplyNetParams
            // 
            this.xrlApplyNetParams.BorderColor = System.Drawing.Color.White;
            this.xrlApplyNetParams.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "QRCodes.apply_network_param")});
            this.xrlApplyNetParams.Dpi = 254F;
            this.xrlApplyNetParams.EvenStyleName = "DetailEvenStyle";
            this.xrlApplyNetParams.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.xrlApplyNetParams.LocationFloat = new DevExpress.Utils.PointFloat(339.8766F, 170.271F);
            this.xrlApplyNetParams.Name = "xrlApplyNetParams";
            this.xrlApplyNetParams.OddStyleName = "DetailOddStyle";
            this.xrlApplyNetParams.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlApplyNetParams.SizeF = new System.Drawing.SizeF(660.1234F, 42F);
            this.xrlApplyNetParams.StyleName = "DetailEvenStyle";
            this.xrlApplyNetParams.StylePriority.UseBorderColor = false;
            this.xrlApplyNetParams.StylePriority.UseFont = false;
            this.xrlApplyNetParams.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrlComputerName
            // 
            this.xrlComputerName.BorderColor = System.Drawing.Color.White;
            this.xrlComputerName.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "QRCodes.computer_name")});
            this.xrlComputerName.Dpi = 254F;
            this.xrlComputerName.EvenStyleName = "DetailEvenStyle";
            this.xrlComputerName.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.xrlComputerName.LocationFloat = new DevExpress.Utils.PointFloat(339.8766F, 115.3751F);
            this.xrlComputerName.Name = "xrlComputerName";
            this.xrlComputerName.OddStyleName = "DetailOddStyle";
            this.xrlComputerName.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlComputerName.SizeF = new System.Drawing.SizeF(660.1234F, 42F);
            this.xrlComputerName.StyleName = "DetailEvenStyle";
            this.xrlComputerName.StylePriority.UseBorderColor = false;
            this.xrlComputerName.StylePriority.UseFont = false;
            this.xrlComputerName.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrlConnection
            // 
            this.xrlConnection.BorderColor = System.Drawing.Color.White;
            this.xrlConnection.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "QRCodes.qrcodeconnection")});
            this.xrlConnection.Dpi = 254F;
            this.xrlConnection.EvenStyleName = "DetailEvenStyle";
            this.xrlConnection.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.xrlConnection.LocationFloat = new DevExpress.Utils.PointFloat(339.8766F, 61.79185F);
            this.xrlConnection.Name = "xrlConnection";
            this.xrlConnection.OddStyleName = "DetailOddStyle";
            this.xrlConnection.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlConnection.SizeF = new System.Drawing.SizeF(660.1234F, 42F);
            this.xrlConnection.StyleName = "DetailEvenStyle";
            this.xrlConnection.StylePriority.UseBorderColor = false;
            this.xrlConnection.StylePriority.UseFont = false;
            this.xrlConnection.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // lblDNSServer
            // 
            this.lblDNSServer.Dpi = 254F;
            this.lblDNSServer.LocationFloat = new DevExpress.Utils.PointFloat(9.959967F, 397.4793F);
            this.lblDNSServer.Name = "lblDNSServer";
            this.lblDNSServer.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblDNSServer.SizeF = new System.Drawing.SizeF(311.3958F, 43F);
            this.lblDNSServer.StyleName = "PageFooterStyle";
            this.lblDNSServer.Text = "DNS server :";
            this.lblDNSServer.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // lblDefaultGateway
            // 
            this.lblDefaultGateway.Dpi = 254F;
            this.lblDefaultGateway.LocationFloat = new DevExpress.Utils.PointFloat(9.959967F, 341.2502F);
            this.lblDefaultGateway.Name = "lblDefaultGateway";
            this.lblDefaultGateway.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblDefaultGateway.SizeF = new System.Drawing.SizeF(311.3958F, 43F);
            this.lblDefaultGateway.StyleName = "PageFooterStyle";
            this.lblDefaultGateway.Text = "Default gateway :";
            this.lblDefaultGateway.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // lblSubnetMask
            // 
            this.lblSubnetMask.Dpi = 254F;
            this.lblSubnetMask.LocationFloat = new DevExpress.Utils.PointFloat(9.959967F, 283.0418F);
            this.lblSubnetMask.Name = "lblSubnetMask";
            this.lblSubnetMask.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblSubnetMask.SizeF = new System.Drawing.SizeF(311.3958F, 43F);
            this.lblSubnetMask.StyleName = "PageFooterStyle";
            this.lblSubnetMask.Text = "Subnet mask :";
            this.lblSubnetMask.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // lblIPAddress
            // 
            this.lblIPAddress.Dpi = 254F;
            this.lblIPAddress.LocationFloat = new DevExpress.Utils.PointFloat(9.959967F, 224.8335F);
            this.lblIPAddress.Name = "lblIPAddress";
            this.lblIPAddress.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblIPAddress.SizeF = new System.Drawing.SizeF(311.3958F, 43F);
            this.lblIPAddress.StyleName = "PageFooterStyle";
            this.lblIPAddress.Text = "IP address :";
            this.lblIPAddress.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // lblApplyNetParams
            // 
            this.lblApplyNetParams.Dpi = 254F;
            this.lblApplyNetParams.LocationFloat = new DevExpress.Utils.PointFloat(9.959946F, 169.271F);
            this.lblApplyNetParams.Name = "lblApplyNetParams";
            this.lblApplyNetParams.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblApplyNetParams.SizeF = new System.Drawing.SizeF(311.3958F, 43F);
            this.lblApplyNetParams.StyleName = "PageFooterStyle";
            this.lblApplyNetParams.Text = "Apply net. params. :";
            this.lblApplyNetParams.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // lblComputer
            // 
            this.lblComputer.Dpi = 254F;
            this.lblComputer.LocationFloat = new DevExpress.Utils.PointFloat(9.959946F, 114.3751F);
            this.lblComputer.Name = "lblComputer";
            this.lblComputer.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblComputer.SizeF = new System.Drawing.SizeF(311.3958F, 43F);
            this.lblComputer.StyleName = "PageFooterStyle";
            this.lblComputer.Text = "Computer name :";
            this.lblComputer.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // lblConnection
            // 
            this.lblConnection.Dpi = 254F;
            this.lblConnection.LocationFloat = new DevExpress.Utils.PointFloat(9.959967F, 60.79183F);
            this.lblConnection.Name = "lblConnection";
            this.lblConnection.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblConnection.SizeF = new System.Drawing.SizeF(311.3958F, 43F);
            this.lblConnection.StyleName = "PageFooterStyle";
            this.lblConnection.Text = "Connection :";
            this.lblConnection.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // lblTill
            // 
            this.lblTill.Dpi = 254F;
            this.lblTill.LocationFloat = new DevExpress.Utils.PointFloat(9.959967F, 0F);
            this.lblTill.Name = "lblTill";
            this.lblTill.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblTill.SizeF = new System.Drawing.SizeF(311.3958F, 43F);
            this.lblTill.StyleName = "PageFooterStyle";
            this.lblTill.Text = "Till :";
            this.lblTill.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrlTillCode
            // 
            this.xrlTillCode.BorderColor = System.Drawing.Color.White;
            this.xrlTillCode.CanGrow = false;
            this.xrlTillCode.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "QRCodes.till_code")});
            this.xrlTillCode.Dpi = 254F;
            this.xrlTillCode.EvenStyleName = "DetailEvenStyle";
            this.xrlTillCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.xrlTillCode.KeepTogether = true;
            this.xrlTillCode.LocationFloat = new DevExpress.Utils.PointFloat(339.8766F, 0F);
            this.xrlTillCode.Name = "xrlTillCode";
            this.xrlTillCode.OddStyleName = "DetailOddStyle";
            this.xrlTillCode.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlTillCode.SizeF = new System.Drawing.SizeF(298.1667F, 42F);
            this.xrlTillCode.StyleName = "DetailEvenStyle";
            this.xrlTillCode.StylePriority.UseBorderColor = false;
            this.xrlTillCode.StylePriority.UseFont = false;
            this.xrlTillCode.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlTillCode.WordWrap = false;
            // 
            // xrlTillDescription
            // 
            this.xrlTillDescription.BorderColor = System.Drawing.Color.White;
            this.xrlTillDescription.CanGrow = false;
            this.xrlTillDescription.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "QRCodes.till_description")});
            this.xrlTillDescription.Dpi = 254F;
            this.xrlTillDescription.EvenStyleName = "DetailEvenStyle";
            this.xrlTillDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.xrlTillDescription.KeepTogether = true;
            this.xrlTillDescription.LocationFloat = new DevExpress.Utils.PointFloat(650F, 0F);
            this.xrlTillDescription.Name = "xrlTillDescription";
            this.xrlTillDescription.OddStyleName = "DetailOddStyle";
            this.xrlTillDescription.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlTillDescription.SizeF = new System.Drawing.SizeF(350F, 42F);
            this.xrlTillDescription.StyleName = "DetailEvenStyle";
            this.xrlTillDescription.StylePriority.UseBorderColor = false;
            this.xrlTillDescription.StylePriority.UseFont = false;
            this.xrlTillDescription.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrlTillDescription.WordWrap = false;
            // 
            // xrQRCode
            // 
            this.xrQRCode.AnchorVertical = DevExpress.XtraReports.UI.VerticalAnchorStyles.Both;
            this.xrQRCode.AutoModule = true;
            this.xrQRCode.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrQRCode.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "QRCodes.qrcode")});
            this.xrQRCode.Dpi = 254F;
            this.xrQRCode.LocationFloat = new DevExpress.Utils.PointFloat(1406.479F, 0F);
            this.xrQRCode.LockedInUserDesigner = true;
            this.xrQRCode.Module = 15F;
            this.xrQRCode.Name = "xrQRCode";
            this.xrQRCode.Padding = new DevExpress.XtraPrinting.PaddingInfo(25, 25, 0, 0, 254F);
            this.xrQRCode.ProcessNullValues = DevExpress.XtraReports.UI.ValueSuppressType.Suppress;
            this.xrQRCode.ShowText = false;
            this.xrQRCode.SizeF = new System.Drawing.SizeF(492F, 492.0001F);
            this.xrQRCode.StylePriority.UseBorders = false;
            qrCodeGenerator1.CompactionMode = DevExpress.XtraPrinting.BarCode.QRCodeCompactionMode.Byte;
            qrCodeGenerator1.ErrorCorrectionLevel = DevExpress.XtraPrinting.BarCode.QRCodeErrorCorrectionLevel.H;
            this.xrQRCode.Symbology = qrCodeGenerator1;
            // 
            // xrLine1
            // 
            this.xrLine1.Dpi = 254F;
            this.xrLine1.LineWidth = 3F;
            this.xrLine1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 492.0002F);
            this.xrLine1.Name = "xrLine1";
            this.xrLine1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xrLine1.SizeF = new System.Drawing.SizeF(1900F, 43F);
            this.xrLine1.StyleName = "SeparatorLineStyle";
            // 
            // TopMargin
            // 
            this.TopMargin.Dpi = 254F;
            this.TopMargin.HeightF = 99F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            this.BottomMargin.Dpi = 254F;
            this.BottomMargin.HeightF = 99F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // ReportHeader
            // 
            this.ReportHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLine3,
            this.xrlTitle,
            this.xpbLogo,
            this.xrpVariables});
            this.ReportHeader.Dpi = 254F;
            this.ReportHeader.HeightF = 455F;
            this.ReportHeader.Name = "ReportHeader";
            // 
            // xrlTitle
            // 
            this.xrlTitle.Dpi = 254F;
            this.xrlTitle.LocationFloat = new DevExpress.Utils.PointFloat(31.75F, 0F);
            this.xrlTitle.Name = "xrlTitle";
            this.xrlTitle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlTitle.SizeF = new System.Drawing.SizeF(1544F, 170F);
            this.xrlTitle.StyleName = "TitleStyle";
            this.xrlTitle.Text = "QR Code setup report";
            this.xrlTitle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xpbLogo
            // 
            this.xpbLogo.Dpi = 254F;
            this.xpbLogo.LocationFloat = new DevExpress.Utils.PointFloat(1619.25F, 0F);
            this.xpbLogo.Name = "xpbLogo";
            this.xpbLogo.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xpbLogo.SizeF = new System.Drawing.SizeF(254F, 170F);
            this.xpbLogo.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            // 
            // xrpVariables
            // 
            this.xrpVariables.BackColor = System.Drawing.Color.Gainsboro;
            this.xrpVariables.BorderColor = System.Drawing.Color.Navy;
            this.xrpVariables.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrpVariables.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrlTills,
            this.xrlShops,
            this.xrlTillsLbl,
            this.xrlShopsLbl});
            this.xrpVariables.Dpi = 254F;
            this.xrpVariables.LocationFloat = new DevExpress.Utils.PointFloat(0F, 275.1667F);
            this.xrpVariables.Name = "xrpVariables";
            this.xrpVariables.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xrpVariables.SizeF = new System.Drawing.SizeF(1487F, 142.5208F);
            this.xrpVariables.StyleName = "ParameterBoxStyle";
            // 
            // xrlTillsLbl
            // 
            this.xrlTillsLbl.Dpi = 254F;
            this.xrlTillsLbl.LocationFloat = new DevExpress.Utils.PointFloat(7.000057F, 75.52074F);
            this.xrlTillsLbl.Multiline = true;
            this.xrlTillsLbl.Name = "xrlTillsLbl";
            this.xrlTillsLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlTillsLbl.SizeF = new System.Drawing.SizeF(162.8957F, 42.00006F);
            this.xrlTillsLbl.StyleName = "ParameterLabelsStyle";
            this.xrlTillsLbl.Text = "Tills : ";
            this.xrlTillsLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrlShopsLbl
            // 
            this.xrlShopsLbl.Dpi = 254F;
            this.xrlShopsLbl.LocationFloat = new DevExpress.Utils.PointFloat(7.000057F, 25.00001F);
            this.xrlShopsLbl.Multiline = true;
            this.xrlShopsLbl.Name = "xrlShopsLbl";
            this.xrlShopsLbl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlShopsLbl.SizeF = new System.Drawing.SizeF(162.8957F, 41.99996F);
            this.xrlShopsLbl.StyleName = "ParameterLabelsStyle";
            this.xrlShopsLbl.Text = "Shops : ";
            this.xrlShopsLbl.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // PageFooter
            // 
            this.PageFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrlVisibility,
            this.xrLine2,
            this.xrPageInfo1,
            this.xrlPrintedBy,
            this.xrPageInfo2});
            this.PageFooter.Dpi = 254F;
            this.PageFooter.HeightF = 110.0001F;
            this.PageFooter.Name = "PageFooter";
            // 
            // xrPageInfo1
            // 
            this.xrPageInfo1.Dpi = 254F;
            this.xrPageInfo1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 52F);
            this.xrPageInfo1.Name = "xrPageInfo1";
            this.xrPageInfo1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrPageInfo1.PageInfo = DevExpress.XtraPrinting.PageInfo.DateTime;
            this.xrPageInfo1.SizeF = new System.Drawing.SizeF(419.87F, 58F);
            this.xrPageInfo1.StyleName = "PageFooterStyle";
            this.xrPageInfo1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrPageInfo1.TextFormatString = "{0:dddd, dd MMMM yyyy HH:mm}";
            // 
            // xrlPrintedBy
            // 
            this.xrlPrintedBy.Dpi = 254F;
            this.xrlPrintedBy.LocationFloat = new DevExpress.Utils.PointFloat(419.87F, 52.00006F);
            this.xrlPrintedBy.Name = "xrlPrintedBy";
            this.xrlPrintedBy.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlPrintedBy.SizeF = new System.Drawing.SizeF(742.671F, 57.99999F);
            this.xrlPrintedBy.StyleName = "PageFooterStyle";
            this.xrlPrintedBy.Text = "Printed by";
            this.xrlPrintedBy.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrPageInfo2
            // 
            this.xrPageInfo2.Dpi = 254F;
            this.xrPageInfo2.LocationFloat = new DevExpress.Utils.PointFloat(1646.58F, 51.99989F);
            this.xrPageInfo2.Name = "xrPageInfo2";
            this.xrPageInfo2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrPageInfo2.SizeF = new System.Drawing.SizeF(255.42F, 58F);
            this.xrPageInfo2.StyleName = "PageFooterStyle";
            this.xrPageInfo2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrPageInfo2.TextFormatString = "Page {0} of {1}";
            // 
            // setupQRCodeDataSet1
            // 
            this.setupQRCodeDataSet1.DataSetName = "SetupQRCodeDataSet";
            this.setupQRCodeDataSet1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // xrLabel20
            // 
            this.xrLabel20.Dpi = 254F;
            this.xrLabel20.LocationFloat = new DevExpress.Utils.PointFloat(1000F, 0F);
            this.xrLabel20.Name = "xrLabel20";
            this.xrLabel20.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel20.SizeF = new System.Drawing.SizeF(900F, 65F);
            this.xrLabel20.StyleName = "DetailHeaderStyle";
            this.xrLabel20.StylePriority.UseTextAlignment = false;
            this.xrLabel20.Text = "QR Code";
            this.xrLabel20.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel19
            // 
            this.xrLabel19.Dpi = 254F;
            this.xrLabel19.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel19.Multiline = true;
            this.xrLabel19.Name = "xrLabel19";
            this.xrLabel19.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel19.SizeF = new System.Drawing.SizeF(1000F, 65F);
            this.xrLabel19.StyleName = "DetailHeaderStyle";
            this.xrLabel19.StylePriority.UseTextAlignment = false;
            this.xrLabel19.Text = "Content";
            this.xrLabel19.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel10
            // 
            this.xrLabel10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(36)))), ((int)(((byte)(64)))), ((int)(((byte)(98)))));
            this.xrLabel10.Dpi = 254F;
            this.xrLabel10.Font = new System.Drawing.Font("Microsoft Sans Serif", 17.25F, System.Drawing.FontStyle.Bold);
            this.xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(0F, 25.00001F);
            this.xrLabel10.Name = "xrLabel10";
            this.xrLabel10.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel10.SizeF = new System.Drawing.SizeF(500.46F, 96.87498F);
            this.xrLabel10.StyleName = "Header3Style";
            this.xrLabel10.StylePriority.UseBackColor = false;
            this.xrLabel10.StylePriority.UseFont = false;
            this.xrLabel10.StylePriority.UseTextAlignment = false;
            this.xrLabel10.Text = "Shop";
            this.xrLabel10.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel11
            // 
            this.xrLabel11.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(36)))), ((int)(((byte)(64)))), ((int)(((byte)(98)))));
            this.xrLabel11.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "QRCodes.shop_description")});
            this.xrLabel11.Dpi = 254F;
            this.xrLabel11.Font = new System.Drawing.Font("Microsoft Sans Serif", 17.25F, System.Drawing.FontStyle.Bold);
            this.xrLabel11.LocationFloat = new DevExpress.Utils.PointFloat(700.4598F, 25.00001F);
            this.xrLabel11.Name = "xrLabel11";
            this.xrLabel11.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel11.SizeF = new System.Drawing.SizeF(1200F, 96.87498F);
            this.xrLabel11.StyleName = "Header3Style";
            this.xrLabel11.StylePriority.UseBackColor = false;
            this.xrLabel11.StylePriority.UseFont = false;
            this.xrLabel11.StylePriority.UseTextAlignment = false;
            this.xrLabel11.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel12
            // 
            this.xrLabel12.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(36)))), ((int)(((byte)(64)))), ((int)(((byte)(98)))));
            this.xrLabel12.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "QRCodes.shop_code")});
            this.xrLabel12.Dpi = 254F;
            this.xrLabel12.Font = new System.Drawing.Font("Microsoft Sans Serif", 17.25F, System.Drawing.FontStyle.Bold);
            this.xrLabel12.LocationFloat = new DevExpress.Utils.PointFloat(500.4602F, 25.00001F);
            this.xrLabel12.Name = "xrLabel12";
            this.xrLabel12.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel12.SizeF = new System.Drawing.SizeF(200F, 96.87498F);
            this.xrLabel12.StyleName = "Header3Style";
            this.xrLabel12.StylePriority.UseBackColor = false;
            this.xrLabel12.StylePriority.UseFont = false;
            this.xrLabel12.StylePriority.UseTextAlignment = false;
            this.xrLabel12.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // DetailHeaderStyle
            // 
            this.DetailHeaderStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(217)))), ((int)(((byte)(196)))));
            this.DetailHeaderStyle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(166)))), ((int)(((byte)(166)))));
            this.DetailHeaderStyle.Borders = DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Top;
            this.DetailHeaderStyle.BorderWidth = 1F;
            this.DetailHeaderStyle.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DetailHeaderStyle.ForeColor = System.Drawing.Color.Black;
            this.DetailHeaderStyle.Name = "DetailHeaderStyle";
            this.DetailHeaderStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.DetailHeaderStyle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // DetailEvenStyle
            // 
            this.DetailEvenStyle.BackColor = System.Drawing.Color.White;
            this.DetailEvenStyle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(166)))), ((int)(((byte)(166)))));
            this.DetailEvenStyle.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.DetailEvenStyle.BorderWidth = 1F;
            this.DetailEvenStyle.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DetailEvenStyle.ForeColor = System.Drawing.Color.Black;
            this.DetailEvenStyle.Name = "DetailEvenStyle";
            this.DetailEvenStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.DetailEvenStyle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // TitleStyle
            // 
            this.TitleStyle.BackColor = System.Drawing.Color.Transparent;
            this.TitleStyle.BorderColor = System.Drawing.SystemColors.ControlText;
            this.TitleStyle.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.TitleStyle.BorderWidth = 1F;
            this.TitleStyle.Font = new System.Drawing.Font("Calibri", 36F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TitleStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.TitleStyle.Name = "TitleStyle";
            // 
            // DetailOddStyle
            // 
            this.DetailOddStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(236)))), ((int)(((byte)(236)))));
            this.DetailOddStyle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(166)))), ((int)(((byte)(166)))));
            this.DetailOddStyle.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.DetailOddStyle.BorderWidth = 1F;
            this.DetailOddStyle.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DetailOddStyle.ForeColor = System.Drawing.Color.Black;
            this.DetailOddStyle.Name = "DetailOddStyle";
            this.DetailOddStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.DetailOddStyle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // PageFooterStyle
            // 
            this.PageFooterStyle.BackColor = System.Drawing.Color.Transparent;
            this.PageFooterStyle.BorderColor = System.Drawing.SystemColors.ControlText;
            this.PageFooterStyle.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.PageFooterStyle.BorderWidth = 1F;
            this.PageFooterStyle.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PageFooterStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(36)))), ((int)(((byte)(92)))));
            this.PageFooterStyle.Name = "PageFooterStyle";
            // 
            // ParameterValuesStyle
            // 
            this.ParameterValuesStyle.BackColor = System.Drawing.Color.Transparent;
            this.ParameterValuesStyle.BorderColor = System.Drawing.SystemColors.ControlText;
            this.ParameterValuesStyle.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.ParameterValuesStyle.BorderWidth = 1F;
            this.ParameterValuesStyle.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ParameterValuesStyle.ForeColor = System.Drawing.Color.Black;
            this.ParameterValuesStyle.Name = "ParameterValuesStyle";
            this.ParameterValuesStyle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // ParameterBoxStyle
            // 
            this.ParameterBoxStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(236)))), ((int)(((byte)(226)))));
            this.ParameterBoxStyle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(166)))), ((int)(((byte)(166)))));
            this.ParameterBoxStyle.Borders = DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Top;
            this.ParameterBoxStyle.BorderWidth = 2F;
            this.ParameterBoxStyle.Name = "ParameterBoxStyle";
            // 
            // ParameterLabelsStyle
            // 
            this.ParameterLabelsStyle.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.ParameterLabelsStyle.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ParameterLabelsStyle.ForeColor = System.Drawing.Color.Black;
            this.ParameterLabelsStyle.Name = "ParameterLabelsStyle";
            this.ParameterLabelsStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 254F);
            this.ParameterLabelsStyle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // SeparatorLineStyle
            // 
            this.SeparatorLineStyle.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.SeparatorLineStyle.BorderWidth = 2F;
            this.SeparatorLineStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(36)))), ((int)(((byte)(64)))), ((int)(((byte)(98)))));
            this.SeparatorLineStyle.Name = "SeparatorLineStyle";
            // 
            // DetailFooterStyle
            // 
            this.DetailFooterStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(217)))), ((int)(((byte)(196)))));
            this.DetailFooterStyle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(166)))), ((int)(((byte)(166)))));
            this.DetailFooterStyle.Borders = DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Top;
            this.DetailFooterStyle.BorderWidth = 1F;
            this.DetailFooterStyle.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Bold);
            this.DetailFooterStyle.ForeColor = System.Drawing.Color.Black;
            this.DetailFooterStyle.Name = "DetailFooterStyle";
            this.DetailFooterStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.DetailFooterStyle.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Header1Style
            // 
            this.Header1Style.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(36)))), ((int)(((byte)(64)))), ((int)(((byte)(98)))));
            this.Header1Style.Font = new System.Drawing.Font("Calibri", 17.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Header1Style.ForeColor = System.Drawing.Color.White;
            this.Header1Style.Name = "Header1Style";
            this.Header1Style.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Footer1Style
            // 
            this.Footer1Style.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(36)))), ((int)(((byte)(64)))), ((int)(((byte)(98)))));
            this.Footer1Style.Font = new System.Drawing.Font("Calibri", 17.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Footer1Style.ForeColor = System.Drawing.Color.White;
            this.Footer1Style.Name = "Footer1Style";
            this.Footer1Style.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Header2Style
            // 
            this.Header2Style.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(96)))), ((int)(((byte)(146)))));
            this.Header2Style.Font = new System.Drawing.Font("Calibri", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Header2Style.ForeColor = System.Drawing.Color.White;
            this.Header2Style.Name = "Header2Style";
            this.Header2Style.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Header3Style
            // 
            this.Header3Style.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(141)))), ((int)(((byte)(213)))));
            this.Header3Style.Font = new System.Drawing.Font("Calibri", 12.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Header3Style.ForeColor = System.Drawing.Color.White;
            this.Header3Style.Name = "Header3Style";
            this.Header3Style.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Header4Style
            // 
            this.Header4Style.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(184)))), ((int)(((byte)(229)))));
            this.Header4Style.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Header4Style.ForeColor = System.Drawing.Color.Black;
            this.Header4Style.Name = "Header4Style";
            this.Header4Style.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Footer4Style
            // 
            this.Footer4Style.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(147)))), ((int)(((byte)(184)))), ((int)(((byte)(229)))));
            this.Footer4Style.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Footer4Style.Name = "Footer4Style";
            this.Footer4Style.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Footer3Style
            // 
            this.Footer3Style.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(141)))), ((int)(((byte)(213)))));
            this.Footer3Style.Font = new System.Drawing.Font("Calibri", 12.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Footer3Style.ForeColor = System.Drawing.Color.White;
            this.Footer3Style.Name = "Footer3Style";
            this.Footer3Style.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // Footer2Style
            // 
            this.Footer2Style.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(96)))), ((int)(((byte)(146)))));
            this.Footer2Style.Font = new System.Drawing.Font("Calibri", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Footer2Style.ForeColor = System.Drawing.Color.White;
            this.Footer2Style.Name = "Footer2Style";
            this.Footer2Style.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // GroupHeader1
            // 
            this.GroupHeader1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel19,
            this.xrLabel20});
            this.GroupHeader1.Dpi = 254F;
            this.GroupHeader1.HeightF = 65F;
            this.GroupHeader1.Name = "GroupHeader1";
            // 
            // GroupHeader2
            // 
            this.GroupHeader2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel10,
            this.xrLabel11,
            this.xrLabel12});
            this.GroupHeader2.Dpi = 254F;
            this.GroupHeader2.GroupFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("shop_code", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            this.GroupHeader2.HeightF = 121.875F;
            this.GroupHeader2.Level = 1;
            this.GroupHeader2.Name = "GroupHeader2";
            xrGroupSortingSummary1.FieldName = "shop_code";
            xrGroupSortingSummary1.Function = DevExpress.XtraReports.UI.SortingSummaryFunction.FirstValue;
            this.GroupHeader2.SortingSummary = xrGroupSortingSummary1;
            // 
            // xrlShops
            // 
            this.xrlShops.Dpi = 254F;
            this.xrlShops.LocationFloat = new DevExpress.Utils.PointFloat(180.5105F, 25.00001F);
            this.xrlShops.Multiline = true;
            this.xrlShops.Name = "xrlShops";
            this.xrlShops.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlShops.SizeF = new System.Drawing.SizeF(1281.489F, 41.99996F);
            this.xrlShops.StyleName = "ParameterValuesStyle";
            this.xrlShops.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrlTills
            // 
            this.xrlTills.Dpi = 254F;
            this.xrlTills.LocationFloat = new DevExpress.Utils.PointFloat(180.5106F, 75.5209F);
            this.xrlTills.Multiline = true;
            this.xrlTills.Name = "xrlTills";
            this.xrlTills.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlTills.SizeF = new System.Drawing.SizeF(1281.489F, 41.99996F);
            this.xrlTills.StyleName = "ParameterValuesStyle";
            this.xrlTills.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLine3
            // 
            this.xrLine3.Dpi = 254F;
            this.xrLine3.LineWidth = 4F;
            this.xrLine3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 182.1875F);
            this.xrLine3.Name = "xrLine3";
            this.xrLine3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xrLine3.SizeF = new System.Drawing.SizeF(1900.46F, 42.99998F);
            this.xrLine3.StyleName = "SeparatorLineStyle";
            // 
            // xrLine2
            // 
            this.xrLine2.Dpi = 254F;
            this.xrLine2.LineWidth = 4F;
            this.xrLine2.LocationFloat = new DevExpress.Utils.PointFloat(1.540442F, 0F);
            this.xrLine2.Name = "xrLine2";
            this.xrLine2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xrLine2.SizeF = new System.Drawing.SizeF(1900.46F, 42.99998F);
            this.xrLine2.StyleName = "SeparatorLineStyle";
            // 
            // xrlVisibility
            // 
            this.xrlVisibility.Dpi = 254F;
            this.xrlVisibility.LocationFloat = new DevExpress.Utils.PointFloat(1162.541F, 52.00006F);
            this.xrlVisibility.Name = "xrlVisibility";
            this.xrlVisibility.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrlVisibility.SizeF = new System.Drawing.SizeF(480.5212F, 58F);
            this.xrlVisibility.StyleName = "PageFooterStyle";
            this.xrlVisibility.Text = "Visibility";
            this.xrlVisibility.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // SetupQRCodeReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.QRCodes,
            this.TopMargin,
            this.BottomMargin,
            this.ReportHeader,
            this.PageFooter,
            this.GroupHeader1,
            this.GroupHeader2});
            this.DataMember = "QRCodes";
            this.DataSource = this.setupQRCodeDataSet1;
            this.Dpi = 254F;
            this.DrawGrid = false;
            this.Margins = new System.Drawing.Printing.Margins(99, 99, 99, 99);
            this.PageHeight = 2970;
            this.PageWidth = 2100;
            this.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            this.SnapGridSize = 31.75F;
            this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            this.DetailHeaderStyle,
            this.DetailEvenStyle,
            this.TitleStyle,
            this.DetailOddStyle,
            this.PageFooterStyle,
            this.ParameterValuesStyle,
            this.ParameterBoxStyle,
            this.ParameterLabelsStyle,
            this.SeparatorLineStyle,
            this.DetailFooterStyle,
            this.Header1Style,
            this.Footer1Style,
            this.Header2Style,
            this.Header3Style,
            this.Header4Style,
            this.Footer4Style,
            this.Footer3Style,
            this.Footer2Style});
            this.Version = "17.2";
            ((System.ComponentModel.ISupportInitialize)(this.setupQRCodeDataSet1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion
    }
}
