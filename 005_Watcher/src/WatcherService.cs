using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace Watcher
{
    /// <summary>
    /// The Windows service "WatcherService" that runs the AudioFileWatcher; the converter, the
    /// first installer and the uninstaller control it by that name.
    /// </summary>
    public class WatcherService : ServiceBase
    {
        private readonly AudioFileWatcher watcher = new AudioFileWatcher();

        public WatcherService()
        {
            ServiceName = "WatcherService";
            CanPauseAndContinue = true;
        }

        protected override void OnStart(string[] args)
        {
            watcher.Start();
        }

        protected override void OnStop()
        {
            watcher.Stop();
        }

        protected override void OnContinue()
        {
            watcher.Resume();
        }

        public static void Main()
        {
            ServiceBase.Run(new WatcherService());
        }
    }

    /// <summary>What installutil installs: the service "WatcherService", started automatically.</summary>
    [RunInstaller(true)]
    public class WatcherServiceInstaller : Installer
    {
        public WatcherServiceInstaller()
        {
            Installers.Add(new ServiceProcessInstaller { Account = ServiceAccount.LocalSystem });
            Installers.Add(new ServiceInstaller { ServiceName = "WatcherService", StartType = ServiceStartMode.Automatic });
        }
    }
}
