/*
 * Wraps one key returned by the server; object accepts whatever JSON type it has.
 */
namespace Plugin.Renranix.SharedClasses.DataClasses
{
    public class PK
    {
        public object pk { get; set; }
    }
}
