/*
 * Checks the track objects with xUnit. Each test gets its own temporary folder: the constructor
 * creates it and Dispose deletes it with everything in it, so files from makeFile never outlive a
 * test. Calls that may show message boxes run through Boxes.Closed, which closes each box and
 * returns the captions in the order they appeared, so a test can assert on them. Reading tests
 * first write a list and then read it back with the same XMLReadWrite instance through
 * getXMLReadFiles.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
using Xunit;

namespace SYVILIA.TrackObjects.Tests
{
	/// <summary>
	/// Holding, saving, loading, validating and resolving tracks
	/// </summary>
	public class TrackObjectsTests : IDisposable
	{
        /// <summary>
        /// A fresh Guid names the folder, so tests never share files even when one fails before
        /// Dispose.
        /// </summary>
        private string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public TrackObjectsTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // The recursive delete also removes the lists and tracks the test wrote into the
            // folder.
            Directory.Delete(folder, true);
        }

        private string makeFile(string name, string text)
        {
            string path = Path.Combine(folder, name);
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void ListItemShowsFileNameAndKeepsPath()
        {
            MP3ListItem item = new MP3ListItem(@"music/album/a.mp3");
            Assert.Equal("a.mp3", item.ToString());
            Assert.Equal("a.mp3", item.ShortFileName);
            Assert.Equal(@"music/album/a.mp3", item.URL);
        }

        [Fact]
        public void WriteSavesEachTrackAndConfirms()
        {
            string list = Path.Combine(folder, "list.xml");
            ArrayList tracks = new ArrayList();
            tracks.Add(new MP3ListItem("/music/a.mp3"));
            tracks.Add(new MP3ListItem(@"\\host\share\b.mp3"));

            // One confirmation caption and no error caption shows the write finished normally.
            string[] boxes = Boxes.Closed(delegate { new XMLReadWrite().WriteXMLTrackList(list, tracks.GetEnumerator()); });

            Assert.Equal(new string[] { "XML Tracklist Writing" }, boxes);
            XmlDocument doc = new XmlDocument();
            doc.Load(list);
            Assert.Equal("Tracklist", doc.DocumentElement.Name);
            XmlNodeList written = doc.SelectNodes("/Tracklist/Track");
            Assert.Equal(2, written.Count);
            // Each Track element keeps its path as given, in the enumerator's order, whether it is
            // a POSIX path or a UNC path.
            Assert.Equal("/music/a.mp3", written[0].InnerText);
            Assert.Equal(@"\\host\share\b.mp3", written[1].InnerText);
        }

        [Fact]
        public void WriteReportsAnItemThatIsNotATrack()
        {
            ArrayList tracks = new ArrayList();
            // A plain string goes in where an MP3ListItem is expected, so the write reports an
            // error instead of saving.
            tracks.Add("/music/a.mp3");

            string[] boxes = Boxes.Closed(delegate { new XMLReadWrite().WriteXMLTrackList(Path.Combine(folder, "list.xml"), tracks.GetEnumerator()); });

            Assert.Equal(new string[] { "XML Tracklist Writing ERROR" }, boxes);
        }

        [Fact]
        public void ReadGivesBackWrittenTracksWhoseFilesExist()
        {
            string list = Path.Combine(folder, "list.xml");
            string present = makeFile("a.mp3", "audio");
            ArrayList tracks = new ArrayList();
            tracks.Add(new MP3ListItem(present));
            // missing.mp3 is never created, so the read-back drops it and only the present file
            // remains.
            tracks.Add(new MP3ListItem(Path.Combine(folder, "missing.mp3")));
            XMLReadWrite readWrite = new XMLReadWrite();
            Boxes.Closed(delegate { readWrite.WriteXMLTrackList(list, tracks.GetEnumerator()); });

            string[] boxes = Boxes.Closed(delegate { readWrite.ReadXMLTrackList(list); });

            // No boxes means the missing track is left out silently, without an error.
            Assert.Empty(boxes);
            Assert.Equal(new string[] { present }, readWrite.getXMLReadFiles);
        }

        [Fact]
        public void ReadReportsAListThatBreaksTheSchemaAndGivesNothing()
        {
            string present = makeFile("a.mp3", "audio");
            // The Song element breaks the schema even though the Track beside it names a real
            // file, so validation fails first and reading keeps nothing.
            string list = makeFile("bad.xml", "<Tracklist><Song>" + present + "</Song><Track>" + present + "</Track></Tracklist>");
            XMLReadWrite readWrite = new XMLReadWrite();

            string[] boxes = Boxes.Closed(delegate { readWrite.ReadXMLTrackList(list); });

            Assert.Equal(new string[] { "XML Validation ERROR", "XML Tracklist Reading ERROR" }, boxes);
            Assert.Empty(readWrite.getXMLReadFiles);
        }

        [Fact]
        public void ValidatorAcceptsATrackListAndRejectsAnythingElse()
        {
            // The schema is expected to sit beside the test assembly.
            string schema = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ReMP3TrackListSchema.xsd");
            string good = makeFile("good.xml", "<Tracklist><Track>/music/a.mp3</Track><Track>b.mp3</Track></Tracklist>");
            string bad = makeFile("bad.xml", "<Playlist><Track>/music/a.mp3</Track></Playlist>");
            // Each flag starts at the opposite of its expected value, so an assertion passes only
            // if the call ran and set it.
            bool goodValid = false;
            bool badValid = true;
            bool noFileValid = true;

            string[] boxes = Boxes.Closed(delegate
            {
                goodValid = new XMLValidator(good, schema).ValidateXMLFile();
                badValid = new XMLValidator(bad, schema).ValidateXMLFile();
                // A null path must give false, because an exception would escape Boxes.Closed and
                // fail the test.
                noFileValid = new XMLValidator(null, schema).ValidateXMLFile();
            });

            Assert.True(goodValid);
            Assert.False(badValid);
            Assert.False(noFileValid);
            Assert.NotEmpty(boxes);
            Assert.All(boxes, delegate(string caption) { Assert.Equal("XML Validation ERROR", caption); });
        }

        [Fact]
        public void LocalAndAnsweringHostsAreOnlineAndUnknownHostsAreNot()
        {
            TrackResolver resolver = new TrackResolver();
            Assert.True(resolver.checkFileIsOnline("/music/a.mp3"));
            Assert.True(resolver.checkFileIsOnline(@"\\localhost\share\a.mp3"));
            Assert.False(resolver.checkFileIsOnline(@"\\nohost.invalid\share\a.mp3"));
        }

        [Fact]
        public void TrackPathHereComesBackAsGiven()
        {
            string track = makeFile("a.mp3", "audio");
            // An existing full path comes back unchanged.
            Assert.Equal(track, new TrackResolver().getFullFilePath(track));
        }
	}
}
