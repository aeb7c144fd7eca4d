/*
 * The handler gets the list of changed table names.
 */
using System.Collections.Generic;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    public delegate void DeltaDbUpdateEvent(List<string> changedTables);
}
