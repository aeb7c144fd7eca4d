/*
 * Replaces a ColorPickEdit's recent-color list with the supplied colors. Entries equal to
 * Color.Empty or to an unnamed opaque white are skipped.
 */
using System.Drawing;
using DevExpress.XtraEditors;

namespace QUAVORIX.Admin.Extensions;

public static class ColorPickEditExtensions
{
    public static void SetRecentColors(this ColorPickEdit colorPickEdit, Color[] customColors)
    {
        // The list is cleared before the null check, so a null array leaves it empty.
        colorPickEdit.Properties.RecentColors.Clear();

        var nonWorkedColor = Color.FromArgb(255, 255, 255, 255);
        if (customColors == null)
        {
            return;
        }

        foreach (var c in customColors)
        {
            if (c != Color.Empty && c != nonWorkedColor)
            {
                colorPickEdit.Properties.RecentColors.InsertColor(c);
            }
        }
    }
}
