/*
 * Builds and reads a chained digital signature for archive files. SignArchiveFile reads an archive
 * and fills the header fields from constants and from the date in the file name. It then finds the
 * latest earlier archive of the same kind in the same folder, copies the Signature from that
 * archive's .chk file, signs SignedToken and writes the object as XML to a .chk next to the
 * archive. LoadSignature turns that XML back into an object, so each .chk holds the link to the
 * one before it.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using QUAVORIX.Core.Debug;
using QUAVORIX.Serialization.XMLs;
using QUAVORIX.Utilities;

namespace QUAVORIX.DbHelper.DataExport
{
    public class ArchiveSignatureFile
    {
        /// <summary>
        /// Format of the last dash-separated segment of an archive file name; any other text there
        /// makes the parse fall back to DateTime's default value.
        /// </summary>
        private const string fileDateFormat = "yyyyMMdd";
        /// <summary>
        /// OperationTimestamp carries only the file-name date, so its time part is always 000000.
        /// </summary>
        private const string timestampFormat = "yyyyMMddHHmmss";
        private const string systemIdentifier = "ServerService";
        private const string operationType = "Archivage";

        public static ArchiveSignatureFile LoadSignature(string filecontent)
        {
            return filecontent.FromStringXMLToObject<ArchiveSignatureFile>();
        }

        // element 1 : horodatage de l'archive 
        public string OperationTimestamp { get; set; }
        // element 2 : nom du system generant l'archive 
        public string SystemIdentifier { get; set; }
        // element 3 : type operation ('Archivage')
        public string OperationType { get; set; }
        // element 4 : indique si signature premier de série 
        public string IsFirstSignature { get; set; }
        // element 5 : signature du fichier d'archive precedent (premier signature) sinon vide 
        public string PreviousSignature { get; set; }
        /// <summary>
        /// Not part of SignedToken: it holds the result of signing it and becomes the next
        /// archive's PreviousSignature.
        /// </summary>
        public string Signature { get; set; }

        // contenu du fichier archive
        [XmlIgnore]
        public string ArchiveFileContent { get; set; }

        /// <summary>
        /// The signed text is the archive content followed by the five elements in order, with no
        /// separators; a null part appends nothing. GetSignedToken builds the same sequence from
        /// disk, so a change of order must be made in both.
        /// </summary>
        [XmlIgnore]
        public string SignedToken
        {
            get
            {
                var signature = new StringBuilder();
                signature.Append(ArchiveFileContent);
                signature.Append(OperationTimestamp);
                signature.Append(SystemIdentifier);
                signature.Append(OperationType);
                signature.Append(IsFirstSignature);
                signature.Append(PreviousSignature);

                return signature.ToString();
            }
        }

        /// <summary>
        /// Throws FileNotFoundException when the archive is missing, and also when an earlier
        /// archive exists without its .chk; each exception is logged and then rethrown unchanged.
        /// </summary>
        public static void SignArchiveFile(string archivefile)
        {
            try
            {
                if (File.Exists(archivefile))
                {
                    var signatureData = new ArchiveSignatureFile();
                    signatureData.ArchiveFileContent = File.ReadAllText(archivefile);
                    // The timestamp comes from the file name, not from the file system, so
                    // renaming the file changes what is signed.
                    signatureData.OperationTimestamp = GetArchiveFileDateFromFilename(archivefile).ToString(timestampFormat);
                    signatureData.SystemIdentifier = systemIdentifier;
                    signatureData.OperationType = operationType;

                    // Must run before SignedToken is read, because PreviousSignature is part of
                    // the signed text.
                    var previousArchiveFilename = GetPreviousArchiveFile(archivefile);

                    // With no earlier archive of the same kind, IsFirstSignature is "N" and
                    // PreviousSignature is empty; otherwise it is "O" with the predecessor's
                    // Signature.
                    if (string.IsNullOrEmpty(previousArchiveFilename))
                    {
                        signatureData.IsFirstSignature = "N";
                        signatureData.PreviousSignature = null;
                    }
                    else
                    {
                        signatureData.IsFirstSignature = "O";
                        // Reads the predecessor's .chk, so archives must be signed in date order:
                        // signing one whose predecessor is unsigned fails here.
                        var previousSignatureData = LoadSignature(File.ReadAllText(GetSignatureFileName(previousArchiveFilename)));
                        signatureData.PreviousSignature = previousSignatureData.Signature;
                    }

                    var key = new RSADigitalSignatureAlghorithm2048();
                    signatureData.Signature = key.GetDigitalSignature(signatureData.SignedToken);

                    var signaturefile = GetSignatureFileName(archivefile);

                    var content = signatureData.ToStringXML(true);

                    File.WriteAllText(signaturefile, content);
                }
                else
                {
                    throw new FileNotFoundException(string.Format("ERROR, Archive file '{0}' does not exist: cannot create digital signature", archivefile), archivefile);
                }
            }
            catch (Exception e)
            {
                Trace.LogException(e, "Error while writing digital signature file");
                throw;
            }
        }

        /// <summary>
        /// Same directory and base name with the extension .chk, so x-y-z.dat gives x-y-z.chk.
        /// </summary>
        private static string GetSignatureFileName(string archiveFileName)
        {
            return Path.Combine(Path.GetDirectoryName(archiveFileName),
                Path.GetFileNameWithoutExtension(archiveFileName) + ".chk");
        }

        /// <summary>
        /// Takes the last dash-separated segment of the base name as yyyyMMdd; a name with no dash
        /// uses the whole base name. A parse failure returns the default DateTime, which sorts
        /// before every real date.
        /// </summary>
        private static DateTime GetArchiveFileDateFromFilename(string archiveFileName)
        {
            DateTime retDate;
            try
            {
                var sp = Path.GetFileNameWithoutExtension(archiveFileName).Split('-');
                retDate = DateTime.ParseExact(sp[sp.Length - 1], fileDateFormat, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                retDate = new DateTime();
            }
            return retDate;
        }

        /// <summary>
        /// Second dash-separated segment, or null when the name has no dash.
        /// </summary>
        private static string GetArchiveFileTypeFromFilename(string archiveFileName)
        {
            try
            {
                var result = Path.GetFileNameWithoutExtension(archiveFileName).Split('-')[1];
                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static string GetArchiveShopFromFilename(string archiveFileName)
        {
            try
            {
                var result = Path.GetFileNameWithoutExtension(archiveFileName).Split('-')[0];
                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Looks only at *.dat files in the archive's own directory and keeps those whose first and
        /// second segments equal the current file's. Of these it returns the one with the latest
        /// date strictly before the current date, so the current file drops out. Ties go to the
        /// first in the listing. An unparseable current date finds nothing, and an empty directory
        /// part gives null.
        /// </summary>
        private static string GetPreviousArchiveFile(string archiveFileName)
        {
            string previousFile = null;
            var archivePath = Path.GetDirectoryName(archiveFileName);
            if (Directory.Exists(archivePath))
            {
                var files = Directory.GetFiles(archivePath, "*.dat");
                if (files.Length > 0)
                {
                    var currentFileDate = GetArchiveFileDateFromFilename(archiveFileName);
                    var currentFileType = GetArchiveFileTypeFromFilename(archiveFileName);
                    var currentShop = GetArchiveShopFromFilename(archiveFileName);

                    var filesDates = files.Cast<string>().Where(f =>
                        currentFileType == GetArchiveFileTypeFromFilename(f) && currentShop == GetArchiveShopFromFilename(f)).Select(f => new { Date = GetArchiveFileDateFromFilename(f), File = f });

                    if (filesDates.Count() > 0)
                    {
                        var previousDates = filesDates.Where(fd => fd.Date < currentFileDate).Select(fd => fd.Date);
                        if (previousDates.Count() > 0)
                        {
                            var previousDate = previousDates.Max();
                            previousFile = filesDates.Where(fd => fd.Date == previousDate).Select(fd => fd.File)
                                .FirstOrDefault();
                        }
                    }
                }
            }
            return previousFile;
        }

        private static string GetPreviousSignature(string archiveFileName)
        {
            string previousSignature = null;
            var previousArchiveFile = GetPreviousArchiveFile(archiveFileName);
            if (!string.IsNullOrEmpty(previousArchiveFile))
            {
                previousSignature = LoadSignature(File.ReadAllText(GetSignatureFileName(previousArchiveFile)))
                    .Signature;
            }

            return previousSignature;
        }

        /// <summary>
        /// Rebuilds the SignedToken text for an existing archive from the file and its predecessor,
        /// using the same order and "N"/"O" rule as SignArchiveFile; a missing archive gives an
        /// empty string.
        /// </summary>
        private static string GetSignedToken(string archivefile)
        {
            var signedata = new StringBuilder();
            if (File.Exists(archivefile))
            {
                var archivefilecontent = File.ReadAllText(archivefile);
                var archivefiledate = GetArchiveFileDateFromFilename(archivefile);
                var previousSignature = GetPreviousSignature(archivefile);
                var isFirstSignature = previousSignature == null ? "N" : "O";

                signedata.Append(archivefilecontent);
                signedata.Append(archivefiledate.ToString(timestampFormat));
                signedata.Append(systemIdentifier);
                signedata.Append(operationType);
                signedata.Append(isFirstSignature);
                signedata.Append(previousSignature);
            }

            return signedata.ToString();
        }
    }
}
