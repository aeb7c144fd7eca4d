/*
 * Reports drawer count results with the owning form, the shift and an initial-count flag.
 */
using System.Windows.Forms;
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.Admin.Plugins;

public delegate void AfterWriteDrawerCountEvent(Form sender, bool initialDrawerCount, DbShift currentShift, DrawerCountResults processingResults);
