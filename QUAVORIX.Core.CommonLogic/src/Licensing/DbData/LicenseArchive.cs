/*
 * Archived license codes with a timestamp. LicenseManager looks for the first row whose CodeA and
 * CodeB match the current license and takes its CodeC.
 */
using System;

namespace QUAVORIX.Core.CommonLogic.Licensing.DbData
{
    public class LicenseArchive
    {
        public int Id { get; set; }
        public DateTime ArchiveTimeStamp { get; set; }
        public string CodeA { get; set; }
        public string CodeB { get; set; }
        public string CodeC { get; set; }

        public LicenseArchive() { }

        public LicenseArchive(int id, DateTime archiveTimeStamp, string codeA, string codeB, string codeC) {
            Id = id;
            ArchiveTimeStamp = archiveTimeStamp;
            CodeA = codeA;
            CodeB = codeB;
            CodeC = codeC;
        }
    }
}
