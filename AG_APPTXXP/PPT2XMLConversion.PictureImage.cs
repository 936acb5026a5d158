/*
 * Finds the image file that PowerPoint's HTML export wrote for the current picture shape, copies
 * it into the picture images folder and passes it on to ProcessImage. The presentation is saved as
 * HTML only when that file is missing. The slide's HTML is then searched for the shape's v:shapes
 * attribute and its src value. A multi-frame GIF is passed by path; other files, or a failure that
 * clears the name, go to the parameterless ProcessImage.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace WelteVan.CM.Rebuild.Flash.PPT2XMLXP
{
    public partial class PPT2XMLConversion
    {
        #region Private Methods
        private void ProcessPictureImage()
        {
            string hrefFileName = string.Empty;

            try
            {
                if (!File.Exists(this.PPTHtmlName))
                {
                    this.m_PPTPresentation.SaveAs(this.PPTHtmlName, PowerPoint.PpSaveAsFileType.ppSaveAsHTML, Microsoft.Office.Core.MsoTriState.msoFalse);
                }

                this.sSlideHTML = this.OpenHTMLFile(m_PPTSlide.SlideIndex, m_PPTSlide.Name);
                // Tries the id form first, e.g. shape Id 1027 gives v:shapes="_x0000_s1027".
                string shapeID = "v:shapes=\"_x0000_s" + this.m_PPTShape.Id;
                int shapeIndex = this.sSlideHTML.IndexOf(shapeID);

                if (shapeIndex < 0)
                {
                    // Falls back to the last word of the shape name, e.g. "Picture 5" gives
                    // Picture_x0020_5, where _x0020_ encodes the space.
                    shapeID = "Picture_x0020_" + this.m_PPTShape.Name.Substring(this.m_PPTShape.Name.LastIndexOf(" ") + 1);
                    shapeID = "v:shapes=\"" + shapeID;
                    shapeIndex = this.sSlideHTML.IndexOf(shapeID);
                }

                // Keeps only the text from the shape's attribute up to its style=, so the src=
                // found next belongs to this shape.
                this.sSlideHTML = this.sSlideHTML.Substring(shapeIndex);
                shapeID = "style=";
                shapeIndex = this.sSlideHTML.IndexOf(shapeID);
                this.sSlideHTML = this.sSlideHTML.Substring(0, shapeIndex);
                shapeID = "src=";
                shapeIndex = this.sSlideHTML.IndexOf(shapeID);
                // Adding 5 skips src= and its opening quote.
                hrefFileName = this.sSlideHTML.Substring(shapeIndex + 5);

                try
                {
                    if (hrefFileName.LastIndexOf("\"") >= 0)
                    {
                        hrefFileName = hrefFileName.Substring(0, hrefFileName.IndexOf("\""));
                    }
                }
                catch
                {
                }

         		// Overwrites any earlier copy; an exception in any step above reaches the catch
         		// below.
         		File.Copy(this.m_PPT2XMLFolderPath + "\\" + this.strSaveAsHTMLFolderName + "\\" + hrefFileName, this.m_ImagesPicturePath + "\\" + hrefFileName, true);
            }
            catch
            {
                hrefFileName = "";
                this.ProcessImage();
            }

            if (hrefFileName.Length > 0 && hrefFileName.Substring(hrefFileName.LastIndexOf(".") + 1).ToLower() == "gif")
            {
                Image tmpPicImg = Image.FromFile(this.m_ImagesPicturePath + "\\" + hrefFileName);
                FrameDimension dimension = new FrameDimension(tmpPicImg.FrameDimensionsList[0]);
                int frameCount = tmpPicImg.GetFrameCount(dimension);

                try
                {
                    // Disposing releases the file that Image.FromFile holds open before
                    // ProcessImage reopens it by path.
                    tmpPicImg.Dispose();
                    tmpPicImg = null;
                }
                catch
                {
                }

                if (frameCount > 1)
                {
                    this.ProcessImage(this.m_ImagesPicturePath + "\\" + hrefFileName);
                }
                else
                {
                    this.ProcessImage();
                }
            }
            else
            {
                this.ProcessImage();
            }
        }
        #endregion Private Methods
    }
}
