/*
 * Handlers get the selected function number and may replace the item list by ref.
 */
using System.Collections.Generic;
using DevExpress.XtraEditors.Controls;

namespace QUAVORIX.Admin.Plugins;

public delegate void EnhancedInfoSelectedEvent(int selectedFunction, ref List<ImageComboBoxItem> items);
