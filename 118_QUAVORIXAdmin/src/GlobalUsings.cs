// The Admin's code names the record classes of 139 by their namespace's last part
// (DbData.DbDataRecord, DbData.DbDataTable).
global using DbData = QUAVORIX.SharedData.DbData;
