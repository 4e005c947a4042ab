/*
 * Records audio through a separate Recorder.exe process, plays back the last recording with BASS,
 * and runs a periodic tick that updates recording time, the playback slider, auto-scaling of the
 * main grid, the indexing status and encode progress. The last recording's folder, file name and
 * format are captured by OnStartRecord; the play, finish and add-file handlers rebuild the same
 * path from them. recHandle holds the playback stream. inRecord and recInPlay tell ti_Tick what to
 * refresh. _recProgChanged keeps ti_Tick's slider updates from seeking. initRecorder must run
 * before recording, and OnStartRecord must have started the process before the stop or finish
 * handlers write to its input.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Un4seen.Bass;
using Un4seen.Bass.AddOn.Tags;
using Un4seen.Bass.AddOn.Video;
using Converter;

namespace RaldeVex
{
    public partial class Window1 : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Opens the path as a BASS video stream and reads its info. It counts as video only when
        /// info exists and the frame duration, width and height are all nonzero. The stream is
        /// freed on both return paths, so no handle stays open after the check.
        /// </summary>
        private bool GetFileIsVideo(string path)
        {
            int videoStream = BassVideo.BASS_Video_StreamCreateFile(path, BASSVIDEOFlag.BASS_VIDEO_DEFAULT, BASSFlag.BASS_DEFAULT, null, IntPtr.Zero);
            BASS_VIDEO_INFO info = BassVideo.BASS_Video_GetInfo(videoStream);
            if (info != null && info.AvgTimePerFrame != 0 && info.Width != 0 && info.Height != 0)
            {
                BassVideo.BASS_Video_StreamFree(videoStream);
                return true;
            }
            BassVideo.BASS_Video_StreamFree(videoStream);
            return false;
        }

        /// <summary>
        /// Both accessors work in bytes: the getter returns the byte position, and the setter
        /// converts a byte value to seconds before seeking. Byte units match the slider, whose
        /// Maximum is set to the channel length in bytes when playback starts.
        /// </summary>
        public double RecorderFilePosition
        {
            get
            {
                return Bass.BASS_ChannelGetPosition(recHandle);
            }
            set
            {
                Bass.BASS_ChannelSetPosition(recHandle, Bass.BASS_ChannelBytes2Seconds(recHandle, (long)value));
            }
        }

        public string RecSavePath
        {
            get
            {
                return recSavePath;
            }
            set
            {
                recSavePath = value;
            }
        }

        /// <summary>
        /// The stream for the last recording is opened only on demand. For folder "C:\Recorded",
        /// name N and format "MP3", it opens "C:\Recorded\N.MP3". If opening fails, recHandle stays
        /// 0 and the click does nothing; the next click tries again. After that, the button toggles
        /// according to the channel state.
        /// </summary>
        private void RecorderGrid_PlayButton_Click(object sender, RoutedEventArgs e)
        {
            if (recHandle == 0)
            {
                recHandle = Bass.BASS_StreamCreateFile(Path.Combine(recLastFolderName, recLastFileName + "." + recLastToFormat), 0L, 0L, BASSFlag.BASS_DEFAULT);
            }
            if (recHandle != 0)
            {
                switch (Bass.BASS_ChannelIsActive(recHandle))
                {
                    // Resuming a paused channel with restart false continues from the paused
                    // position, so the slider range set earlier still applies.
                    case BASSActive.BASS_ACTIVE_PAUSED:
                        if (Bass.BASS_ChannelPlay(recHandle, false))
                        {
                            RecorderGrid_PlayButton.Content = "Pause";
                            recInPlay = true;
                        }
                        break;
                    case BASSActive.BASS_ACTIVE_PLAYING:
                        if (Bass.BASS_ChannelPause(recHandle))
                        {
                            RecorderGrid_PlayButton.Content = "Play";
                            recInPlay = false;
                        }
                        break;
                    // Stopped covers a freshly opened stream. The slider is reset and its range
                    // set to the channel length in bytes, so slider values and
                    // RecorderFilePosition share one unit.
                    case BASSActive.BASS_ACTIVE_STOPPED:
                        if (Bass.BASS_ChannelPlay(recHandle, false))
                        {
                            RecorderGrid_PlayButton.Content = "Pause";
                            RecorderGrid_FilerecordedSilder.Value = 0;
                            RecorderGrid_FilerecordedSilder.Minimum = 0;
                            RecorderGrid_FilerecordedSilder.Maximum = Bass.BASS_ChannelGetLength(recHandle);
                            recInPlay = true;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Starts a new recording process and, only if it starts, switches the UI into recording
        /// mode. The file name comes from the current time.
        /// </summary>
        private void OnStartRecord()
        {
            // The time text follows the current culture. Spaces, slashes and colons become
            // underscores so the name is a valid file name and stays one argument; other
            // characters the culture uses stay as they are.
            recLastFileName = DateTime.Now.ToString().Replace(" ", "_").Replace("/", "_").Replace(":", "_");
            // The previous recorder has ended; its process handle is released before the next.
            if (recorderprocess != null)
                recorderprocess.Dispose();
            recorderprocess = new Process();
            recorderprocess.StartInfo.CreateNoWindow = true;
            // Recorder.exe is looked up beside the running executable, not in the current
            // directory.
            recorderprocess.StartInfo.FileName = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\Recorder.exe";
            recorderprocess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            // The recorder ends on a line from its standard input, which OnStopRecorder writes.
            recorderprocess.StartInfo.UseShellExecute = false;
            recorderprocess.StartInfo.RedirectStandardInput = true;
            // Folder and format are read now and kept, so Play and Add File later find this
            // recording even if the controls change afterwards.
            recLastFolderName = RecorderGrid_SaveTextBox.Text;
            recLastToFormat = RecorderGrid_FormatCombo.SelectedItem as string;
            // Arguments are positional and space-separated: folder, format, stereo flag, bitrate,
            // device index, input index, volume (the slider's 0–100 as the input level 0–1, with a
            // dot), file name. Spaces in the folder and file name become a fixed token so each
            // field stays one argument. Keep this order in step with Recorder.exe.
            recorderprocess.StartInfo.Arguments = recLastFolderName.Replace(" ", "&^*&^*#$^$^") + " " +//save Directory
                                                     recLastToFormat + " " +//Format 
                                                     RecorderGrid_Stereo.IsChecked.Value.ToString() + " " +// Stereo
                                                     RecorderGrid_BitrateCombo.SelectedItem + " " +// Bitrate
                                                     RecorderGrid_DeviceCombo_.SelectedIndex + " " 
                                                    + RecorderGrid_InputCombo.SelectedIndex.ToString() + " " //Input Device
                                                    +(RecorderGrid_VolSlider.Value / 100).ToString(System.Globalization.CultureInfo.InvariantCulture) + " " //Vol of input
                                                    + recLastFileName.Replace(" ", "&^*&^*#$^$^") //fileName
                                                    ;
            // On a failed start nothing else changes, and the buttons stay as they were.
            if (recorderprocess.Start())
            {
                RecorderGrid_StartButton.IsEnabled = false;
                RecorderGrid_StopButton.IsEnabled = true;
                RecorderStoryboard.Begin(this, true);
                inRecord = true;
                // The counter restarts at zero; ti_Tick adds the timer interval to it on each tick
                // while inRecord is true.
                RecordedTime = 0f;
                RecorderGrid_PlayButton.IsEnabled = false;
                // Any open playback stream belongs to the previous recording. It is freed so the
                // next Play opens the new file.
                if (recHandle != 0)
                {
                    Bass.BASS_StreamFree(recHandle);
                    recHandle = 0;
                    RecorderGrid_PlayButton.Content = "Play";
                }
            }
        }

        /// <summary>
        /// Requires a process started by OnStartRecord with redirected input; StandardInput is
        /// unavailable otherwise. The finish button runs the same steps when a recording is active.
        /// </summary>
        private void OnStopRecorder()
        {
            // The recorder stops on the Enter it waits for, so it finishes its file; it is killed
            // only when it has not ended a few seconds later.
            recorderprocess.StandardInput.WriteLine();
            if (!recorderprocess.WaitForExit(5000))
                recorderprocess.Kill();
            // The UI goes back to idle even when the process had to be killed.
            RecorderGrid_StartButton.IsEnabled = true;
            RecorderGrid_StopButton.IsEnabled = false;
            RecorderStoryboard.Remove(this);
            inRecord = false;
            RecorderGrid_PlayButton.IsEnabled = true;
        }

        /// <summary>
        /// Reads the selected input's current level, switches that input on at the same level and
        /// shows the level on the slider. For example, a level of 0.6 shows as 60. Setting the
        /// slider also runs its ValueChanged handler, which sets the input level again.
        /// </summary>
        private void RecorderGrid_InputCombo_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            float vol = 0f;
            Bass.BASS_RecordGetInput(RecorderGrid_InputCombo.SelectedIndex, ref vol);
            Bass.BASS_RecordSetInput(RecorderGrid_InputCombo.SelectedIndex, BASSInput.BASS_INPUT_ON, vol);
            recVolume = vol;
            RecorderGrid_VolSlider.Value = vol * 100;
        }

        private void RecorderGrid_FormatCombo_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            recLastToFormat = RecorderGrid_FormatCombo.SelectedItem as string;
            // WAV is written uncompressed, so the bitrate choice is disabled; any other format
            // enables it again.
            if (recLastToFormat == "WAV")
            {
                RecorderGrid_BitrateCombo.IsEnabled = false;
                return;
            }
            RecorderGrid_BitrateCombo.IsEnabled = true;
        }

        /// <summary>
        /// Initializes the selected recording device and refills the input list from it.
        /// </summary>
        private void RecorderGrid_DeviceCombo__SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // The first device is taken only when nothing is selected, so the user's choice stays.
            if (RecorderGrid_DeviceCombo_.SelectedIndex < 0)
                RecorderGrid_DeviceCombo_.SelectedValue = Bass.BASS_RecordGetDeviceInfo(0).name;
            // The input queries below are answered by the device that this call makes current.
            Bass.BASS_RecordInit(RecorderGrid_DeviceCombo_.SelectedIndex);
            // get all inputs of this device and add to inputcombo
            RecorderGrid_InputCombo.Items.Clear();
            string name;
            int j = 0;
            // Inputs are enumerated by index until BASS returns no name. Each microphone-type
            // input becomes the selection with its level on the slider, so with several
            // microphones the last one wins. With inputs "Line" then "Mic", index 1 ends up
            // selected. With no microphone, nothing is selected after the clear.
            while ((name = Bass.BASS_RecordGetInputName(j)) != null)
            {
                float vol = 0f;
                Bass.BASS_RecordGetInput(j, ref vol);
                RecorderGrid_InputCombo.Items.Add(name);
                if (Bass.BASS_RecordGetInputType(j) == BASSInputType.BASS_INPUT_TYPE_MIC)
                {
                    RecorderGrid_InputCombo.SelectedIndex = j;
                    RecorderGrid_VolSlider.Value = vol * 100;
                }
                j++;
            }
        }

        /// <summary>
        /// Sets up the recorder tab once: the animation, the default recording device, the device
        /// list, the format and bitrate choices, stereo, and the save folder. An exception at any
        /// step skips the rest and only shows a message, so later controls may stay empty.
        /// </summary>
        private void initRecorder()
        {
            try
            {
                RecorderStoryboard = (Storyboard)this.Resources["On Record"];
                RecorderGrid_PlayButton.IsEnabled = false;
                Bass.BASS_RecordInit(-1);
                RecorderGrid_StopButton.IsEnabled = false;
                foreach (BASS_DEVICEINFO d in Bass.BASS_RecordGetDeviceInfos())
                {
                    RecorderGrid_DeviceCombo_.Items.Add(d.name);
                }
                // Selecting the first device's name raises the device combo's SelectionChanged,
                // which initializes that device and fills the input list.
                RecorderGrid_DeviceCombo_.SelectedValue = Bass.BASS_RecordGetDeviceInfo(0).name;
                RecorderGrid_FormatCombo.Items.Add("MP3");
                RecorderGrid_FormatCombo.SelectedItem = "MP3";
                RecorderGrid_BitrateCombo.Items.Add(32);
                RecorderGrid_BitrateCombo.Items.Add(64);
                RecorderGrid_BitrateCombo.Items.Add(128);
                RecorderGrid_BitrateCombo.Items.Add(192);
                RecorderGrid_BitrateCombo.Items.Add(256);
                RecorderGrid_BitrateCombo.Items.Add(320);
                // Index 5 is the last of the six entries, 320.
                RecorderGrid_BitrateCombo.SelectedIndex = 5;
                RecorderGrid_Stereo.IsChecked = true;
                RecorderGrid_SaveTextBox.Text = @"C:\Recorded";
            }
            catch (Exception)
            {
                MSGShow("X Audio Converter can not initialize recorder , You might have not any Recorder Device");
            }
        }

        /// <summary>
        /// The slider runs 0–100 and the BASS input level 0–1, so 75 on the slider sets 0.75.
        /// recVolume keeps the slider value.
        /// </summary>
        private void RecorderGrid_VolSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            recVolume = (float)e.NewValue;
            Bass.BASS_RecordSetInput(RecorderGrid_InputCombo.SelectedIndex, BASSInput.BASS_INPUT_ON, (float)(e.NewValue / 100));
        }

        private void RecorderGrid_StopButton_Click(object sender, RoutedEventArgs e)
        {
            OnStopRecorder();
        }

        private void RecorderGrid_Stereo_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void RecorderGrid_StartButton_Click(object sender, RoutedEventArgs e)
        {
            // The text box wins over any path chosen earlier, so a typed folder is used.
            recSavePath = RecorderGrid_SaveTextBox.Text;
            OnStartRecord();
        }

        /// <summary>
        /// A left click picks a folder with a dialog and writes it to the text box. Any other
        /// button, while no encoding runs, creates the folder if needed and opens it through the
        /// shell. Errors in that second path are ignored.
        /// </summary>
        private void RecorderGrid_SaveButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                System.Windows.Forms.FolderBrowserDialog folderDialog = new System.Windows.Forms.FolderBrowserDialog();
                if (folderDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    recSavePath = folderDialog.SelectedPath;
                    RecorderGrid_SaveTextBox.Text = recSavePath;
                }
            }
            else if (!IN_encoding)
            {
                try
                {
                    if (!Directory.Exists(RecorderGrid_SaveTextBox.Text))
                    {
                        Directory.CreateDirectory(RecorderGrid_SaveTextBox.Text);
                    }
                    Process.Start(RecorderGrid_SaveTextBox.Text);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Ends an active recording the same way OnStopRecorder does, then closes playback if it is
        /// running. A paused playback has recInPlay false, so its stream stays open here.
        /// </summary>
        private void RecorderGrid_FinishButton_Click(object sender, RoutedEventArgs e)
        {
            if (inRecord)
            {
                recorderprocess.StandardInput.WriteLine();
                if (!recorderprocess.WaitForExit(5000))
                    recorderprocess.Kill();
                RecorderGrid_StartButton.IsEnabled = true;
                RecorderGrid_StopButton.IsEnabled = false;
                RecorderStoryboard.Remove(this);
                inRecord = false;
                RecorderGrid_PlayButton.IsEnabled = true;
            }
            if (recInPlay)
            {
                RecorderGrid_PlayButton.Content = "Play";
                Bass.BASS_StreamFree(recHandle);
                recHandle = 0;
                RecorderGrid_FilerecordedSilder.Value = 0;
                recInPlay = false;
            }
        }

        /// <summary>
        /// Only slider moves made by the user seek. ti_Tick sets _recProgChanged around its own
        /// update, so writing the current position back to the slider does not trigger a seek.
        /// </summary>
        private void RecorderGrid_FilerecordedSilder_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!_recProgChanged)
            {
                RecorderFilePosition = e.NewValue;
            }
        }

        /// <summary>
        /// Queues the last recording for conversion when a recording name is known. Both branches
        /// add the same path. While playing, the playback stream is freed first and the play button
        /// and slider are reset. Exceptions are ignored, so a failed add leaves the list unchanged.
        /// </summary>
        private void RecorderGrid_AddFileButton_Click(object sender, RoutedEventArgs e)
        {
            if (recLastFileName != string.Empty)
            {
                try
                {
                    if (recInPlay)
                    {
                        Bass.BASS_StreamFree(recHandle);
                        recHandle = 0;
                        RecorderGrid_PlayButton.Content = "Play";
                        RecorderGrid_FilerecordedSilder.Value = 0;
                        _EncoderItems.EncoderItems.Add(new Encode_Item(Path.Combine(recLastFolderName, recLastFileName + "." + recLastToFormat), false));
                    }
                    else
                    {
                        _EncoderItems.EncoderItems.Add(new Encode_Item(Path.Combine(recLastFolderName, recLastFileName + "." + recLastToFormat), false));
                    }
                }
                catch (Exception ex)
                {

                }
            }
        }

        public nint Handle
        {
            get
            {
                return new IntPtr(100);
            }
        }

        /// <summary>
        /// Runs on every timer tick and refreshes each part of the window in turn. The parts are
        /// the recording time, recorder playback, the top-most setting, auto-scaling, indexing
        /// status, encode progress, main playback progress and the encode button.
        /// </summary>
        private void ti_Tick(object sender, EventArgs e)
        {
            if (inRecord)
            {
                // The time counts tick intervals in milliseconds rather than measured clock time.
                // With a 100 ms interval, 50 ticks give 5000, shown as 5 seconds.
                RecordedTime += timer.Interval;
                RecorderGrid_TimeLable.Content = new Time_Format((RecordedTime / 1000)).ToString () + " Recorded";
            }
            if (recInPlay)
            {
                _recProgChanged = true;
                RecorderGrid_FilerecordedSilder.Value = RecorderFilePosition;
                // The position equals the length in bytes only when playback has reached the end.
                // The slider then returns to 0 and the button offers Play again.
                if (RecorderGrid_FilerecordedSilder.Maximum == RecorderFilePosition)
                {
                    RecorderGrid_FilerecordedSilder.Value = 0;
                    RecorderGrid_PlayButton.Content = "Play";
                }
                _recProgChanged = false;
            }
            // The setting follows the window's current Topmost state on every tick; it is not
            // saved here.
            if (this .Topmost )
            {
                Converter.Properties.Settings.Default.TopMost = true;
            }
            else
            {
                Converter.Properties.Settings.Default.TopMost = false;
            }
            // Auto-scale counts _TimeRemainigToScale down by the timer interval while the mouse
            // stays off the grid; hovering restarts the countdown. When the count reaches zero, or
            // passes below it, and the mouse is away, the grid shrinks and the window moves to the
            // saved position. For example, 3000 with a 100 ms interval reaches 0 after 30 quiet
            // ticks and scales on the next tick.
            if (!_scaled && _AutoScale && _GoScale)
            {
                if (_TimeRemainigToScale > 0)
                {
                    _TimeRemainigToScale -= timer.Interval;
                    if (MasterGrid.IsMouseOver)
                    {
                        _TimeRemainigToScale = _TimeToScale;
                    }
                }
                else if (_TimeRemainigToScale < 0 )
                {
                    if (!MasterGrid.IsMouseOver)
                    {
                        MasterGridScale.ScaleX = _MasterGridScale;
                        MasterGridScale.ScaleY = _MasterGridScale;
                        this.Left = Converter.Properties.Settings.Default.onscale_X;
                        this.Top = Converter.Properties.Settings.Default.onscale_Y;
                        // Top margin is -(0.5H - sH + 0.5sH), which is -0.5H(1-s), and the bottom
                        // margin is the positive value. For a height of 600 and a scale of 0.5,
                        // that gives -150 and 150, moving the shrunken grid up by half the height
                        // it lost.
                        MasterGrid.Margin = new Thickness(0, -(0.5 * window.Height - _MasterGridScale * window.Height + 0.5 * (_MasterGridScale * window.Height)), 0, 0.5 * window.Height - _MasterGridScale * window.Height + 0.5 * (_MasterGridScale * window.Height));
                        _scaled = true;
                        _TimeRemainigToScale = _TimeToScale;
                        _GoScale = true;
                    }
                }
                else if (_TimeRemainigToScale == 0 && !MasterGrid.IsMouseOver)
                {
                    MasterGridScale.ScaleX = _MasterGridScale;
                    MasterGridScale.ScaleY = _MasterGridScale;
                    this.Left = Converter.Properties.Settings.Default.onscale_X;
                    this.Top = Converter.Properties.Settings.Default.onscale_Y;
                    MasterGrid.Margin = new Thickness(0, -(0.5 * window.Height - _MasterGridScale * window.Height + 0.5 * (_MasterGridScale * window.Height)), 0, 0.5 * window.Height - _MasterGridScale * window.Height + 0.5 * (_MasterGridScale * window.Height));
                    _scaled = true;
                    _TimeRemainigToScale = _TimeToScale;
                    _GoScale = true;
                }
            }
            // While indexing is flagged, a running process named RefreshApp shows the indicator
            // and offers Stop. Without such a process, and whenever indexing is off, the button
            // offers Start and the indicator is hidden.
            if (InIndexing)
            {
                Process [] refreshProcesses  = Process.GetProcessesByName("RefreshApp");
                if (refreshProcesses.Length > 0)
                {
                    SettingRefreshButton.Content = "Stop";
                    if (PRO_Search_Grid_Inrefresh.Visibility == Visibility.Collapsed)
                    {
                        PRO_Search_Grid_Inrefresh.Visibility = Visibility.Visible;
                    }
                }
                else
                {
                    SettingRefreshButton.Content = "Start";
                    if (PRO_Search_Grid_Inrefresh.Visibility == Visibility.Visible)
                    {
                        PRO_Search_Grid_Inrefresh.Visibility = Visibility.Collapsed;
                    }
                }
            }
            else
            {
                SettingRefreshButton.Content = "Start";
                if (PRO_Search_Grid_Inrefresh.Visibility == Visibility.Visible)
                {
                    PRO_Search_Grid_Inrefresh.Visibility = Visibility.Collapsed;
                }
            }
            // Progress is position divided by length, in percent, for the progress bar and the
            // item. Video uses the BassVideo position; a mix uses BASS byte positions. At
            // 3,000,000 of 12,000,000 bytes the fraction is 0.25, shown as 25, and item.Encoded
            // takes the truncated integer.
            if (this.EncodeStart)
            {
                if(VideoInConvert | MixInConvert )
                {
                    if(VideoInConvert)
                    {
                        try
                        {
                            double encodedFraction = (double)BassVideo.BASS_Video_GetPosition(EncodeStream) / BassVideo.BASS_Video_GetLength(EncodeStream);
                            Encoding_ProgrossBar.Maximum = 100;
                            Encoding_ProgrossBar.Minimum = 0;
                            Encoding_ProgrossBar.Value = encodedFraction * 100;
                            item.Encoded = (int)(encodedFraction * 100);
                            // Only at exactly the full length are the video and mix streams
                            // stopped and freed here; the plain stream branch frees nothing.
                            if (encodedFraction == 1)
                            {
                                BassVideo.BASS_Video_Stop(EncodeStream);
                                BassVideo.BASS_Video_StreamFree(EncodeStream);
                            }
                        }
                        catch (Exception)
                        {

                        }
                    }
                    else
                    {
                        double encodedFraction = (double)Bass.BASS_ChannelGetPosition(EncodeStream, BASSMode.BASS_POS_BYTES) / Bass.BASS_ChannelGetLength(EncodeStream);
                        Encoding_ProgrossBar.Maximum = 100;
                        Encoding_ProgrossBar.Minimum = 0;
                        Encoding_ProgrossBar.Value = encodedFraction * 100;
                        item.Encoded = (int)(encodedFraction * 100);
                        if (encodedFraction == 1)
                        {
                            Bass.BASS_ChannelStop(EncodeStream);
                            Bass.BASS_StreamFree(EncodeStream);
                        }
                    }
                }
                else
                {
                    double encodedFraction = (double) Bass.BASS_ChannelGetPosition(EncodeStream) / Bass.BASS_ChannelGetLength(EncodeStream);
                    Encoding_ProgrossBar.Maximum = 100;
                    Encoding_ProgrossBar.Minimum = 0;
                    Encoding_ProgrossBar.Value = encodedFraction * 100;
                    item.Encoded = (int)(encodedFraction * 100);
                }
            }
            // Main playback progress uses the same guard pattern as the recorder slider, so
            // writing the track position does not seek.
            if (handle != 0)
            {
                _progressChanged = true ;
                ProgrossBar.Value = TrackPosition;
                this._Time = new Time_Format (TrackPosition);
                _progressChanged = false;
            }
            // Runs on every tick while no encoding is active, keeping the pause button hidden and
            // the encode button on Start.
            if (!IN_encoding) 
            {
                Pause_Button.Visibility = Visibility.Collapsed;
                Encode_Button.Content = "Start";
                Encode_Button.ToolTip = "Start Converting";
            }
        }

        /// <summary>
        /// Rebuilds the search results from a list file under the common application data folder,
        /// one path per line. The search text is used as a case-insensitive regular expression, so
        /// "a.c" also matches "abc". An empty search only clears the results and the count. A
        /// missing file or an invalid pattern throws, and the empty catch ends the call with the
        /// results cleared.
        /// </summary>
        public void SearchForFile(string value)
        {
            string listFile = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + "\\X Audio Converter\\XAC_Files.txt";
            try
            {
                FileFinded = 0;
                _EncoderItems.SearchItems.Clear();
                if (value != "")
                {
                    foreach (string path in File.ReadAllLines(listFile))
                    {
                        if (Regex.IsMatch(path, value, RegexOptions.CultureInvariant | RegexOptions.IgnoreCase))
                        {
                            _EncoderItems.SearchItems.Add(new SearchItem(path));
                            FileFinded++;
                        }
                    }
                    ASO_Finded.Text = FileFinded.ToString() + " File Found";
                    // With no match, Items[0] throws, and the catch ends the call after the count
                    // text has been set.
                    ASO_Grid_Searched_ListBox.ScrollIntoView(ASO_Grid_Searched_ListBox.Items[0]);
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Returns true when the first argument was a registration command it handled, false for
        /// any other first argument. No arguments at all also registers the context-menu entries.
        /// </summary>
        private static bool ProcessRegistryCommand(string[] args)
        {
            //x-audio-converter.exe -register
            if (args.Length == 0 || string.Compare(args[0], "-register", true) == 0)
            {
                // Get exe name and full path
                string exeName = System.Windows.Forms.Application.ExecutablePath;
                string menuText = "X Audio Converter";
                // The command quotes both parts, so paths with spaces stay single arguments. For
                // example, an executable at C:\App\x.exe gives "C:\App\x.exe" "%L". The shell
                // replaces %L with the chosen item's path.
                string menuCommand = string.Format("\"{0}\" \"%L\"", exeName);

                FileShellExtension.Register("Directory", menuText, "Convert Folder", menuCommand);
                FileShellExtension.Register("Drive", menuText, "Convert Drive Files", menuCommand);
                FileShellExtension.Register("wmafile", menuText, "Convert File", menuCommand);
                FileShellExtension.Register("mp3file", menuText, "Convert File", menuCommand);
                FileShellExtension.Register("oggfile", menuText, "Convert File", menuCommand);
                FileShellExtension.Register("flacfile", menuText, "Convert File", menuCommand);
                FileShellExtension.Register("faacfile", menuText, "Convert File", menuCommand);
                FileShellExtension.Register("wavfile", menuText, "Convert File", menuCommand);
                FileShellExtension.Register("wvfile", menuText, "Convert File", menuCommand);
                FileShellExtension.Register("aacfile", menuText, "Convert File", menuCommand);
                FileShellExtension.Register("flacfile", menuText, "Convert File", menuCommand);
               
                return true;
            }

            if (string.Compare(args[0], "-unregister", true) == 0)
            {
                // Every entry that -register writes goes.
                FileShellExtension.Unregister("Directory", "X Audio Converter");
                foreach (string fileType in new[] { "Drive", "wmafile", "mp3file", "oggfile", "flacfile", "faacfile", "wavfile", "wvfile", "aacfile" })
                    FileShellExtension.Unregister(fileType, "X Audio Converter");
                return true;
            }
            return false;
        }

        /// <summary>
        /// Appends a message to the events list that the window shows.
        /// </summary>
        public void AddEvent(string message)
        {
            _EncoderItems.EventItems.Add(new EventsItem(message));
        }

        /// <summary>
        /// Sets a flag for each external encoder found in the Encoders folder. Flags are only ever
        /// set to true here, never cleared. WMA and WAV are marked available with no file check.
        /// The AAC+ flag needs all three of its files. Any exception is reported in a message box.
        /// </summary>
        private void CheckEncoderExist()
        {
            try
            {
                // The encoders are looked up in the Encoders folder beside the executable, as the
                // conversion uses them, whatever the current directory.
                string encoderFolder = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\Encoders\\";
                if (File.Exists(encoderFolder + "lame.exe"))
                {
                    EncoderMP3_Exits = true;
                }
                if (File.Exists(encoderFolder + "enc_aacplus.dll") && File.Exists(encoderFolder + "enc_aacplus.exe") && File.Exists(encoderFolder + "nscrt.dll"))
                {
                    EncoderWinamp_Exits = true;

                }
                if (File.Exists(encoderFolder + "faac.exe"))
                {
                    EncoderFAAC_Exits = true;

                }
                if (File.Exists(encoderFolder + "flac.exe"))
                {
                    EncoderFlac_Exits = true;

                }
                if (File.Exists(encoderFolder + "mppenc.exe"))
                {
                    EncoderMPC_Exits = true;

                }
                if (File.Exists(encoderFolder + "oggenc2.exe"))
                {
                    EncoderOGG_Exits = true;

                }
                if (File.Exists(encoderFolder + "wavpack.exe"))
                {
                    EncoderWV_Exits = true;

                }
                
                    EncoderWMA_Exits = true;
              
                
                    EncoderWav_Exits = true;
              
                if (File.Exists(encoderFolder + "twolame.exe"))
                {
                    EncoderMP2_Exits = true;

                }

            }
            catch (Exception ex)
            {
                MSGShow("Can not Check Exits of Encoders :" + ex.Message );
            }
        }

        /// <summary>
        /// Compares an extension, including its leading dot as Path.GetExtension returns it,
        /// against a fixed list, ignoring case. ".MP3" is accepted, while "mp3" without the dot is
        /// not. The non-short-circuit | evaluates every comparison.
        /// </summary>
        private bool SupportFormat(string ext)
        {
            if (ext .Equals (".mp3" ,StringComparison .InvariantCultureIgnoreCase ) |
                ext.Equals(".mp3pro", StringComparison.InvariantCultureIgnoreCase) |
                ext .Equals (".dat" ,StringComparison .InvariantCultureIgnoreCase ) |
                ext .Equals (".ogg" ,StringComparison .InvariantCultureIgnoreCase ) |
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
                ext.Equals(".wv", StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }
         return false;
        }

        /// <summary>
        /// A given tag is copied field by field. Otherwise a nonempty path is read with BASS's tag
        /// reader. An empty path, or a read that throws, returns an empty TAG_INFO instead of
        /// failing.
        /// </summary>
        public static TAG_INFO GetTag(Tag tag , string path)
        {
            TAG_INFO tagInfo = new TAG_INFO();
            if ( tag != null)
            {
                tagInfo .album = tag .Album ;
                tagInfo .albumartist = tag .Albumartist ;
                tagInfo .artist = tag .Artist ;
                tagInfo .bitrate = tag .Bitrate ;
                tagInfo .bpm = tag .Bpm ;
                tagInfo .channelinfo = tag .Channelinfo ;
                tagInfo .comment = tag .Comment ;
                tagInfo .composer = tag .Composer ;
                tagInfo .copyright = tag .Copyright ;
                tagInfo .duration = tag .Duration ;
                tagInfo .encodedby = tag .Encodedby ;
                tagInfo .filename = tag .Filename ;
                tagInfo .genre = tag .Genre ;
                tagInfo .title = tag .Title;
                tagInfo .track = tag .Track ;
                tagInfo .year = tag .Year ;

            }
            else if (path != "")
            {
                try
                {
                    tagInfo = new TAG_INFO(path);
                }
                catch (Exception)
                {
                }
            }
            return tagInfo;
        }

        /// <summary>
        /// Shows a blocking Windows Forms message box; being static, it is usable from static
        /// members such as GetTag's callers.
        /// </summary>
        public static void MSGShow(string p)
        {
            System.Windows.Forms.MessageBox.Show( p);
        }
    }
}
