/*
 * Undoes an installation in three steps. It stops the Windows service named "WatcherService" and
 * waits until it reports Stopped. It deletes the "X Audio Converter" context-menu keys under
 * HKEY_CLASSES_ROOT for directories, drives and three audio file types. It then runs
 * InstallUtil.exe from the FirstInstaller subfolder with /u against WatcherService.exe, which sits
 * beside this executable. Each step has its own try block, so a failure in one does not stop the
 * later ones, and only the last step reports its error to the console.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;
using System.ServiceProcess;
using System.Windows.Forms;

namespace UnInstaller
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                //////////////////////////////////stop watcher service////////////////////////////////////
                try
                {
                    ServiceController sc = new ServiceController("WatcherService");
                    if (sc != null)
                    {
                        sc.Refresh();
                        sc.Stop();
                        // WaitForStatus is called without a timeout, so this blocks until the
                        // service stops. If Stop throws, for example because the service is not
                        // running, the empty catch skips straight to the next step.
                        sc.WaitForStatus(ServiceControllerStatus.Stopped);
                    }
                    sc.Dispose();
                }
                catch (Exception)
                { }
                try
                {
                    FileShellExtension.Unregister("Directory", "X Audio Converter");
                    FileShellExtension.Unregister("Drive", "X Audio Converter");
                    FileShellExtension.Unregister("wmafile", "X Audio Converter");
                    FileShellExtension.Unregister("mp3file", "X Audio Converter");
                    FileShellExtension.Unregister("oggfile", "X Audio Converter");
                }
                catch (Exception)
                { }
                /////////////////////////////remove service///////////////////////////////////////////////////
                try
                {
                    ProcessStartInfo ProcessInfo = new ProcessStartInfo();
                    ProcessInfo.UseShellExecute = true;
                    ProcessInfo.WorkingDirectory = Environment.CurrentDirectory;
                    ProcessInfo.FileName = Path.GetDirectoryName(Application.ExecutablePath) + "\\FirstInstaller\\InstallUtil.exe";
                    string destexe = Path.GetDirectoryName(Application.ExecutablePath) + "\\WatcherService.exe";
                    // Char 34 is a double quote, so the service path reaches InstallUtil as one
                    // argument even when it contains spaces.
                    ProcessInfo.Arguments = "/u " + Char.ConvertFromUtf32(34) + destexe + Char.ConvertFromUtf32(34);
                    Console.WriteLine(destexe);
                    Console.WriteLine(ProcessInfo.FileName);
                    ProcessInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    Process myprocess = Process.Start(ProcessInfo);
                    // Waiting keeps the uninstaller from exiting before InstallUtil has finished
                    // removing the service.
                    myprocess.WaitForExit();
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Cannot remove the watcher service: " + ex.Message);
                }
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// Register writes the menu text to the default value of {fileType}\shell\{shellKeyName}
        /// and the command line to its command subkey. Unregister deletes that whole subtree.
        /// </summary>
        static class FileShellExtension
        {
            public static void Register(string fileType, string shellKeyName, string menuText, string menuCommand)
            {
                string keyPath = string.Format(@"{0}\shell\{1}", fileType, shellKeyName);
                using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(keyPath))
                {
                    key.SetValue(null, menuText);
                }
                using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(string.Format(@"{0}\command", keyPath)))
                {
                    key.SetValue(null, menuCommand);
                }
            }
            public static void Unregister(string fileType, string shellKeyName)
            {
                string keyPath = string.Format(@"{0}\shell\{1}", fileType, shellKeyName);
                // Passing false means a missing key raises no error, so a second uninstall leaves
                // the registry unchanged.
                Registry.ClassesRoot.DeleteSubKeyTree(keyPath, false);
            }
        }
    }
}
