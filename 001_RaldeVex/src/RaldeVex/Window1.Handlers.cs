/*
 * Handles the main window's user actions for an audio converter built on the BASS library: adding
 * files, folders, drives, search results and mix items to the shared _EncoderItems lists, choosing
 * the output device, and moving, minimizing and scaling the window. Slow work runs off the UI
 * thread. Folder scans run on FolderTh through ADD_Folder, and index refreshes run RefreshApp.exe
 * on _indexThread and report back through Dispatcher.BeginInvoke to AddEvent. First-run setup and
 * each later load share a registry record under HKLM Software: DoAdminTask writes it and OnLoad
 * checks it against the executable path and its config file. Window placement is kept in two
 * setting pairs, WindowX/WindowY at full size and onscale_X/onscale_Y when scaled, and the
 * handlers that move or rescale the window use the pair that matches _scaled.
 */
using System;
using System.Windows;

namespace RaldeVex
{
    public partial class Window1 : Window, System.ComponentModel.INotifyPropertyChanged, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
    {
        /// <summary>
        /// Adds the search results the user selected, or every search result when none is selected,
        /// to EncoderItems. Each result becomes a new Encode_Item built from its FullPath with
        /// false, and nothing stops the same path from being added twice.
        /// </summary>
        private void OnAddingSearchedItem(object sender, RoutedEventArgs e)
        {
            SearchItem searchItem;
            Encode_Item encoderItem;
            if (this.ASO_Grid_Searched_ListBox.SelectedItems.Count > 0)
            {
                foreach (object obj in this.ASO_Grid_Searched_ListBox.SelectedItems)
                {
                    searchItem = (obj as SearchItem);
                    encoderItem = new Encode_Item(searchItem.FullPath, false);
                    this._EncoderItems.EncoderItems.Add(encoderItem);
                }
            }
            else
            {
                foreach (SearchItem temp in this._EncoderItems.SearchItems)
                {
                    encoderItem = new Encode_Item(temp.FullPath, false);
                    this._EncoderItems.EncoderItems.Add(encoderItem);
                }
            }
        }

        /// <summary>
        /// Button handler that toggles the index refresh through the private overload.
        /// </summary>
        private void OnRefreshIndex(object sender, RoutedEventArgs e)
        {
            this.OnRefreshIndex();
        }

        /// <summary>
        /// Toggles indexing on InIndexing. When idle, it starts OnRefreshIndexThreaded on a new
        /// thread and returns. When busy, it aborts that thread, kills the helper process, resets
        /// the button to "Start" and logs the stop. InIndexing is set to true inside the thread,
        /// not here.
        /// </summary>
        private void OnRefreshIndex()
        {
            if (!this.InIndexing)
            {
                this._indexThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.OnRefreshIndexThreaded));
                // A background thread does not keep the process alive once the window has closed.
                this._indexThread.IsBackground = true;
                this._indexThread.Priority = System.Threading.ThreadPriority.Highest;
                this._indexThread.Start();
                return;
            }
            try
            {
                this._indexThread.Abort();
                // The kill has its own empty catch, so a process that has already exited, or was
                // never started, still lets InIndexing and the button be reset below.
                try
                {
                    this.RefreshProcess.Kill();
                }
                catch
                {
                }
                this.InIndexing = false;
                this.SettingRefreshButton.Content = "Start";
                this._EncoderItems.EventItems.Add(new Converter.EventsItem("Indexing was stoped"));
            }
            catch
            {
            }
        }
        /// <summary>
        /// Runs on _indexThread, so event-list updates are posted through Dispatcher.BeginInvoke to
        /// AddEvent instead of touching _EncoderItems from this thread. The thread stays blocked in
        /// WaitForExit while the helper runs, which is what lets OnRefreshIndex stop the work by
        /// aborting this thread and killing RefreshProcess.
        /// </summary>
        private void OnRefreshIndexThreaded()
        {
            base.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new Window1.DEL_AddEvent(this.AddEvent), "Indexing Started");
            this.InIndexing = true;
            System.Diagnostics.ProcessStartInfo processStartInfo = new System.Diagnostics.ProcessStartInfo();
            processStartInfo.UseShellExecute = true;
            processStartInfo.WorkingDirectory = Environment.CurrentDirectory;
            // The helper is looked up beside the executable, not in the working directory set on
            // the line above.
            processStartInfo.FileName = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\RefreshApp.exe";
            processStartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            // A major version above 5 covers Windows Vista and later, where the runas verb
            // requests elevation; the Verb is honoured only because UseShellExecute is true.
            if (Environment.OSVersion.Version.Major > 5)
            {
                processStartInfo.Verb = "runas";
            }
            try
            {
                // If the user declines elevation or the helper is missing, Process.Start throws
                // and the catch posts the error event. RefreshProcess is stored so that
                // OnRefreshIndex can kill it.
                this.RefreshProcess = System.Diagnostics.Process.Start(processStartInfo);
                this.RefreshProcess.WaitForExit();
                if (this.Refresh_First)
                {
                    // This message box blocks the worker thread, so the completion event is posted
                    // only after the box is dismissed.
                    System.Windows.Forms.MessageBox.Show("Refreshing index completed successfully .\r\n\r\n       NOW YOU CAN USE ADVANCED SEARCH .", "Refreshing Index Completed .");
                }
                this.InIndexing = false;
                base.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new Window1.DEL_AddEvent(this.AddEvent), "Indexing Completed . Now you can use Advanced Serach");
            }
            catch
            {
                this.InIndexing = false;
                base.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new Window1.DEL_AddEvent(this.AddEvent), "Error in indexing , Please Try Again");
            }
        }
        private void OnMovingAddingFileMenu(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }
        private void Device_ComboBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Initializes BASS on the device at the selected index with a 44100 Hz output rate,
            // then stores that index in the saved settings.
            Un4seen.Bass.Bass.BASS_Init(this.Device_ComboBox.SelectedIndex, 44100, Un4seen.Bass.BASSInit.BASS_DEVICE_DEFAULT, System.IntPtr.Zero, null);
            Converter.Properties.Settings.Default.device = this.Device_ComboBox.SelectedIndex;
            Converter.Properties.Settings.Default.Save();
        }
        private void Converting_Listbox_Drop(object sender, System.Windows.DragEventArgs e)
        {
            // Only file-system drops are handled; the WinForms FileDrop format name yields the
            // same array of dropped paths that WPF carries.
            if (e.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop))
            {
                string[] names = (string[])e.Data.GetData(System.Windows.Forms.DataFormats.FileDrop);
                for (int i = 0; i < names.Length; i++)
                {
                    string fileName = names[i];
                    // Each dropped folder starts its own scan thread with the start-up subfolder
                    // flag, so dropping two folders starts two threads. Plain files are added only
                    // when SupportFormat accepts their extension, and any other path is ignored.
                    if (System.IO.Directory.Exists(fileName))
                    {
                        this.OnSelectFolder(fileName, this._IncludeSubDirecWhenStart);
                    }
                    else if (System.IO.File.Exists(fileName) && this.SupportFormat(System.IO.Path.GetExtension(fileName)))
                    {
                        this._EncoderItems.Add(new Encode_Item(fileName, false));
                    }
                }
            }
        }
        private void Minimize_button_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            base.WindowState = System.Windows.WindowState.Minimized;
        }
        /// <summary>
        /// Finishes first-run setup. CreateRegestry runs first and outside the try. The chosen
        /// device index is then stored, passed to Progroms.INIT.inalize and mirrored in
        /// Device_ComboBox, and FirstUse is cleared and saved.
        /// </summary>
        private void FirstUseFinishButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.CreateRegestry(System.Windows.Forms.Application.ExecutablePath);
            try
            {
                Converter.Properties.Settings.Default.device = this.FirstUseComboBox.SelectedIndex;
                Progroms.INIT.inalize(Converter.Properties.Settings.Default.device);
                this.Device_ComboBox.SelectedIndex = Converter.Properties.Settings.Default.device;
                Converter.Properties.Settings.Default.FirstUse = false;
                Converter.Properties.Settings.Default.Save();
                // The handler is attached after SelectedIndex is set, so that assignment does not
                // reach Device_ComboBox_SelectionChanged through this subscription and run
                // BASS_Init a second time.
                this.Device_ComboBox.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.Device_ComboBox_SelectionChanged);
            }
            catch (Exception ex)
            {
                // First use stays on, so the device is asked for again at the next start.
                Window1.MSGShow("Cannot init the output device : " + ex.Message);
            }
        }
        private void Mix_Delete_Mix_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this._EncoderItems.MixItems.Clear();
        }
        /// <summary>
        /// Lets the user pick any number of files for the mix. Each chosen path becomes a MixItem
        /// with false, whatever its extension, because the last filter entry allows every file.
        /// </summary>
        private void Mix_Add_Files_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            // Filter is a series of label|pattern pairs joined by bars. The first pattern joins
            // the library extension lists with semicolons, and each later pair shows one list
            // inside the label's parentheses and again as its pattern.
            openFileDialog.Filter = string.Concat(new string[]
			{
				"All Supported Files | ",
				Un4seen.Bass.Bass.SupportedStreamExtensions,
				";",
				Un4seen.Bass.AddOn.Ape.BassApe.SupportedStreamExtensions,
				";",
				Un4seen.Bass.AddOn.Cd.BassCd.SupportedStreamExtensions,
				";",
				Un4seen.Bass.AddOn.Flac.BassFlac.SupportedStreamExtensions,
				";",
				Un4seen.Bass.AddOn.Mpc.BassMpc.SupportedStreamExtensions,
				";",
				Un4seen.Bass.AddOn.Ofr.BassOfr.SupportedStreamExtensions,
				";",
				Un4seen.Bass.AddOn.Spx.BassSpx.SupportedStreamExtensions,
				";",
				Un4seen.Bass.AddOn.Tta.BassTta.SupportedStreamExtensions,
				";",
				Un4seen.Bass.AddOn.Video.BassVideo.SupportedStreamExtensions,
				";",
				Un4seen.Bass.AddOn.Wma.BassWma.SupportedStreamExtensions,
				";",
				Un4seen.Bass.AddOn.Wv.BassWv.SupportedStreamExtensions,
				"|Mp3 Files (",
				Un4seen.Bass.Bass.SupportedStreamExtensions,
				")|",
				Un4seen.Bass.Bass.SupportedStreamExtensions,
				"|Cd Files (",
				Un4seen.Bass.AddOn.Cd.BassCd.SupportedStreamExtensions,
				")|",
				Un4seen.Bass.AddOn.Cd.BassCd.SupportedStreamExtensions,
				"|Flac Files (",
				Un4seen.Bass.AddOn.Flac.BassFlac.SupportedStreamExtensions,
				")|",
				Un4seen.Bass.AddOn.Flac.BassFlac.SupportedStreamExtensions,
				"|Ape Files (",
				Un4seen.Bass.AddOn.Ape.BassApe.SupportedStreamExtensions,
				")|",
				Un4seen.Bass.AddOn.Ape.BassApe.SupportedStreamExtensions,
				"|Midi Files (",
				Un4seen.Bass.AddOn.Midi.BassMidi.SupportedStreamExtensions,
				")|",
				Un4seen.Bass.AddOn.Midi.BassMidi.SupportedStreamExtensions,
				"|Mpc Files (",
				Un4seen.Bass.AddOn.Mpc.BassMpc.SupportedStreamExtensions,
				")|",
				Un4seen.Bass.AddOn.Mpc.BassMpc.SupportedStreamExtensions,
				"|Ofr Files (",
				Un4seen.Bass.AddOn.Ofr.BassOfr.SupportedStreamExtensions,
				")|",
				Un4seen.Bass.AddOn.Ofr.BassOfr.SupportedStreamExtensions,
				"|Spx Files (",
				Un4seen.Bass.AddOn.Spx.BassSpx.SupportedStreamExtensions,
				")|",
				Un4seen.Bass.AddOn.Spx.BassSpx.SupportedStreamExtensions,
				"|tta Files (",
				Un4seen.Bass.AddOn.Tta.BassTta.SupportedStreamExtensions,
				")|",
				Un4seen.Bass.AddOn.Tta.BassTta.SupportedStreamExtensions,
				"|Video Files (",
				Un4seen.Bass.AddOn.Video.BassVideo.SupportedStreamExtensions,
				")|",
				Un4seen.Bass.AddOn.Video.BassVideo.SupportedStreamExtensions,
				"|Wma Files (",
				Un4seen.Bass.AddOn.Wma.BassWma.SupportedStreamExtensions,
				")|",
				Un4seen.Bass.AddOn.Wma.BassWma.SupportedStreamExtensions,
				"|Wv Files (",
				Un4seen.Bass.AddOn.Wv.BassWv.SupportedStreamExtensions,
				")|",
				Un4seen.Bass.AddOn.Wv.BassWv.SupportedStreamExtensions,
				"|All Files |*.*"
			});
            openFileDialog.Multiselect = true;
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                for (int i = 0; i < openFileDialog.FileNames.Length; i++)
                {
                    string fileName = openFileDialog.FileNames[i];
                    MixItem item = new MixItem(fileName, false);
                    this._EncoderItems.MixItems.Add(item);
                }
            }
        }

        /// <summary>
        /// Runs the admin setup when the process is already elevated; otherwise it asks
        /// VistaSecurity to restart the app elevated. If that request fails, the app either
        /// restarts or closes, depending on VistaSecurity.Restart. On the non-admin path
        /// OnRefreshIndex is still called afterwards, inside its own empty catch.
        /// </summary>
        private void CreateRegestry(string path)
        {
            if (VistaSecurity.IsAdmin())
            {
                // DoAdminTask returns true even after it has shown an error, so this branch goes
                // on to start indexing.
                if (Window1.DoAdminTask(System.Windows.Forms.Application.ExecutablePath))
                {
                    this.OnRefreshIndex();
                    return;
                }
                base.Close();
                return;
            }
            else
            {
                bool succeeded = VistaSecurity.RestartElevated(path);
                if (!succeeded)
                {
                    try
                    {
                        if (VistaSecurity.Restart)
                        {
                            System.Windows.Forms.Application.Restart();
                        }
                        else
                        {
                            base.Close();
                        }
                    }
                    catch
                    {
                    }
                }
                try
                {
                    this.OnRefreshIndex();
                }
                catch
                {
                }
                return;
            }
        }
        /// <summary>
        /// Writes machine-wide first-run state, which needs write access to HKLM. It records the
        /// executable path under a product key in Software (or checks an existing record), makes
        /// sure a list file exists under the common application data folder, installs and starts
        /// WatcherService, and registers shell context-menu commands. Any exception from these
        /// steps is shown in a message box, and the method still returns true.
        /// </summary>
        private static bool DoAdminTask(string path)
        {
            try
            {
                Microsoft.Win32.RegistryKey software = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software", true);
                if (software.OpenSubKey("X Audio Converter") == null)
                {
                    Microsoft.Win32.RegistryKey product = software.CreateSubKey("X Audio Converter");
                    Microsoft.Win32.RegistryKey register = product.CreateSubKey("Register");
                    register.SetValue("Path", path);
                }
                else
                {
                    Microsoft.Win32.RegistryKey product = software.OpenSubKey("X Audio Converter");
                    Microsoft.Win32.RegistryKey register = product.OpenSubKey("Register");
                    string registeredPath = (string)register.GetValue("Path");
                    // The single | evaluates both tests. A recorded path that differs from the
                    // executable path (compared case-sensitively here, unlike OnLoad), or a
                    // missing Converter.exe.config, shows "Error", but setup carries on.
                    if (registeredPath != System.Windows.Forms.Application.ExecutablePath | !System.IO.File.Exists(System.IO.Path.GetDirectoryName(path) + "\\Converter.exe.config"))
                    {
                        Window1.MSGShow("Error");
                    }
                }
                string listFile = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\X Audio Converter\\XAC_Files.txt";
                if (!System.IO.File.Exists(listFile))
                {
                    System.IO.Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\X Audio Converter\\");
                    // CreateText opens a writer on the new empty file; disposing it at once closes
                    // the handle so the file can be opened again later.
                    System.IO.File.CreateText(listFile).Dispose();
                }
                System.Diagnostics.ProcessStartInfo installInfo = new System.Diagnostics.ProcessStartInfo();
                installInfo.UseShellExecute = true;
                installInfo.WorkingDirectory = Environment.CurrentDirectory;
                // InstallUtil is run from the FirstInstaller folder beside the executable, with
                // the service executable as its argument. This thread waits for it to finish
                // before trying to start the service.
                installInfo.FileName = System.IO.Path.GetDirectoryName(path) + "\\FirstInstaller\\InstallUtil.exe";
                string servicePath = System.IO.Path.GetDirectoryName(path) + "\\WatcherService.exe";
                installInfo.Arguments = char.ConvertFromUtf32(34) + servicePath + char.ConvertFromUtf32(34);
                installInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                System.Diagnostics.Process installProcess = System.Diagnostics.Process.Start(installInfo);
                installProcess.WaitForExit();
                // Starting the service has its own empty catch, so a service that is already
                // running, or was not installed, does not stop the shell registration below.
                try
                {
                    System.ServiceProcess.ServiceController controller = new System.ServiceProcess.ServiceController("WatcherService");
                    if (controller != null)
                    {
                        controller.Refresh();
                        controller.Start();
                    }
                }
                catch
                {
                }
                // The command quotes both the executable path and the %L placeholder, which the
                // shell replaces with the clicked item's long path. For an executable at
                // C:\App\Converter.exe, the command reads "C:\App\Converter.exe" "%L". The same
                // command is registered for folders, drives and three file types, and OnLoad reads
                // those paths back from the command line.
                string menuCommand = string.Format("\"{0}\" \"%L\"", path);
                Window1.FileShellExtension.Register("Directory", "X Audio Converter", "Convert Folder", menuCommand);
                Window1.FileShellExtension.Register("Drive", "X Audio Converter", "Convert Drive Files", menuCommand);
                Window1.FileShellExtension.Register("wmafile", "X Audio Converter", "Convert File", menuCommand);
                Window1.FileShellExtension.Register("mp3file", "X Audio Converter", "Convert File", menuCommand);
                Window1.FileShellExtension.Register("oggfile", "X Audio Converter", "Convert File", menuCommand);
            }
            catch (Exception ex)
            {
                Window1.MSGShow(ex.Message + ":  " + ex.Data + ":   " + ex.InnerException);
            }
            return true;
        }
        /// <summary>
        /// Toggles the scaled view. Unscaling restores scale 1, the WindowX/WindowY position and a
        /// zero margin. Scaling applies _MasterGridScale, moves the window to onscale_X/onscale_Y
        /// and sets ScalerHasScaledWindow, which makes Window1_MouseMove leave this scaled state
        /// alone.
        /// </summary>
        private void OnScale(object sender, RoutedEventArgs e)
        {
            if (this._scaled)
            {
                this.MasterGridScale.ScaleX = 1.0;
                this.MasterGridScale.ScaleY = 1.0;
                base.Top = Converter.Properties.Settings.Default.WindowY;
                base.Left = Converter.Properties.Settings.Default.WindowX;
                this.MasterGrid.Margin = new Thickness(0.0, 0.0, 0.0, 0.0);
                this._scaled = false;
                this.ScalerHasScaledWindow = false;
                return;
            }
            this.MasterGridScale.ScaleX = this._MasterGridScale;
            this.MasterGridScale.ScaleY = this._MasterGridScale;
            base.Left = Converter.Properties.Settings.Default.onscale_X;
            base.Top = Converter.Properties.Settings.Default.onscale_Y;
            // The vertical offset is 0.5H − sH + 0.5sH, which simplifies to 0.5H(1 − s). With H =
            // 600 and s = 0.5, it is 300 − 300 + 150 = 150, so the top margin is −150 and the
            // bottom margin 150. This lifts the shrunk grid by half the height it gave up.
            this.MasterGrid.Margin = new Thickness(0.0, -(0.5 * this.window.Height - this._MasterGridScale * this.window.Height + 0.5 * (this._MasterGridScale * this.window.Height)), 0.0, 0.5 * this.window.Height - this._MasterGridScale * this.window.Height + 0.5 * (this._MasterGridScale * this.window.Height));
            this._scaled = true;
            this.ScalerHasScaledWindow = true;
        }
        /// <summary>
        /// A double-click unscales a scaled window and does nothing otherwise. A single left press
        /// drags the window and then stores its position in the settings pair for the current
        /// scale, so OnScale can return to it later. The values are not saved to disk here.
        /// </summary>
        private void MasterRecMD(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.ClickCount == 2)
            {
                if (this._scaled)
                {
                    this.MasterGridScale.ScaleX = 1.0;
                    this.MasterGridScale.ScaleY = 1.0;
                    base.Top = Converter.Properties.Settings.Default.WindowY;
                    base.Left = Converter.Properties.Settings.Default.WindowX;
                    this.MasterGrid.Margin = new Thickness(0.0, 0.0, 0.0, 0.0);
                    this._scaled = false;
                    this.ScalerHasScaledWindow = false;
                    return;
                }
            }
            else if (e.ChangedButton == System.Windows.Input.MouseButton.Left)
            {
                try
                {
                    // DragMove blocks until the button is released and throws when the left button
                    // is not down; the empty catch lets the position still be recorded.
                    base.DragMove();
                }
                catch
                {
                }
                if (this._scaled)
                {
                    Converter.Properties.Settings.Default.onscale_X = (int)base.Left;
                    Converter.Properties.Settings.Default.onscale_Y = (int)base.Top;
                    return;
                }
                Converter.Properties.Settings.Default.WindowX = (int)base.Left;
                Converter.Properties.Settings.Default.WindowY = (int)base.Top;
            }
        }
        /// <summary>
        /// Resets the scale countdown on every mouse move. When the window was scaled by something
        /// other than OnScale and the pointer is over MasterGrid, the window returns to full size
        /// at WindowX/WindowY; ScalerHasScaledWindow is left as it was.
        /// </summary>
        private void Window1_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (this._scaled && !this.ScalerHasScaledWindow && this.MasterGrid.IsMouseOver)
            {
                this.MasterGridScale.ScaleX = 1.0;
                this.MasterGridScale.ScaleY = 1.0;
                base.Top = Converter.Properties.Settings.Default.WindowY;
                base.Left = Converter.Properties.Settings.Default.WindowX;
                this.MasterGrid.Margin = new Thickness(0.0, 0.0, 0.0, 0.0);
                this._scaled = false;
                this._TimeRemainigToScale = this._TimeToScale;
            }
            this._TimeRemainigToScale = this._TimeToScale;
        }
        private void Pause_Button_Click(object sender, RoutedEventArgs e)
        {
            // ThreadState is a set of flags, so a background, sleeping or waiting thread is still
            // seen as suspended or running: Resume goes to a suspended thread, and Suspend to any
            // other that has started and not ended.
            if ((this.ConvertingThread.ThreadState & System.Threading.ThreadState.Suspended) != 0)
            {
                this.ConvertingThread.Resume();
                this.Pause_Button.Content = "Pause";
                return;
            }
            if ((this.ConvertingThread.ThreadState & (System.Threading.ThreadState.Unstarted | System.Threading.ThreadState.Stopped | System.Threading.ThreadState.Aborted)) == 0)
            {
                this.ConvertingThread.Suspend();
            }
            // The label reads "Resume" after any click that finds no suspended thread, even when
            // the thread is unstarted or has ended and nothing was suspended.
            this.Pause_Button.Content = "Resume";
        }
        /// <summary>
        /// Checks the install first, then sets up the window. Outside first use, the product key
        /// under HKLM Software must exist, its recorded Path must equal the executable path
        /// ignoring case, and Converter.exe.config must sit beside the executable; if any check
        /// fails, a message is shown and Close is called. On first use none of these checks run.
        /// After that it loads the save folder, starts a 500 ms timer that drives ti_Tick, loads
        /// the BASS plugins and the command-line paths, and runs initRecorder last.
        /// </summary>
        private void OnLoad(object sender, RoutedEventArgs e)
        {
            string newpath = "";
            try
            {
                // The key is opened read-only here, unlike in DoAdminTask.
                Microsoft.Win32.RegistryKey software = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software");
                Microsoft.Win32.RegistryKey aso = software.OpenSubKey("X Audio Converter");
                if (aso != null && !Converter.Properties.Settings.Default.FirstUse)
                {
                    Microsoft.Win32.RegistryKey regestry = aso.OpenSubKey("Register");
                    string path = regestry.GetValue("Path").ToString();
                    newpath = path;
                    string s = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\Converter.exe.config";
                    if (!string.Equals(path, System.Windows.Forms.Application.ExecutablePath.ToString(), StringComparison.InvariantCultureIgnoreCase) | !System.IO.File.Exists(s))
                    {
                        // Thrown only to reach the catch below, whose message includes the
                        // recorded path held in newpath. If the failure comes before Path is read,
                        // newpath is still empty.
                        throw new Exception();
                    }
                }
                if (aso == null && !Converter.Properties.Settings.Default.FirstUse)
                {
                    Window1.MSGShow("Error on load Application , you might have changed application path");
                    base.Close();
                }
            }
            catch
            {
                Window1.MSGShow("Error on load Application , you might have changed application path . please change cut application folder to " + newpath);
                base.Close();
            }
            try
            {
                try
                {
                    this.ToFolder_TextBox.Text = Converter.Properties.Settings.Default.SaveFolder;
                    this.timer.Interval = 500;
                    this.timer.Tick += new EventHandler(this.ti_Tick);
                    this.timer.Start();
                }
                catch (Exception ex)
                {
                    Window1.MSGShow("Can not create timer : " + ex.Message);
                }
                try
                {
                    // These paths are relative, so they resolve against the current working
                    // directory rather than the executable's folder. BASS_PluginLoad reports a
                    // failed load through its return value, so the catch sees only exceptions.
                    this.bass_ape_plugin = Un4seen.Bass.Bass.BASS_PluginLoad("DLL\\bass_ape.dll");
                    this.bass_mpc_plugin = Un4seen.Bass.Bass.BASS_PluginLoad("DLL\\bass_mpc.dll");
                    this.bass_ofr_plugin = Un4seen.Bass.Bass.BASS_PluginLoad("DLL\\bass_ofr.dll");
                    this.bass_spx_plugin = Un4seen.Bass.Bass.BASS_PluginLoad("DLL\\bass_spx.dll");
                    this.bass_tta_plugin = Un4seen.Bass.Bass.BASS_PluginLoad("DLL\\bass_tta.dll");
                    this.bass_wa_plugin = Un4seen.Bass.Bass.BASS_PluginLoad("DLL\\bass_wa.dll");
                    this.basscd_plugin = Un4seen.Bass.Bass.BASS_PluginLoad("DLL\\basscd.dll");
                    this.bassenc_plugin = Un4seen.Bass.Bass.BASS_PluginLoad("DLL\\bassenc.dll");
                    this.bassflac_plugin = Un4seen.Bass.Bass.BASS_PluginLoad("DLL\\bassflac.dll");
                    this.bassmidi_plugin = Un4seen.Bass.Bass.BASS_PluginLoad("DLL\\bassmidi.dll");
                    this.Basswma_plugin = Un4seen.Bass.Bass.BASS_PluginLoad("DLL\\basswma.dll");
                    this.basswv_plugin = Un4seen.Bass.Bass.BASS_PluginLoad("DLL\\basswv.dll");
                }
                catch (Exception ex)
                {
                    Window1.MSGShow("Can Not Load DLLs : " + ex.Message);
                }
                // GetCommandLineArgs includes the program's own path as its first element; the
                // FromFormat check below is what keeps an .exe path out of the list.
                string[] args = System.Environment.GetCommandLineArgs();
                for (int i = 0; i < args.Length; i++)
                {
                    string arg = args[i];
                    // Arguments shorter than four characters are taken as drive roots: the last
                    // character is dropped and a backslash appended. A quoted C:\ from the shell
                    // command arrives as C:" after argument parsing, because a backslash before a
                    // quote escapes it; dropping the quote and appending a backslash gives C:\.
                    if (arg.Length < 4)
                    {
                        try
                        {
                            if (System.IO.Directory.Exists(arg.Substring(0, arg.Length - 1) + "\\"))
                            {
                                this.OnSelectFolder(arg.Substring(0, arg.Length - 1) + "\\", this._IncludeSubDirecWhenStart);
                            }
                            else
                            {
                                // A short argument that is not a folder goes through the same
                                // Encode_Item path as a file.
                                Encode_Item encodeItem = new Encode_Item(arg, false);
                                if (encodeItem.FromFormat != ".exe" && encodeItem.FromFormat != ".EXE")
                                {
                                    this._EncoderItems.Add(encodeItem);
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        // Each argument has its own try with an empty catch, so one bad path does
                        // not stop the remaining ones from loading.
                        try
                        {
                            if (System.IO.Directory.Exists(arg))
                            {
                                this.OnSelectFolder(arg, this._IncludeSubDirecWhenStart);
                            }
                            else
                            {
                                Encode_Item encodeItem = new Encode_Item(arg, false);
                                if (encodeItem.FromFormat != ".exe" && encodeItem.FromFormat != ".EXE")
                                {
                                    this._EncoderItems.Add(encodeItem);
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch
            {
            }
            // Called after the outer try, so it runs even when plugin loading or argument handling
            // failed.
            this.initRecorder();
        }
        private void icon_DoubleClick(object sender, EventArgs e)
        {
            base.WindowState = System.Windows.WindowState.Normal;
        }
        /// <summary>
        /// Drags the window and stores its new position in the pair for the current scale. The save
        /// sits inside the same try, so a failing DragMove leaves the stored position unchanged.
        /// </summary>
        private void OnDrag(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                base.DragMove();
                if (this._scaled)
                {
                    Converter.Properties.Settings.Default.onscale_X = (int)base.Left;
                    Converter.Properties.Settings.Default.onscale_Y = (int)base.Top;
                }
                else
                {
                    Converter.Properties.Settings.Default.WindowX = (int)base.Left;
                    Converter.Properties.Settings.Default.WindowY = (int)base.Top;
                }
            }
            catch
            {
            }
        }
        private void OnMinimize(object sender, RoutedEventArgs e)
        {
            base.WindowState = System.Windows.WindowState.Minimized;
        }
        private void OnExit(object sender, RoutedEventArgs e)
        {
            base.Close();
        }
        private void ontest(object sender, RoutedEventArgs e)
        {
        }
        private void OnPlay(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.play(true);
        }
        private void OnShowItemSetting(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.ItemShowing_Grid.Visibility = System.Windows.Visibility.Visible;
        }
        /// <summary>
        /// Only Escape closes the item settings panel here; other keys pass through unhandled.
        /// </summary>
        private void On_ITEMSHOWING_Grid_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                this.ItemShowing_Grid.Visibility = System.Windows.Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Lets the user pick files with the same filter as the mix dialog. Only the first chosen
        /// path enters the history, while every chosen path is passed to ADD_File.
        /// </summary>
        private void OnSelectFile(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.Filter = string.Concat(new string[]
			{
				"All Supported Files | ",
				Un4seen.Bass.Bass.SupportedStreamExtensions,
				";",
				Un4seen.Bass.AddOn.Ape.BassApe.SupportedStreamExtensions,
				";",
				Un4seen.Bass.AddOn.Cd.BassCd.SupportedStreamExtensions,
				";",
				Un4seen.Bass.AddOn.Flac.BassFlac.SupportedStreamExtensions,
				";",
				Un4seen.Bass.AddOn.Mpc.BassMpc.SupportedStreamExtensions,
				";",
				Un4seen.Bass.AddOn.Ofr.BassOfr.SupportedStreamExtensions,
				";",
				Un4seen.Bass.AddOn.Spx.BassSpx.SupportedStreamExtensions,
				";",
				Un4seen.Bass.AddOn.Tta.BassTta.SupportedStreamExtensions,
				";",
				Un4seen.Bass.AddOn.Video.BassVideo.SupportedStreamExtensions,
				";",
				Un4seen.Bass.AddOn.Wma.BassWma.SupportedStreamExtensions,
				";",
				Un4seen.Bass.AddOn.Wv.BassWv.SupportedStreamExtensions,
				"|Mp3 Files (",
				Un4seen.Bass.Bass.SupportedStreamExtensions,
				")|",
				Un4seen.Bass.Bass.SupportedStreamExtensions,
				"|Cd Files (",
				Un4seen.Bass.AddOn.Cd.BassCd.SupportedStreamExtensions,
				")|",
				Un4seen.Bass.AddOn.Cd.BassCd.SupportedStreamExtensions,
				"|Flac Files (",
				Un4seen.Bass.AddOn.Flac.BassFlac.SupportedStreamExtensions,
				")|",
				Un4seen.Bass.AddOn.Flac.BassFlac.SupportedStreamExtensions,
				"|Ape Files (",
				Un4seen.Bass.AddOn.Ape.BassApe.SupportedStreamExtensions,
				")|",
				Un4seen.Bass.AddOn.Ape.BassApe.SupportedStreamExtensions,
				"|Midi Files (",
				Un4seen.Bass.AddOn.Midi.BassMidi.SupportedStreamExtensions,
				")|",
				Un4seen.Bass.AddOn.Midi.BassMidi.SupportedStreamExtensions,
				"|Mpc Files (",
				Un4seen.Bass.AddOn.Mpc.BassMpc.SupportedStreamExtensions,
				")|",
				Un4seen.Bass.AddOn.Mpc.BassMpc.SupportedStreamExtensions,
				"|Ofr Files (",
				Un4seen.Bass.AddOn.Ofr.BassOfr.SupportedStreamExtensions,
				")|",
				Un4seen.Bass.AddOn.Ofr.BassOfr.SupportedStreamExtensions,
				"|Spx Files (",
				Un4seen.Bass.AddOn.Spx.BassSpx.SupportedStreamExtensions,
				")|",
				Un4seen.Bass.AddOn.Spx.BassSpx.SupportedStreamExtensions,
				"|tta Files (",
				Un4seen.Bass.AddOn.Tta.BassTta.SupportedStreamExtensions,
				")|",
				Un4seen.Bass.AddOn.Tta.BassTta.SupportedStreamExtensions,
				"|Video Files (",
				Un4seen.Bass.AddOn.Video.BassVideo.SupportedStreamExtensions,
				")|",
				Un4seen.Bass.AddOn.Video.BassVideo.SupportedStreamExtensions,
				"|Wma Files (",
				Un4seen.Bass.AddOn.Wma.BassWma.SupportedStreamExtensions,
				")|",
				Un4seen.Bass.AddOn.Wma.BassWma.SupportedStreamExtensions,
				"|Wv Files (",
				Un4seen.Bass.AddOn.Wv.BassWv.SupportedStreamExtensions,
				")|",
				Un4seen.Bass.AddOn.Wv.BassWv.SupportedStreamExtensions,
				"|All Files |*.*"
			});
            openFileDialog.Multiselect = true;
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.File_Selecting_Grid.Visibility = System.Windows.Visibility.Hidden;
                // The five history fields shift down one place, so File1H holds the newest entry
                // and the old File5H value is dropped.
                this.File5H = this.File4H;
                this.File4H = this.File3H;
                this.File3H = this.File2H;
                this.File2H = this.File1H;
                this.File1H = openFileDialog.FileNames[0];
                this.ADD_File(openFileDialog.FileNames);
            }
        }

        /// <summary>
        /// Folder-picker handler; here the subfolder choice comes from Include_SubDirect_Checkbox,
        /// while dropped and command-line folders use _IncludeSubDirecWhenStart.
        /// </summary>
        private void OnSelectFolder(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog fb = new System.Windows.Forms.FolderBrowserDialog();
            fb.RootFolder = System.Environment.SpecialFolder.Desktop;
            fb.ShowNewFolderButton = false;
            if (fb.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.OnSelectFolder(fb.SelectedPath, this.Include_SubDirect_Checkbox.IsChecked.Value);
            }
        }
        /// <summary>
        /// Each thread takes its own path and subfolder flag, so folders chosen one right after
        /// another are each scanned once. The fields keep the last choice; the cancel flag is set
        /// before Start.
        /// </summary>
        private void OnSelectFolder(string path, bool _OkSubDirect)
        {
            // The lambda captures path and _OkSubDirect, so ADD_Folder receives these arguments
            // rather than the shared fields set below.
            this.FolderTh = new System.Threading.Thread(new System.Threading.ThreadStart(() => this.ADD_Folder(path, _OkSubDirect)));
            this.File5H = this.File4H;
            this.File4H = this.File3H;
            this.File3H = this.File2H;
            this.File2H = this.File1H;
            this.File1H = path;
            this.FolderSelectedPath = path;
            this.Canceladding = false;
            this.OkSubDirec = _OkSubDirect;
            // A foreground thread keeps the process running until the scan finishes, even after
            // the window closes. The apartment state and priority take effect only because they
            // are set before Start.
            this.FolderTh.IsBackground = false;
            this.FolderTh.TrySetApartmentState(System.Threading.ApartmentState.MTA);
            this.FolderTh.Priority = System.Threading.ThreadPriority.Highest;
            this.FolderTh.Start();
            this.File_Selecting_Grid.Visibility = System.Windows.Visibility.Collapsed;
        }
        /// <summary>
        /// Closes the edit panels. When more than one item is selected, it puts the first selected
        /// Encode_Item into the list slots of every other selected item, so the list then holds
        /// that one object several times and a later edit to it shows in each place. With A, B and
        /// C selected, the slots of B and C both hold A afterwards.
        /// </summary>
        private void OnItemEditingOk(object sender, RoutedEventArgs e)
        {
            this.ItemShowing_Grid.Visibility = System.Windows.Visibility.Collapsed;
            this.MP3_GRID.Visibility = System.Windows.Visibility.Collapsed;
            if (this.Converting_Listbox.SelectedItems.Count > 1)
            {
                // Replacing an item changes SelectedItems, so the selection is copied first.
                object[] selected = new object[this.Converting_Listbox.SelectedItems.Count];
                this.Converting_Listbox.SelectedItems.CopyTo(selected, 0);
                Encode_Item first = selected[0] as Encode_Item;
                if (first != null)
                {
                    for (int i = 1; i < selected.Length; i++)
                    {
                        Encode_Item other = selected[i] as Encode_Item;
                        this._EncoderItems.EncoderItems[this._EncoderItems.EncoderItems.IndexOf(other)] = first;
                    }
                }
            }
        }
        private void ConverterGRID_OnTagImage(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (this.Converting_Listbox.SelectedItem != null)
            {
                Encode_Item temp1 = (Encode_Item)this.Converting_Listbox.SelectedItem;
            }
        }
        /// <summary>
        /// Adds the selected drive tracks through ADD_Track, skipping any whose TotalSecends is
        /// zero or less.
        /// </summary>
        private void OnOkDrive(object sender, RoutedEventArgs e)
        {
            foreach (object o in this.Drives_ListBox.SelectedItems)
            {
                Converter.DriveItem item = o as Converter.DriveItem;
                if (item.TotalSecends > 0.0)
                {
                    this.ADD_Track(item);
                }
            }
        }
    }
}
