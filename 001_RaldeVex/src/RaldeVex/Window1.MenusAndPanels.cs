/*
 * Draws a red playback marker over a 500-by-50 bitmap, and also handles the zoom window, the
 * registration and trial checks, the tray icon and its drive menu, the help texts, the encoder
 * option panels and the converter list context menu. Registration state is kept in application
 * settings. CreateRegestryForStrat writes the trial start and end once. GetRegistryForStart reads
 * them on later starts and sets _trialEnded, and the registration box handlers compare the typed
 * text with the key and save it on Finish. The tray menu is rebuilt on each click, and
 * OnNotifyIconClicked tells CD drives from folders by whether the item name parses as an integer.
 * ToggleZoom and DrawWavePosition share the zoom fields _zoomStart, _zoomStartBytes, _zoomEnd and
 * _zoomed, and DrawWavePosition scrolls the zoom window forward as the position nears its end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.IO;

using Un4seen.Bass;
using Un4seen.Bass.AddOn.Cd;
using Un4seen.Bass.AddOn.Fx;
using Un4seen.Bass.AddOn.Mix;
using Un4seen.Bass.AddOn.Wma;
using Un4seen.Bass.AddOn.Ape;
using Un4seen.Bass.AddOn.Flac;
using Un4seen.Bass.AddOn.Alac;
using Un4seen.Bass.AddOn.Aac;
using Un4seen.Bass.AddOn.Mpc;
using Un4seen.Bass.AddOn.Opus;
using Un4seen.Bass.AddOn.Enc;
using Un4seen.Bass.AddOn.EncOpus;
using System.Threading;
using System.Windows.Input;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Windows.Controls.Primitives;
using Microsoft.Win32;
using System.ServiceProcess;
using System.Windows.Controls;

using System.Media;
using System.Windows.Media;
using System.Net.NetworkInformation;


namespace RaldeVex
{
    public partial class Window1 : Window, System.ComponentModel.INotifyPropertyChanged
    {

        /// <summary>
        /// Draws the position marker as one red vertical line on a transparent 500x50 bitmap and
        /// stores it in waveimage; pos and len are byte counts. If _WF is unset, len is zero or pos
        /// is negative, waveimage is cleared instead. Unzoomed example: len 1,000,000 and pos
        /// 250,000 give 2000 bytes per pixel and a line at x = 125.
        /// </summary>
        private void DrawWavePosition(long pos, long len)
        {
            if (_WF == null || len == 0 || pos < 0)
            {
                waveimage = null;
                return;
            }
            System.Drawing.Bitmap wimage = null;
            System.Drawing.Graphics g = null;
            System.Drawing.Pen redP = null;

            double samPerpix = 0;
            try
            {
                // In zoom mode the scale covers only the window from _zoomStartBytes to the byte
                // offset of _zoomEnd, and pos is made relative to that start, so the window is
                // spread over all 500 pixels.
                if (_zoomed)
                {
                    len = _WF.Frame2Bytes(_zoomEnd) - _zoomStartBytes;

                    // gb is a guard of 10 frames. Once pos comes within 10 * bpf bytes of the
                    // window end, the window is moved to begin 10 frames before pos and keeps the
                    // length of _zoomDistance.
                    int gb = 10;
                    if (pos > _zoomStartBytes + len - gb * _WF.Wave.bpf)
                    {
                        _zoomStart = _WF.Position2Frames(pos - gb * _WF.Wave.bpf);
                        _zoomStartBytes = _WF.Frame2Bytes(_zoomStart);
                        _zoomEnd = _zoomStart + _WF.Position2Frames(_zoomDistance) - 1;
                        // This is the same end-of-data clamp as in ToggleZoom. The window is
                        // pinned to the last frame and len is computed again, because the earlier
                        // len no longer matches the moved window.
                        if (_zoomEnd >= _WF.Wave.data.Length)
                        {
                            _zoomEnd = _WF.Wave.data.Length - 1;
                            _zoomStart = _zoomEnd - _WF.Position2Frames(_zoomDistance) + 1;
                            if (_zoomStart < 0) _zoomStart = 0;
                            _zoomStartBytes = _WF.Frame2Bytes(_zoomStart);
                            len = _WF.Frame2Bytes(_zoomEnd) - _zoomStartBytes;
                        }
                        DrawWave(); // redraw and scroll zoom case
                    }
                    // Example: a window of 200,000 bytes starting at byte 600,000, with pos at
                    // 700,000, gives a relative pos of 100,000 and 400 bytes per pixel, so the
                    // line lands at x = 250.
                    pos = pos - _zoomStartBytes;
                    samPerpix = (double)len / 500;
                }
                else
                {
                    samPerpix = (double)len / 500;
                }
                // The bitmap is cleared to black and black is then made transparent, so only the
                // red line shows when the image is laid over another picture.
                redP = new System.Drawing.Pen(System.Drawing.Color.Red);
                wimage = new System.Drawing.Bitmap(500, 50);
                g = System.Drawing.Graphics.FromImage(wimage);
                g.Clear(System.Drawing.Color.Black);
                int position = (int)Math.Round(((double)pos) / samPerpix);
                g.DrawLine(redP, position, 0, position, 49);
                wimage.MakeTransparent(System.Drawing.Color.Black);
            }
            catch (Exception)
            {
                // just in case we come up with a NaN
                wimage = null;
            }
            finally
            {
                // Only the pen and the graphics object are disposed here; the bitmap is kept
                // because it is handed to waveimage afterwards.
                if (redP != null) redP.Dispose();
                if (g != null) g.Dispose();
            }
            this.waveimage = wimage;
        }

        /// <summary>
        /// Switches zoom mode on or off and then calls DrawWave. Turning zoom off resets the three
        /// zoom fields to -1. Turning it on opens a window of _zoomDistance, converted to frames,
        /// that starts at the frame under TrackPosition. Nothing happens while _WF is null.
        /// </summary>
        private void ToggleZoom()
        {            
            if (_WF == null) return;
            if (_zoomed)
            {
                _zoomStart = -1;
                _zoomStartBytes = -1;
                _zoomEnd = -1;                
            }
            else
            {
                // TrackPosition is cast to long and used as a byte position, the same unit that
                // Position2Frames receives in DrawWavePosition.
                long pos = (long)TrackPosition;

                _zoomStart = _WF.Position2Frames(pos);
                _zoomStartBytes = _WF.Frame2Bytes(_zoomStart);
                // _zoomEnd is inclusive, hence the minus one: a 200-frame window starting at frame
                // 900 ends at frame 1099.
                _zoomEnd = _zoomStart + _WF.Position2Frames(_zoomDistance) - 1;
                // Near the end of the track, the window is shifted back so it ends on the last
                // frame and keeps its full length, or starts at the first frame when the track is
                // shorter than the window.
                if (_zoomEnd >= _WF.Wave.data.Length)
                {
                    _zoomEnd = _WF.Wave.data.Length - 1;
                    // Example: with 1000 frames and a 200-frame window, a start at 900 first gives
                    // an end of 1099. That becomes an end of 999 and a start of 800. With only 150
                    // frames the start is held at 0 by Math.Max.
                    _zoomStart = Math.Max(0, _zoomEnd - _WF.Position2Frames(_zoomDistance) + 1);
                    _zoomStartBytes = _WF.Frame2Bytes(_zoomStart);
                }
            }
            // The flag is flipped only after the zoom fields are set, and before DrawWave runs.
            _zoomed =! _zoomed;
            DrawWave();
        }


        private void pictureBoxWaveForm_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }

        /// <summary>
        /// Handles the registration Finish/Close button. A matching key sets _Regestrid and saves
        /// it in the Registrer setting, so GetRegistryForStart accepts it on the next start. A
        /// wrong key after the trial has ended closes the window; otherwise the panel is only
        /// hidden.
        /// </summary>
        private void OnFinishRegistry(object sender, RoutedEventArgs e)
        {
            if (RegistredWith == "REGISTRATION_KEY_PLACEHOLDER")
            {
                _Regestrid = true;

                Registry_Grid.Visibility = Visibility.Hidden;
               
               

                Converter.Properties.Settings.Default.Registrer = RegistredWith;
                // Save writes the setting to storage; without it the registration would last only
                // for this session.
                Converter.Properties.Settings.Default.Save();
                Registry_Grid.Visibility = Visibility.Hidden;

            }

            else
            {
                // The key comparison is repeated here, but this branch is reached only when the
                // first comparison failed, so only _trialEnded decides between closing and hiding.
                if (_trialEnded&&RegistredWith != "REGISTRATION_KEY_PLACEHOLDER")
                {
                    Registry_Box.Text = "Not Registered";
                    this.Close();
                }
                else
                {
                    Registry_Grid.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Runs on every edit of Registry_Box and copies the text to RegistredWith. On a match it
        /// replaces the text with a thank-you message and disables the box. The two branches differ
        /// only in the button label: after an expired, unregistered trial the button reads Close
        /// until the key matches.
        /// </summary>
        private void OnRegiterTextChanged(object sender, TextChangedEventArgs e)
        {
            if (_Regestrid == false && _trialEnded)
            {
                Register_FinishButton.Content = "Close";
                RegistredWith = Registry_Box.Text;

                if (RegistredWith == "REGISTRATION_KEY_PLACEHOLDER")
                {
                    // Setting Text raises this handler again. That nested call copies the
                    // thank-you message into RegistredWith and sets the button back to Close, so
                    // the next lines must restore the key and the Finish label after it returns.
                    Registry_Box.Text = "Thank you for registering";

                    Registry_Box.IsEnabled = false;
                    RegistredWith = "REGISTRATION_KEY_PLACEHOLDER";
                    Register_FinishButton.Content = "Finish";
                }

                
            }

            else
            {
                Register_FinishButton.Content = "Finish";
                RegistredWith = Registry_Box.Text;

                if (RegistredWith == "REGISTRATION_KEY_PLACEHOLDER")
                {
                    // As above, the nested TextChanged call overwrites RegistredWith with the
                    // message, and the assignment two lines down puts the key back.
                    Registry_Box.Text = "Thank you for registering";
                    Registry_Box.IsEnabled = false;
                    RegistredWith = "REGISTRATION_KEY_PLACEHOLDER";
                }
            }
        }

        /// <summary>
        /// Runs the first-time trial set-up only when the marker setting still holds its initial
        /// value and both timestamps are empty. It stores the current time and the time seven days
        /// later as DateTime.ToBinary values, each wrapped in fixed padding digits. It then changes
        /// the marker and saves, so later calls skip the block. Any failure shows a message instead
        /// of throwing.
        /// </summary>
        private void CreateRegestryForStrat()
        {
            try
            {
                if (Converter.Properties.Settings.Default.Xsadadd == "adjaksdgtadkabdadbgasgcczcd" && Converter.Properties.Settings.Default.StartTime==string.Empty& Converter.Properties.Settings.Default.TrialEnd==string.Empty)
                {
                    if (Converter.Properties.Settings.Default.StartTime == "" | Converter.Properties.Settings.Default.StartTime == string.Empty)
                    {
                        // The 11 leading and 13 trailing padding digits here must match the
                        // Substring offsets in GetRegistryForStart, which strips exactly that
                        // many.
                        Converter.Properties.Settings.Default.StartTime = Convert.ToString("47640542405" + DateTime.Now.ToBinary().ToString() + "0567461507410");
                    }

                    if (Converter.Properties.Settings.Default.TrialEnd == "" | Converter.Properties.Settings.Default.TrialEnd == string.Empty)
                    {
                        // The end time gets 14 leading and 15 trailing padding digits, which the
                        // TrialEnd parse in GetRegistryForStart removes again.
                        Converter.Properties.Settings.Default.TrialEnd = Convert.ToString("05465421468104" + DateTime.Now.AddDays(7).ToBinary().ToString() + "345432712340042");
                    }

                    Converter.Properties.Settings.Default.Xsadadd = "dfsdsdfusdtfkgajkdyatdwqkeqweozasdhadksadywq";
                    Converter.Properties.Settings.Default.Save();
                }

            }
            catch (Exception)
            {
                MSGShow("Can Not check trail Option");
            }

        }

        /// <summary>
        /// Reads the registration and trial state at start-up. If the marker shows that set-up has
        /// run and the stored key matches, the lock icon is hidden and the method returns before
        /// any date is read. Otherwise both timestamps are parsed, and the trial counts as ended
        /// when the current time is past the end or earlier than the start; NotRege then shows the
        /// panel. A missing or malformed timestamp ends in the catch and is reported through
        /// MSGShow.
        /// </summary>
        private void GetRegistryForStart()
        {
            try
            {
                // Before CreateRegestryForStrat has run, the marker differs and the key check is
                // skipped; the dates are still parsed below.
                if (Converter.Properties.Settings.Default.Xsadadd == "dfsdsdfusdtfkgajkdyatdwqkeqweozasdhadksadywq")
                {
                    string rg = Converter.Properties.Settings.Default.Registrer;
                    if (rg == "REGISTRATION_KEY_PLACEHOLDER")
                    {

                        _Regestrid = true;

                        Registry_Grid.Visibility = Visibility.Hidden;
                        Lock_Icon.Opacity = 0;

                        Lock_Icon.Visibility = System.Windows.Visibility.Hidden;
                        Lock_Icon.ToolTip = "Registered";
                        return;
                    }

                    else
                    {
                        // At this point _trialEnded still holds its value from before this call,
                        // because this method sets it only further down.
                        if (_trialEnded)
                        {
                            Registry_Box.Text = "Not Registrid";
                        }
                        else
                        {
                            Registry_Grid.Visibility = Visibility.Hidden;
                        }
                    }
                }

                string ss = Converter.Properties.Settings.Default.TrialEnd;
                // Substring removes the 14 leading and the 15 trailing padding digits, which
                // leaves the ToBinary value that FromBinary turns back into a DateTime.
                long sss = Convert.ToInt64(ss.Substring(14, ss.Length - 29));
                DateTime sssss = DateTime.FromBinary(sss);

                string ws = Converter.Properties.Settings.Default.StartTime;
                // The same parse for the start time, with 11 leading and 24 - 11 = 13 trailing
                // digits removed.
                long wws = Convert.ToInt64(ws.Substring(11, ws.Length - 24));
                DateTime wwws = DateTime.FromBinary(wws);


                // Because | binds tighter than &&, this reads as (after the end or before the
                // start) and not registered.
                if (System.DateTime.Now > sssss | System.DateTime.Now < wwws && _Regestrid == false)
                {
                    _trialEnded = true;
                    NotRege();
                }
            }
            catch (Exception Ex)
            {
                MSGShow("Can Not Init Get Registry For start :" + Ex.Message);
            }
        }

        /// <summary>
        /// Shows the registration panel with its button labelled Close, so OnFinishRegistry closes
        /// the window unless a matching key has been entered.
        /// </summary>
        private void NotRege()
        {
            this.Registry_Grid.Visibility = System.Windows.Visibility.Visible;
            this.Register_FinishButton.Content = "Close";
        }

        private void OnRegesterClicked(object sender, MouseButtonEventArgs e)
        {
            Registry_Grid.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Creates the tray icon with a menu that holds only Close; icon_Click replaces these items
        /// with the drive list on each click. Any failure is reported through MSGShow.
        /// </summary>
        private void InitNotifyIcon()
        {
            try
            {
                icon = new System.Windows.Forms.NotifyIcon();
                icon.Icon = Converter.Properties.Resources.CD;
                icon.DoubleClick += new EventHandler(icon_DoubleClick);
                strip = new ContextMenuStrip();

                icon.Click += new EventHandler(icon_Click);
                icon.ContextMenuStrip = strip;

                // This first Close item gets no Name, which is why OnNotifyIconClicked matches
                // Close by its text.
                ToolStripItem close = new ToolStripMenuItem("Close", Converter.Properties.Resources.Close, new EventHandler(OnNotifyIconClicked));


                strip.Items.Add(close);
                icon.Visible = true;
            }
            catch (Exception)
            {
                MSGShow("Can Not Ini Notify Icon");
            }

        }

       /// <summary>
       /// Rebuilds the tray menu from scratch on each click, so the drive list is current each
       /// time: removable drives first, then every CD drive, then Close. The fourth constructor
       /// argument sets each item's Name, which OnNotifyIconClicked reads: a root path for
       /// removable drives and the drive index for CD drives.
       /// </summary>
       public void icon_Click(Object sender, EventArgs e)
        {
            strip.Items.Clear();
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                if (drive.DriveType == DriveType.Removable)
                {
                    ToolStripItem itemDrive = new ToolStripMenuItem(drive.Name, Converter.Properties.Resources.RemovalDisk, new EventHandler(OnNotifyIconClicked), drive.RootDirectory.FullName);
                    strip.Items.Add(itemDrive);
                }
            }

            ToolStripItem seperator1 = new ToolStripSeparator();
            strip.Items.Add(seperator1);


            // BASS_CD_GetDriveCount is called again on each pass of the loop, and each index from
            // 0 up to that count becomes one menu entry.
            for (int i = 0; i < BassCd.BASS_CD_GetDriveCount(); i++)
            {
                // A drive with at least one track gets the FF icon and a drive without tracks gets
                // NullCD. Both entries stay clickable and carry the drive index.
                if (BassCd.BASS_CD_GetTracks(i) > 0)
                {
                    ToolStripItem itemcdDrive = new ToolStripMenuItem(BassCd.BASS_CD_GetInfo(i).DriveLetter + ":\\", Converter.Properties.Resources.FF, new EventHandler(OnNotifyIconClicked), i.ToString());
                    strip.Items.Add(itemcdDrive);

                }

                else
                {
                    ToolStripItem itemcdDrive = new ToolStripMenuItem(BassCd.BASS_CD_GetInfo(i).DriveLetter + ":\\", Converter.Properties.Resources.NullCD, new EventHandler(OnNotifyIconClicked), i.ToString());
                    strip.Items.Add(itemcdDrive);
                }


            }
            ToolStripItem seperator = new ToolStripSeparator();
            strip.Items.Add(seperator);

            ToolStripItem close = new ToolStripMenuItem("Close", Converter.Properties.Resources.Close, new EventHandler(OnNotifyIconClicked));
            strip.Items.Add(close);
            

        }

        /// <summary>
        /// Dispatches tray menu clicks. Close is matched by its text before any parsing. Separators
        /// are not ToolStripMenuItem, so the cast yields null and they are ignored.
        /// </summary>
        private void OnNotifyIconClicked(object sender, EventArgs e)
        {
            System.Windows.Forms.ToolStripMenuItem item = sender as System.Windows.Forms.ToolStripMenuItem;
            if (item != null)
            {
                if (item.Text == "Close")
                {
                    this.Close();
                    return;
                }
                int cdIndex;
                // A Name that parses as an integer is a CD drive index passed to ADD_Track as a
                // DriveItem. Any other Name, such as a removable root like "E:\", is passed to
                // ADD_Folder as a path.
                if (int.TryParse(item.Name, out cdIndex))
                {
                    ADD_Track(new Converter.DriveItem(cdIndex));
                }
                else
                {
                    ADD_Folder(item.Name, true);
                }

            }
        }

        /// <summary>
        /// Each help handler replaces Help_Text with a fixed text and changes nothing else.
        /// </summary>
        private void OnHelp_About(object sender, RoutedEventArgs e)
        {
            Help_Text.Text = "                                  About X Audio Converter\r\n\r\nAuthor: Robin Hale\r\nSoftware Version: 1.0.0.0 \r\n\r\n\r\nWhat is in next version?\r\n\r\n       Use more encoders\r\n       Convert To/From removal drives\r\n       Remove bugs\r\n       Use radio\r\n       CD and DVD burner\r\n       Tag editor ID3V2.4\r\n       Auto Rip\r\n\r\nDownloadable Program: \r\n\r\n   If you want to purchase this program you can just download from internet and get registration number. This means you cannot purchase from store .\r\n\r\nSome icons which used by this software:\r\n www.studiomx.eu , www.fasticon.com , www.devcom.com , www.dryicons.com , www.vistaico.com\r\n\r\n\r\n                         Copyright© Robin Hale\r\n";
        }

        private void OnHelp_Quick(object sender, RoutedEventArgs e)
        {
            Help_Text.Text = "    Quick Start\r\n\r\nChange Master Save path:\r\n\r\n  When you add files to convert, default save path is 'Master Save Path’, you can change 'Master Save Path' in main window Textbox which is shown on top of the window (See ToolTip). \r\n\r\n\r\nAdd File:\r\n\r\n  In main window you can see 4 large icons on top ('Add File or Folder' - 'Add Disc' - 'Advanced Search' - 'Recorder') . Click on 'Add File or Folder' icon, you will see 2 icons (‘select Files' - 'Select Folders'). If you want to add files, click on select files, select your files and click 'Finish' button, otherwise if you want to add folders, click on 'Select Folders' icon and click ‘Finish’.\r\n\r\n\r\nPlay File:\r\n\r\n  When you have selected your files or folders, you can see them in 'Converter List’. Just double click on file. \r\n\r\n\r\nChange 'Encoder Options’:\r\n\r\n  When you have selected your files or folders, you can see them in 'Converter List’. If you hold mouse pointer on file item, you will see one animation icon, click it and change the encoder option, click ‘Finish’.\r\n\r\n\r\nStart Converting:\r\n\r\n  To start converting, just click on 'Start' Button.\r\n\r\n\r\n";
        }

        private void OnHelp_AddingFileOrFolder(object sender, RoutedEventArgs e)
        {
            Help_Text.Text = "        Adding File or Folder \r\n\r\nOn top of the main window, you can see 4 large icons; the first is 'Add File or Folder' icon, Click on the icon\r\n, you will see 'Add File or Folder' window .This window has two icons; one is 'Select Files' and next is 'Select Folders’.\r\n\r\n  You can see a Textbox on top which is Search Option (for example change the text to 'Ali*.mp3' to obtain all files which start with 'ail' and has 'wma' format) \r\n\r\n  When you have selected files or folders, Files automatically will be saved in history, click on 'Add History' button to add file or folder.\r\n\r\n  If you want to add files click on 'Select Files' icon, when you have selected your files click Open and then click ‘Finish’, you will see files which have been added in the 'Converter List’.\r\n\r\n  If you want to add folder click on 'Select Folders' icon (if you want to add sub directories check the 'Sub Directory' check box which is below 'Select Folders' icon), select folder, click ‘Finish’.\r\n";
        }

        private void OnHelp_AddDrive(object sender, RoutedEventArgs e)
        {
            Help_Text.Text = "Add Disc (To rip)\r\n\r\nOn top of the window you can see 4 large icons; second icon is 'Add Disc’, click on this icon, select Disc and click ‘Finish’.\r\n";
        }

        private void OnHelp_AdvancedSearch(object sender, RoutedEventArgs e)
        {
            Help_Text.Text = "Advanced Search\r\n\r\nThis application automatically indexes any files in your computer into one file , if you want to add files quickly , just enter the name of the file you need . \r\n ";
        }

        private void OnHelp_ChangeSetting(object sender, RoutedEventArgs e)
        {
            Help_Text.Text = "Change Application Setting\r\n\r\n  To change application settings, click on 'Setting' icon on top of the main window and you will see 'Setting' window\r\n\r\nIndexer Mode\r\n With this application you will get a 'File Watcher' which can index any file in your computer automatically into one file. So if you want to stop or start it you can change Indexer Mode.\r\n\r\nAuto Scale Time \r\n When using 'Auto Scale' mode (you can check this on main window), application automatically changes size of the window when you do not use application, this option helps you to change the time for auto scale.\r\n\r\nWindow Scale Size \r\nWhen using auto scale or manually set scale window (Click on top of the window key), you need to set size of the scale, so this option can help you set the size. \r\n\r\nInclude subdirectory when using context menu or Drag and Drop\r\nWhen you drag and drop folders into 'Converter List’, application automatically adds files and folders which this folder has .If you check this option, application opens both top folder and subdirectory files and folders, otherwise just add file on this folder. When you use context menu to add folder, do this application process again.\r\n\r\nRefresh Index\r\nThis application automatically indexes any audio and video files which you have in your computer, so if you use this application for the first time, or you delete file which indexer have saved, you need to refresh index. \r\n\r\n";
        }

        private void OnHelp_Registreing(object sender, RoutedEventArgs e)
        {
            Help_Text.Text = "Register application\r\n\r\nIf you using trial version, this application expired after 7 days, so if you want to buy this application, you need to connect to internet and buy from Http://www.audioshop.example/Buy.aspx, and you will give a register number, paste it on register box (Click on icon which is on top of the window).\r\n";
        }

        private void OnHelp_Tag(object sender, RoutedEventArgs e)
        {
            Help_Text.Text = "Tag Editing\r\n\r\nThis application can edit 'Tags' of the file with ‘ID3V1.0’, so when you want to edit 'Tags' follow this way:\r\n\r\nClick on 'Add File or Folder' icon >> Select file or folder >> click finish >> click on tag icon on 'Converter List' item >> Change Tag >> Click 'Finish' >> Click 'Start' button to start to convert.\r\n\r\nIf you follow this way you will see a file with selected 'Tag'\r\n";
        }

        private void OnHelpEncoderSetting(object sender, RoutedEventArgs e)
        {
            Help_Text.Text = "Encoder Setting\r\n\r\nChange Setting\r\nFirst, you must add files to convert, after that click on the 'Encoder Setting' icon which is in the selected item in 'Converter List’, you will see 'Encoder Setting' window. For each file you can select 8 output formats to convert at once. It can be done in two ways:\r\n\r\nA. Use default option (just select ‘Bitarte’), B. Use Advanced option\r\n \r\n1. Use default option\r\nYou can use default encoder option for each encoder (output format) and just enter Bitrate, use this for each format you want to convert, check 'Convert to this format' checkbox and use Bitrate textbox to set it, if you use 'Use Advanced Option' checkbox, the Bitrate textbox will not work.\r\n\r\n2. Use advanced option\r\nJust select 'Convert to This Format' checkbox and use 'Use Advanced option' checkbox and set encoder setting for this\r\n\r\nIf you do not work with advanced converter, it is recommended to use default encoder option.\r\n";
        }

        private void OnHelp_ConvertFolder(object sender, RoutedEventArgs e)
        {
            Help_Text.Text = "Convert Folder\r\n\r\nThere are 3 ways to convert files from a folder:\r\n\r\n1. Use main window:\r\nClick on the 'Add File or Folder' icon >> select folder (if you want to include subdirectory, check 'include subdirectory' checkbox) >> click on 'Finish' button >> change encoder setting >> click 'Start' button.\r\n\r\n2. Use context menu:\r\nIn windows explorer, select folder >> right click and select 'Convert Folder' >> Change Setting >> click 'Start' Button.\r\n\r\n3. Use Drag and Drop:\r\nDrag and Drop Folder to 'Converter List' >> Change Setting >> Click 'Start' Button.\r\n\r\n \r\nIn steps 2. And 3. , if you want to include subdirectory, Check 'include subdirectory when using 'Context Menu' and Drag and Drop ' checkbox.\r\n";
        }

        private void OnHelp_More(object sender, RoutedEventArgs e)
        {
            Help_Text.Text = "   Recorder \r\n\r\nJust Click on 'Recorder' icon , you can see help in 'Recorder' window .\r\n\r\n";
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Builds the converter list's context menu from TextBlocks, so each action fires on
        /// MouseDown of the text itself. The order is settings, separator, start, separator, delete
        /// selected, delete all. A failure is reported through MSGShow.
        /// </summary>
        private void CreateConverterListBoxContextMenu()
        {

            try
            {

                System.Windows.Controls.ContextMenu oMenu = new System.Windows.Controls.ContextMenu();

                System.Windows.Controls.TextBlock Con_menu = new System.Windows.Controls.TextBlock();
                Con_menu.Text = "Start Convert";
                Con_menu.MouseDown += new MouseButtonEventHandler(convert_menu_MouseDown);

                System.Windows.Controls.TextBlock De_menu = new System.Windows.Controls.TextBlock();
                De_menu.Text = "Delete All";
                De_menu.MouseDown += new MouseButtonEventHandler(delete_menu_MouseDown);


                System.Windows.Controls.TextBlock Setting_M = new System.Windows.Controls.TextBlock();
                Setting_M.Text = "Settings For This Item";
                Setting_M.MouseDown += new MouseButtonEventHandler(Setting_menu_MouseDown);

                System.Windows.Controls.TextBlock Delete_S_M = new System.Windows.Controls.TextBlock();
                Delete_S_M.Text = "Delete Selected Item";
                Delete_S_M.MouseDown += new MouseButtonEventHandler(DeleteS_menu_MouseDown);


                System.Windows.Controls.Separator separ = new System.Windows.Controls.Separator();
                System.Windows.Controls.Separator separ2 = new System.Windows.Controls.Separator();
                oMenu.Items.Add(Setting_M);
                oMenu.Items.Add(separ);
                oMenu.Items.Add(Con_menu);
                oMenu.Items.Add(separ2);
                oMenu.Items.Add(Delete_S_M);
                oMenu.Items.Add(De_menu);

                Converting_Listbox.ContextMenu = oMenu;


            }
            catch (Exception ex)
            {
                MSGShow("Can Not Create Notify ICon : " + ex.Message);
            }

        }
        /// <summary>
        /// Removes the selected list entries from EncoderItems. The selected items are first copied
        /// into a separate list, then each one is removed at its index in EncoderItems, so the
        /// removal loop never reads SelectedItems. With an empty selection nothing happens.
        /// </summary>
        private void DeleteS_menu_MouseDown(object sender, MouseButtonEventArgs e)
        {
            List<Encode_Item> items = new List<Encode_Item>();
            if (Converting_Listbox.SelectedItems.Count > 0)
            {
                for (int i = 0; i < Converting_Listbox.SelectedItems.Count; i++)
                {
                    Encode_Item cItems = Converting_Listbox.SelectedItems[i] as Encode_Item;
                    items.Add(cItems);
                }

                for (int i = 0; i < items.Count;i++)
                {
                    // IndexOf looks up each item's current index at removal time, so earlier
                    // removals shifting the collection do not affect later ones.
                    _EncoderItems.EncoderItems.RemoveAt(_EncoderItems.EncoderItems.IndexOf(items[i]));
                }
                items = null;
            }

        }

        private void Setting_menu_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ItemShowing_Grid.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Empties the whole EncoderItems collection, whatever is selected.
        /// </summary>
        private void delete_menu_MouseDown(object sender, MouseButtonEventArgs e)
        {
            _EncoderItems.EncoderItems.Clear();
        }

        /// <summary>
        /// Toggles conversion. While encoding, it aborts ConvertingThread and restores the Start
        /// label. Otherwise it runs Encode on a new thread, and the button switches to Stop with
        /// the pause button shown.
        /// </summary>
        private void convert_menu_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (IN_encoding == true)
            {
                ConvertingThread.Abort();
                IN_encoding = false;
                Encode_Button.Content = "Start";
                Encode_Button.ToolTip = "Start Converting";
            }

            else
            {
                // ConvertingItems is a separate copy, so items added to or removed from
                // EncoderItems after this point do not change it.
                ConvertingItems = new List<Encode_Item>(_EncoderItems.EncoderItems.Count);


                ConvertingThread = new Thread(Encode);
                ConvertingThread.Priority = ThreadPriority.Normal;
                foreach (Encode_Item items in _EncoderItems.EncoderItems)
                {

                    ConvertingItems.Add(items);
                }





                if (ConvertingThread.ThreadState == System.Threading.ThreadState.Unstarted)
                {
                    ConvertingThread.Start();
                    Encode_Button.ToolTip = "Stop Converting";
                    Encode_Button.Content = "Stop";
                    Pause_Button.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Starts or stops the indexer service through ServiceController, but only when the OS
        /// major version is below 6; from 6 up a message box points to the Services console
        /// instead. Only the Running and Stopped states change anything, so a pending state leaves
        /// the button as it is. Any exception is swallowed and the label stays unchanged.
        /// </summary>
        private void IndexerMood_Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Version Ver = Environment.OSVersion.Version;

                if (Ver.Major < 6)
                {
                    ServiceController.Refresh();
                    if (ServiceController.Status == ServiceControllerStatus.Running)
                    {
                        ServiceController.Stop();
                        IndexerMood_Button.Content = "Start";
                    }
                    else if (ServiceController.Status == ServiceControllerStatus.Stopped)
                    {
                        ServiceController.Start();
                        IndexerMood_Button.Content = "Stop";

                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("You can not change it while you are using windows vista.\r\nYou can use 'Control Panel > Administrative > Services' to stop or start service", "Error");
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// This handler and the ten like it each toggle one encoder panel. A collapsed panel is
        /// shown after HideOtherEncoderGrid collapses them all, so at most one panel is open at a
        /// time; a visible panel is collapsed. A panel set to Hidden rather than Collapsed counts
        /// as open and is collapsed on click.
        /// </summary>
        private void MP3GridShowing(object sender, RoutedEventArgs e)
        {
            if (this.MP3_GRID.Visibility == System.Windows.Visibility.Collapsed)
            {
                HideOtherEncoderGrid();
                this.MP3_GRID.Visibility = Visibility.Visible;

            }
            else
            {
                this.MP3_GRID.Visibility = Visibility.Collapsed;
            }
        }

        private void WMAGRID_Showing(object sender, RoutedEventArgs e)
        {
            if (this.WMA_GRID.Visibility == System.Windows.Visibility.Collapsed)
            {
                HideOtherEncoderGrid();
                this.WMA_GRID.Visibility = Visibility.Visible;
            }

            else
            {
                this.WMA_GRID.Visibility = Visibility.Collapsed;
            }
        }

        private void OGGGRID_Showing(object sender, RoutedEventArgs e)
        {
            if (this.OGG_GRID.Visibility == System.Windows.Visibility.Collapsed)
            {
                HideOtherEncoderGrid();
                this.OGG_GRID.Visibility = Visibility.Visible;
            }

            else
            {
                this.OGG_GRID.Visibility = Visibility.Collapsed;
            }
        }

        private void FlacGRID_Showing(object sender, RoutedEventArgs e)
        {
            if (this.Flac_GRID.Visibility == System.Windows.Visibility.Collapsed)
            {
                HideOtherEncoderGrid();
                this.Flac_GRID.Visibility = Visibility.Visible;
            }

            else
            {
                this.Flac_GRID.Visibility = Visibility.Collapsed;
            }
        }

        private void FAACGRID_Showing(object sender, RoutedEventArgs e)
        {
            if (this.FAAC_GRID.Visibility == System.Windows.Visibility.Collapsed)
            {
                HideOtherEncoderGrid();
                this.FAAC_GRID.Visibility = Visibility.Visible;
            }

            else
            {
                this.FAAC_GRID.Visibility = Visibility.Collapsed;
            }

        }

        private void MPCGRID_Showing(object sender, RoutedEventArgs e)
        {
            if (this.MPC_GRID.Visibility == System.Windows.Visibility.Collapsed)
            {
                HideOtherEncoderGrid();
                this.MPC_GRID.Visibility = Visibility.Visible;
            }

            else
            {
                this.MPC_GRID.Visibility = Visibility.Collapsed;
            }

        }

        private void MP2GIRD_Showing(object sender, RoutedEventArgs e)
        {
            if (this.Mp2_GRID.Visibility == System.Windows.Visibility.Collapsed)
            {
                HideOtherEncoderGrid();
                this.Mp2_GRID.Visibility = Visibility.Visible;
            }

            else
            {
                this.Mp2_GRID.Visibility = Visibility.Collapsed;
            }
        }

        private void WavGridShowing(object sender, RoutedEventArgs e)
        {
            if (this.WAV_GRID.Visibility == System.Windows.Visibility.Collapsed)
            {
                HideOtherEncoderGrid();
                this.WAV_GRID.Visibility = Visibility.Visible;
            }

            else
            {
                this.WAV_GRID.Visibility = Visibility.Collapsed;
            }
        }

        private void WinampAACGridShowing(object sender, RoutedEventArgs e)
        {
            if (this.WINAMPAAC_GRID.Visibility == System.Windows.Visibility.Collapsed)
            {
                HideOtherEncoderGrid();
                this.WINAMPAAC_GRID.Visibility = Visibility.Visible;
            }

            else
            {
                this.WINAMPAAC_GRID.Visibility = Visibility.Collapsed;
            }

        }

        private void NeroAACGridShowing(object sender, RoutedEventArgs e)
        {
            if (this.NEroAAC_GRID.Visibility == System.Windows.Visibility.Collapsed)
            {
                HideOtherEncoderGrid();
                this.NEroAAC_GRID.Visibility = Visibility.Visible;
            }

            else
            {
                this.NEroAAC_GRID.Visibility = Visibility.Collapsed;
            }
        }

        private void WavPackShowingGrid(object sender, RoutedEventArgs e)
        {
            if (this.WavPack_GRID.Visibility == System.Windows.Visibility.Collapsed)
            {
                HideOtherEncoderGrid();
                this.WavPack_GRID.Visibility = Visibility.Visible;
            }

            else
            {
                this.WavPack_GRID.Visibility = Visibility.Collapsed;
            }

        }

        /// <summary>
        /// Collapses all eleven encoder panels. A new panel needs an entry here as well as its own
        /// toggle handler, or it could stay open beside another.
        /// </summary>
        private void HideOtherEncoderGrid()
        {
            this.MP3_GRID.Visibility = Visibility.Collapsed;
            this.WMA_GRID.Visibility = Visibility.Collapsed;
            this.MPC_GRID.Visibility = Visibility.Collapsed;
            this.Mp2_GRID.Visibility = Visibility.Collapsed;
            this.NEroAAC_GRID.Visibility = Visibility.Collapsed;
            this.WINAMPAAC_GRID.Visibility = Visibility.Collapsed;
            this.OGG_GRID.Visibility = Visibility.Collapsed;
            this.WAV_GRID.Visibility = Visibility.Collapsed;
            this.WavPack_GRID.Visibility = Visibility.Collapsed;
            this.Flac_GRID.Visibility = Visibility.Collapsed;
            this.FAAC_GRID.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Adds each selected drive whose TotalSecends is above zero through ADD_Track; drives that
        /// report no playing time are skipped.
        /// </summary>
        private void OnOkDriveDC(object sender, MouseButtonEventArgs e)
        {
            foreach (object item in this.Drives_ListBox.SelectedItems)
            {
                Converter.DriveItem driveitem = item as Converter.DriveItem;
                if (driveitem.TotalSecends > 0)
                {
                    ADD_Track(driveitem);
                }
            }
        }

/// <summary>
/// Raised through OnPropertyChanged; implements INotifyPropertyChanged for this window.
/// </summary>
public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
/// <summary>
/// Raises PropertyChanged with the given name; when nothing is subscribed, nothing happens.
/// </summary>
private void OnPropertyChanged (string propertyName)
{
  if (PropertyChanged != null)
  {
    // pass current class and new PropertyChangedEventArg created
    PropertyChanged (this, new 
      System.ComponentModel.PropertyChangedEventArgs (propertyName));
  }
}

        /// <summary>
        /// Ctrl+A selects every search result; other keys are left to the list box.
        /// </summary>
        private void ASO_Grid_Searched_ListBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.A && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                ASO_Grid_Searched_ListBox.SelectAll();
            }
        }

        /// <summary>
        /// Queues search results for conversion. Each selected SearchItem becomes a new Encode_Item
        /// for its FullPath, and with nothing selected every item in SearchItems is added. Each
        /// double-click adds new entries even for paths that are already queued.
        /// </summary>
        private void ASO_Grid_Searched_ListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (ASO_Grid_Searched_ListBox.SelectedItems.Count > 0)
            {
                foreach (object item in ASO_Grid_Searched_ListBox.SelectedItems)
                {
                    SearchItem searchedItem = item as SearchItem;
                    Encode_Item encodeItem = new Encode_Item(searchedItem.FullPath, false);
                    _EncoderItems.EncoderItems.Add(encodeItem);
                }
            }
            else
            {
                // The else branch reads SearchItems on _EncoderItems rather than the list box, so
                // it adds every stored search result.
                foreach (SearchItem searchedItem in _EncoderItems.SearchItems)
                {
                    Encode_Item encodeItem = new Encode_Item(searchedItem.FullPath, false);
                    _EncoderItems.EncoderItems.Add(encodeItem);
                }
            }
        }

    }

}
