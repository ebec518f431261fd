using System;
using System.IO;

namespace SYVILIA.TrackObjects
{
	/// <summary>
	/// This class holds a File and Path of an MP3 File, as well as
    /// handling display text. 
    /// The class has been added to add clarity when iterating and
    /// persisting to XML. A generic object could have been used as well
	/// </summary>
	public class MP3ListItem
	{
        /// <summary>
        /// Built once in the constructor. No existence check is made, so an item can describe a
        /// missing file.
        /// </summary>
        private FileInfo fi = null;
        private string fullpath = "";

        /// <summary>
        /// Constructs it self with a path to an MP3 File
        /// This class simply holds the data and does no checking
        /// </summary>
        /// <param name="fullpath"></param>
        public MP3ListItem(string fullpath)
        {
            this.fullpath = fullpath;
            fi = new FileInfo(fullpath);
        }

        /// <summary>
        /// Just returns the file portion of the Object
        /// </summary>
        public string ShortFileName
        {
            get
            {
                return fi.Name;
            }
        }

        /// <summary>
        /// Returns the full path of the object
        /// </summary>
        public string URL
        {
            get
            {
                // This is the path exactly as given, which is what is written to the XML track
                // list.
                return fullpath;
            }        
        }

        /// <summary>
        /// Overrides the ToString method to have the file part only
        /// displayed.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // List boxes show only the file name, while URL keeps the full path used for saving.
            return fi.Name;
        }
	}
}
