/*
 * Ties the elements of Window1's markup to the window's fields and event handlers while the markup
 * loads. The loader calls Connect once for each element that has a connection id, passing that id
 * and the created object. The id selects a case, which casts the object to its type, stores it in
 * a field, attaches handlers defined elsewhere in this partial class, or does both, and then
 * returns. Several handlers are shared by many elements, such as MasterRecMD across many
 * rectangles and OnDrag across the drag areas. Because each call wires only one element, a field
 * is null until the call for its id has run.
 */
using System;
using System.IO.Ports;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Input;
using System.Windows.Shapes;
using System.ComponentModel;
using System.Runtime.InteropServices;       // for DLL
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Microsoft.Win32;



namespace RaldeVex
{
	/// <summary>
	/// Window1.xaml 的互動邏輯
	/// </summary>
public partial class Window1 : Window, INotifyPropertyChanged, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
{      
        /// <summary>
        /// This is an explicit implementation of IComponentConnector.Connect, so it can be called
        /// only through that interface and is not a public member of Window1.
        /// EditorBrowsable(Never) hides it from code completion, and DebuggerNonUserCode makes the
        /// debugger step over it. Each id is tied to exactly one type, and the explicit casts throw
        /// InvalidCastException if the object passed for an id is of a different type. Any change
        /// to the markup's element order or types therefore has to be matched here.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.DebuggerNonUserCode()]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            // Every case ends in return, so one call wires at most one element. An id that matches
            // no case, such as 2 or 3 or anything above 251, leaves the switch and reaches the
            // assignment after it.
            switch (connectionId)
            {
            case 1:
                // Case 1 is the window itself. Its Loaded event runs OnLoad and its Closed event
                // runs OnClose, so the window's own startup and teardown go through those two
                // handlers.
                this.window = ((RaldeVex.Window1)(target));
                this.window.Loaded += new System.Windows.RoutedEventHandler(this.OnLoad);
                this.window.Closed += new System.EventHandler(this.OnClose);
                return;

            case 4:
                // Cases 4 to 16 only store BeginStoryboard objects and attach nothing. Two pairs
                // of fields differ only by a trailing 1:
                // on_showing_Drive_selector_b_BeginStoryboard and its copy, and
                // on_showing_pro_grid_search_B_BeginStoryboard and its copy. Each field in a pair
                // is bound to a different id, so keep them apart when editing.
                this.in_itemshowing_file_BeginStoryboard = ((System.Windows.Media.Animation.BeginStoryboard)(target));
                return;

            case 5:
                this.on_showing_Drive_selector_b_BeginStoryboard = ((System.Windows.Media.Animation.BeginStoryboard)(target));
                return;

            case 6:
                this.on_showing_Drive_selector_b_BeginStoryboard1 = ((System.Windows.Media.Animation.BeginStoryboard)(target));
                return;

            case 7:
                this.on_showing_Drive_selector_S_BeginStoryboard = ((System.Windows.Media.Animation.BeginStoryboard)(target));
                return;

            case 8:
                this.on_showing_pro_search_grid_S_BeginStoryboard = ((System.Windows.Media.Animation.BeginStoryboard)(target));
                return;

            case 9:
                this.on_showing_pro_grid_search_B_BeginStoryboard = ((System.Windows.Media.Animation.BeginStoryboard)(target));
                return;

            case 10:
                this.on_showing_setting_grid_S_BeginStoryboard = ((System.Windows.Media.Animation.BeginStoryboard)(target));
                return;

            case 11:
                this.on_showing_setting_grid_B_BeginStoryboard = ((System.Windows.Media.Animation.BeginStoryboard)(target));
                return;

            case 12:
                this.on_showing_firstuse_B_BeginStoryboard = ((System.Windows.Media.Animation.BeginStoryboard)(target));
                return;

            case 13:
                this.On_hard_anim_B_BeginStoryboard = ((System.Windows.Media.Animation.BeginStoryboard)(target));
                return;

            case 14:
                this.File_Showing_BeginStoryboard = ((System.Windows.Media.Animation.BeginStoryboard)(target));
                return;

            case 15:
                this.Folder_showing_BeginStoryboard = ((System.Windows.Media.Animation.BeginStoryboard)(target));
                return;

            case 16:
                this.on_showing_pro_grid_search_B_BeginStoryboard1 = ((System.Windows.Media.Animation.BeginStoryboard)(target));
                return;

            case 17:
                // MasterGrid is the grid that case 17 stores with no handler.
                this.MasterGrid = ((System.Windows.Controls.Grid)(target));
                return;

            case 18:
                // The ScaleTransform gets its own field, so its ScaleX and ScaleY can be set
                // directly. Changing them resizes whatever element the markup attaches the
                // transform to.
                this.MasterGridScale = ((System.Windows.Media.ScaleTransform)(target));
                return;

            case 19:
                this.Background_Rec = ((System.Windows.Shapes.Rectangle)(target));
                // MasterRecMD is the shared mouse-down handler for this rectangle, for BackREc,
                // DispRect and File_Selecting_Grid, and for the unnamed rectangles in cases 134,
                // 135, 140, 141, 155, 156, 164 to 166, 178, 179, 184, 185, 191, 192, 206, 209,
                // 210, 217 and 218. A change to that handler affects every one of them.
                this.Background_Rec.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.MasterRecMD);
                return;

            case 20:
                this.Moving_Rec = ((System.Windows.Shapes.Rectangle)(target));
                // Moving_Rec and Moving_Rec2 both send MouseDown to OnDrag. OnDrag also serves the
                // unnamed rectangles in cases 171, 233 and 234 and ASO_Grid_Finish_Button, so it
                // runs for presses on any of these.
                this.Moving_Rec.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.OnDrag);
                return;

            case 21:
                this.Moving_Rec2 = ((System.Windows.Shapes.Rectangle)(target));
                this.Moving_Rec2.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.OnDrag);
                return;

            case 22:
                this.Exit_button = ((System.Windows.Controls.Button)(target));
                // The Exit button's Click runs OnExit.
                this.Exit_button.Click += new System.Windows.RoutedEventHandler(this.OnExit);
                return;

            case 23:
                this.Lock_Icon = ((System.Windows.Controls.Image)(target));
                // An Image has no Click event, so MouseDown stands in for a click here. It fires
                // when the button is pressed, not when it is released, and for any mouse button.
                // The same holds for the other Image handlers below.
                this.Lock_Icon.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.OnRegesterClicked);
                return;

            case 24:
                this.Encode_Button = ((System.Windows.Controls.Button)(target));
                this.Encode_Button.Click += new System.Windows.RoutedEventHandler(this.OnEncode);
                return;

            case 25:
                ((System.Windows.Controls.TextBox)(target)).TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnSearchFile);
                return;

            case 26:
                // Encoding_Icon gets no handler here. Riping_Icon, in the next case, does get one.
                this.Encoding_Icon = ((System.Windows.Controls.Image)(target));
                return;

            case 27:
                this.Riping_Icon = ((System.Windows.Controls.Image)(target));
                // A press anywhere on this image, with any mouse button, runs OninitDrives.
                this.Riping_Icon.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.OninitDrives);
                return;

            case 28:
                // Cases 28 to 35 store panels, a device ComboBox and option CheckBoxes without
                // handlers. No Checked, Unchecked or SelectionChanged event is hooked for them
                // here, so their current state has to be read from these fields when it is needed.
                this.Riping_Grid = ((System.Windows.Controls.Grid)(target));
                return;

            case 29:
                this.Burning_Grid = ((System.Windows.Controls.Grid)(target));
                return;

            case 30:
                this.Overwrite_CheckBox = ((System.Windows.Controls.CheckBox)(target));
                return;

            case 31:
                this.Device_ComboBox = ((System.Windows.Controls.ComboBox)(target));
                return;

            case 32:
                this.DIF_CheckBox = ((System.Windows.Controls.CheckBox)(target));
                return;

            case 33:
                this.TopMostCheckBox = ((System.Windows.Controls.CheckBox)(target));
                return;

            case 34:
                this.AutoScaleCheckBox = ((System.Windows.Controls.CheckBox)(target));
                return;

            case 35:
                this.Event_Grid = ((System.Windows.Controls.Grid)(target));
                return;

            case 36:
                // The mix panel's image, ListBox and second image are stored with no handlers
                // attached in this method.
                this.MixAdd = ((System.Windows.Controls.Image)(target));
                return;

            case 37:
                this.MixListBox = ((System.Windows.Controls.ListBox)(target));
                return;

            case 38:
                this.Mix_Add_Files = ((System.Windows.Controls.Image)(target));
                return;

            case 39:
                // Converting_Grid is stored without a handler. The controls it most likely groups
                // follow in cases 40 to 44.
                this.Converting_Grid = ((System.Windows.Controls.Grid)(target));
                return;

            case 40:
                this.Cheakall_CheckBox = ((System.Windows.Controls.CheckBox)(target));
                // Click is used rather than Checked or Unchecked. OnCheckAll therefore runs when
                // the user toggles the box, but not when IsChecked is set from code.
                this.Cheakall_CheckBox.Click += new System.Windows.RoutedEventHandler(this.OnCheckAll);
                return;

            case 41:
                this.ToFolder_TextBox = ((System.Windows.Controls.TextBox)(target));
                // TextChanged fires on each keystroke, on a paste and on any assignment to Text
                // from code. OnChangedPath can therefore see partial, half-typed paths.
                this.ToFolder_TextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnChangedPath);
                return;

            case 42:
                this.Folder_icon_inConverting = ((System.Windows.Controls.Image)(target));
                // Pressing the folder image runs OnBroweFolder.
                this.Folder_icon_inConverting.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.OnBroweFolder);
                return;

            case 43:
                this.Converting_Listbox = ((System.Windows.Controls.ListBox)(target));
                // OnPlay is attached both to this list's MouseDoubleClick and to Play_Button's
                // Click in case 46. To bind to both MouseButtonEventHandler and
                // RoutedEventHandler, its second parameter must be RoutedEventArgs or a base type
                // of it. A double-click can also land on blank space in the list, so SelectedItem
                // may be null when OnPlay runs from here.
                this.Converting_Listbox.MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(this.OnPlay);
                // OnlistBoxKeyDown receives the key presses that reach the list while it or one of
                // its items has keyboard focus.
                this.Converting_Listbox.KeyDown += new System.Windows.Input.KeyEventHandler(this.OnlistBoxKeyDown);
                return;

            case 44:
                // Encoding_ProgrossBar is stored only. A ProgressBar keeps its Value between
                // Minimum and Maximum.
                this.Encoding_ProgrossBar = ((System.Windows.Controls.ProgressBar)(target));
                return;

            case 45:
                this.Playing_GridView = ((System.Windows.Controls.Grid)(target));
                return;

            case 46:
                this.Play_Button = ((System.Windows.Controls.Button)(target));
                this.Play_Button.Click += new System.Windows.RoutedEventHandler(this.OnPlay);
                return;

            case 47:
                this.ProgrossBar = ((System.Windows.Controls.Slider)(target));
                // The seek slider gets two handlers. ValueChanged fires for user drags and for any
                // code that sets Value, so ProgressBar_ValueChanged also runs during programmatic
                // position updates. Code that writes Value must expect to re-enter that handler.
                this.ProgrossBar.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.OnProgrossMouseDown);
                this.ProgrossBar.ValueChanged += new System.Windows.RoutedPropertyChangedEventHandler<double>(this.ProgressBar_ValueChanged);
                return;

            case 48:
                this.Volume_slider = ((System.Windows.Controls.Slider)(target));
                // A Slider keeps Value within its Minimum and Maximum, so e.NewValue passed to
                // OnVolume_ValueChanged always lies in that range. The handler runs for changes
                // made by the user and by code alike.
                this.Volume_slider.ValueChanged += new System.Windows.RoutedPropertyChangedEventHandler<double>(this.OnVolume_ValueChanged);
                return;

            case 49:
                this.Minimize_button = ((System.Windows.Controls.Button)(target));
                // The Minimize button's Click runs OnMinimize.
                this.Minimize_button.Click += new System.Windows.RoutedEventHandler(this.OnMinimize);
                return;

            case 50:
                // Pause_Button gets no Click handler here, unlike Play_Button in case 46.
                this.Pause_Button = ((System.Windows.Controls.Button)(target));
                return;

            case 51:
                this.To_OwnerFile = ((System.Windows.Controls.Image)(target));
                return;

            case 52:
                this.Select_Master_Setting = ((System.Windows.Controls.Image)(target));
                return;

            case 53:
                // Inside Window1, the simple name Help refers to this Image field, because member
                // lookup comes before namespace imports. The Help class of System.Windows.Forms,
                // which is imported above, has to be written fully qualified inside this class.
                this.Help = ((System.Windows.Controls.Image)(target));
                return;

            case 54:
                this.waveimagecontrol = ((System.Windows.Controls.Image)(target));
                // waveimagecontrol runs its MouseDown handler on a press with any mouse button.
                this.waveimagecontrol.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.waveimagecontrol_MouseDown);
                return;

            case 55:
                this.For_Pro_Serach_Gird = ((System.Windows.Controls.Image)(target));
                return;

            case 56:
                this.Minimize_button_Copy = ((System.Windows.Controls.Button)(target));
                // Minimize_button_Copy runs OnScale, not OnMinimize.
                this.Minimize_button_Copy.Click += new System.Windows.RoutedEventHandler(this.OnScale);
                return;

            case 57:
                // SettingButton and RecorderIcon are Images with no handlers attached here.
                this.SettingButton = ((System.Windows.Controls.Image)(target));
                return;

            case 58:
                this.RecorderIcon = ((System.Windows.Controls.Image)(target));
                return;

            case 59:
                this.ItemShowing_Grid = ((System.Windows.Controls.Grid)(target));
                // A Grid is not focusable by default, and keyboard events travel from the focused
                // element. On_ITEMSHOWING_Grid_KeyDown therefore sees only keys pressed while
                // focus is inside this grid, or on it if it is made focusable.
                this.ItemShowing_Grid.KeyDown += new System.Windows.Input.KeyEventHandler(this.On_ITEMSHOWING_Grid_KeyDown);
                return;

            case 60:
                this.BackREc = ((System.Windows.Shapes.Rectangle)(target));
                // BackREc and, in the next case, DispRect share MasterRecMD with Background_Rec.
                this.BackREc.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.MasterRecMD);
                return;

            case 61:
                this.DispRect = ((System.Windows.Shapes.Rectangle)(target));
                this.DispRect.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.MasterRecMD);
                return;

            case 62:
                // ConvertingItem_Grid and MP3_checkbox are stored with no handlers.
                this.ConvertingItem_Grid = ((System.Windows.Controls.Grid)(target));
                return;

            case 63:
                this.MP3_checkbox = ((System.Windows.Controls.CheckBox)(target));
                return;

            case 64:
                // Cases 64 to 74 store eleven ProgressBars, one per encoder name. That matches the
                // eleven encoder panels in cases 88 to 116 and the eleven panel-showing handlers.
                this.mp3_PR = ((System.Windows.Controls.ProgressBar)(target));
                return;

            case 65:
                this.WMA_pr = ((System.Windows.Controls.ProgressBar)(target));
                return;

            case 66:
                this.OGG_PR = ((System.Windows.Controls.ProgressBar)(target));
                return;

            case 67:
                this.Flac_PR = ((System.Windows.Controls.ProgressBar)(target));
                return;

            case 68:
                this.FAAC_PR = ((System.Windows.Controls.ProgressBar)(target));
                return;

            case 69:
                this.MPC_PR = ((System.Windows.Controls.ProgressBar)(target));
                return;

            case 70:
                this.MP2_PR = ((System.Windows.Controls.ProgressBar)(target));
                return;

            case 71:
                this.WAV_PR = ((System.Windows.Controls.ProgressBar)(target));
                return;

            case 72:
                this.Wavpack_PR = ((System.Windows.Controls.ProgressBar)(target));
                return;

            case 73:
                this.NEro_PR = ((System.Windows.Controls.ProgressBar)(target));
                return;

            case 74:
                this.WinampAAC_PR = ((System.Windows.Controls.ProgressBar)(target));
                return;

            case 75:
                ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.Download_Encoders);
                return;

            case 76:
                // MP3_checkbox_Copy is a separate CheckBox from MP3_checkbox in case 63. Each has
                // its own field and id.
                this.MP3_checkbox_Copy = ((System.Windows.Controls.CheckBox)(target));
                return;

            case 77:
                ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.MP3GridShowing);
                return;

            case 78:
                ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.WMAGRID_Showing);
                return;

            case 79:
                ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.OGGGRID_Showing);
                return;

            case 80:
                ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.FlacGRID_Showing);
                return;

            case 81:
                ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.FAACGRID_Showing);
                return;

            case 82:
                ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.MPCGRID_Showing);
                return;

            case 83:
                ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.MP2GIRD_Showing);
                return;

            case 84:
                ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.WavGridShowing);
                return;

            case 85:
                ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.WavPackShowingGrid);
                return;

            case 86:
                ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.NeroAACGridShowing);
                return;

            case 87:
                ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.WinampAACGridShowing);
                return;

            case 88:
                // Cases 88 to 116 store the eleven encoder panels and the ComboBoxes that hold
                // their options. None of them gets a handler here, so a change of selection is not
                // reported to this class by anything wired in this method.
                this.Mp2_GRID = ((System.Windows.Controls.Grid)(target));
                return;

            case 89:
                // MP2 has three option boxes: mode, deemphasis and psychoacoustic model.
                this.ENC_MP2_MODE = ((System.Windows.Controls.ComboBox)(target));
                return;

            case 90:
                this.ENC_MP2_DEEMPHASIS = ((System.Windows.Controls.ComboBox)(target));
                return;

            case 91:
                this.ENC_MP2_PsycModel = ((System.Windows.Controls.ComboBox)(target));
                return;

            case 92:
                // No ComboBox field follows Flac_GRID, WAV_GRID, WINAMPAAC_GRID or WavPack_GRID
                // here. Those four panels have no option box stored in this method.
                this.Flac_GRID = ((System.Windows.Controls.Grid)(target));
                return;

            case 93:
                this.FAAC_GRID = ((System.Windows.Controls.Grid)(target));
                return;

            case 94:
                this.ENC_FAAC_MPEG_VERSION = ((System.Windows.Controls.ComboBox)(target));
                return;

            case 95:
                this.WAV_GRID = ((System.Windows.Controls.Grid)(target));
                return;

            case 96:
                this.MPC_GRID = ((System.Windows.Controls.Grid)(target));
                return;

            case 97:
                this.ENC_MPC_PRESET = ((System.Windows.Controls.ComboBox)(target));
                return;

            case 98:
                this.NEroAAC_GRID = ((System.Windows.Controls.Grid)(target));
                return;

            case 99:
                this.ENC_NEROAAC_QUALITY = ((System.Windows.Controls.ComboBox)(target));
                return;

            case 100:
                this.WINAMPAAC_GRID = ((System.Windows.Controls.Grid)(target));
                return;

            case 101:
                this.OGG_GRID = ((System.Windows.Controls.Grid)(target));
                return;

            case 102:
                this.ENC_OGG_CONVERTER = ((System.Windows.Controls.ComboBox)(target));
                return;

            case 103:
                this.ENC_OGG_QUALITY = ((System.Windows.Controls.ComboBox)(target));
                return;

            case 104:
                this.WMA_GRID = ((System.Windows.Controls.Grid)(target));
                return;

            case 105:
                this.ENC_WMA_VBR_QUALITY = ((System.Windows.Controls.ComboBox)(target));
                return;

            case 106:
                this.MP3_GRID = ((System.Windows.Controls.Grid)(target));
                return;

            case 107:
                // The MP3 panel has the most option boxes, nine, from case 107 to case 115. Field
                // names are used exactly as declared, including the double underscore in
                // ENC_MP3__NO_ASM.
                this.ENC_MP3_CBR_BITRATE = ((System.Windows.Controls.ComboBox)(target));
                return;

            case 108:
                this.ENC_MP3_CBR_Quality = ((System.Windows.Controls.ComboBox)(target));
                return;

            case 109:
                this.ENC_MP3_VBR_VBRQUALITY = ((System.Windows.Controls.ComboBox)(target));
                return;

            case 110:
                this.ENC_MP3_VBR_MAX_BITRATE = ((System.Windows.Controls.ComboBox)(target));
                return;

            case 111:
                this.ENC_MP3_ABR_BITRATE = ((System.Windows.Controls.ComboBox)(target));
                return;

            case 112:
                this.ENC_MP3_MODE = ((System.Windows.Controls.ComboBox)(target));
                return;

            case 113:
                this.ENC_MP3__NO_ASM = ((System.Windows.Controls.ComboBox)(target));
                return;

            case 114:
                this.ENC_MP3_ATH_CONTROL = ((System.Windows.Controls.ComboBox)(target));
                return;

            case 115:
                this.ENC_MP3_REPLY_GAIN = ((System.Windows.Controls.ComboBox)(target));
                return;

            case 116:
                // WavPack_GRID is the last of the eleven encoder panels.
                this.WavPack_GRID = ((System.Windows.Controls.Grid)(target));
                return;

            case 117:
                ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.MP3GridShowing);
                return;

            case 118:
                ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.WMAGRID_Showing);
                return;

            case 119:
                ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.MP2GIRD_Showing);
                return;

            case 120:
                ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.WavGridShowing);
                return;

            case 121:
                ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.OGGGRID_Showing);
                return;

            case 122:
                ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.MPCGRID_Showing);
                return;

            case 123:
                ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.FlacGRID_Showing);
                return;

            case 124:
                ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.FAACGRID_Showing);
                return;

            case 125:
                ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.NeroAACGridShowing);
                return;

            case 126:
                ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.WinampAACGridShowing);
                return;

            case 127:
                ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.WavPackShowingGrid);
                return;

            case 128:
                // FileOption_Grid is stored without a handler.
                this.FileOption_Grid = ((System.Windows.Controls.Grid)(target));
                return;

            case 129:
                this.SaveSelectedFile_Button = ((System.Windows.Controls.Image)(target));
                // This Image works as a save button. A press on it, with any mouse button, runs
                // OnSaveToPathForSelectedFile.
                this.SaveSelectedFile_Button.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.OnSaveToPathForSelectedFile);
                return;

            case 130:
                // image and image2 are stored with no handlers.
                this.image = ((System.Windows.Controls.Image)(target));
                return;

            case 131:
                this.image2 = ((System.Windows.Controls.Image)(target));
                return;

            case 132:
                ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.OnItemEditingOk);
                return;

            case 133:
                this.Drive_Selecting_Grid = ((System.Windows.Controls.Grid)(target));
                return;

            case 134:
                ((System.Windows.Shapes.Rectangle)(target)).MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.MasterRecMD);
                return;

            case 135:
                ((System.Windows.Shapes.Rectangle)(target)).MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.MasterRecMD);
                return;

            case 136:
                this.Drives_ListBox = ((System.Windows.Controls.ListBox)(target));
                // Double-clicking the drives list runs OnOkDriveDC, which is a different handler
                // from the OnOkDrive attached to Drive_Ok. A double-click on blank space can
                // arrive with no drive selected, so SelectedItem may be null.
                this.Drives_ListBox.MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(this.OnOkDriveDC);
                return;

            case 137:
                this.Drive_Ok = ((System.Windows.Controls.Button)(target));
                this.Drive_Ok.Click += new System.Windows.RoutedEventHandler(this.OnOkDrive);
                return;

            case 138:
                this.Drive_Cancel = ((System.Windows.Controls.Button)(target));
                // Drive_Cancel's Click runs OnCancelDrive.
                this.Drive_Cancel.Click += new System.Windows.RoutedEventHandler(this.OnCancelDrive);
                return;

            case 139:
                this.File_Selecting_Grid = ((System.Windows.Controls.Grid)(target));
                // File_Selecting_Grid is the only Grid wired to MasterRecMD. Because MouseDown
                // bubbles, a press on any child element that does not mark the event handled also
                // reaches MasterRecMD through this grid.
                this.File_Selecting_Grid.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.MasterRecMD);
                return;

            case 140:
                ((System.Windows.Shapes.Rectangle)(target)).MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.MasterRecMD);
                return;

            case 141:
                ((System.Windows.Shapes.Rectangle)(target)).MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.MasterRecMD);
                return;

            case 142:
                this.stackPanel = ((System.Windows.Controls.StackPanel)(target));
                // OnSelectFile is attached to stackPanel here and to the Border in case 146.
                // OnSelectFolder is attached to stackPanel1 and to the Border in case 145.
                this.stackPanel.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.OnSelectFile);
                return;

            case 143:
                this.stackPanel1 = ((System.Windows.Controls.StackPanel)(target));
                this.stackPanel1.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.OnSelectFolder);
                return;

            case 144:
                // Include_SubDirect_Checkbox is stored with no handler, so its IsChecked value has
                // to be read from the field.
                this.Include_SubDirect_Checkbox = ((System.Windows.Controls.CheckBox)(target));
                return;

            case 145:
                ((System.Windows.Controls.Border)(target)).MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.OnSelectFolder);
                return;

            case 146:
                ((System.Windows.Controls.Border)(target)).MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.OnSelectFile);
                return;

            case 147:
                // button and SEO_TextBox are stored without handlers.
                this.button = ((System.Windows.Controls.Button)(target));
                return;

            case 148:
                this.SEO_TextBox = ((System.Windows.Controls.TextBox)(target));
                return;

            case 149:
                // FileHistroyAdd_Button_1 to _5 are stored, but this method attaches no Click
                // handler to them.
                this.FileHistroyAdd_Button_1 = ((System.Windows.Controls.Button)(target));
                return;

            case 150:
                this.FileHistroyAdd_Button_2 = ((System.Windows.Controls.Button)(target));
                return;

            case 151:
                this.FileHistroyAdd_Button_3 = ((System.Windows.Controls.Button)(target));
                return;

            case 152:
                this.FileHistroyAdd_Button_4 = ((System.Windows.Controls.Button)(target));
                return;

            case 153:
                this.FileHistroyAdd_Button_5 = ((System.Windows.Controls.Button)(target));
                return;

            case 154:
                // TagEditing_Grid is stored without a handler.
                this.TagEditing_Grid = ((System.Windows.Controls.Grid)(target));
                return;

            case 155:
                ((System.Windows.Shapes.Rectangle)(target)).MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.MasterRecMD);
                return;

            case 156:
                ((System.Windows.Shapes.Rectangle)(target)).MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.MasterRecMD);
                return;

            case 157:
                this.button1 = ((System.Windows.Controls.Button)(target));
                // button1 here and button2 in case 172 both run OnFinishTagEditing. Only the
                // sender argument tells the handler which of the two raised it.
                this.button1.Click += new System.Windows.RoutedEventHandler(this.OnFinishTagEditing);
                return;

            case 158:
                // Cases 158 to 162 store the five tag TextBoxes, from title to comment, with no
                // handlers attached.
                this.Title_Box = ((System.Windows.Controls.TextBox)(target));
                return;

            case 159:
                this.Artist_Box = ((System.Windows.Controls.TextBox)(target));
                return;

            case 160:
                this.Album_Box = ((System.Windows.Controls.TextBox)(target));
                return;

            case 161:
                this.Year_Box = ((System.Windows.Controls.TextBox)(target));
                return;

            case 162:
                this.Comment_Box = ((System.Windows.Controls.TextBox)(target));
                return;

            case 163:
                // Registry_Grid and Email_Box are stored without handlers.
                this.Registry_Grid = ((System.Windows.Controls.Grid)(target));
                return;

            case 164:
                ((System.Windows.Shapes.Rectangle)(target)).MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.MasterRecMD);
                return;

            case 165:
                ((System.Windows.Shapes.Rectangle)(target)).MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.MasterRecMD);
                return;

            case 166:
                ((System.Windows.Shapes.Rectangle)(target)).MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.MasterRecMD);
                return;

            case 167:
                this.Email_Box = ((System.Windows.Controls.TextBox)(target));
                return;

            case 168:
                this.Registry_Box = ((System.Windows.Controls.TextBox)(target));
                // OnRegiterTextChanged runs on every change to Registry_Box: each keystroke, each
                // paste and each assignment to Text from code.
                this.Registry_Box.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.OnRegiterTextChanged);
                return;

            case 169:
                this.Register_FinishButton = ((System.Windows.Controls.Button)(target));
                // Register_FinishButton's Click runs OnFinishRegistry.
                this.Register_FinishButton.Click += new System.Windows.RoutedEventHandler(this.OnFinishRegistry);
                return;

            case 170:
                this.TagEditingPRO_Grid = ((System.Windows.Controls.Grid)(target));
                return;

            case 171:
                ((System.Windows.Shapes.Rectangle)(target)).MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.OnDrag);
                return;

            case 172:
                this.button2 = ((System.Windows.Controls.Button)(target));
                this.button2.Click += new System.Windows.RoutedEventHandler(this.OnFinishTagEditing);
                return;

            case 173:
                this.Master_Tag_Grid = ((System.Windows.Controls.Grid)(target));
                return;

            case 174:
                // General_TAG is a TabItem, and TagImage is the Image next to it in id order. Both
                // are stored with no handlers.
                this.General_TAG = ((System.Windows.Controls.TabItem)(target));
                return;

            case 175:
                this.TagImage = ((System.Windows.Controls.Image)(target));
                return;

            case 176:
                // Use_OwnerShip_Checkbox is stored without a handler.
                this.Use_OwnerShip_Checkbox = ((System.Windows.Controls.CheckBox)(target));
                return;

            case 177:
                this.Setting_Grid = ((System.Windows.Controls.Grid)(target));
                return;

            case 178:
                ((System.Windows.Shapes.Rectangle)(target)).MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.MasterRecMD);
                return;

            case 179:
                ((System.Windows.Shapes.Rectangle)(target)).MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.MasterRecMD);
                return;

            case 180:
                // button3 is stored with no Click handler.
                this.button3 = ((System.Windows.Controls.Button)(target));
                return;

            case 181:
                this.SettingRefreshButton = ((System.Windows.Controls.Button)(target));
                // SettingRefreshButton runs OnRefreshIndex. IndexerMood_Button, in the next case,
                // gets no handler.
                this.SettingRefreshButton.Click += new System.Windows.RoutedEventHandler(this.OnRefreshIndex);
                return;

            case 182:
                this.IndexerMood_Button = ((System.Windows.Controls.Button)(target));
                return;

            case 183:
                // OnAdding_Grid and its rectangles follow here. Only the cancel button in case 186
                // gets a handler of its own.
                this.OnAdding_Grid = ((System.Windows.Controls.Grid)(target));
                return;

            case 184:
                ((System.Windows.Shapes.Rectangle)(target)).MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.MasterRecMD);
                return;

            case 185:
                ((System.Windows.Shapes.Rectangle)(target)).MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.MasterRecMD);
                return;

            case 186:
                this.Cancel_Adding_Button = ((System.Windows.Controls.Button)(target));
                this.Cancel_Adding_Button.Click += new System.Windows.RoutedEventHandler(this.OnCancelAddingFile);
                return;

            case 187:
                // FADDED, FileAdding_FileName_TextBlock and FileAddin_Progress are stored for
                // display only. None of them raises an event into this class.
                this.FADDED = ((System.Windows.Controls.TextBlock)(target));
                return;

            case 188:
                this.FileAdding_FileName_TextBlock = ((System.Windows.Controls.TextBlock)(target));
                return;

            case 189:
                this.FileAddin_Progress = ((System.Windows.Controls.ProgressBar)(target));
                return;

            case 190:
                // PRO_Search_Grid is stored without a handler.
                this.PRO_Search_Grid = ((System.Windows.Controls.Grid)(target));
                return;

            case 191:
                ((System.Windows.Shapes.Rectangle)(target)).MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.MasterRecMD);
                return;

            case 192:
                ((System.Windows.Shapes.Rectangle)(target)).MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.MasterRecMD);
                return;

            case 193:
                // ASO_Grid_SearchOk_Button gets no Click handler here.
                this.ASO_Grid_SearchOk_Button = ((System.Windows.Controls.Button)(target));
                return;

            case 194:
                this.ASO_Grid_OKDrive = ((System.Windows.Controls.ListBox)(target));
                return;

            case 195:
                // The four search-scope CheckBoxes in cases 195 to 198 have no handlers, so their
                // IsChecked values have to be read from the fields.
                this.ASO_Grid_SerachINTAG = ((System.Windows.Controls.CheckBox)(target));
                return;

            case 196:
                this.ASO_Grid__SearchINFILENAME = ((System.Windows.Controls.CheckBox)(target));
                return;

            case 197:
                this.ASO_Grid_SearchINPATHS = ((System.Windows.Controls.CheckBox)(target));
                return;

            case 198:
                this.ASO_Grid__SearchIN = ((System.Windows.Controls.CheckBox)(target));
                return;

            case 199:
                // ASO_Grid_Searched_ListBox is stored with no selection handler.
                this.ASO_Grid_Searched_ListBox = ((System.Windows.Controls.ListBox)(target));
                return;

            case 200:
                this.ASO_Grid_ADD_Button = ((System.Windows.Controls.Button)(target));
                // ASO_Grid_ADD_Button's Click runs OnAddingSearchedItem.
                this.ASO_Grid_ADD_Button.Click += new System.Windows.RoutedEventHandler(this.OnAddingSearchedItem);
                return;

            case 201:
                // ASO_Grid_Cancel_Button gets no Click handler here.
                this.ASO_Grid_Cancel_Button = ((System.Windows.Controls.Button)(target));
                return;

            case 202:
                this.ASO_Grid_Finish_Button = ((System.Windows.Controls.Button)(target));
                // ASO_Grid_Finish_Button is wired through MouseDown to OnDrag, not through Click.
                this.ASO_Grid_Finish_Button.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.OnDrag);
                return;

            case 203:
                // ASO_Grid_SearchBox gets no TextChanged handler, unlike the search box in case
                // 25.
                this.ASO_Grid_SearchBox = ((System.Windows.Controls.TextBox)(target));
                return;

            case 204:
                this.ASO_Finded = ((System.Windows.Controls.TextBlock)(target));
                return;

            case 205:
                // PRO_Search_Grid_Inrefresh is stored without a handler.
                this.PRO_Search_Grid_Inrefresh = ((System.Windows.Controls.Grid)(target));
                return;

            case 206:
                ((System.Windows.Shapes.Rectangle)(target)).MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.MasterRecMD);
                return;

            case 207:
                // ASO_Grid_Finish_Button_Copy is a separate button from ASO_Grid_Finish_Button,
                // and it gets no handler.
                this.ASO_Grid_Finish_Button_Copy = ((System.Windows.Controls.Button)(target));
                return;

            case 208:
                // FirstUseGrid, its finish button and its ComboBox are stored with no handlers.
                this.FirstUseGrid = ((System.Windows.Controls.Grid)(target));
                return;

            case 209:
                ((System.Windows.Shapes.Rectangle)(target)).MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.MasterRecMD);
                return;

            case 210:
                ((System.Windows.Shapes.Rectangle)(target)).MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.MasterRecMD);
                return;

            case 211:
                this.FirstUseFinishButton = ((System.Windows.Controls.Button)(target));
                return;

            case 212:
                this.FirstUseComboBox = ((System.Windows.Controls.ComboBox)(target));
                return;

            case 213:
                // MessageGrid and message_button are stored with no handlers.
                this.MessageGrid = ((System.Windows.Controls.Grid)(target));
                return;

            case 214:
                this.message_button = ((System.Windows.Controls.Button)(target));
                return;

            case 215:
                // Inside Window1, the simple name MessageBox binds to this TextBlock field, not to
                // the message-box classes of System.Windows or System.Windows.Forms. Reaching
                // either of those classes from this class needs a fully qualified name.
                this.MessageBox = ((System.Windows.Controls.TextBlock)(target));
                return;

            case 216:
                // HelpGrid is stored without a handler.
                this.HelpGrid = ((System.Windows.Controls.Grid)(target));
                return;

            case 217:
                ((System.Windows.Shapes.Rectangle)(target)).MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.MasterRecMD);
                return;

            case 218:
                ((System.Windows.Shapes.Rectangle)(target)).MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.MasterRecMD);
                return;

            case 219:
                ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.OnHelp_About);
                return;

            case 220:
                ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.OnHelp_Quick);
                return;

            case 221:
                ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.OnHelp_AddingFileOrFolder);
                return;

            case 222:
                ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.OnHelp_AddDrive);
                return;

            case 223:
                ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.OnHelp_AdvancedSearch);
                return;

            case 224:
                ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.OnHelp_ChangeSetting);
                return;

            case 225:
                ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.OnHelp_Registreing);
                return;

            case 226:
                ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.OnHelp_ConvertFolder);
                return;

            case 227:
                ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.OnHelpEncoderSetting);
                return;

            case 228:
                ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.OnHelp_Tag);
                return;

            case 229:
                ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.OnHelp_More);
                return;

            case 230:
                // button4 and Help_Text are stored with no handlers.
                this.button4 = ((System.Windows.Controls.Button)(target));
                return;

            case 231:
                this.Help_Text = ((System.Windows.Controls.TextBlock)(target));
                return;

            case 232:
                // Recording_Grid is stored without a handler.
                this.Recording_Grid = ((System.Windows.Controls.Grid)(target));
                return;

            case 233:
                ((System.Windows.Shapes.Rectangle)(target)).MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.OnDrag);
                return;

            case 234:
                ((System.Windows.Shapes.Rectangle)(target)).MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.OnDrag);
                return;

            case 235:
                // Cases 235 to 251 store the recorder's buttons, sliders, combo boxes, radio
                // buttons, labels and ellipse, and this method attaches no handler to any of them.
                this.RecorderGrid_StartButton = ((System.Windows.Controls.Button)(target));
                return;

            case 236:
                this.RecorderGrid_StopButton = ((System.Windows.Controls.Button)(target));
                return;

            case 237:
                this.RecorderGrid_FinishButton = ((System.Windows.Controls.Button)(target));
                return;

            case 238:
                this.RecorderGrid_FilerecordedSilder = ((System.Windows.Controls.Slider)(target));
                return;

            case 239:
                this.RecorderGrid_AddFileButton = ((System.Windows.Controls.Button)(target));
                return;

            case 240:
                // RadioButtons that share a parent or a GroupName uncheck each other
                // automatically. Whether Mono and Stereo behave that way depends on how the markup
                // places them.
                this.RecorderGrid_Mono = ((System.Windows.Controls.RadioButton)(target));
                return;

            case 241:
                this.RecorderGrid_Stereo = ((System.Windows.Controls.RadioButton)(target));
                return;

            case 242:
                this.RecorderGrid_DeviceCombo_ = ((System.Windows.Controls.ComboBox)(target));
                return;

            case 243:
                this.RecorderGrid_FormatCombo = ((System.Windows.Controls.ComboBox)(target));
                return;

            case 244:
                this.RecorderGrid_BitrateCombo = ((System.Windows.Controls.ComboBox)(target));
                return;

            case 245:
                this.RecorderGrid_VolSlider = ((System.Windows.Controls.Slider)(target));
                return;

            case 246:
                this.RecorderGrid_SaveTextBox = ((System.Windows.Controls.TextBox)(target));
                return;

            case 247:
                this.RecorderGrid_TimeLable = ((System.Windows.Controls.Label)(target));
                return;

            case 248:
                this.Recording_Grid_Anim_Elip = ((System.Windows.Shapes.Ellipse)(target));
                return;

            case 249:
                // RecorderGrid_SaveButton is an Image despite its name, so it has no Click event.
                // It has no handler here either.
                this.RecorderGrid_SaveButton = ((System.Windows.Controls.Image)(target));
                return;

            case 250:
                this.RecorderGrid_InputCombo = ((System.Windows.Controls.ComboBox)(target));
                return;

            case 251:
                // Case 251 is the highest id handled.
                this.RecorderGrid_PlayButton = ((System.Windows.Controls.Button)(target));
                return;
            }
            // This flag is set only when connectionId matches none of the cases, because every
            // case returns before reaching this line.
            this._contentLoaded = true;
        }
    }
}
