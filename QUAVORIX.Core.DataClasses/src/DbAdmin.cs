/*
 * Maps a row of ad_admins that describes a registered machine. The row holds hardware identifiers
 * (baseboard, BIOS and CPU serials, machine ID, UUID, fingerprint), host and domain, registration
 * dates, status values and an OTP field. Every column is kept as a string, so callers parse or
 * compare text themselves. [Serializable] also allows standard .NET serialization alongside the
 * SerializationMap.
 */
using System;
using QUAVORIX.Serialization.XMLs;

namespace QUAVORIX.Core.DataClasses
{
    [Serializable]
    [DbTable("ad_admins")]
    [SerializationMap("DbAdmin-afbce8e5-aba4-4151-ad18-a41bf1581d33")]
    [SerializationCompatibilityMap("QUAVORIX.FrontEnd.DataClasses.DbAdmin")]
    public class DbAdmin : LocalDBClassBase
    {        
        [DbField("baseboard")]
        public string Baseboard;

        [DbField("bios_sn")]
        public string BiosSerialNumber;

        [DbField("cpu_sn")]
        public string CpuSerialNumber;

        [DbField("date_registration")]
        public string DateRegistration;

        [DbField("date_submission")]
        public string DateSubmission;

        [DbField("date_update")]
        public string DateUpdate;

        [DbField("description")]
        public string Description;

        [DbField("domain")]
        public string Domain;

        /// <summary>
        /// Enabled and Registered are text, not bool; the values they accept are not fixed by this
        /// class.
        /// </summary>
        [DbField("enabled")]
        public string Enabled;

        [DbField("fingerprint")]
        public string Fingerprint;

        [DbField("hostname")]
        public string Hostname;

        /// <summary>
        /// Id is a string here, unlike the int ID fields of the other tables in this document.
        /// </summary>
        [DbField("id")]
        public string Id;
        
        [DbField("location")]
        public string Location;

        [DbField("machine_id")]
        public string MachineId;

        [DbField("OTP")]
        public string OTP;

        [DbField("registered")]
        public string Registered;

        [DbField("soft_id")]
        public string SoftId;

        [DbField("status")]
        public string Status;

        [DbField("uuid")]
        public string UniversallyUniqueIdentifier;
    }
}
