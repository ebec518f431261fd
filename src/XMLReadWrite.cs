using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Windows.Forms;

namespace SYVILIA.TrackObjects
{
	/// <summary>
	/// This class handles reading and writing to the XML
    /// track list. Two XML files are included. 
    /// One holds the schema for the file and the other holds
    /// the actual track list
    /// </summary>
	public class XMLReadWrite
	{
        private ArrayList trackReadIn = new ArrayList();
		/// <summary>
        /// Simple Constructor
        /// </summary>
		public XMLReadWrite()
		{
		}

        /// <summary>
        /// Reads the XML track from his supplied path
        /// If the logic detects the supplied file does not
        /// validate the tracklist schema, the function
        /// encapsulates in try/catch to also handle
        /// file perms
        /// </summary>
        /// <param name="filename"></param>
        public void ReadXMLTrackList(string filename)
        {
            XmlTextReader reader = null;

            try
            {
                // Cleared first, so a schema failure or exception leaves an empty list rather than
                // the previous one.
                trackReadIn.Clear();                

                // The schema is expected beside the executable.
                XMLValidator validator = new XMLValidator(filename, Application.StartupPath + @"\ReMP3TrackListSchema.xsd");

                if (!validator.ValidateXMLFile())
                {
                    MessageBox.Show("Problem with ReadXMLTrackList " + "\r\n\r\n\r\n" + "The supplied file " + filename + " does not match the Schema", "XML Tracklist Reading ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Open the XML File
                reader = new XmlTextReader(filename); 	
                // No resolver, so external references in the track list are not fetched.
                reader.XmlResolver = null;

                // Parse and add to collection
                string currName = "";
                while (reader.Read())
                {
                    switch (reader.NodeType)
                    {
                        // Just extract the elelement name
                        case XmlNodeType.Element:
                            // Remembers the most recent element so the following text node can be
                            // attributed to it.
                            currName = reader.Name;
                            break;
                        // Extract the filenames from the element text
                        case XmlNodeType.Text:
                            // IsInterned returns null for names never interned, which matches no
                            // case. Otherwise the switch compares by value, so only text directly
                            // under a Track element is kept.
                            switch (string.IsInterned(currName))
                            {
                                case "Track":
                                    addReadXMLFile(reader.Value);
                                    break;
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Problem with ReadXMLTrackList " + "\r\n\r\n\r\n" + ex.Message, "XML Tracklist Reading ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Always close the file, from any exceptions
                if(reader != null)
                    reader.Close();
            }
        }

        public string[] getXMLReadFiles
        {
            get
            {
                // Returns a new array on each call, so callers cannot change the stored list.
                return trackReadIn.ToArray(typeof(string)) as string[];
            }
        }

        /// <summary>
        /// Write the current track list out to XML
        /// The current track list is passed in as an 
        /// enumerator and the function iterates through each element
        /// of it writing it to an element construct.
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="enTracks"></param>
        public void WriteXMLTrackList(string filename, IEnumerator enTracks)
        {
            XmlTextWriter writer = null;
            try
            {
                // A null encoding writes UTF-8.
                writer = new XmlTextWriter(filename, null);
                writer.Formatting = Formatting.Indented;
                writer.WriteStartDocument();
                writer.WriteStartElement("Tracklist");

                // Reset is called so the whole list is written even if the enumerator was already
                // advanced. An enumerator that does not support Reset throws into the catch below.
                enTracks.Reset();
                while (enTracks.MoveNext())
                {
                    // Every item must be an MP3ListItem, otherwise the cast throws and the write
                    // is reported as failed.
                    MP3ListItem mp3file = (MP3ListItem)enTracks.Current;
                    writer.WriteStartElement("Track");
                    writer.WriteString(mp3file.URL);
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
                writer.WriteEndDocument();
                writer.Flush();
                writer.Close();

                MessageBox.Show("The following file has been successfully created " + "\r\n\r\n\r\n" + filename, "XML Tracklist Writing", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Problem with WriteXMLTrackList " + "\r\n\r\n\r\n" + ex.Message, "XML Tracklist Writing ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if(writer != null )
                    writer.Close();
            }
        }

        /// <summary>
        /// This function validates the existance of a file.
        /// If it can be found its added to a private collection
        /// </summary>
        /// <param name="filename"></param>
        private void addReadXMLFile(string filename)
        {
            try
            {
                FileInfo fi = new FileInfo(filename);
                // Paths whose files no longer exist are dropped silently. An invalid path is
                // reported and skipped without ending the read.
                if(fi.Exists)
                    trackReadIn.Add(filename);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Problem with addReadXMLFile " + "\r\n\r\n\r\n" + ex.Message, "XML Tracklist Reading ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
