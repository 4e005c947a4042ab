using System;
using System.IO;
using Converter;
using Progroms;
using RaldeVex;
using Un4seen.Bass;
using Xunit;

namespace Tests
{
    public class ConverterTests
    {
        // A silent 16-bit PCM RIFF WAVE file of the given length.
        static string Wave(double seconds, int rate = 44100, short chans = 2)
        {
            string path = Path.Combine(Path.GetTempPath(), "Song " + Guid.NewGuid().ToString("N") + ".wav");
            int data = (int)(seconds * rate) * chans * 2;
            using (var w = new BinaryWriter(File.Create(path)))
            {
                w.Write("RIFF".ToCharArray()); w.Write(36 + data); w.Write("WAVEfmt ".ToCharArray()); w.Write(16);
                w.Write((short)1); w.Write(chans); w.Write(rate); w.Write(rate * chans * 2); w.Write((short)(chans * 2)); w.Write((short)16);
                w.Write("data".ToCharArray()); w.Write(data); w.Write(new byte[data]);
            }
            return path;
        }

        [Fact]
        public void ItemFromAWaveFileGetsItsNameFormatAndDuration()
        {
            string path = Wave(2.5);
            var item = new Encode_Item(path, false);

            Assert.Equal(Path.GetFileNameWithoutExtension(path), item.Name);
            Assert.Equal(item.Name, item.ToName);
            Assert.Equal(".wav", item.FromFormat);
            Assert.False(item.IsVideo);
            Assert.Equal(2.5, item.Durition, 3);
            Assert.Equal("00:02", item.DuritionF.ToString());
        }

        [Fact]
        public void ItemsTakeDistinctIdsAndAnUnreadableFileHasNoDuration()
        {
            var first = new Encode_Item(Wave(0.1), false);
            var other = new Encode_Item("/no/such/file.mp3", false);

            Assert.Equal(first.ID + 1, other.ID);
            Assert.Equal(0, other.Durition);
            Assert.Equal(".mp3", other.FromFormat);
        }

        [Fact]
        public void PlayerPlaysPausesAndFreesAnItem()
        {
            INIT.inalize(-1);
            int handle = Player.init(Wave(5), false);
            Assert.NotEqual(0, handle);

            Assert.True(Player.Play(handle));
            Assert.Equal(BASSActive.BASS_ACTIVE_PLAYING, Bass.BASS_ChannelIsActive(handle));
            Assert.True(Player.Pause(handle));
            Assert.Equal(BASSActive.BASS_ACTIVE_PAUSED, Bass.BASS_ChannelIsActive(handle));
            Assert.True(Player.Free(handle));
            Assert.Equal(BASSActive.BASS_ACTIVE_STOPPED, Bass.BASS_ChannelIsActive(handle));
            Assert.Equal(0, Player.init("/no/such/file.wav", false));
        }

        [Fact]
        public void SearchFilterMatchesLiterallyAndKeepsAVisibleSelection()
        {
            var items = new ENCODING_ITEMS();
            var a = new Encode_Item { Name = "a.b live", Path = "p1", ToPath = "", ToName = "x" };
            var b = new Encode_Item { Name = "axb", Path = "p2", ToPath = "", ToName = "y" };
            items.Add(a);
            items.Add(b);
            items.SelectedItem = b;

            items.SearchFilter = "A.B";

            Assert.True(a.IsVisible);
            Assert.False(b.IsVisible);
            Assert.Same(a, items.SelectedItem);
            items.SearchFilter = "";
            Assert.True(b.IsVisible);
        }
    }
}
