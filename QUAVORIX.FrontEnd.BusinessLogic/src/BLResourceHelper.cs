/*
 * Loads a text template and returns its whole contents, or null when it cannot be found. With
 * searchLocalFile set, a file at the given path is read first. Otherwise the name gets the
 * assembly's simple name and ".Templates." as a prefix, and the result is looked up as an embedded
 * manifest resource. That resource is decoded with the given encoding, or UTF-8 when none is
 * passed.
 */
using System.IO;
using System.Reflection;
using System.Text;
using QUAVORIX.FrontEnd.SharedClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public static class BLResourceHelper
    {
        public static string GetTemplate(string templateName, bool searchLocalFile = true, Encoding encoding = null)
        {
            // GetExecutingAssembly returns the assembly holding this helper, so templates embedded
            // in this library are found.
            return GetTemplate(Assembly.GetExecutingAssembly(), templateName, searchLocalFile, encoding);
        }

        public static string GetTemplate(Assembly assembly, string templateName, bool searchLocalFile = true, Encoding encoding = null)
        {
            StreamReader stream = null;
            if (File.Exists(templateName) && searchLocalFile)
            {
                // The encoding argument is not used on this path; StreamReader detects a byte
                // order mark and otherwise reads UTF-8.
                stream = new StreamReader(templateName);
            }
            else
            {
                string resourceName = assembly.GetName().Name + ".Templates." + templateName;
                Stream resourceStream = assembly.GetManifestResourceStream(resourceName);
                if (resourceStream != null)
                {
                    if (encoding == null)
                        encoding = Encoding.UTF8;
                    stream = new StreamReader(resourceStream, encoding);
                }
            }
            if (stream != null)
            {
                using (stream)
                {
                    return stream.ReadToEnd();
                }
            }
            else
            {
                return null;
            }
        }
    }
}
