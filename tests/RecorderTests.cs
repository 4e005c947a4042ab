/*
 * Runs the recorder's Main with Console.In swapped for a reader that answers after 300 ms. It then
 * checks that the finished file is a mono WAVE file with a complete header and that the input
 * level was set.
 */
using System;
using System.IO;
using System.Threading;
using Xunit;

namespace Tests
{
    public class RecorderTests
    {
        // Stands for the user who presses Enter after a short while.
        class EnterLater : TextReader
        {
            /// <summary>
            /// Console input ends the recording, so this delay sets its length.
            /// </summary>
            public override string ReadLine() { Thread.Sleep(300); return ""; }
        }

        [Fact]
        public void RecordsFromTheDeviceIntoTheNamedFileWithTheChannelsAsked()
        {
            string folder = Path.Combine(Path.GetTempPath(), "rec " + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var stdin = Console.In;
            try
            {
                Console.SetIn(new EnterLater());
                // Spaces in the folder and name travel as the token shown and come back as spaces
                // in the file's path.
                Recorder.Program.Main(new[] { folder.Replace(" ", "&^*&^*#$^$^"), "MP3", "False", "128", "0", "0", "0.5", "my&^*&^*#$^$^take" });

                // Once Enter is pressed the file is finished: closed, and no longer growing.
                byte[] file = File.ReadAllBytes(Path.Combine(folder, "my take.mp3"));
                // A length that still changes after this pause would mean the file is still being
                // written.
                Thread.Sleep(200);
                Assert.Equal(file.Length, new FileInfo(Path.Combine(folder, "my take.mp3")).Length);
                Assert.Equal("RIFF", System.Text.Encoding.ASCII.GetString(file, 0, 4));
                // Offset 22 of the header holds the channel count.
                Assert.Equal(1, BitConverter.ToInt16(file, 22));
                // Offset 40 holds the data size, which fills the rest of the file after a 44-byte
                // header.
                Assert.Equal(file.Length - 44, BitConverter.ToInt32(file, 40));
                float level = 0;
                Un4seen.Bass.Bass.BASS_RecordGetInput(0, ref level);
                Assert.Equal(0.5f, level);
            }
            finally
            {
                // Restored even on failure so later tests read the real console.
                Console.SetIn(stdin);
            }
        }
    }
}
