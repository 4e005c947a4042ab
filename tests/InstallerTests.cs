using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // Runs a program's Main as a user would, and puts back the registry keys and the list file
    // that the run created.
    static class Run
    {
        public static readonly string ListFile = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\X Audio Converter\XAC_Files.txt";
        public static readonly string[] MenuKeys = { "Directory", "Drive", "wmafile", "mp3file", "oggfile" };

        public static void Main(string assembly, params string[] args)
        {
            var program = Assembly.Load(assembly).GetType(assembly + ".Program");
            program.GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).Invoke(null, new object[] { args });
        }

        // The menu entries (text and command) that stand before a test, to be put back after it.
        public static string[][] Menus()
        {
            return Array.ConvertAll(MenuKeys, type => new[] { type, Menu(type), Menu(type, @"\command") });
        }

        public static void Cleanup(bool productKeyWasThere, bool listWasThere, string[][] menus)
        {
            if (!productKeyWasThere)
                Registry.LocalMachine.DeleteSubKeyTree(@"Software\X Audio Converter", false);
            if (!listWasThere)
                RemoveList();
            foreach (var menu in menus)
            {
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

        public static void RemoveList()
        {
            if (File.Exists(ListFile))
                File.Delete(ListFile);
            if (Directory.Exists(Path.GetDirectoryName(ListFile)) && Directory.GetFileSystemEntries(Path.GetDirectoryName(ListFile)).Length == 0)
                Directory.Delete(Path.GetDirectoryName(ListFile));
        }

        public static string Menu(string type, string sub = "")
        {
            using (var key = Registry.ClassesRoot.OpenSubKey(type + @"\shell\X Audio Converter" + sub))
                return key?.GetValue(null) as string;
        }
    }

    public class InstallerTests
    {
        [Fact]
        public void FirstInstallerRegistersToolListAndMenus()
        {
            bool keyThere = Registry.LocalMachine.OpenSubKey(@"Software\X Audio Converter") != null;
            bool listThere = File.Exists(Run.ListFile);
            var menus = Run.Menus();
            try
            {
                Run.Main("FirstInstaller", @"/opt/X Tool/Converter.exe");
                Run.Main("FirstInstaller", @"/other/Converter.exe");

                if (!keyThere)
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
            finally
            {
                Run.Cleanup(keyThere, listThere, menus);
            }
        }

        [Fact]
        public void UnInstallerRemovesTheMenusAndEndsQuietlyWithNothingRegistered()
        {
            bool keyThere = Registry.LocalMachine.OpenSubKey(@"Software\X Audio Converter") != null;
            bool listThere = File.Exists(Run.ListFile);
            var menus = Run.Menus();
            try
            {
                Run.Main("FirstInstaller", @"/opt/X Tool/Converter.exe");
                Assert.NotNull(Run.Menu("mp3file"));

                Run.Main("UnInstaller");
                foreach (var type in Run.MenuKeys)
                    Assert.Null(Run.Menu(type));

                Run.Main("UnInstaller");
            }
            finally
            {
                Run.Cleanup(keyThere, listThere, menus);
            }
        }
    }
}
