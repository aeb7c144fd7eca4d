/*
 * Handles the startup identity handshake of this client with the server service and holds the
 * static lookup tables and shared state of the Admin class. PresentationToServerService gathers
 * machine identifiers, sends them as JSON through IntroduceMyself and reads the reply into
 * GeneralStuffDeserialize, whose ExtraStuff dictionary collects every top-level JSON property. The
 * Status value in the reply selects one of two paths: automatic registration runs at once, while
 * pending status opens an OTP dialog. Both paths go through the local RegistrationAdmin, which
 * registers with the Identity Service and then stamps the matching ad_admins row using
 * FormatDateForDatabase.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Management;
using QUAVORIX.SharedLogic;
using QUAVORIX.SharedData;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.DbHelper;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Utilities;
using QUAVORIX.Utilities.Win;
using QUAVORIX.Utilities.Extensions;
using QUAVORIX.DbUpdate;
using QUAVORIX.Core.Debug;
using QUAVORIX.Admin.Plugins;
using QUAVORIX.Update.Components;
using System.Collections.Specialized;
using QUAVORIX.Admin.Components;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using QUAVORIX.Messaging;
using Newtonsoft.Json.Linq;

namespace QUAVORIX.Admin
{
	public partial class Admin
	{
		/// <summary>
		/// The function sends the identity of this client to the server service.
		/// Depending on the answer, the client is registered on the Identity Service automatically or with an OTP.
		/// </summary>
		static void PresentationToServerService()
		{
			// Declared unassigned here and set from the reply before the switch, because the local
			// RegistrationAdmin captures it and may only be called once it is definitely assigned.
			string urlIdentityService;

			// In offline mode or without a connection string nothing is sent and no registration
			// is tried.
			if (Globals.Offline || string.IsNullOrEmpty(Globals.ConnectionParameter?.ConnectionString))
				return;

			// Every identity field comes from Machine.MachineSoftId and is read once here into
			// locals whose names become the JSON property names of the anonymous object below.
			var identitySoftId = Machine.MachineSoftId.MachineId;
			var identityAppInfo = $"{Application.ProductName} {System.Reflection.Assembly.GetExecutingAssembly().GetVersion(false)}";
			var identityLocation = Machine.MachineSoftId.Location;
			var identityBiosSerialNo = Machine.MachineSoftId.BiosSerialNumber;
			var identityCpuId = Machine.MachineSoftId.CpuSerialNumber;
			var identityBoardId = Machine.MachineSoftId.BaseBoardSerialNumber;
			var identityUUId = Machine.MachineSoftId.UUID;
			var identityPublicKey = Machine.MachineSoftId.PublicKey;
			var identityDomainId = Machine.MachineSoftId.Domain;
			var identityHostName = Machine.MachineSoftId.HostName;
			// The anonymous object's property names become the JSON keys, so renaming any of these
			// locals changes the message the server receives.
			var messageService = new {   identitySoftId
										, identityAppInfo
										, identityLocation
										, identityBiosSerialNo
										, identityCpuId
										, identityBoardId
										, identityUUId
										, identityPublicKey
										, identityDomainId
										, identityHostName };
			// Starts as an empty instance with an empty ExtraStuff, and is replaced only when a
			// reply is deserialized.
			GeneralStuffDeserialize jsonDeserialize = new GeneralStuffDeserialize();
			try
			{
				// The third item of the returned tuple carries the JSON reply text; the other
				// items are not read here.
				var response = Globals.Server.IntroduceMyself(Globals.DbAlias
														, Newtonsoft.Json.JsonConvert.SerializeObject(messageService));
				// Any failure in the call or in parsing ends the method after tracing, so no
				// registration is tried without a reply.
				jsonDeserialize = Newtonsoft.Json.JsonConvert.DeserializeObject<GeneralStuffDeserialize>(response.Item3);
			}
			catch (Exception ex)
			{
				Trace.Trc("Unable to submit identity Admin to Server Service.");
				Trace.TrcFull(ex.Message);
				return;
			}

			// A reply with no Status property leaves the client as it is; OTP and IdentityServer
			// default to empty strings when absent.
			if (jsonDeserialize.ExtraStuff.TryGetValue("Status", out var statusToken))
			{
				var otp = jsonDeserialize.ExtraStuff.TryGetValue("OTP", out var otpToken)
				? otpToken.Value<string>()
				: string.Empty;

				urlIdentityService = jsonDeserialize.ExtraStuff.TryGetValue("IdentityServer", out var urlIdentityServiceToken)
				? urlIdentityServiceToken.Value<string>()
				: string.Empty;

				// The status token is read as a nullable int; a missing number or a value matching
				// no listed case reaches the default branch and does nothing, as OK and RECOVER
				// do.
				switch (statusToken.Value<int?>())
				{
					// Automatic registration: RegistrationAdmin runs at once with the OTP the
					// server sent, and the result is only traced, never shown to the user.
					case (int)MessageService.IdentityStatus.REGISTERED_NOK:
						(bool registered, string error) registered = (false, string.Empty);
						try
						{
							registered = RegistrationAdmin("8", otp);
							Trace.Trc($"The automatic registration on Identity Service is {(registered.registered ? "completed" : "failed")}.");
						}
						catch (Exception ex)
						{
							// If an exception gets here, registered still holds its initial false
							// value, so this trace reports failure.
							Trace.Trc($"The automatic registration on Identity Service is {(registered.registered ? "completed" : "failed")} with exception.");
							Trace.TrcFull(ex.Message);
						}
						break;
					case (int)MessageService.IdentityStatus.PENDING:
						// The dialog receives the local RegistrationAdmin as a delegate, and its
						// Result is read only after the dialog has closed.
						var otpForm = new OTPForm(RegistrationAdmin);
						// Only Abort and OK are handled; any other dialog result closes without a
						// message or trace.
						switch (otpForm.ShowDialog())
						{
							case System.Windows.Forms.DialogResult.Abort:
								QUAVORIXMessageBox.Show(Translation.Trl.T("The manual registration with OTP on Identity Service is aborted by user."), Translation.Trl.T("Communication error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
								Trace.Trc("The manual registration with OTP on Identity Service is aborted by user.");
								break;
							case System.Windows.Forms.DialogResult.OK:
								if (!otpForm.Result)
									QUAVORIXMessageBox.Show(Translation.Trl.T("Registration failed."), Translation.Trl.T("Communication error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
								Trace.Trc($"The manual registration with OTP on Identity Service is {(otpForm.Result ? "completed" : "failed")}.");
								break;
						}
						// Dispose runs after every dialog result, because the form is built and
						// shown without a using block.
						otpForm.Dispose();
						break;
					case (int)MessageService.IdentityStatus.OK:
						break;
					case (int)MessageService.IdentityStatus.RECOVER:
						break;
					default:
						break;
				}
			}

			// The internal method is used for communication with the Identity Service in case of an automatic or manual registration.
			(bool registered, string error) RegistrationAdmin(string status, string otp)
			{
				// Returns a pair whose first item says whether the client counts as registered and
				// whose second carries the error text, and it never lets an exception escape.
				try
				{					
					// The secret manager is rooted at Globals.BaseDirectory and backs the
					// AdminIdentity passed to the registration call.
					QUAVORIX.Admin.Server.FileSystemSecretManager secretManager = QUAVORIX.Admin.Server.FileSystemSecretManager.Create(Globals.BaseDirectory);
					var identityService = new QUAVORIX.Admin.Server.Authentication.IdentityService(urlIdentityService);
					QUAVORIX.Utilities.Identity.IIdentity identity = new Utilities.Identity.AdminIdentity(secretManager);
					// SoftId is read from the server reply; if the reply lacks it, the indexer
					// throws and the catch below turns that into a failed result.
					var registerResult = identityService.RegisterClient(identity, jsonDeserialize.ExtraStuff["SoftId"].ToString(), otp);
					// On success the ad_admins row whose soft_id equals the upper-cased SoftId
					// gets the given status, and its registration and update dates both get the
					// same timestamp string.
					if (!registerResult.IsError)
					{
						// The timestamp is built once so that date_registration and date_update
						// store the same value.
						var dateTimeString = FormatDateForDatabase(DateTime.Now, Globals.DbProviderType);
						Globals.Server.ExecuteScalar(Globals.DbAlias
												, "UPDATE ad_admins    SET         status = " + SqlHelper.Quote(status)
												+ "       , date_registration = " + dateTimeString
												+ "       , date_update = " + dateTimeString
												+ "  WHERE       soft_id = "+ SqlHelper.Quote(jsonDeserialize.ExtraStuff["SoftId"]?.ToString().ToUpper()));
					}
					// Errors are split by their runtime type: an existing account counts as
					// success, any other error as failure.
					if (registerResult.IsError)
					{
						// An existing account is handled like a new registration: the row is
						// updated the same way and the method returns true while still carrying
						// the error text.
						if (registerResult is QUAVORIX.Admin.Server.Authentication.Registration.AccountAlreadyExistsError)
						{
							var dateTimeString = FormatDateForDatabase(DateTime.Now, Globals.DbProviderType);
							Globals.Server.ExecuteScalar(Globals.DbAlias
													, "UPDATE ad_admins    SET         status = " + SqlHelper.Quote(status)
													+ "       , date_registration = " + dateTimeString
													+ "       , date_update = " + dateTimeString
													+ "  WHERE       soft_id = " + SqlHelper.Quote(jsonDeserialize.ExtraStuff["SoftId"]?.ToString().ToUpper()));
                            Trace.TrcFull($"Registration request: {registerResult.Error}");
							Trace.Log(registerResult.Error);
							return (true, registerResult.Error);
						}					
						// An invalid OTP is logged here and then logged again by the general lines
						// below, so it appears twice before false is returned.
						if (registerResult is QUAVORIX.Admin.Server.Authentication.Registration.OTPNotValidError)
						{
							Trace.TrcFull($"Registration request: {registerResult.Error}");
							Trace.Log(registerResult.Error);
						}
                        Trace.TrcFull($"Unable to complete the registration request.{registerResult.Error}");
						Trace.Log(registerResult.Error);
						return (false, registerResult.Error);
					}
					// Reached only when no error occurred, so this always returns true along with
					// whatever Error holds.
					return (!registerResult.IsError, registerResult.Error);
				}
				catch (Exception ex)
				{
					Trace.Trc($"Unable to complete the registration request.");
					Trace.TrcFull(ex.Message);
				}
				// Reached only after an exception, and gives callers a fixed failure message in
				// place of the exception text.
				return (false, "Unable to complete the registration request.");
			}
		}

		#region private member fields/enums/delegates

		#region License information

		/// <summary>
		/// The explicit values rise from Error to Ok, so comparing the numbers ranks the statuses
		/// by severity.
		/// </summary>
		public enum LicenseStatusIconValues
		{
			Error = 0,
			Warning = 1,
			Ok = 2
		}

		#endregion

		#region delegates
		private delegate void CheckReferencesEvent();
		private delegate void SimpleInvoke(MainForm form);
		private delegate void ShowMessageEvent(Control owner, string message, string title);
		private delegate bool ShowQuestionEvent(Control owner, string message, string title);
		#endregion
		#endregion

		#region private methods used in variable initialization

		/// <summary>
		/// Sorts country codes for non-generic collections by their ToString text; casting any
		/// other type throws InvalidCastException.
		/// </summary>
		private class CountryComparer : IComparer
		{
			#region IComparer Members

			public int Compare(object x, object y)
			{
				// An ordinal comparison orders by character code, so the order follows the
				// spelling of the names and not their numeric values, and does not change with the
				// current culture.
				return string.CompareOrdinal(((DbSystemParameters.CountryCodes)x).ToString(),
											 ((DbSystemParameters.CountryCodes)y).ToString());
			}

			#endregion
		}
		#endregion

		#region public member fields
		public static QUAVORIX.Admin.Components.ConfigurationParameters ConfigParameters = new QUAVORIX.Admin.Components.ConfigurationParameters();
		#endregion

		#region private member fields
		private static bool _applicationCanBeUsed = true;
		/// <summary>
		/// Both sizes start as -1 by -1 rather than Size.Empty.
		/// </summary>
		private static System.Drawing.Size keyConfigFormSize = new System.Drawing.Size(-1, -1);
		private static System.Drawing.Size infoPanelConfigSize = new System.Drawing.Size(-1, -1);
		private static readonly Dictionary<string, string> schedulableReports = new Dictionary<string, string>();
		#endregion

		#region application constants

		/// <summary>
		/// Set to int.MaxValue, so no other int profile level can exceed it.
		/// </summary>
		public static int AdministratorPermissionProfileLevel = int.MaxValue;
		public static StringCollection ReadOnlyPricelevelIDs = new StringCollection();

		/// <summary>
		/// The codes are not contiguous, so look entries up by their code and never use the code as
		/// an array index; each description is translated once, when the class is initialized, in
		/// the language active at that moment.
		/// </summary>
		public static CodeDescription[] USAStates =
		{
			new CodeDescription(1, Translation.Trl.T("AL")),
			new CodeDescription(2, Translation.Trl.T("AK")),
			new CodeDescription(4, Translation.Trl.T("AZ")),
			new CodeDescription(5, Translation.Trl.T("AR")),
			new CodeDescription(6, Translation.Trl.T("CA")),
			new CodeDescription(8, Translation.Trl.T("CO")),
			new CodeDescription(9, Translation.Trl.T("CT")),
			new CodeDescription(10, Translation.Trl.T("DE")),
			new CodeDescription(11, Translation.Trl.T("DC")),
			new CodeDescription(12, Translation.Trl.T("FL")),
			new CodeDescription(13, Translation.Trl.T("GA")),
			new CodeDescription(15, Translation.Trl.T("HI")),
			new CodeDescription(16, Translation.Trl.T("ID")),
			new CodeDescription(17, Translation.Trl.T("IL")),
			new CodeDescription(18, Translation.Trl.T("IN")),
			new CodeDescription(19, Translation.Trl.T("IA")),
			new CodeDescription(20, Translation.Trl.T("KS")),
			new CodeDescription(21, Translation.Trl.T("KY")),
			new CodeDescription(22, Translation.Trl.T("LA")),
			new CodeDescription(23, Translation.Trl.T("ME")),
			new CodeDescription(24, Translation.Trl.T("MD")),
			new CodeDescription(25, Translation.Trl.T("MA")),
			new CodeDescription(26, Translation.Trl.T("MI")),
			new CodeDescription(27, Translation.Trl.T("MN")),
			new CodeDescription(28, Translation.Trl.T("MS")),
			new CodeDescription(29, Translation.Trl.T("MO")),
			new CodeDescription(30, Translation.Trl.T("MT")),
			new CodeDescription(31, Translation.Trl.T("NE")),
			new CodeDescription(32, Translation.Trl.T("NV")),
			new CodeDescription(33, Translation.Trl.T("NH")),
			new CodeDescription(34, Translation.Trl.T("NJ")),
			new CodeDescription(35, Translation.Trl.T("NM")),
			new CodeDescription(36, Translation.Trl.T("NY")),
			new CodeDescription(37, Translation.Trl.T("NC")),
			new CodeDescription(38, Translation.Trl.T("ND")),
			new CodeDescription(39, Translation.Trl.T("OH")),
			new CodeDescription(40, Translation.Trl.T("OK")),
			new CodeDescription(41, Translation.Trl.T("OR")),
			new CodeDescription(42, Translation.Trl.T("PA")),
			new CodeDescription(44, Translation.Trl.T("RI")),
			new CodeDescription(45, Translation.Trl.T("SC")),
			new CodeDescription(46, Translation.Trl.T("SD")),
			new CodeDescription(47, Translation.Trl.T("TN")),
			new CodeDescription(48, Translation.Trl.T("TX")),
			new CodeDescription(49, Translation.Trl.T("UT")),
			new CodeDescription(50, Translation.Trl.T("VT")),
			new CodeDescription(51, Translation.Trl.T("VA")),
			new CodeDescription(53, Translation.Trl.T("WA")),
			new CodeDescription(54, Translation.Trl.T("WV")),
			new CodeDescription(55, Translation.Trl.T("WI")),
			new CodeDescription(56, Translation.Trl.T("WY")),
			new CodeDescription(60, Translation.Trl.T("AS")),
			new CodeDescription(66, Translation.Trl.T("GU")),
			new CodeDescription(69, Translation.Trl.T("MP")),
			new CodeDescription(72, Translation.Trl.T("PR")),
			new CodeDescription(74, Translation.Trl.T("UM")),
			new CodeDescription(78, Translation.Trl.T("VI"))
		};

		/// <summary>
		/// Like the other state tables, these descriptions are passed through the translator at
		/// class initialization and keep that text afterwards.
		/// </summary>
		public static CodeDescription[] FRStates =
		{
			new CodeDescription(1, Translation.Trl.T("Métropole")),
			new CodeDescription(2, Translation.Trl.T("Corse")),
			new CodeDescription(3, Translation.Trl.T("Martinique")),
			new CodeDescription(4, Translation.Trl.T("Réunion")),
			new CodeDescription(5, Translation.Trl.T("Guadeloupe")),
			new CodeDescription(6, Translation.Trl.T("Guyane"))
		};

		public static CodeDescription[] CAStates =
		{
			new CodeDescription(1, Translation.Trl.T("AB")),
			new CodeDescription(2, Translation.Trl.T("BC")),
			new CodeDescription(3, Translation.Trl.T("MB")),
			new CodeDescription(4, Translation.Trl.T("NB")),
			new CodeDescription(5, Translation.Trl.T("NL")),
			new CodeDescription(6, Translation.Trl.T("NS")),
			new CodeDescription(7, Translation.Trl.T("ON")),
			new CodeDescription(8, Translation.Trl.T("PE")),
			new CodeDescription(9, Translation.Trl.T("QC")),
			new CodeDescription(10, Translation.Trl.T("SK")),
			new CodeDescription(11, Translation.Trl.T("NT")),
			new CodeDescription(12, Translation.Trl.T("NU")),
			new CodeDescription(13, Translation.Trl.T("YT"))
		};

		public static CodeDescription[] BrazilStates =
			new CodeDescription[] {
				new CodeDescription(1, Translation.Trl.T("DF")),
				new CodeDescription(2, Translation.Trl.T("AC")),
				new CodeDescription(3, Translation.Trl.T("AL")),
				new CodeDescription(4, Translation.Trl.T("AP")),
				new CodeDescription(5, Translation.Trl.T("AM")),
				new CodeDescription(6, Translation.Trl.T("CE")),
				new CodeDescription(7, Translation.Trl.T("ES")),
				new CodeDescription(8, Translation.Trl.T("GO ")),
				new CodeDescription(9, Translation.Trl.T("MA")),
				new CodeDescription(10, Translation.Trl.T("MT")),
				new CodeDescription(11, Translation.Trl.T("MS")),
				new CodeDescription(12, Translation.Trl.T("MG")),
				new CodeDescription(13, Translation.Trl.T("PA")),
				new CodeDescription(14, Translation.Trl.T("PB")),
				new CodeDescription(15, Translation.Trl.T("PR")),
				new CodeDescription(16, Translation.Trl.T("PE")),
				new CodeDescription(17, Translation.Trl.T("PI")),
				new CodeDescription(18, Translation.Trl.T("RJ")),
				new CodeDescription(19, Translation.Trl.T("RN")),
				new CodeDescription(20, Translation.Trl.T("RS")),
				new CodeDescription(21, Translation.Trl.T("RO")),
				new CodeDescription(22, Translation.Trl.T("RR")),
				new CodeDescription(23, Translation.Trl.T("SC")),
				new CodeDescription(24, Translation.Trl.T("SP")),
				new CodeDescription(25, Translation.Trl.T("SE")),
				new CodeDescription(26, Translation.Trl.T("TO")),
				new CodeDescription(27, Translation.Trl.T("BA")),
			};
		public static CodeDescription[] SpainStates = new CodeDescription[] {
				new CodeDescription(1, Translation.Trl.T("Bizkaia")),
				new CodeDescription(2, Translation.Trl.T("Gipuzkoa")),
				new CodeDescription(3, Translation.Trl.T("Araba"))
		};

		public static int P2PSendDrawerCountTimeout = 90;
		#endregion

		#region private member fields which can be accessed via the public interface

		/// <summary>
		/// An untyped Hashtable, so every reader must cast the keys and values it stores.
		/// </summary>
		internal static Hashtable LicenseData = new Hashtable();

		private static bool TemporaryOverrideModuleDrinkDispenserActive = true;

		#endregion

		#region public methods used by the plugins
		/// <summary>
		/// List of tabpages to be managed by the plugins
		/// </summary>
		public static Dictionary<string, string> AdminFormList = new Dictionary<string, string>();

		/// <summary>
		/// List of permissions to be managed by the plugins
		/// </summary>
		public static List<Permission> AdminPermissionList = new List<Permission>();

		/// <summary>
		/// List of permissions to be managed by the plugins
		/// </summary>
		public static List<Permission> TillPermissionList = new List<Permission>();

		/// <summary>
		/// List of deactivable plugins to be managed by the plugins
		/// </summary>
		public static Dictionary<string, DeactivablePlugin> DeactivablePluginsList = new Dictionary<string, DeactivablePlugin>();
		private static bool firstLicenseCheck = true;
		#endregion

		#region class to throw an exception in the admin validation

		/// <summary>
		/// Carries only a message and adds no members beyond Exception.
		/// </summary>
		public class ValidateOperatorException : Exception
		{
			/// <summary>
			/// Constructor to create this exception with an error message
			/// </summary>
			/// <param name="errorMessage"></param>
			public ValidateOperatorException(string errorMessage) : base(errorMessage)
			{
			}
		}
		#endregion

		#region private member fields
		/// <summary>
		/// The field is readonly only as a reference; the dictionary itself can still be filled and
		/// changed.
		/// </summary>
		private static readonly Dictionary<string, ManagementObjectCollection> mgClasses = new Dictionary<string, ManagementObjectCollection>();
		#endregion

		/// <summary>
		/// Format a DataTime value for the database.
		/// </summary>
		/// <param name="value">The value to format.</param>
		/// <returns>A formatted date string</returns>
		internal static string FormatDateForDatabase(System.DateTime value, QUAVORIX.DbHelper.ProviderType providerType)
		{
			// Oracle uses the TO_DATE helper, while SQLite and Postgres receive a quoted
			// invariant-culture text such as yyyy-MM-dd HH:mm:ss, so the output never depends on
			// the user's regional settings.
			switch (providerType)
			{
				case ProviderType.Oracle:
					return SqlHelper.TO_DATE(value, false);
				case ProviderType.SQLite:
					return SqlHelper.Quote(value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
				case ProviderType.Postgres:
					return SqlHelper.Quote(value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
				// Any other provider gets String.Empty.
				default:
					return String.Empty;
			}
		}
	}

	/// <summary>
	/// Class used during deserialize General Object
	/// </summary>
	internal class GeneralStuffDeserialize
	{
		/// <summary>
		/// Instance of the object
		/// </summary>
		public GeneralStuffDeserialize()
		{
			// The dictionary is created here so that ExtraStuff is never null, even when the JSON
			// holds no properties; with no other serialized members, JsonExtensionData places
			// every top-level property in it.
			ExtraStuff = new Dictionary<string, Newtonsoft.Json.Linq.JToken>();
		}
		/// <summary>
		/// Dictionary in which will be recorded the extra data
		/// </summary>
		[Newtonsoft.Json.JsonExtensionData]
		internal IDictionary<string, Newtonsoft.Json.Linq.JToken> ExtraStuff { get; set; }
	}
}
