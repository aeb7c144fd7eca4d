using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using QUAVORIX.FrontEnd.UserInterface.Interfaces;

namespace QUAVORIX.FrontEnd.UserInterface.Controls
{
    /// <summary>
    /// Area of the till layout showing the state of the attached devices: one square per device,
    /// in the order of its type, filled with the colour of its status (ok, warning, error,
    /// disabled) and carrying the type's icon, with the device text beside it when ShowText is set.
    /// A type without devices yet shows one square in the ok colour, as in the Admin's preview.
    /// </summary>
    public class PosDeviceArea : Panel, IMoveableControl, ICopyAndPasteControl
    {
        public int PosDeviceAreaID;

        public PosDeviceArea()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
            MinimumSize = new Size(70, 35);
        }

        public string PosDeviceAreaFontName { get; set; }

        public float PosDeviceAreaFontSize { get; set; }

        public FontStyle PosDeviceAreaFontStyle { get; set; }

        private Color background = Color.Transparent;
        public Color PosDeviceAreaBackground
        {
            get { return background; }
            set { background = value; BackColor = value; }
        }

        public Color PosDeviceAreaForeground { get; set; }

        /// <summary>
        /// Side of a device square in pixels; 0 takes the height of the area less a margin.
        /// </summary>
        public int PosDeviceImageSize { get; set; }

        public Color PosDeviceOkColor { get; set; }

        public Color PosDeviceWarningColor { get; set; }

        public Color PosDeviceErrorColor { get; set; }

        public Color PosDeviceDisabledColor { get; set; }

        [Browsable(false)]
        public List<PosDeviceItemType> DeviceTypes { get; set; }

        private bool drawDashBorder;
        /// <summary>
        /// A dashed outline, so an area without devices can still be seen in the designer.
        /// </summary>
        public bool DrawDashBorder
        {
            get { return drawDashBorder; }
            set { drawDashBorder = value; Invalidate(); }
        }

        private bool drawInvalid;
        public bool DrawInvalid
        {
            get { return drawInvalid; }
            set { if (drawInvalid != value) { drawInvalid = value; Invalidate(); } }
        }

        private bool drawFocusRectangle;
        public bool DrawFocusRectangle
        {
            get { return drawFocusRectangle; }
            set { if (drawFocusRectangle != value) { drawFocusRectangle = value; Invalidate(); } }
        }

        public void SetVisible(bool visible)
        {
            Visible = visible;
        }

        /// <summary>
        /// The colour with an alpha of opacity percent: 100 opaque, 50 half transparent.
        /// </summary>
        public Color GetColorWithOpacity(Color color, int opacity)
        {
            return Color.FromArgb((int)(2.55 * Math.Max(0, Math.Min(100, opacity))), color.R, color.G, color.B);
        }

        /// <summary>
        /// Redraws the squares after devices, states or types changed.
        /// </summary>
        public void RefreshDeviceControls()
        {
            Invalidate();
        }

        private Color StatusColor(DeviceAreaItemStatus status)
        {
            switch (status)
            {
                case DeviceAreaItemStatus.Warning: return PosDeviceWarningColor;
                case DeviceAreaItemStatus.Error: return PosDeviceErrorColor;
                case DeviceAreaItemStatus.Disabled: return PosDeviceDisabledColor;
                default: return PosDeviceOkColor;
            }
        }

        private static Bitmap DefaultIcon(int deviceType)
        {
            switch ((DeviceAreaItemTypes)deviceType)
            {
                case DeviceAreaItemTypes.Printer: return PosControlResources.GetDevice_Printer();
                case DeviceAreaItemTypes.FiscalPrinter: return PosControlResources.GetDevice_FiscalPrinter();
                case DeviceAreaItemTypes.EFT: return PosControlResources.GetDevice_EFT();
                case DeviceAreaItemTypes.Drawer: return PosControlResources.GetDevice_Drawer();
                case DeviceAreaItemTypes.DbConnection: return PosControlResources.GetDevice_DbConnection();
                case DeviceAreaItemTypes.Peer2Peer: return PosControlResources.GetDevice_P2P();
                default: return PosControlResources.GetDevice_Plugin();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            int side = PosDeviceImageSize > 0 ? PosDeviceImageSize : Math.Max(8, Height - 6);
            float fontSize = PosDeviceAreaFontSize > 0 ? PosDeviceAreaFontSize : Font.Size;
            using (Font font = string.IsNullOrEmpty(PosDeviceAreaFontName) ? new Font(Font.FontFamily, fontSize, PosDeviceAreaFontStyle) : GraphicsHelper.FontEx.Create(PosDeviceAreaFontName, fontSize, PosDeviceAreaFontStyle))
            using (Brush textBrush = new SolidBrush(PosDeviceAreaForeground.IsEmpty ? ForeColor : PosDeviceAreaForeground))
            using (StringFormat sf = new StringFormat { LineAlignment = StringAlignment.Center })
            {
                int x = 3, y = 3;
                foreach (PosDeviceItemType type in (DeviceTypes ?? new List<PosDeviceItemType>()).OrderBy(t => t.Order))
                {
                    var devices = type.Devices.Count > 0 ? type.Devices : new List<PosDeviceItem> { new PosDeviceItem(type) { Status = DeviceAreaItemStatus.Ok } };
                    foreach (PosDeviceItem device in devices)
                    {
                        string text = type.ShowText ? (string.IsNullOrEmpty(type.DeviceText) ? device.DeviceName : type.DeviceText) ?? "" : "";
                        int width = side + (text.Length > 0 ? (int)g.MeasureString(text, font).Width + 4 : 0);
                        if (x + width > Width - 3 && x > 3)
                        {
                            x = 3;
                            y += side + 3;
                        }
                        var square = new Rectangle(x, y, side, side);
                        using (Brush statusBrush = new SolidBrush(StatusColor(device.Status)))
                            g.FillRectangle(statusBrush, square);
                        if (type.Icon != null)
                        {
                            g.DrawImage(type.Icon, square);
                        }
                        else
                        {
                            using (Bitmap icon = DefaultIcon(type.DeviceType))
                                g.DrawImage(icon, square);
                        }
                        if (text.Length > 0)
                        {
                            g.DrawString(text, font, textBrush, new RectangleF(x + side + 2, y, width - side, side), sf);
                        }
                        x += width + 3;
                    }
                }
            }
            if (drawDashBorder)
            {
                using (Pen pen = new Pen(Color.Gray) { DashStyle = DashStyle.Dash })
                    g.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
            }
            if (drawFocusRectangle)
            {
                using (Pen pen = new Pen(Color.LimeGreen, 3))
                    g.DrawRectangle(pen, 1, 1, Width - 3, Height - 3);
            }
            if (drawInvalid)
            {
                using (Pen pen = new Pen(Color.Red, 2))
                {
                    g.DrawLine(pen, 0, 0, Width, Height);
                    g.DrawLine(pen, Width, 0, 0, Height);
                }
            }
        }
    }
}
