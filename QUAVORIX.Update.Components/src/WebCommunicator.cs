/*
 * Sends GET requests to the update server and returns the answers for the available version, the
 * file list and the package configuration, and it also saves single files to disk. Every request
 * sends the program, client and alias identifiers, and all except the configuration request also
 * send the current version and the installed framework list. Each entry point first makes the
 * Updater's ServerUrl end with a slash, changing that Updater. DownloadFile retries a single file
 * until its CRC matches.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.IO.Compression;

namespace QUAVORIX.Update.Components
{
	internal class WebCommunicator
	{
		public static string GetAvailableVersionStr(Updater updater)
		{
			// This changes the Updater's own ServerUrl, so the slash stays for later requests.
			if (!updater.ServerUrl.EndsWith("/"))
			{
				updater.ServerUrl += "/";
			}

			string getVersion = "?request=GET_VERSION";
			getVersion += string.Format("&program_id={0}", EncodeQueryValue(updater.ProgramIdentification));
			getVersion += string.Format("&client_id={0}", EncodeQueryValue(updater.ClientIdentification));
			getVersion += string.Format("&alias={0}", EncodeQueryValue(updater.AliasName));
			getVersion += string.Format("&version={0}", EncodeQueryValue(updater.CurrentProgramVersion));
			getVersion += string.Format("&fw={0}", EncodeQueryValue(FrameworkChecker.GetInstalledFrameworkList()));

			return GetStringAnswer(updater.ServerUrl + getVersion);
		}

		public static string GetUpdateList(Updater updater)
		{
			if (!updater.ServerUrl.EndsWith("/"))
			{
				updater.ServerUrl += "/";
			}

			string answer = "?request=GET_FILELIST";
			answer += string.Format("&program_id={0}", EncodeQueryValue(updater.ProgramIdentification));
			answer += string.Format("&client_id={0}", EncodeQueryValue(updater.ClientIdentification));
			answer += string.Format("&alias={0}", EncodeQueryValue(updater.AliasName));
			answer += string.Format("&version={0}", EncodeQueryValue(updater.CurrentProgramVersion));
			answer += string.Format("&fw={0}", EncodeQueryValue(FrameworkChecker.GetInstalledFrameworkList()));
			
			return GetStringAnswer(updater.ServerUrl + answer);
		}

		public static string GetConfiguration(Updater updater)
		{
			if (!updater.ServerUrl.EndsWith("/"))
			{
				updater.ServerUrl += "/";
			}

			string answer = "?request=GET_UPDATE_CONFIG";
			answer += string.Format("&program_id={0}", EncodeQueryValue(updater.ProgramIdentification));
			answer += string.Format("&client_id={0}", EncodeQueryValue(updater.ClientIdentification));
			answer += string.Format("&alias={0}", EncodeQueryValue(updater.AliasName));

			return GetStringAnswer(updater.ServerUrl + answer);
		}

		private static void DowloadBinaryFile(DownloadFile file, Updater updater)
		{
			if (!updater.ServerUrl.EndsWith("/"))
			{
				updater.ServerUrl += "/";
			}

			string answer = "?request=GET_FILE";
			answer += string.Format("&program_id={0}", EncodeQueryValue(updater.ProgramIdentification));
			answer += string.Format("&client_id={0}", EncodeQueryValue(updater.ClientIdentification));
			answer += string.Format("&alias={0}", EncodeQueryValue(updater.AliasName));
			answer += string.Format("&version={0}", EncodeQueryValue(updater.CurrentProgramVersion));
			answer += string.Format("&fw={0}", EncodeQueryValue(FrameworkChecker.GetInstalledFrameworkList()));

			// EscapeDataString also encodes the separators in ServerFilePath, so the whole
			// relative path forms one URL segment before the query: bin\a.dll becomes bin%5Ca.dll.
			var request = (HttpWebRequest)WebRequest.Create(updater.ServerUrl + Uri.EscapeDataString(file.ServerFilePath) + "/" + answer);
			request.Method = "GET";

			// The body is decompressed only when the response Content-Type is exactly
			// application/gzip; any other type is written as received.
			request.Accept = "gzip";

			var webResponse = (HttpWebResponse)request.GetResponse();
			var stream = webResponse.GetResponseStream();
			if (stream != null)
			{
				using (var input = webResponse.ContentType == "application/gzip" ? new GZipStream(stream, CompressionMode.Decompress) : stream)
				{
					// FileMode.Create creates the cached file or truncates an existing one.
					using (var output = new FileStream(file.LocalFilePath, FileMode.Create))
					{
						input.CopyTo(output);
					}
				}
			}
		}

		/// <summary>
		/// Deletes any existing copy first, clearing its attributes so a read-only file can be
		/// removed. At most four attempts are made, with attemptsCount 0 to 3: exceptions in the
		/// first three are swallowed and the fourth is rethrown, while four CRC mismatches return
		/// false.
		/// </summary>
		internal static bool DownloadFile(DownloadFile file, Updater updater)
		{
			if (File.Exists(file.LocalFilePath))
			{
				File.SetAttributes(file.LocalFilePath, FileAttributes.Normal);
				File.Delete(file.LocalFilePath);
			}

			bool fileDownloaded = false;
			int attemptsCount = 0;
			do
			{
				try
				{
					DowloadBinaryFile(file, updater);
					var lFile = new System.IO.FileInfo(file.LocalFilePath);
					// Stamping the server time on the file lets the age check in AnalyzeXMLNodes
					// treat it as current the next time the list is parsed.
					if (file.ServerModifiedTime != DateTime.MinValue)
					{
						lFile.CreationTime = file.ServerModifiedTime;
						lFile.LastWriteTime = file.ServerModifiedTime;
					}
					fileDownloaded = UpdaterUtilities.FileCRC(lFile) == file.ServerFileCRC;
				}
				catch (Exception e)
				{
					e.ToString();
					if (attemptsCount >= 3)
					{
						throw;
					}
				}
				attemptsCount++;
			} while (!fileDownloaded && attemptsCount <= 3);
			return fileDownloaded;
		}

		/// <summary>
		/// A null value becomes an empty string through string.Format before escaping.
		/// </summary>
		private static string EncodeQueryValue(object value)
		{
			return Uri.EscapeDataString(string.Format("{0}", value));
		}

		private static string GetResponseString(HttpWebResponse response)
		{
			using (var reader = new StreamReader(response.GetResponseStream(), System.Text.Encoding.UTF8))
			{
				return reader.ReadToEnd();
			}
		}

		/// <summary>
		/// GetResponse throws WebException for error statuses, which RetrieveFileInfo catches; the
		/// body is read as UTF-8.
		/// </summary>
		private static string GetStringAnswer(string fileUrl)
		{
			var request = (HttpWebRequest)WebRequest.Create(fileUrl);
			request.Method = "GET";
			var webResponse = (HttpWebResponse)request.GetResponse();
			var response = GetResponseString(webResponse);
			webResponse.Close();
			return response;
		}
	}
}
