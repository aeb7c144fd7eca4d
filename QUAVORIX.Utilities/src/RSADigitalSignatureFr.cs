/*
 * Extends the base signing class. It swaps '+' and '/' in a produced signature for '-' and '_',
 * and swaps them back before verification. It also picks four characters of a signature as a short
 * extract.
 */
using System;
using System.Security.Cryptography;

namespace QUAVORIX.Utilities
{
	public class RSADigitalSignatureFr : RSADigitalSignatureAlghorithm1024, IDigitalSignature
	{
		public static string FrenchCertificationNumber
		{
			// CertificatedVersion is hard-coded to false, so this returns the review text.
			get { return CertificatedVersion ? "0044" : " - Certification under review"; }
		}

		public static bool CertificatedVersion
		{
			get { return false; }
		}

		#region VirtualMethods

		public override string GetDigitalSignature(string stringToSign)
		{
			var signature = base.GetDigitalSignature(stringToSign);
			if (signature != null)
			{
				signature = signature.Replace('+', '-').Replace('/', '_');
			}
			return signature;
		}

		/// <summary>
		/// The new modifier hides the base method rather than overriding it. The reverse character
		/// mapping therefore applies only when the call is made through an
		/// RSADigitalSignatureFr-typed reference; calls through a base-class reference skip it.
		/// </summary>
		public new bool VerifyDigitalSignature(string dataToVerify, string digitalSignature)
		{
			return base.VerifyDigitalSignature(dataToVerify, digitalSignature?.Replace('-', '+').Replace('_', '/'));
		}
		#endregion VirtualMethods

		#region Interface Impementations
		public string GetExtract(string signature)
		{
			// Signatures shorter than 19 characters yield an empty string. Otherwise the
			// characters at zero-based positions 2, 6, 12 and 18 are joined.
			if (signature == null || signature.Length < 19)
			{
				return string.Empty;
			}

			var signArray = signature.ToCharArray();

			var extract = string.Format("{0}{1}{2}{3}", signArray[2], signArray[6], signArray[12], signArray[18]);

			return extract;
		}
		#endregion Interface Impementations
	}
}
