using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.Translation;
using Trace = QUAVORIX.Core.Debug.Trace;

namespace QUAVORIX.SharedLogic
{
	public class AssemblyValidator
	{
		private const DbSystemParameters.SignatureCheckTypes SignatureOnly = DbSystemParameters.SignatureCheckTypes.AllAuthorizedIssuers & ~DbSystemParameters.SignatureCheckTypes.QuavorixCertificate;

		/// <summary>
		/// To avoid double open in several DLLs using these files
		/// </summary>
		private readonly HashSet<string> _validatedCertificates = new HashSet<string>();

		// Add authorized certificates into dictionnary to ensure external plugin are signed by us.
		// Plugin is now typed by this way
		private readonly Dictionary<string, CertificateType> _authorizedCertificates = new Dictionary<string, CertificateType>();

		public enum CertificateType
		{
			QUAVORIX,     // Ecommerce, NCP, Tax, ...
			External,  // Plugin type
		};

		public AssemblyValidator()
		{
			_authorizedCertificates.Add("0A43DCD1AC13C4AC31F7C099439E240D", CertificateType.QUAVORIX); // PFUnsigned.p12
			_authorizedCertificates.Add("0620DF7BD9B8FB9927CB071E149C807D", CertificateType.QUAVORIX);
		}

		public bool VerifyAssemblySignature(string fileName, out string errorMessage,
			DbSystemParameters.CountryCodes currentCountry,
			DbSystemParameters.SignatureCheckTypes checkSignaturePlugin)
		{
			return VerifyAssemblySignature(fileName, null, out errorMessage, currentCountry, checkSignaturePlugin);
		}

		public bool VerifyAssemblySignature(Assembly assembly,
			out string errorMessage,
			DbSystemParameters.CountryCodes currentCountry,
			DbSystemParameters.SignatureCheckTypes checkSignaturePlugin) 
		{
			return VerifyAssemblySignature(String.Empty, assembly, out errorMessage, currentCountry, checkSignaturePlugin);
		}

		public bool VerifyAssemblySignature(string fileName, Assembly assembly,
										out string errorMessage,
				DbSystemParameters.CountryCodes currentCountry,
				DbSystemParameters.SignatureCheckTypes checkSignaturePlugin = SignatureOnly)
		{
#if !DEBUG					
			if (!Debugger.IsAttached && currentCountry == DbSystemParameters.CountryCodes.France && assembly != null)
			{
				if (!IsCountryAuthorized(currentCountry, assembly, out errorMessage))
				{
					return false;
				}
				checkSignaturePlugin = DbSystemParameters.SignatureCheckTypes.QuavorixCertificate;
			}
#endif
			errorMessage = "";

			if (checkSignaturePlugin == DbSystemParameters.SignatureCheckTypes.NoCheck)
				return true;

#if !DEBUG
			if (!Debugger.IsAttached)
			{
				try
				{
					X509Certificate cert = null;
					
					if (assembly != null)
					{
						cert = GetSignerCertificate(assembly);
						fileName = assembly.ManifestModule.Name;
					} else 
					{
						cert = GetSignerCertificate(fileName);
					}

					if (cert == null)
					{
						errorMessage = Trl.T("Assembly {0} is not signed.\nThe assembly will not be loaded.", Path.GetFileName(fileName));
						Trace.TrcFull("ERROR! Assembly {0} is not signed", fileName);
						// If we don't have a certificate, no signature -> file rejected
						return false;
					}
					X509Certificate2 cert2 = new X509Certificate2(cert);

					if (_validatedCertificates.Contains(cert2.Thumbprint + "|" + checkSignaturePlugin))
					{
						// cert has already been verified, understand trusted
						return true;
					}

					if (checkSignaturePlugin == DbSystemParameters.SignatureCheckTypes.QuavorixCertificate || checkSignaturePlugin == DbSystemParameters.SignatureCheckTypes.AllAuthorizedIssuers)
					{
						bool serialNumberVerified = false;
						foreach (string serialNumber in this._authorizedCertificates.Keys)
						{
							AssemblyValidator.CertificateType certType = this._authorizedCertificates[serialNumber];
							if (serialNumber.Equals(cert2.SerialNumber))
							{
								if (checkSignaturePlugin == DbSystemParameters.SignatureCheckTypes.QuavorixCertificate && certType == CertificateType.QUAVORIX)
								{
									serialNumberVerified = true;
									break;
								} else if (checkSignaturePlugin == DbSystemParameters.SignatureCheckTypes.AllAuthorizedIssuers)
								{
									serialNumberVerified = true;
									break;
								}
							}
						}

						if (!serialNumberVerified)
						{
							errorMessage = Trl.T("The serial number of the certificate associated to assembly file '{0}' is not valid.\nThe assembly will not be loaded.", Path.GetFileName(fileName));
							return false;
						}
					}
					_validatedCertificates.Add(cert2.Thumbprint + "|" + checkSignaturePlugin);
				} catch (System.Security.Cryptography.CryptographicException)
				{
					errorMessage = Trl.T("Assembly file {0} is not signed digitally.\nThe assembly will not be loaded.", Path.GetFileName(fileName));
					return false;
				}
			}
			else
#endif
			{
				if (assembly != null)
				{
					fileName = assembly.ManifestModule.Name;
				}
				Trace.Trc("Signature verification for assembly '{0}' SKIPPED for DEBUGGING purposes only.", Path.GetFileName(fileName));
			}

			return true;
		}

		private bool IsCountryAuthorized(DbSystemParameters.CountryCodes currentCountry, Assembly assembly, out string errorMessage)
		{
			errorMessage = "";
			var countryAuthorized = false;
			
			if (assembly.GetCustomAttributes(typeof(CountrySpecificAttribute), false).Count() > 0)
			{
				foreach (var customAttribute in assembly.GetCustomAttributes(typeof(CountrySpecificAttribute), false))
				{
					var attribute = customAttribute as CountrySpecificAttribute;
					if (attribute.CountryCode == currentCountry)
					{
						countryAuthorized = true;
						break;
					}
				}
			}

			 if (!countryAuthorized)
			{
				errorMessage = Trl.T("The plugin {0} is not authorized for country {1}.", assembly.GetName().Name, currentCountry);
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// To verify the signathures of all our referenced and loaded assemblies.
		/// This procedure is retained for backward compatibility and will be removed if it is no more used.
		/// </summary>
		/// <param name="header">prefix of all our assemblies names</param>
		public bool VerifyReferencedAssembliesSignatures(Assembly mainAssembly, out string errorMessage, string header = "QUAVORIX.")
		{
			errorMessage = "";

#if !DEBUG
			if (!Debugger.IsAttached)
			{
				DbSystemParameters.SignatureCheckTypes bothCheck = SignatureOnly;
				if (header == "QUAVORIX.")
				{
					bothCheck = DbSystemParameters.SignatureCheckTypes.QuavorixCertificate;
				}

				Assembly mainAssembly2 = Assembly.GetEntryAssembly();
				if (mainAssembly2 != null && mainAssembly2.FullName.StartsWith(header))
				{
					Trace.TrcFull("Verify signature on assembly {0}", mainAssembly2.FullName);

					if (!VerifyAssemblySignature(string.Empty, mainAssembly2, out errorMessage, default(DbSystemParameters.CountryCodes), bothCheck))
					{
						return false;
					}
				}

				foreach (AssemblyName refAssembly in mainAssembly.GetReferencedAssemblies())
				{
					if (refAssembly.Name.StartsWith(header))
					{
						Assembly.Load(refAssembly);
						Trace.TrcFull("Verify signature on assembly {0}", refAssembly.Name);
						Assembly assembly2 = AppDomain.CurrentDomain.GetAssemblies().SingleOrDefault((Assembly assembly) => assembly.GetName().Name == refAssembly.Name);

						if (!VerifyAssemblySignature(string.Empty, assembly2, out errorMessage, default(DbSystemParameters.CountryCodes), bothCheck))
						{
							return false;
						}

						Trace.TrcFull("Signature confirmed.", refAssembly.Name);
					}
				}
			}
#endif

			return true;
		}

		internal X509Certificate GetSignerCertificate(string fileName)
		{
			Assembly assembly = Assembly.LoadFrom(fileName);
			return GetSignerCertificate(assembly);
		}

		internal X509Certificate GetSignerCertificate(Assembly assembly)
		{
			var module = assembly?.GetModules().First();
			
			try
			{
				var certificate = module?.GetSignerCertificate();

				// fix issue with the GetSignerCertificate when the file is not available or embedded to the certificate (Android)
				if (certificate == null && assembly != null)
				{
					// create certificate from a signed file if possible
					certificate = X509Certificate.CreateFromSignedFile(assembly.Location);

					return certificate;
				}
				
				return certificate;
			}
			catch (NotImplementedException)
			{
				// normal case where plugin are compiled in DLL
				Trace.TrcFull("NotImplementedException while getting certificate from module");
				if (assembly != null)
				{
					return X509Certificate.CreateFromSignedFile(assembly.Location);
				} 
				
				Trace.TrcFull("Not able to load certificate from null assembly");
				return null;
			}
		}
	}
}
