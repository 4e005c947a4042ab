/*
 * Declares the window's named elements as internal fields, loads the compiled view, and attaches
 * mouse handlers to images created from list item templates. InitializeComponent has to run before
 * any field here is read: WPF's loader builds the element tree from the compiled view and stores
 * each named element in its field, so until then every field is null. Template elements cannot be
 * fields, because a template yields one element per list item. For them the loader calls
 * IStyleConnector.Connect once for each created element, with the id the view gave it, and Connect
 * attaches the handler that goes with that id.
 */
using System.Windows.Input;

namespace RaldeVex
{
    /// <summary>
    /// What the markup compiler would generate for Window1.xaml beside the Connect of
    /// Window1.Connect.cs: the named elements, loading the compiled view, and the events of the
    /// list item templates.
    /// </summary>
    public partial class Window1
    {
        /// <summary>
        /// The view's root element carries a name, so it gets a field like any other element. Its
        /// type is Window1, so it can only hold a window of this class, and like the other fields
        /// it stays null until the view is loaded.
        /// </summary>
        internal RaldeVex.Window1 window;
        /// <summary>
        /// BeginStoryboard actions named in the view's triggers. A field gives code the action
        /// itself, whose Storyboard property holds the animation it starts. The suffix 1 in two of
        /// the names only separates actions that share a base name.
        /// </summary>
        internal System.Windows.Media.Animation.BeginStoryboard in_itemshowing_file_BeginStoryboard;
        internal System.Windows.Media.Animation.BeginStoryboard on_showing_Drive_selector_b_BeginStoryboard;
        internal System.Windows.Media.Animation.BeginStoryboard on_showing_Drive_selector_b_BeginStoryboard1;
        internal System.Windows.Media.Animation.BeginStoryboard on_showing_Drive_selector_S_BeginStoryboard;
        internal System.Windows.Media.Animation.BeginStoryboard on_showing_pro_search_grid_S_BeginStoryboard;
        internal System.Windows.Media.Animation.BeginStoryboard on_showing_pro_grid_search_B_BeginStoryboard;
        internal System.Windows.Media.Animation.BeginStoryboard on_showing_setting_grid_S_BeginStoryboard;
        internal System.Windows.Media.Animation.BeginStoryboard on_showing_setting_grid_B_BeginStoryboard;
        internal System.Windows.Media.Animation.BeginStoryboard on_showing_firstuse_B_BeginStoryboard;
        internal System.Windows.Media.Animation.BeginStoryboard On_hard_anim_B_BeginStoryboard;
        internal System.Windows.Media.Animation.BeginStoryboard File_Showing_BeginStoryboard;
        internal System.Windows.Media.Animation.BeginStoryboard Folder_showing_BeginStoryboard;
        internal System.Windows.Media.Animation.BeginStoryboard on_showing_pro_grid_search_B_BeginStoryboard1;
        internal System.Windows.Controls.Grid MasterGrid;
        internal System.Windows.Media.ScaleTransform MasterGridScale;
        internal System.Windows.Shapes.Rectangle Background_Rec;
        internal System.Windows.Shapes.Rectangle Moving_Rec;
        internal System.Windows.Shapes.Rectangle Moving_Rec2;
        internal System.Windows.Controls.Button Exit_button;
        internal System.Windows.Controls.Image Lock_Icon;
        internal System.Windows.Controls.Button Encode_Button;
        internal System.Windows.Controls.Image Encoding_Icon;
        internal System.Windows.Controls.Image Riping_Icon;
        internal System.Windows.Controls.Grid Riping_Grid;
        internal System.Windows.Controls.Grid Burning_Grid;
        /// <summary>
        /// Overwrite_CheckBox, DIF_CheckBox, TopMostCheckBox and AutoScaleCheckBox are CheckBoxes,
        /// whose IsChecked is a bool?. Code that copies them into bool settings such as TopMost or
        /// AutoScale must turn null, the indeterminate state, into true or false.
        /// </summary>
        internal System.Windows.Controls.CheckBox Overwrite_CheckBox;
        internal System.Windows.Controls.ComboBox Device_ComboBox;
        internal System.Windows.Controls.CheckBox DIF_CheckBox;
        internal System.Windows.Controls.CheckBox TopMostCheckBox;
        internal System.Windows.Controls.CheckBox AutoScaleCheckBox;
        internal System.Windows.Controls.Grid Event_Grid;
        internal System.Windows.Controls.Image MixAdd;
        internal System.Windows.Controls.ListBox MixListBox;
        internal System.Windows.Controls.Image Mix_Add_Files;
        internal System.Windows.Controls.Grid Converting_Grid;
        internal System.Windows.Controls.CheckBox Cheakall_CheckBox;
        internal System.Windows.Controls.TextBox ToFolder_TextBox;
        internal System.Windows.Controls.Image Folder_icon_inConverting;
        internal System.Windows.Controls.ListBox Converting_Listbox;
        internal System.Windows.Controls.ProgressBar Encoding_ProgrossBar;
        internal System.Windows.Controls.Grid Playing_GridView;
        internal System.Windows.Controls.Button Play_Button;
        internal System.Windows.Controls.Slider ProgrossBar;
        internal System.Windows.Controls.Slider Volume_slider;
        internal System.Windows.Controls.Button Minimize_button;
        internal System.Windows.Controls.Button Pause_Button;
        internal System.Windows.Controls.Image To_OwnerFile;
        internal System.Windows.Controls.Image Select_Master_Setting;
        internal System.Windows.Controls.Image Help;
        internal System.Windows.Controls.Image waveimagecontrol;
        internal System.Windows.Controls.Image For_Pro_Serach_Gird;
        internal System.Windows.Controls.Button Minimize_button_Copy;
        internal System.Windows.Controls.Image SettingButton;
        internal System.Windows.Controls.Image RecorderIcon;
        internal System.Windows.Controls.Grid ItemShowing_Grid;
        internal System.Windows.Shapes.Rectangle BackREc;
        internal System.Windows.Shapes.Rectangle DispRect;
        internal System.Windows.Controls.Grid ConvertingItem_Grid;
        internal System.Windows.Controls.CheckBox MP3_checkbox;
        /// <summary>
        /// mp3_PR through WinampAAC_PR are eleven separate per-format bars, the same count as the
        /// eleven values of Format. They are distinct elements, so code reporting progress has to
        /// pick the bar that belongs to the format being encoded.
        /// </summary>
        internal System.Windows.Controls.ProgressBar mp3_PR;
        internal System.Windows.Controls.ProgressBar WMA_pr;
        internal System.Windows.Controls.ProgressBar OGG_PR;
        internal System.Windows.Controls.ProgressBar Flac_PR;
        internal System.Windows.Controls.ProgressBar FAAC_PR;
        internal System.Windows.Controls.ProgressBar MPC_PR;
        internal System.Windows.Controls.ProgressBar MP2_PR;
        internal System.Windows.Controls.ProgressBar WAV_PR;
        internal System.Windows.Controls.ProgressBar Wavpack_PR;
        internal System.Windows.Controls.ProgressBar NEro_PR;
        internal System.Windows.Controls.ProgressBar WinampAAC_PR;
        internal System.Windows.Controls.CheckBox MP3_checkbox_Copy;
        /// <summary>
        /// Eleven per-encoder option grids are declared from here to WavPack_GRID. Only some of
        /// them have named ComboBoxes: Flac_GRID, WAV_GRID, WINAMPAAC_GRID and WavPack_GRID have no
        /// named option controls, so code cannot read options for those encoders through fields.
        /// </summary>
        internal System.Windows.Controls.Grid Mp2_GRID;
        internal System.Windows.Controls.ComboBox ENC_MP2_MODE;
        internal System.Windows.Controls.ComboBox ENC_MP2_DEEMPHASIS;
        internal System.Windows.Controls.ComboBox ENC_MP2_PsycModel;
        internal System.Windows.Controls.Grid Flac_GRID;
        internal System.Windows.Controls.Grid FAAC_GRID;
        internal System.Windows.Controls.ComboBox ENC_FAAC_MPEG_VERSION;
        internal System.Windows.Controls.Grid WAV_GRID;
        internal System.Windows.Controls.Grid MPC_GRID;
        internal System.Windows.Controls.ComboBox ENC_MPC_PRESET;
        internal System.Windows.Controls.Grid NEroAAC_GRID;
        internal System.Windows.Controls.ComboBox ENC_NEROAAC_QUALITY;
        internal System.Windows.Controls.Grid WINAMPAAC_GRID;
        internal System.Windows.Controls.Grid OGG_GRID;
        internal System.Windows.Controls.ComboBox ENC_OGG_CONVERTER;
        internal System.Windows.Controls.ComboBox ENC_OGG_QUALITY;
        internal System.Windows.Controls.Grid WMA_GRID;
        internal System.Windows.Controls.ComboBox ENC_WMA_VBR_QUALITY;
        internal System.Windows.Controls.Grid MP3_GRID;
        internal System.Windows.Controls.ComboBox ENC_MP3_CBR_BITRATE;
        internal System.Windows.Controls.ComboBox ENC_MP3_CBR_Quality;
        internal System.Windows.Controls.ComboBox ENC_MP3_VBR_VBRQUALITY;
        internal System.Windows.Controls.ComboBox ENC_MP3_VBR_MAX_BITRATE;
        internal System.Windows.Controls.ComboBox ENC_MP3_ABR_BITRATE;
        internal System.Windows.Controls.ComboBox ENC_MP3_MODE;
        internal System.Windows.Controls.ComboBox ENC_MP3__NO_ASM;
        internal System.Windows.Controls.ComboBox ENC_MP3_ATH_CONTROL;
        internal System.Windows.Controls.ComboBox ENC_MP3_REPLY_GAIN;
        internal System.Windows.Controls.Grid WavPack_GRID;
        internal System.Windows.Controls.Grid FileOption_Grid;
        internal System.Windows.Controls.Image SaveSelectedFile_Button;
        internal System.Windows.Controls.Image image;
        internal System.Windows.Controls.Image image2;
        internal System.Windows.Controls.Grid Drive_Selecting_Grid;
        internal System.Windows.Controls.ListBox Drives_ListBox;
        internal System.Windows.Controls.Button Drive_Ok;
        internal System.Windows.Controls.Button Drive_Cancel;
        internal System.Windows.Controls.Grid File_Selecting_Grid;
        internal System.Windows.Controls.StackPanel stackPanel;
        internal System.Windows.Controls.StackPanel stackPanel1;
        internal System.Windows.Controls.CheckBox Include_SubDirect_Checkbox;
        internal System.Windows.Controls.Button button;
        internal System.Windows.Controls.TextBox SEO_TextBox;
        /// <summary>
        /// Five history buttons, as many as the HistoryFile1 to HistoryFile5 settings. Each is its
        /// own field, so code that handles them in order has to name all five.
        /// </summary>
        internal System.Windows.Controls.Button FileHistroyAdd_Button_1;
        internal System.Windows.Controls.Button FileHistroyAdd_Button_2;
        internal System.Windows.Controls.Button FileHistroyAdd_Button_3;
        internal System.Windows.Controls.Button FileHistroyAdd_Button_4;
        internal System.Windows.Controls.Button FileHistroyAdd_Button_5;
        internal System.Windows.Controls.Grid TagEditing_Grid;
        internal System.Windows.Controls.Button button1;
        /// <summary>
        /// Five boxes for Title, Artist, Album, Year and Comment, a subset of Tag's sixteen
        /// properties. Tag keeps Year as a string, so the box text can be stored as typed, with no
        /// parsing.
        /// </summary>
        internal System.Windows.Controls.TextBox Title_Box;
        internal System.Windows.Controls.TextBox Artist_Box;
        internal System.Windows.Controls.TextBox Album_Box;
        internal System.Windows.Controls.TextBox Year_Box;
        internal System.Windows.Controls.TextBox Comment_Box;
        internal System.Windows.Controls.Grid Registry_Grid;
        internal System.Windows.Controls.TextBox Email_Box;
        internal System.Windows.Controls.TextBox Registry_Box;
        internal System.Windows.Controls.Button Register_FinishButton;
        internal System.Windows.Controls.Grid TagEditingPRO_Grid;
        internal System.Windows.Controls.Button button2;
        internal System.Windows.Controls.Grid Master_Tag_Grid;
        internal System.Windows.Controls.TabItem General_TAG;
        internal System.Windows.Controls.Image TagImage;
        internal System.Windows.Controls.CheckBox Use_OwnerShip_Checkbox;
        internal System.Windows.Controls.Grid Setting_Grid;
        internal System.Windows.Controls.Button button3;
        internal System.Windows.Controls.Button SettingRefreshButton;
        internal System.Windows.Controls.Button IndexerMood_Button;
        internal System.Windows.Controls.Grid OnAdding_Grid;
        internal System.Windows.Controls.Button Cancel_Adding_Button;
        internal System.Windows.Controls.TextBlock FADDED;
        internal System.Windows.Controls.TextBlock FileAdding_FileName_TextBlock;
        internal System.Windows.Controls.ProgressBar FileAddin_Progress;
        internal System.Windows.Controls.Grid PRO_Search_Grid;
        internal System.Windows.Controls.Button ASO_Grid_SearchOk_Button;
        internal System.Windows.Controls.ListBox ASO_Grid_OKDrive;
        internal System.Windows.Controls.CheckBox ASO_Grid_SerachINTAG;
        internal System.Windows.Controls.CheckBox ASO_Grid__SearchINFILENAME;
        internal System.Windows.Controls.CheckBox ASO_Grid_SearchINPATHS;
        internal System.Windows.Controls.CheckBox ASO_Grid__SearchIN;
        internal System.Windows.Controls.ListBox ASO_Grid_Searched_ListBox;
        internal System.Windows.Controls.Button ASO_Grid_ADD_Button;
        internal System.Windows.Controls.Button ASO_Grid_Cancel_Button;
        internal System.Windows.Controls.Button ASO_Grid_Finish_Button;
        internal System.Windows.Controls.TextBox ASO_Grid_SearchBox;
        internal System.Windows.Controls.TextBlock ASO_Finded;
        internal System.Windows.Controls.Grid PRO_Search_Grid_Inrefresh;
        internal System.Windows.Controls.Button ASO_Grid_Finish_Button_Copy;
        internal System.Windows.Controls.Grid FirstUseGrid;
        internal System.Windows.Controls.Button FirstUseFinishButton;
        internal System.Windows.Controls.ComboBox FirstUseComboBox;
        internal System.Windows.Controls.Grid MessageGrid;
        internal System.Windows.Controls.Button message_button;
        /// <summary>
        /// Inside Window1 the simple name MessageBox binds to this TextBlock field, not to
        /// System.Windows.MessageBox. A dialog call therefore has to spell out
        /// System.Windows.MessageBox in full, or it will not compile.
        /// </summary>
        internal System.Windows.Controls.TextBlock MessageBox;
        internal System.Windows.Controls.Grid HelpGrid;
        internal System.Windows.Controls.Button button4;
        internal System.Windows.Controls.TextBlock Help_Text;
        internal System.Windows.Controls.Grid Recording_Grid;
        internal System.Windows.Controls.Button RecorderGrid_StartButton;
        internal System.Windows.Controls.Button RecorderGrid_StopButton;
        internal System.Windows.Controls.Button RecorderGrid_FinishButton;
        internal System.Windows.Controls.Slider RecorderGrid_FilerecordedSilder;
        internal System.Windows.Controls.Button RecorderGrid_AddFileButton;
        internal System.Windows.Controls.RadioButton RecorderGrid_Mono;
        internal System.Windows.Controls.RadioButton RecorderGrid_Stereo;
        internal System.Windows.Controls.ComboBox RecorderGrid_DeviceCombo_;
        internal System.Windows.Controls.ComboBox RecorderGrid_FormatCombo;
        internal System.Windows.Controls.ComboBox RecorderGrid_BitrateCombo;
        internal System.Windows.Controls.Slider RecorderGrid_VolSlider;
        internal System.Windows.Controls.TextBox RecorderGrid_SaveTextBox;
        internal System.Windows.Controls.Label RecorderGrid_TimeLable;
        internal System.Windows.Shapes.Ellipse Recording_Grid_Anim_Elip;
        internal System.Windows.Controls.Image RecorderGrid_SaveButton;
        internal System.Windows.Controls.ComboBox RecorderGrid_InputCombo;
        internal System.Windows.Controls.Button RecorderGrid_PlayButton;

        /// <summary>
        /// The flag is set before LoadComponent runs, so a second call returns at once, even if the
        /// first load threw partway. The URI names the compiled view inside the assembly called
        /// Converter; if the view's path changes, this string must change with it.
        /// </summary>
        private bool _contentLoaded;

        /// <summary>Loads the compiled view once; the loader calls Connect for each element.</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/Converter;component/src/raldevex/window1.xaml", System.UriKind.Relative));
        }

        /// <summary>Ids 2 and 3: the settings and tag images of each queued item.</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        void System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target)
        {
            // Connection ids are fixed by the compiled view. An id other than 2 or 3 matches no
            // case and is ignored without error, so a new template event needs its own case here,
            // using the same id as in the view.
            switch (connectionId)
            {
            // MouseDown fires for every mouse button, so OnShowItemSetting also runs on right and
            // middle clicks. The hard cast throws InvalidCastException if the element with id 2 is
            // not an Image.
            case 2:
                ((System.Windows.Controls.Image)(target)).MouseDown += new MouseButtonEventHandler(this.OnShowItemSetting);
                break;
            // Connect runs once per generated image, so with five queued items OnshowTag is
            // attached to five separate images. Because one method serves them all, the handler
            // can tell them apart only by its sender.
            case 3:
                ((System.Windows.Controls.Image)(target)).MouseDown += new MouseButtonEventHandler(this.OnshowTag);
                break;
            }
        }
    }
}
