using System.IO;
using System.Xml.Serialization;

namespace QUAVORIX.Update.Components
{
    /// <summary>
    /// The UpdateCache\StopUpdate.upd file: while it exists the updater downloads nothing. It
    /// records the version the AppStarter rolled back to or backed up, and whether a successful
    /// restart removes it again.
    /// </summary>
    public class StopUpdateFile
    {
        public class StopUpdateData
        {
            public string Version;
            public int RcNum;
            public bool RemoveOnSucceededRestart;
        }

        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(StopUpdateData));
        private readonly string fileName;

        public StopUpdateFile(string fileName)
        {
            this.fileName = fileName;
        }

        /// <summary>
        /// Returns null when there is no stop file.
        /// </summary>
        public StopUpdateData Read()
        {
            if (!File.Exists(fileName))
                return null;
            using (var stream = File.OpenRead(fileName))
                return (StopUpdateData)serializer.Deserialize(stream);
        }

        public void Write(StopUpdateData data)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(fileName));
            using (var stream = File.Create(fileName))
                serializer.Serialize(stream, data);
        }

        public void DeleteFile()
        {
            if (File.Exists(fileName))
                File.Delete(fileName);
        }
    }
}
