/*
 * Shows one search result as a 98 by 100 tile and reports clicks through two events. A click
 * toggles the check flag and raises ImageClicked with the new value. A double-click raises
 * ImageDoubleClicked with the current value, unchanged. ClickArgs carries that flag, and
 * ImageControlState holds a tile's values apart from the control.
 */
namespace WelteVan {
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// One search result in the task pane: the thumbnail, the file name and its size.
    /// A click toggles its selection; a double-click asks for it to be inserted.
    /// </summary>
    public class ImageThumbnailControl : UserControl
    {
        public delegate void ImageClickedEvent(ImageThumbnailControl sender, ClickArgs e);
        public delegate void ImageDoubleClickedEvent(ImageThumbnailControl sender, ClickArgs e);
        public event ImageClickedEvent ImageClicked;
        public event ImageDoubleClickedEvent ImageDoubleClicked;

        public Panel imagePanel;
        public PictureBox thumbnailPictureBox;
        public Label nameLabel;
        public Label infoLabel;
        public ToolTip ImageUrlToolTip;

        public int serial;
        public string fileName;
        public string link;
        public string InfoString;
        /// <summary>
        /// Changed in this class only by OnClick; inserted is never set here.
        /// </summary>
        public bool check = false;
        public bool inserted = false;

        public ImageThumbnailControl(int serial)
        {
            this.serial = serial;
            this.imagePanel = new Panel();
            this.thumbnailPictureBox = new PictureBox();
            this.nameLabel = new Label();
            this.infoLabel = new Label();
            this.ImageUrlToolTip = new ToolTip();
            this.imagePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // thumbnailPictureBox
            // 
            this.thumbnailPictureBox.BackColor = Color.Transparent;
            // The 88 by 62 thumbnail sits at the top, with the name and info labels below it in
            // 13-pixel rows at y 70 and 84.
            this.thumbnailPictureBox.Location = new Point(5, 5);
            this.thumbnailPictureBox.Name = "thumbnailPictureBox";
            this.thumbnailPictureBox.Size = new Size(88, 62);
            this.thumbnailPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            // 
            // nameLabel
            // 
            this.nameLabel.BackColor = Color.Transparent;
            this.nameLabel.Font = new Font("Tahoma", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.nameLabel.Location = new Point(2, 70);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new Size(94, 13);
            this.nameLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // infoLabel
            // 
            this.infoLabel.BackColor = Color.Transparent;
            this.infoLabel.Font = new Font("Tahoma", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.infoLabel.Location = new Point(2, 84);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.Size = new Size(94, 13);
            this.infoLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // imagePanel
            // 
            this.imagePanel.BackgroundImage = Properties.Resources.Picture2;
            this.imagePanel.BackgroundImageLayout = ImageLayout.Stretch;
            this.imagePanel.Controls.Add(this.thumbnailPictureBox);
            this.imagePanel.Controls.Add(this.nameLabel);
            this.imagePanel.Controls.Add(this.infoLabel);
            this.imagePanel.Dock = DockStyle.Fill;
            this.imagePanel.Name = "imagePanel";
            // 
            // ImageThumbnailControl
            // 
            this.Controls.Add(this.imagePanel);
            this.Margin = new Padding(3);
            this.Name = "ImageThumbnailControl";
            this.Size = new Size(98, 100);
            this.imagePanel.ResumeLayout(false);
            this.ResumeLayout(false);

            // Child controls receive their own mouse events rather than the tile, so the handlers
            // are attached to each child as well as to the panel that fills the tile; a click
            // anywhere on the tile counts.
            foreach (Control ctrl in new Control[] { this.imagePanel, this.thumbnailPictureBox, this.nameLabel, this.infoLabel })
            {
                ctrl.Click += new EventHandler(OnClick);
                ctrl.DoubleClick += new EventHandler(OnDoubleClick);
            }
        }

        void OnClick(object sender, EventArgs e)
        {
            // Takes focus, then flips check: an unselected tile becomes selected and reports
            // Selected true, and a second click reports false.
            this.Focus();
            check = !check;
            if (ImageClicked != null)
            {
                ImageClicked(this, new ClickArgs(check));
            }
        }

        void OnDoubleClick(object sender, EventArgs e)
        {
            // Passes check as it stands, without toggling it.
            if (ImageDoubleClicked != null)
            {
                ImageDoubleClicked(this, new ClickArgs(check));
            }
        }
    }

    /// <summary>
    /// Whether the clicked thumbnail is now selected.
    /// </summary>
    public class ClickArgs : EventArgs
    {
        public bool Selected;

        public ClickArgs(bool selected)
        {
            Selected = selected;
        }
    }

    /// <summary>
    /// A thumbnail of a page that is not shown: kept so that its page can be shown again.
    /// </summary>
    public class ImageControlState
    {
        /// <summary>
        /// These fields match a tile's fileName, InfoString, link, check and inserted, with Url
        /// alongside, so a tile's values can be held without keeping the control itself.
        /// </summary>
        public string Url;
        public string FileName;
        public string InfoString;
        public string link;
        public bool check;
        public bool inserted;
    }
}
