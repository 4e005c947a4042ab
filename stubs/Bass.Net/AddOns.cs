// Stand-in for Bass.Net's add-on classes (not the real library). The mixer sums 16-bit decode
// channels and the tag reader reads a RIFF WAVE file's LIST/INFO tags; the other add-ons (CD,
// video, WMA, FLAC, ...) are not rebuilt and answer as an engine with no such media would. The
// extension lists are each format's usual file extensions.
using System;
using System.Collections.Generic;

namespace Un4seen.Bass.AddOn.Mix
{
    public static class BassMix
    {
        /// <summary>A decode channel that plays the sum of the channels added to it.</summary>
        public static int BASS_Mixer_StreamCreate(int freq, int chans, BASSFlag flags)
        {
            if (chans < 1) return 0;
            return Bass.Add(new Channel { Rate = freq, Chans = chans, Flags = flags, Data = new byte[0] });
        }

        /// <summary>Adds what is left of a 16-bit channel, its channels spread over the mixer's.</summary>
        public static bool BASS_Mixer_StreamAddChannel(int handle, int channel, BASSFlag flags)
        {
            // The sum is computed once, here, from the source's unread samples, and only 16-bit
            // sources are accepted, while the flags are ignored. BASSmix instead mixes its sources
            // while the mixer is being read, and it accepts other sample formats.
            var mixer = Bass.Get(handle);
            var source = Bass.Get(channel);
            if (mixer == null || source == null || source.Data == null || source.Bits != 16) return false;
            long frames = (source.Data.Length - source.Position) / source.BlockAlign;
            var data = new byte[Math.Max(mixer.Data.Length, frames * mixer.BlockAlign)];
            Array.Copy(mixer.Data, data, mixer.Data.Length);
            for (long f = 0; f < frames; f++)
                for (int c = 0; c < mixer.Chans; c++)
                {
                    long to = f * mixer.BlockAlign + c * 2;
                    long from = source.Position + f * source.BlockAlign + (c % source.Chans) * 2;
                    int sum = BitConverter.ToInt16(data, (int)to) + BitConverter.ToInt16(source.Data, (int)from);
                    short clipped = (short)Math.Max(short.MinValue, Math.Min(short.MaxValue, sum));
                    data[to] = (byte)clipped;
                    data[to + 1] = (byte)(clipped >> 8);
                }
            mixer.Data = data;
            return true;
        }
    }
}

namespace Un4seen.Bass.AddOn.Tags
{
    public class TAG_INFO
    {
        public string album = "", albumartist = "", artist = "", bpm = "", channelinfo = "", comment = "", composer = "",
            copyright = "", encodedby = "", filename = "", genre = "", title = "", track = "", year = "";
        public int bitrate;
        public double duration;
        public TAG_INFO() { }
        /// <summary>The file's tags as BassTags.BASS_TAG_GetFromFile reads them; empty when it cannot.</summary>
        public TAG_INFO(string filename)
        {
            this.filename = filename;
            TAG_INFO read = BassTags.BASS_TAG_GetFromFile(filename);
            if (read == null) return;
            title = read.title; artist = read.artist; album = read.album; year = read.year;
            comment = read.comment; genre = read.genre; track = read.track;
        }
    }

    public static class BassTags
    {
        /// <summary>The LIST/INFO tags of a RIFF WAVE file; null when it cannot be read as one.</summary>
        public static TAG_INFO BASS_TAG_GetFromFile(string file)
        {
            byte[] bytes;
            try { bytes = System.IO.File.ReadAllBytes(file); }
            catch (Exception) { return null; }
            TAG_INFO tags = Wave.ReadInfo(bytes);
            if (tags != null) tags.filename = file;
            return tags;
        }
    }
}

namespace Un4seen.Bass.AddOn.Video
{
    [Flags]
    public enum BASSVIDEOFlag { BASS_VIDEO_DEFAULT = 0 }

    public class BASS_VIDEO_INFO
    {
        public int AvgTimePerFrame, Width, Height;
    }

    public static class BassVideo
    {
        public static string SupportedStreamExtensions = "*.avi;*.mpg;*.mpeg;*.wmv;*.asf;*.mov;*.mp4;*.flv;*.vob;*.dv;*.m1v;*.dvr-ms;*.mpe;*.rm;*.ram";
        public static bool BASS_Video_Init() { return false; }
        public static bool BASS_Video_Free() { return false; }
        /// <summary>
        /// Always 0, a failed open, whereas BASS Video opens the file. GetDuritionVideo therefore
        /// gives 0 for every video in this stub.
        /// </summary>
        public static int BASS_Video_StreamCreateFile(string file, BASSVIDEOFlag videoFlags, BASSFlag flags, object proc, IntPtr user) { return 0; }
        public static int BASS_Video_EncodeAudio(string file, BASSFlag flags, object proc, object user, IntPtr win) { return 0; }
        public static BASS_VIDEO_INFO BASS_Video_GetInfo(int handle) { return null; }
        public static bool BASS_Video_Play(int handle, bool restart) { return false; }
        public static bool BASS_Video_Stop(int handle) { return false; }
        public static bool BASS_Video_StreamFree(int handle) { return false; }
        public static long BASS_Video_GetLength(int handle) { return -1; }
        public static long BASS_Video_GetPosition(int handle) { return -1; }
    }
}

namespace Un4seen.Bass.AddOn.Cd
{
    public class BASS_CD_INFO
    {
        public char DriveLetter;
    }

    public static class BassCd
    {
        public static string SupportedStreamExtensions = "*.cda";
        /// <summary>
        /// Always 0 drives, with -1 tracks and a null info below, whereas BASS CD reports the real
        /// drives. A DriveItem built on this stub has TotalTracks 0 and TotalSecends 0.
        /// </summary>
        public static int BASS_CD_GetDriveCount() { return 0; }
        public static int BASS_CD_StreamCreateFile(string file, BASSFlag flags) { return 0; }
        public static BASS_CD_INFO BASS_CD_GetInfo(int drive) { return null; }
        public static int BASS_CD_GetTracks(int drive) { return -1; }
        public static double BASS_CD_GetTrackLengthSeconds(int drive, int track) { return -1; }
    }
}

namespace Un4seen.Bass.AddOn.Wma { public static class BassWma { public static string SupportedStreamExtensions = "*.wma;*.wmv"; } }
namespace Un4seen.Bass.AddOn.Flac { public static class BassFlac { public static string SupportedStreamExtensions = "*.flac;*.oga"; } }
namespace Un4seen.Bass.AddOn.Ape { public static class BassApe { public static string SupportedStreamExtensions = "*.ape;*.apl"; } }
namespace Un4seen.Bass.AddOn.Mpc { public static class BassMpc { public static string SupportedStreamExtensions = "*.mpc;*.mpp;*.mp+"; } }
namespace Un4seen.Bass.AddOn.Ofr { public static class BassOfr { public static string SupportedStreamExtensions = "*.ofr;*.ofs"; } }
namespace Un4seen.Bass.AddOn.Spx { public static class BassSpx { public static string SupportedStreamExtensions = "*.spx"; } }
namespace Un4seen.Bass.AddOn.Tta { public static class BassTta { public static string SupportedStreamExtensions = "*.tta"; } }
namespace Un4seen.Bass.AddOn.Wv { public static class BassWv { public static string SupportedStreamExtensions = "*.wv"; } }
namespace Un4seen.Bass.AddOn.Midi { public static class BassMidi { public static string SupportedStreamExtensions = "*.midi;*.mid;*.rmi;*.kar"; } }

// Add-ons whose namespaces the converter imports and whose members it does not call.
namespace Un4seen.Bass.AddOn.Fx { public static class BassFx { } }
namespace Un4seen.Bass.AddOn.Alac { public static class BassAlac { } }
namespace Un4seen.Bass.AddOn.Aac { public static class BassAac { } }
namespace Un4seen.Bass.AddOn.Opus { public static class BassOpus { } }
namespace Un4seen.Bass.AddOn.Enc { public static class BassEnc { } }
namespace Un4seen.Bass.AddOn.EncOpus { public static class BassEnc_Opus { } }
namespace Un4seen.BassAsio { public static class BassAsio { } }
namespace Un4seen.BassWasapi { public static class BassWasapi { } }
