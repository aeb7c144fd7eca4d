/*
 * Supplies the print preview's interface text by overriding the DevExpress preview localizer. Each
 * request arrives as a PreviewStringId, is matched in one switch, and the English text written for
 * that id is passed to QUAVORIX.Translation.Trl.T; whatever Trl.T returns is handed back
 * unchanged. Ids with no case here fall through to the base localizer, so their text comes from
 * the library rather than from Trl.T. The class keeps no state and caches nothing, so each request
 * calls Trl.T again and any caching or language choice is left to Trl.T.
 */
using DevExpress.XtraPrinting.Localization;
using System;

namespace QUAVORIX.Admin.Components
{
    /// <summary>
    /// With no access modifier the class is internal to this assembly. It declares no fields and no
    /// constructor, so every instance answers identically and one instance can serve the whole
    /// preview. It has an effect only when the DevExpress printing library is given an instance and
    /// asks it for text.
    /// </summary>
    class MyPreviewLocalizer : PreviewLocalizer
    {
        /// <summary>
        /// Gets its result in two steps: find the case for id and return Trl.T of that case's
        /// English literal, or, if no case matches, return what the base localizer gives for the
        /// same id. For example, Button_OK becomes Trl.T("OK"). The literal is the only argument
        /// Trl.T receives, so it alone decides what Trl.T is asked for; the id never reaches Trl.T.
        /// Editing a literal therefore changes the request, and any translation entries matched on
        /// the old English text would stop being reached.
        /// </summary>
        public override string GetLocalizedString(PreviewStringId id)
        {
            // The switch is on an enum, and C# rejects two case labels with the same value, so
            // each id appears here at most once and adding an id that is already listed will not
            // compile. Every case ends in a return, so there is no fall-through; a new case that
            // used break instead would drop out of the switch and get the base text.
            switch (id)
            {
                // Dialog button captions. Several ids later in the switch pass these same words,
                // and Trl.T cannot tell those callers apart, so one translation of a given English
                // text serves all of them.
                case PreviewStringId.Button_Cancel:
                    return QUAVORIX.Translation.Trl.T("Cancel");

                case PreviewStringId.Button_OK:
                    return QUAVORIX.Translation.Trl.T("OK");

                case PreviewStringId.Button_Help:
                    return QUAVORIX.Translation.Trl.T("Help");

                case PreviewStringId.Button_Apply:
                    return QUAVORIX.Translation.Trl.T("Apply");
                // The SetToolTip cases supply the hover text for the preview form's toolbar
                // buttons. The blank line between each label and its return has no effect on the
                // code. Some of these texts repeat captions that appear further down under
                // ToolTitle ids, and any ids with identical text share one Trl.T request.
                case PreviewStringId.DevExpress_XtraPrinting_Preview_PreviewForm_SetToolTip_Preview:

                    return QUAVORIX.Translation.Trl.T("Preview");
                case PreviewStringId.DevExpress_XtraPrinting_Preview_PreviewForm_SetToolTip_Customize:

                    return QUAVORIX.Translation.Trl.T("Customize");
                case PreviewStringId.DevExpress_XtraPrinting_Preview_PreviewForm_SetToolTip_Print:

                    return QUAVORIX.Translation.Trl.T("Print");
                case PreviewStringId.DevExpress_XtraPrinting_Preview_PreviewForm_SetToolTip_QuickPrint:

                    return QUAVORIX.Translation.Trl.T("Quick Print");
                case PreviewStringId.DevExpress_XtraPrinting_Preview_PreviewForm_SetToolTip_PageSetup:

                    return QUAVORIX.Translation.Trl.T("Page Setup");
                case PreviewStringId.DevExpress_XtraPrinting_Preview_PreviewForm_SetToolTip_MagnifierTool:

                    return QUAVORIX.Translation.Trl.T("Magnifier");
                case PreviewStringId.DevExpress_XtraPrinting_Preview_PreviewForm_SetToolTip_ZoomInTool:

                    return QUAVORIX.Translation.Trl.T("Zoom In");
                case PreviewStringId.DevExpress_XtraPrinting_Preview_PreviewForm_SetToolTip_ZoomOutTool:

                    return QUAVORIX.Translation.Trl.T("Zoom Out");
                case PreviewStringId.DevExpress_XtraPrinting_Preview_PreviewForm_SetToolTip_ZoomTrackBar:

                    return QUAVORIX.Translation.Trl.T("Zoom");
                // The find tool's tooltip passes "Search", while ToolTitle_Find and
                // ToolTipTitle_Find further down pass "Find". Because the inputs differ, the
                // tooltip and those captions are translated independently and can end up with
                // different words.
                case PreviewStringId.DevExpress_XtraPrinting_Preview_PreviewForm_SetToolTip_FindTool:

                    return QUAVORIX.Translation.Trl.T("Search");
                case PreviewStringId.DevExpress_XtraPrinting_Preview_PreviewForm_SetToolTip_FirstPageOfDocument:

                    return QUAVORIX.Translation.Trl.T("First Page");
                case PreviewStringId.DevExpress_XtraPrinting_Preview_PreviewForm_SetToolTip_PreviousPageOfDocument:

                    return QUAVORIX.Translation.Trl.T("Previous Page");
                case PreviewStringId.DevExpress_XtraPrinting_Preview_PreviewForm_SetToolTip_NextPageOfDocument:

                    return QUAVORIX.Translation.Trl.T("Next Page");
                case PreviewStringId.DevExpress_XtraPrinting_Preview_PreviewForm_SetToolTip_LastPageOfDocument:

                    return QUAVORIX.Translation.Trl.T("Last Page");
                case PreviewStringId.DevExpress_XtraPrinting_Preview_PreviewForm_SetToolTip_MultiplePagesTool:

                    return QUAVORIX.Translation.Trl.T("Multiple Pages");
                case PreviewStringId.DevExpress_XtraPrinting_Preview_PreviewForm_SetToolTip_PageBackgroundTool:

                    return QUAVORIX.Translation.Trl.T("Background");
                case PreviewStringId.DevExpress_XtraPrinting_Preview_PreviewForm_SetToolTip_CloseTool:

                    return QUAVORIX.Translation.Trl.T("Close Preview");
                case PreviewStringId.DevExpress_XtraPrinting_Preview_PreviewForm_SetToolTip_DocumentAuthorTool:

                    return QUAVORIX.Translation.Trl.T("Header And Footer");
                case PreviewStringId.DevExpress_XtraPrinting_Preview_PreviewForm_SetToolTip_HandTool:

                    return QUAVORIX.Translation.Trl.T("Hand Tool");
                // The trailing "..." is part of the string sent to Trl.T, so "Export Document..."
                // and "Export Document" would be two separate requests. The same holds for every
                // ellipsis, colon and trailing space in this switch.
                case PreviewStringId.DevExpress_XtraPrinting_Preview_PreviewForm_SetToolTip_ExportDocumentTool:

                    return QUAVORIX.Translation.Trl.T("Export Document...");
                case PreviewStringId.DevExpress_XtraPrinting_Preview_PreviewForm_SetToolTip_SendViaEMailTool:

                    return QUAVORIX.Translation.Trl.T("Send via E-Mail...");
                case PreviewStringId.DevExpress_XtraPrinting_Preview_PreviewForm_SetToolTip_DocumentMapTool:

                    return QUAVORIX.Translation.Trl.T("Document Map");
                case PreviewStringId.DevExpress_XtraPrinting_Preview_PreviewForm_SetToolTip_ParametersTool:

                    return QUAVORIX.Translation.Trl.T("Parameters");
                case PreviewStringId.DevExpress_XtraPrinting_Preview_PreviewForm_SetToolTip_WatermarkTool:

                    return QUAVORIX.Translation.Trl.T("Watermark");
                case PreviewStringId.DevExpress_XtraPrinting_Preview_PreviewForm_SetToolTip_ScaleFactorTool:

                    return QUAVORIX.Translation.Trl.T("Scale");
                // The two Msg_CommandNotSupported ids are given short action phrases rather than
                // full sentences; whatever Trl.T returns for those phrases is the whole text shown
                // for them.
                case PreviewStringId.Msg_CommandNotSupported_Open:
                    return QUAVORIX.Translation.Trl.T("Open a document");
                case PreviewStringId.Msg_CommandNotSupported_Save:
                    return QUAVORIX.Translation.Trl.T("Save the document");
                // The Export_ cases name file types. "PDF File" is also passed for ExportFile_Pdf
                // and SendFile_Pdf further down, so all three ids get the same Trl.T result;
                // giving one of them different wording would require changing its English literal.
                case PreviewStringId.Export_PdfFiles:

                    return QUAVORIX.Translation.Trl.T("PDF File");
                // In Windows Forms caption text an & marks the following letter as the access key
                // and is not itself drawn, so here P is the key. A translation should keep exactly
                // one &, because && is drawn as a literal ampersand.
                case PreviewStringId.RibbonPage_PageLayout:

                    return QUAVORIX.Translation.Trl.T("&Page Layout");
                case PreviewStringId.Export_TextFiles:

                    return QUAVORIX.Translation.Trl.T("Text File");
                case PreviewStringId.Export_ImageFiles:

                    return QUAVORIX.Translation.Trl.T("Image File");
                case PreviewStringId.Export_CsvFiles:

                    return QUAVORIX.Translation.Trl.T("CSV File");
                case PreviewStringId.Export_MhtFiles:

                    return QUAVORIX.Translation.Trl.T("MHT File");
                case PreviewStringId.Export_XlsFiles:

                    return QUAVORIX.Translation.Trl.T("XLS File");
                // The braces only open a block around the return and do not change behaviour; the
                // case works the same as its unbraced neighbours.
                case PreviewStringId.Export_XlsxFiles: {
                        return QUAVORIX.Translation.Trl.T("XLSX File");
                    }
                case PreviewStringId.Export_RtfFiles:

                    return QUAVORIX.Translation.Trl.T("RTF File");
                case PreviewStringId.Export_HtmlFiles:

                    return QUAVORIX.Translation.Trl.T("HTML File");
                // The seven Image_ cases name the image formats Bitmap, Gif, Jpeg_Full, Png, Tiff,
                // Emf and Wmf. Each text begins with the format's short name, and the short names
                // match the seven listed in the Image_FileFormats text further down.
                case PreviewStringId.Image_Bitmap:

                    return QUAVORIX.Translation.Trl.T("BMP Bitmap Format");
                case PreviewStringId.Image_Gif:

                    return QUAVORIX.Translation.Trl.T("GIF Graphics Interchange Format");
                case PreviewStringId.Image_Jpeg_Full:

                    return QUAVORIX.Translation.Trl.T("JPEG File Interchange Format");
                case PreviewStringId.Image_Png:

                    return QUAVORIX.Translation.Trl.T("PNG Portable Network Graphics Format");
                case PreviewStringId.Image_Tiff:

                    return QUAVORIX.Translation.Trl.T("TIFF Tag Image File Format");
                case PreviewStringId.Image_Emf:

                    return QUAVORIX.Translation.Trl.T("EMF Enhanced Windows Metafile");
                case PreviewStringId.Image_Wmf:

                    return QUAVORIX.Translation.Trl.T("WMF Windows Metafile");
                // The {0} and {1} placeholders must survive translation. If the returned text is
                // passed to string.Format with page 3 and total 10, the English gives "Page 3 of
                // 10". Dropping a placeholder hides that value, and a placeholder such as {2} that
                // exceeds the supplied arguments makes string.Format throw a FormatException.
                case PreviewStringId.Msg_PageOfPages:
                    return QUAVORIX.Translation.Trl.T("Page {0} of {1}");
                // The trailing space after the colon is part of the string passed to Trl.T, so
                // trimming it changes the request. Whatever text is placed after this label
                // directly follows the space.
                case PreviewStringId.Msg_ZoomFactorLabel:
                    return QUAVORIX.Translation.Trl.T("Zoom Factor: ");
                case PreviewStringId.Msg_ZoomFactor0:
                    return QUAVORIX.Translation.Trl.T("none");
                // A shorter form of the page counter. With 2 and 7 as the two arguments, the
                // English comes out as "2 of 7"; the same placeholder rules as for Msg_PageOfPages
                // apply.
                case PreviewStringId.Msg_GetTextPageCount:
                    return QUAVORIX.Translation.Trl.T("{0} of {1}");
                case PreviewStringId.Msg_BackgroundProcessStopping:
                    return QUAVORIX.Translation.Trl.T("Stop");
                case PreviewStringId.PageMargins_PageLabel:
                    return QUAVORIX.Translation.Trl.T("Pages");
                // From here on the cases supply status and error messages. This method only
                // provides the wording; it does not detect any of the conditions these messages
                // describe.
                case PreviewStringId.Msg_NoPages:
                    return QUAVORIX.Translation.Trl.T("The document does not contain any pages.");
                case PreviewStringId.Msg_CreatingDocument:
                    return QUAVORIX.Translation.Trl.T("Creating the document...");
                case PreviewStringId.Msg_UnavailablePrinter:

                    return QUAVORIX.Translation.Trl.T("The net printer is unavailable.");
                case PreviewStringId.Msg_NoPrinters:

                    return QUAVORIX.Translation.Trl.T("No printers installed.");
                case PreviewStringId.Msg_InvalidPrinterName:

                    return QUAVORIX.Translation.Trl.T("The printer name is invalid. Please check the printer settings.");
                case PreviewStringId.Msg_ErrorDuringPrinting:
                    return QUAVORIX.Translation.Trl.T("An error occurred during printing a document.");
                // \r\n puts a carriage return and line feed inside the literal, so the message
                // shows on two lines and Trl.T receives the line break as part of its input. The
                // closing question is text only; how the user's answer is handled is decided
                // elsewhere.
                case PreviewStringId.Msg_SelectedPaperKindNotSupported:

                    return QUAVORIX.Translation.Trl.T("The current printer doesn't support the selected paper size.\r\nProceed with printing anyway?");
                case PreviewStringId.Msg_WarningCaption:
                    return QUAVORIX.Translation.Trl.T("Warning!");
                // Another yes-or-no prompt. Only the wording comes from here, and a translation
                // should still read as a question so that it fits whatever answer buttons the
                // caller shows.
                case PreviewStringId.Msg_PrinterMargins:
                    return QUAVORIX.Translation.Trl.T("One or more margins are set outside the printable area of the page. Continue?");
                case PreviewStringId.Msg_InvalidNumberPageString:
                    return QUAVORIX.Translation.Trl.T("This is not a valid page range");
                // The rule stated here, that a font size must be greater than zero, is not checked
                // by this method; it only supplies the text shown when that check fails.
                case PreviewStringId.Msg_InvalidFontSizeValue:
                    return QUAVORIX.Translation.Trl.T("The font size cannot be set to zero or a negative number");
                case PreviewStringId.Msg_InvalidFontName:

                    return QUAVORIX.Translation.Trl.T("This font is not yet supported");
                // Two placeholders give the allowed bounds in order. With 0 and 25 as arguments
                // the first placeholder becomes 0 and the second 25, so a translation may reorder
                // the words but must keep both {0} and {1}.
                case PreviewStringId.Msg_InvalidMarginSizeBetween:
                    return QUAVORIX.Translation.Trl.T("The number must be beetween {0} and {1}.");
                case PreviewStringId.Msg_InvalidNumericValue:
                    return QUAVORIX.Translation.Trl.T("This is not a valid measurement.");
                case PreviewStringId.Msg_ExportFileIsUsed:
                    // The \" escapes put literal quote marks around the {0} placeholder, so the
                    // file name appears quoted. With report.pdf as the argument the text reads:
                    // The process cannot access the file "report.pdf" because it is being used by
                    // another process.
                    return QUAVORIX.Translation.Trl.T("The process cannot access the file \"{0}\" because it is being used by another process.");
                case PreviewStringId.Msg_ExportFileIsReadOnly:
                    return QUAVORIX.Translation.Trl.T("File \"{0}\" is set to read-only, try again with a different file name.");
                case PreviewStringId.Msg_ShowOpenDialog:
                    return QUAVORIX.Translation.Trl.T("Do you want to open this file?");
                case PreviewStringId.Caption_Export:
                    return QUAVORIX.Translation.Trl.T("Export");
                case PreviewStringId.Msg_BarCodeBoundariesError:
                    return QUAVORIX.Translation.Trl.T("Control's boundaries are too small for the barcode");
                case PreviewStringId.Msg_BarCodeInvalidCharacters:
                    return QUAVORIX.Translation.Trl.T("There are invalid characters in the text");
                case PreviewStringId.Msg_BarCodeInvalidFormat:
                    return QUAVORIX.Translation.Trl.T("Invalid text format");
                case PreviewStringId.Msg_BarCodeDataTooLong:
                    // The byte limit is written into the text only. This method does not enforce
                    // it, and changing the number here changes the message but not the limit.
                    return QUAVORIX.Translation.Trl.T("Binary data can't be longer than 1033 bytes.");
                case PreviewStringId.Msg_ExportToMultipleStream:
                    // The words SingleFile, SingleFilePageByPage and DifferentFiles inside this
                    // message are written as single words, whereas the mode captions further down
                    // read "Single file" and so on. These are separate literals, so translating
                    // one does not change the other.
                    return QUAVORIX.Translation.Trl.T("A document can't be exported to a stream in the DifferentFiles mode. Use the SingleFile or SingleFilePageByPage mode instead.");
                case PreviewStringId.Msg_ExportImageSizeExceeded:
                    return QUAVORIX.Translation.Trl.T("The output file is too big. Try to reduce the number of its pages, or split it into several documents.");
                case PreviewStringId.Msg_ExportImageSizeExceeded_JpegFormat:
                    return QUAVORIX.Translation.Trl.T("The output file is too big to create a JPEG file. Please choose another image format or another export mode.");
                case PreviewStringId.Msg_ExportImageSizeExceeded_MultipageSingleFile:
                    return QUAVORIX.Translation.Trl.T("The output file is too big. Please try to reduce the image resolution,\r\nor choose another export mode.");
                // The four size messages state the well-known sheet limits of 65,536 rows and 256
                // columns for XLS and 1,048,576 rows and 16,384 columns for XLSX. The figures are
                // fixed text inside each literal; the export itself is the code that compares
                // against such limits.
                case PreviewStringId.Msg_ExportSizeExceeded_XlsFormat_Rows:
                    return QUAVORIX.Translation.Trl.T("The created XLS file is too big for the XLS format, because it contains more than 65,536 rows.\r\nPlease try to use the XLSX format, instead.");
                case PreviewStringId.Msg_ExportSizeExceeded_XlsFormat_Columns:
                    return QUAVORIX.Translation.Trl.T("The created XLS file is too big for the XLS format, because it contains more than 256 columns.\r\nPlease try to use the XLSX format, instead.");
                case PreviewStringId.Msg_ExportSizeExceeded_XlsxFormat_Rows:
                    return QUAVORIX.Translation.Trl.T("The created XLSX file is too big for the XLSX format, because it contains more than 1,048,576 rows.\r\nPlease try to reduce the amount of rows in your report and export the report to XLSX again.");
                case PreviewStringId.Msg_ExportSizeExceeded_XlsxFormat_Columns:
                    return QUAVORIX.Translation.Trl.T("The created XLSX file is too big for the XLSX format, because it contains more than 16,384 columns.\r\nPlease try to reduce the amount of rows in your report and export the report to XLSX again.");
                case PreviewStringId.LoadDocumentDialog_Prnx_Filter:

                    // The returned text is a yes-or-no question. As with the other prompts, this
                    // method supplies only the words and does not decide what happens on either
                    // answer.
                    return QUAVORIX.Translation.Trl.T("The specified file doesn't have a PRNX extension. Proceed anyway?");
                case PreviewStringId.DocumentLoader_Msg_Unavailable:

                    return QUAVORIX.Translation.Trl.T("The specified file doesn't contain valid XML data in the PRNX format. Loading is stopped.");
                case PreviewStringId.Msg_PageNumberOutOfRange:
                    return QUAVORIX.Translation.Trl.T("There is no page numbered {0} in this document.");
                case PreviewStringId.PropertyGridUtils_PropertyNotFoundExceptionText:

                    return QUAVORIX.Translation.Trl.T("Invalid property name");
                case PreviewStringId.RemotePrint_QuickPrint_ProgressForm_Caption:

                    return QUAVORIX.Translation.Trl.T("Printing");
                case PreviewStringId.RemotePrint_Msg_PathToLongException:
                    // The \r\n splits the message into two lines; a translation that keeps the
                    // break keeps the same two-line layout.
                    return QUAVORIX.Translation.Trl.T("The path is too long.\r\nTry a shorter name.");
                // Unit names for measurements. The millimetre unit is given as the abbreviation
                // "mm" while the inch is spelled out, and each is translated only as the literal
                // it passes.
                case PreviewStringId.Inch_s_:

                    return QUAVORIX.Translation.Trl.T("Inch");
                case PreviewStringId.Millimeter_s_:

                    return QUAVORIX.Translation.Trl.T("mm");
                // Labels for the four margin edges. They are separate literals from the labels
                // written into the CustomMarginsDescription text further down, so changing one
                // does not change the other.
                case PreviewStringId.PageMargins_TopMargin:
                    return QUAVORIX.Translation.Trl.T("Top Margin");
                case PreviewStringId.PageMargins_BottomMargin:
                    return QUAVORIX.Translation.Trl.T("Bottom Margin");
                case PreviewStringId.PageMargins_LeftMargin:
                    return QUAVORIX.Translation.Trl.T("Left Margin");
                case PreviewStringId.PageMargins_RightMargin:
                    return QUAVORIX.Translation.Trl.T("Right Margin");

                case PreviewStringId.Msg_Page_Copyfragment_1:
                    return QUAVORIX.Translation.Trl.T("Page");

                case PreviewStringId.PageBackground_SelectPicture:
                    return QUAVORIX.Translation.Trl.T("Select Picture");
                case PreviewStringId.PageBackground_Stretch:
                    return QUAVORIX.Translation.Trl.T("Stretch");
                case PreviewStringId.PageBackground_Clip:
                    return QUAVORIX.Translation.Trl.T("Clip");
                case PreviewStringId.PageBackground_Zoom:
                    return QUAVORIX.Translation.Trl.T("Zoom");
                // The watermark presets are passed in upper case, and the case is part of the
                // string Trl.T receives. A request for "Draft" would therefore be a different
                // request from "DRAFT".
                case PreviewStringId.PageBackground_Strings_ASAP:
                    return QUAVORIX.Translation.Trl.T("ASAP");
                case PreviewStringId.PageBackground_Strings_Confidential:
                    return QUAVORIX.Translation.Trl.T("CONFIDENTIAL");
                case PreviewStringId.PageBackground_Strings_Copy:
                    return QUAVORIX.Translation.Trl.T("COPY");
                case PreviewStringId.PageBackground_Strings_DoNotCopy:
                    return QUAVORIX.Translation.Trl.T("DO NOT COPY");
                case PreviewStringId.PageBackground_Strings_Draft:
                    return QUAVORIX.Translation.Trl.T("DRAFT");
                case PreviewStringId.PageBackground_Strings_Evaluation:
                    return QUAVORIX.Translation.Trl.T("EVALUATION");
                case PreviewStringId.PageBackground_Strings_Original:
                    return QUAVORIX.Translation.Trl.T("ORIGINAL");
                case PreviewStringId.PageBackground_Strings_Personal:
                    return QUAVORIX.Translation.Trl.T("PERSONAL");
                case PreviewStringId.PageBackground_Strings_Sample:
                    return QUAVORIX.Translation.Trl.T("SAMPLE");
                case PreviewStringId.PageBackground_Strings_TopSecret:
                    return QUAVORIX.Translation.Trl.T("TOP SECRET");
                case PreviewStringId.PageBackground_Strings_Urgent:
                    return QUAVORIX.Translation.Trl.T("URGENT");
                // Tile direction names; the diagonal ones are written without a space, and that
                // spelling is exactly what Trl.T receives.
                case PreviewStringId.PageBackground_TileType_Horizontal:
                    return QUAVORIX.Translation.Trl.T("Horizontal");
                case PreviewStringId.PageBackground_TileType_Vertical:
                    return QUAVORIX.Translation.Trl.T("Vertical");
                case PreviewStringId.PageBackground_TileType_BackwardDiagonal:
                    return QUAVORIX.Translation.Trl.T("BackwardDiagonal");
                case PreviewStringId.PageBackground_TileType_ForwardDiagonal:
                    return QUAVORIX.Translation.Trl.T("ForwardDiagonal");
                case PreviewStringId.PageBackground_VAlign_Bottom:
                    return QUAVORIX.Translation.Trl.T("Bottom");
                case PreviewStringId.PageBackground_VAlign_Middle:
                    return QUAVORIX.Translation.Trl.T("Middle");
                case PreviewStringId.PageBackground_VAlign_Top:
                    return QUAVORIX.Translation.Trl.T("Top");
                case PreviewStringId.PageBackground_Align_Left:
                    return QUAVORIX.Translation.Trl.T("Left");
                case PreviewStringId.PageBackground_Align_Center:
                    return QUAVORIX.Translation.Trl.T("Center");
                case PreviewStringId.PageBackground_Align_Right:
                    return QUAVORIX.Translation.Trl.T("Right");
                // Both draw-mode captions carry access keys, f and B, which differ from each
                // other. A translation should likewise give the two options different letters.
                case PreviewStringId.PageBackground_DrawMode_Infront:
                    return QUAVORIX.Translation.Trl.T("In &front");
                case PreviewStringId.PageBackground_DrawMode_Behind:
                    return QUAVORIX.Translation.Trl.T("&Behind");
                // These two choices carry the access keys A and P. Giving both translations the
                // same marked letter would leave two controls with one key.
                case PreviewStringId.PrintDialog_All:
                    return QUAVORIX.Translation.Trl.T("&All");
                case PreviewStringId.PrintDialog_Pages:
                    return QUAVORIX.Translation.Trl.T("&Pages:");

                case PreviewStringId.Dialog_TitleSaveFile:
                    return QUAVORIX.Translation.Trl.T("Save As");

                // The FileNameFilters_ cases supply only the descriptive name of a file type. No
                // pipe separators or patterns appear in these literals, unlike the Dialog_Filter
                // text further down.
                case PreviewStringId.FileNameFilters_PdfDocument:
                    return QUAVORIX.Translation.Trl.T("PDF Document");

                case PreviewStringId.FileNameFilters_HtmlDocument:
                    return QUAVORIX.Translation.Trl.T("HTML Document");

                case PreviewStringId.FileNameFilters_MhtDocument:
                    return QUAVORIX.Translation.Trl.T("MHT Document");

                case PreviewStringId.FileNameFilters_RtfDocument:
                    return QUAVORIX.Translation.Trl.T("Rich Text Document");
                case PreviewStringId.FileNameFilters_XlsDocument:

                    return QUAVORIX.Translation.Trl.T("XLS Document");
                case PreviewStringId.FileNameFilters_XlsxDocument:

                    return QUAVORIX.Translation.Trl.T("XLSX Document");
                case PreviewStringId.FileNameFilters_CsvDocument:

                    return QUAVORIX.Translation.Trl.T("CSV Document");
                case PreviewStringId.FileNameFilters_TextDocument:

                    return QUAVORIX.Translation.Trl.T("Text Document");
                case PreviewStringId.FileNameFilters_ProprietaryNative:

                    return QUAVORIX.Translation.Trl.T("Native Format");

                case PreviewStringId.FileNameFilters_XpsDocument:

                    return QUAVORIX.Translation.Trl.T("XPS Document");

                // The menu captions mark access keys with &. The file menu's items use u in "Page
                // Set&up...", P, r, E, d and x, which are all distinct; translations should keep
                // the keys distinct within each menu.
                case PreviewStringId.MenuCaption_File:

                    return QUAVORIX.Translation.Trl.T("&File");

                case PreviewStringId.MenuCaption_View:

                    return QUAVORIX.Translation.Trl.T("&View");

                case PreviewStringId.MenuCaption_Background:

                    return QUAVORIX.Translation.Trl.T("&Background");

                case PreviewStringId.MenuCaption_PageSetup:

                    return QUAVORIX.Translation.Trl.T("Page Set&up...");

                case PreviewStringId.MenuCaption_Print:

                    return QUAVORIX.Translation.Trl.T("&Print...");

                case PreviewStringId.MenuCaption_PrintDirect:

                    return QUAVORIX.Translation.Trl.T("P&rint");

                case PreviewStringId.MenuCaption_ExportTo:

                    return QUAVORIX.Translation.Trl.T("&Export To");

                case PreviewStringId.MenuCaption_SendAs:

                    return QUAVORIX.Translation.Trl.T("Sen&d As");

                case PreviewStringId.MenuCaption_Exit:

                    return QUAVORIX.Translation.Trl.T("E&xit");

                case PreviewStringId.MenuCaption_Toolbar:

                    return QUAVORIX.Translation.Trl.T("&Toolbar");

                case PreviewStringId.MenuCaption_Statusbar:

                    return QUAVORIX.Translation.Trl.T("&Statusbar");

                // The two view captions pass "&Continuous" and "&Facing". Each carries its own
                // access key, so the marked letters should stay different in any translation.
                case PreviewStringId.MenuCaption_ContinuousView:

                    return QUAVORIX.Translation.Trl.T("&Continuous");

                case PreviewStringId.MenuCaption_MultiplePagesView:

                    return QUAVORIX.Translation.Trl.T("&Facing");

                case PreviewStringId.MenuCaption_Color:

                    return QUAVORIX.Translation.Trl.T("&Color...");

                case PreviewStringId.MenuCaption_Watermark:

                    return QUAVORIX.Translation.Trl.T("&Watermark...");

                // Preset zoom choices. They are sent to Trl.T separately from the ToolTitle and
                // ToolTipTitle zoom captions even where the words overlap.
                case PreviewStringId.ZoomTrackBar_PageWidth:
                    return QUAVORIX.Translation.Trl.T("Page Width");

                case PreviewStringId.ZoomTrackBar_TextWidth:
                    return QUAVORIX.Translation.Trl.T("Text Width");

                case PreviewStringId.ZoomTrackBar_WholePage:
                    return QUAVORIX.Translation.Trl.T("Whole Page");

                case PreviewStringId.ZoomTrackBar_TwoPages:
                    return QUAVORIX.Translation.Trl.T("Two Pages");

                // The square brackets are part of each literal and reach Trl.T as written, so
                // "[Page #]" and "Page #" would be different requests.
                case PreviewStringId.PageHeaderFooter_PageInfo_Page:
                    return QUAVORIX.Translation.Trl.T("[Page #]");

                case PreviewStringId.PageHeaderFooter_PageInfo_PageOfPages:
                    return QUAVORIX.Translation.Trl.T("[Page # of Pages #]");

                case PreviewStringId.PageHeaderFooter_PageInfo_PrintDate:
                    return QUAVORIX.Translation.Trl.T("[Date Printed]");

                case PreviewStringId.PageHeaderFooter_PageInfo_PrintTime:
                    return QUAVORIX.Translation.Trl.T("[Time Printed]");

                case PreviewStringId.PageHeaderFooter_PageInfo_UserName:
                    return QUAVORIX.Translation.Trl.T("[User Name]");
                case PreviewStringId.PageHeaderFooter_PageInfo_PageOfDocument:

                    return QUAVORIX.Translation.Trl.T("From");

                case PreviewStringId.RibbonCaption_MainToolbar:

                    return QUAVORIX.Translation.Trl.T("Toolbar");

                case PreviewStringId.RibbonCaption_MenuTabMain:

                    return QUAVORIX.Translation.Trl.T("Main Menu");

                case PreviewStringId.RibbonCaption_StatusBar:

                    return QUAVORIX.Translation.Trl.T("Status Bar");
                // The four ScaleType texts are fragments: "% normal size" starts with the percent
                // sign that follows a number. Each fragment is a separate Trl.T call, so a
                // translation can change the words inside each piece but cannot change the order
                // in which the pieces are shown.
                case PreviewStringId.ScaleType_Adjust:

                    return QUAVORIX.Translation.Trl.T("Adjust to:");

                case PreviewStringId.ScaleType_PercentOfNormalSize:

                    return QUAVORIX.Translation.Trl.T("% normal size");

                case PreviewStringId.ScaleType_FitTo:

                    return QUAVORIX.Translation.Trl.T("Fit to");

                case PreviewStringId.ScaleType_PageWidth:

                    return QUAVORIX.Translation.Trl.T("pages wide");

                case PreviewStringId.Label_PageRange:

                    return QUAVORIX.Translation.Trl.T("Page range:");

                case PreviewStringId.Pdf_OpenOptions_ShowPrintDialog:

                    return QUAVORIX.Translation.Trl.T("Show print dialog on open");

                case PreviewStringId.Pdf_DontEmbeddedFontList:

                    return QUAVORIX.Translation.Trl.T("Don't embed these fonts:");

                case PreviewStringId.Pdf_PermissionPassword:

                    return QUAVORIX.Translation.Trl.T("Password Security:");

                case PreviewStringId.Pdf_ImageQuality:

                    return QUAVORIX.Translation.Trl.T("Images quality:");

                // Five image-quality levels, from Lowest to Highest, each with its own literal.
                // "Low" and "High" are also used for other ids elsewhere, so those ids share one
                // Trl.T request.
                case PreviewStringId.MenuCaption_Pdf_ImageQuality_Lowest:

                    return QUAVORIX.Translation.Trl.T("Lowest");

                case PreviewStringId.MenuCaption_Pdf_ImageQuality_Low:

                    return QUAVORIX.Translation.Trl.T("Low");

                case PreviewStringId.MenuCaption_Pdf_ImageQuality_Medium:

                    return QUAVORIX.Translation.Trl.T("Medium");

                case PreviewStringId.MenuCaption_Pdf_ImageQuality_High:

                    return QUAVORIX.Translation.Trl.T("High");

                case PreviewStringId.MenuCaption_Pdf_ImageQuality_Highest:

                    return QUAVORIX.Translation.Trl.T("Highest");

                // Document-property labels ending in colons. "Title:" is also passed for
                // Html_OpenOptions_Title and Pdf_DocumentInfo_Title, so all three get the same
                // translated text.
                case PreviewStringId.Pdf_DocumentOptions_Author:

                    return QUAVORIX.Translation.Trl.T("Author:");

                case PreviewStringId.Pdf_DocumentOptions_Application:

                    return QUAVORIX.Translation.Trl.T("Application:");

                case PreviewStringId.Pdf_DocumentOptions_Title:

                    return QUAVORIX.Translation.Trl.T("Title:");

                case PreviewStringId.Pdf_DocumentOptions_Subject:

                    return QUAVORIX.Translation.Trl.T("Subject:");

                case PreviewStringId.Pdf_DocumentOptions_Keywords:

                    return QUAVORIX.Translation.Trl.T("Keywords:");

                case PreviewStringId.Pdf_RecompressImages_None:

                    return QUAVORIX.Translation.Trl.T("None");

                case PreviewStringId.Pdf_RecompressImages_LowQuality:

                    // The resolution given in brackets is part of the caption text only; this
                    // method does not set any resolution.
                    return QUAVORIX.Translation.Trl.T("Low Resolution (150 dpi)");

                case PreviewStringId.Pdf_RecompressImages_HighQuality:

                    return QUAVORIX.Translation.Trl.T("High Resolution");

                case PreviewStringId.Pdf_PasswordDocumentOpen:

                    return QUAVORIX.Translation.Trl.T("None");

                // Permission choices for a protected PDF, one literal each. The texts describe
                // what users may do, and the setting chosen from them is applied by other code.
                case PreviewStringId.Pdf_PasswordOptions_Assembling:

                    return QUAVORIX.Translation.Trl.T("Inserting, deleting and rotating pages");

                case PreviewStringId.Pdf_PasswordOptions_FillingIn:

                    return QUAVORIX.Translation.Trl.T("Filling in form fields and signing existing signature fields");

                case PreviewStringId.Pdf_PasswordOptions_Notation:

                    return QUAVORIX.Translation.Trl.T("Commenting, filling in form fields, and signing existing signature fields");

                case PreviewStringId.Pdf_PasswordOptions_All:

                    return QUAVORIX.Translation.Trl.T("Any except extracting pages");

                // The two password forms each take a caption, a description and a field label.
                // These six literals pass through Trl.T separately, so a translation has to keep
                // the two forms' wording consistent by hand.
                case PreviewStringId.Pdf_DocumentOpenPasswordForm_Caption:
                    return QUAVORIX.Translation.Trl.T("Confirm Document Open Password");
                case PreviewStringId.Pdf_DocumentOpenPasswordForm_Description:

                    return QUAVORIX.Translation.Trl.T("Please confirm the Document Open Password. Be sure to make a note of the password. It will be required to open the document.");

                case PreviewStringId.Pdf_DocumentOpenPasswordForm_Text:

                    // The & before the second s makes s this field's access key; the permissions
                    // field below uses P, so the two forms keep separate keys.
                    return QUAVORIX.Translation.Trl.T("Document Open Pa&ssword:");
                case PreviewStringId.Pdf_PermissionsPasswordForm_Caption:
                    return QUAVORIX.Translation.Trl.T("Confirm Permissions Password");
                case PreviewStringId.Pdf_PermissionsPasswordForm_Description:

                    return QUAVORIX.Translation.Trl.T("Please confirm the Permissions Password. Be sure to make a note of the password. You will need it to change these settings in the future.");

                case PreviewStringId.Pdf_PermissionsPasswordForm_Text:

                    return QUAVORIX.Translation.Trl.T("&Permissions Password:");

                case PreviewStringId.Msg_PasswordsDontMatch:
                    return QUAVORIX.Translation.Trl.T("Confirmation password does not match. Please start over and enter the password again.");
                // HTML export options. The conversion-mode captions "Single file", "Single file
                // page-by-page" and "Different files" are also passed for the MHT, XLS, XLSX and
                // multipage MHT cases, so each caption is one shared request.
                case PreviewStringId.Html_OpenOptions_ConversionMode:

                    return QUAVORIX.Translation.Trl.T("Export mode:");

                case PreviewStringId.Html_MenuCaption_ConversionMode_SingleFile:

                    return QUAVORIX.Translation.Trl.T("Single file");

                case PreviewStringId.Html_MenuCaption_ConversionMode_SingleFilePageByPage:

                    return QUAVORIX.Translation.Trl.T("Single file page-by-page");

                case PreviewStringId.Html_MenuCaption_ConversionMode_DifferentFiles:

                    return QUAVORIX.Translation.Trl.T("Different files");

                case PreviewStringId.Html_OpenOptions_CharacterSet:

                    return QUAVORIX.Translation.Trl.T("Character set:");
                case PreviewStringId.Html_OpenOptions_Title:

                    return QUAVORIX.Translation.Trl.T("Title:");
                case PreviewStringId.Html_OpenOptions_RemoveCarriageReturns:

                    return QUAVORIX.Translation.Trl.T("Remove carriage returns");
                case PreviewStringId.Html_OpenOptions_EmbedImagesInHtml:

                    return QUAVORIX.Translation.Trl.T("Embed images in HTML");
                case PreviewStringId.Html_OpenOptions_PageRange:

                    return QUAVORIX.Translation.Trl.T("Page range:");
                case PreviewStringId.Html_OpenOptions_PageBorderWidth:

                    return QUAVORIX.Translation.Trl.T("Page border width:");
                case PreviewStringId.Html_OpenOptions_PageBorderColor:

                    return QUAVORIX.Translation.Trl.T("Page border color:");
                // Same texts as the HTML options above, so the two dialogs show identical
                // translated labels wherever the English matches.
                case PreviewStringId.Mht_OpenOptions_ConversionMode:

                    return QUAVORIX.Translation.Trl.T("Export mode:");

                case PreviewStringId.Mht_MenuCaption_ConversionMode_SingleFile:

                    return QUAVORIX.Translation.Trl.T("Single file");

                case PreviewStringId.Mht_MenuCaption_ConversionMode_SingleFilePageByPage:

                    return QUAVORIX.Translation.Trl.T("Single file page-by-page");

                case PreviewStringId.Mht_OpenOptions_PageRange:

                    return QUAVORIX.Translation.Trl.T("Page range:");

                case PreviewStringId.Mht_OpenOptions_ExportWatermarks:

                    return QUAVORIX.Translation.Trl.T("Export watermarks");
                // Text-export options. "TAB" is passed in upper case as its own literal and is
                // what the separator list shows for the tab character.
                case PreviewStringId.Txt_OpenOptions_ValueSeparator:

                    return QUAVORIX.Translation.Trl.T("Text separator:");

                case PreviewStringId.Txt_MenuCaption_ValueSeparator_TAB:

                    return QUAVORIX.Translation.Trl.T("TAB");

                case PreviewStringId.Txt_OpenOptions_Encoding:

                    return QUAVORIX.Translation.Trl.T("Encoding:");

                case PreviewStringId.Txt_OpenOptions_QuoteStringsWithSeparators:

                    return QUAVORIX.Translation.Trl.T("Quote strings with separators");

                case PreviewStringId.Txt_OpenOptions_ExportMode:

                    return QUAVORIX.Translation.Trl.T("Text export mode:");

                case PreviewStringId.Txt_MenuCaption_ExportModeText:

                    return QUAVORIX.Translation.Trl.T("Value");

                case PreviewStringId.Txt_MenuCaption_ExportModeValue:

                    return QUAVORIX.Translation.Trl.T("Text");

                // The CSV option caption "Show grid lines" is a single literal that no other id in
                // this switch passes.
                case PreviewStringId.Csv_OpenOptions_ExportGridLines:

                    return QUAVORIX.Translation.Trl.T("Show grid lines");

                case PreviewStringId.Xls_OpenOptions_ExportMode:

                    return QUAVORIX.Translation.Trl.T("Export hyperlinks");

                // Labels for XLS options. "Export mode:" is shared with the HTML, MHT, XLSX and
                // multipage MHT cases.
                case PreviewStringId.Xls_OpenOptions_SheetName:

                    return QUAVORIX.Translation.Trl.T("Sheet name:");

                case PreviewStringId.Xls_OpenOptions_ConversionMode:

                    return QUAVORIX.Translation.Trl.T("Export mode:");

                case PreviewStringId.Xls_MenuCaption_ConversionMode_SingleFile:

                    return QUAVORIX.Translation.Trl.T("Single file");

                case PreviewStringId.Xls_MenuCaption_ConversionMode_DifferentFiles:

                    return QUAVORIX.Translation.Trl.T("Different files");

                case PreviewStringId.Rtf_OpenOptions_PageRange:

                    return QUAVORIX.Translation.Trl.T("Page range:");
                // XLSX options use the same three conversion-mode captions and the same "Page
                // range:" label as the HTML and MHT cases.
                case PreviewStringId.Xlsx_OpenOptions_ConversionMode:

                    return QUAVORIX.Translation.Trl.T("Export mode:");

                case PreviewStringId.Xlsx_MenuCaption_ConversionMode_SingleFile:

                    return QUAVORIX.Translation.Trl.T("Single file");

                case PreviewStringId.Xlsx_MenuCaption_ConversionMode_SingleFilePageByPage:

                    return QUAVORIX.Translation.Trl.T("Single file page-by-page");

                case PreviewStringId.Xlsx_MenuCaption_ConversionMode_DifferentFiles:

                    return QUAVORIX.Translation.Trl.T("Different files");

                case PreviewStringId.Xlsx_OpenOptions_PageRange:

                    return QUAVORIX.Translation.Trl.T("Page range:");
                case PreviewStringId.Mht_Multipage_OpenOptions_ConversionMode:

                    return QUAVORIX.Translation.Trl.T("Export mode:");

                case PreviewStringId.Mht_Multipage_MenuCaption_ConversionMode_SingleFile:

                    return QUAVORIX.Translation.Trl.T("Single file");

                case PreviewStringId.Mht_Multipage_MenuCaption_ConversionMode_SingleFilePageByPage:

                    return QUAVORIX.Translation.Trl.T("Single file page-by-page");

                case PreviewStringId.Mht_Multipage_MenuCaption_ConversionMode_DifferentFiles:

                    return QUAVORIX.Translation.Trl.T("Different files");

                case PreviewStringId.Mht_Multipage_OpenOptions_PageRange:

                    return QUAVORIX.Translation.Trl.T("Page range:");

                // Image export options. The unit in brackets, dpi, is part of the label text, and
                // both page-border labels repeat the HTML literals exactly.
                case PreviewStringId.Image_OpenOptions_PageBorderWidth:

                    return QUAVORIX.Translation.Trl.T("Page border width:");

                case PreviewStringId.Image_OpenOptions_PageBorderColor:

                    return QUAVORIX.Translation.Trl.T("Page border color:");

                case PreviewStringId.Image_OpenOptions_Format:

                    return QUAVORIX.Translation.Trl.T("Image format:");

                case PreviewStringId.Image_OpenOptions_Resolution:

                    return QUAVORIX.Translation.Trl.T("Resolution (dpi):");

                case PreviewStringId.Image_OpenOptions_Compressed:

                    return QUAVORIX.Translation.Trl.T("Compressed");

                case PreviewStringId.Image_OpenOptions_PageRange:

                    return QUAVORIX.Translation.Trl.T("Page range:");

                // Five PDF compression captions. "Normal" is also passed for Rbn_Caption_Normal
                // and Msg_Default_Margins, so that one request covers all three uses.
                case PreviewStringId.Pdf_OpenOptions_CompressionLevel:

                    return QUAVORIX.Translation.Trl.T("Compression:");

                case PreviewStringId.MenuCaption_Pdf_CompressionLevel_None:

                    return QUAVORIX.Translation.Trl.T("Not compressed");

                case PreviewStringId.MenuCaption_Pdf_CompressionLevel_Normal:

                    return QUAVORIX.Translation.Trl.T("Normal");

                case PreviewStringId.MenuCaption_Pdf_CompressionLevel_Maximum:

                    return QUAVORIX.Translation.Trl.T("Maximum");

                case PreviewStringId.MenuCaption_Pdf_CompressionLevel_Fast:

                    return QUAVORIX.Translation.Trl.T("Fast");

                case PreviewStringId.MenuCaption_Pdf_CompressionLevel_SuperFast:

                    return QUAVORIX.Translation.Trl.T("Super fast");
                // More PDF document-property labels. "Keywords:" and "Subject:" repeat literals
                // from the Pdf_DocumentOptions cases above, so each pair shares a request.
                case PreviewStringId.Pdf_DocumentOptions_Creator:

                    return QUAVORIX.Translation.Trl.T("Creator:");
                case PreviewStringId.Pdf_DocumentOptions_Category:

                    return QUAVORIX.Translation.Trl.T("Category:");
                case PreviewStringId.Pdf_DocumentInfo_Title:

                    return QUAVORIX.Translation.Trl.T("Title:");
                case PreviewStringId.Pdf_DocumentInfo_Subject:

                    return QUAVORIX.Translation.Trl.T("Subject:");
                case PreviewStringId.Pdf_DocumentInfo_Keywords:

                    return QUAVORIX.Translation.Trl.T("Keywords:");
                case PreviewStringId.Pdf_DocumentOptions_Version:

                    return QUAVORIX.Translation.Trl.T("Version:");
                case PreviewStringId.Pdf_DocumentOptions_Description:

                    return QUAVORIX.Translation.Trl.T("Description:");

                // Prompt text for the folder chooser. It ends with a colon, and that colon is part
                // of the string Trl.T receives.
                case PreviewStringId.FolderBrowserDescription:
                    return QUAVORIX.Translation.Trl.T("Select a folder to save the exported document to:");

                // One caption per export options form, each with the format name in its own
                // literal, so a new format needs its own case and its own translation entry.
                case PreviewStringId.Pdf_FormCaption:
                    return QUAVORIX.Translation.Trl.T("PDF Export Options");

                case PreviewStringId.Xls_FormCaption:
                    return QUAVORIX.Translation.Trl.T("XLS Export Options");

                case PreviewStringId.Xlsx_FormCaption:
                    return QUAVORIX.Translation.Trl.T("XLSX Export Options");

                case PreviewStringId.Txt_FormCaption:
                    return QUAVORIX.Translation.Trl.T("Text Export Options");

                case PreviewStringId.Csv_FormCaption:
                    return QUAVORIX.Translation.Trl.T("CSV Export Options");

                case PreviewStringId.Image_FormCaption:
                    return QUAVORIX.Translation.Trl.T("Image Export Options");

                case PreviewStringId.Html_FormCaption:
                    return QUAVORIX.Translation.Trl.T("HTML Export Options");

                case PreviewStringId.Mht_FormCaption:
                    return QUAVORIX.Translation.Trl.T("MHT Export Options");

                case PreviewStringId.Rtf_FormCaption:
                    return QUAVORIX.Translation.Trl.T("RTF Export Options");
                case PreviewStringId.ProprietaryNative_FormCaption:
                    return QUAVORIX.Translation.Trl.T("Native Format Options");
                case PreviewStringId.Xps_FormCaption:
                    return QUAVORIX.Translation.Trl.T("XPS Export Options");
                // The ToolTitle cases are captions for preview commands. Several share exact text
                // with tooltip cases, for example "Zoom In", and those ids get the same Trl.T
                // result.
                case PreviewStringId.ToolTitle_PrintPreview:

                    return QUAVORIX.Translation.Trl.T("Print Preview");

                case PreviewStringId.ToolTitle_Print:

                    return QUAVORIX.Translation.Trl.T("Print");

                case PreviewStringId.ToolTitle_PageSetup:

                    return QUAVORIX.Translation.Trl.T("Page Setup");

                case PreviewStringId.ToolTitle_Navigation:

                    return QUAVORIX.Translation.Trl.T("Navigation");

                case PreviewStringId.ToolTitle_Zoom:

                    return QUAVORIX.Translation.Trl.T("Zoom");

                case PreviewStringId.ToolTitle_PageBackground:

                    return QUAVORIX.Translation.Trl.T("Page Background");

                case PreviewStringId.ToolTitle_Export:

                    return QUAVORIX.Translation.Trl.T("Export");

                case PreviewStringId.ToolTitle_Tools:

                    return QUAVORIX.Translation.Trl.T("Document");
                case PreviewStringId.ToolTitle_GoTo:

                    return QUAVORIX.Translation.Trl.T("Bookmarks");

                case PreviewStringId.ToolTitle_Parameters:

                    return QUAVORIX.Translation.Trl.T("Parameters");

                case PreviewStringId.ToolTitle_Find:

                    return QUAVORIX.Translation.Trl.T("Find");

                case PreviewStringId.ToolTitle_Pointer:

                    return QUAVORIX.Translation.Trl.T("Pointer");

                case PreviewStringId.ToolTitle_Hand:

                    return QUAVORIX.Translation.Trl.T("Hand Tool");

                case PreviewStringId.ToolTitle_Options:

                    return QUAVORIX.Translation.Trl.T("Options");

                case PreviewStringId.ToolTitle_PrintDialog:

                    return QUAVORIX.Translation.Trl.T("Print");

                case PreviewStringId.ToolTitle_QuickPrint:

                    return QUAVORIX.Translation.Trl.T("Quick Print");
                // The caption ends with "...", and the margins description under
                // ToolDescription_Ribbon_PrintPreview_Margins refers to Custom Margins by name. If
                // this wording changes, that description's text should change to match.
                case PreviewStringId.ToolTitle_Margins:

                    return QUAVORIX.Translation.Trl.T("Custom Margins...");

                case PreviewStringId.ToolTitle_HeaderFooter:

                    return QUAVORIX.Translation.Trl.T("Header/Footer");

                case PreviewStringId.ToolTitle_Magnifier:

                    return QUAVORIX.Translation.Trl.T("Magnifier");

                case PreviewStringId.ToolTitle_ZoomOut:

                    return QUAVORIX.Translation.Trl.T("Zoom Out");

                // Label for an exact zoom entry. The trailing colon is part of the literal.
                case PreviewStringId.ToolTitle_ZoomExact:

                    return QUAVORIX.Translation.Trl.T("Exact:");

                case PreviewStringId.ToolTitle_ZoomIn:

                    return QUAVORIX.Translation.Trl.T("Zoom In");

                case PreviewStringId.ToolTitle_FirstPage:

                    return QUAVORIX.Translation.Trl.T("First Page");

                case PreviewStringId.ToolTitle_PreviousPage:

                    return QUAVORIX.Translation.Trl.T("Previous Page");

                case PreviewStringId.ToolTitle_NextPage:

                    // The doubled and trailing spaces are part of the string passed to Trl.T, so
                    // removing them changes the request and any entry keyed on the current text
                    // would no longer match.
                    return QUAVORIX.Translation.Trl.T("Next  Page ");

                case PreviewStringId.ToolTitle_LastPage:

                    return QUAVORIX.Translation.Trl.T("Last  Page ");

                case PreviewStringId.ToolTitle_MultiplePages:

                    return QUAVORIX.Translation.Trl.T("Many Pages");
                case PreviewStringId.ToolTitle_Background:

                    return QUAVORIX.Translation.Trl.T("Page Color");

                case PreviewStringId.ToolTitle_Watermark:

                    return QUAVORIX.Translation.Trl.T("Watermark");

                case PreviewStringId.ToolTitle_ExportTo:

                    return QUAVORIX.Translation.Trl.T("Export To");

                case PreviewStringId.ToolTitle_Send:

                    return QUAVORIX.Translation.Trl.T("E-Mail As");
                // The button caption and ToolTipTitle_ClosePreview pass the same words, so both
                // get one Trl.T result.
                case PreviewStringId.Button_Close:
                    return QUAVORIX.Translation.Trl.T("Close Print Preview");

                case PreviewStringId.ToolTitle_Scale:

                    return QUAVORIX.Translation.Trl.T("Scale");

                // The orientation and paper-size commands are labelled "Orientation" and "Size"
                // here, while their tooltip titles further down use the longer "Page Orientation"
                // and "Page Size".
                case PreviewStringId.ToolTitle_Landscape:

                    return QUAVORIX.Translation.Trl.T("Orientation");

                case PreviewStringId.ToolTitle_PaperKind:

                    return QUAVORIX.Translation.Trl.T("Size");

                case PreviewStringId.ToolTitle_PageMargins:

                    return QUAVORIX.Translation.Trl.T("Margins");

                case PreviewStringId.ToolTitle_ZoomFactor:

                    return QUAVORIX.Translation.Trl.T("Zoom");

                case PreviewStringId.ToolTitle_Save:

                    return QUAVORIX.Translation.Trl.T("Save");

                case PreviewStringId.ToolTitle_Open:

                    return QUAVORIX.Translation.Trl.T("Open");

                // The ToolTipTitle cases give the bold heading of each tooltip. Their longer body
                // text comes from the matching ToolDescription cases further down.
                case PreviewStringId.ToolTipTitle_DocumentMap:

                    return QUAVORIX.Translation.Trl.T("Document Map");

                case PreviewStringId.ToolTipTitle_Parameters:

                    return QUAVORIX.Translation.Trl.T("Parameters");

                case PreviewStringId.ToolTipTitle_Find:

                    return QUAVORIX.Translation.Trl.T("Find");

                case PreviewStringId.ToolTipTitle_Pointer:

                    return QUAVORIX.Translation.Trl.T("Mouse Pointer");

                case PreviewStringId.ToolTipTitle_Hand:

                    return QUAVORIX.Translation.Trl.T("Hand Tool");

                case PreviewStringId.ToolTipTitle_Options:

                    return QUAVORIX.Translation.Trl.T("Options");

                case PreviewStringId.ToolTipTitle_Print:

                    // The shortcut in brackets is display text only; this method binds no keys. A
                    // translation that changed it would mislead users without changing the
                    // shortcut itself.
                    return QUAVORIX.Translation.Trl.T("Print (Ctrl+P)");

                case PreviewStringId.ToolTipTitle_QuickPrint:

                    return QUAVORIX.Translation.Trl.T("Quick Print");
                case PreviewStringId.ToolTipTitle_PageSetup:

                    return QUAVORIX.Translation.Trl.T("Page Setup");

                case PreviewStringId.ToolTipTitle_HeaderFooter:

                    return QUAVORIX.Translation.Trl.T("Header and Footer");

                case PreviewStringId.ToolTipTitle_Magnifier:

                    return QUAVORIX.Translation.Trl.T("Magnifier");

                case PreviewStringId.ToolTipTitle_ZoomOut:

                    return QUAVORIX.Translation.Trl.T("Zoom Out");

                case PreviewStringId.ToolTipTitle_ZoomIn:

                    return QUAVORIX.Translation.Trl.T("Zoom In");

                // Each navigation tooltip names its key in brackets: Ctrl+Home, PageUp, PageDown
                // and Ctrl+End. As with Print, these are words only.
                case PreviewStringId.ToolTipTitle_FirstPage:

                    return QUAVORIX.Translation.Trl.T("First Page (Ctrl+Home)");

                case PreviewStringId.ToolTipTitle_PreviousPage:

                    return QUAVORIX.Translation.Trl.T("Previous Page (PageUp)");

                case PreviewStringId.ToolTipTitle_NextPage:

                    return QUAVORIX.Translation.Trl.T("Next Page (PageDown)");

                case PreviewStringId.ToolTipTitle_LastPage:

                    return QUAVORIX.Translation.Trl.T("Last Page (Ctrl+End)");

                case PreviewStringId.ToolTipTitle_MultiplePages:

                    return QUAVORIX.Translation.Trl.T("View Many Pages");

                case PreviewStringId.ToolTipTitle_Background:

                    return QUAVORIX.Translation.Trl.T("Background Color");

                case PreviewStringId.ToolTipTitle_Watermark:

                    return QUAVORIX.Translation.Trl.T("Watermark");

                case PreviewStringId.ToolTipTitle_Export:

                    return QUAVORIX.Translation.Trl.T("Export To...");

                case PreviewStringId.ToolTipTitle_Send:

                    return QUAVORIX.Translation.Trl.T("E-Mail As...");
                case PreviewStringId.ToolTipTitle_ClosePreview:
                    return QUAVORIX.Translation.Trl.T("Close Print Preview");
                case PreviewStringId.ToolTipTitle_Scale:

                    return QUAVORIX.Translation.Trl.T("Scale");

                case PreviewStringId.ToolTipTitle_Landscape:

                    return QUAVORIX.Translation.Trl.T("Page Orientation");

                case PreviewStringId.ToolTipTitle_PaperKind:

                    return QUAVORIX.Translation.Trl.T("Page Size");

                case PreviewStringId.ToolTipTitle_Margins:

                    return QUAVORIX.Translation.Trl.T("Page Margins");

                case PreviewStringId.ToolTipTitle_Zoom:

                    return QUAVORIX.Translation.Trl.T("Zoom");

                case PreviewStringId.ToolTitle_PageSetupDialog:

                    return QUAVORIX.Translation.Trl.T("Page Setup");
                case PreviewStringId.ToolTitle_Ribbon_File_Separator:

                    return QUAVORIX.Translation.Trl.T("");

                case PreviewStringId.ToolTitle_Ribbon_MarginsSeparator:

                    return QUAVORIX.Translation.Trl.T("");

                // The ToolDescription cases supply the explanatory body of each tooltip as a
                // complete sentence, and each sentence is its own Trl.T request.
                case PreviewStringId.ToolDescription_PrintPreview_DocumentMap:

                    return QUAVORIX.Translation.Trl.T("Open the Document Map, which allows you to navigate through a structural view of the document.");

                case PreviewStringId.ToolDescription_PrintPreview_Parameters:

                    return QUAVORIX.Translation.Trl.T("Open the Parameters pane, which allows you to enter values for report parameters.");

                case PreviewStringId.ToolDescription_PrintPreview_Find:

                    return QUAVORIX.Translation.Trl.T("Show the Find dialog to find text in the document.");

                case PreviewStringId.ToolDescription_PrintPreview_Pointer:

                    return QUAVORIX.Translation.Trl.T("Show the mouse pointer.");

                case PreviewStringId.ToolDescription_PrintPreview_Hand:

                    return QUAVORIX.Translation.Trl.T("Invoke the Hand tool to manually scroll through pages.");

                case PreviewStringId.ToolDescription_PrintPreview_Options:

                    return QUAVORIX.Translation.Trl.T("Open the Print Options dialog, in which you can change printing options.");

                case PreviewStringId.ToolDescription_Print:

                    return QUAVORIX.Translation.Trl.T("Select a printer, number of copies and other printing options before printing.");

                case PreviewStringId.ToolDescription_PrintPreview_QuickPrint:

                    return QUAVORIX.Translation.Trl.T("Send the document directly to the default printer without making changes.");

                case PreviewStringId.ToolDescription_PrintPreview_PageSetup:

                    return QUAVORIX.Translation.Trl.T("Show the Page Setup dialog.");

                case PreviewStringId.ToolDescription_PrintPreview_HeaderAndFooter:

                    return QUAVORIX.Translation.Trl.T("Edit the header and footer of the document.");

                case PreviewStringId.ToolDescription_PrintPreview_Magnifier:

                    // The \r\n\r\n pair leaves an empty line between the two paragraphs of this
                    // description. A translation that keeps both pairs keeps that layout.
                    return QUAVORIX.Translation.Trl.T("Invoke the Magnifier tool.\r\n\r\nClicking once on a document zooms it so that a single page becomes entirely visible, while clicking another time zooms it to 100% of the normal size.");

                case PreviewStringId.ToolDescription_PrintPreview_ZoomOut:

                    return QUAVORIX.Translation.Trl.T("Zoom out to see more of the page at a reduced size.");

                case PreviewStringId.ToolDescription_PrintPreview_ZoomIn:

                    return QUAVORIX.Translation.Trl.T("Zoom in to get a close-up view of the document.");

                case PreviewStringId.ToolDescription_PrintPreview_FirstPage:

                    return QUAVORIX.Translation.Trl.T("Navigate to the first page of the document.");

                case PreviewStringId.ToolDescription_PrintPreview_PreviousPage:

                    return QUAVORIX.Translation.Trl.T("Navigate to the previous page of the document.");

                case PreviewStringId.ToolDescription_PrintPreview_NextPage:

                    return QUAVORIX.Translation.Trl.T("Navigate to the next page of the document.");

                case PreviewStringId.ToolDescription_PrintPreview_LastPage:

                    return QUAVORIX.Translation.Trl.T("Navigate to the last page of the document.");

                case PreviewStringId.ToolDescription_PrintPreview_ViewManyPages:

                    return QUAVORIX.Translation.Trl.T("Choose the page layout to arrange the document pages in preview.");

                case PreviewStringId.ToolDescription_PrintPreview_PageColor:

                    return QUAVORIX.Translation.Trl.T("Choose a color for the background of the document pages.");

                case PreviewStringId.ToolDescription_PrintPreview_Watermark:

                    // Same two-paragraph layout as the magnifier description, made by the doubled
                    // line break inside the literal.
                    return QUAVORIX.Translation.Trl.T("Insert ghosted text or image behind the content of a page.\r\n\r\nThis is often used to indicate that a document is to be treated specially.");

                case PreviewStringId.ToolDescription_PrintPreview_ExportTo:

                    return QUAVORIX.Translation.Trl.T("Export the current document in one of the available formats, and save it to the file on a disk.");

                case PreviewStringId.ToolDescription_PrintPreview_ExportToEmail:

                    return QUAVORIX.Translation.Trl.T("Export the current document in one of the available formats, and attach it to the e-mail.");

                case PreviewStringId.ToolDescription_PrintPreview_ClosePrintPreview:

                    return QUAVORIX.Translation.Trl.T("Close Print Preview of the document.");

                case PreviewStringId.ToolDescription_Ribbon_PrintPreview_Scale:

                    return QUAVORIX.Translation.Trl.T("Stretch or shrink the printed output to a percentage of its actual size.");

                case PreviewStringId.ToolDescription_Ribbon_PrintPreview_Landscape:

                    return QUAVORIX.Translation.Trl.T("Switch the pages between portrait and landscape layouts.");

                case PreviewStringId.ToolDescription_Ribbon_PrintPreview_PaperKind:

                    return QUAVORIX.Translation.Trl.T("Choose the paper size of the document.");

                case PreviewStringId.ToolDescription_Ribbon_PrintPreview_Margins:

                    // Two paragraphs again. The second refers to the Custom Margins command by
                    // name, which ties this text to the ToolTitle_Margins caption.
                    return QUAVORIX.Translation.Trl.T("Select the margin sizes for the entire document.\r\n\r\nTo apply specific margin sizes to the document, click Custom Margins.");

                case PreviewStringId.ToolDescription_Ribbon_PrintPreview_Zoom:

                    return QUAVORIX.Translation.Trl.T("Change the zoom level of the document preview.");

                case PreviewStringId.ToolDescription_Ribbon_PrintPreview_PageSetupDialog:

                    return QUAVORIX.Translation.Trl.T("Show the Page Setup dialog.");

                case PreviewStringId.ToolDescription_Ribbon_PrintPreview_Save:

                    return QUAVORIX.Translation.Trl.T("Save the document.");

                case PreviewStringId.ToolDescription_Ribbon_PrintPreview_Open:

                    return QUAVORIX.Translation.Trl.T("Open a document.");

                // The ExportFile_ and SendFile_ cases pass the same file-type names as the Export_
                // cases near the top, so for example "XLSX File" appears three times and is one
                // request.
                case PreviewStringId.ExportFile_Pdf:

                    return QUAVORIX.Translation.Trl.T("PDF File");

                case PreviewStringId.ExportFile_Html:

                    return QUAVORIX.Translation.Trl.T("HTML File");

                case PreviewStringId.ExportFile_Mht:

                    return QUAVORIX.Translation.Trl.T("MHT File");

                case PreviewStringId.ExportFile_Rtf:

                    return QUAVORIX.Translation.Trl.T("RTF File");
                case PreviewStringId.ExportFile_Xls:

                    return QUAVORIX.Translation.Trl.T("XLS File");
                case PreviewStringId.ExportFile_Xlsx:

                    return QUAVORIX.Translation.Trl.T("XLSX File");
                case PreviewStringId.ExportFile_Csv:

                    return QUAVORIX.Translation.Trl.T("CSV File");
                case PreviewStringId.ExportFile_Txt:

                    return QUAVORIX.Translation.Trl.T("Text File");
                case PreviewStringId.ExportFile_Image:

                    return QUAVORIX.Translation.Trl.T("Image File");

                case PreviewStringId.ExportFile_Xps:

                    return QUAVORIX.Translation.Trl.T("XPS File");

                case PreviewStringId.SendFile_Pdf:

                    return QUAVORIX.Translation.Trl.T("PDF File");

                case PreviewStringId.SendFile_Mht:

                    return QUAVORIX.Translation.Trl.T("MHT File");

                case PreviewStringId.SendFile_Rtf:

                    return QUAVORIX.Translation.Trl.T("RTF File");

                case PreviewStringId.SendFile_Xls:

                    return QUAVORIX.Translation.Trl.T("XLS File");

                case PreviewStringId.SendFile_Xlsx:

                    return QUAVORIX.Translation.Trl.T("XLSX File");

                case PreviewStringId.SendFile_Csv:

                    return QUAVORIX.Translation.Trl.T("CSV File");

                case PreviewStringId.SendFile_Txt:

                    return QUAVORIX.Translation.Trl.T("Text File");

                case PreviewStringId.SendFile_Image:

                    return QUAVORIX.Translation.Trl.T("Image File");

                case PreviewStringId.SendFile_Xps:

                    return QUAVORIX.Translation.Trl.T("XPS File");

                // The ExportDescription texts are longer format names. The product names inside
                // them reach Trl.T unchanged as part of each literal.
                case PreviewStringId.ExportDescription_Pdf:

                    return QUAVORIX.Translation.Trl.T("Adobe Portable Document Format");

                case PreviewStringId.ExportDescription_Html:

                    return QUAVORIX.Translation.Trl.T("Web Page");

                case PreviewStringId.ExportDescription_Txt:

                    return QUAVORIX.Translation.Trl.T("Plain Text");

                case PreviewStringId.ExportDescription_Csv:

                    return QUAVORIX.Translation.Trl.T("Comma-Separated Values Text");

                case PreviewStringId.ExportDescription_Mht:

                    return QUAVORIX.Translation.Trl.T("Single File Web Page");

                case PreviewStringId.ExportDescription_Xls:

                    return QUAVORIX.Translation.Trl.T("Microsoft Excel 2000-2003 Workbook");

                // As with the earlier braced case, the block does not change behaviour.
                case PreviewStringId.ExportDescription_Xlsx: {
                        return QUAVORIX.Translation.Trl.T("Microsoft Excel 2007 Workbook");
                    }
                case PreviewStringId.ExportDescription_Rtf:

                    return QUAVORIX.Translation.Trl.T("Rich Text Format");
                case PreviewStringId.Image_FileFormats:

                    // The list names the same seven formats as the Image_ cases near the top, in
                    // the same order. SendDescription_Image passes the identical literal and
                    // therefore gets the same result.
                    return QUAVORIX.Translation.Trl.T("BMP, GIF, JPEG, PNG, TIFF, EMF, WMF");
                case PreviewStringId.Export_XpsFiles:

                    return QUAVORIX.Translation.Trl.T("XPS");
                // The SendDescription texts repeat the ExportDescription wording for each shared
                // format, so the export and e-mail lists show matching descriptions.
                case PreviewStringId.SendDescription_Pdf:

                    return QUAVORIX.Translation.Trl.T("Adobe Portable Document Format");

                case PreviewStringId.SendDescription_Txt:

                    return QUAVORIX.Translation.Trl.T("Plain Text");

                case PreviewStringId.SendDescription_Csv:

                    return QUAVORIX.Translation.Trl.T("Comma-Separated Values Text");

                case PreviewStringId.SendDescription_Mht:

                    return QUAVORIX.Translation.Trl.T("Single File Web Page");

                case PreviewStringId.SendDescription_Xls:

                    return QUAVORIX.Translation.Trl.T("Microsoft Excel 2000-2003 Workbook");

                case PreviewStringId.SendDescription_Xlsx:

                    return QUAVORIX.Translation.Trl.T("Microsoft Excel 2007 Workbook");

                case PreviewStringId.SendDescription_Rtf:

                    return QUAVORIX.Translation.Trl.T("Rich Text Format");

                case PreviewStringId.SendDescription_Image:

                    return QUAVORIX.Translation.Trl.T("BMP, GIF, JPEG, PNG, TIFF, EMF, WMF");

                case PreviewStringId.SendDescription_Xps:

                    return QUAVORIX.Translation.Trl.T("XPS");
                // Captions for the export-to-format commands, one literal per format.
                case PreviewStringId.ExportTo_Pdf:

                    return QUAVORIX.Translation.Trl.T("Export to PDF");

                case PreviewStringId.ExportTo_Html:

                    return QUAVORIX.Translation.Trl.T("Export to HTML");

                case PreviewStringId.ExportTo_Txt:

                    return QUAVORIX.Translation.Trl.T("Export to Text");

                case PreviewStringId.ExportTo_Csv:

                    return QUAVORIX.Translation.Trl.T("Export to CSV");

                case PreviewStringId.ExportTo_Mht:

                    return QUAVORIX.Translation.Trl.T("Export to MHT");

                case PreviewStringId.ExportTo_Xls:

                    return QUAVORIX.Translation.Trl.T("Export to XLS");

                case PreviewStringId.ExportTo_Xlsx:

                    return QUAVORIX.Translation.Trl.T("Export to XLSX");

                case PreviewStringId.ExportTo_Rtf:

                    return QUAVORIX.Translation.Trl.T("Export to RTF");
                case PreviewStringId.FileNameFilters_Image:

                    return QUAVORIX.Translation.Trl.T("Export to Image");

                // The e-mail captions follow one pattern, "E-Mail As" plus a format name, but each
                // is a whole literal rather than a template. A translation therefore has to repeat
                // the pattern by hand for every format.
                case PreviewStringId.MenuCaption_Pdf:

                    return QUAVORIX.Translation.Trl.T("E-Mail As PDF");

                case PreviewStringId.MenuCaption_Txt:

                    return QUAVORIX.Translation.Trl.T("E-Mail As Text");

                case PreviewStringId.MenuCaption_Csv:

                    return QUAVORIX.Translation.Trl.T("E-Mail As CSV");

                case PreviewStringId.MenuCaption_Mht:

                    return QUAVORIX.Translation.Trl.T("E-Mail As MHT");

                case PreviewStringId.MenuCaption_Xls:

                    return QUAVORIX.Translation.Trl.T("E-Mail As XLS");

                case PreviewStringId.MenuCaption_Xlsx:

                    return QUAVORIX.Translation.Trl.T("E-Mail As XLSX");

                case PreviewStringId.MenuCaption_Rtf:

                    return QUAVORIX.Translation.Trl.T("E-Mail As RTF");
                case PreviewStringId.MenuCaption_Image:

                    return QUAVORIX.Translation.Trl.T("E-Mail As Image");

                // Each export description is a full sentence that differs only in the format name,
                // so there are nine separate requests rather than one text with a placeholder.
                case PreviewStringId.ToolDescription_Export_To_Pdf:

                    return QUAVORIX.Translation.Trl.T("Export the document to PDF and save it to the file on a disk.");

                case PreviewStringId.ToolDescription_Export_To_Html:

                    return QUAVORIX.Translation.Trl.T("Export the document to HTML and save it to the file on a disk.");

                case PreviewStringId.ToolDescription_Export_To_Txt:

                    return QUAVORIX.Translation.Trl.T("Export the document to Text and save it to the file on a disk.");

                case PreviewStringId.ToolDescription_Export_To_Csv:

                    return QUAVORIX.Translation.Trl.T("Export the document to CSV and save it to the file on a disk.");

                case PreviewStringId.ToolDescription_Export_To_Mht:

                    return QUAVORIX.Translation.Trl.T("Export the document to MHT and save it to the file on a disk.");

                case PreviewStringId.ToolDescription_Export_To_Xls:

                    return QUAVORIX.Translation.Trl.T("Export the document to XLS and save it to the file on a disk.");

                case PreviewStringId.ToolDescription_Export_To_Xlsx:

                    return QUAVORIX.Translation.Trl.T("Export the document to XLSX and save it to the file on a disk.");

                case PreviewStringId.ToolDescription_Export_To_Rtf:

                    return QUAVORIX.Translation.Trl.T("Export the document to RTF and save it to the file on a disk.");
                case PreviewStringId.ToolDescription_Export_To_Image:

                    return QUAVORIX.Translation.Trl.T("Export the document to Image and save it to the file on a disk.");

                // Same approach for e-mail descriptions: eight full sentences that differ only in
                // the format name.
                case PreviewStringId.ToolDescription_Email_As_Pdf:

                    return QUAVORIX.Translation.Trl.T("Export the document to PDF and attach it to the e-mail.");

                case PreviewStringId.ToolDescription_Email_As_Txt:

                    return QUAVORIX.Translation.Trl.T("Export the document to Text and attach it to the e-mail.");

                case PreviewStringId.ToolDescription_Email_As_Csv:

                    return QUAVORIX.Translation.Trl.T("Export the document to CSV and attach it to the e-mail.");

                case PreviewStringId.ToolDescription_Email_As_Mht:

                    return QUAVORIX.Translation.Trl.T("Export the document to MHT and attach it to the e-mail.");

                case PreviewStringId.ToolDescription_Email_As_Xls:

                    return QUAVORIX.Translation.Trl.T("Export the document to XLS and attach it to the e-mail.");

                case PreviewStringId.ToolDescription_Email_As_Xlsx:

                    return QUAVORIX.Translation.Trl.T("Export the document to XLSX and attach it to the e-mail.");

                case PreviewStringId.ToolDescription_Email_As_Rtf:

                    return QUAVORIX.Translation.Trl.T("Export the document to RTF and attach it to the e-mail.");
                case PreviewStringId.ToolDescription_Email_As_Image:

                    return QUAVORIX.Translation.Trl.T("Export the document to Image and attach it to the e-mail.");

                // Ribbon captions for orientation and margin presets. "Narrow", "Moderate" and
                // "Wide" are also passed for the Msg_ margin cases below, so both groups share the
                // same requests.
                case PreviewStringId.Rbn_Caption_Portrait:

                    return QUAVORIX.Translation.Trl.T("Portrait");

                case PreviewStringId.Rbn_Caption_Landscape:

                    return QUAVORIX.Translation.Trl.T("Landscape");

                case PreviewStringId.Rbn_Caption_Normal:

                    return QUAVORIX.Translation.Trl.T("Normal");

                case PreviewStringId.Rbn_Caption_Narrow:

                    return QUAVORIX.Translation.Trl.T("Narrow");

                case PreviewStringId.Rbn_Caption_Moderate:

                    return QUAVORIX.Translation.Trl.T("Moderate");

                case PreviewStringId.Rbn_Caption_Wide:

                    return QUAVORIX.Translation.Trl.T("Wide");

                // Both separator messages pass a single space. Whatever Trl.T returns for that one
                // character is used for both ids.
                case PreviewStringId.Msg_File_Separator:
                    return QUAVORIX.Translation.Trl.T(" ");

                case PreviewStringId.Msg_MarginsSeparator:
                    return QUAVORIX.Translation.Trl.T(" ");

                case PreviewStringId.Msg_Default_Margins:

                    return QUAVORIX.Translation.Trl.T("Normal");

                case PreviewStringId.Msg_Narrow_Margins:

                    return QUAVORIX.Translation.Trl.T("Narrow");

                case PreviewStringId.Msg_Moderate_Margins:

                    return QUAVORIX.Translation.Trl.T("Moderate");

                case PreviewStringId.Msg_Wide_Margins:

                    return QUAVORIX.Translation.Trl.T("Wide");

                case PreviewStringId.CustomMarginsDescription:
                    // Four placeholders in the order top, bottom, left, right, laid out with \t
                    // tabs and a line break. With arguments 1, 1, 0.5 and 0.5 the English shows
                    // Top and Bottom values of 1 on the first line and Left and Right values of
                    // 0.5 on the second. The tabs and the spaces before {2} and {3} are there to
                    // line the columns up, so a translation has to keep them.
                    return QUAVORIX.Translation.Trl.T("Top:\t\t{0}\t\tBottom:\t\t{1}\r\nLeft:\t\t {2}\t\tRight:\t\t   {3}");

                case PreviewStringId.Msg_Ribbon_PaperKind:

                    // With 210 and 297 as the two arguments the English reads "210 x 297". A
                    // translation must keep both placeholders.
                    return QUAVORIX.Translation.Trl.T("{0} x {1}");

                case PreviewStringId.Dialog_Filter:

                    // File-dialog filter text is a pipe-separated list of description and pattern
                    // pairs, so this literal has two pairs and three pipes. {0} appears twice, and
                    // with ".ext" as the argument the first pair becomes "Preview Document Files
                    // (*.ext)" and "*.ext". A translation should change only the descriptions and
                    // must keep the pipes and patterns, otherwise the dialog cannot read the
                    // filter.
                    return QUAVORIX.Translation.Trl.T("Preview Document Files (*{0})|*{0}|All Files (*.*)|*.*");

                case PreviewStringId.Dialog_TitleOpenFile:

                    return QUAVORIX.Translation.Trl.T("Open");

                case PreviewStringId.Pdf_PasswordSecurity_DocumentOpenPassword:

                    return QUAVORIX.Translation.Trl.T("Document Open Password");

                case PreviewStringId.Pdf_PasswordSecurity_Permissions:

                    return QUAVORIX.Translation.Trl.T("Permissions");

                // The text "(none)" differs only in letter case from "(None)" passed for
                // Txt_MenuCaption_QualifierNone further down, so the two calls send Trl.T
                // different strings.
                case PreviewStringId.Html_MenuCaption_PageRange_None:

                    return QUAVORIX.Translation.Trl.T("(none)");

                case PreviewStringId.ActionNameSubmit:

                    return QUAVORIX.Translation.Trl.T("Submit");

                case PreviewStringId.ActionNameReset:

                    return QUAVORIX.Translation.Trl.T("Reset");
                // "Parameters" is also passed for the parameters tooltip, the toolbar title and
                // the tooltip title, so all four ids share one request.
                case PreviewStringId.Parameters_Caption:

                    return QUAVORIX.Translation.Trl.T("Parameters");

                case PreviewStringId.Txt_MenuCaption_QualifierNone:

                    return QUAVORIX.Translation.Trl.T("(None)");
            }
            // Reached only when no case matched. The base localizer's text is returned as is,
            // without passing through Trl.T.
            return base.GetLocalizedString(id);
        }
    }
}
