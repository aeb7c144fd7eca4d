namespace QUAVORIX.Admin {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using QUAVORIX.Admin.Components;
    using QUAVORIX.SharedData.DbData;
    using DocumentFormat.OpenXml;
    using DocumentFormat.OpenXml.Packaging;
    using DocumentFormat.OpenXml.Spreadsheet;

    /// <summary>
    /// This class wraps the OpenXML library.
    /// * Use the SpreadsheetDocument class to create an Excel file.
    /// * Create a WorkbookPart and add it to the SpreadsheetDocument instance; 
    ///   the new WorkbookPart contains the main part of the workbook.
    ///   (This part contains the root element of the workbook.)
    /// * Create a WorksheetPart and add it to the WorkbookPart instance; 
    ///   this WorksheetPart contains the main part of the first worksheet.
    /// * Add a Sheets instance to the workbook, and append a new Sheet instance to
    ///   the Sheets instance; this instance contains the information that allows 
    ///   Excel (or another spreadsheet application) to locate the content of the 
    ///   first and only worksheet in the workbook.
    /// * Save the WorksheetPart instance.
    /// * Save the WorkbookPart instance.
    /// </summary>
    public class ExcelWriter {

        /// <summary>
        /// Represents a spreadsheet document package.
        /// </summary>
        private readonly SpreadsheetDocument spreadSheet;

        /// <summary>
        /// The workbook stylesheet part.
        /// </summary>
        private readonly WorkbookStylesPart workbookStylesPart;

        /// <summary>
        /// The worksheet part.
        /// </summary>
        private WorksheetPart worksheetPart;


        #region Constructors

        /// <summary>
        /// Initializes a new instance of the ExcelWriter class.
        /// </summary>
        /// <param name="fileName">
        /// The file name.
        /// </param>
        public ExcelWriter(string fileName) {
            try {
                // Create a spreadsheet document by supplying the file name.
                {
                    // Create a WorkbookPart to the spreadsheet document
                    this.spreadSheet = SpreadsheetDocument.Create(fileName, SpreadsheetDocumentType.Workbook, false);
                    this.spreadSheet.AddWorkbookPart();
                    this.spreadSheet.WorkbookPart.Workbook = new Workbook();
                    this.spreadSheet.WorkbookPart.Workbook.Save();

                    // Create a SharedStringTablePart to store all the string
                    // occuring in a workbook.
                    var shareStringPart = this.spreadSheet.WorkbookPart.AddNewPart<SharedStringTablePart>();
                    shareStringPart.SharedStringTable = new SharedStringTable();
                    shareStringPart.SharedStringTable.Save();

                    // Add the Sheets collection to the Workbook
                    this.spreadSheet.WorkbookPart.Workbook.Sheets = new Sheets();
                    this.spreadSheet.WorkbookPart.Workbook.Save();

                    // Create and Add WorkbookStylesPart to the WorkbookPart
                    this.workbookStylesPart = this.spreadSheet.WorkbookPart.AddNewPart<WorkbookStylesPart>();
                    this.workbookStylesPart.Stylesheet = new Stylesheet();
                    this.workbookStylesPart.Stylesheet.Save();
                }
            }
            catch (Exception) {
                throw;
            }
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// This method inserts a new worksheet into the provided workbook.
        /// </summary>
        /// <param name="name">
        /// The name.
        /// </param>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        public bool AddWorksheet(string name) {
            if (this.spreadSheet == null) {
                return false;
            }

            var sheets = this.spreadSheet.WorkbookPart.Workbook.GetFirstChild<Sheets>();

            // create a new worksheet part 
            this.worksheetPart = this.spreadSheet.WorkbookPart.AddNewPart<WorksheetPart>();
            this.worksheetPart.Worksheet = new Worksheet(new SheetData());
            this.worksheetPart.Worksheet.Save();

            // create a new sheet
            var sheet = new Sheet() {
                // The relationship ID of the worksheet to which the sheet refers
                Id = this.spreadSheet.WorkbookPart.GetIdOfPart(this.worksheetPart),
                SheetId = (uint)(this.spreadSheet.WorkbookPart.Workbook.Sheets.Count() + 1),
                Name = name
            };

            sheets.Append(sheet);
            this.spreadSheet.WorkbookPart.Workbook.Save();

            return true;
        }

        /// <summary>
        /// Six steps are required to create basic styles:
        ///  1. Create the NumberingFormats
        ///  2. Create the Fonts
        ///  3. Create the Fill List
        ///  4. Create the Borders
        ///  5. Create Cell Stype Formats
        ///  6. Create Cell Format (Stype Indexes)
        /// </summary>
        public bool AddBasicStyles() {
            if (this.spreadSheet == null) { 
                return false;
            }

            #region 1. NumberingFormats - Default 0 = General formatting.

            var stylesheet = this.workbookStylesPart.Stylesheet;
            // The InsertAt positions 0 to 5 keep the stylesheet children in the order the schema
            // requires: numFmts, fonts, fills, borders, cellStyleXfs, cellXfs.
            stylesheet.InsertAt(new NumberingFormats(), 0);
            // Ids below 164 are reserved for built-in formats, so the custom currency format uses
            // 164. The symbol comes from the current UI culture when this runs and is then fixed
            // in the file.
            stylesheet.GetFirstChild<NumberingFormats>().InsertAt(new NumberingFormat() {
                NumberFormatId = 164,
                FormatCode = "#,##0.00\\ \"" + System.Globalization.CultureInfo.CurrentUICulture.NumberFormat.CurrencySymbol + "\""

        }, 0);

            #endregion

            #region 2. Fonts - Default 0 = Font 0.

            stylesheet.InsertAt(new Fonts(), 1);
            stylesheet.GetFirstChild<Fonts>().InsertAt(new Font {
                        FontSize = new FontSize() {
                            Val = 11
                        },
                        FontName = new FontName() {
                            Val = "Calibri"
                        }
                    },
                    0);

            #endregion

            #region 3. Fills - Default 0 = Pattern None.

            stylesheet.InsertAt(new Fills(), 2);
            stylesheet.GetFirstChild<Fills>().InsertAt(new Fill() {
                        PatternFill = new PatternFill() {
                            PatternType = new EnumValue<PatternValues>() {
                                        // None
                                        Value = PatternValues.None
                                    }
                        }
                    },
                    0);

            #endregion

            #region 4. Borders - Default 0 = No borders.

            stylesheet.InsertAt(new Borders(), 3);
            stylesheet.GetFirstChild<Borders>().InsertAt(new Border() {
                        LeftBorder = new LeftBorder(),
                        RightBorder = new RightBorder(),
                        TopBorder = new TopBorder(),
                        BottomBorder = new BottomBorder(),
                        DiagonalBorder = new DiagonalBorder()
                    },
                    0);

            #endregion

            #region 5. Cell Styles - Use the name attribute if you like styling the cell reference manuall.

            // Entry 0 is the base style that every CellFormat below refers to through FormatId 0.
            stylesheet.InsertAt(new CellStyleFormats(), 4);
            stylesheet.GetFirstChild<CellStyleFormats>().InsertAt(new CellFormat() {
                        NumberFormatId = 0,
                        FontId = 0,
                        FillId = 0,
                        BorderId = 0
                    },
                    0);

            #endregion

            #region 6. Cell Format - Default 0 - Standard cell formatting

            // The position of each CellFormat here is the style index callers pass to
            // SetCellValue: 0 general, 1 date and time, 2 currency, 3 percentage. Inserting or
            // reordering entries shifts those indexes.
            stylesheet.InsertAt(new CellFormats(), 5);
            stylesheet.GetFirstChild<CellFormats>().InsertAt(new CellFormat {
                        FormatId = 0,
                        NumberFormatId = 0
                    },
                    0);

            // Date Time Format - Format Id 22 = date and time
            stylesheet.GetFirstChild<CellFormats>().InsertAt(new CellFormat {
                        ApplyNumberFormat = true,
                        FormatId = 0,
                        NumberFormatId = 22,
                        FontId = 0,
                        FillId = 0,
                        BorderId = 0
                    },
                    1);

            // Decimal Format - Format Id 164 = #,##0.00 with currency symbol
            stylesheet.GetFirstChild<CellFormats>().InsertAt(new CellFormat {
                        ApplyNumberFormat = true,
                        FormatId = 0,
                        NumberFormatId = 164,
                        FontId = 0,
                        FillId = 0,
                        BorderId = 0
                    },
                    2);

            // Percentage Format - Format Id 10 = 0.00%
            stylesheet.GetFirstChild<CellFormats>().InsertAt(new CellFormat {
                        ApplyNumberFormat = true,
                        FormatId = 0,
                        NumberFormatId = 10,
                        FontId = 0,
                        FillId = 0,
                        BorderId = 0
                    },
                    3);

            #endregion

            // Save StyleSheet
            stylesheet.Save();

            return true;
        }

        /// <summary>
        /// Adds the shared strings.
        /// </summary>
        /// <param name="stringList">
        /// The string list.
        /// </param>
        public bool AddSharedStrings(List<string> stringList) {
            if (this.spreadSheet == null) {
                return false;
            }

            foreach (var item in stringList) {
                this.AddSharedString(item, false);
            }

            // The table is saved once here rather than after each item.
            this.spreadSheet.WorkbookPart.SharedStringTablePart.SharedStringTable.Save();
            return true;
        }

        /// <summary>
        /// Adds a new string as a child SharedStringItem of the SharedStringTable.
        /// </summary>
        /// <param name="stringItem">
        /// The string item.
        /// </param>
        /// <param name="save">
        /// The save.
        /// </param>
        public bool AddSharedString(string stringItem, bool save = true) {
            if (this.spreadSheet == null) {
                return false;
            }

            var stringTable = this.spreadSheet.WorkbookPart.SharedStringTablePart.SharedStringTable;
            // Duplicates are skipped, so each text appears once and IndexOfSharedString finds a
            // single position. Each check scans the whole table.
            if (stringTable.Where((item) => item.InnerText == stringItem).Count() == 0) {
                stringTable.AppendChild(new SharedStringItem(new DocumentFormat.OpenXml.Spreadsheet.Text(stringItem)));
                if (save) { 
                    stringTable.Save();
                }
            }

            return true;
        }

        /// <summary>
        /// Returns the index of a string in the Shared string table, or -1 if it is missing.
        /// </summary>
        /// <param name="stringItem">
        /// The string item.
        /// </param>
        /// <returns>
        /// The System.Int32.
        /// </returns>
        public int IndexOfSharedString(string stringItem) {
            if (this.spreadSheet == null) {
                return 0;
            }

            var stringTable = this.spreadSheet.WorkbookPart.SharedStringTablePart.SharedStringTable;

            var done = false;
            var i = 0;
            // Only SharedStringItem children are counted, matching the zero-based index a
            // shared-string cell stores.
            foreach (var item in stringTable.Elements<SharedStringItem>()) {
                if (item.InnerText == stringItem) {
                    done = true;
                    break;
                }

                i++;
            }

            if (!done) {
                return -1;
            }

            return i;
        }

        /// <summary>
        /// Returns the name of a Column as an Alphabetic String.
        /// E.g. Column 26 = Z and Column 100 = CV.
        /// </summary>
        /// <param name="columnIndex">
        /// The column index.
        /// </param>
        /// <returns>
        /// The System.String.
        /// </returns>
        public static string ColumnNameFromIndex(uint columnIndex) {
            var dividend = columnIndex;
            var columnName = "";
            while (dividend > 0) {
                // Column numbers start at 1 and have no zero digit, so one is subtracted before
                // each step. For example, 28 gives modulo 1 ("B"), then (28 - 1) / 26 = 1 gives
                // modulo 0 ("A"), so the result is "AB". An index of 0 yields no letters.
                var modulo = (dividend - 1) % 26;
                columnName = Convert.ToChar(65 + modulo) + columnName;
                dividend = (dividend - modulo) / 26;
            }

            return columnName;
        }

        /// <summary>
        /// This method inserts cell data using Strings.
        /// </summary>
        /// <param name="columnIndex">
        /// The column index.
        /// </param>
        /// <param name="rowIndex">
        /// The row index.
        /// </param>
        /// <param name="stringValue">
        /// The string value.
        /// </param>
        /// <param name="useSharedString">
        /// The use shared string.
        /// </param>
        /// <param name="save">
        /// The save.
        /// </param>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        public bool SetCellValue(uint columnIndex, uint rowIndex, string stringValue, bool useSharedString, bool save = true) {
            var value = stringValue;
            var cellValueType = CellValues.String;

            if (useSharedString) {
                // We make sure that the string already exists
                if (this.IndexOfSharedString(stringValue) == -1) {
                    this.AddSharedString(stringValue);
                }

                // A shared-string cell stores the zero-based position in the shared string table,
                // not the text.
                value = this.IndexOfSharedString(stringValue).ToString();
                cellValueType = CellValues.SharedString;
            }

            return this.SetCellValue(columnIndex, rowIndex, cellValueType, value, null, save);
        }

        /// <summary>
        /// This method inserts cell data using DateTime.
        /// </summary>
        /// <param name="columnIndex">
        /// The column index.
        /// </param>
        /// <param name="rowIndex">
        /// The row index.
        /// </param>
        /// <param name="datetimeValue">
        /// The datetime value.
        /// </param>
        /// <param name="styleIndex">
        /// The style index.
        /// </param>
        /// <param name="save">
        /// The save.
        /// </param>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        public bool SetCellValue(uint columnIndex, uint rowIndex, DateTime datetimeValue, uint? styleIndex, bool save = true) {
            // ToOADate gives a fractional day count, and ToString uses the current culture. A
            // decimal comma is therefore turned into the period the file format requires; for
            // example, 45000,25 becomes "45000.25".
            var value = datetimeValue.ToOADate().ToString().Replace(",", ".");

            return this.SetCellValue(columnIndex, rowIndex, CellValues.Date, value, styleIndex, save);
        }

        /// <summary>
        /// This method inserts cell data using Double.
        /// </summary>
        /// <param name="columnIndex">
        /// The column index.
        /// </param>
        /// <param name="rowIndex">
        /// The row index.
        /// </param>
        /// <param name="doubleValue">
        /// The double value.
        /// </param>
        /// <param name="styleIndex">
        /// The style index.
        /// </param>
        /// <param name="save">
        /// The save.
        /// </param>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        public bool SetCellValue(uint columnIndex, uint rowIndex, double doubleValue, uint? styleIndex, bool save = true) {
            // ToString follows the current culture, so a decimal comma is replaced with the period
            // the file format expects.
            var value = doubleValue.ToString().Replace(",", ".");

            return this.SetCellValue(columnIndex, rowIndex, CellValues.Number, value, styleIndex, save);
        }

        /// <summary>
        /// This method inserts cell data using Decimal.
        /// </summary>
        /// <param name="columnIndex">
        /// The column index.
        /// </param>
        /// <param name="rowIndex">
        /// The row index.
        /// </param>
        /// <param name="decimalValue">
        /// The decimal value.
        /// </param>
        /// <param name="styleIndex">
        /// The style index.
        /// </param>
        /// <param name="save">
        /// The save.
        /// </param>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        public bool SetCellValue(uint columnIndex, uint rowIndex, decimal decimalValue, uint? styleIndex, bool save = true) {
            // Decimal formatting also follows the current culture, hence the same comma-to-period
            // replacement.
            var value = decimalValue.ToString().Replace(",", ".");

            return this.SetCellValue(columnIndex, rowIndex, CellValues.Number, value, styleIndex, save);
        }

        /// <summary>
        /// This method inserts cell data using Boolean.
        /// </summary>
        /// <param name="columnIndex">
        /// The column index.
        /// </param>
        /// <param name="rowIndex">
        /// The row index.
        /// </param>
        /// <param name="boolValue">
        /// The bool value.
        /// </param>
        /// <param name="styleIndex">
        /// The style index.
        /// </param>
        /// <param name="save">
        /// The save.
        /// </param>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        public bool SetCellValue(uint columnIndex, uint rowIndex, bool boolValue, uint? styleIndex, bool save = true) {
            // Boolean cells store 1 for true and 0 for false.
            var value = boolValue ? "1" : "0";

            return this.SetCellValue(columnIndex, rowIndex, CellValues.Boolean, value, styleIndex, save);
        }

        /// <summary>
        /// This method sets the width for an single column.
        /// </summary>
        /// <param name="columnIndex">
        /// The column index.
        /// </param>
        /// <param name="width">
        /// The width.
        /// </param>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        public bool SetColumnWidth(int columnIndex, int width) {
            // A width can be set only for a column that already holds a cell written by
            // SetCellValue; otherwise this returns false. AddWorksheet must have run first so that
            // worksheetPart exists.
            if (this.worksheetPart.Worksheet == null) {
                return false;
            }

            var columns = this.worksheetPart.Worksheet.Elements<Columns>().FirstOrDefault();
            if (columns == null) {
                return false;
            }

            var c = columns.Elements<Column>().Where((item) => item.Min == columnIndex).FirstOrDefault();
            if (c == null) {
                return false;
            }

            c.Width = width;
            c.CustomWidth = true;

            this.worksheetPart.Worksheet.Save();
            return true;
        }

        /// <summary>
        /// This method inserts the cell content at the given address.
        /// </summary>
        /// <param name="columnIndex">
        /// The column index.
        /// </param>
        /// <param name="rowIndex">
        /// The row index.
        /// </param>
        /// <param name="valueType">
        /// The only cell data types supported in OOXML: Boolean, Error (see Part 4, §3.18.8), Inline string (§3.16.8), Number, Shared string (§3.16.11)
        /// </param>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <param name="styleIndex">
        /// The style index.
        /// </param>
        /// <param name="save">
        /// The save.
        /// </param>
        private bool SetCellValue(uint columnIndex, uint rowIndex, CellValues valueType, string value, uint? styleIndex, bool save = true) {
            if (this.worksheetPart.Worksheet == null) {
                return false;
            }

            var sheetData = this.worksheetPart.Worksheet.GetFirstChild<SheetData>();

            // Get the row data for the specific row index.
            Row currentRow;
            Row refRow = null;
            if (sheetData.Elements<Row>().Where((item) => item.RowIndex == rowIndex).Count() > 0) {
                currentRow = sheetData.Elements<Row>().Where((item) => item.RowIndex == rowIndex).First();
            }
            else {
                currentRow = new Row { RowIndex = rowIndex };
                // Rows must stay in ascending RowIndex order, so the new row goes after the
                // nearest existing row with a lower index. When there is none, refRow stays null
                // and InsertAfter places the row first. rowIndex is expected to be 1 or more, as
                // spreadsheet rows start at 1.
                for (uint counter = rowIndex - 1; counter > 0; counter--) {
                    // get the row above
                    refRow = sheetData.Elements<Row>().Where((item) => item.RowIndex == counter).FirstOrDefault();
                    if (refRow != null) {
                        break;
                    }
                }

                sheetData.InsertAfter(currentRow, refRow);
            }

            // Check if there is a cell reference
            Cell currentCell;
            var cellAddress = ColumnNameFromIndex(columnIndex) + rowIndex;
            if (currentRow.Elements<Cell>().Where((item) => item.CellReference.Value == cellAddress).Count() > 0) {
                currentCell = currentRow.Elements<Cell>().Where((item) => item.CellReference.Value == cellAddress).First();
            }
            else {
                // Cells must be in sequential order according to CellReference.  Determine where to insert the new cell.
                currentCell = new Cell();
                currentCell.CellReference = cellAddress;
                if (columnIndex == 0) { 
                    currentRow.InsertAt(currentCell, 0);
                }
                else {
                    Cell refCell = null;
                    // Cells within a row follow the same rule: insert after the nearest existing
                    // cell in a lower column, or first when there is none.
                    for (uint counter = columnIndex - 1; counter > 0; counter--) {
                        refCell = currentRow.Elements<Cell>().Where((item) => item.CellReference.Value == ColumnNameFromIndex(counter) + rowIndex).FirstOrDefault();
                        if (refCell != null) {
                            break;
                        }
                    }

                    currentRow.InsertAfter(currentCell, refCell);
                }
            }

            // Add Columns 
            var columns = this.worksheetPart.Worksheet.Elements<Columns>().FirstOrDefault();
            if (columns == null) {
                // Columns must precede SheetData inside a worksheet, hence position 0.
                columns = this.worksheetPart.Worksheet.InsertAt(new Columns(), 0);
            }

            // Build Columns needed for Cells.
            if (columns.Elements<Column>().Where((item) => item.Min == columnIndex).Count() == 0) {
                if (columnIndex == 0) {
                    columns.InsertAt(new Column() { Min = columnIndex, Max = columnIndex, CustomWidth = true, Width = 9 }, 0);
                }
                else {
                    Column refCol = null;
                    // Column entries are kept in ascending order the same way, after the nearest
                    // lower column or first.
                    for (uint counter = columnIndex - 1; counter > 0; counter--) {
                        // get the column before
                        refCol = columns.Elements<Column>().Where((item) => item.Min == counter).FirstOrDefault();
                        if (refCol != null) { 
                            break;
                        }
                    }

                    columns.InsertAfter(new Column() { Min = columnIndex, Max = columnIndex, CustomWidth = true, Width = 9 }, refCol);
                }
            }

            // An existing cell keeps its previous style when styleIndex is null; only its value
            // and data type are replaced.
            currentCell.CellValue = new CellValue(value);

            if (styleIndex != null) { 
                currentCell.StyleIndex = (UInt32)styleIndex;
            }

            // Date cells get no DataType, so they stay plain numbers holding the OLE Automation
            // serial. They display as dates only through a style with a date number format, such
            // as index 1 from AddBasicStyles.
            if (valueType != CellValues.Date) { 
                currentCell.DataType = new EnumValue<CellValues>(valueType);
            }

            if (save) { 
                this.worksheetPart.Worksheet.Save();
            }

            return true;
        }

        /// <summary>
        /// Adds a number of defined styles like colors for heading rows
        /// </summary>
        public bool AddPredefinedStyles(string xml) {
            // This replaces the whole stylesheet, including anything added by AddBasicStyles, so
            // style indexes then follow the supplied XML.
            this.spreadSheet.WorkbookPart.WorkbookStylesPart.Stylesheet.InnerXml = xml;
            this.spreadSheet.WorkbookPart.WorkbookStylesPart.Stylesheet.Save();
            return true;
        }


        /// <summary>
        /// This method closes the active document.
        /// </summary>
        public void Close() {
            // Save the worksheet part
            this.worksheetPart.Worksheet.Save();

            // Close the document.
            this.spreadSheet.Close();
        }

        public static void ExportDataSet(string sql, string excelFileName, System.Collections.Specialized.StringCollection headers = null, string sheetName = null, Func<DbDataRecord, string, ConverterResult>[] converters = null) {
            var table = Globals.SelectTable(sql);
            ExportDataSet(table, excelFileName, headers, sheetName, converters);
        }
        public static void ExportDataSet(DbDataTable table, string excelFileName, System.Collections.Specialized.StringCollection headers = null, string sheetName = null, Func<DbDataRecord, string, ConverterResult>[] converters = null) {
            // Disposing the document at the end of the using block saves and closes it, since the
            // initializer creates it with the default auto-save on.
            using (var document = SpreadsheetInitializer(excelFileName, SpreadsheetDocumentType.Workbook)) {
                var sheets = document.WorkbookPart.Workbook.GetFirstChild<Sheets>();
                // The initializer creates exactly one worksheet part, so First returns that part.
                var workSheetPart = document.WorkbookPart.WorksheetParts.First();
                var relId = document.WorkbookPart.GetIdOfPart(workSheetPart);
                SheetData sheetData = workSheetPart.Worksheet.GetFirstChild<SheetData>();

                var sheet = new Sheet() {
                    Id = relId,
                    SheetId = GetLastSheetId(sheets),
                    Name = sheetName ?? (table.DbTableName)
                };
                sheets.Append(sheet);

                // The header row comes first, then one row per record, appended in order without
                // RowIndex or CellReference values.
                sheetData.AppendChild(BuildHeaderRow(table, headers));

                foreach (DbDataRecord record in table) {
                    var newRow = BuildRow(record, table, converters);
                    sheetData.AppendChild(newRow);
                }
            }
        }
        /// <summary>
        /// Returns one more than the highest existing SheetId, or 1 for an empty collection, so ids
        /// never repeat even when there are gaps.
        /// </summary>
        static UInt32 GetLastSheetId(Sheets sheets) => sheets.Elements<Sheet>().Count() != 0 ? (sheets.Elements<Sheet>().Select((Sheet s) => s.SheetId.Value)).Max() + 1 : 1;
        static SpreadsheetDocument SpreadsheetInitializer(string excelFileName, SpreadsheetDocumentType spreadsheetDocumentType) {
            var document = SpreadsheetDocument.Create(excelFileName, spreadsheetDocumentType);
            var workbookpart = document.AddWorkbookPart();
            workbookpart.Workbook = new Workbook() { Sheets = new Sheets() };
            var worksheetPart = document.WorkbookPart.AddNewPart<WorksheetPart>();
            worksheetPart.Worksheet = new Worksheet(new SheetData());
            return document;
        }
        static Row BuildHeaderRow(DbDataTable table, System.Collections.Specialized.StringCollection headers) {
            // Supplied headers replace the field names outright; their count is not matched to the
            // number of fields.
            OpenXmlElement[] cells = GetHeaderCells(headers != null ? headers.Cast<string>() : table.GetFieldNameColumns()).ToArray();
            return new Row(cells);
        }
        static List<Cell> GetHeaderCells(IEnumerable<string> headers) {
            return headers.Select((string header) => new Cell {
                DataType = CellValues.String,
                CellValue = new CellValue(header)
            }).ToList();
        }
        static Row BuildRow(DbDataRecord record, DbDataTable dataTable, Func<DbDataRecord, string, ConverterResult>[] converters) {
            var row = new Row();
            // Cells follow the table's field order, one per field.
            for (int i = 0; i < dataTable.FieldCount; i++) {
                string fieldname = dataTable.FieldName(i);
                row.AppendChild(BuildCell(record, fieldname, converters));
            }
            return row;
        }
        static Cell BuildCell(DbDataRecord record, string fieldName, Func<DbDataRecord, string, ConverterResult>[] converters) {
            // Every exported value is written as a string cell, numbers and dates included, using
            // the converter text or the field's ToString.
            var cell = new Cell {
                DataType = CellValues.String,
                CellValue = converters == null ? new CellValue(ReadRecordByFieldname(record, fieldName)) : new CellValue(ApplyConverters(converters, record, fieldName)),
            };
            return cell;
        }
        /// <summary>
        /// Converters are tried in order, and the first one reporting IsConverted supplies the
        /// text. If none does, the last converter's Result is used; with an empty array it is null.
        /// If a converter throws, the error is traced and the result of the previous call is kept.
        /// </summary>
        static string ApplyConverters(Func<DbDataRecord, string, ConverterResult>[] converters, DbDataRecord record, string fieldName) {
            ConverterResult result = new ConverterResult();
            try {
                foreach (var converter in converters) {
                    result = converter(record, fieldName);
                    if (result.IsConverted)
                        break;
                }
            }
            catch (Exception ex) {
                QUAVORIX.Core.Debug.Trace.Trc("Error :: " + ex.Message);
            }
            return result.Result;
        }
        /// <summary>
        /// This uses the value's default ToString, so numbers and dates are formatted by the
        /// current culture.
        /// </summary>
        static string ReadRecordByFieldname(DbDataRecord record, string fieldname) => record[fieldname].ToString();

        /// <summary>
        /// Result carries the cell text; IsConverted tells ApplyConverters to stop at this
        /// converter.
        /// </summary>
        public class ConverterResult {
            public string Result;
            public bool IsConverted;
            public ConverterResult() { }
            public ConverterResult(string result, bool isConverted) {
                Result = result;
                IsConverted = isConverted;
            }
        }

        #endregion Public Methods
    }
}
