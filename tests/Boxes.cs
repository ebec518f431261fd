using System;
using System.Collections;
using System.Windows.Forms;

namespace SYVILIA.TrackObjects.Tests
{
	/// <summary>
	/// Runs a call that shows message boxes, closing each box
    /// as it comes up and keeping its caption
	/// </summary>
	internal class Boxes
	{
        private ArrayList captions = new ArrayList();

        /// <summary>
        /// Runs the call and returns the captions of the boxes it showed
        /// </summary>
        /// <param name="call"></param>
        /// <returns></returns>
        public static string[] Closed(MethodInvoker call)
        {
            Boxes boxes = new Boxes();
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += new EventHandler(boxes.closeBoxes);
            timer.Start();
            try
            {
                call();
            }
            finally
            {
                timer.Dispose();
            }
            return (string[])boxes.captions.ToArray(typeof(string));
        }

        /// <summary>
        /// Ticks inside a box's own loop and closes it
        /// </summary>
        private void closeBoxes(object sender, EventArgs e)
        {
            foreach (Form box in new ArrayList(Application.OpenForms))
            {
                if (box is frmTrack || !box.Visible)
                    continue;
                captions.Add(box.Text);
                box.Close();
            }
        }
	}
}
