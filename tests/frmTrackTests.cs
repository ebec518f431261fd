using System;
using System.IO;
using System.Text;
using Xunit;

namespace SYVILIA.TrackObjects.Tests
{
	/// <summary>
	/// Showing a track's details in frmTrack, through the MP3 library
	/// </summary>
	public class frmTrackTests : IDisposable
	{
        private string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private frmTrack form = new frmTrack();

        public frmTrackTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            form.Dispose();
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Writes an MP3 File: an optional ID3v2 tag, one MPEG 1 Layer 3
        /// frame header, some audio bytes and an optional ID3v1 tag whose
        /// comment field holds the 30 bytes given
        /// </summary>
        private string writeMP3(string name, bool id3v2, string comment, byte genre)
        {
            MemoryStream data = new MemoryStream();
            if (id3v2)
            {
                data.Write(Encoding.ASCII.GetBytes("ID3"), 0, 3);
                // Version 3.0, no flags, 20 bytes of tag after the header.
                data.Write(new byte[] { 3, 0, 0, 0, 0, 0, 20 }, 0, 7);
                data.Write(new byte[20], 0, 20);
            }
            data.Write(new byte[] { 0xFF, 0xFB, 0x90, 0x00 }, 0, 4);
            data.Write(new byte[200], 0, 200);
            if (comment != null)
            {
                byte[] tag = new byte[128];
                Encoding.ASCII.GetBytes("TAG" + "Song Title").CopyTo(tag, 0);
                Encoding.ASCII.GetBytes("The Artist").CopyTo(tag, 33);
                Encoding.ASCII.GetBytes("Greatest Hits").CopyTo(tag, 63);
                Encoding.ASCII.GetBytes("2004").CopyTo(tag, 93);
                Encoding.ASCII.GetBytes(comment).CopyTo(tag, 97);
                tag[127] = genre;
                data.Write(tag, 0, 128);
            }
            string path = Path.Combine(folder, name);
            File.WriteAllBytes(path, data.ToArray());
            return path;
        }

        private string label(string name)
        {
            return form.Controls[name].Text;
        }

        [Fact]
        public void ShowsTheTracksDetails()
        {
            string track = writeMP3("song.mp3", false, "Nice one" + new string('\0', 21) + "\x07", 17);

            form.TrackName = track;

            Assert.Equal("song.mp3", label("oLblTrackName"));
            Assert.Equal("Type: MPEG 1 Layer 3", label("oLblType"));
            Assert.Equal("Size: 332 bytes", label("oLblSize"));
            Assert.Equal("Album: Greatest Hits", label("oLblAlbum"));
            Assert.Equal("Artist: The Artist", label("oLblArtist"));
            Assert.Equal("Comment: Nice one", label("oLblComment"));
            Assert.Equal("Genre: Rock", label("oLblGenre"));
            Assert.Equal("Title: Song Title", label("oLblTitle"));
            Assert.Equal("Track No: 7", label("oLblTrackNo"));
            Assert.Equal("Year: 2004", label("oLblYear"));
        }

        [Fact]
        public void ReadsTheTagsRules()
        {
            // No tag: empty values, while type and size still come from the file.
            form.TrackName = writeMP3("untagged.mp3", false, null, 0);
            Assert.Equal("Type: MPEG 1 Layer 3", label("oLblType"));
            Assert.Equal("Size: 204 bytes", label("oLblSize"));
            Assert.Equal("Album: ", label("oLblAlbum"));
            Assert.Equal("Genre: ", label("oLblGenre"));
            Assert.Equal("Track No: ", label("oLblTrackNo"));

            // ID3v1.0: the whole 30 bytes are comment, and no track number, with a genre
            // byte past the list.
            form.TrackName = writeMP3("v10.mp3", false, "A comment of thirty characters", 200);
            Assert.Equal("Comment: A comment of thirty characters", label("oLblComment"));
            Assert.Equal("Track No: ", label("oLblTrackNo"));
            Assert.Equal("Genre: ", label("oLblGenre"));

            // An ID3v2 tag before the first frame is passed over.
            form.TrackName = writeMP3("v2.mp3", true, "x", 79);
            Assert.Equal("Type: MPEG 1 Layer 3", label("oLblType"));
            Assert.Equal("Genre: Hard Rock", label("oLblGenre"));
        }

        [Fact]
        public void ReportsAMissingTrack()
        {
            string[] boxes = Boxes.Closed(delegate { form.TrackName = Path.Combine(folder, "missing.mp3"); });

            Assert.Equal(new string[] { "Track Details ERROR" }, boxes);
        }
	}
}
