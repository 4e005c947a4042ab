using System;
using System.IO;
using System.Threading;
using System.Text;
namespace Watcher
{
    /// <summary>
    /// Keeps the media list file in the common application data folder in step with file changes on
    /// fixed drives.
    /// </summary>
    public class AudioFileWatcher
    {
        public static string savepath;
        private static StringBuilder FSW_FORREAD;
        private static StringBuilder RefreshBuilder=new StringBuilder();
        private static FileSystemWatcher FileS_Watcher;
        private static Thread _Thread;
        public AudioFileWatcher() 
        {
            try
            {
                // Makes sure the list file and its folder exist. Any failure is swallowed, so
                // construction never throws.
                savepath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\X Audio Converter\\XAC_Files.txt";
                if (!File.Exists(savepath))
                {
                    Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\X Audio Converter\\");
                    File.CreateText(savepath).Dispose();
                }
            }
            catch (Exception)
            {
            }
        }
        public void Start()
        {
            try
            {
                savepath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\X Audio Converter\\XAC_Files.txt";
                if (!File.Exists(savepath))
                {
                    Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\X Audio Converter\\");
                    File.CreateText(savepath).Dispose();
                }
                // Watchers are set up on a background thread, so Start returns at once and the
                // thread does not keep the process alive.
                _Thread = new Thread(new ThreadStart(InitFileSystemWatcher));
                _Thread.IsBackground = true;
                _Thread.Start();
            }
            catch (Exception)
            {
            }
        }
        public void Stop()
        {
            try
            {
                _Thread.Abort();
            }
            catch (Exception)
            {
            }
        }
        public void Resume()
        {

            try
            {
                Start();
            }
            catch (Exception)
            {
            }
        }
        private static void InitFileSystemWatcher()
        {
            try
            {
                 FSW_FORREAD = new StringBuilder();
                foreach (DriveInfo drives in DriveInfo.GetDrives())
                {
                    if (drives.DriveType == DriveType.Fixed)
                    {
                        try
                        {
                            // One watcher per fixed drive, rooted at the drive and including
                            // subfolders, so the whole drive is covered. DirectoryName in the
                            // filter is what makes folder renames arrive.
                            FileS_Watcher = new FileSystemWatcher();
                            FileS_Watcher.Path = drives.RootDirectory.Name;
                            FileS_Watcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite | NotifyFilters.LastAccess;
                            FileS_Watcher.IncludeSubdirectories = true;
                            FileS_Watcher.Changed += new FileSystemEventHandler(FileS_Watcher_Changed);
                            FileS_Watcher.Created += new FileSystemEventHandler(FileS_Watcher_Changed);
                            FileS_Watcher.Deleted += new FileSystemEventHandler(FileS_Watcher_Changed);
                            FileS_Watcher.Renamed += new RenamedEventHandler(FileS_Watcher_Renamed);
                            FileS_Watcher.Filter = "*.*";
                            FileS_Watcher.EnableRaisingEvents = true;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private static void FileS_Watcher_Renamed(object sender, RenamedEventArgs e)
        {
            try
            {
                if (e.ChangeType == WatcherChangeTypes.Renamed)
                {
                    // The event does not say whether a file or a folder was renamed, so the new
                    // path is checked on disk. Folders are handled whatever their name, and files
                    // only when the new extension is supported.
                    if (Directory.Exists(e.FullPath))
                    {
                        FSW_FORREAD.Append(File.ReadAllText(savepath));
                        // Plain substring replacement rewrites every occurrence. Renaming a folder
                        // therefore also moves every listed file beneath it, and any entry that
                        // merely starts with the old path is rewritten too.
                        FSW_FORREAD.Replace(e.OldFullPath, e.FullPath);
                        File.WriteAllText(savepath, FSW_FORREAD.ToString());
                        // FSW_FORREAD is shared by all handlers and must be empty when the next
                        // event starts, so it is cleared after each write.
                        FSW_FORREAD.Remove(0, FSW_FORREAD.Length);
                    }
                    else if (SupportFormat(Path.GetExtension(e.FullPath)))
                    {
                        FSW_FORREAD.Append(File.ReadAllText(savepath));
                        FSW_FORREAD.Replace(e.OldFullPath, e.FullPath);
                        File.WriteAllText(savepath, FSW_FORREAD.ToString());
                        FSW_FORREAD.Remove(0, FSW_FORREAD.Length);
                    }

                }
            }
            catch (Exception)
            {
            }
        }

        private static void FileS_Watcher_Changed(object sender, FileSystemEventArgs e)
        {
            try
            {
                // Changed events also arrive here, but only Created and Deleted change the list.
                // Files whose extension is not supported are ignored.
                if (SupportFormat(Path.GetExtension(e.FullPath)))
                {
                   
                    if (e.ChangeType == WatcherChangeTypes.Created)
                    {
                        FSW_FORREAD.AppendLine(File.ReadAllText(savepath));
                        if (FSW_FORREAD.ToString() == "")
                        {
                            File.WriteAllText(savepath, e.FullPath);
                        }
                        else
                        {
                            FSW_FORREAD.Remove(0, FSW_FORREAD.Length);
                            FSW_FORREAD.Append(File.ReadAllText(savepath));
                            // Each new path is appended on its own line after the existing
                            // contents.
                            FSW_FORREAD.AppendLine(e.FullPath);
                            File.WriteAllText(savepath, FSW_FORREAD.ToString());
                        }
                        FSW_FORREAD.Remove(0, FSW_FORREAD.Length);
                    }
                    if (e.ChangeType == WatcherChangeTypes.Deleted)
                    {
                        FSW_FORREAD.Append(File.ReadAllText(savepath));
                        // A deleted path is replaced by a lone carriage return, and then every
                        // line feed becomes one too, so the list ends up separated by "\r" only.
                        // Example: "C:\a.mp3\r\nC:\b.mp3\r\n" after deleting C:\a.mp3 becomes
                        // "\r\r\rC:\b.mp3\r\r".
                        FSW_FORREAD.Replace(e.FullPath, "\r");
                        FSW_FORREAD.Replace("\n", "\r");
                        File.WriteAllText(savepath, FSW_FORREAD.ToString());
                        FSW_FORREAD.Remove(0, FSW_FORREAD.Length);
                    }

                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// The extension is compared without regard to case, so ".MP3" and ".mp3" both match. A
        /// path with no extension gives an empty string, which matches nothing.
        /// </summary>
        private static bool SupportFormat(string ext)
        {

            if (ext.Equals(".mp3", StringComparison.InvariantCultureIgnoreCase) |
                ext.Equals(".mp3pro", StringComparison.InvariantCultureIgnoreCase) |
                ext.Equals(".ogg", StringComparison.InvariantCultureIgnoreCase) |
                ext.Equals(".wav", StringComparison.InvariantCultureIgnoreCase) |
                ext.Equals(".mp2", StringComparison.InvariantCultureIgnoreCase) |
                ext.Equals(".aiff", StringComparison.InvariantCultureIgnoreCase) |
                ext.Equals(".m2a", StringComparison.InvariantCultureIgnoreCase) |
                ext.Equals(".mpa", StringComparison.InvariantCultureIgnoreCase) |
                ext.Equals(".m1a", StringComparison.InvariantCultureIgnoreCase) |
                ext.Equals(".mpg", StringComparison.InvariantCultureIgnoreCase) |
                ext.Equals(".mpeg", StringComparison.InvariantCultureIgnoreCase) |
                ext.Equals(".aif", StringComparison.InvariantCultureIgnoreCase) |
                ext.Equals(".bwf", StringComparison.InvariantCultureIgnoreCase) |
                ext.Equals(".aac", StringComparison.InvariantCultureIgnoreCase) |
                ext.Equals(".mp4", StringComparison.InvariantCultureIgnoreCase) |
                ext.Equals(".m4a", StringComparison.InvariantCultureIgnoreCase) |
                ext.Equals(".m4b", StringComparison.InvariantCultureIgnoreCase) |
                ext.Equals(".ac3", StringComparison.InvariantCultureIgnoreCase) |
                ext.Equals(".mov", StringComparison.InvariantCultureIgnoreCase) |
                ext.Equals(".ape", StringComparison.InvariantCultureIgnoreCase) |
                ext.Equals(".apl", StringComparison.InvariantCultureIgnoreCase) |
                ext.Equals(".flac", StringComparison.InvariantCultureIgnoreCase) |
                ext.Equals(".midi", StringComparison.InvariantCultureIgnoreCase) |
                ext.Equals(".mid", StringComparison.InvariantCultureIgnoreCase) |
                ext.Equals(".rmi", StringComparison.InvariantCultureIgnoreCase) |
                ext.Equals(".kar", StringComparison.InvariantCultureIgnoreCase) |
                ext.Equals(".mpc", StringComparison.InvariantCultureIgnoreCase) |
                ext.Equals(".mpp", StringComparison.InvariantCultureIgnoreCase) |
                ext.Equals(".mp+", StringComparison.InvariantCultureIgnoreCase) |
                ext.Equals(".ofr", StringComparison.InvariantCultureIgnoreCase) |
                ext.Equals(".ofs", StringComparison.InvariantCultureIgnoreCase) |
                ext.Equals(".spx", StringComparison.InvariantCultureIgnoreCase) |
                ext.Equals(".tta", StringComparison.InvariantCultureIgnoreCase) |
                ext.Equals(".wmv", StringComparison.InvariantCultureIgnoreCase) |
                ext.Equals(".avi", StringComparison.InvariantCultureIgnoreCase) |
                ext.Equals(".asf", StringComparison.InvariantCultureIgnoreCase) |
                ext.Equals(".mov", StringComparison.InvariantCultureIgnoreCase) |
                ext.Equals(".rm", StringComparison.InvariantCultureIgnoreCase) |
                ext.Equals(".ram", StringComparison.InvariantCultureIgnoreCase) |
                ext.Equals(".dv", StringComparison.InvariantCultureIgnoreCase) |
                ext.Equals(".m1v", StringComparison.InvariantCultureIgnoreCase) |
                ext.Equals(".vob", StringComparison.InvariantCultureIgnoreCase) |
                ext.Equals(".flv", StringComparison.InvariantCultureIgnoreCase) |
                ext.Equals(".dvr-ms", StringComparison.InvariantCultureIgnoreCase) |
                ext.Equals(".mpe", StringComparison.InvariantCultureIgnoreCase) |
                ext.Equals(".wma", StringComparison.InvariantCultureIgnoreCase) |
                ext.Equals(".wv", StringComparison.InvariantCultureIgnoreCase)
                ) 
            {
                
                    return true;
            }
    
            return false;
        }

        /// <summary>
        /// Rebuilds the list from scratch by scanning every fixed drive, and can be called without
        /// an instance.
        /// </summary>
        public static void Refresh()
        {
            try
            {
                string rs = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\X Audio Converter\\XAC_Files.txt";
                if (!File.Exists(rs))
                {
                    Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\X Audio Converter\\");
                    File.CreateText(rs).Dispose();
                }
                // The list is emptied before the scan, so the builder below starts from an empty
                // file and the result holds only what this scan finds.
                File.WriteAllText(rs, "");

                RefreshBuilder.Append(File.ReadAllText(rs));

                foreach (DriveInfo drives in DriveInfo.GetDrives())
                {
                    if (drives.DriveType == DriveType.Fixed)
                    {
                        var dirs = new System.IO.DirectoryInfo(drives.Name);
                        // Only folders directly under each root are searched, each one
                        // recursively, so media files lying in the drive root itself are never
                        // listed.
                        var rs1 = dirs.GetDirectories("*", System.IO.SearchOption.TopDirectoryOnly);
                        foreach (var item in rs1)
                        {
                            // If GetFiles throws for a folder it cannot read, such as one denied
                            // to this account, no files are listed for that whole top-level
                            // folder. The remaining top-level folders are still scanned.
                            try
                            {
                                var files= item.GetFiles("*", SearchOption.AllDirectories);
                                foreach (var item1 in files)
                                {
                                    if (SupportFormat(Path.GetExtension(item1.FullName)))
                                    {
                                        RefreshBuilder.AppendLine(item1.FullName);
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                
                            }

                        }

                    }



                }
                File.WriteAllText(rs, RefreshBuilder.ToString());
                // The builder is static and reused by the next call, so it is cleared after
                // writing.
                RefreshBuilder.Remove(0, RefreshBuilder.Length);
            }
            catch (Exception)
            {

            }
      
        }
      



    }
}
