// Stand-in for small DevExpress.Utils types (PointFloat, KeyShortcut, ImageOptions, ImageCollection, DXMouseEventArgs) and Utils.Svg, Utils.Drawing, Utils.Behaviors, Utils.Extensions.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public struct PointFloat
    {
        public PointFloat(float x, float y) { X = x; Y = y; }
        public float X { get; set; }
        public float Y { get; set; }
        public static readonly PointFloat Empty = new PointFloat();
        public bool IsEmpty => X == 0 && Y == 0;
        public PointF ToPointF() => new PointF(X, Y);
        public override string ToString() => "{X=" + X + ",Y=" + Y + "}";
    }

    public class KeyShortcut
    {
        public static readonly KeyShortcut Empty = new KeyShortcut(Keys.None);
        public KeyShortcut(Keys key) { Key = key; }
        public Keys Key { get; }
        public bool IsExist => Key != Keys.None;
        public override string ToString() => IsExist ? new KeysConverter().ConvertToString(Key) : "";
    }

    /// <summary>Image of an element: a plain image, an svg image or an index into an image list.</summary>
    public class ImageOptions
    {
        public event EventHandler Changed;
        Image image; Svg.SvgImage svg; int imageIndex = -1; object images;
        public Image Image { get => image; set { image = value; OnChanged(); } }
        public Svg.SvgImage SvgImage { get => svg; set { svg = value; OnChanged(); } }
        public Size SvgImageSize { get; set; }
        public int ImageIndex { get => imageIndex; set { imageIndex = value; OnChanged(); } }
        public object Images { get => images; set { images = value; OnChanged(); } }
        public int ImageToTextIndent { get; set; } = -1;
        protected void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);

        /// <summary>The image to draw: Image, else the svg rendered as a blank placeholder, else Images[ImageIndex].</summary>
        public Image GetImage()
        {
            if (image != null) return image;
            if (imageIndex >= 0) { var img = ImageCollection.GetImageListImage(images, imageIndex); if (img != null) return img; }
            return svg?.Render(SvgImageSize.IsEmpty ? new Size(16, 16) : SvgImageSize);
        }
        public void Assign(ImageOptions o) { image = o.image; svg = o.svg; imageIndex = o.imageIndex; images = o.images; OnChanged(); }
    }

    /// <summary>Mouse arguments that a handler can mark handled.</summary>
    public class DXMouseEventArgs : HandledMouseEventArgs
    {
        public DXMouseEventArgs(MouseButtons buttons, int clicks, int x, int y, int delta) : base(buttons, clicks, x, y, delta) { }
        public DXMouseEventArgs(MouseEventArgs e) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta) { }
        public static DXMouseEventArgs GetMouseArgs(MouseEventArgs e) => e as DXMouseEventArgs ?? new DXMouseEventArgs(e);
        public static DXMouseEventArgs GetMouseArgs(Control c, EventArgs e)
            => e as DXMouseEventArgs ?? (e is MouseEventArgs me ? new DXMouseEventArgs(me) : new DXMouseEventArgs(Control.MouseButtons, 1, c.PointToClient(Control.MousePosition).X, c.PointToClient(Control.MousePosition).Y, 0));
    }

    /// <summary>Images streamed from a designer resource.</summary>
    [Serializable]
    public class ImageCollectionStreamer
    {
        public List<Image> Images { get; } = new List<Image>();
    }

    public class ImageCollectionImages : List<Image>
    {
        readonly Dictionary<int, string> keys = new Dictionary<int, string>();
        public void SetKeyName(int index, string name) => keys[index] = name;
        public string GetKeyName(int index) => keys.TryGetValue(index, out var k) ? k : "";
        public Image this[string key] { get { foreach (var kv in keys) if (kv.Value == key && kv.Key < Count) return this[kv.Key]; return null; } }
        /// <summary>An image the form's missing resources did not give is a blank placeholder.</summary>
        public new Image this[int index] { get { return index < Count ? base[index] : new Bitmap(16, 16); } set { base[index] = value; } }
        public void Add(Image image, string key) { Add(image); SetKeyName(Count - 1, key); }
        public IList<string> Keys { get { var l = new List<string>(); for (int i = 0; i < Count; i++) l.Add(GetKeyName(i)); return l; } }
    }

    /// <summary>A list of images (index or key) that editors, buttons and grids draw from.</summary>
    public class ImageCollection : Component, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
        public ImageCollection() { }
        public ImageCollection(IContainer container) { container?.Add(this); }
        public ImageCollectionImages Images { get; } = new ImageCollectionImages();
        public Size ImageSize { get; set; } = new Size(16, 16);
        public ImageCollectionStreamer ImageStream
        {
            get { var s = new ImageCollectionStreamer(); s.Images.AddRange(Images); return s; }
            set { Images.Clear(); if (value != null) Images.AddRange(value.Images); }
        }
        public void AddImage(Image image) => Images.Add(image);
        public void AddImage(Image image, string key) => Images.Add(image, key);

        /// <summary>Image number <paramref name="index"/> of an ImageCollection, ImageList or image list.</summary>
        public static Image GetImageListImage(object images, int index)
        {
            if (index < 0) return null;
            if (images is ImageCollection ic) return index < ic.Images.Count ? ic.Images[index] : null;
            if (images is ImageList il) return index < il.Images.Count ? il.Images[index] : null;
            if (images is IList<Image> l) return index < l.Count ? l[index] : null;
            return null;
        }
    }
}

namespace DevExpress.Utils.Svg
{
    /// <summary>Svg document bytes; shown as a blank placeholder of the asked size.</summary>
    public class SvgImage
    {
        public SvgImage() { }
        public SvgImage(Stream stream) { using (var ms = new MemoryStream()) { stream.CopyTo(ms); Data = ms.ToArray(); } }
        public byte[] Data { get; private set; } = new byte[0];
        public static SvgImage FromFile(string path) => new SvgImage { Data = File.ReadAllBytes(path) };
        public static SvgImage FromStream(Stream stream) => new SvgImage(stream);
        public static implicit operator SvgImage(byte[] data) => new SvgImage { Data = data ?? new byte[0] };
        public Image Render(Size size) => new Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height));
    }
}

namespace DevExpress.Utils.Drawing
{
    public enum ObjectState { Normal = 0, Hot = 1, Pressed = 2, Disabled = 4, Selected = 8 }

    /// <summary>Graphics wrapper with brush caching used by custom draw handlers.</summary>
    public class GraphicsCache : IDisposable
    {
        readonly Dictionary<Color, SolidBrush> brushes = new Dictionary<Color, SolidBrush>();
        public GraphicsCache(Graphics graphics) { Graphics = graphics; }
        public GraphicsCache(PaintEventArgs e) : this(e.Graphics) { }
        public Graphics Graphics { get; }
        public Brush GetSolidBrush(Color color) { if (!brushes.TryGetValue(color, out var b)) brushes[color] = b = new SolidBrush(color); return b; }
        public void DrawString(string s, Font font, Brush brush, Rectangle bounds, StringFormat format) => Graphics.DrawString(s, font, brush, bounds, format);
        public void DrawString(string s, Font font, Brush brush, Rectangle bounds) => Graphics.DrawString(s, font, brush, bounds);
        public void DrawImage(Image image, int x, int y) => Graphics.DrawImage(image, x, y);
        public void DrawImage(Image image, Rectangle bounds) => Graphics.DrawImage(image, bounds);
        public void FillRectangle(Brush brush, Rectangle bounds) => Graphics.FillRectangle(brush, bounds);
        public void FillRectangle(Color color, Rectangle bounds) => Graphics.FillRectangle(GetSolidBrush(color), bounds);
        public void DrawRectangle(Pen pen, Rectangle bounds) => Graphics.DrawRectangle(pen, bounds);
        public void Dispose() { foreach (var b in brushes.Values) b.Dispose(); brushes.Clear(); }
    }

}

namespace DevExpress.XtraEditors.Drawing
{
    using DevExpress.Utils.Drawing;

    /// <summary>Something that draws an ObjectInfoArgs onto a cache.</summary>
    public abstract class ObjectPainter
    {
        public abstract void DrawObject(ObjectInfoArgs e);
        public static void DrawObject(GraphicsCache cache, ObjectPainter painter, ObjectInfoArgs e) { e.Cache = cache; painter.DrawObject(e); }
    }

    public class ObjectInfoArgs
    {
        public ObjectInfoArgs() { }
        public ObjectInfoArgs(Rectangle bounds) { Bounds = bounds; }
        public GraphicsCache Cache { get; set; }
        public Rectangle Bounds { get; set; }
        public ObjectState State { get; set; }
    }
}

namespace DevExpress.Utils
{
    public static class ControlUtils
    {
        /// <summary>True for fonts whose glyphs are symbols rather than letters (symbol character set or a known symbol face).</summary>
        public static bool IsSymbolFont(System.Drawing.Font font)
            => font != null && (font.GdiCharSet == 2 || new[] { "Symbol", "Wingdings", "Wingdings 2", "Wingdings 3", "Webdings", "Marlett", "MT Extra" }.Contains(font.FontFamily.Name, StringComparer.OrdinalIgnoreCase));
    }
}

namespace DevExpress.Utils.Behaviors
{
    /// <summary>A behaviour attached to a control by a BehaviorManager.</summary>
    public abstract class Behavior
    {
        public object Target { get; private set; }
        public virtual void Attach(object target) => Target = target;
        public virtual void Detach() => Target = null;
    }

    public class BehaviorManager : Component, ISupportInitialize
    {
        readonly Dictionary<object, Behavior[]> map = new Dictionary<object, Behavior[]>();
        public BehaviorManager() { }
        public BehaviorManager(IContainer container) { container?.Add(this); }
        // Designer code brackets its setup with these; nothing waits for the end of it.
        public void BeginInit() { }
        public void EndInit() { }
        public void SetBehaviors(object target, Behavior[] behaviors)
        {
            if (map.TryGetValue(target, out var old)) foreach (var b in old) b?.Detach();
            map[target] = behaviors ?? new Behavior[0];
            foreach (var b in map[target]) b?.Attach(target);
        }
        public Behavior[] GetBehaviors(object target) => map.TryGetValue(target, out var b) ? b : new Behavior[0];
    }
}

namespace DevExpress.Utils.Extensions
{
    public static class ControlExtensions
    {
        /// <summary>Adds the child to the control's controls.</summary>
        public static void AddControl(this Control parent, Control child) => parent.Controls.Add(child);
    }

    public static class EnumerableExtensions
    {
        /// <summary>Runs the action on each item.</summary>
        public static void ForEach<T>(this System.Collections.Generic.IEnumerable<T> items, Action<T> action)
        {
            foreach (T item in items)
                action(item);
        }
    }
}
