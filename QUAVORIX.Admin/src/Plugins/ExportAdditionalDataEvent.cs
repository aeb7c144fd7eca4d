/*
 * Gives handlers an export path, a byte snapshot and a shop ID.
 */
namespace QUAVORIX.Admin.Plugins;

public delegate void ExportAdditionalDataEvent(string path, byte[] snapshot, int shopId);
