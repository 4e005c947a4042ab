/*
 * Holds the window's queue and player logic. Bindable properties expose encoder flags, settings
 * and history slots, and several of their getters re-read Converter.Properties.Settings.Default on
 * every access. Items enter the queue through ADD_File, ADD_Track or ADD_Folder. ADD_Folder
 * reaches controls only through Dispatcher.BeginInvoke calls into ChangeWindowValue and OnADDItem,
 * and it shares the Canceladding flag with the cancel handlers. OnEncode copies the queue into
 * ConvertingItems and starts the Encode thread, and a second click aborts that thread. Playback
 * works on one shared BASS channel handle, which play, TrackPosition, the progress bar and the
 * volume slider all use.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Forms;
using System.Windows.Input;
using System.Threading;
using System.ComponentModel;
using System.IO;
using System.Windows.Threading;
using System.ServiceProcess;
using Microsoft.Win32;
using Un4seen.Bass;
using Un4seen.Bass.AddOn.Cd;
using RaldeVex;
namespace RaldeVex
{
    public partial class Window1 : Window, INotifyPropertyChanged
    {
        // encoders
        #region  encoders Information
        public bool EncoderMP3_Exits
        {
            // Every encoder flag in this region follows one pattern. The setter stores the value
            // in its backing field and raises PropertyChanged with the property's own name. That
            // string must match the property name exactly, or bindings to the flag never refresh.
            get
            {
                return _EncoderMP3_Exits;
            }
            set
            {
                _EncoderMP3_Exits = value;
                OnPropertyChanged("EncoderMP3_Exits");
            }
        }

        public bool EncoderWMA_Exits
        {
            get
            {
                return _EncoderWMA_Exits;
            }
            set
            {
                _EncoderWMA_Exits = value;
                OnPropertyChanged("EncoderWMA_Exits");
            }
        }
        public bool EncoderMPC_Exits
        {
            get
            {
                return _EncoderMPC_Exits;
            }
            set
            {
                _EncoderMPC_Exits = value;
                OnPropertyChanged("EncoderMPC_Exits");
            }
        }
        public bool EncoderMP2_Exits
        {
            get
            {
                return _EncoderMP2_Exits;
            }
            set
            {
                _EncoderMP2_Exits = value;
                OnPropertyChanged("EncoderMP2_Exits");
            }
        }

        public bool EncoderWav_Exits
        {
            get
            {
                return _EncoderWav_Exits;
            }
            set
            {
                _EncoderWav_Exits = value;
                OnPropertyChanged("EncoderWav_Exits");
            }
        }
        public bool EncoderWV_Exits
        {
            get
            {
                return _EncoderWV_Exits;
            }
            set
            {
                _EncoderWV_Exits = value;
                OnPropertyChanged("EncoderWV_Exits");
            }
        }

        public bool EncoderNero_Exits
        {
            get
            {
                return _EncoderNero_Exits;
            }
            set
            {
                _EncoderNero_Exits = value;
                OnPropertyChanged("EncoderNero_Exits");
            }
        }
        public bool EncoderFlac_Exits
        {
            get
            {
                return _EncoderFlac_Exits;
            }
            set
            {
                _EncoderFlac_Exits = value;
                OnPropertyChanged("EncoderFlac_Exits");
            }
        }

        public bool EncoderFAAC_Exits
        {
            get
            {
                return _EncoderFAAC_Exits;
            }
            set
            {
                _EncoderFAAC_Exits = value;
                OnPropertyChanged("EncoderFAAC_Exits");
            }
        }

        public bool EncoderWinamp_Exits
        {
            get
            {
                return _EncoderWinamp_Exits;
            }
            set
            {
                _EncoderWinamp_Exits = value;
                OnPropertyChanged("EncoderWinamp_Exits");
            }
        }


        public bool EncoderOGG_Exits
        {
            get
            {
                return _EncoderOGG_Exits;
            }
            set
            {
                _EncoderOGG_Exits = value;
                OnPropertyChanged("EncoderOGG_Exits");
            }
        }

        #endregion

        #region Drive Encoding propertis
        /// <summary>
        /// The notification name is "_Time", underscore included, because that is the property's
        /// own name. Bindings must use that exact name.
        /// </summary>
        public Converter.Time_Format _Time
        {
            get
            {
                return _time;
            }
            set
            {
                _time = value;
                OnPropertyChanged("_Time");
            }
        }
        #endregion

        #region General
        #region Search And Add and copy files
        public bool _IncludeSubDirec
        {
            get
            {
                // The getter reloads the field from the setting on every read, so the field only
                // mirrors the setting. The setter writes the setting without calling Save, so the
                // value reaches disk only when a later Save runs, such as the one in OnClose.
                _includeSubDirec = Converter.Properties.Settings.Default.IncludeSubFolder;
                return _includeSubDirec;
            }
            set
            {
                _includeSubDirec = value;
                Converter.Properties.Settings.Default.IncludeSubFolder = value;
            }
        }
        public bool _IncludeSubDirecWhenStart
        {
            get
            {
                // Follows the same pattern as _IncludeSubDirec: it re-reads the setting on every
                // get, and the setter does not save.
                _includeSubDirecWhenStart = Converter.Properties.Settings.Default.IncludeSubFolderStart;
                return _includeSubDirecWhenStart;
            }
            set
            {
                _includeSubDirecWhenStart = value;
                Converter.Properties.Settings.Default.IncludeSubFolderStart = value;
            }
        }

        public bool _OverWrite
        {
            get
            {
                return _overWrite;
            }
            // These plain setters raise no PropertyChanged and touch no setting. A change made
            // from code is not shown by a binding and is not kept between runs.
            set
            {
                _overWrite = value;
            }
        }

        public bool _DeleteInputFiles
        {
            get
            {
                return _deleteInputFiles;
            }
            set
            {
                _deleteInputFiles = value;
            }
        }
        #endregion
        public double _MasterGridScale
        {
            get
            {
                return _masterGridScale;
            }
            set
            {
                _masterGridScale = value;
            }
        }
        public bool _AutoScale
        {
            get
            {
                // Unlike the subfolder flags, this setter saves the settings at once and notifies
                // bindings.
                _autoScale = Converter.Properties.Settings.Default.AutoScale;
                return _autoScale;
            }
            set
            {
                _autoScale = value;
                Converter.Properties.Settings.Default.AutoScale = value;
                Converter.Properties.Settings.Default.Save();
                OnPropertyChanged("_AutoScale");
            }
        }

        public double _TimeToScale
        {
            get
            {
                // The getter re-reads the setting each time. The setter notifies bindings but does
                // not save, so the value is persisted only by a later Save.
                _timeToScale = Converter.Properties.Settings.Default.TimeForScale;
                return _timeToScale;
            }
            set
            {
                _timeToScale = value;
                Converter.Properties.Settings.Default.TimeForScale = value;
                OnPropertyChanged("_TimeToScale");
            }
        }


        #region History
        public string File1H
        {
            get
            {
                // Each history slot reads its setting on every get. Each setter writes the
                // setting, saves it at once and notifies, so a new entry is on disk without
                // waiting for OnClose. The slots differ only in which setting they use.
                _File1H = Converter.Properties.Settings.Default.HistoryFile1;
                return _File1H;
            }
            set
            {
                _File1H = value;
                Converter.Properties.Settings.Default.HistoryFile1 = value;
                Converter.Properties.Settings.Default.Save();
                OnPropertyChanged("File1H");
            }
        }
        public string File2H
        {
            get
            {
                _File2H = Converter.Properties.Settings.Default.HistoryFile2;
                return _File2H;
            }
            set
            {
                Converter.Properties.Settings.Default.HistoryFile2 = value;
                _File2H = value;
                Converter.Properties.Settings.Default.Save();
                OnPropertyChanged("File2H");
            }
        }
        public string File3H
        {
            get
            {
                _File3H = Converter.Properties.Settings.Default.HistoryFile3;
                return _File3H;
            }
            set
            {
                Converter.Properties.Settings.Default.HistoryFile3 = value;
                _File3H = value;
                Converter.Properties.Settings.Default.Save();
                OnPropertyChanged("File3H");
            }
        }
        public string File4H
        {
            get
            {
                _File4H = Converter.Properties.Settings.Default.HistoryFile4;
                return _File4H;
            }
            set
            {
                Converter.Properties.Settings.Default.HistoryFile4 = value;
                _File4H = value;
                Converter.Properties.Settings.Default.Save();
                OnPropertyChanged("File4H");
            }
        }

        public string File5H
        {
            get
            {
                _File5H = Converter.Properties.Settings.Default.HistoryFile5;
                return _File5H;
            }
            set
            {
                Converter.Properties.Settings.Default.HistoryFile5 = value;
                _File5H = value;
                Converter.Properties.Settings.Default.Save();
                OnPropertyChanged("File5H");
            }
        }
        public string AdvancedSearchText
        {
            get
            {
                return advancedSearchText;
            }

            set
            {
                advancedSearchText = value;
                // Every assignment runs SearchForFile with the new value straight away, so setting
                // this property is what triggers a search.
                SearchForFile(value);
            }

        }
        public string SearchOption
        {
            get
            {
                return searchoption;
            }

            set
            {
                // An empty pattern becomes "*", so the GetFiles calls in ADD_Folder then match
                // every file. Any other string, such as "*.mp3", is used as the file pattern as
                // given. A null value is not equal to "" and is stored as null.
                if (value != "")
                {
                    searchoption = value;
                }
                else
                {
                    searchoption = "*";
                }
            }

        }
        #endregion
        #region notfiy icon
        /// <summary>
        /// Sets the Canceladding flag that ADD_Folder checks before each file, and hides the
        /// progress grid itself. It aborts FolderTh only when the thread state is exactly Running.
        /// </summary>
        private void OnCancelAddingFile(object sender, RoutedEventArgs e)
        {
            Canceladding = true;
            OnAdding_Grid.Visibility = Visibility.Collapsed;
            if (FolderTh != null)
            {
                // A thread in any other state, for example WaitSleepJoin, is not aborted here and
                // stops only when it next reads Canceladding.
                if (FolderTh.ThreadState == ThreadState.Running)
                {
                    FolderTh.Abort();

                }
            }
        }
        /// <summary>
        /// Only raises the shared cancel flag. It hides no grid and aborts no thread.
        /// </summary>
        private void OnCancelDrive(object sender, RoutedEventArgs e)
        {
            Canceladding = true;
        }
        #endregion

        /// <summary>
        /// Reads the DataContext as an ObjectDataProvider on every access, storing it in provider
        /// as a side effect. It returns the provider's ObjectInstance as ENCODING_ITEMS, or null
        /// when the DataContext is something else. The callers below dereference the result
        /// directly, so they need the provider to be in place.
        /// </summary>
        private ENCODING_ITEMS _EncoderItems
        {
            get
            {
                this.provider = this.DataContext as ObjectDataProvider;
                if (this.provider != null)
                {
                    return (ENCODING_ITEMS)this.provider.ObjectInstance;
                }
                return null;
            }
        }

        #region Encoding
        /// <summary>
        /// Acts as a toggle. While IN_encoding is true, a click aborts ConvertingThread, resets the
        /// button to Start and returns. Otherwise the queue is copied into a separate list holding
        /// the same items, so the Encode thread walks a list whose length later queue edits do not
        /// change.
        /// </summary>
        private void OnEncode(object sender, RoutedEventArgs e)
        {
            if (IN_encoding)
            {
                ConvertingThread.Abort();
                IN_encoding = false;
                Encode_Button.Content = "Start";
                Encode_Button.ToolTip = "Start Converting";
                return;
            }
            // The capacity equals the queue count, so the copy loop below never has to grow the
            // list.
            ConvertingItems = new List<Encode_Item>(_EncoderItems.EncoderItems.Count);
            ConvertingThread = new Thread(new ThreadStart(Encode));
            ConvertingThread.Priority = ThreadPriority.Normal;
            foreach (Encode_Item item in _EncoderItems.EncoderItems)
            {
                ConvertingItems.Add(item);
            }
            // A thread that has just been constructed is always Unstarted, so on this path the
            // check passes.
            if (ConvertingThread.ThreadState == ThreadState.Unstarted)
            {
                ConvertingThread.Start();
                Encode_Button.ToolTip = "Stop Converting";
                Encode_Button.Content = "Stop";
                Pause_Button.Visibility = Visibility.Visible;
            }
        }
        #endregion

        /// <summary>
        /// Delete removes queue items only while not encoding. When every item is selected, the
        /// whole collection is cleared in one call.
        /// </summary>
        private void OnlistBoxKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (!IN_encoding && e.Key == Key.Delete)
            {
                if (Converting_Listbox.SelectedItems.Count == _EncoderItems.EncoderItems.Count)
                {
                    _EncoderItems.EncoderItems.Clear();
                }
                else
                {
                    // The selection is first copied to its own list. Removing items from
                    // EncoderItems can change SelectedItems, which would shift the indexes of the
                    // loop that walks it.
                    List<Encode_Item> Delete_items = new List<Encode_Item>();
                    if (Converting_Listbox.SelectedItems.Count > 0)
                    {
                        for (int i = 0; i < Converting_Listbox.SelectedItems.Count; i++)
                        {
                            Encode_Item item = Converting_Listbox.SelectedItems[i] as Encode_Item;
                            Delete_items.Add(item);
                        }
                        for (int i = 0; i < Delete_items.Count; i++)
                        {
                            _EncoderItems.EncoderItems.Remove(Delete_items[i]);
                        }
                        Delete_items = null;
                    }
                }
            }
            else
            {
                // This branch handles Ctrl+A as select-all. It is also reached by any key while
                // encoding, Delete included, and then does nothing unless the key is Ctrl+A.
                if (e.Key == Key.A && Keyboard.Modifiers == ModifierKeys.Control)
                {
                    Converting_Listbox.SelectAll();
                }
            }
        }
        #region Player Control

        /// <summary>
        /// to editing Player proggross bar
        /// </summary>
        public double TrackPosition
        {
            // Reports the position of the shared handle in seconds, converted from the byte
            // position BASS returns. The setter passes a double, which selects the seconds
            // overload of BASS_ChannelSetPosition, so assigning 30 seeks to 30 seconds.
            get
            {
                return Bass.BASS_ChannelBytes2Seconds(handle, Bass.BASS_ChannelGetPosition(handle));
            }
            set
            {
                Bass.BASS_ChannelSetPosition(handle, value);
            }
        }
        private void OnPlay(object sender, RoutedEventArgs e)
        {
            play(false);
        }
        /// <summary>
        /// Opens the item's path through Progroms.Player.init and stores the channel in the shared
        /// handle. It sets the bar's Maximum to the item's Durition, so bar values stay in the same
        /// range that ProgressBar_ValueChanged hands to TrackPosition. It also loads the waveform.
        /// With a null item nothing is opened, and the existing handle value is returned unchanged.
        /// </summary>
        private int _init(Encode_Item item)
        {
            if (item != null)
            {
                handle = Progroms.Player.init(item.Path, false);
                ProgrossBar.Maximum = item.Durition;
                GetWaveForm(item.Path);
            }
            return handle;
        }
        private void _play()
        {
            Progroms.Player.Play(handle);
        }

        /// <summary>
        /// Chooses its action from the state of the shared handle: paused resumes, playing pauses,
        /// and stopped opens and starts the selected item. The button text always names the next
        /// action. With onlist true the current channel is freed first; BASS reports a freed handle
        /// as stopped, so the newly selected item is loaded. OnPlay passes false, so the button
        /// only toggles the current channel.
        /// </summary>
        public void play(bool onlist)
        {
            Encode_Item item = (Encode_Item)Converting_Listbox.SelectedItem;
            if (onlist)
            {
                Progroms.Player.Free(handle);
            }
            switch (Bass.BASS_ChannelIsActive(handle))
            {
                case BASSActive.BASS_ACTIVE_PAUSED:
                    Play_Button.Content = "Pause";

                    Progroms.Player.Play(handle);
                    break;
                case BASSActive.BASS_ACTIVE_PLAYING:
                    Play_Button.Content = "Play";

                    Progroms.Player.Pause(handle);
                    break;
                case BASSActive.BASS_ACTIVE_STOPPED:

                    // A return value of 0 means no channel was opened. In that case nothing starts
                    // and the button text stays as it was.
                    int chan1 = _init(item);
                    if (chan1 != 0)
                    {
                        // The new channel starts at the saved volume; setting the slider to the
                        // same value raises no change event, so it is applied here.
                        Bass.BASS_ChannelSetAttribute(handle, BASSAttribute.BASS_ATTRIB_VOL, (float)(Converter.Properties.Settings.Default.Volume / 100.0));
                        _play();
                        // The seek to 0 runs after _play, so a newly opened channel always starts
                        // from the beginning.
                        TrackPosition = 0;
                        Volume_slider.Value = Converter.Properties.Settings.Default.Volume;
                        Play_Button.Content = "Pause";
                    }
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Saving here also persists the settings that other setters write without saving: the
        /// subfolder flags, the scale time, the typed save folder and the volume. Then every loaded
        /// BASS plugin is freed and the tray icon is removed. The two groups sit in separate try
        /// blocks, so a failure in the first still lets FolderTh be aborted. An exception inside a
        /// group skips the rest of that group.
        /// </summary>
        private void OnClose(object sender, EventArgs e)
        {
            try
            {
                Converter.Properties.Settings.Default.Save();
                Bass.BASS_PluginFree(bass_ape_plugin);
                Bass.BASS_PluginFree(bass_mpc_plugin);
                Bass.BASS_PluginFree(bass_ofr_plugin);
                Bass.BASS_PluginFree(bass_spx_plugin);
                Bass.BASS_PluginFree(bass_tta_plugin);
                Bass.BASS_PluginFree(bass_wa_plugin);
                Bass.BASS_PluginFree(basscd_plugin);
                Bass.BASS_PluginFree(bassenc_plugin);
                Bass.BASS_PluginFree(bassflac_plugin);
                Bass.BASS_PluginFree(bassmidi_plugin);
                Bass.BASS_PluginFree(Basswma_plugin);
                Bass.BASS_PluginFree(basswv_plugin);
                icon.Visible = false;
                icon.Dispose();
            }
            catch (Exception ex)
            {
            }
            try
            {
                // A null FolderTh throws here, and the empty catch swallows the exception.
                FolderTh.Abort();
            }
            catch (Exception ex)
            {
            }
        }

        private void OnProgrossMouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// While _progressChanged is set, bar changes are ignored, so code that moves the bar under
        /// that flag does not cause a seek. Any other change seeks the channel to the bar's value
        /// through TrackPosition.
        /// </summary>
        private void ProgressBar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (_progressChanged)
                return;
            TrackPosition = e.NewValue;
        }

        /// <summary>
        /// While true, OnVolume_ValueChanged ignores slider changes, so neither the channel nor the
        /// saved volume is updated.
        /// </summary>
        private bool InVolumeChanging;

        private void OnVolume_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!InVolumeChanging)
            {
                // The slider value is divided by 100, so 75 becomes 0.75, and BASS slides to it
                // over 100 ms. The setting stores the value truncated to an int, so 75.6 is saved
                // as 75.
                Bass.BASS_ChannelSlideAttribute(handle, BASSAttribute.BASS_ATTRIB_VOL, (float)(e.NewValue / 100), 100);
                Converter.Properties.Settings.Default.Volume = (int)e.NewValue;
            }

        }

        #region Search for file

        /// <summary>
        /// Checks or unchecks only the items whose IsVisible is true, so hidden items keep their
        /// state. An indeterminate (null) check box state matches neither branch and changes
        /// nothing.
        /// </summary>
        private void OnCheckAll(object sender, RoutedEventArgs e)
        {
            if (Cheakall_CheckBox.IsChecked == true)
            {
                foreach (Encode_Item item in _EncoderItems.EncoderItems)
                {
                    if (item.IsVisible)
                    {
                        item.Checked = true;
                    }
                }
            }
            else if (Cheakall_CheckBox.IsChecked == false)
            {
                foreach (Encode_Item item in _EncoderItems.EncoderItems)
                {
                    if (item.IsVisible)
                    {
                        item.Checked = false;
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// A right-click opens the output folder through Process.Start unless encoding is running,
        /// and any failure, such as a missing folder, is ignored. Any other button opens a folder
        /// picker. The picked folder is written to the box and saved to settings at once; setting
        /// the text also raises OnChangedPath.
        /// </summary>
        private void OnBroweFolder(object sender, MouseButtonEventArgs e)
        {

            if (e.ChangedButton == MouseButton.Right)
            {
                try
                {
                    if (IN_encoding)
                        return;

                    System.Diagnostics.Process.Start(ToFolder_TextBox.Text);
                }
                catch (Exception ex)
                {
                }
            }
            else
            {
                FolderBrowserDialog dlg = new FolderBrowserDialog();
                dlg.ShowNewFolderButton = true;
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    ToFolder_TextBox.Text = dlg.SelectedPath;
                    Converter.Properties.Settings.Default.SaveFolder = ToFolder_TextBox.Text;
                    Converter.Properties.Settings.Default.Save();
                }
            }
        }

        /// <summary>
        /// Scrolls the list back to its first item whenever the search text changes. An empty list
        /// makes Items[0] throw, and the exception is ignored.
        /// </summary>
        private void OnSearchFile(object sender, TextChangedEventArgs e)
        {

            try
            {
                Converting_Listbox.ScrollIntoView(Converting_Listbox.Items[0]);
            }
            catch (Exception ex)
            {

            }
        }



        #region ADD Folder/file
        /// <summary>
        /// Has the parameterless signature a ThreadStart needs. It takes its arguments from
        /// FolderSelectedPath and OkSubDirec, which must be set before the thread starts.
        /// </summary>
        public void ThADDFolder()
        {
            ADD_Folder(FolderSelectedPath, OkSubDirec);
        }

        /// <summary>
        /// load track for one drive
        /// </summary>
        /// <param name="item"></param>
        public void ADD_Track(Converter.DriveItem item)
        {
            // Builds one queue item for each track index from 0 to TotalTracks - 1. The length
            // comes from BASS CD, and the name is "Track n" with n counted from zero. Track i is
            // paired with the i-th entry that Directory.GetFiles returns for the drive root, so
            // each path follows the order of that listing. A track that throws is skipped, and the
            // loop goes on to the next index.
            for (int i = 0; i < item.TotalTracks; i++)
            {
                try
                {
                    Encode_Item i_item = new Encode_Item();
                    i_item.Durition = BassCd.BASS_CD_GetTrackLengthSeconds(item.DeviceNumber, i);

                    i_item.DuritionF = new Converter.Time_Format(i_item.Durition);
                    i_item.Name = "Track " + i;
                    i_item.ToName = "Track " + i;
                    i_item.Tag = new Tag();
                    // With fewer root files than tracks, indexing past the end throws, and that
                    // track falls into the catch below.
                    i_item.Path = Directory.GetFiles(item.info.DriveLetter.ToString() + ":\\")[i];

                    i_item.Drive_number = item.DeviceNumber;
                    i_item.Track_number = i;

                    i_item.ToPath = Converter.Properties.Settings.Default.SaveFolder;
                    _EncoderItems.Add(i_item);
                }
                catch (Exception ex)
                {

                }

            }
        }

        // load one 
        public void ADD_File(String[] paths)
        {
            // The outer try only comes into play when enumerating paths itself throws, for example
            // when paths is null. In that case nothing is added.
            try
            {
                Encode_Item item;

                // ".mp3pro" files are skipped, whatever their letter case. A path that throws is
                // skipped alone, and the paths that follow it are still added.
                foreach (string path in paths)
                {
                    try
                    {
                        if (!(Path.GetExtension(path).Equals(".mp3pro", StringComparison.OrdinalIgnoreCase)))
                        {
                            item = new Encode_Item(path, false);
                            _EncoderItems.Add(item);
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }
            catch (Exception ex)
            {
            }


        }

        /// <summary>
        /// Adds directly to the EncoderItems collection rather than through the _EncoderItems.Add
        /// call that the other add paths use.
        /// </summary>
        public void _AddNewItem(Encode_Item item)
        {
            _EncoderItems.EncoderItems.Add(item);
        }

        public void ChangePropertis(object _object, object value)
        {
            _object = value;
        }
        /// <summary>
        /// Selects which control ChangeWindowValue updates. Each member names the control it
        /// touches, and None does nothing.
        /// </summary>
        public enum ToChange
        {
            None,
            _OnAdding_Grid_Visibility,
            _FileAddin_Progress_Maximum,
            _FileAddin_ProgressValue,
            FileAdding_FileName_TextBlock_Text
        };
        /// <summary>
        /// ADD_Folder posts this to the UI thread once per supported file. It shows the item's
        /// name, adds the item, increments FileAdded and writes the progress as "n of max". For
        /// example, the third file of 10 shows "3 of 10" and moves the bar to 3.
        /// </summary>
        public void OnADDItem(Encode_Item item,String FileAdding_FileName_TextBlock_Text)
        {
            FileAdding_FileName_TextBlock.Text = item.Name;
            _EncoderItems.Add(item);
            FileAdded += 1;
            FADDED.Text = FileAdded + " of " + FileAddin_Progress.Maximum.ToString();
            FileAddin_Progress.Value = FileAdded;
        }

        /// <summary>
        /// The value's runtime type must match the member: Visibility for the grid, a boxed int for
        /// both progress members, and String for the text. A boxed double passed for a progress
        /// member would throw InvalidCastException on the unboxing cast.
        /// </summary>
        public void ChangeWindowValue(ToChange change,Object value)
        {
            switch (change)
            {
                case ToChange._OnAdding_Grid_Visibility:
                    OnAdding_Grid.Visibility = (Visibility)value;
                    break;
                case ToChange._FileAddin_Progress_Maximum:
                    FileAddin_Progress.Maximum = (int)value;
                    break;
                case ToChange._FileAddin_ProgressValue:
                    FileAddin_Progress.Value = (int)value;
                    break;
                case ToChange.FileAdding_FileName_TextBlock_Text:
                    FileAdding_FileName_TextBlock.Text = (String)value;
                    break;
                case ToChange.None:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Runs the whole folder scan. It lists matching files in the folder itself and, when
        /// SubDirec is true, in each direct subfolder with all its descendants. A first pass counts
        /// files of supported formats and sets the bar's Maximum. A second pass builds one item per
        /// supported file and posts it to OnADDItem. Finally the grid is hidden.
        /// </summary>
        public void ADD_Folder(string path, bool SubDirec)
        {
            // The flag must be cleared before scanning. A cancel left over from an earlier run
            // would otherwise stop the loop at the first file.
            Canceladding = false;
            FileAdded = 0;

             this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new DEL_ChangeWindowValue(ChangeWindowValue), ToChange._FileAddin_Progress_Maximum, 0);
             this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new DEL_ChangeWindowValue(ChangeWindowValue), ToChange._FileAddin_ProgressValue, 0);
             this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new DEL_ChangeWindowValue(ChangeWindowValue), ToChange.FileAdding_FileName_TextBlock_Text, "Searching For Files");
             this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new DEL_ChangeWindowValue(ChangeWindowValue), ToChange._OnAdding_Grid_Visibility, Visibility.Visible);

            DirectoryInfo FolderInfo = new DirectoryInfo(path);
         
            List<FileInfo> subfiles = new List<FileInfo>();
            // This call sits outside any try, so a missing or unreadable top folder throws out of
            // ADD_Folder to its caller before any file is added.
            subfiles.AddRange(FolderInfo.GetFiles(SearchOption, System.IO.SearchOption.TopDirectoryOnly));
       
            if (SubDirec)
            {
                DirectoryInfo[] folders = FolderInfo.GetDirectories("*", System.IO.SearchOption.TopDirectoryOnly);

                for (int i = 0; i < folders.Length; i++)
                {
                    try
                    {
                        // AllDirectories on each child covers every deeper level in one call. An
                        // access error anywhere inside one top-level subfolder therefore drops
                        // that whole subfolder's files, while its sibling subfolders are still
                        // read.
                        subfiles.AddRange(folders[i].GetFiles(SearchOption, System.IO.SearchOption.AllDirectories)); //recursive for folders and subfolders
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }
            // Support is reused as a buffer and cleared after each test. SupportFormat receives
            // the extension with its leading dot, such as ".flac", or an empty string for a file
            // without one.
            StringBuilder Support = new StringBuilder(5);
            int allsupport=0;
            foreach (FileInfo info in subfiles)
            {
              Support.Append(info.Extension);
              if (SupportFormat(Support.ToString()))
              {
                  allsupport++;
              }
              Support.Remove(0, Support.Length);        
            }
            // Posted at Normal priority after the earlier Normal posts, so among those the
            // dispatcher runs them in order and Maximum ends as allsupport.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new DEL_ChangeWindowValue(ChangeWindowValue), ToChange._FileAddin_Progress_Maximum, allsupport);
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new DEL_ChangeWindowValue(ChangeWindowValue), ToChange._FileAddin_ProgressValue, 0);

                foreach (FileInfo info in subfiles)
                {
                    // Cancelling returns at once, so the final Collapsed post is skipped.
                    // OnCancelAddingFile hides the grid itself.
                    if (Canceladding)            // Our cancel flag
                       return;
                    Support.Append(info.Extension);
                    if (SupportFormat(Support.ToString()))
                    {
                        Encode_Item item = new Encode_Item(info.FullName, false);

                        // Send is the highest dispatcher priority, so these item posts can run
                        // ahead of Normal-priority posts that are still waiting in the queue.
                        this.Dispatcher.BeginInvoke(DispatcherPriority.Send, new DEL_OnADDItem(OnADDItem), item, info.Name);
                    }
                    Support.Remove(0, Support.Length);
                }
            

            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new DEL_ChangeWindowValue(ChangeWindowValue), ToChange._OnAdding_Grid_Visibility, Visibility.Collapsed);

        }




        /// <summary>
        /// Counts the items added in the current folder run. ADD_Folder resets it to 0 and
        /// OnADDItem increments it.
        /// </summary>
        public int FileAdded
        {
            get { return fileadded; }
            set { fileadded = value; }
        }

        /// <summary>
        /// Shared between the cancel handlers, which set it, and ADD_Folder, which clears it at the
        /// start and reads it before each file.
        /// </summary>
        public bool Canceladding
        {
            get { return canceladding; }
            set { canceladding = value; }
        }
        #endregion
        /// <summary>
        /// Loads tags on demand. When nothing is selected, the first item is selected. An item with
        /// Track_number 0 reads its tag from its path, and any other item gets an empty Tag. A tag
        /// that is already loaded is kept. The tag grid is shown even when the list is empty.
        /// </summary>
        private void OnshowTag(object sender, MouseButtonEventArgs e)
        {
            Encode_Item item;

            item = Converting_Listbox.SelectedItem as Encode_Item;
            if (item != null)
            {
                if (item.Tag == null)
                {
                    if (item.Track_number == 0)
                    {
                        item.Tag = GetInfo.GetTag(item.Path, false);
                    }
                    else
                    {
                        item.Tag = new Tag();
                    }
                }
            }
            else
            {
                Converting_Listbox.SelectedIndex = 0;
                item = Converting_Listbox.SelectedItem as Encode_Item;
                if ((item != null) && (item.Tag == null))
                {
                    if (item.Track_number == 0)
                    {
                        item.Tag = GetInfo.GetTag(item.Path, false);
                    }
                    else
                    {
                        item.Tag = new Tag();
                    }
                }
            }
            TagEditing_Grid.Visibility = Visibility.Visible;

        }
        /// <summary>
        /// The typed path is stored only when it names an existing folder, so a path that does not
        /// exist, such as a half-typed one, is not stored. It reaches disk only at a later Save.
        /// </summary>
        private void OnChangedPath(object sender, TextChangedEventArgs e)
        {
            if (Directory.Exists(ToFolder_TextBox.Text))
            {
                Converter.Properties.Settings.Default.SaveFolder = ToFolder_TextBox.Text;
            }
        }

        /// <summary>
        /// Clears and rebuilds the drive list on each click, with one DriveItem for each BASS CD
        /// drive index from 0 to count - 1.
        /// </summary>
        private void OninitDrives(object sender, MouseButtonEventArgs e)
        {
            _EncoderItems.Drives.Clear();
            int basscdcount = BassCd.BASS_CD_GetDriveCount();
            for (int i = 0; i < basscdcount; i++)
            {
                _EncoderItems.Drives.Add(new Converter.DriveItem(i));
            }
        }

        private void OnFinishTagEditing(object sender, RoutedEventArgs e)
        {
            TagEditing_Grid.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Changes only the output folder of the item that _EncoderItems reports as selected, not
        /// the folder of the whole queue.
        /// </summary>
        private void OnSaveToPathForSelectedFile(object sender, MouseButtonEventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.ShowNewFolderButton = true;
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                _EncoderItems.SelectedItem.ToPath = dlg.SelectedPath;
            }

        }

        /// <summary>
        /// A history entry that names an existing folder goes to OnSelectFolder with the current
        /// subfolder checkbox state. Anything else is treated as a file path and handed to
        /// ADD_File. An indeterminate checkbox makes IsChecked.Value throw; the catch swallows it
        /// and nothing is added.
        /// </summary>
        private void FileHistroyAdd_Button_5_Click(object sender, RoutedEventArgs e)
        {
            try
            {
          
                if (Directory.Exists(File5H))
                {
                    OnSelectFolder(File5H, Include_SubDirect_Checkbox.IsChecked.Value);
                }
                else
                {
                    ADD_File(new string[] { File5H });
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void FileHistroyAdd_Button_4_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                if (Directory.Exists(File4H))
                {
                    OnSelectFolder(File4H, Include_SubDirect_Checkbox.IsChecked.Value);
                }
                else
                {
                    ADD_File(new string[] { File4H });
                }
            }
            catch (Exception ex)
            {

            }
        }
        private void FileHistroyAdd_Button_3_Click(object sender, RoutedEventArgs e)
        {
            try
            {
 

                if (Directory.Exists(File3H))
                {
                    OnSelectFolder(File3H, Include_SubDirect_Checkbox.IsChecked.Value);
                }
                else
                {
                    ADD_File(new string[] { File3H });
                }
            }
            catch (Exception ex)
            {

            }
        }
        private void FileHistroyAdd_Button_2_Click(object sender, RoutedEventArgs e)
        {
            try
            {
   

                if (Directory.Exists(File2H))
                {
                    OnSelectFolder(File2H, Include_SubDirect_Checkbox.IsChecked.Value);
                }
                else
                {
                    ADD_File(new string[] { File2H });
                }
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Unlike slots 2 to 5, this slot checks FolderTh first. A folder is added only when there
        /// is no thread, or the thread is Aborted, Stopped, Suspended or Unstarted. In any other
        /// state, such as Running, the click is ignored. A file path is added whatever the thread's
        /// state.
        /// </summary>
        private void FileHistroyAdd_Button_1_Click(object sender, RoutedEventArgs e)
        {
           
            try
            {
                if (Directory.Exists(File1H))
                {
                    if (FolderTh == null || FolderTh.ThreadState == ThreadState.Aborted || FolderTh.ThreadState == ThreadState.Stopped || FolderTh.ThreadState == ThreadState.Suspended || FolderTh.ThreadState == ThreadState.Unstarted)
                    {

                        OnSelectFolder(File1H, Include_SubDirect_Checkbox.IsChecked.Value);
                    }
                }
                else
                {
                    ADD_File(new string[] { File1H });
                }
            }
            catch (Exception ex)
            {

            }
        }
        #endregion


    }
}
