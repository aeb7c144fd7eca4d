// Stand-in for DevExpress.XtraPrinting (borders, alignment, padding, page info and the preview localizer) used by the report stand-in.
using System;

namespace DevExpress.XtraPrinting
{
    [Flags]
    public enum BorderSide { None = 0, Left = 1, Top = 2, Right = 4, Bottom = 8, All = 15 }

    public enum BorderDashStyle { Solid, Dash, Dot, DashDot, DashDotDot, Double }

    public enum ImageSizeMode { Normal, StretchImage, AutoSize, CenterImage, ZoomImage, Squeeze }

    public enum PageInfo { None, Number, NumberOfTotal, RomLowNumber, RomHiNumber, DateTime, UserName, Total }

    public enum TextAlignment
    {
        TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight,
        BottomLeft, BottomCenter, BottomRight, TopJustify, MiddleJustify, BottomJustify
    }

    /// <summary>Inner distances of a report element, in the units of its Dpi.</summary>
    public struct PaddingInfo
    {
        public int Left, Right, Top, Bottom;
        public float Dpi;

        public PaddingInfo(int left, int right, int top, int bottom, float dpi)
        {
            Left = left; Right = right; Top = top; Bottom = bottom; Dpi = dpi;
        }

        public PaddingInfo(int left, int right, int top, int bottom) : this(left, right, top, bottom, 100f) { }

        public bool IsEmpty { get { return Left == 0 && Right == 0 && Top == 0 && Bottom == 0; } }

        public override string ToString() { return string.Format("{0},{1},{2},{3},{4}", Left, Right, Top, Bottom, Dpi); }

        public static PaddingInfo Parse(string s)
        {
            var p = s.Split(',');
            return new PaddingInfo(int.Parse(p[0]), int.Parse(p[1]), int.Parse(p[2]), int.Parse(p[3]),
                p.Length > 4 ? float.Parse(p[4], System.Globalization.CultureInfo.InvariantCulture) : 100f);
        }
    }
}

namespace DevExpress.XtraPrinting.Localization
{
    public enum PreviewStringId
    {
        ActionNameReset, ActionNameSubmit, Button_Apply, Button_Cancel, Button_Close, Button_Help, Button_OK,
        Caption_Export, Csv_FormCaption, Csv_OpenOptions_ExportGridLines, CustomMarginsDescription,
        DevExpress_XtraPrinting_Preview_PreviewForm_SetToolTip_CloseTool,
        DevExpress_XtraPrinting_Preview_PreviewForm_SetToolTip_Customize,
        DevExpress_XtraPrinting_Preview_PreviewForm_SetToolTip_DocumentAuthorTool,
        DevExpress_XtraPrinting_Preview_PreviewForm_SetToolTip_DocumentMapTool,
        DevExpress_XtraPrinting_Preview_PreviewForm_SetToolTip_ExportDocumentTool,
        DevExpress_XtraPrinting_Preview_PreviewForm_SetToolTip_FindTool,
        DevExpress_XtraPrinting_Preview_PreviewForm_SetToolTip_FirstPageOfDocument,
        DevExpress_XtraPrinting_Preview_PreviewForm_SetToolTip_HandTool,
        DevExpress_XtraPrinting_Preview_PreviewForm_SetToolTip_LastPageOfDocument,
        DevExpress_XtraPrinting_Preview_PreviewForm_SetToolTip_MagnifierTool,
        DevExpress_XtraPrinting_Preview_PreviewForm_SetToolTip_MultiplePagesTool,
        DevExpress_XtraPrinting_Preview_PreviewForm_SetToolTip_NextPageOfDocument,
        DevExpress_XtraPrinting_Preview_PreviewForm_SetToolTip_PageBackgroundTool,
        DevExpress_XtraPrinting_Preview_PreviewForm_SetToolTip_PageSetup,
        DevExpress_XtraPrinting_Preview_PreviewForm_SetToolTip_ParametersTool,
        DevExpress_XtraPrinting_Preview_PreviewForm_SetToolTip_Preview,
        DevExpress_XtraPrinting_Preview_PreviewForm_SetToolTip_PreviousPageOfDocument,
        DevExpress_XtraPrinting_Preview_PreviewForm_SetToolTip_Print,
        DevExpress_XtraPrinting_Preview_PreviewForm_SetToolTip_QuickPrint,
        DevExpress_XtraPrinting_Preview_PreviewForm_SetToolTip_ScaleFactorTool,
        DevExpress_XtraPrinting_Preview_PreviewForm_SetToolTip_SendViaEMailTool,
        DevExpress_XtraPrinting_Preview_PreviewForm_SetToolTip_WatermarkTool,
        DevExpress_XtraPrinting_Preview_PreviewForm_SetToolTip_ZoomInTool,
        DevExpress_XtraPrinting_Preview_PreviewForm_SetToolTip_ZoomOutTool,
        DevExpress_XtraPrinting_Preview_PreviewForm_SetToolTip_ZoomTrackBar, Dialog_Filter, Dialog_TitleOpenFile,
        Dialog_TitleSaveFile, DocumentLoader_Msg_Unavailable, ExportCsv, ExportDescription_Csv,
        ExportDescription_Html, ExportDescription_Mht, ExportDescription_Pdf, ExportDescription_Rtf,
        ExportDescription_Txt, ExportDescription_Xls, ExportDescription_Xlsx, ExportFile_Csv, ExportFile_Html,
        ExportFile_Image, ExportFile_Mht, ExportFile_Pdf, ExportFile_Rtf, ExportFile_Txt, ExportFile_Xls,
        ExportFile_Xlsx, ExportFile_Xps, ExportPdf, ExportTo_Csv, ExportTo_Html, ExportTo_Mht, ExportTo_Pdf,
        ExportTo_Rtf, ExportTo_Txt, ExportTo_Xls, ExportTo_Xlsx, ExportXlsx, Export_CsvFiles, Export_HtmlFiles,
        Export_ImageFiles, Export_MhtFiles, Export_PdfFiles, Export_RtfFiles, Export_TextFiles, Export_XlsFiles,
        Export_XlsxFiles, Export_XpsFiles, FileNameFilters_CsvDocument, FileNameFilters_HtmlDocument,
        FileNameFilters_Image, FileNameFilters_MhtDocument, FileNameFilters_PdfDocument,
        FileNameFilters_ProprietaryNative, FileNameFilters_RtfDocument, FileNameFilters_TextDocument,
        FileNameFilters_XlsDocument, FileNameFilters_XlsxDocument, FileNameFilters_XpsDocument,
        FolderBrowserDescription, Html_FormCaption, Html_MenuCaption_ConversionMode_DifferentFiles,
        Html_MenuCaption_ConversionMode_SingleFile, Html_MenuCaption_ConversionMode_SingleFilePageByPage,
        Html_MenuCaption_PageRange_None, Html_OpenOptions_CharacterSet, Html_OpenOptions_ConversionMode,
        Html_OpenOptions_EmbedImagesInHtml, Html_OpenOptions_PageBorderColor, Html_OpenOptions_PageBorderWidth,
        Html_OpenOptions_PageRange, Html_OpenOptions_RemoveCarriageReturns, Html_OpenOptions_Title, Image_Bitmap,
        Image_Emf, Image_FileFormats, Image_FormCaption, Image_Gif, Image_Jpeg_Full, Image_OpenOptions_Compressed,
        Image_OpenOptions_Format, Image_OpenOptions_PageBorderColor, Image_OpenOptions_PageBorderWidth,
        Image_OpenOptions_PageRange, Image_OpenOptions_Resolution, Image_Png, Image_Tiff, Image_Wmf, Inch_s_,
        Label_PageRange, LoadDocumentDialog_Prnx_Filter, MenuCaption_Background, MenuCaption_Color,
        MenuCaption_ContinuousView, MenuCaption_Csv, MenuCaption_Exit, MenuCaption_ExportTo, MenuCaption_File,
        MenuCaption_Image, MenuCaption_Mht, MenuCaption_MultiplePagesView, MenuCaption_PageSetup, MenuCaption_Pdf,
        MenuCaption_Pdf_CompressionLevel_Fast, MenuCaption_Pdf_CompressionLevel_Maximum,
        MenuCaption_Pdf_CompressionLevel_None, MenuCaption_Pdf_CompressionLevel_Normal,
        MenuCaption_Pdf_CompressionLevel_SuperFast, MenuCaption_Pdf_ImageQuality_High,
        MenuCaption_Pdf_ImageQuality_Highest, MenuCaption_Pdf_ImageQuality_Low, MenuCaption_Pdf_ImageQuality_Lowest,
        MenuCaption_Pdf_ImageQuality_Medium, MenuCaption_Print, MenuCaption_PrintDirect, MenuCaption_Rtf,
        MenuCaption_SendAs, MenuCaption_Statusbar, MenuCaption_Toolbar, MenuCaption_Txt, MenuCaption_View,
        MenuCaption_Watermark, MenuCaption_Xls, MenuCaption_Xlsx, MenuItem_Close, MenuItem_Export, MenuItem_File,
        MenuItem_Print, Mht_FormCaption, Mht_MenuCaption_ConversionMode_SingleFile,
        Mht_MenuCaption_ConversionMode_SingleFilePageByPage, Mht_Multipage_MenuCaption_ConversionMode_DifferentFiles,
        Mht_Multipage_MenuCaption_ConversionMode_SingleFile,
        Mht_Multipage_MenuCaption_ConversionMode_SingleFilePageByPage, Mht_Multipage_OpenOptions_ConversionMode,
        Mht_Multipage_OpenOptions_PageRange, Mht_OpenOptions_ConversionMode, Mht_OpenOptions_ExportWatermarks,
        Mht_OpenOptions_PageRange, Millimeter_s_, Msg_BackgroundProcessStopping, Msg_BarCodeBoundariesError,
        Msg_BarCodeDataTooLong, Msg_BarCodeInvalidCharacters, Msg_BarCodeInvalidFormat, Msg_CommandNotSupported_Open,
        Msg_CommandNotSupported_Save, Msg_CreatingDocument, Msg_Default_Margins, Msg_ErrorDuringPrinting,
        Msg_ExportFileIsReadOnly, Msg_ExportFileIsUsed, Msg_ExportImageSizeExceeded,
        Msg_ExportImageSizeExceeded_JpegFormat, Msg_ExportImageSizeExceeded_MultipageSingleFile,
        Msg_ExportSizeExceeded_XlsFormat_Columns, Msg_ExportSizeExceeded_XlsFormat_Rows,
        Msg_ExportSizeExceeded_XlsxFormat_Columns, Msg_ExportSizeExceeded_XlsxFormat_Rows,
        Msg_ExportToMultipleStream, Msg_File_Separator, Msg_GetTextPageCount, Msg_InvalidFontName,
        Msg_InvalidFontSizeValue, Msg_InvalidMarginSizeBetween, Msg_InvalidNumberPageString, Msg_InvalidNumericValue,
        Msg_InvalidPrinterName, Msg_MarginsSeparator, Msg_Moderate_Margins, Msg_Narrow_Margins, Msg_NoPages,
        Msg_NoPrinters, Msg_PageNumberOutOfRange, Msg_PageOfPages, Msg_Page_Copyfragment_1, Msg_PasswordsDontMatch,
        Msg_PrinterMargins, Msg_Ribbon_PaperKind, Msg_SelectedPaperKindNotSupported, Msg_ShowOpenDialog,
        Msg_UnavailablePrinter, Msg_WarningCaption, Msg_Wide_Margins, Msg_ZoomFactor0, Msg_ZoomFactorLabel, Page,
        PageBackground_Align_Center, PageBackground_Align_Left, PageBackground_Align_Right, PageBackground_Clip,
        PageBackground_DrawMode_Behind, PageBackground_DrawMode_Infront, PageBackground_SelectPicture,
        PageBackground_Stretch, PageBackground_Strings_ASAP, PageBackground_Strings_Confidential,
        PageBackground_Strings_Copy, PageBackground_Strings_DoNotCopy, PageBackground_Strings_Draft,
        PageBackground_Strings_Evaluation, PageBackground_Strings_Original, PageBackground_Strings_Personal,
        PageBackground_Strings_Sample, PageBackground_Strings_TopSecret, PageBackground_Strings_Urgent,
        PageBackground_TileType_BackwardDiagonal, PageBackground_TileType_ForwardDiagonal,
        PageBackground_TileType_Horizontal, PageBackground_TileType_Vertical, PageBackground_VAlign_Bottom,
        PageBackground_VAlign_Middle, PageBackground_VAlign_Top, PageBackground_Zoom, PageHeaderFooter_PageInfo_Page,
        PageHeaderFooter_PageInfo_PageOfDocument, PageHeaderFooter_PageInfo_PageOfPages,
        PageHeaderFooter_PageInfo_PrintDate, PageHeaderFooter_PageInfo_PrintTime, PageHeaderFooter_PageInfo_UserName,
        PageMargins_BottomMargin, PageMargins_LeftMargin, PageMargins_PageLabel, PageMargins_RightMargin,
        PageMargins_TopMargin, Parameters_Caption, Pdf_DocumentInfo_Keywords, Pdf_DocumentInfo_Subject,
        Pdf_DocumentInfo_Title, Pdf_DocumentOpenPasswordForm_Caption, Pdf_DocumentOpenPasswordForm_Description,
        Pdf_DocumentOpenPasswordForm_Text, Pdf_DocumentOptions_Application, Pdf_DocumentOptions_Author,
        Pdf_DocumentOptions_Category, Pdf_DocumentOptions_Creator, Pdf_DocumentOptions_Description,
        Pdf_DocumentOptions_Keywords, Pdf_DocumentOptions_Subject, Pdf_DocumentOptions_Title,
        Pdf_DocumentOptions_Version, Pdf_DontEmbeddedFontList, Pdf_FormCaption, Pdf_ImageQuality,
        Pdf_OpenOptions_CompressionLevel, Pdf_OpenOptions_ShowPrintDialog, Pdf_PasswordDocumentOpen,
        Pdf_PasswordOptions_All, Pdf_PasswordOptions_Assembling, Pdf_PasswordOptions_FillingIn,
        Pdf_PasswordOptions_Notation, Pdf_PasswordSecurity_DocumentOpenPassword, Pdf_PasswordSecurity_Permissions,
        Pdf_PermissionPassword, Pdf_PermissionsPasswordForm_Caption, Pdf_PermissionsPasswordForm_Description,
        Pdf_PermissionsPasswordForm_Text, Pdf_RecompressImages_HighQuality, Pdf_RecompressImages_LowQuality,
        Pdf_RecompressImages_None, PreviewForm_Caption, PrintDialog_All, PrintDialog_Pages,
        PropertyGridUtils_PropertyNotFoundExceptionText, ProprietaryNative_FormCaption, Rbn_Caption_Landscape,
        Rbn_Caption_Moderate, Rbn_Caption_Narrow, Rbn_Caption_Normal, Rbn_Caption_Portrait, Rbn_Caption_Wide,
        RemotePrint_Msg_PathToLongException, RemotePrint_QuickPrint_ProgressForm_Caption, RibbonCaption_MainToolbar,
        RibbonCaption_MenuTabMain, RibbonCaption_StatusBar, RibbonPage_PageLayout, Rtf_FormCaption,
        Rtf_OpenOptions_PageRange, ScaleType_Adjust, ScaleType_FitTo, ScaleType_PageWidth,
        ScaleType_PercentOfNormalSize, SendDescription_Csv, SendDescription_Image, SendDescription_Mht,
        SendDescription_Pdf, SendDescription_Rtf, SendDescription_Txt, SendDescription_Xls, SendDescription_Xlsx,
        SendDescription_Xps, SendFile_Csv, SendFile_Image, SendFile_Mht, SendFile_Pdf, SendFile_Rtf, SendFile_Txt,
        SendFile_Xls, SendFile_Xlsx, SendFile_Xps, ToolDescription_Email_As_Csv, ToolDescription_Email_As_Image,
        ToolDescription_Email_As_Mht, ToolDescription_Email_As_Pdf, ToolDescription_Email_As_Rtf,
        ToolDescription_Email_As_Txt, ToolDescription_Email_As_Xls, ToolDescription_Email_As_Xlsx,
        ToolDescription_Export_To_Csv, ToolDescription_Export_To_Html, ToolDescription_Export_To_Image,
        ToolDescription_Export_To_Mht, ToolDescription_Export_To_Pdf, ToolDescription_Export_To_Rtf,
        ToolDescription_Export_To_Txt, ToolDescription_Export_To_Xls, ToolDescription_Export_To_Xlsx,
        ToolDescription_Print, ToolDescription_PrintPreview_ClosePrintPreview,
        ToolDescription_PrintPreview_DocumentMap, ToolDescription_PrintPreview_ExportTo,
        ToolDescription_PrintPreview_ExportToEmail, ToolDescription_PrintPreview_Find,
        ToolDescription_PrintPreview_FirstPage, ToolDescription_PrintPreview_Hand,
        ToolDescription_PrintPreview_HeaderAndFooter, ToolDescription_PrintPreview_LastPage,
        ToolDescription_PrintPreview_Magnifier, ToolDescription_PrintPreview_NextPage,
        ToolDescription_PrintPreview_Options, ToolDescription_PrintPreview_PageColor,
        ToolDescription_PrintPreview_PageSetup, ToolDescription_PrintPreview_Parameters,
        ToolDescription_PrintPreview_Pointer, ToolDescription_PrintPreview_PreviousPage,
        ToolDescription_PrintPreview_QuickPrint, ToolDescription_PrintPreview_ViewManyPages,
        ToolDescription_PrintPreview_Watermark, ToolDescription_PrintPreview_ZoomIn,
        ToolDescription_PrintPreview_ZoomOut, ToolDescription_Ribbon_PrintPreview_Landscape,
        ToolDescription_Ribbon_PrintPreview_Margins, ToolDescription_Ribbon_PrintPreview_Open,
        ToolDescription_Ribbon_PrintPreview_PageSetupDialog, ToolDescription_Ribbon_PrintPreview_PaperKind,
        ToolDescription_Ribbon_PrintPreview_Save, ToolDescription_Ribbon_PrintPreview_Scale,
        ToolDescription_Ribbon_PrintPreview_Zoom, ToolTipTitle_Background, ToolTipTitle_ClosePreview,
        ToolTipTitle_DocumentMap, ToolTipTitle_Export, ToolTipTitle_Find, ToolTipTitle_FirstPage, ToolTipTitle_Hand,
        ToolTipTitle_HeaderFooter, ToolTipTitle_Landscape, ToolTipTitle_LastPage, ToolTipTitle_Magnifier,
        ToolTipTitle_Margins, ToolTipTitle_MultiplePages, ToolTipTitle_NextPage, ToolTipTitle_Options,
        ToolTipTitle_PageSetup, ToolTipTitle_PaperKind, ToolTipTitle_Parameters, ToolTipTitle_Pointer,
        ToolTipTitle_PreviousPage, ToolTipTitle_Print, ToolTipTitle_QuickPrint, ToolTipTitle_Scale,
        ToolTipTitle_Send, ToolTipTitle_Watermark, ToolTipTitle_Zoom, ToolTipTitle_ZoomIn, ToolTipTitle_ZoomOut,
        ToolTitle_Background, ToolTitle_Export, ToolTitle_ExportTo, ToolTitle_Find, ToolTitle_FirstPage,
        ToolTitle_GoTo, ToolTitle_Hand, ToolTitle_HeaderFooter, ToolTitle_Landscape, ToolTitle_LastPage,
        ToolTitle_Magnifier, ToolTitle_Margins, ToolTitle_MultiplePages, ToolTitle_Navigation, ToolTitle_NextPage,
        ToolTitle_Open, ToolTitle_Options, ToolTitle_PageBackground, ToolTitle_PageMargins, ToolTitle_PageSetup,
        ToolTitle_PageSetupDialog, ToolTitle_PaperKind, ToolTitle_Parameters, ToolTitle_Pointer,
        ToolTitle_PreviousPage, ToolTitle_Print, ToolTitle_PrintDialog, ToolTitle_PrintPreview, ToolTitle_QuickPrint,
        ToolTitle_Ribbon_File_Separator, ToolTitle_Ribbon_MarginsSeparator, ToolTitle_Save, ToolTitle_Scale,
        ToolTitle_Send, ToolTitle_Tools, ToolTitle_Watermark, ToolTitle_Zoom, ToolTitle_ZoomExact,
        ToolTitle_ZoomFactor, ToolTitle_ZoomIn, ToolTitle_ZoomOut, Txt_FormCaption, Txt_MenuCaption_ExportModeText,
        Txt_MenuCaption_ExportModeValue, Txt_MenuCaption_QualifierNone, Txt_MenuCaption_ValueSeparator_TAB,
        Txt_OpenOptions_Encoding, Txt_OpenOptions_ExportMode, Txt_OpenOptions_QuoteStringsWithSeparators,
        Txt_OpenOptions_ValueSeparator, Xls_FormCaption, Xls_MenuCaption_ConversionMode_DifferentFiles,
        Xls_MenuCaption_ConversionMode_SingleFile, Xls_OpenOptions_ConversionMode, Xls_OpenOptions_ExportMode,
        Xls_OpenOptions_SheetName, Xlsx_FormCaption, Xlsx_MenuCaption_ConversionMode_DifferentFiles,
        Xlsx_MenuCaption_ConversionMode_SingleFile, Xlsx_MenuCaption_ConversionMode_SingleFilePageByPage,
        Xlsx_OpenOptions_ConversionMode, Xlsx_OpenOptions_PageRange, Xps_FormCaption, ZoomTrackBar_PageWidth,
        ZoomTrackBar_TextWidth, ZoomTrackBar_TwoPages, ZoomTrackBar_WholePage
    }

    /// <summary>Gives the preview window its texts; a subclass set as Active translates them.</summary>
    public class PreviewLocalizer
    {
        static PreviewLocalizer active;
        public static PreviewLocalizer Active { get { return active ?? (active = new PreviewLocalizer()); } set { active = value; } }

        public virtual string GetLocalizedString(PreviewStringId id)
        {
            switch (id)
            {
                case PreviewStringId.PreviewForm_Caption: return "Preview";
                case PreviewStringId.MenuItem_File: return "File";
                case PreviewStringId.MenuItem_Print: return "Print...";
                case PreviewStringId.MenuItem_Export: return "Export";
                case PreviewStringId.MenuItem_Close: return "Close";
                case PreviewStringId.Msg_NoPages: return "The document does not contain any pages.";
                case PreviewStringId.ExportPdf: return "PDF file";
                case PreviewStringId.ExportXlsx: return "Excel file";
                case PreviewStringId.ExportCsv: return "CSV file";
                case PreviewStringId.Page: return "Page";
                case PreviewStringId.ActionNameReset: return "Reset";
                case PreviewStringId.ActionNameSubmit: return "Submit";
                case PreviewStringId.CustomMarginsDescription: return "Custom margins";
                case PreviewStringId.FolderBrowserDescription: return "Select a folder";
            }
            return id.ToString();
        }
    }
}
