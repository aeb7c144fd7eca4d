/*
 * Loads the first worksheet of an .xlsx file into memory once, at construction, and then serves
 * cells by zero-based row and column through an indexer that returns null outside the stored data.
 * The constructor walks each row and cell in document order, turns each cell reference into a
 * column index with GetCellColumnIndex, and converts the raw XML text to a typed value with
 * GetGellValue. That conversion uses the shared-string and cell-format tables read up front. The
 * result is decimal, string or DateTime, and null for empty or unresolvable cells.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace QUAVORIX.Admin
{
    public class ExcelReader
    {
        /// <summary>
        /// Outer list holds rows in file order and each inner list holds that row's cells by
        /// column. Inner lists may differ in length because each is padded only up to its last
        /// present cell.
        /// </summary>
        private readonly List<List<object>> data;

        public int NumColumns
        {
            get
            {
                // Width is taken from the first row alone, so later rows can be shorter or longer
                // than this.
                if (NumRows > 0)
                {
                    return data[0].Count;
                }
                else
                {
                    return 0;
                }
            }
        }

        public int NumRows
        {
            get
            {
                return data.Count;
            }
        }

        public object this[int row, int column]
        {
            get
            {
                // Both bounds checks make the indexer tolerant of ragged rows: asking past the end
                // of a short row yields null rather than an exception.
                if (row < data.Count)
                {
                    if (column < data[row].Count)
                    {
                        return data[row][column];
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }
        }

        public ExcelReader(string fileName)
        {
            // The package is opened read-only and disposed at the end, so every value is copied
            // into data before the file closes.
            using(var package = SpreadsheetDocument.Open(fileName, false))
            {
                WorkbookPart workbookPart = package.WorkbookPart;
                // Lookup tables are materialised once so every cell conversion can index them by
                // position instead of rescanning the XML.
                SharedStringItem[] sharedStrings = workbookPart.SharedStringTablePart.SharedStringTable.Elements<SharedStringItem>().ToArray();
                CellFormat[] cellFormats = new List<CellFormat>(workbookPart.WorkbookStylesPart.Stylesheet.CellFormats.Elements<CellFormat>()).ToArray();
                
                // Only the first sheet in workbook order is read; GetPartById resolves its
                // relationship id to the worksheet XML.
                Sheet theSheet = workbookPart.Workbook.Descendants<Sheet>().First();
                WorksheetPart wsPart = (WorksheetPart)(workbookPart.GetPartById(theSheet.Id));
                SheetData sheetData = wsPart.Worksheet.Elements<SheetData>().First();
                data = new List<List<object>>();
                // One list is added per Row element present in the XML, so rows the file omits are
                // not represented and a list index need not match the sheet's row number.
                foreach (Row row in sheetData.Elements<Row>())
                {
                    List<object> curRow = new List<object>();
                    foreach (Cell cell in row.Elements<Cell>())
                    {
                        int cellColumnIndex = GetCellColumnIndex(cell);
                        // Cells can skip columns, so the row is padded with nulls up to the target
                        // index first. For example, cells at A and C leave index 1 as null.
                        while (curRow.Count <= cellColumnIndex)
                        {
                            curRow.Add(null);
                        }
                        try
                        {
                            object value = GetGellValue(cellFormats, sharedStrings, cell);
                            curRow[cellColumnIndex] = value;
                        }
                        catch (Exception ex)
                        {
                            // Any conversion failure is rethrown with the offending cell reference
                            // so the caller can locate the bad cell.
                            throw new ArgumentException(string.Format("Exception {0} parsing cell {1}", ex.Message, cell.CellReference));
                        }
                    }
                    data.Add(curRow);
                }
            }
        }

        /// <summary>
        /// Converts the letter part of a reference to a zero-based column. For "AB12", A gives 1,
        /// then B gives 1*26+2 = 28, and subtracting 1 yields 27.
        /// </summary>
        int GetCellColumnIndex(Cell cell)
        {
            string reference = cell.CellReference.ToString().ToUpper();
            int index = 0;
            for (int i = 0; Char.IsLetter(reference, i); i++)
            {
                // Subtracting 64 maps uppercase 'A'..'Z' to 1..26, which is why the reference is
                // uppercased first.
                index = index * 26 + reference[i] - 64;
            }
            return index -= 1;
        }

        /// <summary>
        /// Decides a cell's type from its explicit DataType first, otherwise from its style's
        /// number format, and otherwise treats it as string. It then parses the text accordingly.
        /// </summary>
        object GetGellValue(CellFormat[] cellFormats, SharedStringItem[] sharedStrings, Cell cell)
        {
            CellValue value = cell.CellValue;
            // A cell without a value element, such as a formatted but empty cell, yields null.
            if (value == null)
            {
                return null;
            }
            CellValues valueType;
            if (cell.DataType != null)
            {
                valueType = cell.DataType.Value;
            }
            else
            {
                if (cell.StyleIndex != null)
                {
                    uint styleId = cell.StyleIndex.Value;
                    uint formatId = 0;
                    // A style index beyond the format table, or a format that does not apply its
                    // number format, leaves formatId at 0. That falls to the String default below.
                    if (styleId < cellFormats.Length)
                    {
                        CellFormat format = cellFormats[styleId];
                        if (format.ApplyNumberFormat != null && format.ApplyNumberFormat.Value)
                        {
                            formatId = format.NumberFormatId.Value;
                        }
                    }
                    // The listed number-format IDs choose Number or Date. Every other ID becomes a
                    // String.
                    switch (formatId)
                    {
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 9:
                        case 10:
                        case 11:
                        case 12:
                        case 13:
                        case 37:
                        case 38:
                        case 39:
                        case 40:
                        case 48:
                            valueType = CellValues.Number;
                            break;
                        case 14:
                        case 15:
                        case 16:
                        case 17:
                        case 18:
                        case 19:
                        case 20:
                        case 21:
                        case 22:
                        case 45:
                        case 46:
                        case 47:
                            valueType = CellValues.Date;
                            break;
                        default:
                            valueType = CellValues.String;
                            break;
                    }
                }
                else
                {
                    valueType = CellValues.String;
                }
            }
            object result;
            switch (valueType)
            {
                case CellValues.Number:
                    // Numbers become decimal and are parsed with invariant culture, because the
                    // file stores them with a '.' separator regardless of locale.
                    result = Convert.ToDecimal(value.Text, System.Globalization.NumberFormatInfo.InvariantInfo);
                    break;
                case CellValues.SharedString:
                    {
                        // Shared-string cells hold an index into the table read in the
                        // constructor. An index past the table's end gives null.
                        int id = int.Parse(value.Text);
                        if (id < sharedStrings.Length)
                        {
                            if (sharedStrings[id].Text != null)
                            {
                                result = sharedStrings[id].Text.Text;
                            }
                            else
                            {
                                // Items without a plain Text element fall back to InnerText, which
                                // joins the text of all child elements.
                                result = sharedStrings[id].InnerText;
                            }
                        }
                        else
                        {
                            result = null;
                            break;
                        }
                        break;
                    }
                default:
                    if (valueType == CellValues.Date)
                    {
                        double serial;
                        if (double.TryParse(value.Text, System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo, out serial))
                        {
                            // Serials count days from the base date used here. For example, 2.5 is
                            // two days and twelve hours after it.
                            result = new DateTime(1899, 12, 30).AddDays(serial);
                        }
                        else
                        {
                            // Cells with an explicit date type hold ISO 8601 text instead of a serial.
                            result = DateTime.Parse(value.Text, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.RoundtripKind);
                        }
                    }
                    else
                    {
                        // Any other type is returned as the raw stored text.
                        result = value.Text;
                    }
                    break;
            }
            return result;
        }
    }
}
