/*
 * Describes one conversion job: the source file's path, name, extension and length, whether it is
 * video, the target folder, name and format, and a large set of per-encoder options under the
 * prefixes LAME_, TWO_, WMA_, OGG_, FLAC_, FAAC_, AACPlus_, MPC_, WV_ and NERO_. The path
 * constructor fills the source fields from GetInfo helpers and the saved output folder, and takes
 * a running ID from GetInfo's counter. It swaps in a video duration when the extension passes the
 * video check. Display-facing setters raise PropertyChanged for bound views, while most encoder
 * option setters only store the value. Equality and hashing go by Path alone.
 */
using Un4seen.Bass.Misc;

namespace RaldeVex
{
    using Progroms;
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Text.RegularExpressions;
    using System.Windows.Controls;
    using Converter;

    /// <summary>
    /// PropertyChanged support is written by hand. Within this class the event fires only from
    /// setters that call OnPropertyChanged. A property without that call can change without any
    /// bound view being told.
    /// </summary>
    public class Encode_Item : INotifyPropertyChanged
    {
        #region PropertyChanged


        /// <summary>
        /// Backing store for the PropertyChanged event. It is null until the first handler is added
        /// and becomes null again when the last one is removed, which is why OnPropertyChanged
        /// tests it before invoking.
        /// </summary>
        private PropertyChangedEventHandler propertyChanged;


        /// <summary>
        /// Builds a placeholder item without reading any file and without touching the GetInfo ID
        /// counter, so ID stays 0. No handler can subscribe before a constructor returns, so every
        /// notifying setter called here only stores its value.
        /// </summary>
        public Encode_Item()
        {
            // Uses the same leading-dot form that GetExtension produces in the path constructor,
            // so FromFormat looks alike whichever constructor ran.
            this.FromFormat = ".mp3";
            this.Checked = true;
            this.Durition = 0.0;
            // DuritionF is a separate object built from the current Durition; here it wraps 0.0.
            // The Durition setter never rebuilds it, so it must be replaced whenever Durition
            // changes.
            this.DuritionF = new Time_Format(this.Durition);
            this.Encoded = 0;
            // Name is assigned twice in this constructor. The later assignment is the value that
            // survives and the one ToName copies.
            this.Name = "name";
            this.Path = "path";
            this.Tag = null;
            this.ToFormat = Format.mp3;
            this.ToPath = "";
            this.Name = "salam";
            // ToName takes Name's value once, at this point. A later change to Name is not carried
            // over to ToName.
            this.ToName = this.Name;
            this.StartTime = 0.0;
            this.EndTime = 0.0;
            this.IsMix = false;

            // Every EN_ bitrate listed here starts at 128. EN_TTA_Bitrate, EN_SPX_Bitrate and
            // EN_FAAC_Bitrate are not assigned and keep the int default of 0.
            this.EN_AAC_Bitrate = 128;
            this.EN_AC3_Bitrate = 128;
            this.EN_AIFF_Bitrate = 128;
            this.EN_ALAC_Bitrate = 128;
            this.EN_CD_Bitrate = 128;
            this.EN_Flac_Bitrate = 128;
            this.EN_Nero_Bitrate = 128;
            this.EN_MP1_Bitrate = 128;
            this.EN_MP2_Bitrate = 128;
            this.EN_MP3_Bitrate = 128;
            this.EN_MP4_Bitrate = 128;
            this.EN_MPC_Bitrate = 128;
            this.EN_OGG_Bitrate = 128;
            this.EN_WINAMP_Bitrate = 128;
            this.EN_WAV_Bitrate = 128;
            this.EN_WV_Bitrate = 128;
            this.EN_WMA_Bitrate = 128;

            // OK_MP3 is the one flag set true here. OK_WMA, OK_FAAC, OK_TTA and OK_SPX are not
            // assigned and stay false, so a default item starts with MP3 as its only flagged
            // format.
            this.OK_AAC = false;
            this.OK_AC3 = false;
            this.OK_AIFF = false;
            this.OK_ALAC = false;
            this.OK_CD = false;
            this.OK_Flac = false;
            this.OK_nero = false;
            this.OK_MP1 = false;
            this.OK_MP2 = false;
            this.OK_MP3 = true;
            this.OK_MP4 = false;
            this.OK_MPC = false;
            this.OK_OGG = false;
            this.OK_WINAMP = false;
            this.OK_WAV = false;
            this.OK_WV = false;

        }

        /// <summary>
        /// Builds an item for the file at path; isDrive is passed only to GetInfo.GetDurition. Each
        /// call reads the shared GetInfo.ID and then advances it. Items created one after another
        /// therefore get consecutive IDs, e.g. 5, 6, 7, provided nothing else changes the counter
        /// between the calls.
        /// </summary>
        public Encode_Item(string path, bool isDrive)
        {
            // The counter is read before it is advanced, so an item created while the counter is 0
            // gets ID 0 and leaves the counter at 1.
            this.ID = GetInfo.ID;
            GetInfo.ID += 1;
            // This result is replaced by the raw extension a few lines below, so
            // GetInfo.GetFormat's value does not survive the constructor and plays no part in the
            // video check.
            this.FromFormat = GetInfo.GetFormat(path);
            this.Checked = true;
            // Computed for every file, video or not. For a video this first result is overwritten
            // by GetDuritionVideo further down.
            this.Durition = GetInfo.GetDurition(path, isDrive);
            this.DuritionF = new Time_Format(this.Durition);
            this.Encoded = 0;
            // Name comes from GetInfo.GetName(path) and is copied into ToName at the end of the
            // constructor, so the output name starts out equal to it.
            this.Name = GetInfo.GetName(path);
            this.Path = path;
            this.ToFormat = Format.mp3;
            // Adds a backslash to the saved folder setting, e.g. X:\Out becomes X:\Out\, so ToPath
            // always ends in a separator. A setting that already ends in a backslash gets a second
            // one.
            this.ToPath = Converter.Properties.Settings.Default.SaveFolder + @"\";
            // Written fully qualified because inside this class the bare name Path means the
            // string property, not System.IO.Path. GetExtension returns the extension with its
            // leading dot, e.g. ".mp4" for clip.mp4, or an empty string when the name has none.
            // This is the FromFormat value the check below tests.
            this.FromFormat = System.IO.Path.GetExtension(path);

            // These per-format starting values differ from the default constructor's flat 128s.
            // EN_AAC, EN_AC3, EN_AIFF, EN_ALAC, EN_CD, EN_MP1, EN_MP4, EN_TTA, EN_SPX and EN_FAAC
            // bitrates are not assigned here and stay 0.
            this.EN_Flac_Bitrate = 2;
            this.EN_Nero_Bitrate = 130;
            this.EN_MP2_Bitrate = 192;
            this.EN_MP3_Bitrate = 128;
            this.EN_MPC_Bitrate = 5;
            this.EN_OGG_Bitrate = 128;
            this.EN_WINAMP_Bitrate = 48;
            this.EN_WAV_Bitrate = 0;
            this.EN_WV_Bitrate = 1024;
            this.EN_WMA_Bitrate = 128;

            // In each IsMatch call the first argument is the input and the second is the pattern.
            // Here FromFormat, taken literally, must be a whole entry of BassVideo's extension list
            // (with "*" turned into spaces) or be ".dat", ignoring case, so no extension or a part
            // of one (".mp" of ".mpg") makes an audio file video. The single "|" evaluates both
            // matches before combining them.
            if (
                (Regex.IsMatch(Un4seen.Bass.AddOn.Video.BassVideo.SupportedStreamExtensions.Replace("*", " "), " " + Regex.Escape(FromFormat) + "(;|$)", RegexOptions.IgnoreCase))
                | (Regex.IsMatch(".dat", "^" + Regex.Escape(this.FromFormat) + "$", RegexOptions.IgnoreCase))
            )
            {
                // This is the only place IsVideo is set. Otherwise it keeps the false it starts
                // with, since neither constructor assigns false.
                this.IsVideo = true;
            }
            // Depends on the IsVideo test above, which needs FromFormat's final value from
            // GetExtension. Moving that FromFormat assignment below the test would make the test
            // see GetInfo.GetFormat's value instead.
            if(this.IsVideo)
            {
                // GetDuritionVideo takes only the path, so isDrive has no effect on a video's
                // length.
                this.Durition = GetInfo.GetDuritionVideo(path);
                // Rebuilt so the formatted duration shows the video length rather than the value
                // from GetDurition earlier.
                this.DuritionF = new Time_Format(this.Durition);
            }
            // Every OK_ flag is false when this constructor ends. Seventeen are cleared here,
            // OK_WMA at both the start and the end, and OK_FAAC, OK_TTA and OK_SPX keep their
            // default. A newly added file therefore has no target format flagged.
            this.OK_WMA = false;
            this.OK_AAC = false;
            this.OK_AC3 = false;
            this.OK_AIFF = false;
            this.OK_ALAC = false;
            this.OK_CD = false;
            this.OK_Flac = false;
            this.OK_nero = false;
            this.OK_MP1 = false;
            this.OK_MP2 = false;
            this.OK_MP3 = false;
            this.OK_MP4 = false;
            this.OK_MPC = false;
            this.OK_OGG = false;
            this.OK_WINAMP = false;
            this.OK_WAV = false;
            this.OK_WV = false;
            this.OK_WMA = false;
            // Copied after Name is set, so ToName starts equal to the name GetInfo returned.
            this.ToName = this.Name;
            // StartTime and EndTime start at 0.0 in both constructors. Neither constructor derives
            // them from Durition.
            this.StartTime = 0.0;
            this.EndTime = 0.0;
        }

        /// <summary>
        /// Explicit accessors marked MethodImplOptions.Synchronized lock on this instance while
        /// adding or removing. Two threads subscribing at once therefore cannot lose a handler
        /// during the read-combine-write of the backing field.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // Delegate.Combine builds a new multicast delegate. Combining with a null field
                // yields just the new handler, and adding the same handler twice makes it run
                // twice per notification.
                this.propertyChanged = (PropertyChangedEventHandler)Delegate.Combine(this.propertyChanged, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                // Delegate.Remove takes out the last matching occurrence. Removing the only
                // handler leaves the field null, and removing one that was never added leaves it
                // unchanged.
                this.propertyChanged = (PropertyChangedEventHandler)Delegate.Remove(this.propertyChanged, value);
            }
        }

        /// <summary>
        /// Raises PropertyChanged with this item as sender. The name must match the property name
        /// exactly, including case, for a binding on that property to update.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            // The field is null while no handler is attached, as during construction, and then
            // nothing is raised.
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion
        #region Setting & Getting

        private bool isVideo;
        public bool IsVideo
        {
            get { return isVideo; }
            // Setters in this class notify without comparing old and new values, so assigning the
            // value a property already holds still raises PropertyChanged.
            set { isVideo = value; OnPropertyChanged("IsVideo"); }
        }
        /// <summary>
        /// Starts at 0. Like most encoder options its setter raises no notification.
        /// </summary>
        private int lAME_ABRBitrate;
        /// <summary>
        /// Backing field for ID. Only the path constructor assigns it, from the GetInfo counter.
        /// </summary>
        private int iD;
        private EncoderLAME.LAMEATH lAME_ATHControl;
        public int LAME_ABRBitrate
        {
            get { return this.lAME_ABRBitrate; }
            set { this.lAME_ABRBitrate = value; }
        }
        /// <summary>
        /// Neither constructor assigns any LAME_ property, so they all start at these declared
        /// values: bitrate 128, VBR max bitrate 320, scale 1, Quality for quality and VBR_Q4 for
        /// VBR quality. Unlisted ones take their type default.
        /// </summary>
        private int lAME_Bitrate = 128;
        private string lAME_CustomOptions;
        private bool lAME_DisableAllFilters;
        private bool lAME_CopyRight;
        private bool lAME_DisableBitReservoir;
        private bool lAME_EnforceCBR;
        private bool lAME_EnforceISO;
        private bool lAME_FreeFormat;
        private int lAME_HighPassFreq;
        /// <summary>
        /// The high- and low-pass widths both start at 15, while the high- and low-pass frequencies
        /// start at 0.
        /// </summary>
        private int lAME_HighPassFreqWidth = 15;
        private int lAME_LowPassFreq;
        private int lAME_LowPassFreqWidth = 15;
        private EncoderLAME.LAMEMode lAME_Mode;
        private EncoderLAME.LAMENOASM lAME_NoASM;
        private bool lAME_NonOriginal;
        private string lAME_PresetName = string.Empty;
        private bool lAME_Protect;
        private bool lAME_PSYallShortBlocks;
        private bool lAME_PSYnoShortBlocks;
        private bool lAME_PSYnoTemp;
        private bool lAME_PSYnsSafeJoint;
        private bool lAME_PSYuseShortBlocks;
        private EncoderLAME.LAMEQuality lAME_Quality = EncoderLAME.LAMEQuality.Quality;
        private EncoderLAME.LAMEReplayGain lAME_ReplayGain;
        private float lAME_Scale = 1f;
        private int lAME_TargetSampleRate;
        private bool lAME_UseCustomOptionsOnly;
        private bool lAME_UseVBR;
        private bool lAME_VBRDisableTag;
        private bool lAME_VBREnforceMinBitrate;
        private int lAME_VBRMaxBitrate = 320;
        private EncoderLAME.LAMEVBRQuality lAME_VBRQuality = EncoderLAME.LAMEVBRQuality.VBR_Q4;
        /// <summary>
        /// WMA_ defaults, unchanged by either constructor: bitrate 128, one network client, port
        /// 0x1f90 (8080) and VBR quality 0x4b (75). The multi-bitrate array and the three publish
        /// strings start null, and every WMA_ flag starts off.
        /// </summary>
        private int wMA_Bitrate = 128;
        private bool wMA_ForceStandard;
        private int[] wMA_MultiBitrate;
        private int wMA_NetworkClients = 1;
        private int wMA_NetworkPort = 0x1f90;
        private string wMA_PublishPassword;
        private string wMA_PublishUrl;
        private string wMA_PublishUsername;
        private bool wMA_Use24Bit;
        private bool wMA_UseNetwork;
        private bool wMA_UsePro;
        private bool wMA_UsePublish;
        private bool wMA_UseVBR;
        private int wMA_VBRQuality = 0x4b;
        /// <summary>
        /// OGG_ defaults: bitrate 128, quality 4, scale 1, the Normal converter, quality mode on
        /// and managed bitrate off. Minimum, maximum and target sample rate start at 0.
        /// </summary>
        private int oGG_Bitrate = 128;
        private EncoderOGG.OGGConverter oGG_Converter = EncoderOGG.OGGConverter.Normal;
        private string oGG_CustomOptions;
        private bool oGG_Downmix;
        private int oGG_MaxBitrate;
        private int oGG_MinBitrate;
        private float oGG_Quality = 4f;
        private float oGG_Scale = 1f;
        private int oGG_TargetSampleRate;
        private bool oGG_UseCustomOptionsOnly;
        private bool oGG_UseManagedBitrate;
        private bool oGG_UseQualityMode = true;
        /// <summary>
        /// FLAC_ defaults: block size 0x480 (1152) and compression level 5, with padding 0 and
        /// every FLAC_ flag off.
        /// </summary>
        private int fLAC_Blocksize = 0x480;
        private int fLAC_CompressionLevel = 5;
        private string fLAC_CustomOptions;
        private bool fLAC_Lax;
        private bool fLAC_NoPadding;
        private int fLAC_Padding;
        private bool fLAC_ReplayGain;
        private bool fLAC_UseCustomOptionsOnly;
        private bool fLAC_UseOgg;
        private bool fLAC_Verify;
        /// <summary>
        /// AACPlus_ bitrate starts at 0x30 (48) with all of its flags off.
        /// </summary>
        private int aACPlus_Bitrate = 0x30;
        private bool aACPlus_DisableParametricStereo;
        private bool aACPlus_High;
        private bool aACPlus_LC;
        private bool aACPlus_Mp4Box;
        private bool aACPlus_Mpeg2Aac;
        private bool aACPlus_PreferDualChannels;
        private bool aACPlus_PreferIndependedStereo;
        /// <summary>
        /// FAAC_ defaults: bandwidth -1, bitrate 0x80 (128), MPEG version 2, object type "LC",
        /// quality 100 and WrapMP4 on. Block type is 0 and every other FAAC_ flag starts off.
        /// </summary>
        private int fAAC_Bandwidth = -1;
        private int fAAC_Bitrate = 0x80;
        private int fAAC_BlockType;
        private string fAAC_CustomOptions;
        private bool fAAC_EnableTNS;
        private int fAAC_MpegVersion = 2;
        private bool fAAC_NoMidSide;
        private string fAAC_ObjectType = "LC";
        private int fAAC_Quality = 100;
        private bool fAAC_RawBitstream;
        private bool fAAC_UseCustomOptionsOnly;
        private bool fAAC_UseQualityMode;
        private bool fAAC_WrapMP4 = true;
        private string mPC_CustomOptions;
        /// <summary>
        /// MPC_ defaults: NMT 6.5, TMN 18, PNS 0, quality 5, scale 1 and the Standard preset.
        /// </summary>
        private float mPC_NMT = 6.5f;
        private float mPC_PNS;
        private EncoderMPC.MPCPreset mPC_Preset = EncoderMPC.MPCPreset.Standard;
        private int mPC_Quality = 5;
        private float mPC_Scale = 1f;
        private float mPC_TMN = 18f;
        private bool mPC_UseCustomOptionsOnly;
        /// <summary>
        /// TWO_ defaults: bitrate 0x100 (256), scale 1 and the DefaultModel value for the psych
        /// model. ATH, VBR level, quick, reserve and max bitrate start at 0, and every TWO_ flag
        /// starts off.
        /// </summary>
        private float tWO_ATH;
        private int tWO_Bitrate = 0x100;
        private bool tWO_Copyright;
        private string tWO_CustomOptions;
        private EncoderTwoLAME.TWODeEmphMode tWO_DeEmphasis;
        private bool tWO_Downmix;
        private bool tWO_Energy;
        private int tWO_MaxBitrate;
        private EncoderTwoLAME.TWOMode tWO_Mode;
        private bool tWO_NonOriginal;
        private bool tWO_Padding;
        private bool tWO_Protect;
        private EncoderTwoLAME.TWOPsycModel tWO_PsycModel = EncoderTwoLAME.TWOPsycModel.DefaultModel;
        private int tWO_Quick;
        private int tWO_Reserve;
        private float tWO_Scale = 1f;
        private bool tWO_UseCustomOptionsOnly;
        private bool tWO_UseVBR;
        private float tWO_VBRLevel;
        /// <summary>
        /// WV_ defaults: hybrid bitrate 0x400 (1024) and joint stereo on. Noise shaping and extra
        /// processing start at 0, and the other WV_ flags start off.
        /// </summary>
        private bool wV_CalcAvgPeakQuant;
        private bool wV_ComputeMD5;
        private bool wV_CopyTimestamp;
        private bool wV_CreateCorrectionFile;
        private string wV_CustomOptions;
        private int wV_ExtraProcessing;
        private bool wV_FastMode;
        private bool wV_HighQuality;
        private int wV_HybridBitrate = 0x400;
        private bool wV_IgnoreLength;
        private bool wV_JointStereo = true;
        private bool wV_LowPriority;
        private bool wV_MaximumHybridCompression;
        private bool wV_NewRiffHeader;
        private float wV_NoiseShaping;
        private bool wV_PracticalFloat;
        private bool wV_UseCustomOptionsOnly;
        private bool wV_UseHybrid;
        /// <summary>
        /// NERO_ defaults: bitrate 0x80 (128) and quality 0.4. The two-pass period starts at 0 and
        /// every NERO_ flag starts off.
        /// </summary>
        private int nERO_2PassPeriod;
        private int nERO_Bitrate = 0x80;
        private string nERO_CustomOptions;
        private bool nERO_HE;
        private bool nERO_HEv2;
        private bool nERO_HintTrack;
        private bool nERO_LC;
        private float nERO_Quality = 0.4f;
        private bool nERO_UseCBR;
        private bool nERO_UseCustomOptionsOnly;
        private bool nERO_UseQualityMode;
        private bool nERO_UseSSE;
        private bool nERO_2Pass;

        /// <summary>
        /// Plain get and set with no notification. Equals and GetHashCode ignore ID and go by Path
        /// only.
        /// </summary>
        public int ID
        {
            get
            {
                return this.iD;
            }
            set
            {
                this.iD = value;
            }
        }

        /// <summary>
        /// LAME_ATHControl and LAME_Mode are the only LAME_ properties whose setters raise
        /// PropertyChanged; the others just store the value.
        /// </summary>
        public EncoderLAME.LAMEATH LAME_ATHControl
        {
            get
            {
                return this.lAME_ATHControl;
            }
            set
            {
                this.lAME_ATHControl = value;
                this.OnPropertyChanged("LAME_ATHControl");
            }
        }

        /// <summary>
        /// A separate field from EN_MP3_Bitrate. The constructors set EN_MP3_Bitrate but never this
        /// one, so it keeps its declared 128 after construction.
        /// </summary>
        public int LAME_Bitrate
        {
            get
            {
                return this.lAME_Bitrate;
            }
            set
            {
                this.lAME_Bitrate = value;
            }
        }

        /// <summary>
        /// The CustomOptions strings for LAME, OGG, FLAC, FAAC, MPC, TwoLAME, WavPack and Nero all
        /// start null in both constructors.
        /// </summary>
        public string LAME_CustomOptions
        {
            get
            {
                return this.lAME_CustomOptions;
            }
            set
            {
                this.lAME_CustomOptions = value;
            }
        }

        public bool LAME_DisableAllFilters
        {
            get
            {
                return this.lAME_DisableAllFilters;
            }
            set
            {
                this.lAME_DisableAllFilters = value;
            }
        }

        public bool LAME_CopyRight
        {
            get { return lAME_CopyRight; }
            set { lAME_CopyRight = value; }
        }

        public bool LAME_DisableBitReservoir
        {
            get
            {
                return this.lAME_DisableBitReservoir;
            }
            set
            {
                this.lAME_DisableBitReservoir = value;
            }
        }

        public bool LAME_EnforceCBR
        {
            get
            {
                return this.lAME_EnforceCBR;
            }
            set
            {
                this.lAME_EnforceCBR = value;
            }
        }

        public bool LAME_EnforceISO
        {
            get
            {
                return this.lAME_EnforceISO;
            }
            set
            {
                this.lAME_EnforceISO = value;
            }
        }

        public bool LAME_FreeFormat
        {
            get
            {
                return this.lAME_FreeFormat;
            }
            set
            {
                this.lAME_FreeFormat = value;
            }
        }

        public int LAME_HighPassFreq
        {
            get
            {
                return this.lAME_HighPassFreq;
            }
            set
            {
                this.lAME_HighPassFreq = value;
            }
        }

        public int LAME_HighPassFreqWidth
        {
            get
            {
                return this.lAME_HighPassFreqWidth;
            }
            set
            {
                this.lAME_HighPassFreqWidth = value;
            }
        }

        public int LAME_LowPassFreq
        {
            get
            {
                return this.lAME_LowPassFreq;
            }
            set
            {
                this.lAME_LowPassFreq = value;
            }
        }

        public int LAME_LowPassFreqWidth
        {
            get
            {
                return this.lAME_LowPassFreqWidth;
            }
            set
            {
                this.lAME_LowPassFreqWidth = value;
            }
        }

        /// <summary>
        /// Notifies on change, like LAME_ATHControl.
        /// </summary>
        public EncoderLAME.LAMEMode LAME_Mode
        {
            get
            {
                return this.lAME_Mode;
            }
            set
            {
                this.lAME_Mode = value;
                this.OnPropertyChanged("LAME_Mode");
            }
        }

        public EncoderLAME.LAMENOASM LAME_NoASM
        {
            get
            {
                return this.lAME_NoASM;
            }
            set
            {
                this.lAME_NoASM = value;
            }
        }

        public bool LAME_NonOriginal
        {
            get
            {
                return this.lAME_NonOriginal;
            }
            set
            {
                this.lAME_NonOriginal = value;
            }
        }

        public string LAME_PresetName
        {
            get
            {
                return this.lAME_PresetName;
            }
            set
            {
                this.lAME_PresetName = value;
            }
        }

        public bool LAME_Protect
        {
            get
            {
                return this.lAME_Protect;
            }
            set
            {
                this.lAME_Protect = value;
            }
        }

        public bool LAME_PSYallShortBlocks
        {
            get
            {
                return this.lAME_PSYallShortBlocks;
            }
            set
            {
                this.lAME_PSYallShortBlocks = value;
            }
        }

        public bool LAME_PSYnoShortBlocks
        {
            get
            {
                return this.lAME_PSYnoShortBlocks;
            }
            set
            {
                this.lAME_PSYnoShortBlocks = value;
            }
        }

        public bool LAME_PSYnoTemp
        {
            get
            {
                return this.lAME_PSYnoTemp;
            }
            set
            {
                this.lAME_PSYnoTemp = value;
            }
        }

        public bool LAME_PSYnsSafeJoint
        {
            get
            {
                return this.lAME_PSYnsSafeJoint;
            }
            set
            {
                this.lAME_PSYnsSafeJoint = value;
            }
        }

        public bool LAME_PSYuseShortBlocks
        {
            get
            {
                return this.lAME_PSYuseShortBlocks;
            }
            set
            {
                this.lAME_PSYuseShortBlocks = value;
            }
        }

        public EncoderLAME.LAMEQuality LAME_Quality
        {
            get
            {
                return this.lAME_Quality;
            }
            set
            {
                this.lAME_Quality = value;
            }
        }

        public EncoderLAME.LAMEReplayGain LAME_ReplayGain
        {
            get
            {
                return this.lAME_ReplayGain;
            }
            set
            {
                this.lAME_ReplayGain = value;
            }
        }

        public float LAME_Scale
        {
            get
            {
                return this.lAME_Scale;
            }
            set
            {
                this.lAME_Scale = value;
            }
        }

        public int LAME_TargetSampleRate
        {
            get
            {
                return this.lAME_TargetSampleRate;
            }
            set
            {
                this.lAME_TargetSampleRate = value;
            }
        }

        /// <summary>
        /// Every encoder's UseCustomOptionsOnly flag starts false in both constructors.
        /// </summary>
        public bool LAME_UseCustomOptionsOnly
        {
            get
            {
                return this.lAME_UseCustomOptionsOnly;
            }
            set
            {
                this.lAME_UseCustomOptionsOnly = value;
            }
        }

        public bool LAME_UseVBR
        {
            get
            {
                return this.lAME_UseVBR;
            }
            set
            {
                this.lAME_UseVBR = value;
            }
        }

        public bool LAME_VBRDisableTag
        {
            get
            {
                return this.lAME_VBRDisableTag;
            }
            set
            {
                this.lAME_VBRDisableTag = value;
            }
        }

        public bool LAME_VBREnforceMinBitrate
        {
            get
            {
                return this.lAME_VBREnforceMinBitrate;
            }
            set
            {
                this.lAME_VBREnforceMinBitrate = value;
            }
        }

        public int LAME_VBRMaxBitrate
        {
            get
            {
                return this.lAME_VBRMaxBitrate;
            }
            set
            {
                this.lAME_VBRMaxBitrate = value;
            }
        }

        public EncoderLAME.LAMEVBRQuality LAME_VBRQuality
        {
            get
            {
                return this.lAME_VBRQuality;
            }
            set
            {
                this.lAME_VBRQuality = value;
            }
        }

        /// <summary>
        /// WMA_Bitrate (default 128) is a separate field from EN_WMA_Bitrate, which the
        /// constructors set. Changing one leaves the other as it was.
        /// </summary>
        public int WMA_Bitrate
        {
            get
            {
                return this.wMA_Bitrate;
            }
            set
            {
                this.wMA_Bitrate = value;
            }
        }

        public bool WMA_ForceStandard
        {
            get
            {
                return this.wMA_ForceStandard;
            }
            set
            {
                this.wMA_ForceStandard = value;
            }
        }

        /// <summary>
        /// Hands out and stores the array reference itself. Changing an element through the getter
        /// changes this item's array, and an array assigned to two items is shared by both.
        /// </summary>
        public int[] WMA_MultiBitrate
        {
            get
            {
                return this.wMA_MultiBitrate;
            }
            set
            {
                this.wMA_MultiBitrate = value;
            }
        }

        public int WMA_NetworkClients
        {
            get
            {
                return this.wMA_NetworkClients;
            }
            set
            {
                this.wMA_NetworkClients = value;
            }
        }

        public int WMA_NetworkPort
        {
            get
            {
                return this.wMA_NetworkPort;
            }
            set
            {
                this.wMA_NetworkPort = value;
            }
        }

        public string WMA_PublishPassword
        {
            get
            {
                return this.wMA_PublishPassword;
            }
            set
            {
                this.wMA_PublishPassword = value;
            }
        }

        public string WMA_PublishUrl
        {
            get
            {
                return this.wMA_PublishUrl;
            }
            set
            {
                this.wMA_PublishUrl = value;
            }
        }

        public string WMA_PublishUsername
        {
            get
            {
                return this.wMA_PublishUsername;
            }
            set
            {
                this.wMA_PublishUsername = value;
            }
        }

        public bool WMA_Use24Bit
        {
            get
            {
                return this.wMA_Use24Bit;
            }
            set
            {
                this.wMA_Use24Bit = value;
            }
        }

        public bool WMA_UseNetwork
        {
            get
            {
                return this.wMA_UseNetwork;
            }
            set
            {
                this.wMA_UseNetwork = value;
            }
        }

        public bool WMA_UsePro
        {
            get
            {
                return this.wMA_UsePro;
            }
            set
            {
                this.wMA_UsePro = value;
            }
        }

        public bool WMA_UsePublish
        {
            get
            {
                return this.wMA_UsePublish;
            }
            set
            {
                this.wMA_UsePublish = value;
            }
        }

        public bool WMA_UseVBR
        {
            get
            {
                return this.wMA_UseVBR;
            }
            set
            {
                this.wMA_UseVBR = value;
            }
        }

        public int WMA_VBRQuality
        {
            get
            {
                return this.wMA_VBRQuality;
            }
            set
            {
                this.wMA_VBRQuality = value;
            }
        }

        /// <summary>
        /// Separate from EN_OGG_Bitrate. Both are 128 after either constructor, but setting one
        /// does not update the other.
        /// </summary>
        public int OGG_Bitrate
        {
            get
            {
                return this.oGG_Bitrate;
            }
            set
            {
                this.oGG_Bitrate = value;
            }
        }

        public EncoderOGG.OGGConverter OGG_Converter
        {
            get
            {
                return this.oGG_Converter;
            }
            set
            {
                this.oGG_Converter = value;
            }
        }

        public string OGG_CustomOptions
        {
            get
            {
                return this.oGG_CustomOptions;
            }
            set
            {
                this.oGG_CustomOptions = value;
            }
        }

        public bool OGG_Downmix
        {
            get
            {
                return this.oGG_Downmix;
            }
            set
            {
                this.oGG_Downmix = value;
            }
        }

        public int OGG_MaxBitrate
        {
            get
            {
                return this.oGG_MaxBitrate;
            }
            set
            {
                this.oGG_MaxBitrate = value;
            }
        }

        public int OGG_MinBitrate
        {
            get
            {
                return this.oGG_MinBitrate;
            }
            set
            {
                this.oGG_MinBitrate = value;
            }
        }

        public float OGG_Quality
        {
            get
            {
                return this.oGG_Quality;
            }
            set
            {
                this.oGG_Quality = value;
            }
        }

        public float OGG_Scale
        {
            get
            {
                return this.oGG_Scale;
            }
            set
            {
                this.oGG_Scale = value;
            }
        }

        public int OGG_TargetSampleRate
        {
            get
            {
                return this.oGG_TargetSampleRate;
            }
            set
            {
                this.oGG_TargetSampleRate = value;
            }
        }

        public bool OGG_UseCustomOptionsOnly
        {
            get
            {
                return this.oGG_UseCustomOptionsOnly;
            }
            set
            {
                this.oGG_UseCustomOptionsOnly = value;
            }
        }

        public bool OGG_UseManagedBitrate
        {
            get
            {
                return this.oGG_UseManagedBitrate;
            }
            set
            {
                this.oGG_UseManagedBitrate = value;
            }
        }

        public bool OGG_UseQualityMode
        {
            get
            {
                return this.oGG_UseQualityMode;
            }
            set
            {
                this.oGG_UseQualityMode = value;
            }
        }

        /// <summary>
        /// Defaults to 0x480 (1152). The setter applies no range check and stores any int as given.
        /// </summary>
        public int FLAC_Blocksize
        {
            get
            {
                return this.fLAC_Blocksize;
            }
            set
            {
                this.fLAC_Blocksize = value;
            }
        }

        public int FLAC_CompressionLevel
        {
            get
            {
                return this.fLAC_CompressionLevel;
            }
            set
            {
                this.fLAC_CompressionLevel = value;
            }
        }

        public string FLAC_CustomOptions
        {
            get
            {
                return this.fLAC_CustomOptions;
            }
            set
            {
                this.fLAC_CustomOptions = value;
            }
        }

        public bool FLAC_Lax
        {
            get
            {
                return this.fLAC_Lax;
            }
            set
            {
                this.fLAC_Lax = value;
            }
        }

        public bool FLAC_NoPadding
        {
            get
            {
                return this.fLAC_NoPadding;
            }
            set
            {
                this.fLAC_NoPadding = value;
            }
        }

        public int FLAC_Padding
        {
            get
            {
                return this.fLAC_Padding;
            }
            set
            {
                this.fLAC_Padding = value;
            }
        }

        public bool FLAC_ReplayGain
        {
            get
            {
                return this.fLAC_ReplayGain;
            }
            set
            {
                this.fLAC_ReplayGain = value;
            }
        }

        public bool FLAC_UseCustomOptionsOnly
        {
            get
            {
                return this.fLAC_UseCustomOptionsOnly;
            }
            set
            {
                this.fLAC_UseCustomOptionsOnly = value;
            }
        }

        public bool FLAC_UseOgg
        {
            get
            {
                return this.fLAC_UseOgg;
            }
            set
            {
                this.fLAC_UseOgg = value;
            }
        }

        public bool FLAC_Verify
        {
            get
            {
                return this.fLAC_Verify;
            }
            set
            {
                this.fLAC_Verify = value;
            }
        }

        public int AACPlus_Bitrate
        {
            get
            {
                return this.aACPlus_Bitrate;
            }
            set
            {
                this.aACPlus_Bitrate = value;
            }
        }

        public bool AACPlus_DisableParametricStereo
        {
            get
            {
                return this.aACPlus_DisableParametricStereo;
            }
            set
            {
                this.aACPlus_DisableParametricStereo = value;
            }
        }

        public bool AACPlus_High
        {
            get
            {
                return this.aACPlus_High;
            }
            set
            {
                this.aACPlus_High = value;
            }
        }

        public bool AACPlus_LC
        {
            get
            {
                return this.aACPlus_LC;
            }
            set
            {
                this.aACPlus_LC = value;
            }
        }

        public bool AACPlus_Mp4Box
        {
            get
            {
                return this.aACPlus_Mp4Box;
            }
            set
            {
                this.aACPlus_Mp4Box = value;
            }
        }

        public bool AACPlus_Mpeg2Aac
        {
            get
            {
                return this.aACPlus_Mpeg2Aac;
            }
            set
            {
                this.aACPlus_Mpeg2Aac = value;
            }
        }

        public bool AACPlus_PreferDualChannels
        {
            get
            {
                return this.aACPlus_PreferDualChannels;
            }
            set
            {
                this.aACPlus_PreferDualChannels = value;
            }
        }

        public bool AACPlus_PreferIndependedStereo
        {
            get
            {
                return this.aACPlus_PreferIndependedStereo;
            }
            set
            {
                this.aACPlus_PreferIndependedStereo = value;
            }
        }

        /// <summary>
        /// Starts at -1 rather than 0. The setter stores any value as given.
        /// </summary>
        public int FAAC_Bandwidth
        {
            get
            {
                return this.fAAC_Bandwidth;
            }
            set
            {
                this.fAAC_Bandwidth = value;
            }
        }

        public int FAAC_Bitrate
        {
            get
            {
                return this.fAAC_Bitrate;
            }
            set
            {
                this.fAAC_Bitrate = value;
            }
        }

        public int FAAC_BlockType
        {
            get
            {
                return this.fAAC_BlockType;
            }
            set
            {
                this.fAAC_BlockType = value;
            }
        }

        public string FAAC_CustomOptions
        {
            get
            {
                return this.fAAC_CustomOptions;
            }
            set
            {
                this.fAAC_CustomOptions = value;
            }
        }

        public bool FAAC_EnableTNS
        {
            get
            {
                return this.fAAC_EnableTNS;
            }
            set
            {
                this.fAAC_EnableTNS = value;
            }
        }

        public int FAAC_MpegVersion
        {
            get
            {
                return this.fAAC_MpegVersion;
            }
            set
            {
                this.fAAC_MpegVersion = value;
            }
        }

        public bool FAAC_NoMidSide
        {
            get
            {
                return this.fAAC_NoMidSide;
            }
            set
            {
                this.fAAC_NoMidSide = value;
            }
        }

        public string FAAC_ObjectType
        {
            get
            {
                return this.fAAC_ObjectType;
            }
            set
            {
                this.fAAC_ObjectType = value;
            }
        }

        public int FAAC_Quality
        {
            get
            {
                return this.fAAC_Quality;
            }
            set
            {
                this.fAAC_Quality = value;
            }
        }

        public bool FAAC_RawBitstream
        {
            get
            {
                return this.fAAC_RawBitstream;
            }
            set
            {
                this.fAAC_RawBitstream = value;
            }
        }

        public bool FAAC_UseCustomOptionsOnly
        {
            get
            {
                return this.fAAC_UseCustomOptionsOnly;
            }
            set
            {
                this.fAAC_UseCustomOptionsOnly = value;
            }
        }

        public bool FAAC_UseQualityMode
        {
            get
            {
                return this.fAAC_UseQualityMode;
            }
            set
            {
                this.fAAC_UseQualityMode = value;
            }
        }

        public bool FAAC_WrapMP4
        {
            get
            {
                return this.fAAC_WrapMP4;
            }
            set
            {
                this.fAAC_WrapMP4 = value;
            }
        }

        public string MPC_CustomOptions
        {
            get
            {
                return this.mPC_CustomOptions;
            }
            set
            {
                this.mPC_CustomOptions = value;
            }
        }

        public float MPC_NMT
        {
            get
            {
                return this.mPC_NMT;
            }
            set
            {
                this.mPC_NMT = value;
            }
        }

        public float MPC_PNS
        {
            get
            {
                return this.mPC_PNS;
            }
            set
            {
                this.mPC_PNS = value;
            }
        }

        public EncoderMPC.MPCPreset MPC_Preset
        {
            get
            {
                return this.mPC_Preset;
            }
            set
            {
                this.mPC_Preset = value;
            }
        }

        public int MPC_Quality
        {
            get
            {
                return this.mPC_Quality;
            }
            set
            {
                this.mPC_Quality = value;
            }
        }

        public float MPC_Scale
        {
            get
            {
                return this.mPC_Scale;
            }
            set
            {
                this.mPC_Scale = value;
            }
        }

        public float MPC_TMN
        {
            get
            {
                return this.mPC_TMN;
            }
            set
            {
                this.mPC_TMN = value;
            }
        }

        public bool MPC_UseCustomOptionsOnly
        {
            get
            {
                return this.mPC_UseCustomOptionsOnly;
            }
            set
            {
                this.mPC_UseCustomOptionsOnly = value;
            }
        }

        public float TWO_ATH
        {
            get
            {
                return this.tWO_ATH;
            }
            set
            {
                this.tWO_ATH = value;
            }
        }

        public int TWO_Bitrate
        {
            get
            {
                return this.tWO_Bitrate;
            }
            set
            {
                this.tWO_Bitrate = value;
            }
        }

        public bool TWO_Copyright
        {
            get
            {
                return this.tWO_Copyright;
            }
            set
            {
                this.tWO_Copyright = value;
            }
        }

        public string TWO_CustomOptions
        {
            get
            {
                return this.tWO_CustomOptions;
            }
            set
            {
                this.tWO_CustomOptions = value;
            }
        }

        public EncoderTwoLAME.TWODeEmphMode TWO_DeEmphasis
        {
            get
            {
                return this.tWO_DeEmphasis;
            }
            set
            {
                this.tWO_DeEmphasis = value;
            }
        }

        public bool TWO_Downmix
        {
            get
            {
                return this.tWO_Downmix;
            }
            set
            {
                this.tWO_Downmix = value;
            }
        }

        public bool TWO_Energy
        {
            get
            {
                return this.tWO_Energy;
            }
            set
            {
                this.tWO_Energy = value;
            }
        }

        public int TWO_MaxBitrate
        {
            get
            {
                return this.tWO_MaxBitrate;
            }
            set
            {
                this.tWO_MaxBitrate = value;
            }
        }

        public EncoderTwoLAME.TWOMode TWO_Mode
        {
            get
            {
                return this.tWO_Mode;
            }
            set
            {
                this.tWO_Mode = value;
            }
        }

        public bool TWO_NonOriginal
        {
            get
            {
                return this.tWO_NonOriginal;
            }
            set
            {
                this.tWO_NonOriginal = value;
            }
        }

        public bool TWO_Padding
        {
            get
            {
                return this.tWO_Padding;
            }
            set
            {
                this.tWO_Padding = value;
            }
        }

        public bool TWO_Protect
        {
            get
            {
                return this.tWO_Protect;
            }
            set
            {
                this.tWO_Protect = value;
            }
        }

        public EncoderTwoLAME.TWOPsycModel TWO_PsycModel
        {
            get
            {
                return this.tWO_PsycModel;
            }
            set
            {
                this.tWO_PsycModel = value;
            }
        }

        public int TWO_Quick
        {
            get
            {
                return this.tWO_Quick;
            }
            set
            {
                this.tWO_Quick = value;
            }
        }

        public int TWO_Reserve
        {
            get
            {
                return this.tWO_Reserve;
            }
            set
            {
                this.tWO_Reserve = value;
            }
        }

        public float TWO_Scale
        {
            get
            {
                return this.tWO_Scale;
            }
            set
            {
                this.tWO_Scale = value;
            }
        }

        public bool TWO_UseCustomOptionsOnly
        {
            get
            {
                return this.tWO_UseCustomOptionsOnly;
            }
            set
            {
                this.tWO_UseCustomOptionsOnly = value;
            }
        }

        public bool TWO_UseVBR
        {
            get
            {
                return this.tWO_UseVBR;
            }
            set
            {
                this.tWO_UseVBR = value;
            }
        }

        public float TWO_VBRLevel
        {
            get
            {
                return this.tWO_VBRLevel;
            }
            set
            {
                this.tWO_VBRLevel = value;
            }
        }

        public bool WV_CalcAvgPeakQuant
        {
            get
            {
                return this.wV_CalcAvgPeakQuant;
            }
            set
            {
                this.wV_CalcAvgPeakQuant = value;
            }
        }

        public bool WV_ComputeMD5
        {
            get
            {
                return this.wV_ComputeMD5;
            }
            set
            {
                this.wV_ComputeMD5 = value;
            }
        }

        public bool WV_CopyTimestamp
        {
            get
            {
                return this.wV_CopyTimestamp;
            }
            set
            {
                this.wV_CopyTimestamp = value;
            }
        }

        public bool WV_CreateCorrectionFile
        {
            get
            {
                return this.wV_CreateCorrectionFile;
            }
            set
            {
                this.wV_CreateCorrectionFile = value;
            }
        }

        public string WV_CustomOptions
        {
            get
            {
                return this.wV_CustomOptions;
            }
            set
            {
                this.wV_CustomOptions = value;
            }
        }

        public int WV_ExtraProcessing
        {
            get
            {
                return this.wV_ExtraProcessing;
            }
            set
            {
                this.wV_ExtraProcessing = value;
            }
        }

        public bool WV_FastMode
        {
            get
            {
                return this.wV_FastMode;
            }
            set
            {
                this.wV_FastMode = value;
            }
        }

        public bool WV_HighQuality
        {
            get
            {
                return this.wV_HighQuality;
            }
            set
            {
                this.wV_HighQuality = value;
            }
        }

        public int WV_HybridBitrate
        {
            get
            {
                return this.wV_HybridBitrate;
            }
            set
            {
                this.wV_HybridBitrate = value;
            }
        }

        public bool WV_IgnoreLength
        {
            get
            {
                return this.wV_IgnoreLength;
            }
            set
            {
                this.wV_IgnoreLength = value;
            }
        }

        public bool WV_JointStereo
        {
            get
            {
                return this.wV_JointStereo;
            }
            set
            {
                this.wV_JointStereo = value;
            }
        }

        public bool WV_LowPriority
        {
            get
            {
                return this.wV_LowPriority;
            }
            set
            {
                this.wV_LowPriority = value;
            }
        }

        public bool WV_MaximumHybridCompression
        {
            get
            {
                return this.wV_MaximumHybridCompression;
            }
            set
            {
                this.wV_MaximumHybridCompression = value;
            }
        }

        public bool WV_NewRiffHeader
        {
            get
            {
                return this.wV_NewRiffHeader;
            }
            set
            {
                this.wV_NewRiffHeader = value;
            }
        }

        public float WV_NoiseShaping
        {
            get
            {
                return this.wV_NoiseShaping;
            }
            set
            {
                this.wV_NoiseShaping = value;
            }
        }

        public bool WV_PracticalFloat
        {
            get
            {
                return this.wV_PracticalFloat;
            }
            set
            {
                this.wV_PracticalFloat = value;
            }
        }

        public bool WV_UseCustomOptionsOnly
        {
            get
            {
                return this.wV_UseCustomOptionsOnly;
            }
            set
            {
                this.wV_UseCustomOptionsOnly = value;
            }
        }

        public bool WV_UseHybrid
        {
            get
            {
                return this.wV_UseHybrid;
            }
            set
            {
                this.wV_UseHybrid = value;
            }
        }

        public bool NERO_2Pass
        {
            get
            {
                return this.nERO_2Pass;
            }
            set
            {
                this.nERO_2Pass = value;
            }
        }

        public int NERO_2PassPeriod
        {
            get
            {
                return this.nERO_2PassPeriod;
            }
            set
            {
                this.nERO_2PassPeriod = value;
            }
        }

        /// <summary>
        /// Starts at 128, while EN_Nero_Bitrate is 130 after the path constructor and 128 after the
        /// default one. The two are separate fields.
        /// </summary>
        public int NERO_Bitrate
        {
            get
            {
                return this.nERO_Bitrate;
            }
            set
            {
                this.nERO_Bitrate = value;
            }
        }

        public string NERO_CustomOptions
        {
            get
            {
                return this.nERO_CustomOptions;
            }
            set
            {
                this.nERO_CustomOptions = value;
            }
        }

        public bool NERO_HE
        {
            get
            {
                return this.nERO_HE;
            }
            set
            {
                this.nERO_HE = value;
            }
        }

        public bool NERO_HEv2
        {
            get
            {
                return this.nERO_HEv2;
            }
            set
            {
                this.nERO_HEv2 = value;
            }
        }

        public bool NERO_HintTrack
        {
            get
            {
                return this.nERO_HintTrack;
            }
            set
            {
                this.nERO_HintTrack = value;
            }
        }

        public bool NERO_LC
        {
            get
            {
                return this.nERO_LC;
            }
            set
            {
                this.nERO_LC = value;
            }
        }

        public float NERO_Quality
        {
            get
            {
                return this.nERO_Quality;
            }
            set
            {
                this.nERO_Quality = value;
            }
        }

        public bool NERO_UseCBR
        {
            get
            {
                return this.nERO_UseCBR;
            }
            set
            {
                this.nERO_UseCBR = value;
            }
        }

        public bool NERO_UseCustomOptionsOnly
        {
            get
            {
                return this.nERO_UseCustomOptionsOnly;
            }
            set
            {
                this.nERO_UseCustomOptionsOnly = value;
            }
        }

        public bool NERO_UseQualityMode
        {
            get
            {
                return this.nERO_UseQualityMode;
            }
            set
            {
                this.nERO_UseQualityMode = value;
            }
        }

        public bool NERO_UseSSE
        {
            get
            {
                return this.nERO_UseSSE;
            }
            set
            {
                this.nERO_UseSSE = value;
            }
        }

        /// <summary>
        /// Both constructors set Checked to true. Its setter notifies, so a bound view follows
        /// changes made in code.
        /// </summary>
        private bool _Checked;

        public bool Checked
        {
            get
            {
                return this._Checked;
            }
            set
            {
                this._Checked = value;
                this.OnPropertyChanged("Checked");
            }
        }
        private string path;

        /// <summary>
        /// Equals and GetHashCode use Path. Changing Path on an item already held in a hash-based
        /// collection changes its hash code, and the collection may no longer find it.
        /// </summary>
        public string Path
        {
            get { return path; }
            set { path = value; OnPropertyChanged("Path"); }
        }
        /// <summary>
        /// Starts true and is assigned by neither constructor.
        /// </summary>
        private bool isVisible = true;

        public bool IsVisible
        {
            get { return isVisible; }
            set { isVisible = value; OnPropertyChanged("IsVisible"); }
        }
        private Tag tag;

        public Tag Tag
        {
            get { return tag; }
            set { tag = value; OnPropertyChanged("Tag"); }
        }
        private bool isMix;

        /// <summary>
        /// Set to false only by the default constructor. Unlike the MixPath setter next to it, this
        /// setter raises no notification.
        /// </summary>
        public bool IsMix
        {
            get { return isMix; }
            set { isMix = value; }
        }
        private string[] mixPath;

        /// <summary>
        /// Starts null in both constructors. As with WMA_MultiBitrate, the array is stored by
        /// reference, not copied.
        /// </summary>
        public string[] MixPath
        {
            get { return mixPath; }
            set { mixPath = value; OnPropertyChanged("MixPath"); }
        }
        private string toPath;

        /// <summary>
        /// The path constructor sets this to the saved folder plus a backslash, and the default
        /// constructor sets it to "".
        /// </summary>
        public string ToPath
        {
            get { return toPath; }
            set { toPath = value; OnPropertyChanged("ToPath"); }
        }
        private int drive_number;

        /// <summary>
        /// Drive_number and Track_number are set by neither constructor and start at 0; both
        /// setters notify.
        /// </summary>
        public int Drive_number
        {
            get
            {
                return this.drive_number;
            }
            set
            {
                this.drive_number = value;
                this.OnPropertyChanged("Drive_number");
            }
        }
        private int track_number;

        public int Track_number
        {
            get { return track_number; }
            set { track_number = value; OnPropertyChanged("Track_number"); }
        }
        private Format toFormat;

        /// <summary>
        /// Both constructors start ToFormat at Format.mp3.
        /// </summary>
        public Format ToFormat
        {
            get { return toFormat; }
            set { toFormat = value; OnPropertyChanged("ToFormat"); }
        }
        private Encode_type.Enc_Option_MP3 __MP3Option;

        /// <summary>
        /// Assigned by neither constructor, so it holds its type's default until set.
        /// </summary>
        public Encode_type.Enc_Option_MP3 _MP3Option
        {
            get { return __MP3Option; }
            set { __MP3Option = value; OnPropertyChanged("_MP3Option"); }
        }
        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; OnPropertyChanged("Name"); }
        }
        private string toname;

        /// <summary>
        /// Filled from Name in both constructors but not tied to it afterward.
        /// </summary>
        public string ToName
        {
            get { return toname; }
            set { toname = value; OnPropertyChanged("ToName"); }
        }
        private int encoded;

        /// <summary>
        /// Starts at 0 in both constructors.
        /// </summary>
        public int Encoded
        {
            get { return encoded; }
            set { encoded = value; OnPropertyChanged("Encoded"); }
        }
        private double durition;

        /// <summary>
        /// Holds the length GetInfo returned. Setting it does not rebuild DuritionF, so code that
        /// changes Durition must also assign a new Time_Format, as the constructors do.
        /// </summary>
        public double Durition
        {
            get
            {
                return this.durition;
            }
            set
            {
                this.durition = value;
                this.OnPropertyChanged("Durition");
            }
        }
        private Time_Format duritionF;

        public Time_Format DuritionF
        {
            get { return duritionF; }
            set { duritionF = value; OnPropertyChanged("DuritionF"); }
        }
        private double startTime;

        /// <summary>
        /// StartTime and EndTime start at 0.0 in both constructors. Their setters store any double
        /// with no check against Durition or against each other.
        /// </summary>
        public double StartTime
        {
            get { return startTime; }
            set { startTime = value; OnPropertyChanged("StartTime"); }
        }
        private double endTime;

        public double EndTime
        {
            get { return endTime; }
            set { endTime = value; OnPropertyChanged("EndTime"); }
        }
        private string fromFormat;

        /// <summary>
        /// Holds the source extension with its leading dot. The path constructor stores e.g.
        /// ".flac", and the default constructor stores ".mp3".
        /// </summary>
        public string FromFormat
        {
            get { return fromFormat; }
            set { fromFormat = value; OnPropertyChanged("FromFormat"); }
        }
        /// <summary>
        /// Each EN_ bitrate setter notifies. The starting value depends on which constructor ran,
        /// e.g. EN_MPC_Bitrate is 5 after the path constructor and 128 after the default one.
        /// </summary>
        private int eN_MP3_Bitrate;

        public int EN_MP3_Bitrate
        {
            get { return eN_MP3_Bitrate; }
            set { eN_MP3_Bitrate = value; OnPropertyChanged("EN_MP3_Bitrate"); }
        }
        private int eN_OGG_Bitrate;

        public int EN_OGG_Bitrate
        {
            get { return eN_OGG_Bitrate; }
            set { eN_OGG_Bitrate = value; OnPropertyChanged("EN_OGG_Bitrate"); }
        }
        private int eN_WAV_Bitrate;

        public int EN_WAV_Bitrate
        {
            get { return eN_WAV_Bitrate; }
            set { eN_WAV_Bitrate = value; OnPropertyChanged("EN_WAV_Bitrate"); }
        }
        private int eN_MP2_Bitrate;

        public int EN_MP2_Bitrate
        {
            get { return eN_MP2_Bitrate; }
            set { eN_MP2_Bitrate = value; OnPropertyChanged("EN_MP2_Bitrate"); }
        }
        private int eN_WMA_Bitrate;

        public int EN_WMA_Bitrate
        {
            get { return eN_WMA_Bitrate; }
            set { eN_WMA_Bitrate = value; OnPropertyChanged("EN_WMA_Bitrate"); }
        }
        private int eN_MP1_Bitrate;

        public int EN_MP1_Bitrate
        {
            get { return eN_MP1_Bitrate; }
            set { eN_MP1_Bitrate = value; OnPropertyChanged("EN_MP1_Bitrate"); }
        }
        private int eN_AIFF_Bitrate;

        public int EN_AIFF_Bitrate
        {
            get { return eN_AIFF_Bitrate; }
            set { eN_AIFF_Bitrate = value; OnPropertyChanged("EN_AIFF_Bitrate"); }
        }
        private int eN_WV_Bitrate;

        public int EN_WV_Bitrate
        {
            get { return eN_WV_Bitrate; }
            set { eN_WV_Bitrate = value; OnPropertyChanged("EN_WV_Bitrate"); }
        }
        private int eN_CD_Bitrate;

        public int EN_CD_Bitrate
        {
            get
            {
                return this.eN_CD_Bitrate;
            }
            set
            {
                this.eN_CD_Bitrate = value;
                this.OnPropertyChanged("EN_CD_Bitrate");
            }
        }
        private int eN_Nero_Bitrate;

        public int EN_Nero_Bitrate
        {
            get { return eN_Nero_Bitrate; }
            set { eN_Nero_Bitrate = value; OnPropertyChanged("EN_Nero_Bitrate"); }
        }
        private int eN_WINAMP_Bitrate;

        public int EN_WINAMP_Bitrate
        {
            get { return eN_WINAMP_Bitrate; }
            set { eN_WINAMP_Bitrate = value; OnPropertyChanged("EN_WINAMP_Bitrate"); }
        }
        private int eN_AC3_Bitrate;

        public int EN_AC3_Bitrate
        {
            get { return eN_AC3_Bitrate; }
            set { eN_AC3_Bitrate = value; OnPropertyChanged("EN_AC3_Bitrate"); }
        }
        /// <summary>
        /// EN_TTA_Bitrate, EN_SPX_Bitrate and EN_FAAC_Bitrate are set by neither constructor, so
        /// they start at 0.
        /// </summary>
        private int eN_TTA_Bitrate;

        public int EN_TTA_Bitrate
        {
            get { return eN_TTA_Bitrate; }
            set { eN_TTA_Bitrate = value; OnPropertyChanged("EN_TTA_Bitrate"); }
        }
        private int eN_ALAC_Bitrate;

        public int EN_ALAC_Bitrate
        {
            get { return eN_ALAC_Bitrate; }
            set { eN_ALAC_Bitrate = value; OnPropertyChanged("EN_ALAC_Bitrate"); }
        }
        private int eN_SPX_Bitrate;

        public int EN_SPX_Bitrate
        {
            get { return eN_SPX_Bitrate; }
            set { eN_SPX_Bitrate = value; OnPropertyChanged("EN_SPX_Bitrate"); }
        }
        private int eN_MP4_Bitrate;

        public int EN_MP4_Bitrate
        {
            get { return eN_MP4_Bitrate; }
            set { eN_MP4_Bitrate = value; OnPropertyChanged("EN_MP4_Bitrate"); }
        }
        private int eN_AAC_Bitrate;

        public int EN_AAC_Bitrate
        {
            get { return eN_AAC_Bitrate; }
            set { eN_AAC_Bitrate = value; OnPropertyChanged("EN_AAC_Bitrate"); }
        }
        private int eN_MPC_Bitrate;

        public int EN_MPC_Bitrate
        {
            get { return eN_MPC_Bitrate; }
            set { eN_MPC_Bitrate = value; OnPropertyChanged("EN_MPC_Bitrate"); }
        }
        private int eN_Flac_Bitrate;

        public int EN_Flac_Bitrate
        {
            get { return eN_Flac_Bitrate; }
            set { eN_Flac_Bitrate = value; OnPropertyChanged("EN_Flac_Bitrate"); }
        }
        private int eN_FAAC_Bitrate;

        public int EN_FAAC_Bitrate
        {
            get { return eN_FAAC_Bitrate; }
            set { eN_FAAC_Bitrate = value; OnPropertyChanged("EN_FAAC_Bitrate"); }
        }
        /// <summary>
        /// Each OK_ flag notifies when set. After the path constructor all twenty are false, and
        /// after the default constructor only OK_MP3 is true.
        /// </summary>
        private bool oK_MP3;

        public bool OK_MP3
        {
            get { return oK_MP3; }
            set { oK_MP3 = value; OnPropertyChanged("OK_MP3"); }
        }
        private bool oK_OGG;

        public bool OK_OGG
        {
            get { return oK_OGG; }
            set { oK_OGG = value; OnPropertyChanged("OK_OGG"); }
        }
        private bool oK_WAV;

        public bool OK_WAV
        {
            get { return oK_WAV; }
            set { oK_WAV = value; OnPropertyChanged("OK_WAV"); }
        }
        private bool oK_MP2;

        public bool OK_MP2
        {
            get { return oK_MP2; }
            set { oK_MP2 = value; OnPropertyChanged("OK_MP2"); }
        }
        private bool oK_WMA;

        public bool OK_WMA
        {
            get { return oK_WMA; }
            set { oK_WMA = value; OnPropertyChanged("OK_WMA"); }
        }
        private bool oK_FAAC;

        public bool OK_FAAC
        {
            get { return oK_FAAC; }
            set { oK_FAAC = value; OnPropertyChanged("OK_FAAC"); }
        }
        private bool oK_MP1;

        public bool OK_MP1
        {
            get { return oK_MP1; }
            set { oK_MP1 = value; OnPropertyChanged("OK_MP1"); }
        }
        private bool oK_AIFF;

        public bool OK_AIFF
        {
            get { return oK_AIFF; }
            set { oK_AIFF = value; OnPropertyChanged("OK_AIFF"); }
        }
        private bool oK_WV;

        public bool OK_WV
        {
            get { return oK_WV; }
            set { oK_WV = value; OnPropertyChanged("OK_WV"); }
        }
        private bool oK_CD;

        public bool OK_CD
        {
            get
            {
                return this.oK_CD;
            }
            set
            {
                this.oK_CD = value;
                this.OnPropertyChanged("OK_CD");
            }
        }
        private bool oK_nero;

        public bool OK_nero
        {
            get { return oK_nero; }
            set { oK_nero = value; OnPropertyChanged("OK_nero"); }
        }
        private bool oK_WINAMP;

        public bool OK_WINAMP
        {
            get { return oK_WINAMP; }
            set { oK_WINAMP = value; OnPropertyChanged("OK_WINAMP"); }
        }
        private bool oK_AC3;

        public bool OK_AC3
        {
            get { return oK_AC3; }
            set { oK_AC3 = value; OnPropertyChanged("OK_AC3"); }
        }
        /// <summary>
        /// OK_TTA, OK_SPX and OK_FAAC are assigned by neither constructor and start false.
        /// </summary>
        private bool oK_TTA;

        public bool OK_TTA
        {
            get { return oK_TTA; }
            set { oK_TTA = value; OnPropertyChanged("OK_TTA"); }
        }
        private bool oK_ALAC;

        public bool OK_ALAC
        {
            get { return oK_ALAC; }
            set { oK_ALAC = value; OnPropertyChanged("OK_ALAC"); }
        }
        private bool oK_SPX;

        public bool OK_SPX
        {
            get { return oK_SPX; }
            set { oK_SPX = value; OnPropertyChanged("OK_SPX"); }
        }
        private bool oK_MP4;

        public bool OK_MP4
        {
            get { return oK_MP4; }
            set { oK_MP4 = value; OnPropertyChanged("OK_MP4"); }
        }
        private bool oK_AAC;

        public bool OK_AAC
        {
            get { return oK_AAC; }
            set { oK_AAC = value; OnPropertyChanged("OK_AAC"); }
        }

        private bool oK_MPC;

        public bool OK_MPC
        {
            get { return oK_MPC; }
            set { oK_MPC = value; OnPropertyChanged("OK_MPC"); }
        }
        private bool oK_Flac;

        public bool OK_Flac
        {
            get { return oK_Flac; }
            set { oK_Flac = value; OnPropertyChanged("OK_Flac"); }
        }

        /// <summary>
        /// The ENC_*_UsePro flags all start false, are set by neither constructor and raise no
        /// notification. ENC_WMA_UsePro is a separate field from WMA_UsePro.
        /// </summary>
        public bool ENC_MP3_UsePro
        {
            get { return eNC_MP3_UsePro; }
            set { eNC_MP3_UsePro = value; }
        }
        private bool eNC_MP3_UsePro;
        public bool ENC_WMA_UsePro
        {
            get { return eNC_WMA_UsePro; }
            set { eNC_WMA_UsePro = value; }
        }
        private bool eNC_WMA_UsePro;
        public bool ENC_OGG_UsePro
        {
            get { return eNC_OGG_UsePro; }
            set { eNC_OGG_UsePro = value; }
        }
        private bool eNC_OGG_UsePro;
        public bool ENC_FLAC_UsePro
        {
            get { return eNC_FLAC_UsePro; }
            set { eNC_FLAC_UsePro = value; }
        }
        private bool eNC_FLAC_UsePro;
        public bool ENC_FAAC_UsePro
        {
            get { return eNC_FAAC_UsePro; }
            set { eNC_FAAC_UsePro = value; }
        }
        private bool eNC_FAAC_UsePro;
        public bool ENC_MPC_UsePro
        {
            get { return eNC_MPC_UsePro; }
            set { eNC_MPC_UsePro = value; }
        }
        private bool eNC_MPC_UsePro;
        public bool ENC_MP2_UsePro
        {
            get { return eNC_MP2_UsePro; }
            set { eNC_MP2_UsePro = value; }
        }
        private bool eNC_MP2_UsePro;
        public bool ENC_Wav_UsePro
        {
            get { return eNC_Wav_UsePro; }
            set { eNC_Wav_UsePro = value; }
        }
        private bool eNC_Wav_UsePro;
        public bool ENC_WavePack_UsePro
        {
            get { return eNC_WavePack_UsePro; }
            set { eNC_WavePack_UsePro = value; }
        }
        private bool eNC_WavePack_UsePro;
        public bool ENC_NeroAAC_UsePro
        {
            get { return eNC_NeroAAC_UsePro; }
            set { eNC_NeroAAC_UsePro = value; }
        }
        private bool eNC_NeroAAC_UsePro;
        public bool ENC_WinampAAC_UsePro
        {
            get { return eNC_WinampAAC_UsePro; }
            set { eNC_WinampAAC_UsePro = value; }
        }
        private bool eNC_WinampAAC_UsePro;

        #endregion End Setting & Getting

        #region Other Functinos

        /// <summary>
        /// Two items are equal when the other object is an Encode_Item and both Path strings match
        /// under string ==, an ordinal, case-sensitive comparison, so X:\a.mp3 and X:\A.MP3 differ.
        /// Two items whose Path is null compare equal. Anything that is not an Encode_Item,
        /// including null, is unequal. Every other field, ID included, is ignored.
        /// </summary>
        public override bool Equals(Object obj)
        {

            // The as cast gives null for a null argument or any other type, and the null test that
            // follows then returns false.
            var e = obj as Encode_Item;
            if (e != null && e.Path == this.Path)
                return true;
            return false;
        }

        /// <summary>
        /// Derived from Path, as Equals is, so two items for the same file hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            // A null Path hashes to 0, which keeps equal items hashing alike since Equals treats
            // two null paths as equal. Like ==, string.GetHashCode is case-sensitive, so paths
            // differing only in case usually hash differently.
            return this.Path == null ? 0 : this.Path.GetHashCode();
        }

        #endregion
    }
}
