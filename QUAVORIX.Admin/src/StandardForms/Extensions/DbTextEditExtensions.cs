/*
 * A DbTextEdit counts as empty when its Text is null or empty.
 */
using QUAVORIX.Admin.Components;

namespace QUAVORIX.Admin.StandardForms.Extensions;

internal static class DbTextEditExtensions
{
    internal static bool IsEmpty (this DbTextEdit ctrl)
    {
        return string.IsNullOrEmpty(ctrl.Text);
    }
}
