/*
 * Replaces the built-in text of the XtraReports user interface with strings obtained from Trl.T.
 * The class overrides the library's ReportLocalizer hook, and a single switch inside it picks an
 * English literal by the numeric value of the ReportStringId it receives. Every listed case passes
 * its literal to Trl.T and returns the result straight away. Any id without a case goes back to
 * the base localizer. There are no fields and no shared state, so calls need no set order and one
 * instance can answer any number of lookups. Many literals carry composite format items, CR LF
 * pairs or ampersand access-key markers, and these travel inside the returned text.
 */
namespace QUAVORIX.Admin.Components
{
    using System;
    using DevExpress.XtraReports.Localization;
    using QUAVORIX.Translation;

    /// <summary>
    /// Derives from ReportLocalizer and overrides only GetLocalizedString, so all other behaviour
    /// comes from the base class unchanged. Ids that have no case below also come from the base
    /// class. The class declares no fields, which means two instances answer the same id with the
    /// same call, and nothing has to be set up before the first lookup.
    /// </summary>
    public class MyReportLocalizer : ReportLocalizer
    {
        /// <summary>
        /// The result comes in one of two ways. When the id's numeric value matches a case, the
        /// English literal of that case is passed to Trl.T and its return value is handed back.
        /// Otherwise control reaches default, which defers to the base implementation. For example,
        /// value 5 returns Trl.T applied to the file-not-found sentence, while value 3, which has
        /// no case, returns whatever base.GetLocalizedString gives for 3. The id is never
        /// range-checked, so an undefined number simply reaches default.
        /// </summary>
        public override string GetLocalizedString(ReportStringId id)
        {
            // Every label is written as a (ReportStringId)n cast, so a match depends only on the
            // number and never on an enum member name. The C# compiler rejects two labels with the
            // same constant, which keeps each number mapped once. Because every case ends in
            // return there is no fall-through, and reordering the cases changes no result. The
            // labels run in ascending order from 2 to 1094 with gaps. Keeping that order makes it
            // easy to find where a new number belongs and to spot a repeat before compiling.
            switch (id)
            {
                // This first block, which runs up to id 60, holds error, warning and confirmation
                // sentences. Some end in a question, and several carry {0} or {1} format items.
                // The literal is the exact string handed to Trl.T, so even a change to its
                // punctuation hands Trl.T a different string.
                case (ReportStringId)2:
                    return Trl.T("The Font name can't be empty.");

                case (ReportStringId)5:
                    return Trl.T("File not found.");

                case (ReportStringId)6:
                    return Trl.T("An error occurred during deserialization - possible wrong report class name");

                case (ReportStringId)7:
                    // The CR LF pair inside the literal splits the returned text into two lines: a
                    // statement first, and then the question below it. Any replacement sentence
                    // keeps that break only if it carries its own \r\n.
                    return Trl.T("The report currently being edited is of a different type than the one you are trying to open.\r\nDo you want to open the selected report anyway?");

                case (ReportStringId)8:
                    // This literal and the next one follow the same pattern, can't load followed
                    // by a possible cause. They remain two separate strings, so editing one does
                    // not change the text returned for the other id.
                    return Trl.T("Can't load the report. The file is possibly corrupted or report's assembly is missing.");

                case (ReportStringId)9:
                    return Trl.T("Can't load the report's layout. The file is possibly corrupted or contains incorrect information.");

                case (ReportStringId)10:
                    return Trl.T("Incorrect argument's value");

                case (ReportStringId)11:
                    return Trl.T("This method call is invalid for the object's current state");

                case (ReportStringId)12:
                    // The {0} item comes after the line break, so the text that fills it starts on
                    // a fresh line. Formatting with a two-line list of script errors gives three
                    // lines in all: the heading, then the two errors.
                    return Trl.T("There are following errors in script(s):\r\n{0}");

                case (ReportStringId)15:
                    // {0} appears twice and {1} once. Composite formatting therefore needs two
                    // arguments and places the first one in both spots. With a procedure name P
                    // and a message M, the text names P, then M on the next line, then P again.
                    // The space after the first \r\n comes through as a one-space indent before M.
                    return Trl.T("The following error occurred when the script in procedure {0}:\r\n {1}\r\nProcedure {0} was executed, it will not be called again.");

                case (ReportStringId)17:
                    return Trl.T("Can not be set to a descendant of the current report");

                case (ReportStringId)18:
                    return Trl.T("Incorrect band type");

                case (ReportStringId)23:
                    return Trl.T("Can't create two instances of a class on a form");

                case (ReportStringId)24:
                    return Trl.T("Detail reports don't support multicolumn.");

                case (ReportStringId)25:
                    return Trl.T("Error when trying to populate the datasource. The following exception was thrown:");

                case (ReportStringId)35:
                    return Trl.T("There are cyclic bookmarks in the report.");

                case (ReportStringId)36:
                    return Trl.T("Text is too large.");

                case (ReportStringId)37:
                    // Two CR LF pairs come before and after Details:, so blank lines surround that
                    // word. With a detail text D, the result reads: the permission sentence, a
                    // blank line, Details:, a blank line, and then D.
                    return Trl.T("You don't have sufficient permission to execute the scripts in this report.\r\n\r\nDetails:\r\n\r\n{0}");

                case (ReportStringId)38:
                    return Trl.T("Importing a report layout. Please, wait...");

                case (ReportStringId)39:
                    // The sentence gives zero as an allowed padding, since greater than or equal
                    // includes it. This case only supplies the wording; no value is compared here.
                    return Trl.T("The padding should be greater than or equal to 0.");

                case (ReportStringId)40:
                    // {0} sits just before the closing period. A list such as label1, label2
                    // therefore ends the sentence as "- label1, label2." The list of export
                    // formats is plain text inside the literal, not a format item.
                    return Trl.T("Export warning: The following controls are overlapped and may be exported to HTML, RTF, XLS, XLSX, CSV and Text incorrectly - {0}.");

                case (ReportStringId)41:
                    // This follows the same shape as the export warning above: a fixed sentence, a
                    // dash, {0}, and then a period. The two warnings each take a single argument,
                    // so one string of names fills either of them.
                    return Trl.T("Printing warning: The following controls are outside the right page margin, and this will cause extra pages to be printed - {0}.");

                case (ReportStringId)44:
                    return Trl.T("Use Ctrl with the left mouse button to rotate the shape");

                case (ReportStringId)45:
                    return Trl.T("This operation will remove all calculated fields from all data tables. Do you wish to proceed?");

                case (ReportStringId)46:
                    return Trl.T("This operation will remove all parameters. Do you wish to proceed?");

                case (ReportStringId)52:
                    return Trl.T("Error");

                case (ReportStringId)53:
                    return Trl.T("Serialization Error");

                case (ReportStringId)54:
                    return Trl.T("The specified expression contains invalid symbols (line {0}, character {1}).");

                case (ReportStringId)57:
                    return Trl.T("The condition must be Boolean!");

                case (ReportStringId)58:
                    return Trl.T("The group header or footer you want to delete is not empty. Do you want to delete this band along with its controls?");

                case (ReportStringId)59:
                    return Trl.T("To add a new grouping or sorting level, first provide a data source for the report.");

                case (ReportStringId)60:
                    return Trl.T("Not enough memory to paint. Zoom level will be reset.");

                case (ReportStringId)61:
                    // This is a single product-name word with no punctuation. Like every other
                    // case it still goes through Trl.T rather than being returned as a bare
                    // literal.
                    return Trl.T("XtraReports");

                case (ReportStringId)79:
                    return Trl.T("Insert Detail Report");

                case (ReportStringId)80:
                    return Trl.T("Unbound");

                case (ReportStringId)81:
                    // In Windows menu text, an ampersand is not shown; it marks the next letter as
                    // the access key, so C is underlined here. A literal ampersand would have to
                    // be written as &&.
                    return Trl.T("View &Code");

                case (ReportStringId)82:
                    // &Bring To Front, &Send To Back and Align To &Grid mark B, S and G. These
                    // spell To with a capital letter, unlike the later Bring to Front literals, so
                    // Trl.T receives different strings for them.
                    return Trl.T("&Bring To Front");

                case (ReportStringId)83:
                    return Trl.T("&Send To Back");

                case (ReportStringId)84:
                    return Trl.T("Align To &Grid");

                case (ReportStringId)88:
                    // From TopMargin down to DetailReport, the captions are single words with no
                    // spaces and no ampersands. GroupHeader and GroupFooter are passed as written,
                    // so a spaced form would be a different literal.
                    return Trl.T("TopMargin");

                case (ReportStringId)89:
                    return Trl.T("BottomMargin");

                case (ReportStringId)90:
                    return Trl.T("ReportHeader");

                case (ReportStringId)91:
                    return Trl.T("ReportFooter");

                case (ReportStringId)92:
                    return Trl.T("PageHeader");

                case (ReportStringId)93:
                    return Trl.T("PageFooter");

                case (ReportStringId)94:
                    return Trl.T("GroupHeader");

                case (ReportStringId)95:
                    return Trl.T("GroupFooter");

                case (ReportStringId)96:
                    return Trl.T("Detail");

                case (ReportStringId)97:
                    return Trl.T("DetailReport");

                case (ReportStringId)101:
                    return Trl.T("Clear");

                case (ReportStringId)102:
                    return Trl.T("Load File...");

                case (ReportStringId)103:
                    // The Insert literals that follow mark A, B, L, R and C after their
                    // ampersands. That gives five different letters, so no two of these items
                    // share a key.
                    return Trl.T("&Insert");

                case (ReportStringId)104:
                    return Trl.T("Row &Above");

                case (ReportStringId)105:
                    return Trl.T("Row &Below");

                case (ReportStringId)106:
                    return Trl.T("Column To &Left");

                case (ReportStringId)107:
                    return Trl.T("Column To &Right");

                case (ReportStringId)108:
                    return Trl.T("&Cell");

                // De&lete puts its access key on l rather than D. The plain &Delete literal,
                // returned for ids 120 and 351, marks D instead.
                case (ReportStringId)109:
                    return Trl.T("De&lete");

                case (ReportStringId)110:
                    return Trl.T("&Row");

                case (ReportStringId)111:
                    return Trl.T("&Column");

                // Ce&ll marks l, while &Row and &Column just above it take R and C. Compare &Cell
                // at id 108, which marks C; the two are distinct strings for Trl.T.
                case (ReportStringId)112:
                    return Trl.T("Ce&ll");

                case (ReportStringId)117:
                    return Trl.T("Cu&t");

                case (ReportStringId)118:
                    return Trl.T("Cop&y");

                case (ReportStringId)119:
                    return Trl.T("&Paste");

                case (ReportStringId)120:
                    return Trl.T("&Delete");

                case (ReportStringId)121:
                    return Trl.T("P&roperties");

                case (ReportStringId)127:
                    return Trl.T("Insert &Band");

                case (ReportStringId)130:
                    return Trl.T("Move Up");

                case (ReportStringId)131:
                    return Trl.T("Move Down");

                case (ReportStringId)163:
                    // The category words from here to Printing have no ampersands and no trailing
                    // punctuation. Layout is also the literal for ids 520 and 1051, and Printing
                    // for 1053. Each case holds its own copy, so editing one leaves the others as
                    // they are.
                    return Trl.T("Layout");

                case (ReportStringId)164:
                    return Trl.T("Appearance");

                case (ReportStringId)165:
                    return Trl.T("Data");

                case (ReportStringId)167:
                    return Trl.T("Behavior");

                case (ReportStringId)168:
                    return Trl.T("Navigation");

                case (ReportStringId)169:
                    return Trl.T("Page Settings");

                case (ReportStringId)170:
                    return Trl.T("User Designer");

                case (ReportStringId)171:
                    return Trl.T("Design");

                case (ReportStringId)172:
                    return Trl.T("Parameters");

                case (ReportStringId)173:
                    return Trl.T("Structure");

                case (ReportStringId)174:
                    return Trl.T("Printing");

                case (ReportStringId)177:
                    // These two lowercase phrases differ only in their last word. Letter case is
                    // part of the literal, so capitalising either one would hand Trl.T a different
                    // string.
                    return Trl.T("one band per page");

                case (ReportStringId)178:
                    return Trl.T("one band per report");

                case (ReportStringId)179:
                    return Trl.T("Report Designer");

                case (ReportStringId)180:
                    return Trl.T("Report has been changed. Do you want to save changes ?");

                case (ReportStringId)188:
                    return Trl.T("Open File");

                case (ReportStringId)189:
                    return Trl.T("Save File");

                case (ReportStringId)191:
                    // From here down to Justify, the command texts carry no ampersands. The same
                    // words with access keys appear as separate literals further down; for
                    // example, Cut here sits beside Cu&t at ids 117 and 348.
                    return Trl.T("Cut");

                case (ReportStringId)192:
                    return Trl.T("Copy");

                case (ReportStringId)193:
                    return Trl.T("Paste");

                case (ReportStringId)194:
                    return Trl.T("Undo");

                case (ReportStringId)195:
                    return Trl.T("Redo");

                // Align to Grid is also the literal for ids 553 and 722, and the alignment and
                // spacing words that follow reappear in both later blocks. Since every copy is
                // separate, changing the text here affects id 196 only.
                case (ReportStringId)196:
                    return Trl.T("Align to Grid");

                case (ReportStringId)197:
                    return Trl.T("Align Lefts");

                case (ReportStringId)198:
                    return Trl.T("Align Centers");

                case (ReportStringId)199:
                    return Trl.T("Align Rights");

                case (ReportStringId)200:
                    return Trl.T("Align Tops");

                case (ReportStringId)201:
                    return Trl.T("Align Middles");

                case (ReportStringId)202:
                    return Trl.T("Align Bottoms");

                case (ReportStringId)203:
                    return Trl.T("Make Same Width");

                case (ReportStringId)204:
                    return Trl.T("Size to Grid");

                case (ReportStringId)205:
                    return Trl.T("Make Same Height");

                case (ReportStringId)206:
                    return Trl.T("Make Same size");

                case (ReportStringId)207:
                    return Trl.T("Make Horizontal Spacing Equal");

                case (ReportStringId)208:
                    return Trl.T("Increase Horizontal Spacing");

                case (ReportStringId)209:
                    return Trl.T("Decrease Horizontal Spacing");

                case (ReportStringId)210:
                    return Trl.T("Remove Horizontal Spacing");

                case (ReportStringId)211:
                    return Trl.T("Make Vertical Spacing Equal");

                case (ReportStringId)212:
                    return Trl.T("Increase Vertical Spacing");

                case (ReportStringId)213:
                    return Trl.T("Decrease Vertical Spacing");

                case (ReportStringId)214:
                    return Trl.T("Remove Vertical Spacing");

                case (ReportStringId)215:
                    return Trl.T("Center Horizontally");

                case (ReportStringId)216:
                    return Trl.T("CenterVertically");

                case (ReportStringId)217:
                    return Trl.T("Bring to Front");

                case (ReportStringId)218:
                    return Trl.T("Send to Back");

                case (ReportStringId)219:
                    return Trl.T("Bold");

                case (ReportStringId)220:
                    return Trl.T("Italic");

                case (ReportStringId)221:
                    return Trl.T("Underline");

                case (ReportStringId)222:
                    // The literals for ids 222 to 224 are Align Left, Center and Align Right. The
                    // later blocks use Align Text Left, Center Text and Align Text Right, so these
                    // cases differ from their later counterparts.
                    return Trl.T("Align Left");

                case (ReportStringId)223:
                    return Trl.T("Center");

                case (ReportStringId)224:
                    return Trl.T("Align Right");

                case (ReportStringId)225:
                    return Trl.T("Font Name");

                case (ReportStringId)226:
                    return Trl.T("Font Size");

                case (ReportStringId)227:
                    return Trl.T("Foreground Color");

                case (ReportStringId)228:
                    return Trl.T("Background Color");

                case (ReportStringId)229:
                    return Trl.T("Justify");

                case (ReportStringId)230:
                    // Five CR LF pairs split this hint into six lines. The "- or -" lines separate
                    // three alternatives. The next literal has the same layout, but its second and
                    // third lines use different wording.
                    return Trl.T("Drag-and-drop this item to create a control bound to it;\r\n- or -\r\nDrag this item with the right mouse button or SHIFT\r\nto select a bound control from the popup menu;\r\n- or -\r\nUse the context menu to add a calculated field or parameter.");

                case (ReportStringId)231:
                    return Trl.T("Drag-and-drop this item to create a table with its items;\r\n- or -\r\nDrag this item with the right mouse button or SHIFT\r\nto create a 'header' table with field names;\r\n- or -\r\nUse the context menu to add a calculated field or parameter.");

                case (ReportStringId)232:
                    // The literal begins with two CR LF pairs and no text. Placed after other
                    // text, it therefore leaves one blank line before DataMember. With a member
                    // name Orders, the result is an empty line followed by "DataMember: Orders".
                    return Trl.T("\r\n\r\nDataMember: {0}");

                case (ReportStringId)234:
                    // Report Designer is also the literal for ids 179 and 489. Each of the three
                    // cases returns Trl.T applied to its own copy of the string.
                    return Trl.T("Report Designer");

                case (ReportStringId)235:
                    return Trl.T("Standard Controls");

                case (ReportStringId)236:
                    return Trl.T("Pointer");

                case (ReportStringId)237:
                    // The trailing three dots belong to the literal, just as in Edit
                    // GroupFields..., Save... and the other entries down to Run Designer....
                    // Dropping them changes the string passed to Trl.T.
                    return Trl.T("Edit and Reorder Bands...");

                case (ReportStringId)239:
                    return Trl.T("Edit GroupFields...");

                case (ReportStringId)240:
                    return Trl.T("Open/Import...");

                case (ReportStringId)242:
                    return Trl.T("Save...");

                case (ReportStringId)243:
                    return Trl.T("About");

                case (ReportStringId)244:
                    return Trl.T("Clear");

                case (ReportStringId)245:
                    return Trl.T("Load File...");

                case (ReportStringId)246:
                    return Trl.T("Format String...");

                case (ReportStringId)247:
                    return Trl.T("Summary...");

                case (ReportStringId)248:
                    return Trl.T("Design in Report Wizard...");

                case (ReportStringId)249:
                    return Trl.T("Insert...");

                case (ReportStringId)250:
                    return Trl.T("Delete...");

                case (ReportStringId)251:
                    return Trl.T("Bind");

                case (ReportStringId)252:
                    return Trl.T("Edit Text");

                case (ReportStringId)253:
                    return Trl.T("Add Field to Area");

                case (ReportStringId)254:
                    return Trl.T("Run Designer...");

                case (ReportStringId)260:
                    return Trl.T("Property");

                case (ReportStringId)261:
                    return Trl.T("Binding");

                // The formatting-rule messages and the style messages follow one pattern: one
                // literal for none selected and one for more than one. That leaves exactly one
                // selected as the count that neither text covers.
                case (ReportStringId)263:
                    return Trl.T("No formatting rules are selected");

                case (ReportStringId)264:
                    return Trl.T("You selected more than one formatting rule");

                case (ReportStringId)272:
                    return Trl.T("No styles are selected");

                case (ReportStringId)273:
                    return Trl.T("You selected more than one style");

                case (ReportStringId)274:
                    // The leading space is part of the literal. Text placed directly before the
                    // returned string stays apart from the word selected. The " style" literal
                    // below also starts with a space for the same reason.
                    return Trl.T(" selected styles...");

                case (ReportStringId)276:
                    return Trl.T("Invalid file format");

                case (ReportStringId)277:
                    return Trl.T(" style");

                case (ReportStringId)278:
                    // This uses the Windows file dialog filter form, where descriptions and
                    // patterns alternate, separated by |. The three bars give two pairs: *.repss
                    // files and all files. Any rewording has to keep the bars and patterns in
                    // place, or the text no longer splits into matching pairs.
                    return Trl.T("Report StyleSheet files (*.repss)|*.repss|All files (*.*)|*.*");

                case (ReportStringId)286:
                    return Trl.T("Side margins");

                case (ReportStringId)287:
                    // The CR LF pair stacks this caption on two lines, Top above margin.
                    // Vertical\r\npitch and Number\r\nDown do the same, while Side margins,
                    // Horizontal pitch and Number Across stay on one line.
                    return Trl.T("Top\r\nmargin");

                case (ReportStringId)288:
                    return Trl.T("Vertical\r\npitch");

                case (ReportStringId)289:
                    return Trl.T("Horizontal pitch");

                case (ReportStringId)290:
                    return Trl.T("Width");

                case (ReportStringId)291:
                    return Trl.T("Height");

                case (ReportStringId)292:
                    return Trl.T("Number\r\nDown");

                case (ReportStringId)293:
                    return Trl.T("Number Across");

                case (ReportStringId)294:
                    return Trl.T("Description");

                case (ReportStringId)295:
                    return Trl.T("Line");

                case (ReportStringId)296:
                    return Trl.T("Column");

                case (ReportStringId)297:
                    return Trl.T("Validate");

                case (ReportStringId)298:
                    return Trl.T("All scripts are valid.");

                case (ReportStringId)300:
                    // The inner quotes are escaped as \", so the text shows Validate in double
                    // quotes. That quoted word matches the Validate literal returned a few ids
                    // earlier.
                    return Trl.T("Click \"Validate\" to check scripts.");

                case (ReportStringId)304:
                    return Trl.T("HTML View");

                case (ReportStringId)305:
                    return Trl.T("Preview");

                case (ReportStringId)306:
                    return Trl.T("Designer");

                case (ReportStringId)307:
                    return Trl.T("Scripts");

                case (ReportStringId)310:
                    return Trl.T("Place controls here to keep them together");

                case (ReportStringId)312:
                    return Trl.T("Space for repeating columns.");

                case (ReportStringId)313:
                    return Trl.T("Controls placed here will be printed incorrectly.");

                case (ReportStringId)314:
                    // From here down to Send to Back, the menu captions carry an ampersand before
                    // their access key. &File, &Edit and &View use F, E and V. Fo&rmat uses r,
                    // which keeps it apart from &File's F.
                    return Trl.T("&File");

                case (ReportStringId)315:
                    return Trl.T("&Edit");

                case (ReportStringId)316:
                    return Trl.T("&View");

                case (ReportStringId)317:
                    return Trl.T("Fo&rmat");

                case (ReportStringId)319:
                    return Trl.T("&Font");

                case (ReportStringId)320:
                    return Trl.T("&Justify");

                case (ReportStringId)321:
                    return Trl.T("&Align");

                case (ReportStringId)322:
                    return Trl.T("&Make Same Size");

                case (ReportStringId)323:
                    return Trl.T("&Horizontal Spacing");

                case (ReportStringId)324:
                    return Trl.T("&Vertical Spacing");

                case (ReportStringId)325:
                    return Trl.T("&Center in Form");

                case (ReportStringId)326:
                    return Trl.T("&Order");

                case (ReportStringId)327:
                    return Trl.T("&Toolbars");

                case (ReportStringId)328:
                    return Trl.T("&Windows");

                case (ReportStringId)330:
                    return Trl.T("Main Menu");

                case (ReportStringId)331:
                    return Trl.T("Toolbar");

                case (ReportStringId)332:
                    return Trl.T("Layout Toolbar");

                case (ReportStringId)333:
                    return Trl.T("Formatting Toolbar");

                case (ReportStringId)334:
                    return Trl.T("Status Bar");

                case (ReportStringId)335:
                    return Trl.T("Zoom Toolbar");

                case (ReportStringId)336:
                    // &New, &Open..., &Save and Save &As... mark N, O, S and A, and E&xit marks x.
                    // Putting the key of Save As on A keeps it separate from &Save, which already
                    // uses S.
                    return Trl.T("&New");

                case (ReportStringId)337:
                    return Trl.T("New with &Wizard...");

                case (ReportStringId)338:
                    return Trl.T("&Open...");

                case (ReportStringId)339:
                    return Trl.T("&Save");

                case (ReportStringId)340:
                    return Trl.T("Save &As...");

                case (ReportStringId)342:
                    return Trl.T("E&xit");

                // These edit captions differ from those for ids 117 to 119. Copy marks C here but
                // y in Cop&y there, so Trl.T receives different strings for the two ids.
                case (ReportStringId)348:
                    return Trl.T("Cu&t");

                case (ReportStringId)349:
                    return Trl.T("&Copy");

                case (ReportStringId)350:
                    return Trl.T("&Paste");

                case (ReportStringId)351:
                    return Trl.T("&Delete");

                case (ReportStringId)352:
                    // Select &All marks A. &Undo and &Redo below mark U and R, so all seven edit
                    // captions in this run carry different letters.
                    return Trl.T("Select &All");

                case (ReportStringId)353:
                    return Trl.T("&Undo");

                case (ReportStringId)354:
                    return Trl.T("&Redo");

                case (ReportStringId)355:
                    return Trl.T("For&eground Color");

                case (ReportStringId)356:
                    return Trl.T("Bac&kground Color");

                case (ReportStringId)357:
                    return Trl.T("&Bold");

                case (ReportStringId)358:
                    return Trl.T("&Italic");

                case (ReportStringId)359:
                    return Trl.T("&Underline");

                case (ReportStringId)360:
                    // &Left, &Center, &Right and &Justify mark L, C, R and J. The plural forms
                    // that follow mark the same first letters, again one per caption.
                    return Trl.T("&Left");

                case (ReportStringId)361:
                    return Trl.T("&Center");

                case (ReportStringId)362:
                    return Trl.T("&Right");

                case (ReportStringId)363:
                    return Trl.T("&Justify");

                case (ReportStringId)364:
                    return Trl.T("&Lefts");

                case (ReportStringId)365:
                    return Trl.T("&Centers");

                case (ReportStringId)366:
                    return Trl.T("&Rights");

                case (ReportStringId)367:
                    return Trl.T("&Tops");

                case (ReportStringId)368:
                    return Trl.T("&Middles");

                case (ReportStringId)369:
                    return Trl.T("&Bottoms");

                case (ReportStringId)370:
                    // This caption begins in lowercase, and like &Width, &Height and &Both it is a
                    // short fragment rather than a full command name. The fragments are passed to
                    // Trl.T exactly as written.
                    return Trl.T("to &Grid");

                case (ReportStringId)371:
                    return Trl.T("&Width");

                case (ReportStringId)372:
                    return Trl.T("Size to Gri&d");

                case (ReportStringId)373:
                    return Trl.T("&Height");

                case (ReportStringId)374:
                    return Trl.T("&Both");

                case (ReportStringId)375:
                    return Trl.T("Make &Equal");

                case (ReportStringId)376:
                    return Trl.T("&Increase");

                case (ReportStringId)377:
                    return Trl.T("&Decrease");

                case (ReportStringId)378:
                    return Trl.T("&Remove");

                case (ReportStringId)379:
                    return Trl.T("&Horizontally");

                case (ReportStringId)380:
                    return Trl.T("&Vertically");

                case (ReportStringId)381:
                    return Trl.T("&Bring to Front");

                case (ReportStringId)382:
                    return Trl.T("&Send to Back");

                case (ReportStringId)383:
                    return Trl.T("Zoom");

                case (ReportStringId)384:
                    return Trl.T("Zoom In");

                case (ReportStringId)385:
                    return Trl.T("Zoom Out");

                case (ReportStringId)386:
                    // The percent sign sits outside the braces, so it is copied literally.
                    // Composite formatting with 150 yields "Zoom Factor: 150%".
                    return Trl.T("Zoom Factor: {0}%");

                case (ReportStringId)387:
                    // The descriptive sentences from here to the zoom-out hint have no final
                    // period. Many reappear with a period from id 880 onward, and that punctuation
                    // difference makes them separate strings for Trl.T.
                    return Trl.T("Create a new blank report");

                case (ReportStringId)388:
                    return Trl.T("Create a new report using the Wizard");

                case (ReportStringId)389:
                    return Trl.T("Open a report");

                case (ReportStringId)390:
                    return Trl.T("Save a report");

                case (ReportStringId)391:
                    return Trl.T("Save a report with a new name");

                case (ReportStringId)393:
                    return Trl.T("Close the designer");

                case (ReportStringId)399:
                    return Trl.T("Delete the control and copy it to the clipboard");

                case (ReportStringId)400:
                    return Trl.T("Copy the control to the clipboard");

                case (ReportStringId)401:
                    return Trl.T("Add the control from the clipboard");

                case (ReportStringId)402:
                    return Trl.T("Delete the control");

                case (ReportStringId)403:
                    return Trl.T("Select all the controls in the document");

                case (ReportStringId)404:
                    return Trl.T("Undo the last operation");

                case (ReportStringId)405:
                    return Trl.T("Redo the last operation");

                case (ReportStringId)406:
                    return Trl.T("Set the foreground color of the control");

                case (ReportStringId)407:
                    return Trl.T("Set the background color of the control");

                case (ReportStringId)408:
                    return Trl.T("Make the font bold");

                case (ReportStringId)409:
                    return Trl.T("Make the font italic");

                case (ReportStringId)410:
                    return Trl.T("Underline the font");

                case (ReportStringId)411:
                    return Trl.T("Align the control's text to the left");

                case (ReportStringId)412:
                    return Trl.T("Align the control's text to the center");

                case (ReportStringId)413:
                    return Trl.T("Align the control's text to the right");

                case (ReportStringId)414:
                    return Trl.T("Justify the control's text");

                case (ReportStringId)415:
                    return Trl.T("Left align the selected controls");

                case (ReportStringId)416:
                    return Trl.T("Align the centers of the selected controls vertically");

                case (ReportStringId)417:
                    return Trl.T("Right align the selected controls");

                case (ReportStringId)418:
                    return Trl.T("Align the tops of the selected controls");

                case (ReportStringId)419:
                    return Trl.T("Align the centers of the selected controls horizontally");

                case (ReportStringId)420:
                    return Trl.T("Align the bottoms of the selected controls");

                case (ReportStringId)421:
                    return Trl.T("Align the positions of the selected controls to the grid");

                case (ReportStringId)422:
                    return Trl.T("Make the selected controls have the same width");

                case (ReportStringId)423:
                    return Trl.T("Size the selected controls to the grid");

                case (ReportStringId)424:
                    return Trl.T("Make the selected controls have the same height");

                case (ReportStringId)425:
                    return Trl.T("Make the selected controls the same size");

                case (ReportStringId)426:
                    return Trl.T("Make the spacing between the selected controls equal");

                case (ReportStringId)427:
                    return Trl.T("Increase the spacing between the selected controls");

                case (ReportStringId)428:
                    return Trl.T("Decrease the spacing between the selected controls");

                case (ReportStringId)429:
                    return Trl.T("Remove the spacing between the selected controls");

                case (ReportStringId)430:
                    return Trl.T("Horizontally center the selected controls within a band");

                case (ReportStringId)431:
                    return Trl.T("Vertically center the selected controls within a band");

                case (ReportStringId)432:
                    return Trl.T("Bring the selected controls to the front");

                case (ReportStringId)433:
                    return Trl.T("Move the selected controls to the back");

                case (ReportStringId)434:
                    return Trl.T("Select or input the zoom factor");

                case (ReportStringId)435:
                    return Trl.T("Zoom in the design surface");

                case (ReportStringId)436:
                    return Trl.T("Zoom out the design surface");

                case (ReportStringId)437:
                    // {0} takes the name of the item to hide or show. With "Status Bar" the result
                    // is "Hide or show the Status Bar". The next literal adds the word window
                    // after the item.
                    return Trl.T("Hide or show the {0}");

                case (ReportStringId)438:
                    return Trl.T("Hide or show the {0} window");

                case (ReportStringId)439:
                    // This takes one argument placed before the word tab. Formatting with Preview
                    // yields "Switch to the Preview tab".
                    return Trl.T("Switch to the {0} tab");

                case (ReportStringId)452:
                    // The window names from here to Tool Box are plain captions. Field List,
                    // Report Explorer, Property Grid and Tool Box are also spelled out word for
                    // word inside the sentence returned for id 986.
                    return Trl.T("Field List");

                case (ReportStringId)453:
                    return Trl.T("None");

                case (ReportStringId)455:
                    return Trl.T("Project Objects");

                case (ReportStringId)456:
                    return Trl.T("Add New DataSource");

                case (ReportStringId)457:
                    return Trl.T("Group and Sort");

                case (ReportStringId)458:
                    return Trl.T("Scripts Errors");

                case (ReportStringId)460:
                    return Trl.T("Report Explorer");

                case (ReportStringId)465:
                    return Trl.T("Property Grid");

                case (ReportStringId)466:
                    return Trl.T("Tool Box");

                case (ReportStringId)473:
                    return Trl.T("Data Binding");

                case (ReportStringId)476:
                    return Trl.T("Format String");

                case (ReportStringId)477:
                    return Trl.T("Checked");

                case (ReportStringId)478:
                    return Trl.T("Preview Row Count");

                case (ReportStringId)479:
                    return Trl.T("Bands");

                case (ReportStringId)480:
                    // Height is also the literal for id 291. Each case still keeps its own copy.
                    return Trl.T("Height");

                case (ReportStringId)481:
                    return Trl.T("Multi-Column Mode");

                case (ReportStringId)482:
                    return Trl.T("Column Count");

                case (ReportStringId)483:
                    return Trl.T("Column Width");

                case (ReportStringId)484:
                    return Trl.T("Column Spacing");

                case (ReportStringId)486:
                    return Trl.T("Field Area for a New Field");

                case (ReportStringId)487:
                    return Trl.T("Tasks");

                case (ReportStringId)489:
                    return Trl.T("Report Designer");

                case (ReportStringId)491:
                    return Trl.T("HTML View");

                case (ReportStringId)513:
                    // The captions from here to Navigation are plain words. Scripts repeats the
                    // literal for ids 307 and 620, and Navigation repeats the one for id 168.
                    return Trl.T("Report");

                case (ReportStringId)514:
                    return Trl.T("Edit");

                case (ReportStringId)515:
                    return Trl.T("Font");

                case (ReportStringId)519:
                    return Trl.T("Alignment");

                case (ReportStringId)520:
                    return Trl.T("Layout");

                case (ReportStringId)530:
                    return Trl.T("Zoom");

                case (ReportStringId)531:
                    return Trl.T("View");

                case (ReportStringId)534:
                    return Trl.T("Scripts");

                case (ReportStringId)535:
                    return Trl.T("Navigation");

                case (ReportStringId)553:
                    // The texts from here to Justify reuse most of the literals from the id 196 to
                    // 229 block, each in its own case. Editing one copy leaves the others as they
                    // are.
                    return Trl.T("Align to Grid");

                case (ReportStringId)554:
                    return Trl.T("Align Lefts");

                case (ReportStringId)555:
                    return Trl.T("Align Centers");

                case (ReportStringId)556:
                    return Trl.T("Align Rights");

                case (ReportStringId)557:
                    return Trl.T("Align Tops");

                case (ReportStringId)558:
                    return Trl.T("Align Middles");

                case (ReportStringId)559:
                    return Trl.T("Align Bottoms");

                case (ReportStringId)560:
                    return Trl.T("Make Same Width");

                case (ReportStringId)561:
                    return Trl.T("Size to Grid");

                case (ReportStringId)563:
                    return Trl.T("Make Same Height");

                case (ReportStringId)564:
                    return Trl.T("Make Same Size");

                case (ReportStringId)565:
                    return Trl.T("Make Horizontal Spacing Equal");

                case (ReportStringId)566:
                    return Trl.T("Increase Horizontal Spacing");

                case (ReportStringId)567:
                    return Trl.T("Decrease Horizontal Spacing");

                case (ReportStringId)568:
                    return Trl.T("Remove Horizontal Spacing");

                case (ReportStringId)569:
                    return Trl.T("Make Vertical Spacing Equal");

                case (ReportStringId)570:
                    return Trl.T("Increase Vertical Spacing");

                case (ReportStringId)571:
                    return Trl.T("Decrease Vertical Spacing");

                case (ReportStringId)572:
                    return Trl.T("Remove Vertical Spacing");

                case (ReportStringId)573:
                    return Trl.T("Center Horizontally");

                case (ReportStringId)574:
                    return Trl.T("Center Vetically");

                case (ReportStringId)575:
                    return Trl.T("Bring to Front");

                case (ReportStringId)576:
                    return Trl.T("Send to Back");

                case (ReportStringId)577:
                    return Trl.T("Bold");

                case (ReportStringId)578:
                    return Trl.T("Italic");

                case (ReportStringId)579:
                    return Trl.T("Underline");

                case (ReportStringId)581:
                    return Trl.T("Foreground Color");

                case (ReportStringId)582:
                    return Trl.T("Background Color");

                case (ReportStringId)583:
                    return Trl.T("Align Text Left");

                case (ReportStringId)584:
                    return Trl.T("Center Text");

                case (ReportStringId)585:
                    return Trl.T("Align Text Right");

                case (ReportStringId)586:
                    return Trl.T("Justify");

                case (ReportStringId)599:
                    // New Report, Open..., Save and Save As... match menu captions that appear
                    // earlier, but without access-key ampersands, so they are distinct literals.
                    return Trl.T("New Report");

                case (ReportStringId)600:
                    return Trl.T("New Report with Wizard...");

                case (ReportStringId)601:
                    return Trl.T("Open...");

                case (ReportStringId)602:
                    return Trl.T("Save");

                case (ReportStringId)603:
                    return Trl.T("Save As...");

                case (ReportStringId)605:
                    return Trl.T("Cut");

                case (ReportStringId)606:
                    return Trl.T("Copy");

                case (ReportStringId)607:
                    return Trl.T("Paste");

                case (ReportStringId)608:
                    return Trl.T("Undo");

                case (ReportStringId)609:
                    return Trl.T("Redo");

                case (ReportStringId)615:
                    return Trl.T("Zoom");

                case (ReportStringId)616:
                    return Trl.T("Zoom In");

                case (ReportStringId)617:
                    return Trl.T("Zoom Out");

                case (ReportStringId)618:
                    return Trl.T("Exact:");

                // The colon is part of the literal. Exact: therefore comes back with its colon
                // attached.
                case (ReportStringId)619:
                    return Trl.T("Windows");

                case (ReportStringId)620:
                    return Trl.T("Scripts");

                case (ReportStringId)621:
                    return Trl.T("Home");

                case (ReportStringId)622:
                    return Trl.T("Back");

                case (ReportStringId)623:
                    return Trl.T("Forward");

                case (ReportStringId)624:
                    return Trl.T("Refresh");

                case (ReportStringId)625:
                    return Trl.T("Find");

                case (ReportStringId)722:
                    // This block repeats, literal for literal, the texts returned from id 553
                    // onward. Ids 722 to 742 match 553 to 574, 746 and 747 match 575 and 576, 755
                    // to 757 match 577 to 579, and 759 to 764 match 581 to 586. The offsets are
                    // 169, 171, 178 and 178, so no single shift maps one block onto the other.
                    return Trl.T("Align to Grid");

                case (ReportStringId)723:
                    return Trl.T("Align Lefts");

                case (ReportStringId)724:
                    return Trl.T("Align Centers");

                case (ReportStringId)725:
                    return Trl.T("Align Rights");

                case (ReportStringId)726:
                    return Trl.T("Align Tops");

                case (ReportStringId)727:
                    return Trl.T("Align Middles");

                case (ReportStringId)728:
                    return Trl.T("Align Bottoms");

                case (ReportStringId)729:
                    return Trl.T("Make Same Width");

                case (ReportStringId)730:
                    return Trl.T("Size to Grid");

                case (ReportStringId)731:
                    return Trl.T("Make Same Height");

                case (ReportStringId)732:
                    return Trl.T("Make Same Size");

                case (ReportStringId)733:
                    return Trl.T("Make Horizontal Spacing Equal");

                case (ReportStringId)734:
                    return Trl.T("Increase Horizontal Spacing");

                case (ReportStringId)735:
                    return Trl.T("Decrease Horizontal Spacing");

                case (ReportStringId)736:
                    return Trl.T("Remove Horizontal Spacing");

                case (ReportStringId)737:
                    return Trl.T("Make Vertical Spacing Equal");

                case (ReportStringId)738:
                    return Trl.T("Increase Vertical Spacing");

                case (ReportStringId)739:
                    return Trl.T("Decrease Vertical Spacing");

                case (ReportStringId)740:
                    return Trl.T("Remove Vertical Spacing");

                case (ReportStringId)741:
                    return Trl.T("Center Horizontally");

                case (ReportStringId)742:
                    return Trl.T("Center Vetically");

                case (ReportStringId)746:
                    return Trl.T("Bring to Front");

                case (ReportStringId)747:
                    return Trl.T("Send to Back");

                case (ReportStringId)755:
                    return Trl.T("Bold");

                case (ReportStringId)756:
                    return Trl.T("Italic");

                case (ReportStringId)757:
                    return Trl.T("Underline");

                case (ReportStringId)759:
                    return Trl.T("Foreground Color");

                case (ReportStringId)760:
                    return Trl.T("Background Color");

                case (ReportStringId)761:
                    return Trl.T("Align Text Left");

                case (ReportStringId)762:
                    return Trl.T("Center Text");

                case (ReportStringId)763:
                    return Trl.T("Align Text Right");

                case (ReportStringId)764:
                    return Trl.T("Justify");

                case (ReportStringId)851:
                    // New Blank Report and the names that follow have no ampersands and no
                    // ellipses. New Report with Wizard here lacks the three dots carried by the id
                    // 600 literal.
                    return Trl.T("New Blank Report");

                case (ReportStringId)852:
                    return Trl.T("New Report with Wizard");

                case (ReportStringId)853:
                    return Trl.T("Open Report");

                case (ReportStringId)854:
                    return Trl.T("Save Report");

                case (ReportStringId)855:
                    return Trl.T("Save Report As");

                case (ReportStringId)857:
                    return Trl.T("Cut");

                case (ReportStringId)858:
                    return Trl.T("Copy");

                case (ReportStringId)859:
                    return Trl.T("Paste");

                case (ReportStringId)860:
                    return Trl.T("Undo");

                case (ReportStringId)861:
                    return Trl.T("Redo");

                case (ReportStringId)864:
                    return Trl.T("Zoom");

                case (ReportStringId)865:
                    return Trl.T("Zoom In");

                case (ReportStringId)866:
                    return Trl.T("Zoom Out");

                case (ReportStringId)867:
                    return Trl.T("Font");

                case (ReportStringId)868:
                    return Trl.T("Font Size");

                case (ReportStringId)869:
                    // The slash is part of the literal. Show/Hide Windows and Show/Hide Scripts
                    // each pass to Trl.T as one unbroken string.
                    return Trl.T("Show/Hide Windows");

                case (ReportStringId)870:
                    return Trl.T("Show/Hide Scripts");

                case (ReportStringId)872:
                    return Trl.T("Home");

                case (ReportStringId)873:
                    return Trl.T("Back");

                case (ReportStringId)874:
                    return Trl.T("Forward");

                case (ReportStringId)875:
                    return Trl.T("Refresh");

                case (ReportStringId)876:
                    return Trl.T("Find");

                case (ReportStringId)880:
                    // The descriptions from here to id 928 end with a period. Several match
                    // earlier literals except for that period, such as id 881 compared with id
                    // 415, or id 880 compared with id 421. Other descriptions add the word
                    // horizontal or vertical to the earlier wording.
                    return Trl.T("Align the positions of the selected controls to the grid.");

                case (ReportStringId)881:
                    return Trl.T("Left align the selected controls.");

                case (ReportStringId)882:
                    return Trl.T("Align the centers of the selected controls vertically.");

                case (ReportStringId)883:
                    return Trl.T("Right align the selected controls.");

                case (ReportStringId)884:
                    return Trl.T("Align the tops of the selected controls.");

                case (ReportStringId)885:
                    return Trl.T("Align the centers of the selected controls horizontally.");

                case (ReportStringId)886:
                    return Trl.T("Align the bottoms of the selected controls.");

                case (ReportStringId)887:
                    return Trl.T("Make the selected controls have the same width.");

                case (ReportStringId)888:
                    return Trl.T("Size the selected controls to the grid.");

                case (ReportStringId)889:
                    return Trl.T("Make the selected controls have the same height.");

                case (ReportStringId)890:
                    return Trl.T("Make the selected controls have the same size.");

                case (ReportStringId)891:
                    return Trl.T("Make the horizontal spacing between the selected controls equal.");

                case (ReportStringId)892:
                    return Trl.T("Increase the horizontal spacing between the selected controls.");

                case (ReportStringId)893:
                    return Trl.T("Decrease the horizontal spacing between the selected controls.");

                case (ReportStringId)894:
                    return Trl.T("Remove the horizontal spacing between the selected controls.");

                case (ReportStringId)895:
                    return Trl.T("Make the vertical spacing between the selected controls equal.");

                case (ReportStringId)896:
                    return Trl.T("Increase the vertical spacing between the selected controls.");

                case (ReportStringId)897:
                    return Trl.T("Decrease the vertical spacing between the selected controls.");

                case (ReportStringId)898:
                    return Trl.T("Remove the vertical spacing between the selected controls.");

                case (ReportStringId)899:
                    return Trl.T("Horizontally center the selected controls within a band.");

                case (ReportStringId)900:
                    return Trl.T("Vertically center the selected controls within a band.");

                case (ReportStringId)901:
                    return Trl.T("Bring the selected controls to the front.");

                case (ReportStringId)902:
                    return Trl.T("Move the selected controls to the back.");

                case (ReportStringId)903:
                    // The text-formatting hints from here to id 912 describe what happens to the
                    // selected text. Each is a full sentence ending in a period, unlike the
                    // shorter hints for ids 408 to 414.
                    return Trl.T("Make the selected text bold.");

                case (ReportStringId)904:
                    return Trl.T("Italicize the text.");

                case (ReportStringId)905:
                    return Trl.T("Underline the selected text.");

                case (ReportStringId)907:
                    return Trl.T("Change the text foreground color.");

                case (ReportStringId)908:
                    return Trl.T("Change the text background color.");

                case (ReportStringId)909:
                    return Trl.T("Align text to the left.");

                case (ReportStringId)910:
                    return Trl.T("Center text.");

                case (ReportStringId)911:
                    return Trl.T("Align text to the right.");

                case (ReportStringId)912:
                    return Trl.T("Align text to both the left and right sides, adding extra space between words as necessary.");

                case (ReportStringId)915:
                    // The long descriptions for new, open and save run through id 919 and end with
                    // a period. Compare these with ids 387 to 391, where similar wording has no
                    // final period.
                    return Trl.T("Create a new blank report so that you can insert fields and controls and design a report.");

                case (ReportStringId)916:
                    return Trl.T("Launch the report wizard which helps you to create simple, customized reports.");

                case (ReportStringId)917:
                    return Trl.T("Open a report.");

                case (ReportStringId)918:
                    return Trl.T("Save a report.");

                case (ReportStringId)919:
                    return Trl.T("Save a report with a new name.");

                case (ReportStringId)921:
                    return Trl.T("Cut the selected controls from the report and put them on the Clipboard.");

                case (ReportStringId)922:
                    return Trl.T("Copy the selected controls and put them on the Clipboard.");

                case (ReportStringId)923:
                    return Trl.T("Paste the contents of the Clipboard.");

                case (ReportStringId)924:
                    return Trl.T("Undo the last operation.");

                case (ReportStringId)925:
                    return Trl.T("Redo the last operation.");

                case (ReportStringId)926:
                    return Trl.T("Change the zoom level of the document designer.");

                case (ReportStringId)927:
                    return Trl.T("Zoom in to get a close-up view of the report.");

                case (ReportStringId)928:
                    return Trl.T("Zoom out to see more of the report at a reduced size.");

                case (ReportStringId)984:
                    return Trl.T("Change the font face.");

                case (ReportStringId)985:
                    return Trl.T("Change the font size.");

                case (ReportStringId)986:
                    // This sentence names four windows inside its own text. It is not built from
                    // the Tool Box, Report Explorer, Field List or Property Grid literals returned
                    // for ids 466, 460, 452 and 465, so editing those does not change this text.
                    return Trl.T("Show or hide the Tool Box, Report Explorer, Field List and Property Grid windows.");

                case (ReportStringId)987:
                    return Trl.T("Show or hide the Scripts Editor.");

                case (ReportStringId)988:
                    return Trl.T("Display the home page.");

                case (ReportStringId)989:
                    return Trl.T("Move back to the previous page.");

                case (ReportStringId)990:
                    return Trl.T("Move forward to the next page.");

                case (ReportStringId)991:
                    return Trl.T("Refresh this page.");

                case (ReportStringId)992:
                    return Trl.T("Find the text on this page.");

                case (ReportStringId)1042:
                    // This literal ends with a CR LF pair, as does the report-source text two ids
                    // later, so texts built from them stack one per line. With a name Invoice, the
                    // result is "Name: Invoice" followed by a line break.
                    return Trl.T("Name: {0}\r\n");

                case (ReportStringId)1043:
                    // This is the four-letter word Null, not a null reference. The method returns
                    // Trl.T applied to that text.
                    return Trl.T("Null");

                case (ReportStringId)1044:
                    return Trl.T("Report Source: {0}\r\n");

                case (ReportStringId)1047:
                    return Trl.T("Main");

                case (ReportStringId)1048:
                    return Trl.T("Main settings(Fields, Layout).");

                case (ReportStringId)1049:
                    return Trl.T("Fields");

                case (ReportStringId)1050:
                    return Trl.T("Manage fields.");

                case (ReportStringId)1051:
                    return Trl.T("Layout");

                case (ReportStringId)1052:
                    // XRPivotGrid appears as a single token inside this sentence and recurs in the
                    // other descriptions down to id 1060. Each occurrence is part of a separate
                    // literal.
                    return Trl.T("Customize the current XRPivotGrid's layout and preview its data.");

                case (ReportStringId)1053:
                    return Trl.T("Printing");

                case (ReportStringId)1054:
                    return Trl.T("Printing option management for the current XRPivotGrid.");

                case (ReportStringId)1055:
                    return Trl.T("Appearances");

                case (ReportStringId)1056:
                    return Trl.T("Adjust the print appearances of the current XRPivotGrid.");

                case (ReportStringId)1057:
                    return Trl.T("Printing Settings");

                case (ReportStringId)1058:
                    return Trl.T("Adjust the printing settings for the current XRPivotGrid.");

                case (ReportStringId)1059:
                    return Trl.T("XRPivotGrid Fields");

                case (ReportStringId)1060:
                    return Trl.T("You can add and delete XRPivotGrid fields and modify their settings.");

                case (ReportStringId)1061:
                    return Trl.T("Select and drag field to the PivotGrid fields panel to create PivotGrid field.");

                case (ReportStringId)1062:
                    // This is the longest literal. Its parenthesised remark is part of the same
                    // string, so Trl.T receives the whole paragraph in one call.
                    return Trl.T("Modify the XRPivotGrid's layout (sorting settings, field arrangement) and click the Apply button to apply the modifications to the current XRPivotGrid. You can also save the layout to an XML file (this can be loaded and applied to other views at design time and runtime).");

                case (ReportStringId)1063:
                    // The hide and show captions both mark s after the ampersand. The two literals
                    // therefore share the same access letter.
                    return Trl.T("Hide fields &selector");

                case (ReportStringId)1064:
                    return Trl.T("Show fields &selector");

                case (ReportStringId)1065:
                    return Trl.T("Select one or more of the Appearance objects to customize the printing appearances of the corresponding visual elements.");

                case (ReportStringId)1069:
                    return Trl.T("Loc");

                case (ReportStringId)1070:
                    return Trl.T("Size");

                case (ReportStringId)1073:
                    return Trl.T("You must select fields for the report before you continue");

                case (ReportStringId)1090:
                    // Move Up and Move Down in this last block repeat the literals for ids 130 and
                    // 131. Delete has no ampersand, unlike &Delete at ids 120 and 351.
                    return Trl.T("Add a Group");

                case (ReportStringId)1091:
                    return Trl.T("Add a Sort");

                case (ReportStringId)1092:
                    return Trl.T("Move Up");

                case (ReportStringId)1093:
                    return Trl.T("Move Down");

                case (ReportStringId)1094:
                    return Trl.T("Delete");

                // Any value without a case above goes to the base localizer. That includes gaps
                // such as 3 and 4, values above 1094, and numbers outside the defined enum. The
                // library's own text is used for these. Removing this default would stop the
                // method compiling, because control could then reach the end of a non-void method
                // without a return.
                default:
                    return base.GetLocalizedString(id);
            }
        }
    }
}
