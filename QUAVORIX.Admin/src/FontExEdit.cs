/*
 * Provides a DevExpress font picker that lists the names from FontEx.PrivateFonts alongside the
 * normal font list and draws each entry in its own typeface. Both classes' static constructors
 * register the editor under the name "FontExEdit", linking the editor to its repository item, so
 * the designer and runtime can create it by name. The repository item adds the private font names
 * when constructed. Its draw override renders highlighting, then the font name through DrawItemBar
 * and DrawFontName.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using QUAVORIX.Utilities;
using System.Drawing;
using QUAVORIX.GraphicsHelper;
using DevExpress.Utils;
using DevExpress.Skins;
using System.Windows.Forms;

namespace QUAVORIX.Admin
{
    public class FontExEdit : FontEdit
    {
        static FontExEdit()
        {
            RepositoryItemFontExEdit.RegisterRepositoryItemFontExEdit();
        }
        
        public override string EditorTypeName
        {
            get
            {
                return RepositoryItemFontExEdit.RepositoryItemFontExEditName;
            }
        }

        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public new RepositoryItemFontExEdit Properties
        {
            get
            {
                return base.Properties as RepositoryItemFontExEdit;
            }
        }
    }

    [UserRepositoryItem(nameof(RegisterRepositoryItemFontExEdit))]
    public class RepositoryItemFontExEdit : RepositoryItemFontEdit
    {
        public const string RepositoryItemFontExEditName = "FontExEdit";
        public RepositoryItemFontExEdit()
        {
            InitCustomFontItems();
        }
        protected void InitCustomFontItems()
        {
            // Each name is appended after the items the base class already holds.
            foreach (string fontName in FontEx.PrivateFonts)
            {
                base.Items.Add(fontName);
            }
        }
        static RepositoryItemFontExEdit()
        {
            RegisterRepositoryItemFontExEdit();
        }

        public override string EditorTypeName
        {
            get { return RepositoryItemFontExEditName; }
        }

        public static void RegisterRepositoryItemFontExEdit()
        {
            // Ties the name, editor class, repository item class, view info, painter and
            // accessibility type together so DevExpress can instantiate this editor from its name.
            EditorClassInfo info = new EditorClassInfo(RepositoryItemFontExEditName, typeof(FontExEdit), typeof(RepositoryItemFontExEdit),
                typeof(DevExpress.XtraEditors.ViewInfo.ComboBoxViewInfo), new ButtonEditPainter(), true, null,
                typeof(DevExpress.Accessibility.PopupEditAccessible));

            EditorRegistrationInfo.Default.Editors.Add(info);
        }

        protected override void DrawFontBoxItem(ListBoxDrawItemEventArgs e, RepositoryItem item)
        {
            string name = SafeConvert.ToString(e.Item);
            // Empty entries are left for default drawing, since Handled is not set.
            if (name == "")
            {
                return;
            }
            using (SolidBrush brush = new SolidBrush(e.Appearance.ForeColor))
            using (SolidBrush bgBursh = new SolidBrush(e.Appearance.BackColor))
            {
                // Selected items get the skin's highlighted-item element when DrawItemBar can draw
                // one. Otherwise a plain background fill is used.
                if (e.State == DrawItemState.Selected && !DrawItemBar(e, this))
                {
                    e.Graphics.FillRectangle(bgBursh, e.Bounds);
                }
                using (Font font = FontEx.Create(name, e.Appearance.Font.Size, FontStyle.Regular))
                {
                    DrawFontName(e.Graphics, name, font, e.Appearance.Font, brush, e.Bounds, ShowSymbolFontPreview);
                    // Marking the event handled stops the default rendering from drawing over this
                    // custom rendering.
                    e.Handled = true;
                }
            }
        }

        private static bool DrawItemBar(ListBoxDrawItemEventArgs e, RepositoryItemComboBox fontEdit)
        {
            if (fontEdit.HighlightedItemStyle != HighlightStyle.Skinned)
            {
                return false;
            }
            // Returns false when highlighting is not skinned or the skin lacks a highlighted-item
            // element, letting the caller fall back to a solid fill.
            SkinElement skin = CommonSkins.GetSkin(fontEdit.LookAndFeel)[CommonSkins.SkinHighlightedItem];
            if (skin == null)
            {
                return false;
            }
            else
            {
                SkinElementInfo inf = new SkinElementInfo(skin, e.Bounds);
                inf.ImageIndex = 1;
                ObjectPainter.DrawObject(e.Cache, SkinElementPainter.Default, inf);
                return true;
            }
        }

        private static void DrawFontName(Graphics gr, string name, Font font, Font normalFont, Brush brush, Rectangle bounds, bool showPreview)
        {
            using (StringFormat format = new StringFormat())
            {
                format.FormatFlags |= StringFormatFlags.NoWrap;
                // Vertical centering applies when the font fits the row or is far taller. Integer
                // division makes the second test strict: height 50 in a 16-pixel row gives 3 and
                // centers, while 40 gives 2 and does not.
                if (font.Height < bounds.Height || font.Height / bounds.Height > 2)
                {
                    format.LineAlignment = StringAlignment.Center;
                }
                if (!ControlUtils.IsSymbolFont(font))
                {
                    try
                    {
                        gr.DrawString(name, font, brush, bounds, format);
                    }
                    catch
                    {
                        // If drawing in the requested font throws, the name is redrawn in the
                        // list's normal font so the entry still appears.
                        gr.DrawString(name, normalFont, brush, bounds, format);
                    }
                    
                }
                else
                {
                    // Symbol font names are drawn legibly in the normal font, since the symbol
                    // font would not show readable letters.
                    gr.DrawString(name, normalFont, brush, bounds);
                    if (showPreview)
                    {
                        // The preview is shifted right by the measured width of the name plus one
                        // extra character, leaving a gap after the readable name.
                        SizeF nameSize = gr.MeasureString(name + "w", normalFont);
                        RectangleF previewBounds = bounds;
                        previewBounds.Offset(nameSize.Width, 0);
                        gr.DrawString(name, font, brush, previewBounds, format);
                    }
                }
            }
        }
    }
}
