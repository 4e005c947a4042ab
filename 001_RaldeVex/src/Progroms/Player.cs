using Un4seen.Bass;
using Un4seen.Bass.AddOn.Cd;

namespace Progroms
{
    /// <summary>The formats a queued item can be converted to.</summary>
    public enum Format { mp3, wma, ogg, flac, aacplus, faac, mpc, mp2, wav, wv, neroaac }

    /// <summary>Starts BASS output.</summary>
    public static class INIT
    {
        /// <summary>Initialises output on the device, or on the default device for -1.</summary>
        public static bool inalize(int device)
        {
            return Bass.BASS_Init(device, 44100, BASSInit.BASS_DEVICE_DEFAULT, System.IntPtr.Zero);
        }
    }

    /// <summary>Plays a queued item's source on the output device.</summary>
    public static class Player
    {
        /// <summary>Opens the file (a CD track through BASS CD) as a playable channel; 0 on failure.</summary>
        public static int init(string path, bool isDrive)
        {
            return isDrive ? BassCd.BASS_CD_StreamCreateFile(path, BASSFlag.BASS_DEFAULT) : Bass.BASS_StreamCreateFile(path, 0, 0, BASSFlag.BASS_DEFAULT);
        }

        public static bool Play(int handle)
        {
            return Bass.BASS_ChannelPlay(handle, false);
        }

        public static bool Pause(int handle)
        {
            return Bass.BASS_ChannelPause(handle);
        }

        public static bool Free(int handle)
        {
            return Bass.BASS_StreamFree(handle);
        }
    }
}
