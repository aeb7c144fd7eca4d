/*
 * Renders an XML label description into a bitmap. The root element gives the label's width and
 * height and optional x-offset and y-offset, and each child element is a text, barcode or line
 * command, drawn in document order onto one Graphics so later commands paint over earlier ones.
 * Every attribute is read through GetAttribute and GetIntAttribute, which throw ArgumentException
 * when a required attribute is missing or an integer is malformed. An unknown command element also
 * throws, while a document without a root element yields null.
 */
using System;
using System.Drawing;
using System.Xml;

#pragma warning disable CS1591

namespace QUAVORIX.GraphicsHelper
{
    public class LabelRenderer
    {
        /// <summary>
        /// A null default makes GetAttribute throw when the attribute is absent, so this overload
        /// reads a required integer.
        /// </summary>
        private int GetIntAttribute(XmlNode node, string attributeName)
        {
            return GetIntAttribute(node, attributeName, null);
        }

        /// <summary>
        /// Any int.Parse failure, whether non-numeric text or overflow, is rethrown as an
        /// ArgumentException that names the value, the attribute and the node.
        /// </summary>
        private int GetIntAttribute(XmlNode node, string attributeName, string defaultValue)
        {
            var attr = GetAttribute(node, attributeName, defaultValue);
            try
            {
                return int.Parse(attr);
            }
            catch
            {
                throw new ArgumentException($"Invalid value {attr} in attribute {attributeName} of node {node.Name}");
            }
        }

        /// <summary>
        /// Returns the attribute's InnerText when present, otherwise defaultValue; a null
        /// defaultValue marks the attribute as required and throws instead.
        /// </summary>
        private string GetAttribute(XmlNode node, string attributeName, string defaultValue)
        {
            XmlAttribute retValue = null;
            // XmlNode.Attributes is null for nodes that are not elements, so the lookup is
            // guarded.
            if (node.Attributes != null)
            {
                retValue = node.Attributes[attributeName];
            }
            if (retValue != null)
                return retValue.InnerText;
            if (defaultValue == null)
                throw new ArgumentException($"Attribute {attributeName} not present in node {node.Name}");
            return defaultValue;
        }

        public Bitmap GenerateBitmap(XmlDocument doc)
        {
            var root = doc.DocumentElement;
            if (root == null)
                return null;
            var labelWidth = GetIntAttribute(root, "width");
            var labelHeight = GetIntAttribute(root, "height");
            var imageXOffset = GetIntAttribute(root, "x-offset", "0");
            var imageYOffset = GetIntAttribute(root, "y-offset", "0");
            // The offsets enlarge the bitmap so content shifted by them still fits: a width of 400
            // with an x-offset of 10 gives a 410-pixel-wide image.
            var retValue = new Bitmap(labelWidth + imageXOffset, labelHeight + imageYOffset);
            using (var g = Graphics.FromImage(retValue))
            {
                // The white fill is done before the translation, so it covers only labelWidth by
                // labelHeight from the bitmap's corner and leaves the offset strip at the right
                // and bottom unfilled.
                g.FillRectangle(Brushes.White, 0, 0, labelWidth, labelHeight);
                // From here on every command coordinate is relative to the offset origin: x=5 with
                // x-offset 10 lands on pixel 15.
                g.TranslateTransform(imageXOffset, imageYOffset);
                // "*" selects element children only, so text and comment nodes under the root are
                // skipped.
                var commands = root.SelectNodes("*");
                if (commands == null)
                    throw new ArgumentException("Invalid xml");
                foreach (XmlNode cmd in commands)
                {
                    switch (cmd.Name)
                    {
                        case "text":
                            ProcessTextCommand(cmd, g);
                            break;
                        case "barcode":
                            ProcessBarcodeCommand(cmd, g);
                            break;
                        case "line":
                            ProcessLineCommand(cmd, g);
                            break;
                        default:
                            // The exception propagates out of GenerateBitmap, so no partly drawn
                            // bitmap is returned.
                            throw new ArgumentException($"Invalid label command {cmd.Name}");

                    }
                }
            }
            return retValue;
        }

        private void ProcessLineCommand(XmlNode cmd, Graphics g)
        {
            var x1 = GetIntAttribute(cmd, "x1");
            var y1 = GetIntAttribute(cmd, "y1");
            var x2 = GetIntAttribute(cmd, "x2");
            var y2 = GetIntAttribute(cmd, "y2");
            // Invariant culture makes "1.5" parse the same on every locale, and an unparseable
            // width falls back to 1 instead of throwing as a bad coordinate does.
            if(!float.TryParse(GetAttribute(cmd, "width", "1"), System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.InvariantInfo, out var lineWidth))
                lineWidth = 1;
            using(var pen = new Pen(Brushes.Black, lineWidth))
                g.DrawLine(pen, x1, y1, x2, y2);
        }

        private void ProcessTextCommand(XmlNode cmd, Graphics g)
        {
            var x = GetIntAttribute(cmd, "x");
            var y = GetIntAttribute(cmd, "y");
            var alignment = Alignment.Left;
            // The match is case-insensitive; any value other than center or right keeps left
            // alignment.
            switch (GetAttribute(cmd, "align", "left").ToLower())
            {
                case "center": 
                    alignment = Alignment.Center; 
                    break;
                case "right":  
                    alignment = Alignment.Right;  
                    break;
            }
            // The font attribute is "name,size[,style]": "Arial,12,b" gives bold Arial 12, a
            // missing or unparseable size becomes 10, and an unknown style stays Regular.
            var fontData = GetAttribute(cmd, "font", "Arial,10").Split(',');
            if(fontData.Length < 2 || !float.TryParse(fontData[1], System.Globalization.NumberStyles.Number, System.Globalization.NumberFormatInfo.InvariantInfo, out var fontSize))
                fontSize = 10;
            var fontStyle = FontStyle.Regular;
            if (fontData.Length > 2)
            {
                switch (fontData[2].ToLower())
                {
                    case "bold":
                    case "b": 
                        fontStyle = FontStyle.Bold;
                        break;

                    case "italic":
                    case "i": 
                        fontStyle = FontStyle.Italic;
                        break;

                    case "bolditalic":
                    case "bi":
                        fontStyle = FontStyle.Bold | FontStyle.Italic;
                        break;
                }
            }
            // The Font is disposed once the text has been drawn.
            using (var font = new Font(fontData[0], fontSize, fontStyle))
            {
                var text = cmd.InnerText;
                // ToSize truncates the measured size, and x is then treated as an anchor: text 81
                // pixels wide centred at x=100 starts at 100-40=60.
                var textSize = g.MeasureString(text, font).ToSize();
                switch (alignment)
                {
                    case Alignment.Center: 
                        x -= textSize.Width / 2; 
                        break;
                    case Alignment.Right:
                        x -= textSize.Width;
                        break;
                }
                // Alignment shifts only x; y is always the top of the text box.
                g.DrawString(text, font, Brushes.Black, x, y);
            }
        }

        /// <summary>
        /// Only a type of "ean" (the default, any case) sets EAN13; any other value leaves
        /// BarcodeType as the generator holds it. Height and bars-width that fail TryParse leave
        /// the generator's values untouched, while absent ones apply 0 and 2.
        /// </summary>
        private void ProcessBarcodeCommand(XmlNode cmd, Graphics g)
        {
            var barcodeGenerator = new BarcodeGenerator();
            if (GetAttribute(cmd, "type", "ean").ToLower() == "ean")
                barcodeGenerator.BarcodeType = BarcodeTypes.EAN13;
            barcodeGenerator.RawData = cmd.InnerText;
            if (int.TryParse(GetAttribute(cmd, "height", "0"), out var barcodeHeight))
                barcodeGenerator.BarcodeHeight = barcodeHeight;
            if (int.TryParse(GetAttribute(cmd, "bars-width", "2"), out var barsWidth))
                barcodeGenerator.BarsWidth = barsWidth;
            // Encoding runs after data, height and bar width are assigned; the optional label step
            // follows only when hri is "true" in any case, and EncodedImage is read only after
            // both.
            barcodeGenerator.Encode();
            if (GetAttribute(cmd, "hri", "true").ToLower() == "true")
                barcodeGenerator.GenerateLabel(true);
            var x = GetIntAttribute(cmd, "x");
            var y = GetIntAttribute(cmd, "y");
            var alignment = Alignment.Left;
            switch (GetAttribute(cmd, "align", "left").ToLower())
            {
                case "center":
                    alignment = Alignment.Center;
                    break;
                case "right":
                    alignment = Alignment.Right;
                    break;
            }
            var img = barcodeGenerator.EncodedImage;
            switch (alignment)
            {
                case Alignment.Center:
                    // Integer division here, so an odd image width of 101 centred at x=100 starts
                    // at 50.
                    x -= img.Width / 2;
                    break;
                case Alignment.Right:
                    x -= img.Width;
                    break;
            }
            g.DrawImageUnscaled(img, x, y);
        }

        /// <summary>
        /// Shared by the text and barcode commands; with Left, x is the item's left edge.
        /// </summary>
        private enum Alignment
        {
            Left,
            Center,
            Right
        }
    }
}

#pragma warning restore CS1591
