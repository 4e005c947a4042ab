/*
 * Converts each checked entry of ConvertingItems into every output format it asks for, using BASS
 * decode streams and the Bass.Net encoder wrappers. For each chosen format, the entry's source is
 * built again as one decode stream. That stream is a stereo mixer fed by all files of a mix, the
 * audio of a video through BassVideo, or a file stream cut down by TrimStream. The stream is given
 * to that format's encoder and read to its end by DecodeAllData, so the encoder receives every
 * sample; then the encoder is stopped and disposed, and FreeMixParts releases a mix's sources.
 * Window members carry the run's state: item names the entry being converted and is read by
 * FreeMixParts, and flags such as IN_encoding, EncodeStart and VideoInConvert show which stage is
 * running. The start and end of each conversion are logged through the window's dispatcher.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Threading;
using Un4seen.Bass;
using Un4seen.Bass.AddOn.Enc;
using Un4seen.Bass.AddOn.Mix;
using Un4seen.Bass.AddOn.Video;
using Un4seen.Bass.AddOn.Wma;
using Un4seen.Bass.Misc;

namespace RaldeVex {
    /// <summary>
    /// Interaction logic for Window1.xaml
    /// </summary>
    
    public partial class Window1:Window {
        /// <summary>
        /// Runs the whole queue in one call, entry by entry and format by format, and returns only
        /// after the last encoder has been stopped and disposed. Nothing is returned: results show
        /// up as output files, in each entry's Encoded value and in the events passed to AddEvent.
        /// </summary>
        public void Encode() {
            // Freeing before initialising puts the video add-on in a fresh state at the start of
            // every run, whether or not an earlier run left it initialised. Every video source
            // below is opened after this pair.
            Un4seen.Bass.AddOn.Video.BassVideo.BASS_Video_Free();
            Un4seen.Bass.AddOn.Video.BassVideo.BASS_Video_Init();

            // IN_encoding stays true from here until the loop has visited every entry of
            // ConvertingItems, checked or not.
            IN_encoding = true;
            // part receives a handle only in the file branches of the format blocks. It is
            // declared outside the loop, so it keeps the last assigned handle from one entry to
            // the next until a file branch assigns it again.
            int part = 0;
            foreach(Encode_Item convertingItem in ConvertingItems) {
                // The entry is copied into the window's item member before anything else is done,
                // because FreeMixParts reads item.IsVideo from that member instead of taking the
                // entry as a parameter.
                item = convertingItem;
                // Unchecked entries are skipped without opening a stream, logging an event or
                // touching any flag.
                if(item.Checked) {
                    // encodeitemfinished is false while this entry's format blocks run, and is set
                    // to true only after the last of them has returned.
                    encodeitemfinished = false;

                    // A fresh empty array for each entry means FreeMixParts does nothing for an
                    // entry that is not a mix. Each mix block replaces it with one slot per mix
                    // file.
                    int[] tmpparts = new int[0];
                    // GetFileIsVideo can only turn IsVideo on here; a flag that is already true
                    // stays true. The mix loops below can also raise it when one of their files is
                    // video.
                    if(GetFileIsVideo(item.Path))
                        item.IsVideo = true;

                    //**************** MP3 **************
                    if(item.OK_MP3) {
                        // The format blocks are separate ifs, not else-ifs, so an entry with
                        // several OK_ flags is converted once per flag. Each block opens its
                        // sources again. For a mix of three files, tmpparts gets three slots here,
                        // one per path.
                        if(item.IsMix)
                            tmpparts = new int[item.MixPath.Length];

                        if(item.IsMix) {
                            // The second argument of BASS_Mixer_StreamCreate is the mixer's output
                            // channel count: a mix is stereo, whatever the number of files. The
                            // decode flag means the mixer is only pulled by DecodeAllData and never
                            // played.
                            EncodeStream = BassMix.BASS_Mixer_StreamCreate(44100, 2, BASSFlag.BASS_STREAM_DECODE);
                            // Each file of the mix becomes one source of the mixer. tmpparts[n]
                            // keeps the handle made for MixPath[n], so FreeMixParts frees the
                            // handles in the same order; for paths A, B and C the handles sit in
                            // slots 0, 1 and 2.
                            for(int n = 0; n < item.MixPath.Length; n++) {
                                string file = item.MixPath[n];
                                // A video file adds its audio track. BASS_Video_EncodeAudio
                                // returns a decode handle for that track, and the handle goes
                                // through BASS_Video_Play before the mixer reads from it.
                                if(GetFileIsVideo(file)) {
                                    tmpparts[n] = BassVideo.BASS_Video_EncodeAudio(file, BASSFlag.BASS_STREAM_DECODE, null, null,
                                                                                   IntPtr.Zero);
                                    BassVideo.BASS_Video_Play(tmpparts[n], false);
                                    // VideoInConvert stays true until the end of this block, where
                                    // it is cleared. The entry's IsVideo flag stays set for every
                                    // later block of the entry, and for FreeMixParts.
                                    VideoInConvert = true;
                                    item.IsVideo = true;
                                }
                                else
                                    tmpparts[n] = Bass.BASS_StreamCreateFile(file, 0, 0, BASSFlag.BASS_STREAM_DECODE);
                                // Audio files of a mix are opened whole, with offset and length 0,
                                // and unlike the single-file branch they are not cut by StartTime
                                // and EndTime. Each source is added to the mixer with default
                                // flags, so all sources play from the mixer's start together and
                                // are mixed into its two output channels.
                                BassMix.BASS_Mixer_StreamAddChannel(EncodeStream, tmpparts[n],
                                                                    BASSFlag.BASS_DEFAULT);
                            }
                        }
                        else if(convertingItem.IsVideo)
                        {
                            // convertingItem and item are the same object here, so this branch
                            // reads the IsVideo flag that GetFileIsVideo may have set above. A
                            // video entry is read in full through BassVideo, and TrimStream is not
                            // applied.
                            EncodeStream = BassVideo.BASS_Video_EncodeAudio(item.Path, BASSFlag.BASS_STREAM_DECODE, null, null,
                                                                           IntPtr.Zero);
                            BassVideo.BASS_Video_Play(EncodeStream, false);
                            // VideoInConvert is raised for the duration of this block only; the
                            // clean-up after the encoder stops sets it back to false.
                            VideoInConvert = true;
                            item.IsVideo = true;
                        }
                        else {
                            // The whole file is opened and then trimmed to StartTime..EndTime in
                            // decoded samples. The variable still holds the number afterwards,
                            // and the free after the item's blocks uses it.
                            part = Bass.BASS_StreamCreateFile(item.Path, 0, 0, BASSFlag.BASS_STREAM_DECODE);

                            // TrimStream moves the start of the same handle and, when EndTime is
                            // after StartTime, its end too. part and EncodeStream therefore hold
                            // one stream: with StartTime 10 and EndTime 25, the encoder receives
                            // the 15 seconds between them.
                            EncodeStream = TrimStream(part, item.StartTime, item.EndTime);
                        }
                        // ToFormat is overwritten by every block, before its start is logged.
                        // After an item finishes, it holds the last format that was converted.
                        item.ToFormat = Progroms.Format.mp3;
                        // The log message is built in full on this thread before BeginInvoke is
                        // called, so it carries the values of this moment. BeginInvoke queues
                        // AddEvent to the window's dispatcher and returns at once, so encoding
                        // goes on without waiting for the log entry to appear.
                        this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new DEL_AddEvent(AddEvent), "Converting File '" + item.Name + " ' With format ' " + item.FromFormat + " 'To Fromat ' " + item.ToFormat + " ' Started");
                        // The LAME wrapper is bound to EncodeStream when it is built. The output
                        // path, options, encoder folder and tags below all have to be set before
                        // Start is called further down.
                        EncoderLAME encoder = new EncoderLAME(EncodeStream);

                        // Only this block names a mix's output after the current time, in the save
                        // folder from the settings. Slashes and colons are not allowed in Windows
                        // file names, so they become underscores. A single file is written as
                        // item.Name in item.ToPath: ToPath Out and Name song give Out\song plus
                        // the encoder's extension.
                        if(item.IsMix)
                            encoder.OutputFile = Path.Combine(Converter.Properties.Settings.Default.SaveFolder, DateTime.Now.ToString().Replace("/", "_").Replace(":", "_")) +
                                                 encoder.DefaultOutputExtension;
                        else
                            encoder.OutputFile = Path.Combine(item.ToPath, item.Name) + encoder.DefaultOutputExtension;

                        // With ENC_MP3_UsePro, every LAME option is copied from the item as it
                        // stands, so the item's values replace all of the wrapper's defaults.
                        // Without it, only the bitrate comes from EN_MP3_Bitrate, with the default
                        // channel mode and quality Q5.
                        if(item.ENC_MP3_UsePro) {
                            encoder.LAME_ABRBitrate = item.LAME_ABRBitrate;
                            encoder.LAME_ATHControl = item.LAME_ATHControl;
                            encoder.LAME_Bitrate = item.LAME_Bitrate;
                            encoder.LAME_CustomOptions = item.LAME_CustomOptions;
                            encoder.LAME_DisableAllFilters = item.LAME_DisableAllFilters;
                            encoder.LAME_DisableBitReservoir = item.LAME_DisableBitReservoir;
                            encoder.LAME_EnforceCBR = item.LAME_EnforceCBR;
                            encoder.LAME_EnforceISO = item.LAME_EnforceISO;
                            encoder.LAME_FreeFormat = item.LAME_FreeFormat;
                            encoder.LAME_HighPassFreq = item.LAME_HighPassFreq;
                            encoder.LAME_HighPassFreqWidth = item.LAME_HighPassFreqWidth;
                            encoder.LAME_LowPassFreq = item.LAME_LowPassFreq;
                            encoder.LAME_LowPassFreqWidth = item.LAME_LowPassFreqWidth;
                            encoder.LAME_Mode = item.LAME_Mode;
                            encoder.LAME_NoASM = item.LAME_NoASM;
                            encoder.LAME_NonOriginal = item.LAME_NonOriginal;
                            encoder.LAME_PresetName = item.LAME_PresetName;
                            encoder.LAME_Protect = item.LAME_Protect;
                            encoder.LAME_PSYallShortBlocks = item.LAME_PSYallShortBlocks;
                            encoder.LAME_PSYnoShortBlocks = item.LAME_PSYnoShortBlocks;
                            encoder.LAME_PSYnoTemp = item.LAME_PSYnoTemp;
                            encoder.LAME_PSYnsSafeJoint = item.LAME_PSYnsSafeJoint;
                            encoder.LAME_PSYuseShortBlocks = item.LAME_PSYuseShortBlocks;
                            encoder.LAME_Quality = item.LAME_Quality;
                            encoder.LAME_ReplayGain = item.LAME_ReplayGain;
                            encoder.LAME_Scale = item.LAME_Scale;
                            encoder.LAME_TargetSampleRate = item.LAME_TargetSampleRate;
                            encoder.LAME_UseCustomOptionsOnly = item.LAME_UseCustomOptionsOnly;
                            encoder.LAME_UseVBR = item.LAME_UseVBR;
                            encoder.LAME_VBRDisableTag = item.LAME_VBRDisableTag;
                            encoder.LAME_VBREnforceMinBitrate = item.LAME_VBREnforceMinBitrate;
                            encoder.LAME_VBRMaxBitrate = item.LAME_VBRMaxBitrate;
                            encoder.LAME_VBRQuality = item.LAME_VBRQuality;
                        }
                        else {
                            encoder.LAME_Bitrate = item.EN_MP3_Bitrate;
                            encoder.LAME_Mode = EncoderLAME.LAMEMode.Default;
                            encoder.LAME_Quality = EncoderLAME.LAMEQuality.Q5;
                        }
                        // External encoder programs are looked for in an Encoders folder next to
                        // the running executable. With the executable in a folder App this gives
                        // App\Encoders\, including the trailing separator.
                        encoder.EncoderDirectory = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\Encoders\\";
                        // MixInConvert records whether the MP3 being made comes from a mix, and
                        // only this block sets it. Here only a single file gets tags from GetTag,
                        // which receives the source path; most other blocks call GetTag for mixes
                        // too.
                        if(item.IsMix)
                            MixInConvert = true;
                        else {
                            MixInConvert = false;
                            encoder.TAGs = GetTag(item.Tag, item.Path);
                        }
                        // With no input file set, the encoder takes its samples from the channel
                        // it was built with, so the data comes from DecodeAllData below and is not
                        // read from a file on disk.
                        encoder.InputFile = null;
                        // Started with no callback, no user data and not paused, so it consumes
                        // samples as soon as DecodeAllData produces them. An encoder that does not
                        // start, such as one whose program is missing, fails the block.
                        bool started = encoder.Start(null, IntPtr.Zero, false);
                        Bass.BASS_ErrorGetCode();
                        EncodeStart = true;
                        // An exception thrown while decoding fails the block too. The steps below
                        // still run, so the encoder is stopped; item.Encoded becomes 100 and
                        // Completed is logged only when the block did not fail, else Failed is.
                        // EncodeStart is true only for this decode window.
                        try {
                            // For a trimmed file this reads from StartTime to the end position
                            // that TrimStream set. For a mix, reading the mixer pulls from every
                            // source at once; for a video, the decode handle supplies the audio
                            // track.
                            Un4seen.Bass.Utils.DecodeAllData(EncodeStream, true);
                        }
                        catch(Exception) { started = false; }
                        EncodeStart = false;
                        // Encoded is set to 100 only when the encoder started and the decode did
                        // not throw. On failure it keeps whatever value it had, and a later format
                        // block of the same entry may still set it to 100.
                        if(started)
                            item.Encoded = 100;
                        // The encoder is stopped only after all data has been decoded, so it
                        // receives the complete stream before the output file is closed; then the
                        // sources of a mix are freed.
                        encoder.Stop();
                        // For a single-file or video entry, tmpparts is still the empty array from
                        // the top of the loop, so this call returns at once.
                        FreeMixParts(tmpparts);
                        // With Name song and ToFormat mp3, the message ends in ' Completed' or '
                        // Failed' according to started. Because the text is built before
                        // BeginInvoke returns, later blocks that overwrite ToFormat do not change
                        // what this entry records.
                        this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new DEL_AddEvent(AddEvent), "Converting File '" + item.Name + " ' With format ' " + item.FromFormat + " 'To Fromat ' " + item.ToFormat + (started ? " ' Completed" : " ' Failed"));
                        // When item.IsVideo is set, including when it was raised only by a video
                        // file inside a mix, EncodeStream is passed to BASS_Video_Stop and
                        // BASS_Video_StreamFree; for a mix, that handle is the mixer. Any
                        // exception from the free is caught and discarded, and the loop carries
                        // on.
                        if(item.IsVideo) {
                            BassVideo.BASS_Video_Stop(EncodeStream);
                            try {
                                BassVideo.BASS_Video_StreamFree(EncodeStream);
                            }
                            catch(Exception) {}
                        }

                        // VideoInConvert is cleared after every block, whether or not this block
                        // raised it.
                        VideoInConvert = false;
                        // The wrapper is disposed once it has been stopped. Every block builds its
                        // own encoder object, so nothing of this one carries into the next format.
                        encoder.Dispose();
                    }
                    //*************** WMA *****************
                    if(item.OK_WMA) {
                        // As in the MP3 block, a mix gets a newly sized tmpparts, so an entry
                        // converted to several formats opens its mix files once per format.
                        if(item.IsMix)
                            tmpparts = new int[item.MixPath.Length];

                        if(item.IsMix) {
                            // The mixer is created again here, because the one from an earlier
                            // block was consumed by its own DecodeAllData call.
                            EncodeStream = BassMix.BASS_Mixer_StreamCreate(44100, 2, BASSFlag.BASS_STREAM_DECODE);
                            for(int n = 0; n < item.MixPath.Length; n++) {
                                string file = item.MixPath[n];
                                if(GetFileIsVideo(file)) {
                                    tmpparts[n] = BassVideo.BASS_Video_EncodeAudio(file, BASSFlag.BASS_STREAM_DECODE, null, null,
                                                                                   IntPtr.Zero);
                                    BassVideo.BASS_Video_Play(tmpparts[n], false);
                                    VideoInConvert = true;
                                    item.IsVideo = true;
                                }
                                else
                                    tmpparts[n] = Bass.BASS_StreamCreateFile(file, 0, 0, BASSFlag.BASS_STREAM_DECODE);
                                BassMix.BASS_Mixer_StreamAddChannel(EncodeStream, tmpparts[n],
                                                                    BASSFlag.BASS_DEFAULT);
                            }
                        }
                        else if(convertingItem.IsVideo)
                        {
                            // The video's audio is requested again through BassVideo, the same way
                            // as in the MP3 block, since the handle from an earlier block has
                            // already been read to its end.
                            EncodeStream = BassVideo.BASS_Video_EncodeAudio(item.Path, BASSFlag.BASS_STREAM_DECODE, null, null,
                                                                           IntPtr.Zero);
                            BassVideo.BASS_Video_Play(EncodeStream, false);
                            VideoInConvert = true;
                            item.IsVideo = true;
                        }
                        else {
                            // Each file branch assigns part again. After the entry, part holds the
                            // stream from the last file branch that ran, and that is the handle
                            // released after the blocks.
                            part = Bass.BASS_StreamCreateFile(item.Path, 0, 0, BASSFlag.BASS_STREAM_DECODE);

                            EncodeStream = TrimStream(part, item.StartTime, item.EndTime);
                        }
                        // In the shown code, ToFormat feeds only the log messages. The output
                        // extension comes from the encoder's DefaultOutputExtension, not from this
                        // value.
                        item.ToFormat = Progroms.Format.wma;
                        this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new DEL_AddEvent(AddEvent), "Converting File '" + item.Name + " ' With format ' " + item.FromFormat + " 'To Fromat ' " + item.ToFormat + " ' Started");
                        EncoderWMA encoder = new EncoderWMA(EncodeStream);
                        // WMA output always goes to item.ToPath under item.Name, mix or not, so
                        // two mix entries with the same Name write to the same path.
                        encoder.OutputFile = Path.Combine(item.ToPath, item.Name) + encoder.DefaultOutputExtension;

                        // Pro mode copies every WMA option from the item, the network and publish
                        // options among them. Simple mode sets only WMA_Bitrate from
                        // EN_WMA_Bitrate and leaves everything else at the wrapper's defaults.
                        if(item.ENC_WMA_UsePro) {
                            encoder.WMA_Bitrate = item.WMA_Bitrate;
                            encoder.WMA_ForceStandard = item.WMA_ForceStandard;
                            encoder.WMA_MultiBitrate = item.WMA_MultiBitrate;
                            encoder.WMA_NetworkClients = item.WMA_NetworkClients;
                            encoder.WMA_NetworkPort = item.WMA_NetworkPort;
                            encoder.WMA_PublishPassword = item.WMA_PublishPassword;
                            encoder.WMA_PublishUrl = item.WMA_PublishUrl;
                            encoder.WMA_PublishUsername = item.WMA_PublishUsername;
                            encoder.WMA_Use24Bit = item.WMA_Use24Bit;
                            encoder.WMA_UseNetwork = item.WMA_UseNetwork;
                            encoder.WMA_UsePro = item.WMA_UsePro;
                            encoder.WMA_UsePublish = item.WMA_UsePublish;
                            encoder.WMA_UseVBR = item.WMA_UseVBR;
                            encoder.WMA_VBRQuality = item.WMA_VBRQuality;
                        }
                        else {
                            encoder.WMA_Bitrate = item.EN_WMA_Bitrate;
                        }
                        // Unlike the MP3 block, this block tags mixes too, passing item.Path to
                        // GetTag whatever kind of entry is being converted.
                        encoder.TAGs = GetTag(item.Tag, item.Path);
                        encoder.InputFile = null;
                        // As in every block, the value returned by Start decides whether Encoded
                        // reaches 100 and which ending the log message gets; an exception from the
                        // decode sets it to false as well.
                        bool started = encoder.Start(null, IntPtr.Zero, false);
                        Bass.BASS_ErrorGetCode();
                        EncodeStart = true;
                        try {
                            // As in the other blocks, DecodeAllData frees EncodeStream once read.
                            Un4seen.Bass.Utils.DecodeAllData(EncodeStream, true);
                        }
                        catch(Exception) { started = false; }
                        EncodeStart = false;
                        if(started)
                            item.Encoded = 100;
                        encoder.Stop();
                        FreeMixParts(tmpparts);
                        this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new DEL_AddEvent(AddEvent), "Converting File '" + item.Name + " ' With format ' " + item.FromFormat + " 'To Fromat ' " + item.ToFormat + (started ? " ' Completed" : " ' Failed"));

                        // The same video clean-up as in the MP3 block follows the logged result,
                        // so the log entry is queued before the video handle is stopped.
                        if(item.IsVideo) {
                            BassVideo.BASS_Video_Stop(EncodeStream);
                            try {
                                BassVideo.BASS_Video_StreamFree(EncodeStream);
                            }
                            catch(Exception) {}
                        }
                        VideoInConvert = false;
                        encoder.Dispose();
                    }
                    //**************** OGG **************
                    if(item.OK_OGG) {
                        if(item.IsMix)
                            tmpparts = new int[item.MixPath.Length];

                        if(item.IsMix) {
                            // The OGG block builds its mixer in the same way: 44100 Hz, two
                            // channels, decode only, so it is only read by DecodeAllData below.
                            EncodeStream = BassMix.BASS_Mixer_StreamCreate(44100, 2, BASSFlag.BASS_STREAM_DECODE);
                            for(int n = 0; n < item.MixPath.Length; n++) {
                                string file = item.MixPath[n];
                                if(GetFileIsVideo(file)) {
                                    tmpparts[n] = BassVideo.BASS_Video_EncodeAudio(file, BASSFlag.BASS_STREAM_DECODE, null, null,
                                                                                   IntPtr.Zero);
                                    BassVideo.BASS_Video_Play(tmpparts[n], false);
                                    VideoInConvert = true;
                                    item.IsVideo = true;
                                }
                                else
                                    tmpparts[n] = Bass.BASS_StreamCreateFile(file, 0, 0, BASSFlag.BASS_STREAM_DECODE);
                                BassMix.BASS_Mixer_StreamAddChannel(EncodeStream, tmpparts[n],
                                                                    BASSFlag.BASS_DEFAULT);
                            }
                        }
                        else if(convertingItem.IsVideo)
                        {
                            EncodeStream = BassVideo.BASS_Video_EncodeAudio(item.Path, BASSFlag.BASS_STREAM_DECODE, null, null,
                                                                           IntPtr.Zero);
                            BassVideo.BASS_Video_Play(EncodeStream, false);
                            VideoInConvert = true;
                            item.IsVideo = true;
                        }
                        else {
                            part = Bass.BASS_StreamCreateFile(item.Path, 0, 0, BASSFlag.BASS_STREAM_DECODE);

                            // Start and end come from the entry, so every format made from one
                            // single file covers the same span; StartTime 10 and EndTime 25 give
                            // 15 seconds in each output.
                            EncodeStream = TrimStream(part, item.StartTime, item.EndTime);
                        }
                        // Overwritten here as in every block, so an entry with MP3, WMA and OGG
                        // chosen ends this block with ToFormat set to ogg.
                        item.ToFormat = Progroms.Format.ogg;
                        this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new DEL_AddEvent(AddEvent), "Converting File '" + item.Name + " ' With format ' " + item.FromFormat + " 'To Fromat ' " + item.ToFormat + " ' Started");
                        // The OGG wrapper is bound to the rebuilt EncodeStream; a wrapper built
                        // before the stream was recreated would point at a freed handle.
                        EncoderOGG encoder = new EncoderOGG(EncodeStream);
                        encoder.OutputFile = Path.Combine(item.ToPath, item.Name) + encoder.DefaultOutputExtension;

                        // Pro mode copies every OGG option, among them the quality-mode and
                        // managed-bitrate switches. Simple mode sets only OGG_Bitrate and keeps
                        // the wrapper's other defaults.
                        if(item.ENC_OGG_UsePro) {
                            encoder.OGG_Bitrate = item.OGG_Bitrate;
                            encoder.OGG_Converter = item.OGG_Converter;
                            encoder.OGG_CustomOptions = item.OGG_CustomOptions;
                            encoder.OGG_Downmix = item.OGG_Downmix;
                            encoder.OGG_MaxBitrate = item.OGG_MaxBitrate;
                            encoder.OGG_MinBitrate = item.OGG_MinBitrate;
                            encoder.OGG_Quality = item.OGG_Quality;
                            encoder.OGG_Scale = item.OGG_Scale;
                            encoder.OGG_TargetSampleRate = item.OGG_TargetSampleRate;
                            encoder.OGG_UseCustomOptionsOnly = item.OGG_UseCustomOptionsOnly;
                            encoder.OGG_UseManagedBitrate = item.OGG_UseManagedBitrate;
                            encoder.OGG_UseQualityMode = item.OGG_UseQualityMode;
                        }
                        else {
                            encoder.OGG_Bitrate = item.EN_OGG_Bitrate;
                        }
                        // The OGG encoder program is looked for in the same Encoders folder next
                        // to the executable as the LAME one.
                        encoder.EncoderDirectory = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\Encoders\\";
                        encoder.TAGs = GetTag(item.Tag, item.Path);
                        encoder.InputFile = null;
                        bool started = encoder.Start(null, IntPtr.Zero, false);
                        EncodeStart = true;
                        try {
                            // An encoder that failed to start does not stop the decode: the stream
                            // is still read to its end, and only the logged Failed and the
                            // unchanged Encoded show the failure.
                            Un4seen.Bass.Utils.DecodeAllData(EncodeStream, true);
                        }
                        catch(Exception) { started = false; }
                        EncodeStart = false;
                        if(started)
                            item.Encoded = 100;
                        encoder.Stop();
                        // FreeMixParts runs after Stop, so every mix source is still alive while
                        // the mixer is being drained and the encoder is being closed.
                        FreeMixParts(tmpparts);
                        this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new DEL_AddEvent(AddEvent), "Converting File '" + item.Name + " ' With format ' " + item.FromFormat + " 'To Fromat ' " + item.ToFormat + (started ? " ' Completed" : " ' Failed"));

                        if(item.IsVideo) {
                            BassVideo.BASS_Video_Stop(EncodeStream);
                            try {
                                BassVideo.BASS_Video_StreamFree(EncodeStream);
                            }
                            catch(Exception) {}
                        }
                        VideoInConvert = false;
                        encoder.Dispose();
                    }
                    //**************** FLAC **************
                    if(item.OK_Flac) {
                        if(item.IsMix)
                            tmpparts = new int[item.MixPath.Length];

                        if(item.IsMix) {
                            // For the FLAC block, too, only the mixer itself is created with the
                            // decode flag here; each source gets the decode flag when it is opened
                            // below.
                            EncodeStream = BassMix.BASS_Mixer_StreamCreate(44100, 2, BASSFlag.BASS_STREAM_DECODE);
                            for(int n = 0; n < item.MixPath.Length; n++) {
                                string file = item.MixPath[n];
                                if(GetFileIsVideo(file)) {
                                    tmpparts[n] = BassVideo.BASS_Video_EncodeAudio(file, BASSFlag.BASS_STREAM_DECODE, null, null,
                                                                                   IntPtr.Zero);
                                    BassVideo.BASS_Video_Play(tmpparts[n], false);
                                    VideoInConvert = true;
                                    item.IsVideo = true;
                                }
                                else
                                    tmpparts[n] = Bass.BASS_StreamCreateFile(file, 0, 0, BASSFlag.BASS_STREAM_DECODE);
                                BassMix.BASS_Mixer_StreamAddChannel(EncodeStream, tmpparts[n],
                                                                    BASSFlag.BASS_DEFAULT);
                            }
                        }
                        else if(convertingItem.IsVideo)
                        {
                            EncodeStream = BassVideo.BASS_Video_EncodeAudio(item.Path, BASSFlag.BASS_STREAM_DECODE, null, null,
                                                                           IntPtr.Zero);
                            BassVideo.BASS_Video_Play(EncodeStream, false);
                            VideoInConvert = true;
                            item.IsVideo = true;
                        }
                        else {
                            part = Bass.BASS_StreamCreateFile(item.Path, 0, 0, BASSFlag.BASS_STREAM_DECODE);

                            EncodeStream = TrimStream(part, item.StartTime, item.EndTime);
                        }
                        item.ToFormat = Progroms.Format.flac;
                        this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new DEL_AddEvent(AddEvent), "Converting File '" + item.Name + " ' With format ' " + item.FromFormat + " 'To Fromat ' " + item.ToFormat + " ' Started");
                        // The FLAC wrapper takes EncodeStream, which by now is a mixer, a video
                        // decode handle or the trimmed file stream, depending on the branch above.
                        EncoderFLAC encoder = new EncoderFLAC(EncodeStream);
                        encoder.OutputFile = Path.Combine(item.ToPath, item.Name) + encoder.DefaultOutputExtension;

                        // Pro mode copies the FLAC options, including padding, verification and
                        // Ogg wrapping.
                        if(item.ENC_FLAC_UsePro) {
                            encoder.FLAC_Blocksize = item.FLAC_Blocksize;
                            encoder.FLAC_CompressionLevel = item.FLAC_CompressionLevel;
                            encoder.FLAC_CustomOptions = item.FLAC_CustomOptions;
                            encoder.FLAC_Lax = item.FLAC_Lax;
                            encoder.FLAC_NoPadding = item.FLAC_NoPadding;
                            encoder.FLAC_Padding = item.FLAC_Padding;
                            encoder.FLAC_ReplayGain = item.FLAC_ReplayGain;
                            encoder.FLAC_UseCustomOptionsOnly = item.FLAC_UseCustomOptionsOnly;
                            encoder.FLAC_UseOgg = item.FLAC_UseOgg;
                            encoder.FLAC_Verify = item.FLAC_Verify;

                        }
                        else {

                            // In simple mode, the item's EN_Flac_Bitrate value is used as the FLAC
                            // compression level, not as a bitrate, so it must lie in the range the
                            // FLAC encoder accepts for that setting.
                            encoder.FLAC_CompressionLevel = item.EN_Flac_Bitrate;
                        }
                        encoder.EncoderDirectory = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\Encoders\\";
                        // Tags for FLAC come from GetTag with the entry's own path, as in the WMA
                        // and OGG blocks.
                        encoder.TAGs = GetTag(item.Tag, item.Path);
                        encoder.InputFile = null;
                        bool started = encoder.Start(null, IntPtr.Zero, false);
                        EncodeStart = true;
                        try {
                            Un4seen.Bass.Utils.DecodeAllData(EncodeStream, true);
                        }
                        catch(Exception) { started = false; }
                        EncodeStart = false;
                        if(started)
                            item.Encoded = 100;
                        encoder.Stop();
                        FreeMixParts(tmpparts);
                        this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new DEL_AddEvent(AddEvent), "Converting File '" + item.Name + " ' With format ' " + item.FromFormat + " 'To Fromat ' " + item.ToFormat + (started ? " ' Completed" : " ' Failed"));
                        if(item.IsVideo) {
                            BassVideo.BASS_Video_Stop(EncodeStream);
                            try {
                                BassVideo.BASS_Video_StreamFree(EncodeStream);
                            }
                            catch(Exception) {}
                        }
                        VideoInConvert = false;
                        encoder.Dispose();
                    }
                    //**************** WINAMP AACPLUS **************
                    if(item.OK_WINAMP) {
                        if(item.IsMix)
                            tmpparts = new int[item.MixPath.Length];

                        if(item.IsMix) {
                            // The Winamp AAC+ block repeats the mix setup: a stereo 44100 Hz
                            // decode mixer with one source per MixPath entry.
                            EncodeStream = BassMix.BASS_Mixer_StreamCreate(44100, 2, BASSFlag.BASS_STREAM_DECODE);
                            for(int n = 0; n < item.MixPath.Length; n++) {
                                string file = item.MixPath[n];
                                if(GetFileIsVideo(file)) {
                                    tmpparts[n] = BassVideo.BASS_Video_EncodeAudio(file, BASSFlag.BASS_STREAM_DECODE, null, null,
                                                                                   IntPtr.Zero);
                                    BassVideo.BASS_Video_Play(tmpparts[n], false);
                                    VideoInConvert = true;
                                    item.IsVideo = true;
                                }
                                else
                                    tmpparts[n] = Bass.BASS_StreamCreateFile(file, 0, 0, BASSFlag.BASS_STREAM_DECODE);
                                BassMix.BASS_Mixer_StreamAddChannel(EncodeStream, tmpparts[n],
                                                                    BASSFlag.BASS_DEFAULT);
                            }
                        }
                        else if(convertingItem.IsVideo)
                        {
                            EncodeStream = BassVideo.BASS_Video_EncodeAudio(item.Path, BASSFlag.BASS_STREAM_DECODE, null, null,
                                                                           IntPtr.Zero);
                            BassVideo.BASS_Video_Play(EncodeStream, false);
                            VideoInConvert = true;
                            item.IsVideo = true;
                        }
                        else {
                            part = Bass.BASS_StreamCreateFile(item.Path, 0, 0, BASSFlag.BASS_STREAM_DECODE);

                            EncodeStream = TrimStream(part, item.StartTime, item.EndTime);
                        }
                        // ToFormat is set to aacplus before the start is logged, so the start
                        // message names this block's format.
                        item.ToFormat = Progroms.Format.aacplus;
                        this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new DEL_AddEvent(AddEvent), "Converting File '" + item.Name + " ' With format ' " + item.FromFormat + " 'To Fromat ' " + item.ToFormat + " ' Started");
                        // The AAC+ wrapper is bound to the stream built for this block only; each
                        // format gets its own stream and its own encoder.
                        EncoderWinampAACplus encoder = new EncoderWinampAACplus(EncodeStream);
                        encoder.OutputFile = Path.Combine(item.ToPath, item.Name) + encoder.DefaultOutputExtension;

                        // Pro mode copies the AAC+ profile switches (High, LC, MPEG-2 AAC, MP4 box
                        // and the stereo preferences). Simple mode sets only AACPlus_Bitrate from
                        // EN_WINAMP_Bitrate.
                        if(item.ENC_WinampAAC_UsePro) {
                            encoder.AACPlus_Bitrate = item.AACPlus_Bitrate;
                            encoder.AACPlus_DisableParametricStereo = item.AACPlus_DisableParametricStereo;
                            encoder.AACPlus_High = item.AACPlus_High;
                            encoder.AACPlus_LC = item.AACPlus_LC;
                            encoder.AACPlus_Mp4Box = item.AACPlus_Mp4Box;
                            encoder.AACPlus_Mpeg2Aac = item.AACPlus_Mpeg2Aac;
                            encoder.AACPlus_PreferDualChannels = item.AACPlus_PreferDualChannels;
                            encoder.AACPlus_PreferIndependedStereo = item.AACPlus_PreferIndependedStereo;
                        }
                        else {
                            encoder.AACPlus_Bitrate = item.EN_WINAMP_Bitrate;
                        }
                        encoder.EncoderDirectory = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\Encoders\\";
                        encoder.TAGs = GetTag(item.Tag, item.Path);
                        encoder.InputFile = null;
                        bool started = encoder.Start(null, IntPtr.Zero, false);
                        EncodeStart = true;
                        try {
                            // If this decode throws, started becomes false, so the entry is logged
                            // as Failed for aacplus even when earlier formats of the same entry
                            // completed.
                            Un4seen.Bass.Utils.DecodeAllData(EncodeStream, true);
                        }
                        catch(Exception) { started = false; }
                        EncodeStart = false;

                        if(started)
                            item.Encoded = 100;
                        encoder.Stop();
                        FreeMixParts(tmpparts);
                        this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new DEL_AddEvent(AddEvent), "Converting File '" + item.Name + " ' With format ' " + item.FromFormat + " 'To Fromat ' " + item.ToFormat + (started ? " ' Completed" : " ' Failed"));
                        if(item.IsVideo) {
                            BassVideo.BASS_Video_Stop(EncodeStream);
                            try {
                                BassVideo.BASS_Video_StreamFree(EncodeStream);
                            }
                            catch(Exception) {}
                        }
                        VideoInConvert = false;
                        encoder.Dispose();
                    }
                    //**************** FAAC **************
                    if(item.OK_FAAC) {
                        if(item.IsMix)
                            tmpparts = new int[item.MixPath.Length];

                        if(item.IsMix) {
                            // The FAAC block builds its sources as the other blocks do; a video
                            // file among them raises VideoInConvert for this block only.
                            EncodeStream = BassMix.BASS_Mixer_StreamCreate(44100, 2, BASSFlag.BASS_STREAM_DECODE);
                            for(int n = 0; n < item.MixPath.Length; n++) {
                                string file = item.MixPath[n];
                                if(GetFileIsVideo(file)) {
                                    tmpparts[n] = BassVideo.BASS_Video_EncodeAudio(file, BASSFlag.BASS_STREAM_DECODE, null, null,
                                                                                   IntPtr.Zero);
                                    BassVideo.BASS_Video_Play(tmpparts[n], false);
                                    VideoInConvert = true;
                                    item.IsVideo = true;
                                }
                                else
                                    tmpparts[n] = Bass.BASS_StreamCreateFile(file, 0, 0, BASSFlag.BASS_STREAM_DECODE);
                                BassMix.BASS_Mixer_StreamAddChannel(EncodeStream, tmpparts[n],
                                                                    BASSFlag.BASS_DEFAULT);
                            }
                        }
                        else if(convertingItem.IsVideo)
                        {
                            EncodeStream = BassVideo.BASS_Video_EncodeAudio(item.Path, BASSFlag.BASS_STREAM_DECODE, null, null,
                                                                           IntPtr.Zero);
                            BassVideo.BASS_Video_Play(EncodeStream, false);
                            VideoInConvert = true;
                            item.IsVideo = true;
                        }
                        else {
                            part = Bass.BASS_StreamCreateFile(item.Path, 0, 0, BASSFlag.BASS_STREAM_DECODE);

                            EncodeStream = TrimStream(part, item.StartTime, item.EndTime);
                        }
                        // Set to faac before the start message is built, so the message names this
                        // block's format.
                        item.ToFormat = Progroms.Format.faac;
                        this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new DEL_AddEvent(AddEvent), "Converting File '" + item.Name + " ' With format ' " + item.FromFormat + " 'To Fromat ' " + item.ToFormat + " ' Started");
                        // The FAAC wrapper reads from EncodeStream just as the other wrappers do;
                        // its output name uses item.ToPath and item.Name plus the FAAC default
                        // extension.
                        EncoderFAAC encoder = new EncoderFAAC(EncodeStream);
                        encoder.OutputFile = Path.Combine(item.ToPath, item.Name) + encoder.DefaultOutputExtension;

                        // Pro mode copies the FAAC options, such as bandwidth, object type, MPEG
                        // version and MP4 wrapping. Simple mode sets only FAAC_Bitrate.
                        if(item.ENC_FAAC_UsePro) {

                            encoder.FAAC_Bandwidth = item.FAAC_Bandwidth;
                            encoder.FAAC_Bitrate = item.FAAC_Bitrate;
                            encoder.FAAC_BlockType = item.FAAC_BlockType;
                            encoder.FAAC_CustomOptions = item.FAAC_CustomOptions;
                            encoder.FAAC_EnableTNS = item.FAAC_EnableTNS;
                            encoder.FAAC_MpegVersion = item.FAAC_MpegVersion;
                            encoder.FAAC_NoMidSide = item.FAAC_NoMidSide;
                            encoder.FAAC_ObjectType = item.FAAC_ObjectType;
                            encoder.FAAC_Quality = item.FAAC_Quality;
                            encoder.FAAC_RawBitstream = item.FAAC_RawBitstream;
                            encoder.FAAC_UseCustomOptionsOnly = item.FAAC_UseCustomOptionsOnly;
                            encoder.FAAC_UseQualityMode = item.FAAC_UseQualityMode;
                            encoder.FAAC_WrapMP4 = item.FAAC_WrapMP4;
                        }
                        else {

                            encoder.FAAC_Bitrate = item.EN_FAAC_Bitrate;
                        }
                        encoder.EncoderDirectory = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\Encoders\\";
                        encoder.TAGs = GetTag(item.Tag, item.Path);
                        encoder.InputFile = null;
                        bool started = encoder.Start(null, IntPtr.Zero, false);
                        EncodeStart = true;
                        try {
                            Un4seen.Bass.Utils.DecodeAllData(EncodeStream, true);
                        }
                        catch(Exception) { started = false; }
                        EncodeStart = false;
                        if(started)
                            item.Encoded = 100;
                        encoder.Stop();
                        // For a mix, the sources are freed here in the order of MixPath; the mixer
                        // itself has already been released by DecodeAllData.
                        FreeMixParts(tmpparts);
                        this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new DEL_AddEvent(AddEvent), "Converting File '" + item.Name + " ' With format ' " + item.FromFormat + " 'To Fromat ' " + item.ToFormat + (started ? " ' Completed" : " ' Failed"));
                        if(item.IsVideo) {
                            BassVideo.BASS_Video_Stop(EncodeStream);
                            try {
                                BassVideo.BASS_Video_StreamFree(EncodeStream);
                            }
                            catch(Exception) {}
                        }
                        VideoInConvert = false;
                        encoder.Dispose();
                    }
                    //**************** MPC **************
                    if(item.OK_MPC) {
                        if(item.IsMix)
                            tmpparts = new int[item.MixPath.Length];

                        if(item.IsMix) {
                            // The MPC block again builds a stereo 44100 Hz mixer, so mixes reach
                            // every encoder with the same rate and channel count whatever their
                            // files hold.
                            EncodeStream = BassMix.BASS_Mixer_StreamCreate(44100, 2, BASSFlag.BASS_STREAM_DECODE);
                            for(int n = 0; n < item.MixPath.Length; n++) {
                                string file = item.MixPath[n];
                                if(GetFileIsVideo(file)) {
                                    tmpparts[n] = BassVideo.BASS_Video_EncodeAudio(file, BASSFlag.BASS_STREAM_DECODE, null, null,
                                                                                   IntPtr.Zero);
                                    BassVideo.BASS_Video_Play(tmpparts[n], false);
                                    VideoInConvert = true;
                                    item.IsVideo = true;
                                }
                                else
                                    tmpparts[n] = Bass.BASS_StreamCreateFile(file, 0, 0, BASSFlag.BASS_STREAM_DECODE);
                                BassMix.BASS_Mixer_StreamAddChannel(EncodeStream, tmpparts[n],
                                                                    BASSFlag.BASS_DEFAULT);
                            }
                        }
                        else if(convertingItem.IsVideo)
                        {
                            EncodeStream = BassVideo.BASS_Video_EncodeAudio(item.Path, BASSFlag.BASS_STREAM_DECODE, null, null,
                                                                           IntPtr.Zero);
                            BassVideo.BASS_Video_Play(EncodeStream, false);
                            VideoInConvert = true;
                            item.IsVideo = true;
                        }
                        else {
                            part = Bass.BASS_StreamCreateFile(item.Path, 0, 0, BASSFlag.BASS_STREAM_DECODE);

                            EncodeStream = TrimStream(part, item.StartTime, item.EndTime);
                        }
                        // Set to mpc for both log messages of this block.
                        item.ToFormat = Progroms.Format.mpc;
                        this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new DEL_AddEvent(AddEvent), "Converting File '" + item.Name + " ' With format ' " + item.FromFormat + " 'To Fromat ' " + item.ToFormat + " ' Started");
                        // The MPC wrapper is built on the current EncodeStream; like the other
                        // wrappers, it is set up fully before Start.
                        EncoderMPC encoder = new EncoderMPC(EncodeStream);
                        encoder.OutputFile = Path.Combine(item.ToPath, item.Name) + encoder.DefaultOutputExtension;

                        // Pro mode copies the MPC preset, quality, scale and noise options.
                        if(item.ENC_MPC_UsePro) {

                            encoder.MPC_CustomOptions = item.MPC_CustomOptions;
                            encoder.MPC_NMT = item.MPC_NMT;
                            encoder.MPC_PNS = item.MPC_PNS;
                            encoder.MPC_Preset = item.MPC_Preset;
                            encoder.MPC_Quality = item.MPC_Quality;
                            encoder.MPC_Scale = item.MPC_Scale;
                            encoder.MPC_TMN = item.MPC_TMN;
                            encoder.MPC_UseCustomOptionsOnly = item.MPC_UseCustomOptionsOnly;
                        }
                        else {

                            // In simple mode, EN_MPC_Bitrate fills MPC_Quality, the only setting
                            // this block gives the MPC encoder outside pro mode.
                            encoder.MPC_Quality = item.EN_MPC_Bitrate;
                        }
                        encoder.EncoderDirectory = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\Encoders\\";
                        encoder.TAGs = GetTag(item.Tag, item.Path);
                        encoder.InputFile = null;
                        bool started = encoder.Start(null, IntPtr.Zero, false);
                        EncodeStart = true;
                        try {
                            Un4seen.Bass.Utils.DecodeAllData(EncodeStream, true);
                        }
                        catch(Exception) { started = false; }
                        EncodeStart = false;
                        if(started)
                            item.Encoded = 100;
                        encoder.Stop();
                        FreeMixParts(tmpparts);
                        this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new DEL_AddEvent(AddEvent), "Converting File '" + item.Name + " ' With format ' " + item.FromFormat + " 'To Fromat ' " + item.ToFormat + (started ? " ' Completed" : " ' Failed"));
                        if(item.IsVideo) {
                            BassVideo.BASS_Video_Stop(EncodeStream);
                            try {
                                BassVideo.BASS_Video_StreamFree(EncodeStream);
                            }
                            catch(Exception) {}
                        }
                        VideoInConvert = false;
                        encoder.Dispose();
                    }
                    //**************** MP2 **************
                    if(item.OK_MP2) {
                        if(item.IsMix)
                            tmpparts = new int[item.MixPath.Length];

                        if(item.IsMix) {
                            // The MP2 block opens the mix sources again for its own mixer; those
                            // from the MPC block were freed by FreeMixParts.
                            EncodeStream = BassMix.BASS_Mixer_StreamCreate(44100, 2, BASSFlag.BASS_STREAM_DECODE);
                            for(int n = 0; n < item.MixPath.Length; n++) {
                                string file = item.MixPath[n];
                                if(GetFileIsVideo(file)) {
                                    tmpparts[n] = BassVideo.BASS_Video_EncodeAudio(file, BASSFlag.BASS_STREAM_DECODE, null, null,
                                                                                   IntPtr.Zero);
                                    BassVideo.BASS_Video_Play(tmpparts[n], false);
                                    VideoInConvert = true;
                                    item.IsVideo = true;
                                }
                                else
                                    tmpparts[n] = Bass.BASS_StreamCreateFile(file, 0, 0, BASSFlag.BASS_STREAM_DECODE);
                                BassMix.BASS_Mixer_StreamAddChannel(EncodeStream, tmpparts[n],
                                                                    BASSFlag.BASS_DEFAULT);
                            }
                        }
                        else if(convertingItem.IsVideo)
                        {
                            EncodeStream = BassVideo.BASS_Video_EncodeAudio(item.Path, BASSFlag.BASS_STREAM_DECODE, null, null,
                                                                           IntPtr.Zero);
                            BassVideo.BASS_Video_Play(EncodeStream, false);
                            VideoInConvert = true;
                            item.IsVideo = true;
                        }
                        else {
                            part = Bass.BASS_StreamCreateFile(item.Path, 0, 0, BASSFlag.BASS_STREAM_DECODE);

                            EncodeStream = TrimStream(part, item.StartTime, item.EndTime);
                        }
                        // Set to mp2 before the start is logged.
                        item.ToFormat = Progroms.Format.mp2;
                        this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new DEL_AddEvent(AddEvent), "Converting File '" + item.Name + " ' With format ' " + item.FromFormat + " 'To Fromat ' " + item.ToFormat + " ' Started");
                        // MP2 output is made by the TwoLAME wrapper, with the same stream, output
                        // naming and encoder folder as the other blocks.
                        EncoderTwoLAME encoder = new EncoderTwoLAME(EncodeStream);
                        encoder.OutputFile = Path.Combine(item.ToPath, item.Name) + encoder.DefaultOutputExtension;

                        // Pro mode copies the TwoLAME options, among them bitrate, mode,
                        // psychoacoustic model and VBR settings. Simple mode sets only TWO_Bitrate
                        // from EN_MP2_Bitrate.
                        if(item.ENC_MP2_UsePro) {

                            encoder.TWO_ATH = item.TWO_ATH;
                            encoder.TWO_Bitrate = item.TWO_Bitrate;
                            encoder.TWO_Copyright = item.TWO_Copyright;
                            encoder.TWO_CustomOptions = item.TWO_CustomOptions;
                            encoder.TWO_DeEmphasis = item.TWO_DeEmphasis;
                            encoder.TWO_Downmix = item.TWO_Downmix;
                            encoder.TWO_Energy = item.TWO_Energy;
                            encoder.TWO_MaxBitrate = item.TWO_MaxBitrate;
                            encoder.TWO_Mode = item.TWO_Mode;
                            encoder.TWO_NonOriginal = item.TWO_NonOriginal;
                            encoder.TWO_Padding = item.TWO_Padding;
                            encoder.TWO_Protect = item.TWO_Protect;
                            encoder.TWO_PsycModel = item.TWO_PsycModel;
                            encoder.TWO_Quick = item.TWO_Quick;
                            encoder.TWO_Reserve = item.TWO_Reserve;
                            encoder.TWO_Scale = item.TWO_Scale;
                            encoder.TWO_UseCustomOptionsOnly = item.TWO_UseCustomOptionsOnly;
                            encoder.TWO_UseVBR = item.TWO_UseVBR;
                            encoder.TWO_VBRLevel = item.TWO_VBRLevel;

                        }
                        else {

                            encoder.TWO_Bitrate = item.EN_MP2_Bitrate;
                        }
                        encoder.EncoderDirectory = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\Encoders\\";
                        encoder.TAGs = GetTag(item.Tag, item.Path);
                        encoder.InputFile = null;
                        bool started = encoder.Start(null, IntPtr.Zero, false);
                        EncodeStart = true;
                        try {
                            Un4seen.Bass.Utils.DecodeAllData(EncodeStream, true);
                        }
                        catch(Exception) { started = false; }
                        EncodeStart = false;
                        if(started)
                            item.Encoded = 100;
                        encoder.Stop();
                        FreeMixParts(tmpparts);
                        this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new DEL_AddEvent(AddEvent), "Converting File '" + item.Name + " ' With format ' " + item.FromFormat + " 'To Fromat ' " + item.ToFormat + (started ? " ' Completed" : " ' Failed"));
                        if(item.IsVideo) {
                            BassVideo.BASS_Video_Stop(EncodeStream);
                            try {
                                BassVideo.BASS_Video_StreamFree(EncodeStream);
                            }
                            catch(Exception) {}
                        }
                        VideoInConvert = false;
                        encoder.Dispose();
                    }
                    //**************** WAV **************
                    if(item.OK_WAV) {
                        if(item.IsMix)
                            tmpparts = new int[item.MixPath.Length];

                        if(item.IsMix) {
                            // The WAV block builds its sources the same way; a mix is still mixed
                            // to stereo at 44100 Hz before being written.
                            EncodeStream = BassMix.BASS_Mixer_StreamCreate(44100, 2, BASSFlag.BASS_STREAM_DECODE);
                            for(int n = 0; n < item.MixPath.Length; n++) {
                                string file = item.MixPath[n];
                                if(GetFileIsVideo(file)) {
                                    tmpparts[n] = BassVideo.BASS_Video_EncodeAudio(file, BASSFlag.BASS_STREAM_DECODE, null, null,
                                                                                   IntPtr.Zero);
                                    BassVideo.BASS_Video_Play(tmpparts[n], false);
                                    VideoInConvert = true;
                                    item.IsVideo = true;
                                }
                                else
                                    tmpparts[n] = Bass.BASS_StreamCreateFile(file, 0, 0, BASSFlag.BASS_STREAM_DECODE);
                                BassMix.BASS_Mixer_StreamAddChannel(EncodeStream, tmpparts[n],
                                                                    BASSFlag.BASS_DEFAULT);
                            }
                        }
                        else if(convertingItem.IsVideo)
                        {
                            EncodeStream = BassVideo.BASS_Video_EncodeAudio(item.Path, BASSFlag.BASS_STREAM_DECODE, null, null,
                                                                           IntPtr.Zero);
                            BassVideo.BASS_Video_Play(EncodeStream, false);
                            VideoInConvert = true;
                            item.IsVideo = true;
                        }
                        else {
                            part = Bass.BASS_StreamCreateFile(item.Path, 0, 0, BASSFlag.BASS_STREAM_DECODE);

                            EncodeStream = TrimStream(part, item.StartTime, item.EndTime);
                        }
                        // Set to wav for this block's two log messages.
                        item.ToFormat = Progroms.Format.wav;
                        this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new DEL_AddEvent(AddEvent), "Converting File '" + item.Name + " ' With format ' " + item.FromFormat + " 'To Fromat ' " + item.ToFormat + " ' Started");
                        // WAV takes no quality settings: after the output path, encoder folder and
                        // tags, it goes straight to Start.
                        EncoderWAV encoder = new EncoderWAV(EncodeStream);
                        encoder.OutputFile = Path.Combine(item.ToPath, item.Name) + encoder.DefaultOutputExtension;
                        encoder.EncoderDirectory = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\Encoders\\";
                        encoder.TAGs = GetTag(item.Tag, item.Path);
                        encoder.InputFile = null;
                        bool started = encoder.Start(null, IntPtr.Zero, false);
                        EncodeStart = true;
                        try {
                            Un4seen.Bass.Utils.DecodeAllData(EncodeStream, true);
                        }
                        catch(Exception) { started = false; }
                        EncodeStart = false;
                        if(started)
                            item.Encoded = 100;
                        encoder.Stop();
                        FreeMixParts(tmpparts);
                        this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new DEL_AddEvent(AddEvent), "Converting File '" + item.Name + " ' With format ' " + item.FromFormat + " 'To Fromat ' " + item.ToFormat + (started ? " ' Completed" : " ' Failed"));

                        if(item.IsVideo) {
                            BassVideo.BASS_Video_Stop(EncodeStream);
                            try {
                                BassVideo.BASS_Video_StreamFree(EncodeStream);
                            }
                            catch(Exception) {}
                        }
                        VideoInConvert = false;
                        encoder.Dispose();
                    }
                    //**************** WAVPACK **************
                    if(item.OK_WV) {
                        if(item.IsMix)
                            tmpparts = new int[item.MixPath.Length];

                        if(item.IsMix) {
                            // The WavPack block repeats the mixer setup with one source per mix
                            // path.
                            EncodeStream = BassMix.BASS_Mixer_StreamCreate(44100, 2, BASSFlag.BASS_STREAM_DECODE);
                            for(int n = 0; n < item.MixPath.Length; n++) {
                                string file = item.MixPath[n];
                                if(GetFileIsVideo(file)) {
                                    tmpparts[n] = BassVideo.BASS_Video_EncodeAudio(file, BASSFlag.BASS_STREAM_DECODE, null, null,
                                                                                   IntPtr.Zero);
                                    BassVideo.BASS_Video_Play(tmpparts[n], false);
                                    VideoInConvert = true;
                                    item.IsVideo = true;
                                }
                                else
                                    tmpparts[n] = Bass.BASS_StreamCreateFile(file, 0, 0, BASSFlag.BASS_STREAM_DECODE);
                                BassMix.BASS_Mixer_StreamAddChannel(EncodeStream, tmpparts[n],
                                                                    BASSFlag.BASS_DEFAULT);
                            }
                        }
                        else if(convertingItem.IsVideo)
                        {
                            EncodeStream = BassVideo.BASS_Video_EncodeAudio(item.Path, BASSFlag.BASS_STREAM_DECODE, null, null,
                                                                           IntPtr.Zero);
                            BassVideo.BASS_Video_Play(EncodeStream, false);
                            VideoInConvert = true;
                            item.IsVideo = true;
                        }
                        else {
                            part = Bass.BASS_StreamCreateFile(item.Path, 0, 0, BASSFlag.BASS_STREAM_DECODE);

                            EncodeStream = TrimStream(part, item.StartTime, item.EndTime);
                        }
                        // Set to wv before the start message is built.
                        item.ToFormat = Progroms.Format.wv;
                        this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new DEL_AddEvent(AddEvent), "Converting File '" + item.Name + " ' With format ' " + item.FromFormat + " 'To Fromat ' " + item.ToFormat + " ' Started");
                        // The WavPack wrapper is bound to this block's EncodeStream, and its
                        // output lands in item.ToPath under item.Name.
                        EncoderWavPack encoder = new EncoderWavPack(EncodeStream);
                        encoder.OutputFile = Path.Combine(item.ToPath, item.Name) + encoder.DefaultOutputExtension;

                        // Pro mode copies every WavPack option, including hybrid mode, correction
                        // file, MD5 and processing switches.
                        if(item.ENC_WavePack_UsePro) {
                            encoder.WV_CalcAvgPeakQuant = item.WV_CalcAvgPeakQuant;
                            encoder.WV_ComputeMD5 = item.WV_ComputeMD5;
                            encoder.WV_CopyTimestamp = item.WV_CopyTimestamp;
                            encoder.WV_CreateCorrectionFile = item.WV_CreateCorrectionFile;
                            encoder.WV_CustomOptions = item.WV_CustomOptions;
                            encoder.WV_ExtraProcessing = item.WV_ExtraProcessing;
                            encoder.WV_FastMode = item.WV_FastMode;
                            encoder.WV_HighQuality = item.WV_HighQuality;
                            encoder.WV_HybridBitrate = item.WV_HybridBitrate;
                            encoder.WV_IgnoreLength = item.WV_IgnoreLength;
                            encoder.WV_JointStereo = item.WV_JointStereo;
                            encoder.WV_LowPriority = item.WV_LowPriority;
                            encoder.WV_MaximumHybridCompression = item.WV_MaximumHybridCompression;
                            encoder.WV_NewRiffHeader = item.WV_NewRiffHeader;
                            encoder.WV_NoiseShaping = item.WV_NoiseShaping;
                            encoder.WV_PracticalFloat = item.WV_PracticalFloat;
                            encoder.WV_UseCustomOptionsOnly = item.WV_UseCustomOptionsOnly;
                            encoder.WV_UseHybrid = item.WV_UseHybrid;
                        }
                        else {
                            // Simple mode turns hybrid mode on and uses EN_WV_Bitrate as the
                            // hybrid bitrate; without WV_UseHybrid set to true, that bitrate would
                            // not be applied.
                            encoder.WV_HybridBitrate = item.EN_WV_Bitrate;
                            encoder.WV_UseHybrid = true;
                        }
                        // This block sets no TAGs, so GetTag is not called for the WavPack output.
                        encoder.EncoderDirectory = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\Encoders\\";
                        encoder.InputFile = null;
                        bool started = encoder.Start(null, IntPtr.Zero, false);
                        EncodeStart = true;
                        try {
                            Un4seen.Bass.Utils.DecodeAllData(EncodeStream, true);
                        }
                        catch(Exception) { started = false; }
                        EncodeStart = false;
                        if(started)
                            item.Encoded = 100;
                        encoder.Stop();
                        FreeMixParts(tmpparts);
                        this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new DEL_AddEvent(AddEvent), "Converting File '" + item.Name + " ' With format ' " + item.FromFormat + " 'To Fromat ' " + item.ToFormat + (started ? " ' Completed" : " ' Failed"));
                        if(item.IsVideo) {
                            BassVideo.BASS_Video_Stop(EncodeStream);
                            try {
                                BassVideo.BASS_Video_StreamFree(EncodeStream);
                            }
                            catch(Exception) {}
                        }
                        VideoInConvert = false;
                        encoder.Dispose();
                    }
                    //**************** NERO AAC **************
                    if(item.OK_nero) {
                        if(item.IsMix)
                            tmpparts = new int[item.MixPath.Length];

                        if(item.IsMix) {
                            // The Nero AAC block is the last format block; its mix setup matches
                            // the others.
                            EncodeStream = BassMix.BASS_Mixer_StreamCreate(44100, 2, BASSFlag.BASS_STREAM_DECODE);
                            for(int n = 0; n < item.MixPath.Length; n++) {
                                string file = item.MixPath[n];
                                if(GetFileIsVideo(file)) {
                                    tmpparts[n] = BassVideo.BASS_Video_EncodeAudio(file, BASSFlag.BASS_STREAM_DECODE, null, null,
                                                                                   IntPtr.Zero);
                                    BassVideo.BASS_Video_Play(tmpparts[n], false);
                                    VideoInConvert = true;
                                    item.IsVideo = true;
                                }
                                else
                                    tmpparts[n] = Bass.BASS_StreamCreateFile(file, 0, 0, BASSFlag.BASS_STREAM_DECODE);
                                BassMix.BASS_Mixer_StreamAddChannel(EncodeStream, tmpparts[n],
                                                                    BASSFlag.BASS_DEFAULT);
                            }
                        }
                        else if(convertingItem.IsVideo)
                        {
                            EncodeStream = BassVideo.BASS_Video_EncodeAudio(item.Path, BASSFlag.BASS_STREAM_DECODE, null, null,
                                                                           IntPtr.Zero);
                            BassVideo.BASS_Video_Play(EncodeStream, false);
                            VideoInConvert = true;
                            item.IsVideo = true;
                        }
                        else {
                            part = Bass.BASS_StreamCreateFile(item.Path, 0, 0, BASSFlag.BASS_STREAM_DECODE);

                            EncodeStream = TrimStream(part, item.StartTime, item.EndTime);
                        }
                        // Set to neroaac, the last value ToFormat can hold after an entry whose
                        // flags include Nero.
                        item.ToFormat = Progroms.Format.neroaac;
                        this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new DEL_AddEvent(AddEvent), "Converting File '" + item.Name + " ' With format ' " + item.FromFormat + " 'To Fromat ' " + item.ToFormat + " ' Started");
                        EncoderNeroAAC encoder = new EncoderNeroAAC(EncodeStream);

                        // Nero output gets Nero appended to item.Name before the extension, so
                        // Name song gives songNero plus the extension in item.ToPath, apart from
                        // the other AAC outputs of the same entry.
                        encoder.OutputFile = Path.Combine(item.ToPath, item.Name + "Nero") + encoder.DefaultOutputExtension;

                        // Pro mode copies the Nero options, including two-pass, HE, HEv2, LC and
                        // quality mode. Simple mode sets only NERO_Bitrate from EN_Nero_Bitrate.
                        if(item.ENC_NeroAAC_UsePro) {
                            encoder.NERO_2Pass = item.NERO_2Pass;
                            encoder.NERO_2PassPeriod = item.NERO_2PassPeriod;
                            encoder.NERO_Bitrate = item.NERO_Bitrate;
                            encoder.NERO_CustomOptions = item.NERO_CustomOptions;
                            encoder.NERO_HE = item.NERO_HE;
                            encoder.NERO_HEv2 = item.NERO_HEv2;
                            encoder.NERO_HintTrack = item.NERO_HintTrack;
                            encoder.NERO_LC = item.NERO_LC;
                            encoder.NERO_Quality = item.NERO_Quality;
                            encoder.NERO_UseCBR = item.NERO_UseCBR;
                            encoder.NERO_UseCustomOptionsOnly = item.NERO_UseCustomOptionsOnly;
                            encoder.NERO_UseQualityMode = item.NERO_UseQualityMode;
                            encoder.NERO_UseSSE = item.NERO_UseSSE;

                        }
                        else {

                            encoder.NERO_Bitrate = item.EN_Nero_Bitrate;
                        }
                        encoder.EncoderDirectory = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\Encoders\\";
                        encoder.TAGs = GetTag(item.Tag, item.Path);
                        encoder.InputFile = null;
                        bool started = encoder.Start(null, IntPtr.Zero, false);
                        EncodeStart = true;
                        try {
                            Un4seen.Bass.Utils.DecodeAllData(EncodeStream, true);
                        }
                        catch(Exception) { started = false; }
                        // This is the last decode window of the entry; after it, EncodeStart stays
                        // false until the next checked entry reaches a decode.
                        EncodeStart = false;
                        if(started)
                            item.Encoded = 100;
                        encoder.Stop();
                        FreeMixParts(tmpparts);
                        this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new DEL_AddEvent(AddEvent), "Converting File '" + item.Name + " ' With format ' " + item.FromFormat + " 'To Fromat ' " + item.ToFormat + (started ? " ' Completed" : " ' Failed"));
                        if(item.IsVideo) {
                            BassVideo.BASS_Video_Stop(EncodeStream);
                            try {
                                BassVideo.BASS_Video_StreamFree(EncodeStream);
                            }
                            catch(Exception) {}
                        }
                        VideoInConvert = false;
                        encoder.Dispose();
                    }
                    // Set only after every chosen format block of this entry has returned.
                    encodeitemfinished = true;

                    // EncodeStream holds the handle from the entry's last format block, and part
                    // holds the file stream from the last file branch. Both are released once per
                    // entry, after all of its formats.
                    Un4seen.Bass.Bass.BASS_StreamFree(EncodeStream);
                    Un4seen.Bass.Bass.BASS_StreamFree(part);
                }
            }
            // Cleared once every entry in ConvertingItems has been visited.
            IN_encoding = false;
        }

        /// <summary>
        /// Makes a decode stream of a whole file run from start to end seconds (to the file's end
        /// when end is not past start) and hands it back.
        /// </summary>
        private static int TrimStream(int stream, double start, double end)
        {
            // The start is converted from seconds into a byte position for this stream's own
            // format. At 44100 Hz, 2 channels and 16-bit samples, one second is 176,400 bytes, so
            // a start of 10 seconds seeks to byte 1,764,000.
            Bass.BASS_ChannelSetPosition(stream, Bass.BASS_ChannelSeconds2Bytes(stream, start));
            // An end of 0, or any end not after the start, leaves the end position unset. With
            // start 10 and end 25, the end is set at 25 seconds and decoding stops there after 15
            // seconds of audio.
            if (end > start)
                Bass.BASS_ChannelSetPosition(stream, Bass.BASS_ChannelSeconds2Bytes(stream, end), BASSMode.BASS_POS_END);
            // The same handle is returned, not a new stream, so the caller's part and EncodeStream
            // name one stream, and freeing either one frees it.
            return stream;
        }

        /// <summary>
        /// Frees the sources a mix block added to its mixer once the mixer has been read; with
        /// video in the item, each is also stopped and freed through BassVideo, as the blocks do
        /// with their own stream.
        /// </summary>
        private void FreeMixParts(int[] parts)
        {
            // For an entry that is not a mix the array is empty and nothing happens. For a mix,
            // each slot holds the handle made for MixPath at the same index.
            foreach (int source in parts)
            {
                // Bass.BASS_StreamFree is called on every source first, video sources included.
                Bass.BASS_StreamFree(source);
                // item.IsVideo covers the whole entry. Once any mix file, or the entry's own path,
                // was found to be video, every source, audio files too, also goes through the
                // BassVideo stop and free.
                if (item.IsVideo)
                {
                    BassVideo.BASS_Video_Stop(source);
                    BassVideo.BASS_Video_StreamFree(source);
                }
            }
        }

    }
}
