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
                Recorder.Program.Main(new[] { folder.Replace(" ", "&^*&^*#$^$^"), "MP3", "False", "128", "0", "0", "1", "my&^*&^*#$^$^take" });

                byte[] header = new byte[44];
                using (var file = new FileStream(Path.Combine(folder, "my take.mp3"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    file.Read(header, 0, 44);
                Assert.Equal("RIFF", System.Text.Encoding.ASCII.GetString(header, 0, 4));
                Assert.Equal(1, BitConverter.ToInt16(header, 22));
            }
            finally
            {
                Console.SetIn(stdin);
            }
        }
    }
}
