// The Admin's code names some classes by their namespace's last part: the record classes of 139
// (DbData.DbDataRecord, DbData.DbDataTable) and 142's machine identity (Machine.MachineSoftId).
global using DbData = QUAVORIX.SharedData.DbData;
global using Machine = QUAVORIX.Utilities.Win.Machine;
