using System;
using System.Linq;
using QUAVORIX.Admin.Components;
using QUAVORIX.Utilities;

namespace QUAVORIX.Admin.StandardForms.Extensions;

/// <summary>
/// Provides extension methods for DbComboBox.
/// </summary>
internal static class DbComboExtensions
{
    #region Internal Methods

    /// <summary>
    /// Selects an item in the DbComboBox based on its ID.
    /// </summary>
    /// <param name="ctrl">The DbComboBox control.</param>
    /// <param name="itemId">The ID of the item to select.</param>
    internal static void SelectItemById(this DbComboBox ctrl, object itemId)
    {
        // A null id clears the control to DBNull rather than searching for an item.
        if (itemId == null)
        {
            ctrl.DbValue = DBNull.Value;
            return;
        }

        // SingleOrDefault throws if two items convert to the same int, so item values must stay
        // unique.
        var item = ctrl.Properties.Items.SingleOrDefault(i => SafeConvert.ToInt32(i.Value) == SafeConvert.ToInt32(itemId));
        // When no item matches, the selection is cleared.
        ctrl.SelectedItem = item ?? null;
    }

    #endregion Internal Methods

    #region Internal Methods

    /// <summary>
    /// Determines if the control is empty.
    /// </summary>
    /// <param name="ctrl">The DbComboBox control.</param>
    /// <returns>True if the control is empty, false otherwise.</returns>
    internal static bool IsEmpty(this DbComboBox ctrl)
    {
        // Empty means no text is shown, whatever the underlying value is.
        return string.IsNullOrEmpty(ctrl.Text);
    }

    #endregion Internal Methods
}
