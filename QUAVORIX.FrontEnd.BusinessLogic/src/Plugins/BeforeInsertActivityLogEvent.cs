/*
 * The handler gets the activity record and a shared list that it may append extra records to.
 */
using System.Collections.Generic;
using QUAVORIX.Core.DataClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void BeforeInsertActivityLogEvent(DbActivityLog activity, List<LocalDBClassBase> extraRecords);
}
