/*
 * Records audio from one capture device and input into an MP3, WMA or WAV file, with every setting
 * taken from the command line. Main parses the arguments and passes them to START. START opens the
 * device, creates a paused record channel, attaches an encoder to it, and only then unpauses the
 * channel. Recording runs until Enter is pressed, after which the channel, the encoder and the
 * device are shut down in that order.
 */
using System;
using System.Globalization;
using System.IO;
using Un4seen.Bass;
using Un4seen.Bass.Misc;

namespace Recorder
{
    public class Program
    {
        private static int _recHandle = 0;
        /// <summary>
        /// Kept in a static field so the delegate stays reachable while native code can still call
        /// it, rather than being collected as an unused local.
        /// </summary>
        private static RECORDPROC _myRecProc;
        /// <summary>
        /// Sized for one second of 44100 Hz, two-channel, 16-bit audio; each format branch clears
        /// it before its encoder starts.
        /// </summary>
        private static BASSBuffer monBuffer = new BASSBuffer(1f, 44100, 2, 16);

        public static void Main(string[] args)
        {
            // Arguments are positional: path, format, stereo flag, bitrate, device, input, volume
            // (the input level from 0 to 1, with a dot, e.g. 0.5), name. The marker sequence in the
            // path and name is turned back into spaces, so each value can travel as one argument.
            START(args[0].Replace("&^*&^*#$^$^", " "), args[1], Convert.ToBoolean(args[2]), Convert.ToInt32(args[3]), Convert.ToInt32(args[4]), Convert.ToInt32(args[5]), Convert.ToSingle(args[6], CultureInfo.InvariantCulture), args[7].Replace("&^*&^*#$^$^", " "));
        }

        public static void START(string SavePath, string format, bool Stereo, int bitrate, int device, int input, float vol, string name)
        {
            BassNet.Registration("registration@example.com", "YOUR_REGISTRATION_KEY");
            Bass.BASS_RecordInit(device);
            _myRecProc = new RECORDPROC(MyRecording);
            // Any exception from selecting the input is swallowed, so recording goes on with the
            // device's current input settings.
            try
            {
                Bass.BASS_RecordSetInput(input, BASSInput.BASS_INPUT_ON, vol);
            }
            catch { }
            // For example, Stereo false gives one channel at 44100 Hz. BASS_RECORD_PAUSE keeps
            // data from flowing until BASS_ChannelPlay, so the encoder is attached before the
            // first samples arrive.
            _recHandle = Bass.BASS_RecordStart(44100, (Stereo == true ? 2 : 1), BASSFlag.BASS_RECORD_PAUSE, _myRecProc, IntPtr.Zero);
            try
            {
                Bass.BASS_RecordSetInput(input, BASSInput.BASS_INPUT_ON, vol);
            }
            catch { }
            // Matching is exact and case-sensitive. Any other value records nothing and just frees
            // the device.
            switch (format)
            {
                case "MP3":
                    var lameEncoder = new EncoderLAME(_recHandle);
                    lameEncoder.InputFile = null;
                    // For example, a name of "take 1" gives a file "take 1" plus the encoder's
                    // extension inside SavePath.
                    lameEncoder.OutputFile = Path.Combine(SavePath, name + lameEncoder.DefaultOutputExtension);
                    lameEncoder.LAME_Bitrate = bitrate;
                    lameEncoder.LAME_Mode = EncoderLAME.LAMEMode.Default;
                    lameEncoder.LAME_TargetSampleRate = 44100;
                    lameEncoder.LAME_Quality = EncoderLAME.LAMEQuality.Quality;
                    // Encoder executables are looked for in an Encoders folder beside the running
                    // program.
                    lameEncoder.EncoderDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Encoders");
                    monBuffer.Clear();
                    lameEncoder.Start(null, IntPtr.Zero, false);
                    Bass.BASS_ChannelPlay(_recHandle, false);
                    // This blocks until Enter is pressed, and recording lasts that long. Then the
                    // recording stops and the encoder finishes the file.
                    Console.ReadLine();
                    // The channel is stopped before the encoder, so no data is fed to it while it
                    // finishes the file.
                    Bass.BASS_ChannelStop(_recHandle);
                    lameEncoder.Stop();
                break;
                case "WMA":
                    var wmaEncoder = new EncoderWMA(_recHandle);
                    wmaEncoder.InputFile = null;
                    wmaEncoder.OutputFile = Path.Combine(SavePath, name + wmaEncoder.DefaultOutputExtension);
                    wmaEncoder.WMA_Bitrate = bitrate;
                    monBuffer.Clear();
                    wmaEncoder.Start(null, IntPtr.Zero, false);
                    Bass.BASS_ChannelPlay(_recHandle, false);
                    Console.ReadLine();
                    Bass.BASS_ChannelStop(_recHandle);
                    wmaEncoder.Stop();
                break;
                // WAV has no bitrate setting, so the bitrate argument goes unused in this branch.
                case "WAV":
                    var wavEncoder = new EncoderWAV(_recHandle);
                    wavEncoder.InputFile = null;
                    wavEncoder.OutputFile = Path.Combine(SavePath, name + wavEncoder.DefaultOutputExtension);
                    monBuffer.Clear();
                    wavEncoder.Start(null, IntPtr.Zero, false);
                    Bass.BASS_ChannelPlay(_recHandle, false);
                    Console.ReadLine();
                    Bass.BASS_ChannelStop(_recHandle);
                    wavEncoder.Stop();
                break;
            }
            // Reached on every format path, including unmatched ones, and releases what
            // BASS_RecordInit opened.
            Bass.BASS_RecordFree();
        }

        /// <summary>
        /// Returning true for each chunk keeps the recording running; returning false would end it.
        /// </summary>
        private static bool MyRecording(int handle, IntPtr buffer, int length, IntPtr user)
        {
            return true;
        }
    }
}
