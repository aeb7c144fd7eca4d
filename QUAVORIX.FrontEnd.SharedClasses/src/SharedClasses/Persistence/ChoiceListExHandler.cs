/*
 * Builds ChoiceListParameters for a table-like list from IDisplayToUser objects by reading
 * DisplayToUserAttribute metadata. The columns are the displayed properties of the first item's
 * type, and their ColumnPercent widths are rescaled so they add up to about 100. The table gets a
 * header row of translated property names and one row per item holding its property values. A row
 * is tinted when a property holds its error value, and a blank full-width row closes the table.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using QUAVORIX.FrontEnd.SharedClasses.Persistence;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.SharedClasses.Persistence
{
    public class ChoiceListExHandler
    {
        public static ChoiceListParameters GetDecoratedParams(List<IDisplayToUser> data, string title)
        {
            // Null or an empty list gives null, not an empty table.
            if (data == null || data.Count == 0)
                return null;

            // Columns come from the first item's runtime type; other items are read by property
            // name, and a name that does not exist on an item shows "-".
            List<PropertyInfo> columns = DisplayToUserAttribute.GetProperties(data.First().GetType());

            List<(string PropertyName, int Percent)> headerPercents =
                columns
                    .Select(x => (x.Name, DisplayToUserAttribute.GetColumnPercent(x)))
                    .ToList();

            decimal sum = headerPercents.Sum(x => x.Percent);
            // Example: percents 10, 10 and 20 give a sum of 40 and a factor of 2.5, so the widths
            // are 25, 25 and 50. At least one column with a non-zero percent is required, because
            // a zero sum makes this decimal division throw.
            decimal resizeFactor = 100 / sum;
            string fontName = "Arial";

            ChoiceListParameters parameters = new ChoiceListParameters(title, true);
            parameters.CellLines =
                new List<ChoiceListLine>();
            parameters.ListFont = new Font(fontName, 6);
            parameters.CloseOnClick = false;

            ChoiceListLine header = new ChoiceListLine(null,false);
            // The int cast truncates: three columns of 33 give a sum of 99 and widths of 33 each,
            // so the widths can total slightly less than 100.
            headerPercents.ForEach(x => header.AddCell((int)(x.Percent * resizeFactor), Trl.T(x.PropertyName), ContentAlignment.TopCenter, ChoiceListLineCellGrid.BottomRight));
            parameters.CellLines.Add(header);

            foreach (IDisplayToUser suspensionData in data)
            {
                ChoiceListLine line = new ChoiceListLine(suspensionData, true);

                if (DisplayToUserAttribute.IsErrorValueMatching(suspensionData, out Color errorColor, out List<PropertyInfo> errorProperties))
                    line.BackgroundColor = errorColor;

                // A null property value or a missing property is shown as "-".
                headerPercents.ForEach(x => line.AddCell((int)(x.Percent * resizeFactor), GetPropertyValue(suspensionData, x.PropertyName)?.ToString() ?? "-", ContentAlignment.TopCenter, ChoiceListLineCellGrid.BottomRight));

                parameters.CellLines.Add(line);
            }

            ChoiceListLine totalLine = new ChoiceListLine(null, false);
            totalLine.AddCell(100, "", ChoiceListLineCellGrid.Top);
            parameters.CellLines.Add(totalLine);

            return parameters;
        }

        private static object GetPropertyValue(object o, string propName)
        {
            Type type = o.GetType();

            // Only public instance properties are found, and an unknown name yields null.
            return (type.GetProperty(propName) == null) ? null : type.GetProperty(propName)?.GetValue(o, null);
        }
    }
}
