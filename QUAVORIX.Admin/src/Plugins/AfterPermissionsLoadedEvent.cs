/*
 * Hands handlers an operator's permission profile together with the admin and till permission
 * tables.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.SharedData.DbData;

namespace QUAVORIX.Admin.Plugins;

public delegate void AfterPermissionsLoadedEvent(int operatorID, DbPermissionProfile currentProfile, DbDataTable adminPermissions, DbDataTable tillPermissions);
