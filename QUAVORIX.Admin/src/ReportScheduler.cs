/*
 * Keeps an operator's report schedules, stored in the database for this machine, in step with
 * Windows Task Scheduler, and runs a scheduled report when the program is started by one of those
 * tasks. On the scheduling side, ScheduleReports reads the schedules, removes tasks and script
 * files that no longer match any of them, then writes one VBScript per schedule and registers a
 * weekly or monthly task that runs it. Each report line in a script passes /GenerateReport, the
 * report type name and an encrypted credentials token. On the run side, the constructor parses
 * those key=value arguments, and GenerateReport then checks the token, finds the report type in
 * report or plugin DLLs, verifies the operator, loads the schedule with its details and
 * recipients, and prints or mails the report once per parameters set. ReportScheduleData and
 * ReportDetailData hold the schedule row and its detail rows.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Text;
using System.Windows.Forms;
using QUAVORIX.Admin.Components;
using QUAVORIX.Core.DataClasses;
using QUAVORIX.Core.Debug;
using QUAVORIX.DbHelper;
using QUAVORIX.SharedData;
using QUAVORIX.SharedData.MailParameters;
using QUAVORIX.TaskScheduler;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;
using Encryption = QUAVORIX.Utilities.Encryption;

namespace QUAVORIX.Admin
{
	public class ReportScheduler
	{
		/// <summary>
		/// RelativeDate treats Days, and any value it does not recognise, as days.
		/// </summary>
		public enum TimeUnit { Days = 1, Weeks = 2, Months = 3 }
		/// <summary>
		/// AddToScheduler creates a weekly trigger only for Weekly, and a monthly trigger for every
		/// other value.
		/// </summary>
		public enum ScheduleType { Weekly = 1, Monthly = 2 }
		/// <summary>
		/// GenerateReport prints only for Print, and sends mail for every other value.
		/// </summary>
		public enum ScheduleAction { Print = 1, SendMail = 2};

		/// <summary>
		/// The folder that holds the generated scripts. ScheduleReports creates it on demand.
		/// </summary>
		public static readonly string SchedulingDirectory;

		private readonly string typeName;
		/// <summary>
		/// Set only by CheckCredentials from the token. It stays 0 when the program is started with
		/// USER/PASSWORD alone.
		/// </summary>
		private int schedulingCode;
		private string operatorCode;
		private readonly string operatorPwd;
		/// <summary>
		/// The stored password hash carried in the token. GenerateReport accepts it as an
		/// alternative to verifying operatorPwd.
		/// </summary>
		private string operatorPwdHash;
		/// <summary>
		/// Holds the encrypted token from the command line. CheckCredentials replaces it with the
		/// decrypted text.
		/// </summary>
		private string credentials;

		static ReportScheduler()
		{
			SchedulingDirectory = Path.Combine(Globals.BaseDirectory, @"ScheduledReports");
			// In batch mode, assembly requests are answered from assemblies already loaded in the
			// domain, matched by full name, so that report DLLs loaded with Assembly.LoadFile in
			// ScanDirectories can bind to them.
			if (Globals.BatchMode)
				AppDomain.CurrentDomain.AssemblyResolve +=
					CurrentDomain_AssemblyResolve;
		}

		/// <summary>
		/// Parses arguments of the form KEY=value, with keys matched case-insensitively. Arguments
		/// without '=' and unknown keys are ignored, and a later duplicate key overwrites an
		/// earlier one.
		/// </summary>
		public ReportScheduler(string[] args)
		{
			Trace.Trc("Report scheduler instantiated.");

			typeName = "";
			operatorCode = "";
			operatorPwd = "";
			credentials = "";

			foreach (var t in args)
			{
				// Splits on every '=', so for REPORTFULLNAME, USER and PASSWORD only the text up
				// to the next '=' is kept. For example, "PASSWORD=a=b" yields "a".
				var item = t.Split('=');
				if (item.Length < 2)
					continue;

				switch (item[0].ToUpper())
				{
					case "REPORTFULLNAME":
						typeName = item[1];
						break;
					case "USER":
						operatorCode = item[1];
						break;
					case "PASSWORD":
						operatorPwd = item[1];
						break;
					case "USERCREDENTIALS":
						// Keeps everything after the first '=', because the encrypted token may
						// itself contain '='. For example, "UserCredentials=xy==" yields "xy==".
						credentials = t.Substring(item[0].Length + 1);
						break;
				}
			}
		}

		/// <summary>
		/// Creates a .vbs file for each scheduled report of the operator given as a parameter.
		/// Schedules a task in the Windows Scheduler, associated to the .vbs file
		/// </summary>
		/// <param name="operatorID">The ID of the operator the report generation will be scheduled for</param>
		/// <param name="winUser">The Windows user the task will be run as</param>
		/// <param name="winPassword">The password of the Windows user previously supplied</param>
		public static bool ScheduleReports(int operatorID, string winUser, SecureString winPassword)
		{
			if (!Directory.Exists(SchedulingDirectory))
			{
				Trace.Trc("Creating report scheduling directory {0}", SchedulingDirectory);
				Directory.CreateDirectory(SchedulingDirectory);
			}

			// A missing operator record returns false before any script is written. The scheduling
			// directory may already have been created by then.
			var operatorData = Globals.SelectRecord("operators", operatorID);
			if (operatorData == null)
				return false;

			var operatorCode = Convert.ToString(operatorData["code"]);

			// Only schedules whose host column equals this machine's name are returned.
			var allSchedules = GetScheduledReports(operatorID);

			var currentFiles = new List<string>();
			// With no schedule data, GetScheduleFile yields a wildcard pattern, so these two calls
			// list every .vbs and .bat file for this operator under the current prefix.
			currentFiles.AddRange(Directory.GetFiles(SchedulingDirectory, GetScheduleFile(operatorCode)));
			currentFiles.AddRange(Directory.GetFiles(SchedulingDirectory, GetScheduleFile(operatorCode, forcedExtension: "bat")));

			// Each file is compared by its .vbs name, so a leftover .bat file for a schedule that
			// is still active survives here and is deleted later by WriteScript. Any other file
			// that matches no schedule loses both its task and the file itself.
			for (var i = 0; i < currentFiles.Count; i++)
				if (!IsSchedulingActive(operatorCode, Path.GetFileName(Path.ChangeExtension(currentFiles[i], "vbs")), allSchedules))
					RemoveFromScheduler(Path.GetFileName(currentFiles[i]));

			var result = true;
			// A failing schedule sets the result to false but does not stop the remaining
			// schedules from being written.
			for (var i = 0; i < allSchedules.Length; i++)
				if (!WriteScript(operatorData, allSchedules[i], winUser, winPassword))
					result = false;

			// Runs last so that it also removes tasks whose script files were no longer on disk
			// and so were not seen above.
			ClearOrphanedTasks(operatorCode, allSchedules);
			return result;
		}

		/// <summary>
		/// Makes two passes over task names: one with the current prefix (database alias, license
		/// id and operator code) and one with the older prefix that holds only the operator code.
		/// Any task whose name with a .vbs extension is not an expected script name is removed.
		/// </summary>
		private static void ClearOrphanedTasks(string operatorCode, ReportScheduleData[] schedules)
		{
			using (var tasks = new ScheduledTasks())
				for (var j = 0; j < 2; j++)
				{
					string fileName;
					if (j == 0)
						// new naming convention version
						fileName = GetFileName(operatorCode);
					else
						// old naming convention version
						fileName = "QUAVORIX.Sched." + Convert.ToString(operatorCode) + ".";

					var currentScripts = new List<string>();
					for (var i = 0; i < schedules.Length; i++)
						currentScripts.Add(GetScheduleFile(operatorCode, schedules[i]));

					var tasksNames = tasks.GetTaskNames(fileName);
					if (tasksNames.Length == 0)
						continue;
					for (var i = 0; i < tasksNames.Length; i++)
					{
						var taskName = Path.ChangeExtension(tasksNames[i], "vbs");
						if (!currentScripts.Contains(taskName))
							RemoveFromScheduler(taskName);
					}
				}
		}

		/// <summary>
		/// The task name is the script name without its extension. The task is deleted first, then
		/// the file. Any exception is only logged, so if deleting the task throws, the file stays
		/// on disk.
		/// </summary>
		private static void RemoveFromScheduler(string scriptName)
		{
			Trace.Trc("Removing scheduling for script {0}", scriptName);
			try
			{
				var scheduledTaskName = Path.GetFileNameWithoutExtension(scriptName);
				using (var tasks = new ScheduledTasks())
					tasks.DeleteTask(scheduledTaskName);
				Trace.Trc("Script {0} successfully removed from Windows Task Scheduler", scriptName);
				if (File.Exists(SchedulingDirectory + "\\" + scriptName))
				{
					File.Delete(SchedulingDirectory + "\\" + scriptName);
					Trace.Trc("Script {0} deleted from directory {1}", scriptName, SchedulingDirectory);
				}
			}
			catch (Exception ex)
			{
				Trace.Trc("Exception caught while configuring the scheduler. Exception type: {0}", ex.GetType());
				Trace.Trc("Exception message: {0}", ex.Message);
			}
		}

		/// <summary>
		/// Writes the script for one schedule and registers its task. It returns false when the
		/// schedule has no detail rows, or when registration fails; in the second case a warning
		/// box is also shown.
		/// </summary>
		private static bool WriteScript(DbData.DbDataRecord operatorData, ReportScheduleData scheduling, string winUser, SecureString winPassword)
		{
			var operatorCode = Convert.ToString(operatorData["code"]);
			var operatorPwdHash = Convert.ToString(operatorData["passwd"]);

			// Avoid writing script files and scheduling a task on Windows OS if the report
			// schedule got no detail records. This happens because of an Export file selection
			// dialog cancel click. This does not happen with Print Report Action, because the
			// Printer Selection dialog doesn't allow cancellation, no store selection neither.
			if (scheduling.ReportsCount == 0)
				return false;

			var forceReCreate = false;
			var reportsInserted = new List<string>();

			// The name encodes the schedule code, type, day bitmask and time. Changing any of
			// these produces a new name, and ScheduleReports then removes the old file and task.
			var scriptName = GetScheduleFile(operatorCode, scheduling);
			var fileName = SchedulingDirectory + "\\" + scriptName;
			Trace.Trc("Writing scheduler script {0}", fileName);

			var batchFile = Path.ChangeExtension(fileName, "bat");
			if (File.Exists(batchFile))
			{
				// Since we changed the way we generate reports for the scheduling service, remove any bat file left from the previous report generation process
				Trace.Trc("Removing the old version of the script {0}", batchFile);
				File.Delete(batchFile);
				// Forces AddToScheduler to replace an existing task that still pointed at the .bat
				// file.
				forceReCreate = true;
			}

			// StreamWriter overwrites any existing script with the same name.
			using (var sw = new StreamWriter(fileName))
			{
				sw.WriteLine("' QUAVORIX Admin scheduled reports script");
				sw.WriteLine("' Automatically generated on {0}", DateTime.Now);
				sw.WriteLine();

				var script = new StringBuilder();
				for (var i = 0; i < scheduling.ReportsCount; i++)
				{
					var skTypeName = scheduling[i].TypeName;
					// Each report type gets only one Run line, even when it appears with several
					// parameters sets, because GenerateReport loops over every detail row of that
					// type itself.
					if (reportsInserted.Contains(skTypeName))
						continue;

					Trace.Trc("Adding report {0} to script {1}", skTypeName, scriptName);

					// The token places operator code, password hash and schedule code between "[["
					// and "]]", followed directly by the type name. CheckCredentials reads the
					// three fields and requires the type name after "]]". The type name is also
					// passed to EncryptString, and CheckCredentials passes it to DecryptString as
					// well.
					var credentials = "#<Credentials[[" + operatorCode + "," + operatorPwdHash + "," + scheduling.Code + "]]" + skTypeName + ">#";
					credentials = Encryption.EncryptString(credentials, skTypeName);

					var command = " /GenerateReport ";
					command += "ReportFullName=" + skTypeName + " ";
					command += "UserCredentials=" + credentials;

					script.AppendFormat("  ' Execution of report '{0}'\n", scheduling[i].ReportName);
					// "AdminExe" becomes placeholder {0} of the template, and each line calls Run
					// with it joined to the command text.
					script.AppendFormat("  Run {0} & \"{1}\"\n", "AdminExe", command);
					script.AppendLine();

					reportsInserted.Add(skTypeName);
				}

				// Climbs three levels from the executable's path. For example,
				// D:\App\Admin\bin\Admin.exe becomes D:\App\Admin\bin, then D:\App\Admin, then
				// D:\App.
				var fileQUAVORIXPath = Application.ExecutablePath;
				fileQUAVORIXPath = Path.GetDirectoryName(fileQUAVORIXPath);
				fileQUAVORIXPath = Path.GetDirectoryName(fileQUAVORIXPath);
				fileQUAVORIXPath = Path.GetDirectoryName(fileQUAVORIXPath);

				var scriptTemplate = Properties.Resources.SchedulingScript;
				// Format the fileQUAVORIXPath accordingly. i.e. Remove a trailing backslash
				if (fileQUAVORIXPath.EndsWith("/") || fileQUAVORIXPath.EndsWith("\\"))
					fileQUAVORIXPath = fileQUAVORIXPath.Substring(0, fileQUAVORIXPath.Length - 1);

				var scriptFinal = new StringBuilder();
				// The template is used as a composite format string with {0} the executable name,
				// {1} the base path and {2} the Run lines. Any literal braces in it must therefore
				// be doubled.
				scriptFinal.AppendFormat(scriptTemplate, "AdminExe", fileQUAVORIXPath, script);
				sw.WriteLine(scriptFinal);

				sw.WriteLine("' Script generation completed on {0}", DateTime.Now);
			}

			if (!AddToScheduler(scriptName, scheduling, winUser, winPassword, forceReCreate))
			{
				MessageBox.Show(Trl.T("Error configuring Windows Scheduler for script\n{0}", scriptName), Trl.T("Error"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

				return false;
			}

			return true;
		}

		/// <summary>
		/// Returns true without doing anything when there are no detail rows. An existing task with
		/// the same name is kept as it is, triggers included, unless it must be recreated. Since
		/// the name encodes the schedule and time, a changed schedule arrives here under a new name
		/// anyway. Any exception is logged and returns false.
		/// </summary>
		private static bool AddToScheduler(string scriptName, ReportScheduleData scheduling, string winUser, SecureString winPassword, bool forceReCreate)
		{
			if (scheduling.ReportsCount == 0)
				return true;

			try
			{
				var scheduledTaskName = Path.GetFileNameWithoutExtension(scriptName);
				using (var tasks = new ScheduledTasks())
				{
					if (tasks.GetTaskNames(scheduledTaskName).Length != 0)
					{
						// Checks if there's already a task with this name
						var existingTask = tasks.OpenTask(scheduledTaskName);
						// usesPassword is true when RunOnlyIfLoggedOn is set, which is the mode
						// used below when no password is given. The task is therefore recreated
						// when a password is supplied for such a task, or none is supplied for a
						// task created with one. An empty, non-null password with a flagged task
						// is also recreated on every call.
						var usesPassword = (existingTask.Flags & TaskFlags.RunOnlyIfLoggedOn) == TaskFlags.RunOnlyIfLoggedOn;
						existingTask.Close();
						if ((usesPassword && winPassword != null) || (!usesPassword && winPassword == null))
							forceReCreate = true;

						if (!forceReCreate)
							return true;

						Trace.Trc("Forced removal of scheduling task {0}", scheduledTaskName);
						tasks.DeleteTask(scheduledTaskName);

					}

					var task = tasks.CreateTask(scheduledTaskName);

					// A null or empty password makes the task run only while the user is logged
					// on, with no stored password.
					if (winPassword == null || winPassword.Length == 0)
					{
						task.Flags |= TaskFlags.RunOnlyIfLoggedOn;
						task.SetAccountInformation(winUser, (string)null);
					}
					else
					{
						task.SetAccountInformation(winUser, winPassword);
					}

					// The task runs the .vbs script directly.
					task.ApplicationName = SchedulingDirectory + "\\" + scriptName;
					task.Comment = "QUAVORIX Admin scheduled reports";

					if (scheduling.ScheduleType == ScheduleType.Weekly)
					{
						// ScheduleTime is minutes after midnight. For example, 570 gives hour 9
						// and minute 30.
						Trigger trigger = new WeeklyTrigger(
							(short)(scheduling.ScheduleTime / 60),
							(short)(scheduling.ScheduleTime % 60),
							scheduling.ScheduleWeekDays);
						task.Triggers.Add(trigger);
					}
					else
					{
						Trigger trigger = new MonthlyTrigger(
							(short)(scheduling.ScheduleTime / 60),
							(short)(scheduling.ScheduleTime % 60),
							scheduling.ScheduleMonthDays);
						task.Triggers.Add(trigger);
					}

					// The task is saved before being closed; if Save throws, the catch below
					// returns false.
					task.Save();
					task.Close();
				}
			}
			catch (Exception ex)
			{
				Trace.Trc("Exception caught while configuring the scheduler. Exception type: {0}", ex.GetType());
				Trace.Trc("Exception message: {0}", ex.Message);
				return false;
			}
			return true;
		}

		private static bool IsSchedulingActive(string operatorCode, string script, ReportScheduleData[] reports)
		{
			// Uses an exact, case-sensitive comparison against the name expected for each
			// schedule.
			return reports.Any(report => script == GetScheduleFile(operatorCode, report));
		}

		/// <summary>
		/// Returns an empty array when the query yields no table. Each schedule gets its detail
		/// rows, ordered by report_type, attached as a child table before being mapped. Recipients
		/// are not loaded, so MailRecipients stays empty on these objects.
		/// </summary>
		private static ReportScheduleData[] GetScheduledReports(int operatorID)
		{
			var schedulings = Globals.SelectTable($"SELECT * FROM report_scheduling WHERE operator_id = {operatorID} AND host = {SqlHelper.Quote(Environment.MachineName)}");
			if (schedulings == null)
				return new ReportScheduleData[0];

			var list = new ReportScheduleData[schedulings.RecordCount];

			for (var i = 0; i < list.Length; i++)
			{
				var details = Globals.SelectTable($"SELECT * FROM report_scheduling_details WHERE report_scheduling_id = {schedulings.GetRecord(i).ID} ORDER BY report_type");
				if (details != null)
					schedulings.GetRecord(i).AddTable(details);
				list[i] = LocalDatabase.GetRecord<ReportScheduleData>(schedulings.GetRecord(i));
				list[i].AddDetailTables(schedulings.GetRecord(i));
			}

			return list;
		}

		private static string GetScheduleFile(string operatorCode, string forcedExtension)
		{
			return GetScheduleFile(operatorCode, null, forcedExtension);
		}

		[Obsolete("Operator code is now alphanumeric. Use an overload having the operatorCode of type string.")]
		public static string GetScheduleFile(int operatorCode, ReportScheduleData scheduleData)
		{
			return GetScheduleFile(operatorCode.ToString(), scheduleData);
		}

		/// <summary>
		/// With no schedule data, this returns the wildcard pattern "&lt;prefix&gt;*" plus the
		/// extension. Otherwise it returns the code, type, bitmask and time joined by hyphens. For
		/// example, code 3, Weekly (1), schedule 5 and time 570 give "&lt;prefix&gt;3-1-5-570.vbs".
		/// A null or empty forcedExtension means ".vbs".
		/// </summary>
		public static string GetScheduleFile(string operatorCode, ReportScheduleData scheduleData = null, string forcedExtension = null)
		{
			var fileName = GetFileName(operatorCode);
			
			if (scheduleData == null) 
				fileName += "*";
			else
			{
				fileName += Convert.ToInt32(scheduleData.Code) + "-";
				fileName += Convert.ToInt32(scheduleData.ScheduleType) + "-";
				fileName += scheduleData.Schedule + "-";
				fileName += scheduleData.ScheduleTime;

			}
			fileName += !string.IsNullOrEmpty(forcedExtension) ? "." + forcedExtension : ".vbs";
			return fileName;
		}

		/// <summary>
		/// Builds the fixed prefix followed by the database alias, the license id if the license
		/// data has one, and the operator code, each ending in a dot.
		/// </summary>
		private static string GetFileName(string operatorCode)
		{
			var fileName = "QUAVORIX.Sched." + Globals.DbAlias + ".";

			if (Admin.LicenseData.Contains("license_id"))
				fileName += Convert.ToString(Admin.LicenseData["license_id"]) + ".";

			fileName += Convert.ToString(operatorCode) + ".";
			return fileName;
		}

		/// <summary>
		/// Each entry may hold several directories separated by ';'. Relative paths resolve against
		/// the current directory, and missing directories are skipped. Every matching DLL is loaded
		/// until one defines the exact type name. The first hit ends all three loops, and its .dic
		/// file is loaded if it sits next to the DLL.
		/// </summary>
		private Type ScanDirectories(StringCollection directories, string filePattern)
		{
			Type type = null;
			foreach (string directory in directories)
			{
				// A directory on command line might contain additional
				// directories separated by semicolon
				string[] dirArr = directory.Split(';');
				foreach (string dir in dirArr)
				{
					if (!Directory.Exists(Path.GetFullPath(dir)))
						continue;

					foreach (string file in Directory.GetFiles(Path.GetFullPath(dir), filePattern))
					{
						// GetType(string) returns null rather than throwing when the assembly does
						// not define the type. A non-matching DLL stays loaded in the domain.
						type = Assembly.LoadFile(file).GetType(typeName);
						if (type == null)
							continue;

						Trace.Trc("Report type found in assembly {0} ", file);
						string translationFile = Path.ChangeExtension(file, ".dic");
						if (!File.Exists(translationFile))
							break;

						// Load the report's own translations before generating it
						Trl.LoadDictionary(translationFile);
						Trace.Log("Report dictionary {0} loaded", translationFile);
						break;
					}

					if (type != null)
						break;
				}

				if (type != null)
					break;
			}
			return type;
		}

		public void GenerateReport(StringCollection reportDirectories, StringCollection pluginDirectories)
		{
			if (typeName == "")
			{
				Trace.Trc("No report type on the command line. Aborting report generation");
				return;
			}

			Trace.Trc("Generating report {0}", typeName);
			Trace.Trc("Report generation started on {0}", DateTime.Now);

			// Either a token or a USER argument is needed. With USER alone, PASSWORD must verify
			// against the stored hash further down.
			if (operatorCode == "" && credentials == "")
			{
				Trace.Trc("No user information was specified on the command line. Aborting report generation");
				return;
			}

			if (!CheckCredentials())
			{
				Trace.Trc("The provided credentials are not valid");
				return;
			}

			// Try to load type from report directory
			var type = ScanDirectories(reportDirectories, "*Report*.dll");

			// If type is not found, try to load type from plugins directory
			if (type == null)
				type = ScanDirectories(pluginDirectories, "*Plugin*.dll");

			if (type == null)
			{
				Trace.Trc("Cannot load type {0} ", typeName);
				return;
			}

			// The type must implement IScheduledReport, and Activator.CreateInstance below also
			// needs a public parameterless constructor.
			if (!typeof(IScheduledReport).IsAssignableFrom(type))
			{
				Trace.Trc("Report type {0} does not implement IScheduledReport interface", typeName);
				return;
			}

			// operatorCode comes from the token when there is one, otherwise from USER.
			var operatorData = Globals.SelectRecord("SELECT * FROM operators WHERE code = " + SqlHelper.Quote(operatorCode));
			if (operatorData == null)
			{
				Trace.Trc("The specified user '{0}' was not found in the DB", operatorCode);
				return;
			}

			var hash = operatorData["passwd"].ToString();
			// The check passes if the plain PASSWORD verifies against the stored hash with the
			// record ID, or if the hash from the token equals the stored hash exactly. Changing an
			// operator's password therefore invalidates existing tokens until the reports are
			// rescheduled.
			if (
				!Encryption.VerifyHash(operatorPwd, hash, operatorData.ID) &&
				operatorPwdHash != hash
			)
			{
				Trace.Trc("The operator password does not match with the one stored in the DB", operatorCode);
				return;
			}

			// The operator becomes the global operator before the visibility macros are refreshed
			// from its visibility_criteria_id.
			Globals.Operator = operatorData;
			VisibilityAnalyser.RefreshVisibilityMacros(
				Convert.ToString(Globals.Operator["visibility_criteria_id"]),
				Admin.ReadOnlyPricelevelIDs
			);

			// Load operator's language
			int languageHash = SafeConvert.ToInt32(Globals.Operator["language"]);
			// A language value of 0 keeps the current language.
			if (languageHash != 0)
				Trl.SetOperatorLanguage(Trl.HashToLanguageCode(languageHash));

			// Retrieve the report information to be generated
			operatorData = Globals.SelectRecord($"SELECT * FROM report_scheduling WHERE operator_id = {operatorData.ID} AND code = {schedulingCode} AND host = {SqlHelper.Quote(Environment.MachineName)}");
			if (operatorData == null)
			{
				Trace.Trc("No scheduling information found with scheduling code {0}, user {1} on host {2} ",
					schedulingCode, operatorCode, Environment.MachineName);
				return;
			}

			// Only the detail rows for this report type are loaded; each row is one run with its
			// own parameters set.
			var reportDetails = Globals.SelectTable($"SELECT * FROM report_scheduling_details WHERE report_scheduling_id = {operatorData.ID} AND report_type = {SqlHelper.Quote(typeName)} ORDER BY report_name, parameters_set");
			if (reportDetails == null || reportDetails.RecordCount == 0)
			{
				Trace.Trc("Report '{0}' was not included in scheduling having code {1} ", typeName, schedulingCode);
				return;
			}

			operatorData.AddTable(reportDetails);

			// When there are no recipient rows, MailRecipients stays an empty list.
			var recipients = Globals.SelectTable($"SELECT * FROM report_scheduling_recip WHERE report_scheduling_id = {operatorData.ID} ");
			if (recipients != null && recipients.RecordCount != 0)
				operatorData.AddTable(recipients);

			var details = LocalDatabase.GetRecord<ReportScheduleData>(operatorData);
			details.AddDetailTables(operatorData);

			// Instantiate the report given type's name
			var report = (IScheduledReport)Activator.CreateInstance(type);

			for (int rt = 0; rt < details.ReportsCount; rt++)
			{
				Trace.Trc("Generating report {0} using parameters set '{1}'", typeName, details[rt].ParametersSetName);
				report.ReportParameters = details[rt].ParametersSetName;

				// For example, a Weeks lower bound of 2 gives a FromDate 14 days back, and an
				// upper bound of 0 gives today.
				report.FromDate = RelativeDate(details.TimeUnitLB, details.TimeLowerBound);
				report.ToDate = RelativeDate(details.TimeUnitUB, details.TimeUpperBound);

				if (details.Action == ReportScheduler.ScheduleAction.Print)
				{
					// Uses the printer defined in `report_scheduling.printer_name`
					report.Print(details.Printer);
				}
				else
				{
					// Uses the recipients defined in `report_scheduling_recip` and the SMTP parameters defined in `report_scheduling`
					var extendedData = new SmtpExtendedData { 
						MainSender = details.MailSender, 
						SmtpServer = details.SmtpServer
					};
					// A port of 0 or less leaves SmtpExtendedData's own default port.
					if (details.SmtpPort > 0)
						extendedData.SmtpPort = details.SmtpPort;

					extendedData.SmtpUserName = details.SmtpUserName;
					extendedData.SmtpPassword = details.SmtpPassword;
					extendedData.EnableSSL = details.EnableSSL;

					extendedData.Subject = Trl.T("Scheduled report:") + " " + details.Description + " (" + details[rt].ReportName + ")";
					
					report.SendByMail(extendedData, details.MailRecipients);
				}
			}
		}

		/// <summary>
		/// Returns true with no token, which is the USER/PASSWORD path. Otherwise it decrypts the
		/// token and requires the type name straight after the first "]]", with exactly three
		/// comma-separated fields inside. For example,
		/// "#&lt;Credentials[[OP1,abc,4]]Ns.SalesReport&gt;#" has "[[" at 13 and "]]" at 24. The
		/// type is read from 26, and Substring(15, 9) gives "OP1,abc,4".
		/// </summary>
		private bool CheckCredentials()
		{
			if (credentials == "")
				return true;

			credentials = Encryption.DecryptString(credentials, out _, typeName);
			var ownerStart = credentials.IndexOf("[[", StringComparison.Ordinal);
			var ownerEnd = credentials.IndexOf("]]", StringComparison.Ordinal);

			if (ownerStart == -1 || ownerEnd == -1 || ownerEnd < ownerStart)
				return false;

			// Guards the Substring below from reading past the end when the text after "]]" is
			// shorter than the type name.
			if (credentials.Length < ownerEnd + 2 + typeName.Length)
				return false;

			if (credentials.Substring(ownerEnd + 2, typeName.Length) != typeName)
				return false;

			var split = credentials.Substring(ownerStart + 2, ownerEnd - ownerStart - 2).Split(',');
			if (split.Length != 3)
				return false;

			operatorCode = split[0];
			operatorPwdHash = split[1];
			schedulingCode = SafeConvert.ToInt32(split[2]);

			return true;
		}

		/// <summary>
		/// A quantity of 0 returns today at midnight. Otherwise the value goes that many units
		/// back, or forward for a negative quantity, and the time of day is dropped. AddMonths
		/// clamps to the month's end, so one month back from 31 March is the last day of February.
		/// </summary>
		private static DateTime RelativeDate(TimeUnit unit, int quantity)
		{
			if (quantity == 0)
				return DateTime.Now.Date;

			DateTime time;
			switch (unit)
			{
				case TimeUnit.Weeks:
					time = DateTime.Now.AddDays(-7 * quantity);
					break;
				case TimeUnit.Months:
					time = DateTime.Now.AddMonths(-1 * quantity);
					break;
				default:
					time = DateTime.Now.AddDays(-1 * quantity);
					break;
			}
			return time.Date;
		}


		/// <summary>
		/// Returns an assembly already loaded with exactly the requested full name. Returning null
		/// lets resolution fail as it normally would.
		/// </summary>
		private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
		{
			foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
				if (assembly.FullName == args.Name)
					return assembly;
			return null;
		}


	}

	/// <summary>
	/// Associates a report to the parameters set designed in report_scheduling_details table
	/// When a parameter set name is not provided, the report instance is configured with an empty string
	///  before being run.
	/// </summary>
	public class ReportDetailData
	{
		public readonly string ReportName;
		public readonly string TypeName;
		public readonly string ParametersSetName;

		/// <summary>
		/// Every field defaults to an empty string so that a missing column never leaves null.
		/// </summary>
		public ReportDetailData()
		{
			ParametersSetName = string.Empty;
			ReportName = string.Empty;
			TypeName = string.Empty;
		}

		/// <summary>
		/// A missing column keeps its empty default. Convert.ToString turns a DBNull name or type
		/// into an empty string, and a DBNull parameters_set is skipped explicitly.
		/// </summary>
		public ReportDetailData(DbData.DbDataRecord record) : this()
		{
			if (record.FieldPresent("report_name"))
				ReportName = Convert.ToString(record["report_name"]);
			if (record.FieldPresent("report_type"))
				TypeName = Convert.ToString(record["report_type"]);
			if (record.FieldPresent("parameters_set") && record["parameters_set"] != DBNull.Value)
				ParametersSetName = Convert.ToString(record["parameters_set"]);
		}
	}

	/// <summary>
	/// The DbField attributes name the report_scheduling columns that LocalDatabase.GetRecord maps
	/// into these fields. AddDetailTables then fills in the recipients and detail rows from the
	/// child tables.
	/// </summary>
	public class ReportScheduleData
	{
		/// <summary>
		/// The unit for the lower bound, paired with timeLowerBound; the upper bound has its own
		/// unit column.
		/// </summary>
		[DbField("time_unit")]
		private readonly ReportScheduler.TimeUnit timeUnitLB;
		[DbField("time_unit_ub")]
		private readonly ReportScheduler.TimeUnit timeUnitUB;
		[DbField("time_lower_bound")]
		private readonly int timeLowerBound;
		[DbField("time_upper_bound")]
		private readonly int timeUpperBound;
		[DbField("printer_name")]
		private readonly string printer;
		[DbField("operator_id")]
		private readonly int operatorID;
		[DbField("schedule_type")]
		private readonly ReportScheduler.ScheduleType scheduleType;
		/// <summary>
		/// A day bitmask. For weekly schedules the low seven bits are cast to DaysOfTheWeek; for
		/// monthly schedules bit i stands for day i + 1.
		/// </summary>
		[DbField("schedule")]
		private readonly int schedule;
		/// <summary>
		/// Minutes after midnight.
		/// </summary>
		[DbField("schedule_time")]
		public readonly int ScheduleTime;
		[DbField("code")]
		public readonly int Code;
		[DbField("description")]
		public readonly string Description;
		[DbField("host")]
		public readonly string Host;
		[DbField("schedule_action")]
		public readonly ReportScheduler.ScheduleAction Action;
		[DbField("mail_sender")]
		public string MailSender = "";
		[DbField("smtp_server")]
		public readonly string SmtpServer;
		[DbField("smtp_username")]
		public string SmtpUserName = "";
		[DbField("smtp_password")]
		public string SmtpPassword = "";
		[DbField("smtp_port")]
		public int SmtpPort;
		[DbField("enable_ssl")]
		public bool EnableSSL;
		public readonly List<string> MailRecipients;
		
		private readonly List<ReportDetailData> details;

		/// <summary>
		/// Counts detail rows. Zero makes WriteScript skip the schedule.
		/// </summary>
		public int ReportsCount
		{
			get { return details == null ? 0 : details.Count; }
		}   

		/// <summary>
		/// With these defaults, the report range runs from yesterday (lower bound 1 day) to today
		/// (upper bound 0).
		/// </summary>
		public ReportScheduleData()
		{
			operatorID = 0;
			timeUnitLB = timeUnitUB = ReportScheduler.TimeUnit.Days;
			printer = string.Empty;
			timeLowerBound = 1;
			timeUpperBound = 0;
			scheduleType = ReportScheduler.ScheduleType.Weekly;
			ScheduleTime = 0;
			schedule = 0;
			Code = 0;
			Host = string.Empty;
			Action = ReportScheduler.ScheduleAction.Print;
			MailSender = string.Empty;
			SmtpServer = string.Empty;
			SmtpUserName = string.Empty;
			SmtpPassword = string.Empty;
			Description = string.Empty;

			MailRecipients = new List<string>();
			details = new List<ReportDetailData>();
		}
		
		/// <summary>
		/// Appends rather than replaces, so calling it twice on the same record duplicates
		/// recipients and details.
		/// </summary>
		public void AddDetailTables(DbData.DbDataRecord record)
		{
			if (record.GetTable("report_scheduling_recip") != null)
				foreach (DbData.DbDataRecord rec in record.GetTable("report_scheduling_recip"))
					MailRecipients.Add(rec["mail_recipient"].ToString());

			if (record.GetTable("report_scheduling_details") != null)
				foreach (DbData.DbDataRecord rec in record.GetTable("report_scheduling_details"))
					details.Add(new ReportDetailData(rec));
		}

		public string Printer
		{
			get { return printer; }
		}

		public ReportScheduler.TimeUnit TimeUnitLB
		{
			get { return timeUnitLB; }
		}

		public ReportScheduler.TimeUnit TimeUnitUB
		{
			get { return timeUnitUB; }
		}

		public int TimeLowerBound
		{
			get { return timeLowerBound; }
		}

		public int TimeUpperBound
		{
			get { return timeUpperBound; }
		}

		public int OperatorID
		{
			get { return operatorID; }
		}

		public ReportScheduler.ScheduleType ScheduleType
		{
			get { return scheduleType; }
		}

		public string ScheduleTimeString
		{
			get
			{
				// For example, 570 gives "09:30".
				return (ScheduleTime/60).ToString("00") + ":" + (ScheduleTime%60).ToString("00");
			}
		}

		public int Schedule
		{
			get { return schedule; }
		}

		/// <summary>
		/// Weekly schedules list each set bit among the low seven as its DaysOfTheWeek name, cut to
		/// three upper-case letters. Monthly schedules list the day numbers, so a bitmask of 5
		/// gives "1,3". The parts are joined by commas.
		/// </summary>
		public string ScheduleString
		{
			get
			{
				var s = "";
				if (scheduleType == ReportScheduler.ScheduleType.Weekly)
				{
					for (var i = 0; i < 7; i++)
					{
						var h = Convert.ToInt32(Math.Pow(2, i));
						if ((schedule & h) != 0)
						{
							if (s != "") s += ",";
							s += ((DaysOfTheWeek)(short)h).ToString().ToUpper().Substring(0, 3);
						}
					}
				}
				else
				{
					for (var i = 0; i < 31; i++)
					{
						var h = Convert.ToInt32(Math.Pow(2, i));
						if ((schedule & h) != 0)
						{
							if (s != "") s += ",";
							s += (i + 1).ToString();
						}
					}
				}
				return s;
			}
		    
		}

		public DaysOfTheWeek ScheduleWeekDays
		{
			// The cast to short drops any bits above the lowest sixteen.
			get { return (DaysOfTheWeek)(short)schedule; }
		}

		/// <summary>
		/// Converts the bitmask to day numbers; for example, 5 gives [1, 3]. Bit 30 is the highest
		/// tested, and 2^30 still fits in an int.
		/// </summary>
		public int[] ScheduleMonthDays
		{
			get
			{
				var l = new List<int>();
				for (var i = 0; i < 31; i++)
				{
					var h = Convert.ToInt32(Math.Pow(2, i));
					if ((schedule & h) != 0)
						l.Add(i + 1);
				}
				return l.ToArray();
			}
		}

		/// <summary>
		/// Returns null for an index out of range instead of throwing.
		/// </summary>
		public ReportDetailData this[int index]
		{
			get
			{
				if (index < 0 || index >= details.Count)
					return null;

				return details[index];
			}
		}
	}
}
