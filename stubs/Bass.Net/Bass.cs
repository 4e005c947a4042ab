// Stand-in for the BASS audio engine and Bass.Net (not the real library): one playback and one
// recording device, RIFF WAVE files as streams, silent 16-bit PCM from the recording device in
// real time. No codec, no sound output. Only what the converter and the recorder call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using Un4seen.Bass.AddOn.Tags;

namespace Un4seen.Bass
{
    [Flags]
    public enum BASSFlag { BASS_DEFAULT = 0, BASS_RECORD_PAUSE = 0x8000, BASS_STREAM_DECODE = 0x200000 }
    public enum BASSActive { BASS_ACTIVE_STOPPED = 0, BASS_ACTIVE_PLAYING = 1, BASS_ACTIVE_STALLED = 2, BASS_ACTIVE_PAUSED = 3 }
    public enum BASSAttribute { BASS_ATTRIB_VOL = 2 }
    [Flags]
    public enum BASSInit { BASS_DEVICE_DEFAULT = 0 }
    [Flags]
    public enum BASSInput { BASS_INPUT_NONE = 0, BASS_INPUT_OFF = 0x10000, BASS_INPUT_ON = 0x20000 }
    public enum BASSInputType { BASS_INPUT_TYPE_UNDEF = 0, BASS_INPUT_TYPE_MIC = 0x10000000 }
    public enum BASSMode { BASS_POS_BYTES = 0, BASS_POS_END = 0x10 }
    public enum BASSError { BASS_OK = 0, BASS_ERROR_FILEOPEN = 2, BASS_ERROR_HANDLE = 5, BASS_ERROR_INIT = 8, BASS_ERROR_ILLPARAM = 20, BASS_ERROR_DEVICE = 23, BASS_ERROR_FILEFORM = 41, BASS_ERROR_NOTAVAIL = 37 }

    public delegate bool RECORDPROC(int handle, IntPtr buffer, int length, IntPtr user);

    public class BASS_DEVICEINFO
    {
        public string name;
        public string driver;
        public override string ToString() { return name; }
    }

    public static class BassNet
    {
        /// <summary>
        /// Empty here, so the e-mail and key are dropped, whereas the real Bass.Net uses them to
        /// register the library.
        /// </summary>
        public static void Registration(string eMail, string registrationKey) { }
    }

    /// <summary>A stream or recording channel: 16-bit (or the file's) PCM at Rate and Chans.</summary>
    internal class Channel
    {
        public int Rate, Chans, Bits = 16;
        public short FormatTag = 1;
        public BASSFlag Flags;
        public byte[] Data;
        public long Position;
        public long End = long.MaxValue;
        public BASSActive State = BASSActive.BASS_ACTIVE_STOPPED;
        public RECORDPROC Proc;
        public IntPtr User;
        public DateTime PlayedAt;
        public long PlayedFrom;
        public readonly List<Action<byte[], int>> Sinks = new List<Action<byte[], int>>();

        public int BlockAlign { get { return Chans * Bits / 8; } }
        public int BytesPerSecond { get { return Rate * BlockAlign; } }
        public bool Decode { get { return (Flags & BASSFlag.BASS_STREAM_DECODE) != 0; } }
        public long Length { get { return Data != null ? Data.Length : Position; } }

        /// <summary>Where a playing file stream is, by the time since it was started.</summary>
        public long Now()
        {
            if (Data != null && !Decode && State == BASSActive.BASS_ACTIVE_PLAYING)
            {
                long pos = PlayedFrom + (long)((DateTime.UtcNow - PlayedAt).TotalSeconds * BytesPerSecond);
                pos -= pos % BlockAlign;
                if (pos >= Data.Length) { pos = Data.Length; State = BASSActive.BASS_ACTIVE_STOPPED; }
                Position = pos;
            }
            return Position;
        }

        /// <summary>
        /// Reads up to count bytes of a decode stream, up to its end position, and hands them to
        /// the encoders on it.
        /// </summary>
        public int Read(int count)
        {
            int n = (int)Math.Min(count, Math.Min(Data.Length, End) - Position);
            if (n <= 0) return 0;
            var block = new byte[n];
            Array.Copy(Data, Position, block, 0, n);
            Position += n;
            Deliver(block, n);
            return n;
        }

        public void Deliver(byte[] block, int n)
        {
            Action<byte[], int>[] sinks;
            lock (Sinks) sinks = Sinks.ToArray();
            foreach (var sink in sinks) sink(block, n);
        }

        /// <summary>Delivers silence in real time while the recording channel plays.</summary>
        public void Record()
        {
            var started = DateTime.UtcNow;
            long delivered = 0;
            while (State == BASSActive.BASS_ACTIVE_PLAYING)
            {
                Thread.Sleep(20);
                long due = (long)((DateTime.UtcNow - started).TotalSeconds * BytesPerSecond);
                due -= due % BlockAlign;
                int n = (int)(due - delivered);
                if (n <= 0) continue;
                var block = new byte[n];
                delivered += n;
                Position = delivered;
                if (Proc != null)
                {
                    var pinned = System.Runtime.InteropServices.GCHandle.Alloc(block, System.Runtime.InteropServices.GCHandleType.Pinned);
                    bool go;
                    try { go = Proc(0, pinned.AddrOfPinnedObject(), n, User); }
                    finally { pinned.Free(); }
                    if (!go) State = BASSActive.BASS_ACTIVE_STOPPED;
                }
                Deliver(block, n);
            }
        }
    }

    public sealed class Bass
    {
        /// <summary>
        /// The list names MP3, MP2, MP1, OGG and AIFF, yet BASS_StreamCreateFile in this stub opens
        /// only RIFF WAVE files, while real BASS decodes those formats as well.
        /// </summary>
        public static string SupportedStreamExtensions = "*.wav;*.aif;*.aiff;*.mp3;*.mp2;*.mp1;*.ogg";

        private static readonly Dictionary<int, Channel> channels = new Dictionary<int, Channel>();
        private static int nextHandle = 1;
        private static BASSError error;
        private static bool initialised;
        private static float inputVolume = 1f;

        internal static Channel Get(int handle)
        {
            lock (channels)
            {
                Channel c;
                if (channels.TryGetValue(handle, out c)) { error = BASSError.BASS_OK; return c; }
            }
            error = BASSError.BASS_ERROR_HANDLE;
            return null;
        }

        internal static int Add(Channel channel)
        {
            lock (channels)
            {
                int handle = nextHandle++;
                channels[handle] = channel;
                error = BASSError.BASS_OK;
                return handle;
            }
        }

        private static bool Fail(BASSError code) { error = code; return false; }

        public static BASSError BASS_ErrorGetCode() { return error; }

        // Device 0 is "no sound", device 1 the stand-in playback device; -1 picks device 1.
        public static int BASS_GetDeviceCount() { return 2; }

        public static BASS_DEVICEINFO BASS_GetDeviceInfo(int device)
        {
            if (device == 0) return new BASS_DEVICEINFO { name = "No sound", driver = "" };
            if (device == 1) return new BASS_DEVICEINFO { name = "Stand-in playback device", driver = "stand-in" };
            Fail(BASSError.BASS_ERROR_DEVICE);
            return null;
        }

        public static bool BASS_Init(int device, int freq, BASSInit flags, IntPtr win, Guid? clsid = null)
        {
            // freq, flags, win and clsid are ignored, and a repeated call succeeds again, unlike
            // real BASS, which fails a second initialisation of the same device with
            // BASS_ERROR_ALREADY.
            if (device < -1 || device > 1) return Fail(BASSError.BASS_ERROR_DEVICE);
            initialised = true;
            error = BASSError.BASS_OK;
            return true;
        }

        /// <summary>
        /// Always fails with BASS_ERROR_FILEOPEN and handle 0, so no add-on is ever loaded, whereas
        /// real BASS loads the plugin file and returns its handle.
        /// </summary>
        public static int BASS_PluginLoad(string file) { Fail(BASSError.BASS_ERROR_FILEOPEN); return 0; }
        /// <summary>
        /// Always fails with BASS_ERROR_HANDLE, since this stub never hands out a plugin handle.
        /// </summary>
        public static bool BASS_PluginFree(int handle) { return Fail(BASSError.BASS_ERROR_HANDLE); }

        /// <summary>
        /// Opens a RIFF WAVE file, or the part of it from offset on (length 0: to its end), as a
        /// stream; anything else, or a negative offset or length, fails with handle 0.
        /// </summary>
        public static int BASS_StreamCreateFile(string file, long offset, long length, BASSFlag flags)
        {
            if (offset < 0 || length < 0) { Fail(BASSError.BASS_ERROR_ILLPARAM); return 0; }
            if (!initialised && (flags & BASSFlag.BASS_STREAM_DECODE) == 0) { Fail(BASSError.BASS_ERROR_INIT); return 0; }
            byte[] bytes;
            try { bytes = File.ReadAllBytes(file); }
            catch (Exception) { Fail(BASSError.BASS_ERROR_FILEOPEN); return 0; }
            long end = length > 0 ? Math.Min(bytes.Length, offset + length) : bytes.Length;
            var channel = Wave.Parse(bytes, (int)Math.Min(offset, bytes.Length), (int)end);
            if (channel == null) { Fail(BASSError.BASS_ERROR_FILEFORM); return 0; }
            channel.Flags = flags;
            return Add(channel);
        }

        public static bool BASS_StreamFree(int handle)
        {
            var c = Get(handle);
            if (c == null) return false;
            c.State = BASSActive.BASS_ACTIVE_STOPPED;
            lock (channels) channels.Remove(handle);
            return true;
        }

        public static bool BASS_ChannelPlay(int handle, bool restart)
        {
            var c = Get(handle);
            if (c == null) return false;
            // A decode stream fails here with BASS_ERROR_NOTAVAIL, where real BASS reports
            // BASS_ERROR_DECODE.
            if (c.Data != null && c.Decode) return Fail(BASSError.BASS_ERROR_NOTAVAIL);
            if (c.State == BASSActive.BASS_ACTIVE_PLAYING) return true;
            if (c.Data != null)
            {
                if (restart || c.Position >= c.Data.Length) c.Position = 0;
                c.PlayedFrom = c.Position;
                c.PlayedAt = DateTime.UtcNow;
                c.State = BASSActive.BASS_ACTIVE_PLAYING;
                return true;
            }
            c.State = BASSActive.BASS_ACTIVE_PLAYING;
            new Thread(c.Record) { IsBackground = true }.Start();
            return true;
        }

        public static bool BASS_ChannelPause(int handle)
        {
            var c = Get(handle);
            if (c == null) return false;
            c.Now();
            // A channel that is not playing fails with BASS_ERROR_NOTAVAIL here, where real BASS
            // reports BASS_ERROR_NOPLAY.
            if (c.State != BASSActive.BASS_ACTIVE_PLAYING) return Fail(BASSError.BASS_ERROR_NOTAVAIL);
            c.State = BASSActive.BASS_ACTIVE_PAUSED;
            return true;
        }

        public static bool BASS_ChannelStop(int handle)
        {
            var c = Get(handle);
            if (c == null) return false;
            c.Now();
            c.State = BASSActive.BASS_ACTIVE_STOPPED;
            return true;
        }

        public static BASSActive BASS_ChannelIsActive(int handle)
        {
            var c = Get(handle);
            if (c == null) return BASSActive.BASS_ACTIVE_STOPPED;
            c.Now();
            return c.State;
        }

        public static long BASS_ChannelGetLength(int handle) { return BASS_ChannelGetLength(handle, BASSMode.BASS_POS_BYTES); }
        public static long BASS_ChannelGetLength(int handle, BASSMode mode)
        {
            var c = Get(handle);
            return c == null ? -1 : c.Length;
        }

        public static long BASS_ChannelGetPosition(int handle) { return BASS_ChannelGetPosition(handle, BASSMode.BASS_POS_BYTES); }
        public static long BASS_ChannelGetPosition(int handle, BASSMode mode)
        {
            var c = Get(handle);
            return c == null ? -1 : c.Now();
        }

        public static bool BASS_ChannelSetPosition(int handle, double seconds) { return BASS_ChannelSetPosition(handle, BASS_ChannelSeconds2Bytes(handle, seconds)); }
        public static bool BASS_ChannelSetPosition(int handle, long pos) { return BASS_ChannelSetPosition(handle, pos, BASSMode.BASS_POS_BYTES); }
        /// <summary>Moves a stream to pos, or with BASS_POS_END makes a decode stream end there.</summary>
        public static bool BASS_ChannelSetPosition(int handle, long pos, BASSMode mode)
        {
            var c = Get(handle);
            if (c == null) return false;
            if (c.Data == null || pos < 0 || pos > c.Data.Length) return Fail(BASSError.BASS_ERROR_ILLPARAM);
            if (mode == BASSMode.BASS_POS_END) { c.End = pos - pos % c.BlockAlign; return true; }
            c.Position = pos - pos % c.BlockAlign;
            c.PlayedFrom = c.Position;
            c.PlayedAt = DateTime.UtcNow;
            return true;
        }

        public static double BASS_ChannelBytes2Seconds(int handle, long pos)
        {
            var c = Get(handle);
            return c == null || pos < 0 ? -1 : (double)pos / c.BytesPerSecond;
        }

        public static long BASS_ChannelSeconds2Bytes(int handle, double pos)
        {
            var c = Get(handle);
            if (c == null || pos < 0) return -1;
            long bytes = (long)(pos * c.BytesPerSecond);
            return bytes - bytes % c.BlockAlign;
        }

        // Nothing is heard from the stand-in device, so setting or sliding the volume only checks
        // the handle.
        public static bool BASS_ChannelSetAttribute(int handle, BASSAttribute attrib, float value)
        {
            return Get(handle) != null;
        }

        public static bool BASS_ChannelSlideAttribute(int handle, BASSAttribute attrib, float value, int time)
        {
            return Get(handle) != null;
        }

        // Recording: one stand-in device (0, or -1 for the default) with one input.
        public static bool BASS_RecordInit(int device)
        {
            if (device < -1 || device > 0) return Fail(BASSError.BASS_ERROR_DEVICE);
            error = BASSError.BASS_OK;
            return true;
        }

        public static BASS_DEVICEINFO BASS_RecordGetDeviceInfo(int device)
        {
            if (device == 0) return new BASS_DEVICEINFO { name = "Stand-in recording device", driver = "stand-in" };
            Fail(BASSError.BASS_ERROR_DEVICE);
            return null;
        }

        public static BASS_DEVICEINFO[] BASS_RecordGetDeviceInfos() { return new[] { BASS_RecordGetDeviceInfo(0) }; }

        public static string BASS_RecordGetInputName(int input) { return input == 0 ? "Stand-in input" : null; }

        public static BASSInputType BASS_RecordGetInputType(int input) { return input == 0 ? BASSInputType.BASS_INPUT_TYPE_MIC : BASSInputType.BASS_INPUT_TYPE_UNDEF; }

        public static int BASS_RecordGetInput(int input, ref float volume)
        {
            if (input != 0) { Fail(BASSError.BASS_ERROR_ILLPARAM); return -1; }
            volume = inputVolume;
            return (int)BASSInputType.BASS_INPUT_TYPE_MIC;
        }

        public static bool BASS_RecordSetInput(int input, BASSInput setting, float volume)
        {
            // setting is ignored, so BASS_INPUT_OFF does not switch the input off as it does in
            // real BASS, and only the volume is kept.
            if (input != 0) return Fail(BASSError.BASS_ERROR_ILLPARAM);
            if (volume >= 0) inputVolume = Math.Min(1f, volume);
            error = BASSError.BASS_OK;
            return true;
        }

        /// <summary>Frees the recording device, and with it every recording channel.</summary>
        public static bool BASS_RecordFree()
        {
            lock (channels)
                foreach (var handle in new List<int>(channels.Keys))
                    if (channels[handle].Data == null)
                    {
                        channels[handle].State = BASSActive.BASS_ACTIVE_STOPPED;
                        channels.Remove(handle);
                    }
            error = BASSError.BASS_OK;
            return true;
        }

        /// <summary>Starts recording; with BASS_RECORD_PAUSE it waits for BASS_ChannelPlay.</summary>
        public static int BASS_RecordStart(int freq, int chans, BASSFlag flags, RECORDPROC proc, IntPtr user)
        {
            // Nothing checks that BASS_RecordInit was called, so this succeeds without it, unlike
            // real BASS, which fails with BASS_ERROR_INIT. freq and chans are taken as given.
            var handle = Add(new Channel { Rate = freq, Chans = chans, Flags = flags, Proc = proc, User = user });
            if ((flags & BASSFlag.BASS_RECORD_PAUSE) == 0) BASS_ChannelPlay(handle, false);
            return handle;
        }
    }

    public static class Utils
    {
        /// <summary>Reads a decode channel to its end, so the encoders on it get all of it.</summary>
        public static void DecodeAllData(int handle, bool autoFree)
        {
            var c = Bass.Get(handle);
            if (c == null || c.Data == null) return;
            while (c.Read(65536) > 0) { }
            if (autoFree) Bass.BASS_StreamFree(handle);
        }
    }

    /// <summary>RIFF WAVE reading and writing.</summary>
    internal static class Wave
    {
        /// <summary>
        /// Hands each chunk from p to end to visit (id, body offset, size as written) until visit
        /// answers false.
        /// </summary>
        private static void Walk(byte[] b, int p, int end, Func<string, int, int, bool> visit)
        {
            while (p + 8 <= end)
            {
                int size = BitConverter.ToInt32(b, p + 4);
                if (!visit(ReadTag(b, p), p + 8, size) || size < 0) return;
                p += 8 + size + (size & 1);
            }
        }

        private static bool IsWave(byte[] b, int start, int end)
        {
            return end - start >= 12 && ReadTag(b, start) == "RIFF" && ReadTag(b, start + 8) == "WAVE";
        }

        public static Channel Parse(byte[] b, int start, int end)
        {
            if (!IsWave(b, start, end)) return null;
            Channel c = null, found = null;
            Walk(b, start + 12, end, (id, body, size) =>
            {
                if (id == "fmt " && body + 16 <= end)
                    c = new Channel { FormatTag = BitConverter.ToInt16(b, body), Chans = BitConverter.ToInt16(b, body + 2), Rate = BitConverter.ToInt32(b, body + 4), Bits = BitConverter.ToInt16(b, body + 14) };
                else if (id == "data" && c != null && c.Chans > 0 && c.Bits > 0)
                {
                    int n = Math.Max(0, Math.Min(size, end - body));
                    n -= n % c.BlockAlign;
                    c.Data = new byte[n];
                    Array.Copy(b, body, c.Data, 0, n);
                    found = c;
                    return false;
                }
                return true;
            });
            return found;
        }

        // The LIST/INFO ids of title, artist, album, year, comment, genre and track.
        private static readonly string[] InfoIds = { "INAM", "IART", "IPRD", "ICRD", "ICMT", "IGNR", "ITRK" };

        /// <summary>The LIST/INFO tags of a RIFF WAVE file, or null when the bytes are not one.</summary>
        public static TAG_INFO ReadInfo(byte[] b)
        {
            if (!IsWave(b, 0, b.Length)) return null;
            var found = new Dictionary<string, string>();
            Walk(b, 12, b.Length, (id, body, size) =>
            {
                if (id == "LIST" && size >= 4 && body + 4 <= b.Length && ReadTag(b, body) == "INFO")
                    Walk(b, body + 4, Math.Min(b.Length, body + size), (tag, text, length) =>
                    {
                        found[tag] = Encoding.UTF8.GetString(b, text, Math.Max(0, Math.Min(length, b.Length - text))).TrimEnd('\0');
                        return true;
                    });
                return true;
            });
            string[] v = new string[InfoIds.Length];
            for (int i = 0; i < v.Length; i++)
                if (!found.TryGetValue(InfoIds[i], out v[i])) v[i] = "";
            return new TAG_INFO { title = v[0], artist = v[1], album = v[2], year = v[3], comment = v[4], genre = v[5], track = v[6] };
        }

        /// <summary>A LIST/INFO chunk of the tags that are set; no bytes when none is.</summary>
        public static byte[] InfoChunk(TAG_INFO tags)
        {
            if (tags == null) return new byte[0];
            string[] v = { tags.title, tags.artist, tags.album, tags.year, tags.comment, tags.genre, tags.track };
            var s = new MemoryStream();
            var w = new BinaryWriter(s);
            w.Write(Encoding.ASCII.GetBytes("LIST\0\0\0\0INFO"));
            for (int i = 0; i < v.Length; i++)
            {
                if (string.IsNullOrEmpty(v[i])) continue;
                byte[] text = Encoding.UTF8.GetBytes(v[i] + "\0");
                w.Write(Encoding.ASCII.GetBytes(InfoIds[i]));
                w.Write(text.Length);
                w.Write(text);
                if (text.Length % 2 == 1) w.Write((byte)0);
            }
            if (s.Length == 12) return new byte[0];
            s.Position = 4;
            w.Write((int)s.Length - 8);
            return s.ToArray();
        }

        private static string ReadTag(byte[] b, int p) { return System.Text.Encoding.ASCII.GetString(b, p, 4); }

        /// <summary>
        /// Writes the header for dataLength bytes of PCM: 44 bytes, plus the info chunk (from
        /// InfoChunk) between the format and the data.
        /// </summary>
        public static void WriteHeader(Stream s, short formatTag, int rate, int chans, int bits, long dataLength, byte[] info)
        {
            var w = new BinaryWriter(s);
            s.Position = 0;
            w.Write(System.Text.Encoding.ASCII.GetBytes("RIFF"));
            w.Write((int)(36 + info.Length + dataLength));
            w.Write(System.Text.Encoding.ASCII.GetBytes("WAVEfmt "));
            w.Write(16);
            w.Write(formatTag);
            w.Write((short)chans);
            w.Write(rate);
            w.Write(rate * chans * bits / 8);
            w.Write((short)(chans * bits / 8));
            w.Write((short)bits);
            w.Write(info);
            w.Write(System.Text.Encoding.ASCII.GetBytes("data"));
            w.Write((int)dataLength);
            w.Flush();
        }
    }
}
