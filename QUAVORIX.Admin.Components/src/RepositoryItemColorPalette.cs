/*
 * Registers the ColorPalette editor with DevExpress' default editor registry under the name
 * "ColorPalette", pairing it with this repository item type, base view info, painter and
 * accessibility class. The registration runs from the static constructors of both classes and
 * through the UserRepositoryItem attribute. The file also defines the event arguments that
 * ColorPalette passes with ColorChosen.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Accessibility;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using QUAVORIX.Admin.Components.Properties;

namespace QUAVORIX.Admin.Components
{
    [UserRepositoryItem("RegisterColorPalette")]
    public class RepositoryItemColorPalette : RepositoryItemTextEdit
    {
        public const string ColorPaletteEditName = "ColorPalette";

        static RepositoryItemColorPalette()
        {
            RegisterColorPalette();
        }

        public RepositoryItemColorPalette()
        {
        }

        public override string EditorTypeName
        {
            get
            {
                return ColorPaletteEditName;
            }
        }

        public static void RegisterColorPalette()
        {

			Image img = null;
			try
			{
				// If the resource icon cannot be loaded, the editor is still registered, with a
				// null image.
				img = Resources.CustomColors.ToBitmap();
			}
			catch
			{
				;
			}

			EditorClassInfo info = new EditorClassInfo(
               ColorPaletteEditName, typeof(ColorPalette), typeof(RepositoryItemColorPalette),
                typeof(BaseEditViewInfo), new BaseEditPainter(), true, img, typeof(BaseEditAccessible));
            EditorRegistrationInfo.Default.Editors.Add(info);
        }
    }

    public class ColorChosenEventArgs : System.EventArgs
    {
        public Color Color;
        public MouseButtons Button;

        /// <summary>
        /// Carries the chosen swatch color and the mouse button that picked it.
        /// </summary>
        public ColorChosenEventArgs(Color color, MouseButtons button)
        {
            this.Color = color;
            this.Button = button;
        }
    }
}
