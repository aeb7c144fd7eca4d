using System;

namespace QUAVORIX.FrontEnd.BusinessLogic.Plugins
{
    /// <summary>
    /// This event is called before the system time is changed
    /// </summary>
    public delegate void BeforeChangeDateTimeEvent(ref DateTime dateTime, ref bool processed);
}
