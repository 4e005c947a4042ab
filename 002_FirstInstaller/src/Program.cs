/*
 * Installs a shell extension for a tool whose executable path is passed as the first command-line
 * argument. Main passes that path to DoAdminTask, which runs these steps in order: record the path
 * in the registry, make sure an empty list file exists, install and start a watcher service found
 * next to the tool, and add context-menu entries through Register. Errors are printed to the
 * console instead of being thrown, and the service steps catch their own errors so the menu
 * entries are still added.
 */
using System;
using System.Diagnostics;
using Microsoft.Win32;
using System.IO;
using System.ServiceProcess;

namespace FirstInstaller
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                // With no argument, args[0] throws IndexOutOfRangeException; it is caught below
                // and only its message is printed.
                DoAdminTask(args[0]);
            }
            catch (Exception ee)
            {
                Console.WriteLine(ee.Message);
            }
        }

        private static void DoAdminTask(string path)
        {
            try
            {
                // The key is opened writable (true) because a subkey may be created under it,
                // which needs rights to write the machine hive.
                RegistryKey localKey = Registry.LocalMachine.OpenSubKey("Software", true);
                RegistryKey productKey;
                // The path is written only when the product key does not exist yet, so rerunning
                // with another tool path leaves the first one in place. Each key opened is closed
                // once used.
                RegistryKey product = localKey.OpenSubKey("X Audio Converter");
                if (product == null)
                {
                    productKey = localKey.CreateSubKey("X Audio Converter");
                    RegistryKey registerKey = productKey.CreateSubKey("Register");
                    registerKey.SetValue("Path", path);
                    registerKey.Close();
                    productKey.Close();
                }
                else
                    product.Close();
                localKey.Close();
                // The list file is created empty only when it is missing, so an existing list
                // keeps its contents.
                string listFile = System.Environment.GetFolderPath( Environment.SpecialFolder.CommonApplicationData) + @"\X Audio Converter\XAC_Files.txt";
                if (!File.Exists(listFile))
                {
                    System.IO.Directory.CreateDirectory( System.Environment.GetFolderPath( Environment.SpecialFolder.CommonApplicationData) + @"\X Audio Converter\");
                    // CreateText returns an open writer; disposing it at once releases the handle
                    // and leaves a zero-length file.
                    File.CreateText(listFile).Dispose();
                }

                // Install windows service

                try
                {
                    ProcessStartInfo installInfo = new ProcessStartInfo();
                    installInfo.UseShellExecute = true;
                    installInfo.WorkingDirectory = System.Environment.CurrentDirectory;
                    // For a path C:\App\tool.exe this runs C:\App\FirstInstaller\installutil.exe
                    // with "C:\App\WatcherService.exe" as its argument; char 34 is the double
                    // quote, so a path with spaces stays one argument.
                    installInfo.FileName = Path.Combine(Path.GetDirectoryName(path), "FirstInstaller") + @"\installutil.exe";
                    String servicePath = System.IO.Path.GetDirectoryName(path) + @"\WatcherService.exe";
                    installInfo.Arguments = char.ConvertFromUtf32(34) + servicePath + char.ConvertFromUtf32(34);
                    Console.WriteLine(servicePath);
                    Console.WriteLine(path);
                    installInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    // With UseShellExecute, the runas verb asks for elevation, and WaitForExit
                    // keeps the start attempt below from running before the installation ends.
                    installInfo.Verb = "runas";
                    var proc = System.Diagnostics.Process.Start(installInfo);
                    proc.WaitForExit();
                }
                catch (Exception ex)
                {
                    // The service is not installed; setup goes on with the menu entries.
                    Console.WriteLine("Cannot install the watcher service: " + ex.Message);
                }
                try
                {
                    // Any failure here is swallowed, including Start throwing because the service
                    // is already running or was never installed.
                    var controller = new ServiceController("WatcherService");
                    if (controller != null)
                    {
                        controller.Refresh();
                        controller.Start();
                    }
                }
                catch (Exception)
                {
                }

                // The shell replaces %L with the long path of the clicked item, so the command
                // becomes the quoted tool path followed by the quoted item.
                string convertArg = string.Format("\"{0}\" \"%L\"", path);

                Register("Directory", "X Audio Converter", "Convert Folder", convertArg);
                Register("Drive", "X Audio Converter", "Convert Drive Files", convertArg);
                Register("wmafile", "X Audio Converter", "Convert File", convertArg);
                Register("mp3file", "X Audio Converter", "Convert File", convertArg);
                Register("oggfile", "X Audio Converter", "Convert File", convertArg);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message + ":  " + ex.Data + ":   " + ex.InnerException);
            }
        }

        /// <summary>
        /// Creates HKCR\fileType\shell\shellKeyName holding the menu text and a command subkey
        /// holding the command line. CreateSubKey also opens keys that already exist, so running
        /// again overwrites both values.
        /// </summary>
        public static void Register(
          string fileType,
          string shellKeyName,
          string menuText,
          string menuCommand)
        {
            string shellKeyPath = string.Format(@"{0}\shell\{1}",
              fileType, shellKeyName);

            using (RegistryKey shellKey =
              Registry.ClassesRoot.CreateSubKey(shellKeyPath))
            {
                // A null value name writes the key's default value, which the shell shows as the
                // menu text.
                shellKey.SetValue(null, menuText);
            }

            using (RegistryKey shellCommandKey =
              Registry.ClassesRoot.CreateSubKey(
              string.Format(@"{0}\command", shellKeyPath)))
            {
                shellCommandKey.SetValue(null, menuCommand);
            }
        }
    }
}
