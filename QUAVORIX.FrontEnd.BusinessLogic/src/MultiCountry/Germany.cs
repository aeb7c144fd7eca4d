/*
 * Sets the German country rules by overriding members of AMultiCountry. Most of them are fixed
 * property values. MessageFailure is the only one with logic: it maps a message key to a German
 * format string that the caller fills in. Code and Name identify the country through the DE
 * country code and a translated display name.
 */
using System;
using QUAVORIX.Core.DataClasses;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;
using Trace = QUAVORIX.Core.Debug.Trace;
using Trl = QUAVORIX.Translation.Trl;
using QUAVORIX.FrontEnd.BusinessLogic.VATs;
using QUAVORIX.FrontEnd.LocalDatabase;
using static QUAVORIX.FrontEnd.LocalDatabase.LocalDB;

namespace QUAVORIX.FrontEnd.BusinessLogic.MultiCountry
{
    /// <summary>
    /// German rules: manual weight entry is not allowed, and a scale DLL checksum error ends the
    /// program.
    /// </summary>
    public class Germany : AMultiCountry
    {
        internal Germany(IVATSystem vatSystem)
            : base(vatSystem)
        {
        }

        public override bool IsManualWeightInputAllowed
        {
            get { return false; }
        }

        public override bool TerminateOnDllScaleError
        {
            get { return true; }
        }

        public override bool CheckScaleDll
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// The key is compared upper-cased, so any letter case matches. Any other key is logged,
        /// and an empty string is returned.
        /// </summary>
        public override string MessageFailure(string msgKey)
        {
            string message = "";

            // The format string takes four arguments: program, DLL version, actual CRC and
            // expected CRC. The last two are printed as 8-digit hex.
            if (msgKey.ToUpper() == "SCALEDLLCHECKSUM")
                message = "Falsche Prüfsumme in SCALE.DLL.\nProgramme: {0}\nDLL-Version: {1}\nDLL-CRC: {2:X8} - erwartet CRC: {3:X8}";
            else
                Trace.Log("ERROR AMultiCountry.Germany on MessageFailure with msgKey=" + msgKey);

            return message;
        }

        public override DbSystemParameters.CountryCodes Code
        {
            get { return DbSystemParameters.CountryCodes.DE; }
        }

        public override string Name
        {
            get { return Trl.T("Germany"); }
        }
    }
}
