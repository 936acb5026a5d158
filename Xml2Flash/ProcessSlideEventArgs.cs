using System;

namespace PRIRIRIO.Xml2Flash
{
    /// <summary>
    /// Every property has an unchecked public setter, and all handlers of one event share this
    /// instance, so one handler's change is visible to the handlers after it.
    /// </summary>
    public class ProcessSlideEventArgs : EventArgs
    {
      
      
        private int presentSlide;
        private int totalSlides;
        private int framesInCurrentSlide;
        private string slideName;
        private string slideImage;
        /// <summary>
        /// This starts as an empty string, so readers get a non-null value when no transition is
        /// set. slideName and slideImage have no initializer and stay null until assigned.
        /// </summary>
        private string transitionSettings = string.Empty;
        /// <summary>
        /// Both sizes are 0 until set.
        /// </summary>
        private double slideHeight;
        private double slideWidth;
      
        public ProcessSlideEventArgs()
        {
        }

        /// <summary>
        ///	Gets the present slide of the presentation.
        /// </summary>
        public int PresentSlide
        {
            get
            {
                return this.presentSlide;
            }
            set
            {
                this.presentSlide = value;
            }
        }
        /// <summary>
        /// Gets the total slide of the presentation .
        /// </summary>
        public int TotalSlides
        {
            get
            {
                return this.totalSlides;
            }
            set
            {
                // Nothing here keeps PresentSlide within this total.
                this.totalSlides = value;
            }
        }
        /// <summary>
        /// Gets the frame count in the present slide.
        /// </summary>
        public int FramesInCurrentSlide
        {
            get
            {
                return this.framesInCurrentSlide;
            }
            set
            {
                this.framesInCurrentSlide = value;
            }
        }		
        /// <summary>
        ///	Returns the current slide's name.
        /// </summary>
        public string SlideName
        {
            get
            {
                return this.slideName;
            }
            set
            {
                this.slideName = value;
            }
        }
        /// <summary>
        ///	Returns the current slide's image.
        /// </summary>
        public string SlideImage
        {
            get
            {
                return this.slideImage;
            }
            set
            {
                this.slideImage = value;
            }
        }

        /// <summary>
        ///	Returns the current Transition settings.
        /// </summary>
        public string TransitionSettings
        {
            get
            {
                return this.transitionSettings;
            }
            set
            {
                this.transitionSettings = value;
            }
        }

        /// <summary>
        ///	Sets or gets the width.
        /// </summary>
        public double SlideWidth
        {
            get
            {
                return this.slideWidth;
            }
            set
            {
                this.slideWidth = value;
            }
        }
        /// <summary>
        ///	Sets or gets the height.
        /// </summary>
        public double SlideHeight
        {
            get
            {
                return this.slideHeight;
            }
            set
            {
                this.slideHeight = value;
            }
        }
        /// <summary>
        ///	Sets the present slide.
        /// </summary>
        public void ProcessSlideFireEventArgs(int slideCount)
        {
            // Only the present slide changes here. Total, frames, name, image, transition and size
            // keep their earlier values, so a reused instance carries the previous slide's data
            // forward.
            this.presentSlide = slideCount;
        }
    }
}
