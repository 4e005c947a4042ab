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

        static string ListWhen(Func<string, bool> ready)
        {
            string list = "";
            for (int i = 0; i < 100 && !ready(list); i++)
            {
                Thread.Sleep(100);
                try { list = File.ReadAllText(Run.ListFile); } catch (IOException) { }
            }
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
                Thread.Sleep(1000);
                File.WriteAllText(Path.Combine(folder, "song.mp3"), "");
                File.WriteAllText(Path.Combine(folder, "notes.txt"), "");
                Assert.Contains("xactest/song.mp3", ListWhen(l => l.Contains("song.mp3")));

                File.Move(Path.Combine(folder, "song.mp3"), Path.Combine(folder, "tune.mp3"));
                string renamed = ListWhen(l => l.Contains("tune.mp3"));
                Assert.Contains("xactest/tune.mp3", renamed);
                Assert.DoesNotContain("song.mp3", renamed);

                File.Delete(Path.Combine(folder, "tune.mp3"));
                string deleted = ListWhen(l => !l.Contains("tune.mp3"));
                Assert.DoesNotContain("tune.mp3", deleted);
                Assert.DoesNotContain("notes.txt", deleted);
            }
            finally
            {
                if (!service.HasExited) service.Kill();
                service.WaitForExit();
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
