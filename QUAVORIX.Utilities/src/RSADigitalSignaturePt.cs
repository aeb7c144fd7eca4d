/*
 * Adds to the base signing class an extract built from the characters at zero-based positions 0,
 * 10, 20 and 30 of a signature. It returns an empty string when the signature is null or under 31
 * characters long.
 */
using System.Security.Cryptography;

namespace QUAVORIX.Utilities
{
	public class RSADigitalSignaturePt : RSADigitalSignatureAlghorithm1024, IDigitalSignature
	{
		#region Interface Impementations
		public string GetExtract(string signature)
		{
			if (signature == null || signature.Length < 31)
			{
				return string.Empty;
			}

			var extract = signature.ToCharArray();

			var ret = string.Format("{0}{1}{2}{3}", extract[0], extract[10], extract[20], extract[30]);

			return ret;
		}
		#endregion Interface Impementations
	}
}
