namespace RaldeVex
{
    /// <summary>One path from the media list that matched an advanced search.</summary>
    public class SearchItem
    {
        public string FullPath { get; private set; }

        public SearchItem(string fullPath)
        {
            FullPath = fullPath;
        }
    }

    /// <summary>One source file of a mix.</summary>
    public class MixItem
    {
        public string Path { get; private set; }
        public bool IsVideo { get; private set; }

        public MixItem(string path, bool isVideo)
        {
            Path = path;
            IsVideo = isVideo;
        }
    }

    /// <summary>The tags of a file, as the tag editor shows them and the encoders write them.</summary>
    public class Tag
    {
        public string Album { get; set; }
        public string Albumartist { get; set; }
        public string Artist { get; set; }
        public int Bitrate { get; set; }
        public string Bpm { get; set; }
        public string Channelinfo { get; set; }
        public string Comment { get; set; }
        public string Composer { get; set; }
        public string Copyright { get; set; }
        public double Duration { get; set; }
        public string Encodedby { get; set; }
        public string Filename { get; set; }
        public string Genre { get; set; }
        public string Title { get; set; }
        public string Track { get; set; }
        public string Year { get; set; }
    }

    /// <summary>Option sets an item can keep for an encoder.</summary>
    public class Encode_type
    {
        public class Enc_Option_MP3
        {
        }
    }
}
