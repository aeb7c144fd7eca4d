/*
 * Wraps File.Delete, File.Move and File.Copy in retry loops that pause 200 ms after each exception
 * and try again, up to a fixed count. On the last failure they log the exception through Trace and
 * can show the operator a message through the given message box manager. Move and copy first clear
 * an existing destination through DeleteWithRetry, and a missing source file counts as success.
 * MoveCorruptedFile uses the move to shift a file that failed to deserialize into an error folder.
 * WriteLockFile either writes an encrypted lock key or deletes the lock file.
 */
using System;
using System.IO;
using QUAVORIX.Core.Debug;

namespace QUAVORIX.FrontEnd.BusinessLogic
{
    public static class FileHelper
    {
        /// <summary>
        /// Tries up to 100 times, 200 ms apart, so it can block for about 20 seconds, and returns
        /// false only if every attempt threw; a file that is already absent counts as deleted.
        /// </summary>
        public static bool DeleteWithRetry(Managers.MsgBoxManager.IMsgBoxManager mbm, bool showMessages, string messageForTheOperator, string fileName, string callingProcedure)
        {
            int retryNum = 0;
            bool fileDeleted = false;

            Trace.TrcFull("The procedure {0} is deleting file {1}.", callingProcedure, fileName);

            do
            {
                try
                {
                    if (File.Exists(fileName))
                    {
                        File.Delete(fileName);
                    }
                    fileDeleted = true;
                }
                catch (System.Exception E)
                {
                    retryNum++;
                    System.Threading.Thread.Sleep(200);
                    // Only the final failure is logged and shown, so the operator sees at most one
                    // message; mbm is used only here, and only when showMessages is true and the
                    // message is not blank.
                    if (retryNum == 100)
                    {
                        Trace.LogException(E);

                        if (showMessages && !string.IsNullOrWhiteSpace(messageForTheOperator))
                        {
                            mbm.MsgError(messageForTheOperator, int.MaxValue);
                        }
                    }
                }

            }
            while (retryNum < 100 && fileDeleted == false);

            return fileDeleted;
        }

        /// <summary>
        /// CallerMemberName fills callingProcedure with the calling member's name for the trace
        /// line; this overload never shows a message.
        /// </summary>
        public static bool DeleteWithRetry(Managers.MsgBoxManager.IMsgBoxManager mbm, string fileName, [System.Runtime.CompilerServices.CallerMemberName] string callingProcedure = "")
        {
            return DeleteWithRetry(mbm, false, "", fileName, callingProcedure);
        }

        /// <summary>
        /// Unlike DeleteWithRetry, the number of attempts comes from the caller's retryNum; a
        /// retryNum of 0 or less still makes one attempt, then stops without logging if that
        /// attempt fails.
        /// </summary>
        public static bool MoveWithRetry(Managers.MsgBoxManager.IMsgBoxManager mbm, bool showMessages, string messageForTheOperator, int retryNum, string fileName, string destFileName, string callingProcedure)
        {
            bool fileMoved = false;
            int retryCounter = 0;

            // Names that differ only in case are treated as the same file and reported as moved,
            // without touching the disk.
            if (String.Compare(fileName, destFileName, true) != 0)
            {
                Trace.TrcFull("The procedure {0} move the file {1} to {2}.", callingProcedure, fileName, destFileName);

                do
                {
                    try
                    {
                        if (File.Exists(fileName))
                        {
                            if (File.Exists(destFileName))
                            {
                                if (!DeleteWithRetry(mbm, destFileName, "MoveWithRetry"))
                                {
                                    // When the destination cannot be cleared, the counter jumps to
                                    // one below the limit, so if the move then throws, that
                                    // failure is the last one and is logged; with retryNum 100, a
                                    // single try remains.
                                    retryCounter = retryNum - 1;
                                }
                            }
                            File.Move(fileName, destFileName);
                        }
                        // Also reached when the source does not exist, so a missing source returns
                        // true.
                        fileMoved = true;
                    }
                    catch (System.Exception E)
                    {
                        retryCounter++;
                        System.Threading.Thread.Sleep(200);
                        if (retryCounter == retryNum)
                        {
                            Trace.LogException(E);

                            if (showMessages && !string.IsNullOrEmpty(messageForTheOperator))
                            {
                                mbm.MsgError(messageForTheOperator, int.MaxValue);
                            }
                        }
                    }

                }
                while (retryCounter < retryNum && fileMoved == false);
            }
            else
                fileMoved = true;

            return fileMoved;
        }

        /// <summary>
        /// Makes 100 attempts and shows no message to the operator.
        /// </summary>
        public static bool MoveWithRetry(Managers.MsgBoxManager.IMsgBoxManager mbm, string fileName, string destFileName, string callingProcedure)
        {
            return MoveWithRetry(mbm, false, "", 100, fileName, destFileName, callingProcedure);
        }

        public static bool CopyWithRetry(Managers.MsgBoxManager.IMsgBoxManager mbm, bool showMessages, string messageForTheOperator, int retryNum, string fileName, string destFileName, string callingProcedure)
        {
            int retryCounter = 0;
            bool fileCopied = false;

            Trace.TrcFull("The procedure {0} copy the file {1} to {2}.", callingProcedure, fileName, destFileName);

            do
            {
                try
                {
                    if (File.Exists(fileName))
                    {
                        if (File.Exists(destFileName))
                        {
                            if (!DeleteWithRetry(mbm, destFileName, "CopyWithRetry"))
                            {
                                retryCounter = retryNum - 1;
                            }
                        }
                        // Overwrite is also passed as true, so an existing destination does not by
                        // itself make the copy throw.
                        File.Copy(fileName, destFileName, true);
                    }
                    fileCopied = true;
                }
                catch (Exception E)
                {
                    retryCounter++;
                    System.Threading.Thread.Sleep(200);
                    if (retryCounter == retryNum)
                    {
                        Trace.LogException(E);

                        if (showMessages && !string.IsNullOrEmpty(messageForTheOperator))
                        {
                            mbm.MsgError(messageForTheOperator, int.MaxValue);
                        }
                    }
                }

            }
            while (retryCounter < retryNum && fileCopied == false);

            return fileCopied;
        }

        public static void MoveCorruptedFile(QUAVORIX.FrontEnd.BusinessLogic.Managers.MsgBoxManager.IMsgBoxManager mbm, string dataToSendBaseDir, string xmlErrorsDir, Exception e, string sourceName)
        {
            if (e != null)
                Trace.LogException(e, "Error during deserialization of file " + sourceName, false);
            else
                Trace.Trc("Error during deserialization of file " + sourceName);

            string wrongDir;
            // The paths are joined by plain concatenation, so dataToSendBaseDir and xmlErrorsDir
            // must each end with a separator for the folder and file paths to form correctly.
            wrongDir = dataToSendBaseDir + xmlErrorsDir;
            if (!Directory.Exists(wrongDir))
            {
                Directory.CreateDirectory(wrongDir);
            }
            string destFilename;

            destFilename = wrongDir + Path.GetFileName(sourceName);

            // Uses the 100-attempt overload, which shows the operator no message.
            QUAVORIX.FrontEnd.BusinessLogic.FileHelper.MoveWithRetry(mbm, sourceName, destFilename, "MoveCorruptedFile");
        }

        public static void WriteLockFile(string fileName, string lockKey)
        {
            // A null, empty or blank key removes the lock file instead of writing one; File.Delete
            // does not throw when the file is absent.
            if (!string.IsNullOrWhiteSpace(lockKey))
            {
                // The key is encrypted with this device's identifier before it is written, and the
                // write replaces any earlier content of the file.
                lockKey = QUAVORIX.Utilities.Encryption.EncryptString(lockKey, QUAVORIX.FrontEnd.Server.HardwareInfo.GetDeviceIdentifier());
                File.WriteAllText(fileName, lockKey);
            }
            else
            {
                File.Delete(fileName);
            }
        }
    }
}
