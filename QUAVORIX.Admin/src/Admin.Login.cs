/*
 * Identifies and signs in an operator for the admin application, then applies that operator's
 * permissions, language, menus and visibility to the session. Login checks the fiscal plugin and
 * clears the previous session. It takes an operator from one of four sources: a placeholder record
 * when the operators table is empty, an id returned through PM.BeforeLogin, the Windows account
 * name, or a loop around the login form. Candidates pass through ValidateOperator, the
 * password-policy helpers, a shop child-visibility check and PM.AfterLogin. The accepted record is
 * stored in Globals.Operator before LoadPermissions runs, because LoadPermissions reads it.
 * Queries go to LocalDB when Globals.Offline is set and to Globals otherwise; the remaining
 * methods change the remote support password and configure the updater.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Security.Principal;
using System.Linq;
using QUAVORIX.Core.CommonLogic;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Utilities;
using QUAVORIX.SharedData;
using QUAVORIX.SharedData.DbData;
using QUAVORIX.SharedData.Licensing;
using QUAVORIX.DbHelper;
using QUAVORIX.DbUpdate;
using QUAVORIX.Serialization;
using QUAVORIX.Update.Components;
using QUAVORIX.Core.Debug;
using DevExpress.XtraEditors;
using QUAVORIX.Translation;
using QUAVORIX.Admin.Components;
using QUAVORIX.SharedLogic;
using QUAVORIX.FrontEnd.Server;
using QUAVORIX.FrontEnd.Server.Licensing;

namespace QUAVORIX.Admin
{
	public partial class Admin
	{
		/// <summary>
		/// Returns true only after an operator has been stored and the session set up, and false on
		/// every rejection path. reLogin disables the automatic Windows-account login and enables
		/// the remote support password callback on the form; removeCurrentOperator clears the
		/// current operator and status bar first.
		/// </summary>
		public bool Login(bool reLogin, bool removeCurrentOperator = false)
		{
			DbDataRecord newOperator = null;
			LoginForm.RequestLoginResult result = null;
			DbDataTable operators = new DbDataTable("operators");

			// The check runs before SystemParameters is cleared below, so it uses the country of
			// the parameters currently loaded.
			if (!PM.IsFiscalPluginVerified(SystemParameters.Country))
			{
				QUAVORIXMessageBox.Show(Trl.T("Fiscal plugin is required for country {0}, check if it is into plugins folder.", systemParameters.Country), Trl.T("Mandatory"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			SystemParameters = null;
			Logout();

			if (removeCurrentOperator)
			{
				Globals.Operator = null;
				Globals.AuthenticatedUser = null;
				this.mainForm.SetStatusBar("", "", "", 0);
			}

			if (!Globals.Offline)
			{
				// MIN(id) over an empty table yields no row, so this builds an in-memory record
				// with id 0 that lets a first start proceed. A non-null newOperator skips all
				// identification and goes straight to storing the operator; LoadPermissions later
				// skips the usage log for id 0.
				if (Globals.SelectRecord("SELECT * FROM operators WHERE id = (SELECT MIN(id) FROM operators)") == null)
				{
					newOperator = new DbDataRecord("operators");
					newOperator["id"] = 0;
					newOperator["permission_profile_id"] = 0;
					newOperator["code"] = 0;
					newOperator["description"] = "Dummy";
					newOperator["language"] = 0;
					newOperator["visibility_criteria_id"] = 0;
				}
			}

			if (newOperator == null)
			{
				int operatorID = 0;

				// operatorID starts at 0 and comes back by ref. A negative value closes the admin
				// and fails the login, a positive value loads that id directly without the form,
				// and zero keeps the normal flow.
				PM.BeforeLogin(reLogin, ref operatorID);
				if (operatorID < 0)
				{
					this.Close();
					return false;
				}

				bool bypassLogin = operatorID > 0;

				// Today's date at midnight is used both in the SQL validity filter below and in
				// ValidateOperator, so both apply the same day.
				DateTime operatorValidityCheckDate = DateTime.Today;

				//check if exists operator with WindowsUserName equal to the operating user of machine
				if (!Globals.Offline && !bypassLogin && _applicationCanBeUsed)
				{
					WindowsIdentity windowsIdentity;
					try
					{
						// A SecurityException is treated as having no identity, which simply skips
						// the automatic login.
						windowsIdentity = WindowsIdentity.GetCurrent();
					}
					catch (System.Security.SecurityException)
					{
						windowsIdentity = null;
					}

					if (windowsIdentity != null)
					{
						string windowsUserName = windowsIdentity.Name;

						// Search firstly with domain-name, secondly search without domain-name
						for (int i = 0; i < 2; i++)
						{
							operators = Globals.SelectTable("SELECT * from operators WHERE (enabled = 1) AND (valid_from IS NULL OR valid_from <= " + SqlHelper.TO_DATE(operatorValidityCheckDate, false) + ") AND (valid_to IS NULL OR valid_to >= " + SqlHelper.TO_DATE(operatorValidityCheckDate, false) + ") AND UPPER(windows_username) = " + SqlHelper.Quote(windowsUserName.ToUpper()));
							if (operators.RecordCount != 0)
							{
								break;
							}
							int last = windowsUserName.IndexOf('\\');
							if (last == -1)
							{
								break;
							}
							windowsUserName = windowsUserName.Substring(last + 1);
						}
					}
				}

				// Automatic login happens only on a first login and takes the first matching row,
				// even when several match. A failed validation or a veto through PM.AfterLogin's
				// ref flag leaves newOperator null, so the form loop below takes over.
				if (!reLogin && operators.RecordCount > 0)
				{
					newOperator = operators.GetRecord(0);
					if (!ValidateOperator(newOperator, operatorValidityCheckDate))
					{
						newOperator = null;
					}
					if (newOperator != null)
					{
						bool bypassProcessLogin = false;
						PM.AfterLogin(false, newOperator, ref bypassProcessLogin);
						if (bypassProcessLogin)
						{
							Trace.Trc("AfterLogin - Automatic login aborted by a plugin for operator {0}", newOperator["code"]);

							newOperator = null;
						}
					}
				}

				// Repeats until an operator is accepted. Bad credentials show a message and reopen
				// the form. The method leaves with false when the form returns null, on any remote
				// support error, or when the bypass id is unknown.
				while (newOperator == null)
				{
					if (!bypassLogin)
					{
						//Login with frontend form
						result = LoginForm.RequestLogin(new LoginForm.RequestLoginParameters
						{
							Owner = this.mainForm,
							OnChangeRemoteSupportPassword = reLogin ? LoginForm_onChangeRemoteSupportPassword : null,
							UsingAlphanumericOperatorCodes = UsingAlphanumericOperatorCodes()
						});

						// While the application cannot be used, every form result is refused and
						// the form reopens, so the only way out is a null result.
						if (!_applicationCanBeUsed && result != null)
						{
							QUAVORIXMessageBox.Show(_warningApplicationCanBeUsed, Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
							continue;
						}
					}
					else
					{
						// The bypass path loads the operator by id and breaks out of the loop. It
						// skips the password check, ValidateOperator, the shop visibility check
						// and PM.AfterLogin.
						string ssq = "SELECT * FROM operators WHERE id = " + operatorID;
						if (Globals.Offline)
						{
							newOperator = LocalDB.SelectRecord(ssq);
						}
						else
						{
							newOperator = Globals.SelectRecord(ssq);
						}
						if (newOperator == null)
						{
							QUAVORIXMessageBox.Show(Trl.T("Invalid Username / Password"), Trl.T("Login Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
							return false;
						}
						break;
					}

					if (result != null)
					{
						#region RemoteSupport

						// A non-null AuthenticatedUser means remote support credentials, which can
						// only be checked online. LoginOnAuthorizationServer can replace the
						// object through ref, and Success with a null user means the credentials
						// were refused. Results not listed in the switch continue to the operator
						// lookup without a message.
						if (result.AuthenticatedUser != null)
						{
							if (Globals.Offline)
							{
								QUAVORIXMessageBox.Show(Trl.T("Admin is offline, cannot authenticate inserted credentials"), Trl.T("Authentication Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
								return false;
							}

							switch (FrontEndServer.LoginOnAuthorizationServer(ref result.AuthenticatedUser))
							{
								case LicenseServerCallResult.ExceptionOnAdmin:
									{
										QUAVORIXMessageBox.Show(Trl.T("An exception occurred while verifying credentials, please check traces"), Trl.T("Authentication Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
										return false;
									}

								case LicenseServerCallResult.ExceptionOnServerService:
									{
										QUAVORIXMessageBox.Show(Trl.T("An exception occurred on Server Service while verifying credentials, please check traces"), Trl.T("Authentication Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
										return false;
									}

								case LicenseServerCallResult.NoAccessToLicenseServer: //Error connecting to license Server
									{
										QUAVORIXMessageBox.Show(Trl.T("Could not contact Authentication Server to verify credentials"), Trl.T("Authentication Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
										return false;
									}

								case LicenseServerCallResult.NoAccessToServerService:
									{
										QUAVORIXMessageBox.Show(Trl.T("Could not contact Server Service to verify credentials"), Trl.T("Authentication Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
										return false;
									}

								case LicenseServerCallResult.Success: //Everything OK
									{

										if (result.AuthenticatedUser == null)
										{
											QUAVORIXMessageBox.Show(Trl.T("Inserted credentials are invalid"), Trl.T("Authentication Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
											return false;
										}

										if (result.AuthenticatedUser.UserExists == false)
										{
											if (!string.IsNullOrWhiteSpace(result.AuthenticatedUser.ErrorMessage))
											{
												QUAVORIXMessageBox.Show(Trl.T("Could not authenticate user.\r\n\r\nError message from License Server:\r\n{0}", result.AuthenticatedUser.ErrorMessage), Trl.T("Authentication Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
											}
											else
											{
												QUAVORIXMessageBox.Show(Trl.T("Inserted username or password are incorrect"), Trl.T("Authentication Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
											}
											return false;
										}

										if (!result.AuthenticatedUser.RemoteAssistanceEnabled)
										{
											QUAVORIXMessageBox.Show(Trl.T("User is not enabled to perform Remote Support."), Trl.T("Authentication Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
											return false;
										}
										break;
									}
							}
						}

						#endregion RemoteSupport

						string ssq = "";
						// A card number takes precedence over an operator code. Alphanumeric codes
						// are quoted; numeric codes are parsed as long, and an unparsable value
						// such as "12a" becomes "code = NULL", which matches no row. With neither
						// value, ssq stays empty and the invalid-credentials message follows.
						if (!string.IsNullOrEmpty(result.CardNumber) || !string.IsNullOrEmpty(result.OperatorCode))
						{
							if (string.IsNullOrEmpty(result.CardNumber)) //Codice
							{
								ssq = "SELECT * FROM operators WHERE code = " + (UsingAlphanumericOperatorCodes() ? SqlHelper.Quote(result.OperatorCode) : (long.TryParse(result.OperatorCode, out long operatorCode) ? operatorCode.ToString(CultureInfo.InvariantCulture) : "NULL"));
							}
							else //Card
							{
								ssq = "SELECT * FROM operators WHERE card_num = " + SqlHelper.Quote(result.CardNumber);
							}
							if (Globals.Offline)
							{
								newOperator = LocalDB.SelectRecord(ssq);
							}
							else
							{
								newOperator = Globals.SelectRecord(ssq);
							}
						}
						if (newOperator == null)
						{
							QUAVORIXMessageBox.Show(Trl.T("Invalid Username / Password"), Trl.T("Login Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
							continue;
						}

						int failedLoginAttempts = 0;
						// Can null the record when the operator is locked out, or reload it after
						// an automatic unlock. It returns whether a password policy applies and
						// sets failedLoginAttempts to the policy limit.
						var isOperatorPasswordPolicyEnabled = VerifyOperatorPasswordCompliant(ssq, ref newOperator, ref failedLoginAttempts);

						// The hash check runs only when CardNumber is null and no remote support
						// user is present, so card and remote support logins skip the password.
						// The record's ID is passed to VerifyHash with the algorithm named by
						// Algorithm.PBKDF2WithHmacSHA256_610000.
						if (newOperator != null && result.CardNumber == null && result.AuthenticatedUser == null && !Encryption.VerifyHash(result.OperatorPassword, newOperator["passwd"].ToString(), newOperator.ID, Algorithm.PBKDF2WithHmacSHA256_610000))
						{
							// The failure counter is only incremented when a policy with a
							// positive attempt limit exists.
							if (isOperatorPasswordPolicyEnabled && failedLoginAttempts > 0)
							{
								UpdatePasswordPolicyRetry(newOperator);
							}
							newOperator = null;
						}

						if (newOperator != null)
						{
							if (!ValidateOperator(newOperator, operatorValidityCheckDate))
							{
								newOperator = null;
							}
						}
						else
						{
							// Covers an unknown operator, a wrong password and a lockout;
							// ValidateOperator failures show their own message instead, and either
							// way the loop reopens the form.
							QUAVORIXMessageBox.Show(Trl.T("Invalid Username / Password"), Trl.T("Login Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
					else return false;

					// When a shop is associated, the operator query is run again with the shop's
					// child-visibility condition appended; no row means the operator lies outside
					// that shop's visibility.
					if (newOperator != null && AdminShop != null && LocalDB != null)
					{
						string childVisibilityMacro = GetChildVisibilitiy("operators.");
						if (!string.IsNullOrEmpty(childVisibilityMacro))
						{
							string ssq = string.Format("SELECT operators.id FROM operators WHERE operators.id = {0} {1}", newOperator["id"], childVisibilityMacro);
							DbDataRecord operatorRec = null;
							if (Globals.Offline)
							{
								operatorRec = LocalDB.SelectRecord(ssq);
							}
							else
							{
								operatorRec = Globals.SelectRecord(ssq);
							}
							if (operatorRec == null)
							{
								QUAVORIXMessageBox.Show(Trl.T("Selected operator is not allowed to work with current associated shop"), Trl.T("Login Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
								newOperator = null;
							}
						}
					}

					if (newOperator != null)
					{
						bool bypassProcessLogin = false;

						// Here the real reLogin flag is passed, unlike the automatic login above,
						// which always passes false.
						PM.AfterLogin(reLogin, newOperator, ref bypassProcessLogin);
						if (bypassProcessLogin)
						{
							Trace.Trc("AfterLogin - Login aborted by a plugin");

							newOperator = null;
						}
					}
				}
			}

			// Every path that reaches this line holds a non-null operator. It must be stored
			// before LoadPermissions, which reads Globals.Operator.ID.
			Globals.Operator = newOperator;
			// result is null on the placeholder, Windows-account and bypass paths, hence the
			// null-conditional access.
			Globals.AuthenticatedUser = result?.AuthenticatedUser;
			// LoadPermissions also sets AdministratorPermissionProfileLevel to the highest access
			// level. An operator below it, for example at 50 with a maximum of 9999, puts "50" in
			// the collection; an operator at the top level leaves it empty when the
			// ReadOnlyPermissionProfile macro is built.
			int pID = LoadPermissions(Convert.ToInt32(newOperator["permission_profile_id"]));

			StringCollection coll = new StringCollection();
			if (pID != AdministratorPermissionProfileLevel)
			{
				coll.Add(pID.ToString());
			}

			SqlParser.AddMacro("ReadOnlyPermissionProfile", SqlHelper.GetCaseFromIdList("access_level", coll));

			// The record stores a language hash. An empty code falls back to the instance language
			// field, and a null one to an empty string. The translation and main form are only
			// reset when the result differs case-insensitively from the current operator language.
			String language = Trl.HashToLanguageCode(Convert.ToInt32(Globals.Operator["LANGUAGE"]));
			if (language == "")
			{
				language = this.language;
			}

			if (language == null)
			{
				language = "";
			}

			if (language.ToUpper() != Trl.GetOperatorLocalLanguage().ToUpper())
			{
				Trl.SetOperatorLanguage(language);
				this.mainForm.ResetLanguage();
				this.mainForm_ChangeLanguage();
			}

			// Menus are set after permissions and language are in place, so both the form and
			// PM.SetMenuVisibilitiy see the new operator.
			this.mainForm.SetMenuVisibility();
			PM.SetMenuVisibilitiy(this.mainForm);

			this.mainForm.SetStatusBar(Globals.Operator["description"].ToString(), Globals.AuthenticatedUserUsername, ConnectionParameter.Description, Trl.OperatorLanguageID);

			Trace.Log("Operator {0} {1} logged in.", Globals.Operator["code"], Globals.Operator["description"]);
			if (result?.AuthenticatedUser != null)
			{
				Trace.Log("\t***Remote Support*** made by authenticated user {0}", result.AuthenticatedUser.User);
			}

			// Visibility macros and FullVisibilityOperator are only refreshed online; offline they
			// keep their earlier values.
			if (!Globals.Offline)
			{
				VisibilityAnalyser.RefreshVisibilityMacros(Globals.Operator["visibility_criteria_id"].ToString(), ReadOnlyPricelevelIDs);
				FullVisibilityOperator = VisibilityAnalyser.IsFullVisibility(Globals.Operator["visibility_criteria_id"].ToString());
			}

			SetCultureInfo();
			this.SetEnvironmentVariables();

			PM.OperatorLogin();

			this.ManageEulaWindow();

			return true;
		}

		/// <summary>
		/// Returns an empty string when there is no associated shop or LocalDB, or when no macro is
		/// found. Offline it reads the stored childfilter; online it derives the macro from the
		/// shop id. The macro is a format string whose {0} receives the alias, such as
		/// "operators.", so its columns are qualified for the caller's query.
		/// </summary>
		public static string GetChildVisibilitiy(string alias)
		{
			string visibilityCondition = "";

			if (AdminShop != null && LocalDB != null)
			{
				string childVisibilityMacro = "";
				if (Globals.Offline)
				{
					var filter = LocalDB.SelectRecord("SELECT childfilter FROM shop_visibility_filter");
					if (filter != null)
					{
						childVisibilityMacro = filter.GetFieldValue<string>("childfilter");
					}
				}
				else
				{
					string parentVisibilityMacro;
					string boOwnedVisibilityMacro;
					VisibilityAnalyser.PrepareVisibilityMacrosFromShopId(AdminShop.ID.ToString(), out parentVisibilityMacro, out childVisibilityMacro, out boOwnedVisibilityMacro);
				}
				if (!string.IsNullOrEmpty(childVisibilityMacro))
				{
					visibilityCondition = string.Format(childVisibilityMacro, alias);
				}
			}

			return visibilityCondition;
		}

		/// <summary>
		/// Each check throws ValidateOperatorException, which is caught locally, shown as a message
		/// box and turned into false. The order is: record present, enabled flag, validity window,
		/// ADMINACCESS permission, then the password expiry.
		/// </summary>
		private bool ValidateOperator(DbDataRecord newOperator, DateTime operatorValidityCheckDate)
		{
			bool retValue = false;
			try
			{
				if (newOperator == null)
				{
					throw new ValidateOperatorException(Trl.T("Operator not found."));
				}

				if (newOperator["enabled"].ToString() != "1")
				{
					throw new ValidateOperatorException(Trl.T("This operator is locked.\nCheck the Operator enabled flag."));
				}

				// A null valid_from becomes DateTime.MinValue and a null valid_to becomes
				// DateTime.MaxValue, so empty bounds never reject.
				if (SafeConvert.ToDate(newOperator["valid_from"], DateTime.MinValue, null) > operatorValidityCheckDate)
				{
					throw new ValidateOperatorException(Trl.T("This operator is not active yet.\nCheck the Operator validity timeframe."));
				}

				if (SafeConvert.ToDate(newOperator["valid_to"], DateTime.MaxValue, null) < operatorValidityCheckDate)
				{
					throw new ValidateOperatorException(Trl.T("This operator is expired.\nCheck the Operator validity timeframe."));
				}

				string ssq = string.Format("SELECT permission FROM admin_permissions WHERE permission_profile_id = {0} AND UPPER(function_name) = 'ADMINACCESS' ", newOperator["permission_profile_id"]);
				DbDataRecord permission;
				if (Globals.Offline)
				{
					permission = LocalDB.SelectRecord(ssq);
				}
				else
				{
					permission = Globals.SelectRecord(ssq);
				}

				// A missing ADMINACCESS row does not block access; only a stored value other than
				// "1" does.
				if (permission != null && permission["permission"].ToString() != "1")
				{
					throw new ValidateOperatorException(IsStockStandAlone
						? Trl.T("You aren't allowed to use QUAVORIX Stock Standalone")
						: Trl.T("You aren't allowed to use QUAVORIX Admin"));
				}

				if (!Globals.Offline)
				{
					// Only checked online. The comparison is inclusive, so a password expiring
					// today must be changed now, and cancelling the change dialog rejects the
					// login.
					if (SafeConvert.ToDate(newOperator["passcode_expiry_date"], DateTime.MaxValue, null) <= DateTime.Today)
					{
						QUAVORIXMessageBox.Show(Trl.T("Your password has expired and must be changed"), Trl.T("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						ChangePasswordForm cpf = new ChangePasswordForm();
						cpf.Setup(newOperator.ID, newOperator["passwd"].ToString(), false, false);
						if (cpf.ShowDialog(this.mainForm) == DialogResult.Cancel)
						{
							return false;
						}
						else
						{
							newOperator = Globals.SelectRecord(string.Format("SELECT * FROM operators WHERE id = {0}", newOperator["id"]));
						}
					}
				}

				retValue = true;
			}
			catch (ValidateOperatorException ex)
			{
				QUAVORIXMessageBox.Show(ex.Message, Trl.T("Login Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			return retValue;
		}

		/// <summary>
		/// The login form calls this only on a re-login. Both passwords are turned into keys before
		/// being sent, and the returned text is shown to the user. The default branch covers
		/// success and any unlisted result, and a server error message is appended when one is
		/// present.
		/// </summary>
		private string LoginForm_onChangeRemoteSupportPassword(string user, string oldPassword, string newPassword)
		{
			string oldKey = AuthenticationLoginData.GetKeyFromPass(oldPassword);
			string newKey = AuthenticationLoginData.GetKeyFromPass(newPassword);
			ChangePassOnAuthenticationServerResult result = ChangePassOnAuthenticationServer(user, oldKey, newKey);

			string retVal = "";
			switch (result.OperationResult)
			{
				case ChangePassOnAuthenticationServerOperationResult.failed:
					retVal = Trl.T("Could not change password");
					break;

				case ChangePassOnAuthenticationServerOperationResult.exceptionOnAdmin:
					retVal = Trl.T("An exception occurred while verifying credentials, please check traces");
					break;
				case ChangePassOnAuthenticationServerOperationResult.exceptionOnServerService:
					retVal = Trl.T("An exception occurred on Server Service while verifying credentials, please check traces");
					break;
				case ChangePassOnAuthenticationServerOperationResult.noAccessToServerService:
					retVal = Trl.T("Could not contact Server Service to verify credentials");
					break;
				case ChangePassOnAuthenticationServerOperationResult.noAccessToLicenseServer:
					retVal = Trl.T("Could not contact Authentication Server to verify credentials");
					break;
				default:
					retVal = Trl.T("Password changed successfully");
					break;
			}
			if (!string.IsNullOrWhiteSpace(result.ErrorMessage))
			{
				retVal += Trl.T("\r\nError message from License Server:\r\n{0}", result.ErrorMessage);
			}
			return retVal;
		}

		/// <summary>
		/// Offline, the call reports noAccessToServerService without contacting anything.
		/// Exceptions are logged and mapped to exceptionOnAdmin, so callers always receive a result
		/// object.
		/// </summary>
		private ChangePassOnAuthenticationServerResult ChangePassOnAuthenticationServer(string user, string oldKey, string newKey)
		{
			if (Globals.Offline)
			{
				return new ChangePassOnAuthenticationServerResult
				{
					OperationResult = ChangePassOnAuthenticationServerOperationResult.noAccessToServerService
				};
			}

			try
			{
				return FrontEndServer.ChangePassOnAuthenticationServer(user, oldKey, newKey);
			}
			catch (Exception ex)
			{
				Trace.LogException(ex);

				return new ChangePassOnAuthenticationServerResult
				{
					OperationResult = ChangePassOnAuthenticationServerOperationResult.exceptionOnAdmin,
				};
			}
		}

		/// <summary>
		/// A null stored count counts as zero, so the first failure stores 1 along with the current
		/// time. The update goes to the server when online and to LocalDB whenever it exists,
		/// keeping both copies in step.
		/// </summary>
		private void UpdatePasswordPolicyRetry(DbDataRecord newOperator)
		{
			int failedLoginRetry = 1;

			if (newOperator["passwd_failure_retry"] != DBNull.Value)
			{
				failedLoginRetry = Convert.ToInt32(newOperator["passwd_failure_retry"]) + 1;
			}

			var ssUpdate = string.Format("UPDATE operators SET passwd_failure_retry = {0}, last_passwd_failure_date = {1} WHERE id = {2}",
											failedLoginRetry,
											SqlHelper.TO_DATE(DateTime.Now, false),
											newOperator["ID"].ToString());

			if (!Globals.Offline)
			{
				Globals.Server.ExecuteSql(Globals.DbAlias, ssUpdate);
			}

			if (LocalDB != null)
			{
				LocalDB.ExecuteSql(ssUpdate);
			}
		}

		/// <summary>
		/// The policy is found through the operator's permission profile, and no policy means no
		/// limits and a false return. failedLoginRetry is the stored count plus one, meaning the
		/// attempt now being made, or -1 when nothing is stored, which never exceeds the limit.
		/// </summary>
		private bool VerifyOperatorPasswordCompliant(string sqlOperator, ref DbDataRecord newOperator, ref int failedLoginAttempts)
		{
			bool isOperatorPasswordPolicyEnabled = false;
			if (newOperator == null)
			{
				return isOperatorPasswordPolicyEnabled;
			}

			var ssqPasswordPolicies = string.Format("SELECT * FROM password_policies WHERE id = (SELECT password_policy_id FROM permission_profiles WHERE id = {0})", newOperator["permission_profile_id"]);
			DbDataRecord passwordPoliciesRec = Globals.Offline ? LocalDB.SelectRecord(ssqPasswordPolicies) : Globals.SelectRecord(ssqPasswordPolicies);
			var passwordPolicies = LocalDatabase.GetRecord<DbPasswordPolicies>(passwordPoliciesRec);
			if (passwordPolicies != null)
			{
				isOperatorPasswordPolicyEnabled = true;

				failedLoginAttempts = passwordPolicies.FailedLoginAttempts;
				int unlockAccount = passwordPolicies.UnlockAccount;

				DateTime lastFailDateTime = DateTime.MinValue;
				int failedLoginRetry = -1;
				if (newOperator["passwd_failure_retry"] != DBNull.Value)
				{
					failedLoginRetry = Convert.ToInt32(newOperator["passwd_failure_retry"]) + 1; //operator
				}

				if (newOperator["last_passwd_failure_date"] != DBNull.Value)
				{
					lastFailDateTime = Convert.ToDateTime(newOperator["last_passwd_failure_date"]); //operator
				}

				// A limit of zero or less disables both the automatic unlock and the lockout.
				if (failedLoginAttempts > 0)
				{
					// Once unlockAccount minutes have passed since the last failure, the counter
					// is reset to 0 and the date to 1 January 1900. LocalDB is updated whenever
					// present and the server only online, and the record is reloaded with the
					// caller's query so later increments start from zero.
					if (lastFailDateTime != DateTime.MinValue && lastFailDateTime.AddMinutes(unlockAccount) < DateTime.Now)
					{
						DateTime dummyTime = new DateTime(1900, 1, 1);
						failedLoginRetry = 0;
						var ssUpdate = string.Format("UPDATE operators SET passwd_failure_retry = {0}, last_passwd_failure_date = {1} WHERE id = {2}",
													 failedLoginRetry,
													 SqlHelper.TO_DATE(dummyTime, false),
													 newOperator["ID"].ToString());

						if (LocalDB != null)
						{
							LocalDB.ExecuteSql(ssUpdate);
						}

						if (Globals.Offline)
						{
							newOperator = LocalDB.SelectRecord(sqlOperator);
						}
						else
						{
							Globals.Server.ExecuteSql(Globals.DbAlias, ssUpdate);
							newOperator = Globals.SelectRecord(sqlOperator);
						}
					}

					// With a limit of 3, a stored count of 3 gives 4, which is greater than 3, so
					// the operator is locked out; a stored count of 2 gives 3 and the attempt is
					// allowed. The message shows the unlock time as the last failure plus
					// unlockAccount minutes.
					if (failedLoginRetry > failedLoginAttempts)
					{
						QUAVORIXMessageBox.Show(Trl.T("This operator has exceeded the number of possible attempts.\nYou can try again after {0}.", lastFailDateTime.AddMinutes(unlockAccount)), Trl.T("Login Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						newOperator = null;
					}
				}
			}

			return isOperatorPasswordPolicyEnabled;
		}

		/// <summary>
		/// A missing profile gets AccessLevel 9999. The macros limit profile lists to access levels
		/// at or below the operator's own. Offline, the administrator level is fixed at 9999 and
		/// tillPermissionValues is left unchanged; online, the highest stored level is used, with
		/// 9999 when the table is empty.
		/// </summary>
		public static int LoadPermissions(int permissionProfileID)
		{
			DbDataRecord permissionProfileRecord;
			if (Globals.Offline)
			{
				permissionProfileRecord = LocalDB.SelectRecord("permission_profiles", permissionProfileID);
			}
			else
			{
				permissionProfileRecord = Globals.SelectRecord("SELECT * FROM permission_profiles WHERE id = " + permissionProfileID.ToString());
			}

			if (permissionProfileRecord == null)
			{
				OperatorProfile = new DbPermissionProfile() { AccessLevel = 9999 };
			}
			else
			{
				OperatorProfile = LocalDatabase.GetRecord<DbPermissionProfile>(permissionProfileRecord);
			}

			int accessLevel = OperatorProfile.AccessLevel;

			SqlParser.AddMacro("PermissionProfilesLevel", "AND access_level <= " + accessLevel.ToString());
			SqlParser.AddMacro("PermissionProfilesLevelJoin", "AND permission_profile_id IN " +
				"(SELECT id FROM permission_profiles WHERE access_level <= " + accessLevel.ToString() + ") ");

			if (Globals.Offline)
			{
				AdministratorPermissionProfileLevel = 9999;

				adminPermissionValues = LocalDB.SelectTable("SELECT function_name, permission FROM admin_permissions WHERE permission_profile_id=" + permissionProfileID.ToString());
				fieldPermissionValues = LocalDB.SelectTable("SELECT form_name, control_name FROM field_permissions WHERE permission_profile_id=" + permissionProfileID.ToString());
			}
			else
			{
				DbDataRecord dMaxAccessLevel = Globals.SelectRecord("SELECT COALESCE(MAX(access_level),9999) maxaccess FROM permission_profiles");
				AdministratorPermissionProfileLevel = Convert.ToInt32(dMaxAccessLevel["maxaccess"]);

				adminPermissionValues = Globals.SelectTable("SELECT function_name, permission FROM admin_permissions WHERE permission_profile_id=" + permissionProfileID.ToString());
				tillPermissionValues = Globals.SelectTable("SELECT function_name,permission FROM till_permissions WHERE permission_profile_id=" + permissionProfileID.ToString());
				fieldPermissionValues = Globals.SelectTable("SELECT form_name, control_name FROM field_permissions WHERE permission_profile_id=" + permissionProfileID.ToString());

				// Skips the usage log for the id 0 placeholder operator created when the operators
				// table is empty.
				if (Globals.Operator.ID != 0)
				{
					CreateAdminUsageLog();
					Globals.Server.InsertRecord(Globals.DbAlias, Globals.Operator.ID, null, ref adminUsageLog, true, null);
				}
			}
			Globals.FieldPermissionValues = fieldPermissionValues;

			// The permission tables are published to Globals and passed to
			// PM.AfterPermissionsLoaded before the access level is returned to Login.
			PM.AfterPermissionsLoaded(Globals.Operator.ID, OperatorProfile, adminPermissionValues, tillPermissionValues);

			return accessLevel;
		}


		#region Updater

		/// <summary>
		/// An empty Url leaves no updater configured. The updater is created once, from the entry
		/// assembly's directory and the software version, and InitialPollInterval (default 15) only
		/// applies at creation. Every call then refreshes PollInterval (default 120), the program
		/// identification, the URL and the copy flags.
		/// </summary>
		private void ParseUpdateParams(IniValue param)
		{
			string url = param.ValueOf("Url", "");

			if (url == "")
			{
				Trace.Log("Cannot start updater, updater url not set");
				return;
			}

			if (appUpdater == null)
			{
				Assembly file = Assembly.GetEntryAssembly();
				if (!string.IsNullOrEmpty(file?.Location))
				{
					appUpdater = new Updater(Path.GetDirectoryName(file.Location),
											 Globals.SoftwareVersion.ToString(3, true))
					{
						InitialPollInterval = Convert.ToInt32(param.ValueOf("InitialPollInterval", "15"))
					};
				}
			}
			else
			{
				param.ValueOf("InitialPollInterval", "15");
			}

			if (appUpdater == null)
			{
				Trace.Log("Cannot start updater, entry assembly location not available");
				return;
			}

			appUpdater.PollInterval = Convert.ToInt32(param.ValueOf("PollInterval", "120"));
			appUpdater.ProgramIdentification = !IsStockStandAlone ? "QUAVORIX_Admin" : "QUAVORIX_Stock_Standalone";

			appUpdater.ServerUrl = url;
			appUpdater.CopySatelliteFiles = true;
			appUpdater.KeepOriginalFileCreationDate = true;

			string shopCode;
			// The ShopCode property wins unless it is empty or "0", in which case the ini ShopCode
			// is used.
			if (string.IsNullOrEmpty(ShopCode) || ShopCode == "0")
			{
				shopCode = param.ValueOf("ShopCode", "0");
			}
			else
			{
				param.ValueOf("ShopCode", "0");
				shopCode = ShopCode;
			}

			appUpdater.ClientIdentification = param.ValueOf("ClientID", "");
			// An explicit ClientID from the ini is kept; otherwise the shop code becomes the
			// client identification, unless it is "0".
			if (shopCode != "0" && string.IsNullOrEmpty(appUpdater.ClientIdentification))
			{
				appUpdater.ClientIdentification = $"{shopCode}";
			}

			// Handlers are removed before being added, so repeated calls keep one subscription
			// on the same updater.
			appUpdater.TraceMessage -= appUpdater_TraceMessage;
			appUpdater.TraceMessage += appUpdater_TraceMessage;
			appUpdater.DownloadComplete -= appUpdater_DownloadComplete;
			appUpdater.DownloadComplete += appUpdater_DownloadComplete;
		}

		private void appUpdater_TraceMessage(string message)
		{
			Trace.Log(message);
		}

		/// <summary>
		/// txt is appended to the log line without a separator. Only UpToDate ends here; any other
		/// result clears appUpdater, so a later ParseUpdateParams builds a new one.
		/// </summary>
		private void appUpdater_DownloadComplete(UpdateResult returnCode)
		{
			string txt = "";
			if (returnCode == UpdateResult.RestartRequired) txt = "Application must be restarted";
			else if (returnCode == UpdateResult.RebootRequired) txt = "Windows must be rebooted";

			Trace.Log("Update download complete.{0}", txt);

			if (returnCode != UpdateResult.UpToDate)
			{
				appUpdater = null;
				string exitMessage = Trl.T("New Admin version downloaded");
				if (IsStockStandAlone)
				{
					exitMessage = Trl.T("New Stock Standalone version downloaded");
				}
				// Invoke runs ShowQuestion on the main form's thread. A positive answer ends the
				// process with the update result as its exit code.
				if (Convert.ToBoolean(this.mainForm.Invoke(new ShowQuestionEvent(ShowQuestion), this.mainForm, GetUpdateResultMessage(returnCode), exitMessage)))
				{
					Environment.Exit((int)returnCode);
				}
			}
		}

		#endregion Updater
	}
}
