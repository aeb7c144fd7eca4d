/*
 * Maps a record to a table of disabled entries and to a record.
 */
using QUAVORIX.SharedData.DbData;

namespace QUAVORIX.Admin.StandardForms.SwapManager;

public interface ISwapItem
{
	DbDataTable GetDisabled(DbDataRecord record);

	DbDataRecord GetRecord(DbDataRecord record);
}
