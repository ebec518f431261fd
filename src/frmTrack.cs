/*
 * Shows one track's details in a borderless window that is 80% opaque and stays out of the
 * taskbar. Callers set TrackName, whose setter stores the path and calls showTrackDetails. That
 * method builds a fresh MP3 object from the path and writes one label per property. The
 * constructor runs InitializeComponent first, so the labels exist before TrackName can be set.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SYVILIA.TrackObjects
{
	/// <summary>
	/// Borderless, semi-transparent form that shows the
    /// details of a track, such as its type, size, album,
    /// artist, comment, genre, title, track number and year
	/// </summary>
	public class frmTrack : System.Windows.Forms.Form
	{
        private System.Windows.Forms.Panel oPnlBorder;
        private System.Windows.Forms.Label oLblTrackName;
        private System.Windows.Forms.PictureBox oPicLogo;
        private System.Windows.Forms.Label oLblLine1;
        private System.Windows.Forms.Label oLblLine2;
        private System.Windows.Forms.Label oLblType;
        private System.Windows.Forms.Label oLblSize;
        private System.Windows.Forms.Label oLblAlbum;
        private System.Windows.Forms.Label oLblArtist;
        private System.Windows.Forms.Label oLblComment;
        private System.Windows.Forms.Label oLblTitle;
        private System.Windows.Forms.Label oLblGenre;
        private System.Windows.Forms.Label oLblTrackNo;
        private System.Windows.Forms.Label oLblYear;
        /// <summary>
        /// Replaced on each successful read; if reading a new path fails, it still holds the
        /// previous track.
        /// </summary>
        private SYVILIA.MP3Lib.MP3 workingMP3;

        /// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// Path from the last TrackName assignment, kept even when reading that path fails.
        /// </summary>
        private string hoveredTrackName = "";

        /// <summary>
        /// Constructor
        /// </summary>
        public frmTrack()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Lists this write-only property in the designer's Properties window.
        /// </summary>
        [BrowsableAttribute(true)]
        public string TrackName
        {
            // There is no getter, so callers cannot read the path back.
            set
            {
                // Setting the hovered track reads it and shows its details.
                hoveredTrackName = value;
                showTrackDetails();
            }
        }

        /// <summary>
        /// Reads the hovered track through the MP3 library and
        /// fills the labels with its details. A track that cannot
        /// be read is reported
        /// </summary>
        private void showTrackDetails()
        {
            try
            {
                // If this constructor throws, the catch runs and every label keeps its earlier
                // text: the previous track's details, or on first use the designer placeholders
                // such as "Size".
                workingMP3 = new SYVILIA.MP3Lib.MP3(hoveredTrackName);
                oLblTrackName.Text = new FileInfo(hoveredTrackName).Name;
                oLblType.Text = "Type: " + workingMP3.Type;
                // The value is shown as given; for example, 4194304 becomes "Size: 4194304 bytes".
                oLblSize.Text = "Size: " + workingMP3.Size + " bytes";
                oLblAlbum.Text = "Album: " + workingMP3.Album;
                oLblArtist.Text = "Artist: " + workingMP3.Artist;
                oLblComment.Text = "Comment: " + workingMP3.Comment;
                oLblGenre.Text = "Genre: " + workingMP3.Genre;
                oLblTitle.Text = "Title: " + workingMP3.Title;
                oLblTrackNo.Text = "Track No: " + workingMP3.TrackNo;
                oLblYear.Text = "Year: " + workingMP3.Year;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Problem with frmTrack " + "\r\n\r\n\r\n" + ex.Message, "Track Details ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Detail rows sit at x=80 in 16-pixel steps from y=40: Type 40, Size 56, divider 72, Album
        /// 88, Artist 104, Comment 120, Genre 136, Title 152, Track No 168 and Year 184. Year
        /// therefore ends at 200, the client height, so a new row needs a taller ClientSize.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmTrack));
            this.oPnlBorder = new System.Windows.Forms.Panel();
            this.oPicLogo = new System.Windows.Forms.PictureBox();
            this.oLblTrackName = new System.Windows.Forms.Label();
            this.oLblLine1 = new System.Windows.Forms.Label();
            this.oLblLine2 = new System.Windows.Forms.Label();
            this.oLblType = new System.Windows.Forms.Label();
            this.oLblSize = new System.Windows.Forms.Label();
            this.oLblAlbum = new System.Windows.Forms.Label();
            this.oLblArtist = new System.Windows.Forms.Label();
            this.oLblComment = new System.Windows.Forms.Label();
            this.oLblTitle = new System.Windows.Forms.Label();
            this.oLblGenre = new System.Windows.Forms.Label();
            this.oLblTrackNo = new System.Windows.Forms.Label();
            this.oLblYear = new System.Windows.Forms.Label();
            this.oPnlBorder.SuspendLayout();
            this.SuspendLayout();
            // 
            // oPnlBorder
            // 
            this.oPnlBorder.BackColor = System.Drawing.Color.White;
            this.oPnlBorder.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.oPnlBorder.Controls.Add(this.oPicLogo);
            this.oPnlBorder.Location = new System.Drawing.Point(8, 56);
            this.oPnlBorder.Name = "oPnlBorder";
            this.oPnlBorder.Size = new System.Drawing.Size(64, 72);
            this.oPnlBorder.TabIndex = 2;
            // 
            // oPicLogo
            // 
            this.oPicLogo.BackColor = System.Drawing.Color.White;
            this.oPicLogo.Image = ((System.Drawing.Image)(resources.GetObject("oPicLogo.Image")));
            this.oPicLogo.Location = new System.Drawing.Point(0, 8);
            this.oPicLogo.Name = "oPicLogo";
            this.oPicLogo.Size = new System.Drawing.Size(48, 56);
            this.oPicLogo.TabIndex = 3;
            this.oPicLogo.TabStop = false;
            // 
            // oLblTrackName
            // 
            this.oLblTrackName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.oLblTrackName.Location = new System.Drawing.Point(8, 8);
            this.oLblTrackName.Name = "oLblTrackName";
            this.oLblTrackName.Size = new System.Drawing.Size(432, 27);
            this.oLblTrackName.TabIndex = 4;
            this.oLblTrackName.Text = "label1";
            // 
            // oLblLine1
            // 
            this.oLblLine1.ForeColor = System.Drawing.Color.SteelBlue;
            this.oLblLine1.Location = new System.Drawing.Point(8, 24);
            this.oLblLine1.Name = "oLblLine1";
            this.oLblLine1.Size = new System.Drawing.Size(450, 16);
            this.oLblLine1.TabIndex = 6;
            this.oLblLine1.Text = "___________________________________________________________________________";
            // 
            // oLblLine2
            // 
            this.oLblLine2.ForeColor = System.Drawing.Color.SteelBlue;
            this.oLblLine2.Location = new System.Drawing.Point(80, 72);
            this.oLblLine2.Name = "oLblLine2";
            this.oLblLine2.Size = new System.Drawing.Size(376, 16);
            this.oLblLine2.TabIndex = 7;
            this.oLblLine2.Text = "___________________________________________________________________________";
            // 
            // oLblType
            // 
            this.oLblType.Location = new System.Drawing.Point(80, 40);
            this.oLblType.Name = "oLblType";
            this.oLblType.Size = new System.Drawing.Size(336, 16);
            this.oLblType.TabIndex = 8;
            this.oLblType.Text = "oLblType";
            // 
            // oLblSize
            // 
            this.oLblSize.Location = new System.Drawing.Point(80, 56);
            this.oLblSize.Name = "oLblSize";
            this.oLblSize.Size = new System.Drawing.Size(336, 16);
            this.oLblSize.TabIndex = 9;
            this.oLblSize.Text = "Size";
            // 
            // oLblAlbum
            // 
            this.oLblAlbum.Location = new System.Drawing.Point(80, 88);
            this.oLblAlbum.Name = "oLblAlbum";
            this.oLblAlbum.Size = new System.Drawing.Size(336, 16);
            this.oLblAlbum.TabIndex = 10;
            this.oLblAlbum.Text = "Album";
            // 
            // oLblArtist
            // 
            this.oLblArtist.Location = new System.Drawing.Point(80, 104);
            this.oLblArtist.Name = "oLblArtist";
            this.oLblArtist.Size = new System.Drawing.Size(336, 16);
            this.oLblArtist.TabIndex = 11;
            this.oLblArtist.Text = "Artist";
            // 
            // oLblComment
            // 
            this.oLblComment.Location = new System.Drawing.Point(80, 120);
            this.oLblComment.Name = "oLblComment";
            this.oLblComment.Size = new System.Drawing.Size(336, 16);
            this.oLblComment.TabIndex = 12;
            this.oLblComment.Text = "Comment";
            // 
            // oLblTitle
            // 
            this.oLblTitle.Location = new System.Drawing.Point(80, 152);
            this.oLblTitle.Name = "oLblTitle";
            this.oLblTitle.Size = new System.Drawing.Size(336, 16);
            this.oLblTitle.TabIndex = 13;
            this.oLblTitle.Text = "Title";
            // 
            // oLblGenre
            // 
            this.oLblGenre.Location = new System.Drawing.Point(80, 136);
            this.oLblGenre.Name = "oLblGenre";
            this.oLblGenre.Size = new System.Drawing.Size(336, 16);
            this.oLblGenre.TabIndex = 14;
            this.oLblGenre.Text = "Genre";
            // 
            // oLblTrackNo
            // 
            this.oLblTrackNo.Location = new System.Drawing.Point(80, 168);
            this.oLblTrackNo.Name = "oLblTrackNo";
            this.oLblTrackNo.Size = new System.Drawing.Size(336, 16);
            this.oLblTrackNo.TabIndex = 15;
            this.oLblTrackNo.Text = "Track No";
            // 
            // oLblYear
            // 
            this.oLblYear.Location = new System.Drawing.Point(80, 184);
            this.oLblYear.Name = "oLblYear";
            this.oLblYear.Size = new System.Drawing.Size(336, 16);
            this.oLblYear.TabIndex = 16;
            this.oLblYear.Text = "Year";
            // 
            // frmTrack
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(448, 200);
            this.Controls.Add(this.oLblYear);
            this.Controls.Add(this.oLblTrackNo);
            this.Controls.Add(this.oLblGenre);
            this.Controls.Add(this.oLblTitle);
            this.Controls.Add(this.oLblComment);
            this.Controls.Add(this.oLblArtist);
            this.Controls.Add(this.oLblAlbum);
            this.Controls.Add(this.oLblSize);
            this.Controls.Add(this.oLblType);
            this.Controls.Add(this.oLblLine2);
            this.Controls.Add(this.oLblTrackName);
            this.Controls.Add(this.oLblLine1);
            this.Controls.Add(this.oPnlBorder);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTrack";
            this.Opacity = 0.8;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmTrack";
            this.oPnlBorder.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
