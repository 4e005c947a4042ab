/*
 * Checks whether the current Windows user holds the Administrator role and, when elevation is
 * needed, launches a FirstInstaller.exe helper through the UAC "runas" verb. The public Restart
 * flag is a second result of RestartElevated, telling the caller whether the user chose to try
 * again after the elevated launch failed.
 */
using System;
using System.Diagnostics;
using System.Windows;
namespace RaldeVex
{
    public static class VistaSecurity
    {
        /// <summary>
        /// Cleared at the start of every RestartElevated call and set only when the user answers
        /// Yes after the launch throws.
        /// </summary>
        public static bool Restart;
        // For Vista Security
        public static bool IsAdmin()
        {
            var id = System.Security.Principal.WindowsIdentity.GetCurrent();
            var p = new System.Security.Principal.WindowsPrincipal(id);
            return p.IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator);
        }
        // Restart Program and run as admin
        public static bool RestartElevated(string path)
        {
            Restart = false;
            try
            {
                var startInfo = new ProcessStartInfo();
                startInfo.UseShellExecute = true;
                startInfo.WorkingDirectory = Environment.CurrentDirectory;
                // For path "C:\App\app.exe" this resolves to
                // "C:\App\FirstInstaller\FirstInstaller.exe".
                startInfo.FileName = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(path), "FirstInstaller") + "\\FirstInstaller.exe";
                // Quoting keeps a path containing spaces as a single argument.
                startInfo.Arguments = '\u0022' + path + '\u0022';
                startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                // The "runas" verb raises the elevation prompt only because UseShellExecute is
                // true.
                startInfo.Verb = "runas";

                try
                {
                    System.Diagnostics.Process.Start(startInfo);
                }
                catch (Exception)
                {
                    try
                    {
                        // Reached when the launch throws, for example when the prompt is declined;
                        // the method then returns false whatever the answer.
                        if (MessageBox.Show("Sorry \r\nYou are using windows vista and need to allow user controll to run this app . Application will exit now , you need to run this app again and allow to the User Controll to Run this application .", "Need To Allow", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                        {
                            Restart = true;
                        }
                        return false;
                    }
                    catch (Exception) { }
                }
            }
            catch (Exception e)
            {
                
            }
            return true;
           
        }
    }
    
}
