/*
 * Runs the installer programs through reflection against the real registry and list file. Snapshot
 * records the product key, list file and context-menu entries beforehand and puts them back on
 * dispose. The watcher tests also use Run for the list file's path and for removing it. The
 * assembly attribute below turns off test parallelization for every test class, since these tests
 * share machine-wide state.
 */
using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // Runs a program's Main as a user would, and reads the list file and menu entries it writes.
    static class Run
    {
        /// <summary>
        /// Lives in the machine-wide data folder, so every program and test on the machine shares
        /// this one file.
        /// </summary>
        public static readonly string ListFile = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\X Audio Converter\XAC_Files.txt";
        public static readonly string[] MenuKeys = { "Directory", "Drive", "wmafile", "mp3file", "oggfile" };

        public static void Main(string assembly, params string[] args)
        {
            // Each program assembly must hold a type named after it plus ".Program"; an exception
            // thrown by Main surfaces wrapped in TargetInvocationException and fails the test.
            var program = Assembly.Load(assembly).GetType(assembly + ".Program");
            program.GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).Invoke(null, new object[] { args });
        }

        public static void RemoveList()
        {
            if (File.Exists(ListFile))
                File.Delete(ListFile);
            // The folder is removed only when empty, so anything else stored there survives.
            if (Directory.Exists(Path.GetDirectoryName(ListFile)) && Directory.GetFileSystemEntries(Path.GetDirectoryName(ListFile)).Length == 0)
                Directory.Delete(Path.GetDirectoryName(ListFile));
        }

        public static string Menu(string type, string sub = "")
        {
            // Reads the default value of the shell entry, or of its command subkey when sub is
            // given; the result is null when the key does not exist.
            using (var key = Registry.ClassesRoot.OpenSubKey(type + @"\shell\X Audio Converter" + sub))
                return key?.GetValue(null) as string;
        }
    }

    // What an installer test may change (product key, list file, menu entries), taken before it
    // and put back when it is disposed.
    sealed class Snapshot : IDisposable
    {
        /// <summary>
        /// Field initializers capture state when the snapshot is constructed, so it must be created
        /// before the program runs.
        /// </summary>
        readonly bool keyThere = Registry.LocalMachine.OpenSubKey(@"Software\X Audio Converter") != null;
        readonly bool listThere = File.Exists(Run.ListFile);
        readonly string[][] menus = Array.ConvertAll(Run.MenuKeys, type => new[] { type, Run.Menu(type), Run.Menu(type, @"\command") });

        public bool KeyThere { get { return keyThere; } }

        public void Dispose()
        {
            // A product key that existed before is left as the test left it; only one the test
            // created is deleted, and false stops a missing key from throwing.
            if (!keyThere)
                Registry.LocalMachine.DeleteSubKeyTree(@"Software\X Audio Converter", false);
            if (!listThere)
                Run.RemoveList();
            foreach (var menu in menus)
            {
                // Each menu entry is deleted and rebuilt from the saved title and command, so
                // entries that were absent before end up absent again.
                Registry.ClassesRoot.DeleteSubKeyTree(menu[0] + @"\shell\X Audio Converter", false);
                if (menu[1] != null)
                    using (var key = Registry.ClassesRoot.CreateSubKey(menu[0] + @"\shell\X Audio Converter"))
                    {
                        key.SetValue(null, menu[1]);
                        using (var command = key.CreateSubKey("command"))
                            command.SetValue(null, menu[2]);
                    }
            }
        }
    }

    public class InstallerTests
    {
        [Fact]
        public void FirstInstallerRegistersToolListAndMenus()
        {
            using (var before = new Snapshot())
            {
                // Two runs with different paths: the register path keeps the first, while the menu
                // commands take the second.
                Run.Main("FirstInstaller", @"/opt/X Tool/Converter.exe");
                Run.Main("FirstInstaller", @"/other/Converter.exe");

                // The register path is checked only when the key is new, since an existing key may
                // hold another path.
                if (!before.KeyThere)
                    using (var key = Registry.LocalMachine.OpenSubKey(@"Software\X Audio Converter\Register"))
                        Assert.Equal(@"/opt/X Tool/Converter.exe", key.GetValue("Path"));
                Assert.True(File.Exists(Run.ListFile));
                Assert.Equal("Convert Folder", Run.Menu("Directory"));
                Assert.Equal("Convert Drive Files", Run.Menu("Drive"));
                foreach (var type in new[] { "wmafile", "mp3file", "oggfile" })
                    Assert.Equal("Convert File", Run.Menu(type));
                foreach (var type in Run.MenuKeys)
                    Assert.Equal("\"/other/Converter.exe\" \"%L\"", Run.Menu(type, @"\command"));
            }
        }

        [Fact]
        public void UnInstallerRemovesTheMenusAndEndsQuietlyWithNothingRegistered()
        {
            using (new Snapshot())
            {
                Run.Main("FirstInstaller", @"/opt/X Tool/Converter.exe");
                Assert.NotNull(Run.Menu("mp3file"));

                Run.Main("UnInstaller");
                foreach (var type in Run.MenuKeys)
                    Assert.Null(Run.Menu(type));

                // A second uninstall with nothing registered must end without an exception.
                Run.Main("UnInstaller");
            }
        }
    }
}
