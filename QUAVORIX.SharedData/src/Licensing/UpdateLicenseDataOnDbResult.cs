/*
 * Reports the outcome of saving license data as bit flags, so failures combine; for example,
 * LicenseDataNotOk | InvalidSignature gives 6.
 */
using System;
using System.ServiceModel;
using System.Security.Cryptography;
using QUAVORIX.Serialization;
using QUAVORIX.DbHelper;

namespace QUAVORIX.SharedData.Licensing
{
    [Flags]
    public enum UpdateLicenseDataOnDbResult
    {
        NoOperation = 0,
        Saved = 1,
        LicenseDataNotOk = 2,
        InvalidSignature = 4,
        InvalidCodeC = 8,
        NoAccessToServer = 16,
        Success = Saved,
        SignatureNotValid = InvalidSignature,
        CodeCNotValid = InvalidCodeC,
    }
}
