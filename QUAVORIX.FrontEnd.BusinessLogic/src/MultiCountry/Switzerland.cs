/*
 * Swiss rules report true for CheckScaleDll and TerminateOnDllScaleError, and they supply the
 * failure text for a scale DLL checksum mismatch.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic.VATs;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.BusinessLogic.MultiCountry
{
    public class Switzerland : AMultiCountry
    {
        internal Switzerland(IVATSystem vatSystem) : base(vatSystem) { }

        #region Override Members

        public override DbSystemParameters.CountryCodes Code { get { return DbSystemParameters.CountryCodes.CH; } }
        public override string Name { get { return Trl.T("Switzerland"); } }

        public override bool TerminateOnDllScaleError { get { return true; } }
        public override bool CheckScaleDll { get { return true; } }

        public override string MessageFailure(string msgKey)
        {
            string msg = "";
            // The key is matched case-insensitively through ToUpper. Only SCALEDLLCHECKSUM has a
            // text: a German format string with four placeholders, the last two printed as 8-digit
            // hex. Any other key is logged and yields an empty string.
            if (msgKey.ToUpper() == "SCALEDLLCHECKSUM")
                msg = "Falsche Prüfsumme in SCALE.DLL.\nProgramme: {0}\nDLL-Version: {1}\nDLL-CRC: {2:X8} - erwartet CRC: {3:X8}";
            else
                Trace.Log("ERROR AMultiCountry.Switzerland on MessageFailure with msgKey=" + msgKey);

            return msg;
        }

        #endregion Override Members
    }
}
