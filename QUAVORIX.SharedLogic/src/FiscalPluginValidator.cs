/*
 * Checks that a country requiring fiscal certification has a loaded fiscal plugin for that
 * country. If signature checking is requested, the plugin must also pass the given
 * AssemblyValidator. Countries without the flag, and Internal licenses, always return true.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using QUAVORIX.Core.CommonLogic.Licensing;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;

namespace QUAVORIX.SharedLogic
{
	public static class FiscalPluginValidator
	{
		public static bool IsFiscalPluginVerified(DbSystemParameters.CountryCodes country, IEnumerable<IFiscalPlugin> loadedPlugins, DbSystemParameters.SignatureCheckTypes assemblyValidateMethod = DbSystemParameters.SignatureCheckTypes.NoCheck, AssemblyValidator assemblyValidator = null, LicenseTypes licenseType = LicenseTypes.Productive)
		{
			var pluginVerified = true;

			if (licenseType != LicenseTypes.Internal) {
				// Reads the attribute from the enum field named after the country value; a value
				// with no such member, or no attribute, leaves the result true.
				if (country.GetType()
					.GetMember(country.ToString())
					.FirstOrDefault()
					?.GetCustomAttributes(typeof(FiscalCertificationAttribute), false)
					.FirstOrDefault() is FiscalCertificationAttribute attribute && attribute.FiscalCertification)
				{
					var debugMessage = $"Current country is '{country}'. A fiscal plugin is mandatory. Looking for it.";

					Trace.Trc(debugMessage);

					pluginVerified = false;

					foreach (var plugin in loadedPlugins)
					{
						if (plugin == null || plugin.Country != country)
						{
							continue;
						}

						var asm = Assembly.GetAssembly(plugin.GetType());

						// With any check type other than NoCheck, a null validator makes the ?.
						// expression null, which is not true, so every plugin is skipped.
						if (assemblyValidateMethod != DbSystemParameters.SignatureCheckTypes.NoCheck &&
							assemblyValidator?.VerifyAssemblySignature(asm, out debugMessage, country, assemblyValidateMethod) != true)
						{
							debugMessage = $"Could not verify digital signature of Plugin {asm}";
							continue;
						}

						pluginVerified = true;

						if (pluginVerified)
						{
							debugMessage = $"Found fiscal plugin {asm}.";
							break;
						}
					}

					// Only the message from the last loop step is traced.
					Trace.Trc(debugMessage);
				}
			}
			else
				Trace.Trc($"Fiscal plugin validation for {country} skipped on internal license usage");

			return pluginVerified;
		}
	}
}
