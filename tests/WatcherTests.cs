using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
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
            // Nothing is ready before the list has been read once.
            string list = null;
            for (int i = 0; i < polls && (list == null || !ready(list)); i++)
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
            // Events that arrive late would still change the list, so the next step waits a while.
            Thread.Sleep(1000);
            return list ?? "";
        }

        // The service as mono-service hosts it, on folders bind-mounted as more fixed drives
        // (watching "/" fails here, and the watcher's own catch takes that): /mnt/NAME lists as
        // "NAME/...". The test gets the folders and the service's process id.
        static void WithService(string[] names, Action<string[], string> test)
        {
            string[] folders = names.Select(n => Path.Combine(Path.GetTempPath(), "watched " + Guid.NewGuid().ToString("N"))).ToArray();
            string lockFile = Path.GetTempFileName();
            string before = File.Exists(Run.ListFile) ? File.ReadAllText(Run.ListFile) : null;
            for (int i = 0; i < names.Length; i++)
            {
                Directory.CreateDirectory(folders[i]);
                Directory.CreateDirectory("/mnt/" + names[i]);
                Sh("mount", $"--bind \"{folders[i]}\" /mnt/{names[i]}");
            }
            File.Delete(lockFile);
            var service = Process.Start(new ProcessStartInfo("mono-service", $"-l:{lockFile} -d:/mnt \"{typeof(Watcher.WatcherService).Assembly.Location}\"") { UseShellExecute = false });
            try
            {
                for (int i = 0; i < 100 && !File.Exists(lockFile); i++)
                    Thread.Sleep(100);
                // The service sets its watchers up in the background after it has started, so
                // probe files are written until the list shows one.
                int probes = 0;
                do File.WriteAllText(Path.Combine(folders[0], "probe" + probes++ + ".mp3"), "");
                while (probes < 30 && !ListWhen(l => l.Contains("probe"), 10).Contains("probe"));
                test(folders, File.ReadAllText(lockFile).Trim());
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
                for (int i = 0; i < names.Length; i++)
                {
                    Sh("umount", "/mnt/" + names[i]);
                    Directory.Delete("/mnt/" + names[i]);
                    Directory.Delete(folders[i], true);
                }
                File.Delete(lockFile);
                if (before != null)
                    File.WriteAllText(Run.ListFile, before);
                else
                    Run.RemoveList();
            }
        }

        [Fact]
        public void ServiceKeepsTheListInStepWithMediaFilesOnAFixedDrive()
        {
            WithService(new[] { "xactest" }, (folders, pid) =>
            {
                string folder = folders[0];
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
            });
        }

        [Fact]
        public void FolderRenamesMovesOutExtensionChangesTwoDrivesAndAResumeKeepEachEntryOnce()
        {
            WithService(new[] { "xactest", "xactest2" }, (folders, pid) =>
            {
                string folder = folders[0];
                Directory.CreateDirectory(folder + "/Music");
                Directory.CreateDirectory(folder + "/Music2");
                Thread.Sleep(500);
                File.WriteAllText(folder + "/Music/a.mp3", "");
                File.WriteAllText(folder + "/Music2/b.mp3", "");
                ListWhen(l => l.Contains("Music/a.mp3") && l.Contains("Music2/b.mp3"));
                // Only the renamed folder's entries move, not those of a folder named like it.
                Sh("mv", $"\"{folder}/Music\" \"{folder}/Songs\"");
                string list = ListWhen(l => l.Contains("Songs/a.mp3"));
                Assert.Contains("xactest/Songs/a.mp3", list);
                Assert.Contains("xactest/Music2/b.mp3", list);

                // A download renamed to a media extension is added; a media file renamed to
                // another extension goes.
                File.WriteAllText(folder + "/take.part", "");
                Sh("mv", $"\"{folder}/take.part\" \"{folder}/take.mp3\"");
                Sh("mv", $"\"{folder}/Songs/a.mp3\" \"{folder}/Songs/a.bak\"");
                list = ListWhen(l => l.Contains("take.mp3") && !l.Contains("a.mp3"));
                Assert.Contains("xactest/take.mp3", list);
                Assert.DoesNotContain("a.mp3", list);

                // A folder moved off the drive takes its entries along.
                Sh("mv", $"\"{folder}/Music2\" \"{folder} Music2\"");
                Assert.DoesNotContain("Music2", ListWhen(l => !l.Contains("Music2")));
                Directory.Delete(folder + " Music2", true);

                // Files made at once on two drives are each listed once.
                for (int i = 0; i < 5; i++)
                    foreach (string drive in folders)
                        File.WriteAllText(Path.Combine(drive, "both" + i + ".mp3"), "");
                list = ListWhen(l => l.Split('\n').Count(line => line.Contains("both")) >= 10);
                Assert.Equal(10, list.Split('\n').Distinct().Count(line => line.Contains("both")));

                // After a pause and a continue the service still lists a new file once.
                Sh("kill", "-USR1 " + pid);
                Thread.Sleep(500);
                Sh("kill", "-USR2 " + pid);
                Thread.Sleep(2000);
                File.WriteAllText(folder + "/late.mp3", "");
                list = ListWhen(l => l.Contains("late.mp3"));
                Assert.Single(list.Split('\n'), line => line.Contains("late.mp3"));
                Assert.Single(list.Split('\n'), line => line.Contains("take.mp3"));
            });
        }
    }
}
