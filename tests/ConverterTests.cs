/*
 * Builds silent WAVE files in the temp folder and checks the converter's parts against them. It
 * covers how an item reads its name, format, duration and ID, how GetInfo.GetTag reads RIFF INFO
 * tags and how an EncoderWAV fed from a decoding stream writes edited tags. It also covers the
 * Player's play, pause and free on a BASS channel, and ENCODING_ITEMS's search filter. Each file
 * gets a GUID name, so tests never read each other's files.
 */
using System;
using System.IO;
using Converter;
using Progroms;
using RaldeVex;
using Un4seen.Bass;
using Un4seen.Bass.AddOn.Tags;
using Un4seen.Bass.Misc;
using Xunit;

namespace Tests
{
    public class ConverterTests
    {
        // A silent 16-bit PCM RIFF WAVE file of the given length, with a LIST/INFO chunk after the
        // data when tags (id, text, id, text, ...) are given.
        static string Wave(double seconds, int rate = 44100, short chans = 2, params string[] tags)
        {
            string path = Path.Combine(Path.GetTempPath(), "Song " + Guid.NewGuid().ToString("N") + ".wav");
            // Bytes of sample data are frames times channels times two bytes per 16-bit sample.
            // For example, 2.5 s at 44100 Hz stereo gives 110250 frames and 441000 bytes; a
            // fractional frame is truncated, not rounded.
            int data = (int)(seconds * rate) * chans * 2;
            var info = new MemoryStream();
            // Steps over id/text pairs; with an odd count the last id has no text and is skipped.
            // Each id needs at least four characters, since exactly four of its bytes are written.
            for (int i = 0; i + 1 < tags.Length; i += 2)
            {
                byte[] text = System.Text.Encoding.UTF8.GetBytes(tags[i + 1] + "\0");
                info.Write(System.Text.Encoding.ASCII.GetBytes(tags[i]), 0, 4);
                // The size counts the text with its NUL terminator but not the pad byte below, as
                // RIFF chunk sizes do.
                info.Write(BitConverter.GetBytes(text.Length), 0, 4);
                info.Write(text, 0, text.Length);
                // An odd-sized entry gets one pad byte so the next one starts on an even offset.
                if (text.Length % 2 == 1) info.WriteByte(0);
            }
            using (var w = new BinaryWriter(File.Create(path)))
            {
                // Total LIST chunk size is the 8-byte LIST header plus 4 bytes of INFO plus the
                // entries; zero means no LIST chunk is written.
                int list = tags.Length > 0 ? 12 + (int)info.Length : 0;
                // The RIFF size counts everything after its own 8-byte header: 4 for WAVE, 24 for
                // the fmt chunk and 8 for the data header make the 36, then the data and the LIST
                // chunk.
                w.Write("RIFF".ToCharArray()); w.Write(36 + data + list); w.Write("WAVEfmt ".ToCharArray()); w.Write(16);
                // fmt fields in order: format 1 (PCM), channels, sample rate, byte rate, block
                // align, 16 bits per sample.
                w.Write((short)1); w.Write(chans); w.Write(rate); w.Write(rate * chans * 2); w.Write((short)(chans * 2)); w.Write((short)16);
                w.Write("data".ToCharArray()); w.Write(data); w.Write(new byte[data]);
                // The LIST size excludes its own 8-byte header, hence list minus 8.
                if (list > 0) { w.Write("LIST".ToCharArray()); w.Write(list - 8); w.Write("INFO".ToCharArray()); w.Write(info.ToArray()); }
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
            // Duration is compared to three decimal places; 2.5 s showing as 00:02 means the half
            // second is dropped, not rounded up.
            Assert.Equal(2.5, item.Durition, 3);
            Assert.Equal("00:02", item.DuritionF.ToString());
        }

        [Fact]
        public void ItemsTakeDistinctIdsAndAnUnreadableFileHasNoDuration()
        {
            var first = new Encode_Item(Wave(0.1), false);
            var other = new Encode_Item("/no/such/file.mp3", false);

            // Consecutive IDs rely on no other test creating items in between, which the
            // assembly-wide setting that disables test parallelization provides.
            Assert.Equal(first.ID + 1, other.ID);
            // A second item for the same file takes its own ID, yet is the same item to a set.
            Assert.Contains(new Encode_Item(first.Path, false), new System.Collections.Generic.HashSet<Encode_Item> { first });
            // A file that cannot be opened still makes an item, with duration 0 and the format
            // taken from the path's extension.
            Assert.Equal(0, other.Durition);
            Assert.Equal(".mp3", other.FromFormat);
        }

        [Fact]
        public void TagsAreReadFromAWaveFileAndTheEditedOnesEndInTheConvertedFile()
        {
            // Seven INFO tags, mapped below in order to one Tag field each: INAM title, IART
            // artist, IPRD album, ICRD year, ICMT comment, IGNR genre, ITRK track.
            string path = Wave(0.5, 44100, 2, "INAM", "Song", "IART", "Artist", "IPRD", "Album", "ICRD", "2009", "ICMT", "Live", "IGNR", "Rock", "ITRK", "7");
            Tag tag = GetInfo.GetTag(path, false);
            Assert.Equal(new[] { "Song", "Artist", "Album", "2009", "Live", "Rock", "7" },
                         new[] { tag.Title, tag.Artist, tag.Album, tag.Year, tag.Comment, tag.Genre, tag.Track });
            Assert.Equal(0.5, tag.Duration, 3);

            // The edited tag goes to the encoder as the converter's blocks hand it on.
            string output = Path.ChangeExtension(path, null) + " out";
            // A decoding stream is not played; the encoder receives its samples only as
            // DecodeAllData pulls them through.
            int stream = Bass.BASS_StreamCreateFile(path, 0, 0, BASSFlag.BASS_STREAM_DECODE);
            var encoder = new EncoderWAV(stream) { OutputFile = output + ".wav", TAGs = new TAG_INFO { title = "Edited", artist = tag.Artist } };
            // Started with no callback and not paused, before decoding begins, so it sees every
            // sample.
            Assert.True(encoder.Start(null, IntPtr.Zero, false));
            Utils.DecodeAllData(stream, true);
            // Stop finishes the output file, which must happen before it is read back.
            encoder.Stop();

            Tag written = GetInfo.GetTag(encoder.OutputFile, false);
            Assert.Equal("Edited", written.Title);
            Assert.Equal("Artist", written.Artist);
            // A tag that was never set reads back as an empty string, not null, as does the title
            // of a missing file.
            Assert.Equal("", written.Album);
            Assert.Equal(0.5, written.Duration, 3);
            Assert.Equal("", GetInfo.GetTag("/no/such/file.mp3", false).Title);
        }

        [Fact]
        public void PlayerPlaysPausesAndFreesAnItem()
        {
            INIT.inalize(-1);
            // A nonzero handle is the channel the Player created; a missing file gives 0, as
            // checked at the end.
            int handle = Player.init(Wave(5), false);
            Assert.NotEqual(0, handle);

            Assert.True(Player.Play(handle));
            Assert.Equal(BASSActive.BASS_ACTIVE_PLAYING, Bass.BASS_ChannelIsActive(handle));
            Assert.True(Player.Pause(handle));
            Assert.Equal(BASSActive.BASS_ACTIVE_PAUSED, Bass.BASS_ChannelIsActive(handle));
            Assert.True(Player.Free(handle));
            // After Free the handle is no longer a live channel, which BASS reports as stopped.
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

            // The filter ignores case and treats '.' literally, so "A.B" matches "a.b live" but
            // not "axb".
            items.SearchFilter = "A.B";

            Assert.True(a.IsVisible);
            Assert.False(b.IsVisible);
            // Hiding the selected item moves the selection to a visible one instead of leaving a
            // hidden item selected.
            Assert.Same(a, items.SelectedItem);
            items.SearchFilter = "";
            // An empty filter shows every item again.
            Assert.True(b.IsVisible);
        }
    }
}
