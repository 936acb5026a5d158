/*
 * Turns PowerPoint slides into resized JPEG thumbnails, using the PowerPoint interop object model
 * and System.Drawing. Each method walks a Hashtable of requested sizes and, for each entry,
 * exports the slide at its page-setup size to a temporary "_high.jpg". It then redraws that image
 * into a smaller bitmap with the slide's aspect ratio, saves it as a ".jpg" in a Thumbnails folder
 * and deletes the temporary file. CreateThumbnailsForAStream and CreateThumbnailsForAStream1 use
 * m_PPTPresentation and m_XMLFilePath as the rest of the class has set them.
 * CreateThumbnailsForAStreamWithoutConversion opens the presentation itself and calls
 * ClosePowerPoint when done. A failed resize is swallowed for that entry; other errors are logged
 * when bLogFile is set and then rethrown.
 */
using System;
using System.IO;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Core;

namespace WelteVan.CM.Rebuild.Flash.PPT2XMLXP
{
    /// <summary>
    /// This class will convert Powerpoint file to XML.
    /// </summary>
    /// 
    public partial class PPT2XMLConversion
    {
        /// <summary>
        /// Makes thumbnails of one slide from a Hashtable whose keys are "width,height" strings and
        /// whose values are flags. Output names embed the slide number and the key, so thumbnails
        /// of several slides can share one folder without overwriting each other.
        /// </summary>
        internal void CreateThumbnailsForAStream(Hashtable htThumbmails, int SlideNumber, PowerPoint.Slide objSlideForThumbnail)
        {

            try
            {

                // The folder is the directory of m_XMLFilePath, up to and including its last
                // backslash, plus "Thumbnails"; for a path with no backslash, LastIndexOf gives -1
                // and the folder becomes a relative "Thumbnails".
                string thumbnailsFolder = this.m_XMLFilePath.Substring(0, m_XMLFilePath.LastIndexOf("\\") + 1) + "Thumbnails";
                if (!System.IO.Directory.Exists(thumbnailsFolder))
                    System.IO.Directory.CreateDirectory(thumbnailsFolder);
                // An empty table skips the loop, but the Thumbnails folder has already been
                // created by then.
                if (htThumbmails.Count > 0)
                {
                    foreach (System.Collections.DictionaryEntry item in htThumbmails)
                    {

                        // ToString().ToUpper() makes "true", "True" and a boolean true all match;
                        // any other value skips the entry unless this is slide 1, where every
                        // entry is made.
                        if (item.Value.ToString().ToUpper()=="TRUE" || SlideNumber ==1)
                        {
                            // For slide 3 and key "200,150" this gives "slide3_200,150", so the
                            // files are slide3_200,150_high.jpg (temporary) and slide3_200,150.jpg
                            // (kept).
                            string thumbNailFileName = "slide" + SlideNumber.ToString() + "_" + item.Key.ToString();
                            string filePath = item.Key.ToString();
                            string outputPath;
                            // The key is split at its first comma; a key without a comma makes
                            // IndexOf return -1, Substring throws, and the outer catch logs and
                            // rethrows, so the remaining entries are not processed.
                            string thumwidth = filePath.Substring(0, filePath.IndexOf(","));
                            string thumheight = filePath.Substring(filePath.IndexOf(",") + 1);
                            string outputFilePath;
                            outputPath = thumbnailsFolder + "\\" + thumbNailFileName + "_high.jpg";
                            outputFilePath = thumbnailsFolder + "\\" + thumbNailFileName + ".jpg";

                            if (this.bLogFile)
                            {
                                writeLogFileObject.WriteLog(this.logFilePath, "Creating Thumbnail :--    W =  " + thumwidth + "  H =  " + thumheight + "outputPath = " + outputFilePath, "EC_AS_Thumb");
                            }


                            // Export writes the whole slide at the page-setup width and height
                            // truncated to int; this file is only the source for the resize below
                            // and is deleted after it.
                            objSlideForThumbnail.Export(outputPath, "jpg", (int)this.m_PPTPresentation.PageSetup.SlideWidth, (int)this.m_PPTPresentation.PageSetup.SlideHeight);


                            int listH, listW;

                            listH = 0;
                            listW = 0;
                            // Landscape slides take the requested width, capped at the slide
                            // width, and derive the height from the slide aspect; other slides,
                            // square ones included, take the requested height and derive the
                            // width. For a 720 by 540 slide, key "200,150" gives listW 200 and
                            // listH (int)(200 * 0.75) = 150, while key "1000,100" gives 720 by
                            // 540, because the width is capped and the requested height plays no
                            // part.
                            if (this.m_PPTPresentation.PageSetup.SlideWidth > this.m_PPTPresentation.PageSetup.SlideHeight)
                            {
                                if (Convert.ToDouble(thumwidth) > this.m_PPTPresentation.PageSetup.SlideWidth)
                                    listW = (int)this.m_PPTPresentation.PageSetup.SlideWidth;

                                else
                                    listW = Convert.ToInt32(thumwidth);


                                listH = (int)(listW * (this.m_PPTPresentation.PageSetup.SlideHeight / this.m_PPTPresentation.PageSetup.SlideWidth));


                            }
                            else
                            {

                                // For a 540 by 720 portrait slide, key "300,200" gives listH 200
                                // and listW (int)(200 * 0.75) = 150; a requested height above 720
                                // is capped at 720.
                                if (Convert.ToDouble(thumheight) > this.m_PPTPresentation.PageSetup.SlideHeight)
                                    listH = (int)this.m_PPTPresentation.PageSetup.SlideHeight;

                                else
                                    listH = Convert.ToInt32(thumheight);

                                listW = (int)(listH * (this.m_PPTPresentation.PageSetup.SlideWidth / this.m_PPTPresentation.PageSetup.SlideHeight));
                            }

                            // Loading sits outside the inner try, so a missing or unreadable
                            // export reaches the outer catch and stops the loop. GDI+ keeps the
                            // file open while the Image is alive, which is why it is disposed
                            // before the delete below.
                            System.Drawing.Image imgPhoto = System.Drawing.Image.FromFile(Path.GetFullPath(outputPath));

                            double sourceWidthD;
                            sourceWidthD = Convert.ToDouble(listW);
                            double sourceHeightD;
                            sourceHeightD = Convert.ToDouble(listH);

                            Bitmap objBitmap = null;

                            // Failures from here to the save are swallowed, so the entry gets no
                            // thumbnail and the loop moves on. For example, a requested size of
                            // "0,0" makes the Bitmap constructor throw.
                            try
                            {
                                // Create Bitmap
                                objBitmap = new Bitmap((int)sourceWidthD, (int)sourceHeightD);

                                // Attach graphic with the bitmap
                                Graphics g = Graphics.FromImage(objBitmap);

                                // Smooth the image
                                g.SmoothingMode = SmoothingMode.HighQuality;
                                // Drawing into the bitmap's full bounds scales the whole export
                                // down to listW by listH with bilinear filtering.
                                g.InterpolationMode = InterpolationMode.HighQualityBilinear;


                                //  Draw the bitmap. Solution for dark images...
                                g.DrawImage(imgPhoto, 0, 0, objBitmap.Width, objBitmap.Height);


                                // Free some resource before use
                                imgPhoto.Dispose();


                                // Save the bitmap into the output file
                                objBitmap.Save(Path.GetFullPath(outputFilePath), ImageFormat.Jpeg);


                                // Free some resource after use
                                objBitmap.Dispose();
                                g.Dispose();
                            }
                            catch (Exception e)
                            {
                            }



                            //  Delete high res thumbnail
                            try
                            {
                                // This delete runs whether or not the resize succeeded. If it
                                // fails, for example because the image is still open after an
                                // error above, the failure is ignored and the _high.jpg stays
                                // behind.
                                File.Delete(outputPath);
                            }
                            catch { }

                        }
                    }
                }

            }
            catch (System.Threading.ThreadAbortException threadAbortException)
            {
                // Thread aborts are passed on without being logged.
                throw threadAbortException;

            }
            catch (System.Exception ex)
            {

                // Logging is optional, and its own failure is swallowed, so the exception that
                // propagates is the original one.
                try
                {
                    if (bLogFile == true)
                        writeLogFileObject.WriteLog(this.logFilePath, "Error Creating Multiple Thumbnails " + ex.Message + " ", "EC_AS_Thumb");
                }
                catch { }
                // Rethrowing here abandons every entry not yet processed.
                throw ex;
            }

        }

        /// <summary>
        /// Makes thumbnails of slide 1 only, from a Hashtable whose keys are output file names and
        /// whose values are "width,height" strings. Unlike CreateThumbnailsForAStream, every entry
        /// is used and only the requested width counts; the height always follows from the slide
        /// aspect.
        /// </summary>
        internal void CreateThumbnailsForAStream1(Hashtable htThumbmails)
        {
            try
            {
                // As in CreateThumbnailsForAStream, the Thumbnails folder sits beside
                // m_XMLFilePath and is created even when the table is empty.
                string thumbnailsFolder = this.m_XMLFilePath.Substring(0, m_XMLFilePath.LastIndexOf("\\") + 1) + "Thumbnails";
                if (!System.IO.Directory.Exists(thumbnailsFolder))
                    System.IO.Directory.CreateDirectory(thumbnailsFolder);

                // Interop collections are 1-based, so Item(1) is the first slide.
                PowerPoint.Slide objSlideForThumbnail = this.m_PPTPresentation.Slides.Item(1);

                if (htThumbmails.Count > 0)
                {
                    foreach (System.Collections.DictionaryEntry item in htThumbmails)
                    {
                        string thumbNailFileName;
                        thumbNailFileName = item.Key.ToString();
                        // The extension is cut at the last dot, but only when a dot appears after
                        // the first character: "cover.small.png" becomes "cover.small", while
                        // ".png" or a name without a dot is kept whole.
                        if (thumbNailFileName.IndexOf(".") > 0)
                            thumbNailFileName = thumbNailFileName.Substring(0, thumbNailFileName.LastIndexOf("."));


                        // Here the size string comes from the value, not from the key.
                        string filePath = item.Value.ToString();

                        string outputPath;
                        string thumwidth = filePath.Substring(0, filePath.IndexOf(","));
                        string thumheight = filePath.Substring(filePath.IndexOf(",") + 1);
                        string outputFilePath;

                        outputPath = thumbnailsFolder + "\\" + thumbNailFileName + "_high.jpg";
                        // ".jpg" is added to the stripped name, so key "cover.png" is saved as
                        // cover.jpg in JPEG format.
                        outputFilePath = thumbnailsFolder + "\\" + thumbNailFileName + ".jpg";

                        if (this.bLogFile)
                        {
                            writeLogFileObject.WriteLog(this.logFilePath, "Creating Thumbnail :--    W =  " + thumwidth + "  H =  " + thumheight + "outputPath = " + outputFilePath, "EC_AS_Thumb");
                        }


                        // The full-size export is the temporary source for the resize and is
                        // removed afterwards.
                        objSlideForThumbnail.Export(outputPath, "jpg", (int)this.m_PPTPresentation.PageSetup.SlideWidth, (int)this.m_PPTPresentation.PageSetup.SlideHeight);


                        // Only the width is capped, at the slide width, and thumheight is parsed
                        // but not used for the size. For a 720 by 540 slide, value "360,999" gives
                        // 360 by (int)(360 * 0.75) = 270, and "1000,50" gives 720 by 540.
                        if (Convert.ToDouble(thumwidth) > this.m_PPTPresentation.PageSetup.SlideWidth)
                            thumwidth = this.m_PPTPresentation.PageSetup.SlideWidth.ToString();

                        int listH;

                        listH = 0;


                        listH = (int)(Convert.ToDouble(thumwidth) * (this.m_PPTPresentation.PageSetup.SlideHeight / this.m_PPTPresentation.PageSetup.SlideWidth));


                        // A load failure escapes to the outer catch and ends the loop, while
                        // resize failures below are swallowed for that entry only.
                        System.Drawing.Image imgPhoto = System.Drawing.Image.FromFile(Path.GetFullPath(outputPath));

                        double sourceWidthD;

                        sourceWidthD = Convert.ToDouble(thumwidth);
                        double sourceHeightD;
                        sourceHeightD = Convert.ToDouble(listH);

                        Bitmap objBitmap = null;

                        try
                        {
                            // Create Bitmap
                            objBitmap = new Bitmap((int)sourceWidthD, (int)sourceHeightD);

                            // Attach graphic with the bitmap
                            Graphics g = Graphics.FromImage(objBitmap);

                            // Smooth the image
                            g.SmoothingMode = SmoothingMode.HighQuality;
                            g.InterpolationMode = InterpolationMode.HighQualityBilinear;


                            //  Draw the bitmap. Solution for dark images...
                            g.DrawImage(imgPhoto,
                                        0,
                                        0,
                                        objBitmap.Width,
                                        objBitmap.Height);


                            // Free some resource before use
                            imgPhoto.Dispose();


                            // Save the bitmap into the output file
                            objBitmap.Save(Path.GetFullPath(outputFilePath), ImageFormat.Jpeg);


                            // Free some resource after use
                            objBitmap.Dispose();
                            g.Dispose();
                        }
                        catch (System.Exception ex)
                        {

                        }



                        //  Delete high res thumbnail
                        try
                        {
                            // The temporary export is removed even when the resize failed; a
                            // failed delete is ignored.
                            File.Delete(outputPath);
                        }
                        catch { }

                    }
                }

            }

            catch (System.Threading.ThreadAbortException threadAbortException)
            {
                throw threadAbortException;

            }
            catch (System.Exception ex)
            {

                try
                {
                    if (bLogFile == true)
                        writeLogFileObject.WriteLog(this.logFilePath, "Error Creating Multiple Thumbnails " + ex.Message + " ", "EC_AS_Thumb");
                }
                catch { }
                // Rethrowing ends the loop, so later entries get no thumbnail.
                throw ex;
            }

        }

        /// <summary>
        /// Conversion Function
        /// </summary>
        public delegate void SlideProcessed(Object sender, Object e);

        /// <summary>
        /// Function To Convert PPT To Thumbnail w/o Conversion
        /// </summary>
        /// <param name="sourceFilePath"></param>
        /// <param name="htThumbnails"></param>
        /// <param name="thumbnailsFolder"></param>
        public void CreateThumbnailsForAStreamWithoutConversion(string sourceFilePath,
                                                                Hashtable htThumbnails,
                                                                string thumbnailsFolder)
        {

            // When the source path is blank or the table is empty, nothing happens and PowerPoint
            // is not even started; a null path or table throws on this check.
            if (sourceFilePath.Trim().Length > 0 && htThumbnails.Count > 0)
            {
                // When the file does not exist, the open step is skipped and the work below runs
                // on whatever m_PPTPresentation already holds. If that is null, the outer catch
                // logs the error, calls ClosePowerPoint and rethrows.
                if (System.IO.File.Exists(sourceFilePath))
                {

                    try
                    {
                        // A new PowerPoint instance is started for this call. The file is opened
                        // read-only, untitled and without a window, which are the ReadOnly,
                        // Untitled and WithWindow arguments of Open. An open failure is logged and
                        // rethrown before any of the ClosePowerPoint calls below.
                        m_PPTApp = new PowerPoint.ApplicationClass();
                        m_PPTPresentation = m_PPTApp.Presentations.Open(sourceFilePath,
                                                                    MsoTriState.msoTrue,
                                                                    MsoTriState.msoTrue,
                                                                    MsoTriState.msoFalse);
                    }
                    catch (Exception e)
                    {
                        try
                        {
                            if (bLogFile == true)
                                writeLogFileObject.WriteLog(this.logFilePath,
                                                            "Error Opening file : " + sourceFilePath + "     " + e.Message + " ",
                                                            "EC_AS_ThumbWithoutConversion");
                        }
                        catch { }

                        throw e;
                    }
                }

                try
                {
                    string thumbFolder;

                    //  Set thumnail folder path
                    thumbFolder = thumbnailsFolder.Trim();
                    // A blank thumbnailsFolder falls back to a Thumbnails folder in the directory
                    // of sourceFilePath.
                    if (thumbFolder.Length <= 0)
                        thumbFolder = System.IO.Path.GetDirectoryName(sourceFilePath) + "\\Thumbnails";

                    //  Create the thumbnail folder if it doesn't exist
                    if (!System.IO.Directory.Exists(thumbFolder))
                        System.IO.Directory.CreateDirectory(thumbFolder);


                    PowerPoint.Slide objSlideForThumbnail;
                    // Only slide 1 is exported; keys name the output files and values hold
                    // "width,height", with the same extension rule as CreateThumbnailsForAStream1.
                    objSlideForThumbnail = this.m_PPTPresentation.Slides.Item(1);
                    if (htThumbnails.Count > 0)
                    {
                        foreach (System.Collections.DictionaryEntry item in htThumbnails)
                        {
                            string thumbNailFileName;
                            thumbNailFileName = item.Key.ToString();
                            if (thumbNailFileName.IndexOf(".") > 0)
                                thumbNailFileName = thumbNailFileName.Substring(0, thumbNailFileName.LastIndexOf("."));


                            string filePath;
                            filePath = item.Value.ToString();

                            string outputPath;
                            string thumwidth = filePath.Substring(0, filePath.IndexOf(","));
                            string thumheight = filePath.Substring(filePath.IndexOf(",") + 1);
                            string outputFilePath;

                            outputPath = thumbFolder + "\\" +
                                         thumbNailFileName + "_high.jpg";
                            outputFilePath = thumbFolder + "\\" +
                                             thumbNailFileName + ".jpg";

                            objSlideForThumbnail.Export(outputPath,
                                                        "jpg",
                                                        (int)this.m_PPTPresentation.PageSetup.SlideWidth,
                                                        (int)this.m_PPTPresentation.PageSetup.SlideHeight);


                            // Sizing uses the width only, as in CreateThumbnailsForAStream1: on a
                            // 720 by 540 slide, value "200,400" gives a 200 by 150 image.
                            if (Convert.ToDouble(thumwidth) > this.m_PPTPresentation.PageSetup.SlideWidth)
                            {
                                thumwidth = this.m_PPTPresentation.PageSetup.SlideWidth.ToString();
                            }


                            int listH;

                            listH = 0;


                            listH = (int)(Convert.ToDouble(thumwidth) * (this.m_PPTPresentation.PageSetup.SlideHeight / this.m_PPTPresentation.PageSetup.SlideWidth));


                            // A load failure here goes to the outer catch, which shuts PowerPoint
                            // down and rethrows.
                            System.Drawing.Image imgPhoto = System.Drawing.Image.FromFile(Path.GetFullPath(outputPath));

                            double sourceWidthD;

                            sourceWidthD = Convert.ToDouble(thumwidth);
                            double sourceHeightD;
                            sourceHeightD = Convert.ToDouble(listH);

                            Bitmap objBitmap = null;

                            try
                            {
                                // Create Bitmap
                                objBitmap = new Bitmap((int)sourceWidthD, (int)sourceHeightD);

                                // Attach graphic with the bitmap
                                Graphics g = Graphics.FromImage(objBitmap);

                                // Smooth the image
                                g.SmoothingMode = SmoothingMode.HighQuality;
                                g.InterpolationMode = InterpolationMode.HighQualityBilinear;


                                //  Draw the bitmap. Solution for dark images...
                                g.DrawImage(imgPhoto,
                                            0,
                                            0,
                                             objBitmap.Width,
                                             objBitmap.Height);



                                // Free some resource before use
                                imgPhoto.Dispose();

                                // Save the bitmap into the output file
                                objBitmap.Save(Path.GetFullPath(outputFilePath), ImageFormat.Jpeg);


                                // Free some resource after use
                                objBitmap.Dispose();
                                g.Dispose();
                            }
                            catch (System.Exception ex)
                            {
                            }

                            //  Delete high res thumbnail
                            try
                            {
                                // The temporary export is removed whether or not the resize
                                // succeeded.
                                File.Delete(outputPath);
                            }
                            catch { }

                        } //  End foreach
                    }     //  End if

                }         //  End try

                catch (System.Threading.ThreadAbortException threadAbortException)
                {
                    throw threadAbortException;
                }
                catch (System.Exception ex)
                {
                    // This path logs under its own code, "EC_AS_Thumb_WC".
                    try
                    {
                        if (bLogFile == true)
                            writeLogFileObject.WriteLog(this.logFilePath,
                                                        "Error Creating Multiple Thumbnails " + ex.Message + " ",
                                                        "EC_AS_Thumb_WC");
                    }
                    catch { }

                    // PowerPoint is shut down on the error path too. Any failure during the
                    // shutdown is swallowed, so the original exception is what gets rethrown.
                    try
                    {
                        ClosePowerPoint();
                        m_PPTApp = null;
                        m_PPTPresentation = null;
                    }
                    catch { }

                    throw ex;
                }

                try
                {
                    // On success PowerPoint is closed and both fields are cleared, so the next
                    // call opens its own instance; shutdown errors are ignored.
                    ClosePowerPoint();
                    //  Do not forget to reset
                    m_PPTApp = null;
                    m_PPTPresentation = null;
                }//  End try
                catch
                { }

            }     //  End if
        }


    }

    /// <summary>
    /// Specifies current state of the Conversion process.
    /// </summary>
    public enum PPT2XMLState : int
    {
        /// <summary>
        /// PPT2XML conversion object is created. All user defined properties are uninitialized.
        /// </summary>
        Uninitialized = 0,

        /// <summary>
        /// PPT2XML conversion object is created, but the values of user-defined properties are not correct.
        /// </summary>
        PropertyInitializationError = 1,

        /// <summary>
        /// There are error(s) occurred while  starting the conversion process.
        /// </summary>
        ProcessInitializingError = 2,

        /// <summary>
        /// Conversion process has been initialized.
        /// </summary>
        Initialized = 3,

        /// <summary>
        /// Conversion is going on...
        /// </summary>
        Processing = 4,

        /// <summary>
        /// One or more error(s) occurred while converting presentation slides to image files.
        /// </summary>
        ProcessingError = 5,

        /// <summary>
        /// Conversion process ended.
        /// </summary>
        Successful = 6

    }

}
