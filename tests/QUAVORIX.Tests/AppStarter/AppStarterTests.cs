using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml;
using QUAVORIX.Update.Components;
using Xunit;

namespace QUAVORIX.Tests
{
    /// <summary>
    /// Runs the built QUAVORIX.AppStarter.exe in a folder of its own, with AppStarterProbe.exe as
    /// the program it launches (the probe writes its arguments to out=FILE and exits with exit=N).
    /// </summary>
    public class AppStarterTests : IDisposable
    {
        private static readonly string BinFolder = Path.GetDirectoryName(typeof(AppStarterTests).Assembly.Location);
        private static readonly string Probe = Path.Combine(BinFolder, "AppStarterProbe.exe");
        private readonly string root = Path.Combine(Path.GetTempPath(), "appstarter-" + Guid.NewGuid().ToString("N"));

        public AppStarterTests()
        {
            // The AppStarter's own output folder: <repo>/QUAVORIX.AppStarter/bin/<configuration>.
            string starterBin = Path.GetFullPath(Path.Combine(BinFolder, "..", "..", "..", "..", "QUAVORIX.AppStarter", "bin", Path.GetFileName(BinFolder)));
            Directory.CreateDirectory(root);
            foreach (string file in Directory.GetFiles(starterBin).Where(f => f.EndsWith(".dll") || f.EndsWith(".exe") || f.EndsWith(".exe.config")))
                File.Copy(file, Path.Combine(root, Path.GetFileName(file)));
        }

        public void Dispose()
        {
            try { Directory.Delete(root, true); } catch (IOException) { }
        }

        private string At(string relative) => Path.Combine(root, relative);

        private static void WriteConfig(string file, string version, string parameters)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, $"<config><exe-name>AppStarterProbe.exe</exe-name><version>{version}</version>" +
                                    $"<parameters>{parameters}</parameters><keep-old-versions>2</keep-old-versions></config>");
        }

        private static void PlaceProbe(string file)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.Copy(Probe, file, true);
        }

        private Process StartAppStarter(string arguments = "")
        {
            bool mono = Type.GetType("Mono.Runtime") != null;
            string exe = At("QUAVORIX.AppStarter.exe");
            var info = new ProcessStartInfo(mono ? "mono" : exe, (mono ? "\"" + exe + "\" " : "") + arguments)
            {
                WorkingDirectory = root,
                UseShellExecute = false
            };
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            return Process.Start(info);
        }

        private static void WaitForExit(Process process)
        {
            if (!process.WaitForExit(60000))
            {
                process.Kill();
                Assert.Fail("The AppStarter did not end within 60 s");
            }
        }

        private static void WaitForFile(string file)
        {
            for (int i = 0; i < 600 && !File.Exists(file); i++)
                Thread.Sleep(100);
            Assert.True(File.Exists(file), file + " was not written");
            Thread.Sleep(200);
        }

        private string ConfiguredVersion()
        {
            var doc = new XmlDocument();
            doc.Load(At("versioninfo.config"));
            return doc.SelectSingleNode("config/version").InnerText;
        }

        [Fact]
        public void LaunchesTheConfiguredVersionWithItsParametersAndKeepsTheNewestVersions()
        {
            WriteConfig(At("versioninfo.config"), "1.0.0", $"exit=0 out={At("args.txt")}");
            PlaceProbe(At("Executables/1.0.0/AppStarterProbe.exe"));
            Directory.CreateDirectory(At("Executables/0.9.0"));
            Directory.CreateDirectory(At("Executables/0.9.5"));

            using (Process starter = StartAppStarter("hello \"a b\""))
                WaitForExit(starter);

            string[] args = File.ReadAllLines(At("args.txt"));
            Assert.Equal(new[] { "exit=0", $"out={At("args.txt")}" }, args.Take(2));
            Assert.StartsWith("/starterversion:", args[2]);
            Assert.Equal("/starterfilename:" + At("QUAVORIX.AppStarter.exe"), args[3]);
            Assert.Equal(new[] { "hello", "a b" }, args.Skip(4));
            Assert.Equal(new[] { "0.9.5", "1.0.0" }, Directory.GetDirectories(At("Executables")).Select(Path.GetFileName).OrderBy(n => n));
        }

        [Fact]
        public void ExitCodeOneAppliesThePendingUpdateAndRelaunches()
        {
            WriteConfig(At("versioninfo.config"), "1.0.0", $"exit=1 out={At("run1.txt")} waitfor={At("go")}");
            PlaceProbe(At("Executables/1.0.0/AppStarterProbe.exe"));

            using (Process starter = StartAppStarter())
            {
                // The update arrives while the program runs, as the program's updater leaves it.
                WaitForFile(At("run1.txt"));
                WriteConfig(At("versioninfo.config.tpv4_upd"), "Debug", $"exit=0 out={At("run2.txt")}");
                PlaceProbe(At("Executables/Debug/AppStarterProbe.exe.tpv4_upd"));
                File.WriteAllText(At("go"), "");
                WaitForExit(starter);
            }

            Assert.Contains("exit=0", File.ReadAllLines(At("run2.txt")));
            Assert.Equal("Debug", ConfiguredVersion());
            Assert.True(File.Exists(At("Executables/Debug/AppStarterProbe.exe")));
            Assert.False(File.Exists(At("versioninfo.config.tpv4_upd")));
            Assert.Contains("<version>1.0.0</version>", File.ReadAllText(At("UpdateCache/backup/1.0.0/versioninfo.config")));
        }

        [Fact]
        public void AnUpdatePendingAtStartIsAppliedAndItsVersionLaunched()
        {
            WriteConfig(At("versioninfo.config"), "1.0.0", $"exit=0 out={At("old.txt")}");
            PlaceProbe(At("Executables/1.0.0/AppStarterProbe.exe"));
            // The update was left by the program's updater before this start.
            WriteConfig(At("versioninfo.config.tpv4_upd"), "Debug", $"exit=0 out={At("new.txt")}");
            PlaceProbe(At("Executables/Debug/AppStarterProbe.exe.tpv4_upd"));

            using (Process starter = StartAppStarter())
                WaitForExit(starter);

            Assert.Equal("Debug", ConfiguredVersion());
            Assert.True(File.Exists(At("new.txt")), "the updated version was not launched");
            Assert.False(File.Exists(At("old.txt")));
        }

        [Fact]
        public void UnknownExitCodeRestoresTheBackupAndRestarts()
        {
            WriteConfig(At("versioninfo.config"), "Debug", $"exit=5 out={At("failed.txt")}");
            PlaceProbe(At("Executables/Debug/AppStarterProbe.exe"));
            WriteConfig(At("UpdateCache/backup/1.0.0/versioninfo.config"), "1.0.0", $"exit=0 out={At("restored.txt")}");
            PlaceProbe(At("UpdateCache/backup/1.0.0/Executables/1.0.0/AppStarterProbe.exe"));

            using (Process starter = StartAppStarter())
                WaitForExit(starter);
            // The restore hands over to a new AppStarter, which starts the restored version.
            WaitForFile(At("restored.txt"));

            Assert.True(File.Exists(At("failed.txt")));
            Assert.Equal("1.0.0", ConfiguredVersion());
            Assert.False(Directory.Exists(At("UpdateCache/backup/1.0.0")));
            Assert.Contains("<Version>1.0.0</Version>", File.ReadAllText(At("UpdateCache/StopUpdate.upd")));
        }

        [Fact]
        public void ARestoreThatCannotCopyAFileKeepsTheBackup()
        {
            WriteConfig(At("versioninfo.config"), "Debug", $"exit=5 out={At("failed.txt")}");
            PlaceProbe(At("Executables/Debug/AppStarterProbe.exe"));
            WriteConfig(At("UpdateCache/backup/1.0.0/versioninfo.config"), "1.0.0", $"exit=0 out={At("restored.txt")}");
            PlaceProbe(At("UpdateCache/backup/1.0.0/Executables/1.0.0/AppStarterProbe.exe"));
            // A folder stands where the current settings.ini is to be set aside, so it cannot be restored.
            File.WriteAllText(At("UpdateCache/backup/1.0.0/settings.ini"), "old");
            File.WriteAllText(At("settings.ini"), "new");
            Directory.CreateDirectory(At("settings.ini.tpv4_bku"));

            using (Process starter = StartAppStarter())
            {
                WaitForFile(At("failed.txt"));
                // The failed restore is shown in a message box, which waits for the operator.
                if (!starter.WaitForExit(5000))
                    starter.Kill();
            }

            Assert.True(File.Exists(At("UpdateCache/backup/1.0.0/Executables/1.0.0/AppStarterProbe.exe")), "the backup was deleted");
        }

        [Fact]
        public void FetchesAnUpdateFromTheUpdateServerAndHandsOverOnExitCodeTwo()
        {
            string dist = At("dist");
            WriteConfig(Path.Combine(dist, "versioninfo.config"), "Debug", $"exit=0 out={At("fetched.txt")}");
            PlaceProbe(Path.Combine(dist, "Executables/Debug/AppStarterProbe.exe"));
            WriteConfig(At("versioninfo.config"), "1.0.0", $"exit=2 out={At("run1.txt")} waitfor={At("go")}");
            PlaceProbe(At("Executables/1.0.0/AppStarterProbe.exe"));

            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            string url = $"http://127.0.0.1:{((IPEndPoint)port.LocalEndpoint).Port}/";
            port.Stop();
            using (Process starter = StartAppStarter())
            {
                // While version 1.0.0 runs, its updater fetches the new version from the server.
                WaitForFile(At("run1.txt"));
                using (var server = new QUAVORIX.Stubs.UpdateServer.UpdateServer(dist, url))
                using (var updater = new Updater(At("Executables/1.0.0"), "1.0.0") { ServerUrl = url, ProgramIdentification = "QUAVORIX_FrontEnd" })
                {
                    server.Start();
                    Assert.True(updater.CheckForUpdates());
                    Assert.Equal("Debug", updater.AvailableProgramVersion);
                    // Without a new AppStarter in the update the updater asks only for a restart;
                    // the program here still ends with exit code 2 (hand over to the AppStarter).
                    Assert.Equal(UpdateResult.RestartRequired, updater.DownloadNewVersionSync());
                }
                Assert.Equal(File.ReadAllBytes(Probe), File.ReadAllBytes(At("Executables/Debug/AppStarterProbe.exe.tpv4_upd")));
                Assert.True(File.Exists(At("versioninfo.config.tpv4_upd")));
                File.WriteAllText(At("go"), "");
                WaitForExit(starter);
            }
            // Exit code 2: the update is applied and a new AppStarter starts the new version.
            WaitForFile(At("fetched.txt"));
            Assert.Equal("Debug", ConfiguredVersion());
        }

        /// <summary>
        /// The README's AppStarter commands: the built till copied into Executables/Debug, its ini
        /// beside the AppStarter (the till's data root, two folders above it), the AppStarter's own
        /// versioninfo.config. The till it starts reads that ini (its trace lists it).
        /// </summary>
        [Fact]
        public void StartsTheTillWhichReadsTheIniBesideIt()
        {
            string starterBin = Path.GetFullPath(Path.Combine(BinFolder, "..", "..", "..", "..", "QUAVORIX.AppStarter", "bin", Path.GetFileName(BinFolder)));
            File.Copy(Path.Combine(starterBin, "versioninfo.config"), At("versioninfo.config"));
            QUAVORIX.Tests.Till.CoordinatorFixture.CopyFolder(QUAVORIX.Tests.Till.CoordinatorFixture.FindTill(), At("Executables/Debug"));
            File.Copy(Path.Combine(starterBin, "..", "..", "..", "QUAVORIX.FrontEnd", "config", "QUAVORIX.FrontEnd.ini"), At("QUAVORIX.FrontEnd.ini"));
            Process starter = StartAppStarter();
            try
            {
                Assert.True(SpinWait.SpinUntil(() => Directory.Exists(At("Traces")) && Directory.GetFiles(At("Traces")).Any(f =>
                    new StreamReader(new FileStream(f, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)).ReadToEnd().Contains("Ini configuration:")), 120000), "the till read no ini");
            }
            finally
            {
                // The AppStarter first (it would start the till again), then the till it started.
                var children = Process.Start(new ProcessStartInfo("pgrep", "-P " + starter.Id) { UseShellExecute = false, RedirectStandardOutput = true });
                string tills = children.StandardOutput.ReadToEnd();
                starter.Kill();
                foreach (string id in tills.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
                    Process.GetProcessById(int.Parse(id)).Kill();
            }
        }
    }
}
