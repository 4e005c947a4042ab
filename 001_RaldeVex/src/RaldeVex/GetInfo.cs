using Un4seen.Bass;
using Un4seen.Bass.AddOn.Cd;
using Un4seen.Bass.AddOn.Tags;
using Un4seen.Bass.AddOn.Video;

namespace RaldeVex
{
    /// <summary>Reads what a queued item shows of its source file.</summary>
    public static class GetInfo
    {
        /// <summary>The next item's ID; Encode_Item reads it and advances it.</summary>
        public static int ID;

        /// <summary>The extension with its dot, e.g. "C:\a\Song.MP3" gives ".MP3".</summary>
        public static string GetFormat(string path)
        {
            return System.IO.Path.GetExtension(path);
        }

        /// <summary>The file name without folder and extension, used as the output name.</summary>
        public static string GetName(string path)
        {
            return System.IO.Path.GetFileNameWithoutExtension(path);
        }

        /// <summary>
        /// Length in seconds from a decode stream of the file (a CD track through BASS CD), or 0
        /// when it cannot be opened.
        /// </summary>
        public static double GetDurition(string path, bool isDrive)
        {
            int stream = isDrive ? BassCd.BASS_CD_StreamCreateFile(path, BASSFlag.BASS_STREAM_DECODE) : Bass.BASS_StreamCreateFile(path, 0, 0, BASSFlag.BASS_STREAM_DECODE);
            if (stream == 0)
                return 0;
            double seconds = Bass.BASS_ChannelBytes2Seconds(stream, Bass.BASS_ChannelGetLength(stream));
            Bass.BASS_StreamFree(stream);
            return seconds;
        }

        /// <summary>Length in seconds of a video file's soundtrack, or 0 when it cannot be opened.</summary>
        public static double GetDuritionVideo(string path)
        {
            int stream = BassVideo.BASS_Video_StreamCreateFile(path, BASSVIDEOFlag.BASS_VIDEO_DEFAULT, BASSFlag.BASS_STREAM_DECODE, null, System.IntPtr.Zero);
            if (stream == 0)
                return 0;
            double seconds = Bass.BASS_ChannelBytes2Seconds(stream, BassVideo.BASS_Video_GetLength(stream));
            BassVideo.BASS_Video_StreamFree(stream);
            return seconds;
        }

        /// <summary>
        /// The file's tags, empty when they cannot be read; a CD track has none to read and gets an
        /// empty Tag.
        /// </summary>
        public static Tag GetTag(string path, bool isDrive)
        {
            if (isDrive)
                return new Tag();
            TAG_INFO info = BassTags.BASS_TAG_GetFromFile(path) ?? new TAG_INFO(path);
            return new Tag
            {
                Album = info.album, Albumartist = info.albumartist, Artist = info.artist, Bitrate = info.bitrate,
                Bpm = info.bpm, Channelinfo = info.channelinfo, Comment = info.comment, Composer = info.composer,
                Copyright = info.copyright, Duration = GetDurition(path, false), Encodedby = info.encodedby,
                Filename = info.filename, Genre = info.genre, Title = info.title, Track = info.track, Year = info.year
            };
        }
    }
}
