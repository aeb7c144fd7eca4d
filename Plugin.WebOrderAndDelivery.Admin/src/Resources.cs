// Stands in for the designer class of the plug-in's Resources.resx (the database update texts it
// lists via GetTsxsStrings); the .resx came without entries, so the set is empty.
using System.Globalization;
using System.Resources;

namespace Plugin.WebOrderAndDelivery.Admin
{
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("Plugin.WebOrderAndDelivery.Admin.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }
    }
}
