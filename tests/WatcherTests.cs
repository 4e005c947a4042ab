using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace Tests
{
    public class WatcherTests
    {
        static void Sh(string file, string args)
        {
            using (var p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false }))
                p.WaitForExit();
        }

        static string ListWhen(Func<string, bool> ready, int polls = 100)
        {
            string list = "";
            for (int i = 0; i < polls && !ready(list); i++)
            {
                Thread.Sleep(100);
                // Read sharing writes, so that the service's own writes never fail on this read.
                try
                {
                    using (var reader = new StreamReader(new FileStream(Run.ListFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete)))
                        list = reader.ReadToEnd();
                }
                catch (IOException) { }
            }
            // The watcher's handlers share one buffer and clear it only after writing the list,
            // so the next change waits until the handler that wrote this list has finished.
            Thread.Sleep(1000);
            return list;
        }

        // The service as mono-service hosts it, on a folder bind-mounted as one more fixed drive
        // (watching "/" fails here, and the watcher's own catch takes that).
        [Fact]
        public void ServiceKeepsTheListInStepWithMediaFilesOnAFixedDrive()
        {
            string folder = Path.Combine(Path.GetTempPath(), "watched " + Guid.NewGuid().ToString("N"));
            string mount = "/mnt/xactest", lockFile = Path.GetTempFileName();
            string before = File.Exists(Run.ListFile) ? File.ReadAllText(Run.ListFile) : null;
            Directory.CreateDirectory(folder);
            Directory.CreateDirectory(mount);
            Sh("mount", $"--bind \"{folder}\" {mount}");
            File.Delete(lockFile);
            var service = Process.Start(new ProcessStartInfo("mono-service", $"-l:{lockFile} -d:/mnt \"{typeof(Watcher.WatcherService).Assembly.Location}\"") { UseShellExecute = false });
            try
            {
                for (int i = 0; i < 100 && !File.Exists(lockFile); i++)
                    Thread.Sleep(100);
                // The service sets its watchers up in the background after it has started, so
                // probe files are written until the list shows one.
                int probes = 0;
                do File.WriteAllText(Path.Combine(folder, "probe" + probes++ + ".mp3"), "");
                while (probes < 30 && !ListWhen(l => l.Contains("probe"), 10).Contains("probe"));
                File.WriteAllText(Path.Combine(folder, "song.mp3"), "");
                Assert.Contains("xactest/song.mp3", ListWhen(l => l.Contains("song.mp3")));

                File.WriteAllText(Path.Combine(folder, "notes.txt"), "");
                File.Delete(Path.Combine(folder, "song.mp3"));
                string deleted = ListWhen(l => !l.Contains("song.mp3"));
                Assert.DoesNotContain("song.mp3", deleted);
                Assert.DoesNotContain("notes.txt", deleted);

                File.WriteAllText(Path.Combine(folder, "old.mp3"), "");
                ListWhen(l => l.Contains("old.mp3"));
                // mv renames in one step, which arrives as one rename; File.Move under Mono arrives
                // here as a create and a delete.
                Sh("mv", $"\"{folder}/old.mp3\" \"{folder}/tune.mp3\"");
                string renamed = ListWhen(l => l.Contains("tune.mp3") && !l.Contains("old.mp3"));
                Assert.Contains("xactest/tune.mp3", renamed);
                Assert.DoesNotContain("old.mp3", renamed);
            }
            finally
            {
                // mono-service runs the service in the background; its lock file names the process.
                service.WaitForExit();
                if (File.Exists(lockFile))
                {
                    string pid = File.ReadAllText(lockFile).Trim();
                    Sh("kill", pid);
                    for (int i = 0; i < 100 && Directory.Exists("/proc/" + pid); i++)
                        Thread.Sleep(100);
                }
                Sh("umount", mount);
                Directory.Delete(mount);
                Directory.Delete(folder, true);
                File.Delete(lockFile);
                if (before != null)
                    File.WriteAllText(Run.ListFile, before);
                else
                    Run.RemoveList();
            }
        }
    }
}
