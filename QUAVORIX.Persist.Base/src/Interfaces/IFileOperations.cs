/*
 * Reads a file as bytes, writes local files from an event handler, and lists table files under a
 * root folder.
 */
using System;

namespace QUAVORIX.Persist.Base.Interfaces
{
    public interface IFileOperations
    {
        byte[] ReadFile(string fileName);

        void WriteLocalFiles(object sender, EventArgs e);

        string[] GetTableFiles(string tablesRoot, string v);
    }
}
