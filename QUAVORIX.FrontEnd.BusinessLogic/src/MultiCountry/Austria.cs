/*
 * Austrian profile that checks the scale DLL, stops when that check fails and gives a German
 * checksum message with the same four placeholders as the base.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.BusinessLogic.VATs;
using QUAVORIX.Translation;

namespace QUAVORIX.FrontEnd.BusinessLogic.MultiCountry {
	public class Austria : AMultiCountry {
		internal Austria(IVATSystem vatSystem) : base(vatSystem) { }
		public override bool TerminateOnDllScaleError { get { return true; } }
		public override bool CheckScaleDll { get { return true; } }
		public override string MessageFailure(string msgKey) {
			var result = "";
			if (msgKey.ToUpper() == "SCALEDLLCHECKSUM") result = "Falsche Prüfsumme in SCALE.DLL.\nProgramme: {0}\nDLL-Version: {1}\nDLL-CRC: {2:X8} - erwartet CRC: {3:X8}";
			else Trace.Log("ERROR AMultiCountry.Austria on MessageFailure with msgKey=" + msgKey);
			return result;
		}
		public override DbSystemParameters.CountryCodes Code { get { return DbSystemParameters.CountryCodes.AT; } }
		public override string Name { get { return Trl.T("Austria"); } }
	}
}
