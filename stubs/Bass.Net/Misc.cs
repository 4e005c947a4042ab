// Stand-in for Bass.Net's Un4seen.Bass.Misc (not the real library): every encoder writes what its
// channel delivers, or its WAV InputFile, to OutputFile as a RIFF WAVE file, its TAGs as a
// LIST/INFO chunk. No codec runs; the encoders' options are kept and not used. WaveForm is a plain
// stand-in that renders nothing.
using System;
using System.IO;
using Un4seen.Bass.AddOn.Tags;

namespace Un4seen.Bass.Misc
{
    public delegate void ENCODEPROC(int handle, int channel, IntPtr buffer, int length, IntPtr user);

    public abstract class BaseEncoder : IDisposable
    {
        private readonly int channel;
        private FileStream output;
        private Channel source;
        private long written;
        private byte[] info;

        protected BaseEncoder(int channel) { this.channel = channel; }

        public abstract string DefaultOutputExtension { get; }
        public string InputFile { get; set; }
        public string OutputFile { get; set; }
        /// <summary>
        /// Kept but not used in this stub, while the real encoders look in this folder for their
        /// command-line encoder program.
        /// </summary>
        public string EncoderDirectory { get; set; }
        public TAG_INFO TAGs { get; set; }
        public bool IsActive { get { return output != null; } }

        /// <summary>
        /// Writes the WAV InputFile to OutputFile at once, or, with no InputFile, opens OutputFile
        /// and appends every block the channel delivers, keeping the header valid after each. The
        /// TAGs go into the header as a LIST/INFO chunk.
        /// </summary>
        public virtual bool Start(ENCODEPROC proc, IntPtr user, bool paused)
        {
            // proc, user and paused are ignored. No encoded data reaches proc, and the encoder
            // never starts paused, unlike the real encoders, which hand their output to proc and
            // can start paused.
            if (IsActive || string.IsNullOrEmpty(OutputFile)) return false;
            info = Wave.InfoChunk(TAGs);
            // With an InputFile the WAVE data is copied straight to OutputFile and true comes back
            // without IsActive becoming true, and input that is not WAVE fails. The real encoders
            // convert the input file with their encoder instead.
            if (InputFile != null)
            {
                byte[] bytes;
                try { bytes = File.ReadAllBytes(InputFile); }
                catch (Exception) { return false; }
                var wave = Wave.Parse(bytes, 0, bytes.Length);
                if (wave == null) return false;
                try
                {
                    using (var s = File.Create(OutputFile))
                    {
                        Wave.WriteHeader(s, wave.FormatTag, wave.Rate, wave.Chans, wave.Bits, wave.Data.Length, info);
                        s.Write(wave.Data, 0, wave.Data.Length);
                    }
                }
                catch (Exception) { return false; }
                return true;
            }
            source = Bass.Get(channel);
            if (source == null) return false;
            try { output = new FileStream(OutputFile, FileMode.Create, FileAccess.Write, FileShare.Read); }
            catch (Exception) { return false; }
            written = 0;
            Wave.WriteHeader(output, source.FormatTag, source.Rate, source.Chans, source.Bits, 0, info);
            lock (source.Sinks) source.Sinks.Add(Write);
            return true;
        }

        private void Write(byte[] block, int length)
        {
            lock (this)
            {
                if (output == null) return;
                output.Position = 44 + info.Length + written;
                output.Write(block, 0, length);
                written += length;
                Wave.WriteHeader(output, source.FormatTag, source.Rate, source.Chans, source.Bits, written, info);
                output.Flush();
            }
        }

        public virtual bool Stop()
        {
            if (source != null) lock (source.Sinks) source.Sinks.Remove(Write);
            lock (this)
            {
                if (output == null) return false;
                output.Dispose();
                output = null;
            }
            return true;
        }

        public void Dispose() { Stop(); }
    }

    public class EncoderLAME : BaseEncoder
    {
        public EncoderLAME(int channel) : base(channel) { }
        public override string DefaultOutputExtension { get { return ".mp3"; } }
        public enum LAMEATH { LAMEATH_ALLOWDIRECTGAIN, LAMEATH_ALLOWTWEAKLOWBITRATE, LAMEATH_DISABLE, LAMEATH_NOFINALLIMIT }
        public enum LAMEMode { Default, LAMEMode_Auto, LAMEMode_Fast, LAMEMode_FastJStereo, LAMEMode_JointStereo, LAMEMode_Mono, LAMEMode_Stereo }
        public enum LAMENOASM { LAMENOASM_NONE, LAMENOASM_FORCED, LAMENOASM_MMX, LAMENOASM_SSE }
        public enum LAMEQuality { Quality, Q5, LAMEQuality_2, LAMEQuality_3, LAMEQuality_4, LAMEQuality_5, LAMEQuality_6, LAMEQuality_7, LAMEQuality_8, LAMEQuality_9, LAMEQuality_BestQuality, LAMEQuality_Fast, LAMEQuality_GoodQuality, LAMEQuality_NearlyBestQuality, LAMEQuality_Standard }
        public enum LAMEReplayGain { LAMERG_NOTSET, LAMERG_NOGAIN, LAMERG_RADIO, LAMERG_AUDIOPHILE }
        public enum LAMEVBRQuality { VBR_Q4, LAMEVBRQuality_VBRQ_0, LAMEVBRQuality_VBRQ_1, LAMEVBRQuality_VBRQ_2, LAMEVBRQuality_VBRQ_3, LAMEVBRQuality_VBRQ_4, LAMEVBRQuality_VBRQ_5, LAMEVBRQuality_VBRQ_6, LAMEVBRQuality_VBRQ_7, LAMEVBRQuality_VBRQ_8, LAMEVBRQuality_VBRQ_9 }
        public int LAME_ABRBitrate { get; set; }
        public LAMEATH LAME_ATHControl { get; set; }
        public int LAME_Bitrate { get; set; }
        public string LAME_CustomOptions { get; set; }
        public bool LAME_DisableAllFilters { get; set; }
        public bool LAME_DisableBitReservoir { get; set; }
        public bool LAME_EnforceCBR { get; set; }
        public bool LAME_EnforceISO { get; set; }
        public bool LAME_FreeFormat { get; set; }
        public int LAME_HighPassFreq { get; set; }
        public int LAME_HighPassFreqWidth { get; set; }
        public int LAME_LowPassFreq { get; set; }
        public int LAME_LowPassFreqWidth { get; set; }
        public LAMEMode LAME_Mode { get; set; }
        public LAMENOASM LAME_NoASM { get; set; }
        public bool LAME_NonOriginal { get; set; }
        public bool LAME_PSYallShortBlocks { get; set; }
        public bool LAME_PSYnoShortBlocks { get; set; }
        public bool LAME_PSYnoTemp { get; set; }
        public bool LAME_PSYnsSafeJoint { get; set; }
        public bool LAME_PSYuseShortBlocks { get; set; }
        public string LAME_PresetName { get; set; }
        public bool LAME_Protect { get; set; }
        public LAMEQuality LAME_Quality { get; set; }
        public LAMEReplayGain LAME_ReplayGain { get; set; }
        public float LAME_Scale { get; set; }
        public int LAME_TargetSampleRate { get; set; }
        public bool LAME_UseCustomOptionsOnly { get; set; }
        public bool LAME_UseVBR { get; set; }
        public bool LAME_VBRDisableTag { get; set; }
        public bool LAME_VBREnforceMinBitrate { get; set; }
        public int LAME_VBRMaxBitrate { get; set; }
        public LAMEVBRQuality LAME_VBRQuality { get; set; }
    }

    public class EncoderWMA : BaseEncoder
    {
        public EncoderWMA(int channel) : base(channel) { }
        public override string DefaultOutputExtension { get { return ".wma"; } }
        public int WMA_Bitrate { get; set; }
        public bool WMA_ForceStandard { get; set; }
        public int[] WMA_MultiBitrate { get; set; }
        public int WMA_NetworkClients { get; set; }
        public int WMA_NetworkPort { get; set; }
        public string WMA_PublishPassword { get; set; }
        public string WMA_PublishUrl { get; set; }
        public string WMA_PublishUsername { get; set; }
        public bool WMA_Use24Bit { get; set; }
        public bool WMA_UseNetwork { get; set; }
        public bool WMA_UsePro { get; set; }
        public bool WMA_UsePublish { get; set; }
        public bool WMA_UseVBR { get; set; }
        public int WMA_VBRQuality { get; set; }
    }

    public class EncoderOGG : BaseEncoder
    {
        public EncoderOGG(int channel) : base(channel) { }
        public override string DefaultOutputExtension { get { return ".ogg"; } }
        public enum OGGConverter { Normal, OGGConverter_BASS, OGGConverter_NONE, OGGConverter_STANDARD }
        public int OGG_Bitrate { get; set; }
        public OGGConverter OGG_Converter { get; set; }
        public string OGG_CustomOptions { get; set; }
        public bool OGG_Downmix { get; set; }
        public int OGG_MaxBitrate { get; set; }
        public int OGG_MinBitrate { get; set; }
        public float OGG_Quality { get; set; }
        public float OGG_Scale { get; set; }
        public int OGG_TargetSampleRate { get; set; }
        public bool OGG_UseCustomOptionsOnly { get; set; }
        public bool OGG_UseManagedBitrate { get; set; }
        public bool OGG_UseQualityMode { get; set; }
    }

    public class EncoderFLAC : BaseEncoder
    {
        public EncoderFLAC(int channel) : base(channel) { }
        public override string DefaultOutputExtension { get { return ".flac"; } }
        public int FLAC_Blocksize { get; set; }
        public int FLAC_CompressionLevel { get; set; }
        public string FLAC_CustomOptions { get; set; }
        public bool FLAC_Lax { get; set; }
        public bool FLAC_NoPadding { get; set; }
        public int FLAC_Padding { get; set; }
        public bool FLAC_ReplayGain { get; set; }
        public bool FLAC_UseCustomOptionsOnly { get; set; }
        public bool FLAC_UseOgg { get; set; }
        public bool FLAC_Verify { get; set; }
    }

    public class EncoderWinampAACplus : BaseEncoder
    {
        public EncoderWinampAACplus(int channel) : base(channel) { }
        public override string DefaultOutputExtension { get { return ".aac"; } }
        public int AACPlus_Bitrate { get; set; }
        public bool AACPlus_DisableParametricStereo { get; set; }
        public bool AACPlus_High { get; set; }
        public bool AACPlus_LC { get; set; }
        public bool AACPlus_Mp4Box { get; set; }
        public bool AACPlus_Mpeg2Aac { get; set; }
        public bool AACPlus_PreferDualChannels { get; set; }
        public bool AACPlus_PreferIndependedStereo { get; set; }
    }

    public class EncoderFAAC : BaseEncoder
    {
        public EncoderFAAC(int channel) : base(channel) { }
        public override string DefaultOutputExtension { get { return ".m4a"; } }
        public int FAAC_Bandwidth { get; set; }
        public int FAAC_Bitrate { get; set; }
        public int FAAC_BlockType { get; set; }
        public string FAAC_CustomOptions { get; set; }
        public bool FAAC_EnableTNS { get; set; }
        public int FAAC_MpegVersion { get; set; }
        public bool FAAC_NoMidSide { get; set; }
        public string FAAC_ObjectType { get; set; }
        public int FAAC_Quality { get; set; }
        public bool FAAC_RawBitstream { get; set; }
        public bool FAAC_UseCustomOptionsOnly { get; set; }
        public bool FAAC_UseQualityMode { get; set; }
        public bool FAAC_WrapMP4 { get; set; }
    }

    public class EncoderMPC : BaseEncoder
    {
        public EncoderMPC(int channel) : base(channel) { }
        public override string DefaultOutputExtension { get { return ".mpc"; } }
        public enum MPCPreset { Standard, MPCPreset_Extreme, MPCPreset_Insane, MPCPreset_Medium, MPCPreset_Phone, MPCPreset_Radio, MPCPreset_Standard, MPCPreset_TelePhone }
        public string MPC_CustomOptions { get; set; }
        public float MPC_NMT { get; set; }
        public float MPC_PNS { get; set; }
        public MPCPreset MPC_Preset { get; set; }
        public int MPC_Quality { get; set; }
        public float MPC_Scale { get; set; }
        public float MPC_TMN { get; set; }
        public bool MPC_UseCustomOptionsOnly { get; set; }
    }

    public class EncoderTwoLAME : BaseEncoder
    {
        public EncoderTwoLAME(int channel) : base(channel) { }
        public override string DefaultOutputExtension { get { return ".mp2"; } }
        public enum TWODeEmphMode { TWODeEmphNone, TWODeEmph_50_15, TWODeEmph_CITT }
        public enum TWOMode { TWOMode_Auto, TWOMode_Dual, TWOMode_JointStereo, TWOMode_Mono, TWOMode_Stereo }
        public enum TWOPsycModel { DefaultModel, TWOPsycModel_0, TWOPsycModel_1, TWOPsycModel_2, TWOPsycModel_BestSound, TWOPsycModel_None, TWOPsycModel_PsyAH, TWOPsycModel_PsyNS }
        public float TWO_ATH { get; set; }
        public int TWO_Bitrate { get; set; }
        public bool TWO_Copyright { get; set; }
        public string TWO_CustomOptions { get; set; }
        public TWODeEmphMode TWO_DeEmphasis { get; set; }
        public bool TWO_Downmix { get; set; }
        public bool TWO_Energy { get; set; }
        public int TWO_MaxBitrate { get; set; }
        public TWOMode TWO_Mode { get; set; }
        public bool TWO_NonOriginal { get; set; }
        public bool TWO_Padding { get; set; }
        public bool TWO_Protect { get; set; }
        public TWOPsycModel TWO_PsycModel { get; set; }
        public int TWO_Quick { get; set; }
        public int TWO_Reserve { get; set; }
        public float TWO_Scale { get; set; }
        public bool TWO_UseCustomOptionsOnly { get; set; }
        public bool TWO_UseVBR { get; set; }
        public float TWO_VBRLevel { get; set; }
    }

    public class EncoderWAV : BaseEncoder
    {
        public EncoderWAV(int channel) : base(channel) { }
        public override string DefaultOutputExtension { get { return ".wav"; } }
    }

    public class EncoderWavPack : BaseEncoder
    {
        public EncoderWavPack(int channel) : base(channel) { }
        public override string DefaultOutputExtension { get { return ".wv"; } }
        public bool WV_CalcAvgPeakQuant { get; set; }
        public bool WV_ComputeMD5 { get; set; }
        public bool WV_CopyTimestamp { get; set; }
        public bool WV_CreateCorrectionFile { get; set; }
        public string WV_CustomOptions { get; set; }
        public int WV_ExtraProcessing { get; set; }
        public bool WV_FastMode { get; set; }
        public bool WV_HighQuality { get; set; }
        public int WV_HybridBitrate { get; set; }
        public bool WV_IgnoreLength { get; set; }
        public bool WV_JointStereo { get; set; }
        public bool WV_LowPriority { get; set; }
        public bool WV_MaximumHybridCompression { get; set; }
        public bool WV_NewRiffHeader { get; set; }
        public float WV_NoiseShaping { get; set; }
        public bool WV_PracticalFloat { get; set; }
        public bool WV_UseCustomOptionsOnly { get; set; }
        public bool WV_UseHybrid { get; set; }
    }

    public class EncoderNeroAAC : BaseEncoder
    {
        public EncoderNeroAAC(int channel) : base(channel) { }
        public override string DefaultOutputExtension { get { return ".m4a"; } }
        public bool NERO_2Pass { get; set; }
        public int NERO_2PassPeriod { get; set; }
        public int NERO_Bitrate { get; set; }
        public string NERO_CustomOptions { get; set; }
        public bool NERO_HE { get; set; }
        public bool NERO_HEv2 { get; set; }
        public bool NERO_HintTrack { get; set; }
        public bool NERO_LC { get; set; }
        public float NERO_Quality { get; set; }
        public bool NERO_UseCBR { get; set; }
        public bool NERO_UseCustomOptionsOnly { get; set; }
        public bool NERO_UseQualityMode { get; set; }
        public bool NERO_UseSSE { get; set; }
    }
    public delegate void WAVEFORMPROC(int framesDone, int framesTotal, TimeSpan elapsedTime, bool finished);

    /// <summary>
    /// Plain stand-in for the waveform renderer, which is not rebuilt: it keeps its settings,
    /// renders nothing, and its wave buffer stays empty.
    /// </summary>
    public class WaveForm
    {
        [Flags]
        public enum MARKERDRAWTYPE { None = 0, Line = 1, Name = 2 }
        public enum WAVEFORMDRAWTYPE { Stereo, Mono, HalfMono, HalfMonoFlipped }

        public class WaveBuffer
        {
            public int bpf;
            public short[] data = new short[0];
        }

        public WaveForm(string fileName, WAVEFORMPROC proc, System.Windows.Forms.Control win) { }

        public WaveBuffer Wave { get; } = new WaveBuffer();
        public float FrameResolution { get; set; }
        public int CallbackFrequency { get; set; }
        public System.Drawing.Color ColorBackground { get; set; }
        public System.Drawing.Color ColorLeft { get; set; }
        public System.Drawing.Color ColorLeftEnvelope { get; set; }
        public System.Drawing.Color ColorRight { get; set; }
        public System.Drawing.Color ColorRightEnvelope { get; set; }
        public System.Drawing.Color ColorMarker { get; set; }
        public System.Drawing.Color ColorBeat { get; set; }
        public System.Drawing.Color ColorVolume { get; set; }
        public bool DrawEnvelope { get; set; }
        public WAVEFORMDRAWTYPE DrawWaveForm { get; set; }
        public MARKERDRAWTYPE DrawMarker { get; set; }
        public float MarkerLength { get; set; }

        /// <summary>
        /// Always false here, so no rendering runs and the WAVEFORMPROC is never called, whereas
        /// the real method renders the file's wave data.
        /// </summary>
        public bool RenderStart(bool background, BASSFlag flags) { return false; }
        public bool SyncPlayback(int channel) { return false; }
        public bool GetCuePoints(ref long startPos, ref long endPos, double dBStart, double dBEnd, bool findZeroCrossing) { return false; }
        public bool AddMarker(string name, long position) { return true; }
        public long GetBytePositionFromX(int x, int graphicsWidth, int frameStart, int frameEnd) { return -1; }
        public int Position2Frames(long bytes) { return 0; }
        public int Position2Frames(double seconds) { return 0; }
        public long Frame2Bytes(int frame) { return 0; }
        /// <summary>
        /// Always null here, where the real method draws the waveform into a bitmap of the given
        /// size.
        /// </summary>
        public System.Drawing.Bitmap CreateBitmap(int width, int height, int frameStart, int frameEnd, bool highQuality) { return null; }
    }

    /// <summary>A sample buffer of the given length and format.</summary>
    public class BASSBuffer
    {
        private readonly byte[] buffer;
        public BASSBuffer(float seconds, int samplerate, int chans, int bps)
        {
            buffer = new byte[(int)(seconds * samplerate) * chans * bps / 8];
        }
        public void Clear() { Array.Clear(buffer, 0, buffer.Length); }
    }
}
