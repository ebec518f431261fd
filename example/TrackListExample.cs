using System;
using System.Threading;
using System.Collections;
using System.Windows.Forms;
using SYVILIA.TrackObjects;

namespace SYVILIA.TrackObjects.Example
{
	/// <summary>
	/// Does the player's part with the track objects:
    /// adds the tracks given, saves them to the track list,
    /// reads the track list back and shows the first track read.
    /// Usage: TrackListExample tracklist.xml [track ...]
	/// </summary>
	public class TrackListExample
	{
        private static frmTrack oFrmTrack;

        /// <summary>
        /// Adds, saves, reads back and shows the tracks given
        /// </summary>
        /// <param name="args"></param>
        [STAThread]
        public static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("Usage: TrackListExample tracklist.xml [track ...]");
                return;
            }

            TrackResolver resolver = new TrackResolver();
            ArrayList tracks = new ArrayList();
            for (int i = 1; i < args.Length; i++)
            {
                if (!resolver.checkFileIsOnline(args[i]))
                {
                    Console.WriteLine("Offline, skipped: " + args[i]);
                    continue;
                }
                MP3ListItem item = new MP3ListItem(resolver.getFullFilePath(args[i]));
                tracks.Add(item);
                Console.WriteLine("Added: " + item + "  (" + item.URL + ")");
            }

            XMLReadWrite tracklist = new XMLReadWrite();
            if (args.Length > 1)
                tracklist.WriteXMLTrackList(args[0], tracks.GetEnumerator());

            tracklist.ReadXMLTrackList(args[0]);
            string[] files = tracklist.getXMLReadFiles;
            Console.WriteLine("Read back " + files.Length + " track(s):");
            foreach (string file in files)
                Console.WriteLine("  " + file);

            if (files.Length > 0)
            {
                oFrmTrack = new frmTrack();
                oFrmTrack.TrackName = files[0];
                oFrmTrack.Shown += new EventHandler(startWaitForEnter);
                Console.WriteLine("Showing " + files[0] + "; press Enter to close.");
                Application.Run(oFrmTrack);
            }
        }

        /// <summary>
        /// Once the form shows, waits for Enter on another thread
        /// </summary>
        private static void startWaitForEnter(object sender, EventArgs e)
        {
            Thread oThread = new Thread(new ThreadStart(waitForEnter));
            oThread.IsBackground = true;
            oThread.Start();
        }

        /// <summary>
        /// Closes the form when Enter is pressed in the console
        /// </summary>
        private static void waitForEnter()
        {
            Console.ReadLine();
            oFrmTrack.BeginInvoke(new MethodInvoker(oFrmTrack.Close));
        }
	}
}
