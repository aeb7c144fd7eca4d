using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;
using QUAVORIX.DbHelper;

namespace QUAVORIX.ServerService
{
    /// <summary>
    /// The installer that /install and /uninstall (ManagedInstallerClass) find in the program: the
    /// service under the name /install /name:xxx saved (QUAVORIX.ServerService without one, as
    /// ServerService names itself), run as LocalSystem and started with Windows.
    /// </summary>
    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        public ProjectInstaller()
        {
            string serviceName = ServiceSupport.GetServiceName("QUAVORIX.ServerService");
            Installers.Add(new ServiceProcessInstaller { Account = ServiceAccount.LocalSystem });
            Installers.Add(new ServiceInstaller { ServiceName = serviceName, DisplayName = serviceName, StartType = ServiceStartMode.Automatic });
        }
    }
}
