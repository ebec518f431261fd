using System;
using System.IO;
using System.Text;

namespace SYVILIA.MP3Lib
{
	/// <summary>
	/// Reads the details of an MP3 File: its size, its type
    /// from the first audio frame header and the values of
    /// its ID3v1 tag. A file with no tag gives empty values
	/// </summary>
	public class MP3
	{
        /// <summary>
        /// The standard ID3v1 genre list, numbers 0 to 79
        /// </summary>
        private static readonly string[] genres = new string[]
        {
            "Blues", "Classic Rock", "Country", "Dance", "Disco", "Funk", "Grunge", "Hip-Hop",
            "Jazz", "Metal", "New Age", "Oldies", "Other", "Pop", "R&B", "Rap",
            "Reggae", "Rock", "Techno", "Industrial", "Alternative", "Ska", "Death Metal", "Pranks",
            "Soundtrack", "Euro-Techno", "Ambient", "Trip-Hop", "Vocal", "Jazz+Funk", "Fusion", "Trance",
            "Classical", "Instrumental", "Acid", "House", "Game", "Sound Clip", "Gospel", "Noise",
            "AlternRock", "Bass", "Soul", "Punk", "Space", "Meditative", "Instrumental Pop", "Instrumental Rock",
            "Ethnic", "Gothic", "Darkwave", "Techno-Industrial", "Electronic", "Pop-Folk", "Eurodance", "Dream",
            "Southern Rock", "Comedy", "Cult", "Gangsta", "Top 40", "Christian Rap", "Pop/Funk", "Jungle",
            "Native American", "Cabaret", "New Wave", "Psychadelic", "Rave", "Showtunes", "Trailer", "Lo-Fi",
            "Tribal", "Acid Punk", "Acid Jazz", "Polka", "Retro", "Musical", "Rock & Roll", "Hard Rock"
        };
        private static readonly string[] versions = new string[] { "2.5", "", "2", "1" };
        private static readonly string[] layers = new string[] { "", "3", "2", "1" };

        private long size = 0;
        private string type = "";
        private string title = "";
        private string artist = "";
        private string album = "";
        private string year = "";
        private string comment = "";
        private string genre = "";
        private string trackNo = "";

        /// <summary>
        /// Reads the file at the supplied path. A missing or
        /// unreadable file throws
        /// </summary>
        /// <param name="fullpath"></param>
        public MP3(string fullpath)
        {
            FileStream fs = new FileStream(fullpath, FileMode.Open, FileAccess.Read);
            try
            {
                size = fs.Length;
                readType(fs);
                readTag(fs);
            }
            finally
            {
                fs.Close();
            }
        }

        /// <summary>
        /// Finds the first audio frame header, after an ID3v2 tag
        /// when the file starts with one, and names its MPEG
        /// version and layer
        /// </summary>
        /// <param name="fs"></param>
        private void readType(FileStream fs)
        {
            byte[] header = new byte[10];
            // An ID3v2 header is "ID3", two version bytes, a flag byte and a
            // size of four bytes of seven bits each, not counting the header.
            if (fs.Read(header, 0, 10) == 10 && Encoding.ASCII.GetString(header, 0, 3) == "ID3")
                fs.Position = 10 + ((header[6] & 0x7F) << 21 | (header[7] & 0x7F) << 14 | (header[8] & 0x7F) << 7 | (header[9] & 0x7F));
            else
                fs.Position = 0;

            int previous = fs.ReadByte();
            int current = fs.ReadByte();
            while (current >= 0)
            {
                string version = versions[(current >> 3) & 3];
                string layer = layers[(current >> 1) & 3];
                // Eleven sync bits set, then the version and layer bits, neither
                // of them the reserved value.
                if (previous == 0xFF && (current & 0xE0) == 0xE0 && version != "" && layer != "")
                {
                    type = "MPEG " + version + " Layer " + layer;
                    return;
                }
                previous = current;
                current = fs.ReadByte();
            }
        }

        /// <summary>
        /// Reads the ID3v1 tag, the last 128 bytes when they
        /// start with TAG
        /// </summary>
        /// <param name="fs"></param>
        private void readTag(FileStream fs)
        {
            byte[] tag = new byte[128];
            if (size < 128)
                return;
            fs.Position = size - 128;
            if (fs.Read(tag, 0, 128) != 128 || Encoding.ASCII.GetString(tag, 0, 3) != "TAG")
                return;

            title = getText(tag, 3, 30);
            artist = getText(tag, 33, 30);
            album = getText(tag, 63, 30);
            year = getText(tag, 93, 4);
            // ID3v1.1 keeps the track number in the last comment byte when the
            // byte before it is zero.
            if (tag[125] == 0 && tag[126] != 0)
            {
                comment = getText(tag, 97, 28);
                trackNo = tag[126].ToString();
            }
            else
                comment = getText(tag, 97, 30);
            if (tag[127] < genres.Length)
                genre = genres[tag[127]];
        }

        /// <summary>
        /// Returns the text of a tag field without its padding
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="index"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        private string getText(byte[] tag, int index, int count)
        {
            return Encoding.GetEncoding(28591).GetString(tag, index, count).Trim('\0', ' ');
        }

        /// <summary>
        /// The size of the file in bytes
        /// </summary>
        public long Size
        {
            get
            {
                return size;
            }
        }

        /// <summary>
        /// The MPEG version and layer, e.g. MPEG 1 Layer 3
        /// </summary>
        public string Type
        {
            get
            {
                return type;
            }
        }

        /// <summary>
        /// The title of the tag
        /// </summary>
        public string Title
        {
            get
            {
                return title;
            }
        }

        /// <summary>
        /// The artist of the tag
        /// </summary>
        public string Artist
        {
            get
            {
                return artist;
            }
        }

        /// <summary>
        /// The album of the tag
        /// </summary>
        public string Album
        {
            get
            {
                return album;
            }
        }

        /// <summary>
        /// The year of the tag
        /// </summary>
        public string Year
        {
            get
            {
                return year;
            }
        }

        /// <summary>
        /// The comment of the tag
        /// </summary>
        public string Comment
        {
            get
            {
                return comment;
            }
        }

        /// <summary>
        /// The genre of the tag, named from the genre list
        /// </summary>
        public string Genre
        {
            get
            {
                return genre;
            }
        }

        /// <summary>
        /// The track number of an ID3v1.1 tag
        /// </summary>
        public string TrackNo
        {
            get
            {
                return trackNo;
            }
        }
	}
}
