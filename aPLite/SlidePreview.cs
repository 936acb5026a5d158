/*
 * Keeps a single enlarged-slide window. GetSlideViewInstance hands out the same form until it is
 * closed or disposed, and closing clears the static reference so the next call builds a new one.
 * Each SetSlide fills the window with either the picture box or a Flash control created by
 * reflection, then sets the title and the client size.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace WelteVan.Lite
{
    /// <summary>
    /// The window that shows the selected slide enlarged. One window is shared by all slides.
    /// </summary>
    public class SlidePreview : Form
    {
        private const string SLIDE_PREVIEW_ASSEMBLY_NAMESPACE = "WelteVan.Lite.SlideFlashPreview";
        private static SlidePreview slideViewInstance = null;
        private PictureBox slidePictureBox;

        private SlidePreview()
        {
            slidePictureBox = new PictureBox();
            slidePictureBox.Dock = DockStyle.Fill;
            slidePictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            slidePictureBox.BackColor = Color.White;
            Controls.Add(slidePictureBox);
            Font = new Font("Tahoma", 8.25F);
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            FormClosed += new FormClosedEventHandler(SlidePreview_FormClosed);
        }

        /// <summary>
        /// Returns the slide window, creating it when it is not open
        /// </summary>
        internal static SlidePreview GetSlideViewInstance()
        {
            // A disposed form is replaced as well, since a disposed window cannot be shown again.
            if (slideViewInstance == null || slideViewInstance.IsDisposed)
            {
                slideViewInstance = new SlidePreview();
            }
            return slideViewInstance;
        }

        /// <summary>
        /// Plays the slide's Flash file in the Flash preview control (SELVARIA.APFP.dll beside the program)
        /// </summary>
        internal void SetSlide(string title, string slideSWF, int slideWidth, int slideHeight)
        {
            // The control type is found by name at run time, and LoadSlide is invoked on it with
            // the SWF path. Controls.Clear then removes the picture box, which stays in its field
            // so the image overload can add it back.
            Assembly slideFlashPreviewAssembly = Assembly.LoadFrom(Application.StartupPath + "\\SELVARIA.APFP.dll");
            Type slidePreviewType = slideFlashPreviewAssembly.GetType(SLIDE_PREVIEW_ASSEMBLY_NAMESPACE);
            Control slidePreviewObject = (Control)Activator.CreateInstance(slidePreviewType);
            slidePreviewType.GetMethod("LoadSlide").Invoke(slidePreviewObject, new object[] { slideSWF });
            Controls.Clear();
            slidePreviewObject.Dock = DockStyle.Fill;
            Controls.Add(slidePreviewObject);
            ShowSlideSize(title, slideWidth, slideHeight);
        }

        /// <summary>
        /// Shows the slide's image
        /// </summary>
        internal void SetSlide(string title, Image slideImage, int slideWidth, int slideHeight)
        {
            if (!Controls.Contains(slidePictureBox))
            {
                Controls.Clear();
                Controls.Add(slidePictureBox);
            }
            slidePictureBox.Image = slideImage;
            ShowSlideSize(title, slideWidth, slideHeight);
        }

        private void ShowSlideSize(string title, int slideWidth, int slideHeight)
        {
            Text = title;
            // Only positive sizes resize the window: a 720 by 540 slide gives a 720 by 540 client
            // area, while 0 for either dimension keeps the current size.
            if (slideWidth > 0 && slideHeight > 0)
            {
                ClientSize = new Size(slideWidth, slideHeight);
            }
        }

        private void SlidePreview_FormClosed(object sender, FormClosedEventArgs e)
        {
            slideViewInstance = null;
        }
    }
}
