using System;

namespace QUAVORIX.FrontEnd.Server
{
    /// <summary>
    /// A counter kept by a plug-in in the till's counters file: the node that holds it there, the
    /// query that reads its last value from the central database, the value read and the value to
    /// use when none is found.
    /// </summary>
    [Serializable]
    public class ExternalCountersData
    {
        public string CounterNodeName;
        public string CounterSql;
        public string CounterValue;
        public object DefaultValue;

        public ExternalCountersData()
        {
        }

        public ExternalCountersData(string counterNodeName, string counterSql, object defaultValue)
        {
            CounterNodeName = counterNodeName;
            CounterSql = counterSql;
            DefaultValue = defaultValue;
        }
    }
}
