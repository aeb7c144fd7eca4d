/*
 * Passes a mutable list of image combo box items to handlers.
 */
using System.Collections.Generic;
using DevExpress.XtraEditors.Controls;

namespace QUAVORIX.Admin.Plugins;

public delegate void EnhancedDeviceAreaDefinedEvent(List<ImageComboBoxItem> items);
