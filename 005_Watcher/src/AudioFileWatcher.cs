using System;
using System.Collections.Generic;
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
        private static StringBuilder ListBuffer;
        private static StringBuilder RefreshBuilder=new StringBuilder();
        private static FileSystemWatcher FileWatcher;
        // Every watcher set up, so that Stop, or a new Start, can dispose of them.
        private static readonly List<FileSystemWatcher> Watchers = new List<FileSystemWatcher>();
        // Handlers of several watchers run at once on pool threads; they read and write the list
        // and share ListBuffer, so one at a time.
        private static readonly object ListLock = new object();
        private static Thread SetupThread;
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
                // The watchers of an earlier Start go first, so a second Start or a Resume does
                // not watch twice.
                Stop();
                // Watchers are set up on a background thread, so Start returns at once and the
                // thread does not keep the process alive.
                SetupThread = new Thread(new ThreadStart(InitFileSystemWatcher));
                SetupThread.IsBackground = true;
                SetupThread.Start();
            }
            catch (Exception)
            {
            }
        }
        public void Stop()
        {
            try
            {
                SetupThread.Abort();
            }
            catch (Exception)
            {
            }
            // The watchers outlive the setup thread, so they are disposed of too.
            lock (Watchers)
            {
                foreach (FileSystemWatcher watcher in Watchers)
                    watcher.Dispose();
                Watchers.Clear();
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
                 ListBuffer = new StringBuilder();
                foreach (DriveInfo drive in DriveInfo.GetDrives())
                {
                    if (drive.DriveType == DriveType.Fixed)
                    {
                        try
                        {
                            // One watcher per fixed drive, rooted at the drive and including
                            // subfolders, so the whole drive is covered. DirectoryName in the
                            // filter is what makes folder renames arrive.
                            FileWatcher = new FileSystemWatcher();
                            lock (Watchers)
                                Watchers.Add(FileWatcher);
                            FileWatcher.Path = drive.RootDirectory.Name;
                            FileWatcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite | NotifyFilters.LastAccess;
                            FileWatcher.IncludeSubdirectories = true;
                            FileWatcher.Changed += new FileSystemEventHandler(FileWatcher_Changed);
                            FileWatcher.Created += new FileSystemEventHandler(FileWatcher_Changed);
                            FileWatcher.Deleted += new FileSystemEventHandler(FileWatcher_Changed);
                            FileWatcher.Renamed += new RenamedEventHandler(FileWatcher_Renamed);
                            FileWatcher.Filter = "*.*";
                            FileWatcher.EnableRaisingEvents = true;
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

        private static void FileWatcher_Renamed(object sender, RenamedEventArgs e)
        {
            lock (ListLock)
            {
                try
                {
                    if (e.ChangeType == WatcherChangeTypes.Renamed)
                    {
                        // The event does not say whether a file or a folder was renamed, so the new
                        // path is checked on disk. Folders are handled whatever their name, and
                        // files when the old or the new extension is supported.
                        if (Directory.Exists(e.FullPath))
                        {
                            ListBuffer.Append(File.ReadAllText(savepath));
                            // The old path is matched with the separator after it, so every listed
                            // file beneath the renamed folder moves with it, and a sibling folder
                            // whose name merely starts with the old name keeps its entries.
                            ListBuffer.Replace(e.OldFullPath + Path.DirectorySeparatorChar, e.FullPath + Path.DirectorySeparatorChar);
                            File.WriteAllText(savepath, ListBuffer.ToString());
                        }
                        else if (SupportFormat(Path.GetExtension(e.FullPath)) | SupportFormat(Path.GetExtension(e.OldFullPath)))
                        {
                            ListBuffer.Append(File.ReadAllText(savepath));
                            // A file renamed to a media extension, such as a finished download, was
                            // not listed and is added, unless it took the place of a listed file; a
                            // media file renamed to another extension leaves the list; otherwise
                            // its line is renamed.
                            if (!SupportFormat(Path.GetExtension(e.OldFullPath)))
                            {
                                if (Array.IndexOf(File.ReadAllLines(savepath), e.FullPath) < 0)
                                    ListBuffer.AppendLine(e.FullPath);
                            }
                            else if (!SupportFormat(Path.GetExtension(e.FullPath)))
                                ListBuffer.Replace(e.OldFullPath + Environment.NewLine, "");
                            else
                                ListBuffer.Replace(e.OldFullPath + Environment.NewLine, e.FullPath + Environment.NewLine);
                            File.WriteAllText(savepath, ListBuffer.ToString());
                        }

                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    // ListBuffer is shared by all handlers and must be empty when the next event
                    // starts, so it is cleared after each event, whether the list was written or
                    // not.
                    ListBuffer.Remove(0, ListBuffer.Length);
                }
            }
        }

        private static void FileWatcher_Changed(object sender, FileSystemEventArgs e)
        {
            lock (ListLock)
            {
                try
                {
                    // Changed events also arrive here, but only Created and Deleted change the
                    // list. A created file is listed only when its extension is supported.
                    if (SupportFormat(Path.GetExtension(e.FullPath)))
                    {

                        if (e.ChangeType == WatcherChangeTypes.Created)
                        {
                            ListBuffer.AppendLine(File.ReadAllText(savepath));
                            if (ListBuffer.ToString() == "")
                            {
                                File.WriteAllText(savepath, e.FullPath);
                            }
                            else
                            {
                                ListBuffer.Remove(0, ListBuffer.Length);
                                ListBuffer.Append(File.ReadAllText(savepath));
                                // Each new path is appended on its own line after the existing
                                // contents.
                                ListBuffer.AppendLine(e.FullPath);
                                File.WriteAllText(savepath, ListBuffer.ToString());
                            }
                        }

                    }
                    if (e.ChangeType == WatcherChangeTypes.Deleted)
                    {
                        // The deleted file's own line goes, and with a deleted folder, whose path
                        // has no media extension, every line beneath it; a line that merely
                        // starts with the same text stays. The list is rewritten only when a
                        // line went.
                        string[] lines = File.ReadAllLines(savepath);
                        int kept = 0;
                        foreach (string line in lines)
                        {
                            if (line != e.FullPath && !line.StartsWith(e.FullPath + Path.DirectorySeparatorChar, StringComparison.Ordinal))
                            {
                                ListBuffer.AppendLine(line);
                                kept++;
                            }
                        }
                        if (kept < lines.Length)
                            File.WriteAllText(savepath, ListBuffer.ToString());
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    ListBuffer.Remove(0, ListBuffer.Length);
                }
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
                string listPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\X Audio Converter\\XAC_Files.txt";
                if (!File.Exists(listPath))
                {
                    Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\X Audio Converter\\");
                    File.CreateText(listPath).Dispose();
                }
                // The list is emptied before the scan, so the builder below starts from an empty
                // file and the result holds only what this scan finds.
                File.WriteAllText(listPath, "");

                RefreshBuilder.Append(File.ReadAllText(listPath));

                foreach (DriveInfo drive in DriveInfo.GetDrives())
                {
                    if (drive.DriveType == DriveType.Fixed)
                    {
                        var root = new System.IO.DirectoryInfo(drive.Name);
                        // Only folders directly under each root are searched, each one
                        // recursively, so media files lying in the drive root itself are never
                        // listed.
                        var topFolders = root.GetDirectories("*", System.IO.SearchOption.TopDirectoryOnly);
                        foreach (var topFolder in topFolders)
                        {
                            // Each folder is read on its own, so a folder that cannot be read,
                            // such as one denied to this account, skips only itself and what lies
                            // beneath it; the rest of the top-level folder is still scanned.
                            var folders = new Stack<DirectoryInfo>();
                            folders.Push(topFolder);
                            while (folders.Count > 0)
                            {
                                var folder = folders.Pop();
                                try
                                {
                                    foreach (var file in folder.GetFiles())
                                    {
                                        if (SupportFormat(Path.GetExtension(file.FullName)))
                                        {
                                            RefreshBuilder.AppendLine(file.FullName);
                                        }
                                    }
                                    foreach (var sub in folder.GetDirectories())
                                        folders.Push(sub);
                                }
                                catch (Exception)
                                {

                                }
                            }

                        }

                    }



                }
                File.WriteAllText(listPath, RefreshBuilder.ToString());
            }
            catch (Exception)
            {

            }
            finally
            {
                // The builder is static and reused by the next call, so it is cleared after each
                // call, whether the list was written or not.
                RefreshBuilder.Remove(0, RefreshBuilder.Length);
            }
      
        }
      



    }
}
