/*
 * Runs the main window of an audio converter built on the BASS library. The constructor reads the
 * first-use setting, checks encoders and startup registry values, reads the indexing service
 * state, starts BASS audio and video, wires the control events and fills the output device lists.
 * Dropped files and folders go into a mix list, and the mix button turns that list into one queued
 * encode item. A loaded file is rendered into a waveform in the background. Its callback and the
 * mouse handlers redraw through DrawWave, sharing the playback channel in handle and the zoom
 * range in _zoomStart and _zoomEnd.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Diagnostics;
using System.Windows.Media.Animation;
using System.Windows.Forms;
using System.Windows.Shapes;
using System.Collections.Generic;
using System.ServiceProcess;
using System.ComponentModel;
using System.Threading;
using Un4seen.Bass;
using Un4seen.Bass.AddOn.Tags;
using Un4seen.Bass.Misc;
using Converter.Properties;
using Un4seen.Bass.AddOn.Enc;
using Converter;
using System.Windows.Threading;
using Progroms;
using System.Windows.Controls;
using System.Windows.Resources;




namespace RaldeVex
{
	public partial class Window1 : Window, INotifyPropertyChanged

	{

		#region intialsation
		/// <summary>
		/// Copied from Settings.Default.FirstUse in the constructor, so it is true only while the
		/// first-use setup is still pending.
		/// </summary>
		public bool Refresh_First;
		private bool _zoomed;
		private WaveForm _WF;
		private System.Drawing.Image Waveimage;
		private bool _Regestrid;
		private string RegistredWith;
		private bool _trialEnded;
		private Process RefreshProcess;
		private bool ScalerHasScaledWindow;
		private bool _EncoderMP3_Exits;
		private bool _EncoderWMA_Exits;
		private bool _EncoderMPC_Exits;
		private bool _EncoderMP2_Exits;
		private bool _EncoderWav_Exits;
		private bool _EncoderWV_Exits;
		private bool _EncoderNero_Exits;
		private bool _EncoderFlac_Exits;
		private bool _EncoderFAAC_Exits;
		private bool _EncoderWinamp_Exits;
		private bool _EncoderOGG_Exits;
		private bool closenow;
		private System.ServiceProcess.ServiceController ServiceController;
		private Time_Format _time;
		private bool _includeSubDirec;
		private bool _includeSubDirecWhenStart;
		private bool _overWrite;
		private bool InIndexing;
		private Thread _indexThread;
		private bool _deleteInputFiles;
		private bool _scaled;
		private int bass_ape_plugin;
		private int bass_mpc_plugin;
		private int bass_ofr_plugin;
		private int bass_spx_plugin;
		private int bass_tta_plugin;
		private int bass_wa_plugin;
		private int basscd_plugin;
		private int bassenc_plugin;
		private int bassflac_plugin;
		private int Basswma_plugin;
		private int basswv_plugin;
		private int bassmidi_plugin;
		private bool MixInConvert;
		private bool _autoScale;
		private double _TimeRemainigToScale;
		private string _File1H;
		private string _File2H;
		private string _File3H;
		private string _File4H;
		private string _File5H;
		private string advancedSearchText;
		private NotifyIcon icon;
		private ContextMenuStrip strip;
		private bool _progressChanged;
		private string inmassage;
		private System.Windows.Data.ObjectDataProvider provider;
		/// <summary>
		/// BASS channel that waveform clicks seek in and that a finished waveform render syncs its
		/// playback display to.
		/// </summary>
		private int handle;
		private Thread FolderTh;
		private string FolderSelectedPath;
		public bool OkSubDirec;
		public string FolderThFileFormat;
		public int FileAddin_Progress_Maximum;
		private int fileadded;
		public bool canceladding;
		private bool VideoInConvert;
		private Thread ConvertingThread;
		private List<Encode_Item> ConvertingItems;
		private bool IN_encoding;
		private int EncodeStream;
		private bool EncodeStart;
		private ENCODEPROC EncodeProce;
		private Encode_Item item;
		private bool encodeitemfinished;
		private float recVolume;
		private string recLastFileName;
		private string recLastFolderName;
		private float RecordedTime;
		private int recHandle;
		private bool recInPlay;
		private bool _recProgChanged;
		private bool inRecord;
		private bool inPlayRecord;
		private string recSavePath;
		private Process recorderprocess;
		private Storyboard RecorderStoryboard;
		private int FileFinded;
		/// <summary>
		/// With a value of -1, _zoomStart and _zoomEnd ask for the whole file. GetWaveForm resets
		/// both to -1, and both are passed unchanged to GetBytePositionFromX and CreateBitmap, so
		/// clicks and drawing use the same range.
		/// </summary>
		private int _zoomStart = -1;
		private long _zoomStartBytes = -1;
		private int _zoomEnd = -1;
		private float _zoomDistance = 5f;
		private bool _GoScale = true;
		private double _masterGridScale = 0.25;
		private double _timeToScale = 3000;
		private string searchoption = "*";
		private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
		private string recLastToFormat = "MP3";
 
		/// <summary>
		/// Each setup stage has its own try block, so a failing stage shows a message or is skipped
		/// and the later stages still run.
		/// </summary>
		public Window1()
		{
			

			try{
				this.InitializeComponent();
			}catch(Exception ex){
				MSGShow("Cannot init X Audio Converter" + ex.Message);
			}

			

			if (Settings.Default.FirstUse) {
				 
                Refresh_First= true;
			 
			
			}else{
				 
				Refresh_First = false ;
			
			}


            CreateEncoderItems();

            CheckEncoderExist();
			
			CreateRegestryForStrat();
			
			// Any exception from the registry command is swallowed, so a failed registration
			// leaves no trace in the UI.
			try{ProcessRegistryCommand(new[] { "-register" });}catch(Exception){}
			
						 
			// The indexer button reads "Stop" only while the service runs and "Start" only while
			// it is stopped. Other states, such as pending ones, leave its content as declared.
			// The exception that ServiceController raises for a service that is not installed is
			// caught and ignored.
			try{
				ServiceController = new System.ServiceProcess.ServiceController("WatcherService");
				if (ServiceController!=null){
				ServiceController.Refresh();
					if (ServiceController.Status==System.ServiceProcess.ServiceControllerStatus.Running){
					IndexerMood_Button.Content="Stop";}
					else if (ServiceController.Status==System.ServiceProcess.ServiceControllerStatus.Stopped){
					IndexerMood_Button.Content="Start";}
				}
			}catch(Exception){}
	
	
	
			GetRegistryForStart();
			
			try{
				// A failed registration only shows a message; BASS initialisation below is
				// attempted either way.
				BassNet.Registration("registration@vendor.example","YOUR_BASS_REGISTRATION_KEY"); 
			}catch(Exception ex){
			MSGShow("Can not Register Bass with user name and password" + ex.Message);
			}
			
			
			// On later runs BASS opens the device index saved in settings and the first-use grid
			// is hidden. On first use -1 asks BASS for the default device and the grid is shown so
			// one can be chosen.
			if (!Settings.Default.FirstUse){
					try{
                        INIT.inalize(Settings.Default.device);
		 
					}catch(Exception){
					MSGShow("Cannot init bass dll");
					}
					
					FirstUseGrid.Visibility=System.Windows.Visibility.Collapsed;
					
					try{
					Un4seen.Bass.AddOn.Video.BassVideo.BASS_Video_Init();
					}catch(Exception){
					MSGShow("Cannot init bass_Video ");
					}
			}else{
					FirstUseGrid.Visibility=System.Windows.Visibility.Visible;
					
					try{
                    INIT.inalize(-1);
					
					}catch(Exception){
					MSGShow("Cannot init bass");
					}
					
					try{
					Un4seen.Bass.AddOn.Video.BassVideo.BASS_Video_Init();
					
					}catch(Exception){
						MSGShow("Can not init bass video");
					}
			}
		
			
			// All event wiring sits in one try block, so an exception part-way leaves every later
			// handler unsubscribed, with a single message shown.
			try{
			Drive_Selecting_Grid.Visibility=System.Windows.Visibility.Collapsed;
			TagEditing_Grid.Visibility=System.Windows.Visibility.Collapsed;
			// Extended mode lets Shift and Ctrl select several items at once.
			Converting_Listbox.SelectionMode= System.Windows.Controls.SelectionMode.Extended; 
			Converting_Listbox.AllowDrop=true;
			 
			MixListBox.AllowDrop=true;
			Pause_Button.Visibility=System.Windows.Visibility.Collapsed;
			
			Pause_Button.Click += new RoutedEventHandler(Pause_Button_Click);
			

			Minimize_button.MouseDown += new System.Windows.Input.MouseButtonEventHandler( Minimize_button_MouseDown);
			
			Converting_Listbox.Drop+=new System.Windows.DragEventHandler(Converting_Listbox_Drop);
			this.MouseMove += new System.Windows.Input.MouseEventHandler(Window1_MouseMove); 
		
			FirstUseFinishButton.Click+=new RoutedEventHandler(FirstUseFinishButton_Click);
			FileHistroyAdd_Button_1.Click+=new RoutedEventHandler(FileHistroyAdd_Button_1_Click);
			FileHistroyAdd_Button_2.Click+=new RoutedEventHandler(FileHistroyAdd_Button_2_Click);
			FileHistroyAdd_Button_3.Click+=new RoutedEventHandler(FileHistroyAdd_Button_3_Click);
			FileHistroyAdd_Button_4.Click+=new RoutedEventHandler(FileHistroyAdd_Button_4_Click);
			FileHistroyAdd_Button_5.Click+=new RoutedEventHandler(FileHistroyAdd_Button_5_Click);
			ASO_Grid_Searched_ListBox.KeyDown+=new System.Windows.Input.KeyEventHandler(ASO_Grid_Searched_ListBox_KeyDown);
			ASO_Grid_Searched_ListBox.MouseDoubleClick+=new System.Windows.Input.MouseButtonEventHandler(ASO_Grid_Searched_ListBox_MouseDoubleClick);
			button1.Click+=new RoutedEventHandler(button1_Click);
			IndexerMood_Button.Click+=new RoutedEventHandler(IndexerMood_Button_Click);
	
			Mix_Add_Files.MouseDown+=new System.Windows.Input.MouseButtonEventHandler(Mix_Add_Files_MouseDown);
			
			ASO_Grid_Finish_Button_Copy.Click+=new RoutedEventHandler(ASO_Grid_Finish_Button_Copy_Click);
			
			RecorderGrid_AddFileButton.Click+=new RoutedEventHandler(RecorderGrid_AddFileButton_Click);

			RecorderGrid_FilerecordedSilder.ValueChanged+=new RoutedPropertyChangedEventHandler<double>(RecorderGrid_FilerecordedSilder_ValueChanged);
			RecorderGrid_FinishButton.Click+=new RoutedEventHandler(RecorderGrid_FinishButton_Click);
			RecorderGrid_SaveButton.MouseDown+=new System.Windows.Input.MouseButtonEventHandler(RecorderGrid_SaveButton_MouseDown);
			RecorderGrid_StartButton.Click+=new RoutedEventHandler(RecorderGrid_StartButton_Click);
			 
		   
			RecorderGrid_Stereo.Checked+=new RoutedEventHandler(RecorderGrid_Stereo_Checked);
			 
			RecorderGrid_StopButton.Click+=new RoutedEventHandler(RecorderGrid_StopButton_Click);
			RecorderGrid_VolSlider.ValueChanged+=new RoutedPropertyChangedEventHandler<double>(RecorderGrid_VolSlider_ValueChanged);
			RecorderGrid_PlayButton.Click+=new RoutedEventHandler(RecorderGrid_PlayButton_Click);
			RecorderGrid_DeviceCombo_.SelectionChanged+=new SelectionChangedEventHandler(RecorderGrid_DeviceCombo__SelectionChanged);
			RecorderGrid_FormatCombo.SelectionChanged+=new SelectionChangedEventHandler(RecorderGrid_FormatCombo_SelectionChanged);
			RecorderGrid_InputCombo.SelectionChanged+=new System.Windows.Controls.SelectionChangedEventHandler(RecorderGrid_InputCombo_SelectionChanged);
			
			MixAdd.MouseDown+=new System.Windows.Input.MouseButtonEventHandler(MixAdd_MouseDown);
			MixListBox.Drop+=new System.Windows.DragEventHandler(MixListBox_Drop);
			
			}catch(Exception ex){
			MSGShow("Can not init Events : "+ ex.Message);
		
			}
				

			try{
			InitNotifyIcon();
			
			// Names are added in BASS device index order, so a combo index equals the BASS device
			// number. That is why SelectedIndex can be set straight from the saved device setting.
			// The first-use combo is filled only while first use is pending.
			for (int i = 0; i < Bass.BASS_GetDeviceCount(); i++)
				{
					Device_ComboBox.Items.Add(Bass.BASS_GetDeviceInfo(i).name);
					if (Settings.Default.FirstUse ){
						FirstUseComboBox.Items.Add(Bass.BASS_GetDeviceInfo(i).name);
					}
				}
			 
			   Device_ComboBox.SelectedIndex = Settings.Default.device;
			   
			   Settings.Default.Save();
			 
			   CreateConverterListBoxContextMenu();
			}catch(Exception ex){
			MSGShow("Can not Get list of Device : "+ ex.Message);
			}
		}
	 
		#endregion


		#region windows funcition
		private void ASO_Grid_Finish_Button_Copy_Click(object sender, RoutedEventArgs e)
		{
			PRO_Search_Grid.Visibility=System.Windows.Visibility.Collapsed;
		}
		#endregion
		


		/// <summary>
		/// Starts the web address through the shell, which opens the default browser; any failure
		/// to start is ignored.
		/// </summary>
		private void Download_Encoders(object sender, RoutedEventArgs e)
		{
			try{
			Process p =new Process();
			p.StartInfo.FileName="http://www.vendor.example/Encoders/";
			p.Start();
			}catch(Exception){}
		}
		
		/// <summary>
		/// The mix paths are copied into the item's array before MixItems is cleared, so the queued
		/// item keeps them. The array is sized to the list count, and an entry that is not a
		/// MixItem leaves its slot null. Path joins the entries with a newline after each one. For
		/// entries "a.mp3" and "b.wav" it becomes "a.mp3\nb.wav\n", and a null slot adds a bare
		/// newline. The duration is left at zero.
		/// </summary>
		private void MixAdd_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			
			Encode_Item e_item =new Encode_Item();
			
			e_item.IsMix=true;
			e_item.MixPath=new string[MixListBox.Items.Count ] ;

			for (int i=0 ; i< MixListBox.Items.Count ; i++){
				MixItem c_item=MixListBox.Items[i] as MixItem;
				
				if (c_item!=null) {
					e_item.MixPath[i]=c_item.Path;
				}
			}
			
			e_item.Durition=0;
			e_item.DuritionF=new Time_Format(0);
			e_item.Path="";
			
			foreach (string s in e_item.MixPath){
				e_item.Path+=s+Environment.NewLine;
			}
			
			e_item.Name="Mix Item";
			
			_EncoderItems.Add(e_item);
			
			_EncoderItems.MixItems.Clear();


		}
		/// <summary>
		/// Drops that are not files give null and are ignored.
		/// </summary>
		private void MixListBox_Drop(object sender, System.Windows.DragEventArgs e)
		{
            
			string[] p =(string[])e.Data.GetData(System.Windows.Forms.DataFormats.FileDrop);
			if (p == null)
				return;
			foreach (string s in p){
			
				// A dropped folder is scanned one level deep only, since GetFiles here does not
				// recurse. Files are kept when SupportFormat accepts their extension, dot
				// included. A dropped path that is neither an existing folder nor an existing file
				// is ignored.
				if (System.IO.Directory.Exists(s)){
				
					foreach (string f in System.IO.Directory.GetFiles(s)){
					
						if (this.SupportFormat(System.IO.Path.GetExtension(f))){
						
							_EncoderItems.MixItems.Add(new MixItem(f,GetFileIsVideo (f) ));
						}
					}
				
				}else if (System.IO.File.Exists(s)){
					if (this.SupportFormat(System.IO.Path.GetExtension(s))){
					
						_EncoderItems.MixItems.Add(new MixItem(s, GetFileIsVideo(s)));
					}					
				
				}
			}
		}
		
		#region wave form controls
		private void waveimagecontrol_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			if (_WF == null)
				return;

			// determin double click
			bool doubleclick = e.ClickCount > 1;
			// determin mouse position 
			bool mousebelow = (e.GetPosition(waveimagecontrol).Y > 25);

			// if it is a double click on the waveform
			// we zoom (or unzoom) 
			if (mousebelow && doubleclick)
			{
				ToggleZoom();
				return;
			}

			// a left click on the top part of the waveform moves playback to that point
			if (!mousebelow && e.ChangedButton == MouseButton.Left)
			{
				// The width 500 matches the bitmap width DrawWave renders, and the current zoom
				// range is passed, so the X position maps onto the bytes the image shows.
				Bass.BASS_ChannelSetPosition(handle, _WF.GetBytePositionFromX((int)e.GetPosition(waveimagecontrol).X, 500, _zoomStart, _zoomEnd));
				return;
			}

			// any other click on the top part of the waveform sets a marker
			if (!mousebelow)
			{ 
				_WF.AddMarker("Next", _WF.GetBytePositionFromX((int)e.GetPosition(waveimagecontrol).X, 500, _zoomStart, _zoomEnd));
				DrawWave();
			}
		}
		
		
		void GetWaveForm(string filename)
		{
			// The zoom reset comes before the new WaveForm is created, so the previous file's
			// range is not applied to the new one.
			_zoomStart = -1;
			_zoomStartBytes = -1;
			_zoomEnd = -1;
			_zoomed = false;

			_WF = new WaveForm(filename,
							   new WAVEFORMPROC(MyWaveFormCallback),
							   null);
			
			// Frames are 0.01 seconds long. CallbackFrequency sets how often MyWaveFormCallback is
			// called while rendering.
			_WF.FrameResolution = 0.01f;
			_WF.CallbackFrequency = 30000;
			_WF.ColorBackground = System.Drawing.Color.FromArgb(20, 20, 20);
			_WF.ColorLeft = System.Drawing.Color.Gray;
			_WF.ColorLeftEnvelope = System.Drawing.Color.LightGray;
			_WF.ColorRight = System.Drawing.Color.Gray;
			_WF.ColorRightEnvelope = System.Drawing.Color.LightGray;
			_WF.ColorMarker = System.Drawing.Color.Gold;
			_WF.ColorBeat = System.Drawing.Color.LightSkyBlue;
			_WF.ColorVolume = System.Drawing.Color.White;
			_WF.DrawEnvelope = false;
			_WF.DrawWaveForm = WaveForm.WAVEFORMDRAWTYPE.HalfMonoFlipped;
			_WF.DrawMarker = WaveForm.MARKERDRAWTYPE.Line | WaveForm.MARKERDRAWTYPE.Name;
			_WF.MarkerLength = 0.75f;

			// The true argument renders on a background thread. The constructor returns at once
			// and progress arrives through MyWaveFormCallback.
			_WF.RenderStart(true, BASSFlag.BASS_DEFAULT);
		}
		
		/// <summary>
		/// Every progress call redraws, so the waveform fills in as rendering advances. This can
		/// run off the window thread, which is why DrawWave hands the image to the Dispatcher.
		/// </summary>
		void MyWaveFormCallback(int framesDone,
                            int framesTotal,
                            TimeSpan elapsedTime,
                            bool finished)
		{
			if (finished)
			{
				// Only after the render finishes is the waveform tied to the playback channel in
				// handle and searched for cue points. GetCuePoints uses a start threshold of -24
				// and an end threshold of -12 with zero-crossing search on. "START" and "END"
				// markers are added only when it reports success.
				_WF.SyncPlayback(handle);
				long posStart = 0;
				long posEnd = 0;
				if (_WF.GetCuePoints(ref posStart, ref posEnd, -24, -12, true))
				{
					_WF.AddMarker("START", posStart);
					_WF.AddMarker("END", posEnd);
				}
			}
			DrawWave();
		}

        /// <summary>
        /// Holds the last bitmap DrawWave produced, or null when no waveform is loaded.
        /// </summary>
        public System.Drawing.Image waveimage
        {
            get { return Waveimage; }
            set { Waveimage = value; }
        }
           
        /// <summary>
        /// Frees the GDI bitmap handle that GetHbitmap creates, which the garbage collector does
        /// not release.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// Copies a GDI+ bitmap into a WPF image source at the same pixel size. bit must not be
        /// null. The GDI bitmap made for the copy is deleted once copied.
        /// </summary>
        public ImageSource GetImageSource(System.Drawing.Bitmap bit) 
		{
			// GetHbitmap returns a new GDI copy of the bitmap. The finally block deletes it even
			// when the WPF conversion throws.
			IntPtr hbitmap = bit.GetHbitmap( );
			try
			{
				return System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap( hbitmap, IntPtr.Zero, new System.Windows.Int32Rect( 0, 0, bit.Width, bit.Height ), System.Windows.Media.Imaging.BitmapSizeOptions.FromWidthAndHeight( bit.Width, bit.Height ) ) ;
			}
			finally
			{
				DeleteObject(hbitmap);
			}
		}

		/// <summary>
		/// The bitmap is 500 by 50 pixels over the current zoom range. With no waveform loaded, the
		/// image is cleared. It is shown in waveimagecontrol on the window's thread.
		/// </summary>
		void DrawWave()
		{
			if (_WF != null)
				waveimage = _WF.CreateBitmap(500, 50, _zoomStart, _zoomEnd, true);
			else
				waveimage = null;
			// The bitmap is captured in a local so the queued lambda shows this call's image even
			// if waveimage is replaced before the Dispatcher runs it. An image that is not a
			// Bitmap clears the control as null does.
			System.Drawing.Bitmap bitmap = waveimage as System.Drawing.Bitmap;
			this.Dispatcher.BeginInvoke(new Action(() => waveimagecontrol.Source = bitmap == null ? null : GetImageSource(bitmap)));
		}
		#endregion
		
		
	}
	
}
