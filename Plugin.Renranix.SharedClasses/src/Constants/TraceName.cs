/*
 * Holds two mutable static names, one tagging trace output and one naming a footer.
 */
namespace Plugin.Renranix.SharedClasses.Constants
{
    public static class TraceName
    {
        public static string TraceString = "RenranixIQSRPlugin";
    }
    public static class FooterNames
    {
        public static string RenranixIQSRFooterName = "RenranixIQSR";
    }
}
