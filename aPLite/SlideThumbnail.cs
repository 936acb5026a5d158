/*
 * Shows one slide as a clickable thumbnail. The constructor stores the shared Common object and
 * the slide's info, then LoadSlideInfo fills in the tooltip text, picture, badge icons and
 * duration. The isSelected flag, set through SetSelectionBackGround, stops the hover handlers from
 * overwriting the selection shading. A user click or RaiseClickEvent raises ThumbnailClickedEvent,
 * and SetSlideTimings routes duration updates to the control's thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WelteVan.Lite
{
    partial class SlideThumbnail : UserControl
    {

        #region Generated Declarations
        private const Int32 slideHeight = 88;
        private const Int32 slideWidth = 118;
        /// <summary>
        /// Created on the first hover and reused after that, so repeated hovers do not pile up
        /// ToolTip instances.
        /// </summary>
        private ToolTip slideNumberToolTip = null;
        
        private string toolTipText = "";

        #endregion

        //Contstructor
        internal SlideThumbnail(Common.SlideInfo slideInfoObject, ref Common commonFieldsObject)
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            // Both fields must be set before LoadSlideInfo runs, because it reads slideInfo and
            // calls into commonFields.
            commonFields = commonFieldsObject;
            slideInfo = slideInfoObject;
            LoadSlideInfo();
        }


        //Event declarations
        internal delegate void ThumbnailClicked(ref Common.SlideInfo slideInfo , SlideThumbnail sender , string frameNumber);
        /// <summary>
        /// Subscribe before any click or RaiseClickEvent call, because the click handler invokes
        /// this event directly.
        /// </summary>
        internal event ThumbnailClicked ThumbnailClickedEvent;

        #region User Defined Event Handlers


        private void slideImagePanel_MouseEnter(object sender, EventArgs e)
        {
            // A selected thumbnail keeps its selection shading while hovered.
            if (!isSelected)
            {
                this.slideBgPanel.BackgroundImage = Properties.Resources.Untitled_1_copy;
                this.mainTableLayoutPanel.BackgroundImage = Properties.Resources.hover_shades_06;
            }
        }

        private void slideImagePanel_MouseLeave(object sender, EventArgs e)
        {
            // Leaving the thumbnail clears only the hover shading; a selected thumbnail keeps its
            // background.
            if (!isSelected)
            {
                this.slideBgPanel.BackgroundImage = null;
                this.mainTableLayoutPanel.BackgroundImage = null;
            }
        } 		

        #endregion

        #region Private Member Variables

        private Common.SlideInfo slideInfo;
        private bool isSelected;
        private Common commonFields;

        #endregion

        #region Private Methods

        #region Click handling
        internal Common.SlideInfo GetSlideInfoObject
        {
            get { return slideInfo; }
        }

        /// <summary>
        /// Lets code select a thumbnail through the same path as a user click.
        /// </summary>
        internal void RaiseClickEvent() 
        {
            slideImagePanel_Click(this, new EventArgs());
        }
       private void slideImagePanel_Click(object sender, EventArgs e)
       {
           // slideInfo is passed by ref, so a handler can replace the stored value. The frame
           // number is always "0" here.
           ThumbnailClickedEvent(ref slideInfo, this, "0");
       }
        #endregion

       


       private void LoadSlideInfo()
       {
           
           
              // Example with slideNumber 3: the title "Slide 3" becomes "slide3" and matches,
              // giving the tooltip "Slide 3". The title "Intro" gives "Slide 3: Intro".
              if (slideInfo.slideTitle.ToLower().Replace(" ", "") != "slide" + slideInfo.slideNumber.ToString())
              toolTipText = "Slide " + slideInfo.slideNumber.ToString() + ": " + slideInfo.slideTitle.Trim();  
              else
                    toolTipText = "Slide " + slideInfo.slideNumber.ToString();
	      
         // If the file does not exist, the designer's placeholder image stays in place.
         if (System.IO.File.Exists(slideInfo.slideImage))
            {

                slidePictureBox.Image = commonFields.GetImageAsGraphics(slideInfo.slideImage, 90, 120);
            }
            if (slideInfo.hasAnimation)
            {
                firstLabel.Image = global::WelteVan.Lite.Properties.Resources.animated;
                firstLabel.Visible = true;

                  
                ToolTip tt = new ToolTip();
               
                tt.SetToolTip(firstLabel, "Slide has animations");

            }


            if (slideInfo.hasAudio)
            {

                // Animation claims the first badge slot. Audio takes the second slot when the
                // first is already shown, and the first slot otherwise.
                if (firstLabel.Visible)
                {
                    secondLabel.Image = global::WelteVan.Lite.Properties.Resources.audio;
                    secondLabel.Visible = true;

                    ToolTip tt = new ToolTip();
                    tt.SetToolTip(secondLabel, "Slide has audio");
                }
                else
                {
                    firstLabel.Image = global::WelteVan.Lite.Properties.Resources.audio;
                    firstLabel.Visible = true;

                    ToolTip tt = new ToolTip();
                    tt.SetToolTip(firstLabel, "Slide has audio");
                }

            }



            // Drops the first three characters, so "00:03:05" is shown as "03:05". A string
            // shorter than three characters throws ArgumentOutOfRangeException.
            this.durationLabel.Text = slideInfo.duration.Substring(3);

        
       }

        /// <summary>
        /// Safe to call from a worker thread: Invoke runs UpdateStatusMethod on the control's
        /// thread and blocks until it returns. The control's handle must already exist.
        /// </summary>
        internal void SetSlideTimings(string timeValue)
        {
            updateStatusObject = new UpdateStatusLabels(UpdateStatusMethod);

            this.Invoke(updateStatusObject, new object[] { "slideDurationLabel", timeValue });
        }

        internal UpdateStatusLabels updateStatusObject;
        internal delegate void UpdateStatusLabels(string controlToUpdate, string timeValue);


        private void UpdateStatusMethod(string controlToUpdate, string timeValue)
        {
            // The control name is matched case-insensitively, and unknown names are ignored.
            controlToUpdate = controlToUpdate.ToLower();

            
            switch (controlToUpdate)
            {        
                case "slidedurationlabel":
                    this.durationLabel.Text = timeValue;
                    break;
            }
            
        }

        /// <summary>
        /// true clears the selection and both backgrounds. false applies the selection shading and
        /// marks the thumbnail selected.
        /// </summary>
        internal void SetSelectionBackGround(bool clearBackground) 
        {

            

            if (clearBackground)
            {
                isSelected = false;
                this.mainTableLayoutPanel.BackgroundImage = null;
                this.slideBgPanel.BackgroundImage = null;
            }
            else
            {
                this.mainTableLayoutPanel.BackgroundImage = Properties.Resources.selected_shades_08;
                this.slideBgPanel.BackgroundImage = Properties.Resources.Untitled_1_copy;
                isSelected = true;
            }
        }
        #endregion

   

   

        private void SlideThumbnail_Load(object sender, EventArgs e)
        {
        }

        private void SlideThumbnail_Paint(object sender, PaintEventArgs e)
        {
     

            // Every paint makes the bottom row visible again.
            bottomTableLayoutPanel.Visible = true;
        }

        private void slidePictureBox_MouseHover(object sender, EventArgs e)
        { 
            if(slideNumberToolTip == null)
        slideNumberToolTip =new ToolTip();

            slideNumberToolTip.Show(toolTipText,slidePictureBox) ;
        }


   

      
	  

    }
}
