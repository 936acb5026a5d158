/*
 * Inserts picture, audio and video files into the slide shown in the first window of the active
 * PowerPoint presentation, using Office interop. Both overloads of InsertObjectInSlide work the
 * same way. They read the active presentation and its first window, take the slide from that
 * window's view, pick an insertion by file extension, and add a shape to the slide. Pictures are
 * clamped to the slide's size and centred, while audio and video get fixed positions and sizes.
 * Caught failures are reported by throwing the one InsertObjectException held in a field, after
 * overwriting its Description and CustomMessage.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace RalleTia
{
    using System.Drawing;
    using Office = Microsoft.Office.Core;
    using PowerPoint = Microsoft.Office.Interop.PowerPoint;
    

    /// <summary>
    /// Summary description for InsertObject.
    /// </summary>
    public class InsertObject
    {

        /// <summary>
        /// Created when an InsertObject is constructed; both methods read ActivePresentation from
        /// it, so they need a presentation open in this application.
        /// </summary>
        private PowerPoint.Application pptApplication = new PowerPoint.ApplicationClass();
        /// <summary>
        /// Reassigned from the application's active presentation at the start of every call.
        /// </summary>
        private PowerPoint.Presentation objpptPresentation = null;
        /// <summary>
        /// Holds the slide shown in the first window's view; the array overload sets it back to
        /// null after its missing-file check, the single-path overload leaves it set.
        /// </summary>
        private PowerPoint.Slide objSlide = null;

        /// <summary>
        /// One exception object is reused for every throw from this instance, so a caller keeping
        /// an earlier exception will see its Description and CustomMessage replaced by later
        /// failures.
        /// </summary>
        InsertObjectException objExInsertion = new InsertObjectException();

        /// <summary>
        /// Created by the array overload on the first missing path; null means no missing path has
        /// been recorded.
        /// </summary>
        System.Text.StringBuilder sbFileNotFound = null;

        


        public InsertObject()
        {
            
        }


        /// <summary>
        /// Inserts one file into the current slide; the path is not checked for existence, so a
        /// missing picture makes Image.FromFile throw, which is reported as "Unable insert Object
        /// in slide."
        /// </summary>
        public void InsertObjectInSlide(string sourcePath)
        {
            //Check if a presentation is open
            try
            {
                
                // Throws when no presentation or window is open, and the catch turns that into
                // InsertObjectException; the view type string is not used later, since reading it
                // only serves as the check.
                objpptPresentation = pptApplication.ActivePresentation;

                string sslide = pptApplication.ActivePresentation.Windows[1].ViewType.ToString();
            }
            catch (Exception ex)
            {
                objExInsertion.Description = "Unable to read slide or No Presentation open." + Environment.NewLine + ex.ToString();
                objExInsertion.CustomMessage = "Unable to read slide or No Presentation open.";

                throw objExInsertion;
                
            }

            if (objpptPresentation != null)
            {
                //if an active presentation exist, perform operations on the selected slide
                try
                {
                    //Create slide object
                    try
                    {
                        // View.Slide returns an object that is cast to Slide; this fails when the
                        // view shows no slide, for example in an empty presentation, and is
                        // reported with its own message.
                        object objslide = objpptPresentation.Windows[1].View.Slide;
                        objSlide = (PowerPoint.Slide)objslide;
                    }
                    catch (Exception ex)
                    {
                        objExInsertion.Description = "Unable to create slide object or no slides  in the presentation." + Environment.NewLine + ex.ToString();
                        objExInsertion.CustomMessage = "Unable to create slide object or no slides  in the presentation.";

                        throw objExInsertion;
                    }

                    string strSlideNumber = objSlide.SlideNumber.ToString();

                    // The extension is lower-cased first, so ".JPG" matches ".jpg"; any extension
                    // not listed falls to the default branch and is handled as a picture.
                    switch (Path.GetExtension(sourcePath).ToLower())
                    {
                        case ".gif":
                        case ".jpg":
                            // The image is loaded only to read its pixel width and height, which
                            // are then used directly as the shape's size on the slide.
                            Image imgSource = Image.FromFile(sourcePath);

                            float imageWidth = imgSource.Width;
                            float imageHeight = imgSource.Height;

                            imgSource = null;

                            float xCoord = 10;
                            float yCoord = 10;

                            float slideWidth = objpptPresentation.PageSetup.SlideWidth;
                            float slideHeight = objpptPresentation.PageSetup.SlideHeight;



                            // Each side is centred or clamped on its own; with a 720 by 540 slide
                            // and a 400 by 300 image, x is (720-400)/2 = 160 and y is (540-300)/2
                            // = 120, while a 1000 wide image gets width 720 and x 0 with its
                            // height unchanged.
                            if (imageWidth >= slideWidth)
                            {
                                imageWidth = slideWidth;
                                xCoord = 0;
                            }
                            else
                            {
                                float width = slideWidth - imageWidth;
                                xCoord = width / 2;
                            }

                            if (imageHeight >= slideHeight)
                            {
                                imageHeight = slideHeight;
                                yCoord = 0;
                            }
                            else
                            {
                                float height = slideHeight - imageHeight;
                                yCoord = (height / 2);
                            }

                            // LinkToFile false and SaveWithDocument true embed the picture in the
                            // presentation instead of linking to the file.
                            objSlide.Shapes.AddPicture(sourcePath, Office.MsoTriState.msoFalse, Office.MsoTriState.msoTrue, xCoord, yCoord, imageWidth, imageHeight);

                            break;

                        case ".mp3":
                        case ".wav":
                            // Audio gets a small 10 by 10 shape near the top-left corner of the
                            // slide.
                            PowerPoint.Shape aipptMedia = objSlide.Shapes.AddMediaObject( sourcePath, 10, 10, 10, 10);
                            break;
                        case ".avi":
                        case ".wmv":
                            // Video always gets a 400 by 300 frame at 10,10, whatever the movie's
                            // real size.
                            PowerPoint.Shape aipptMovie = objSlide.Shapes.AddMediaObject(sourcePath,  10, 10, 400, 300);
                            break;

                        // Any other extension goes through the same load, clamp and centre steps
                        // as the gif and jpg case.
                        default:
                            Image imgSourceDef = Image.FromFile(sourcePath);

                            float imageWidthDef = imgSourceDef.Width;
                            float imageHeightDef = imgSourceDef.Height;

                            imgSourceDef = null;

                            float xCoordDef = 10;
                            float yCoordDef = 10;

                            float slideWidthDef = objpptPresentation.PageSetup.SlideWidth;
                            float slideHeightDef = objpptPresentation.PageSetup.SlideHeight;



                            if (imageWidthDef >= slideWidthDef)
                            {
                                imageWidthDef = slideWidthDef;
                                xCoordDef = 0;
                            }
                            else
                            {
                                float width = slideWidthDef - imageWidthDef;
                                xCoordDef = width / 2;
                            }

                            if (imageHeightDef >= slideHeightDef)
                            {
                                imageHeightDef = slideHeightDef;
                                yCoordDef = 0;
                            }
                            else
                            {
                                float height = slideHeightDef - imageHeightDef;
                                yCoordDef = (height / 2);
                            }

                            objSlide.Shapes.AddPicture(sourcePath, Office.MsoTriState.msoFalse, Office.MsoTriState.msoTrue, xCoordDef, yCoordDef, imageWidthDef, imageHeightDef);

                            break;
                    }
                    
                }
                catch (InsertObjectException ex1)
                {
                    throw ex1;
                }
                catch (Exception ex)
                {
                    objExInsertion.Description = "Unable insert Object in slide." + Environment.NewLine + ex.ToString();
                    objExInsertion.CustomMessage = "Unable insert Object in slide.";
                    throw objExInsertion;
                }
            }
        }

        /// <summary>
        /// Inserts several files into the same current slide, one after another in array order;
        /// each element is trimmed before it is checked and used.
        /// </summary>
        public void InsertObjectInSlide(string[] sourcePathArray)
        {
            //Check if a presentation is open
            try
            {

                objpptPresentation = pptApplication.ActivePresentation;

                string sslide = pptApplication.ActivePresentation.Windows[1].ViewType.ToString();
            }
            catch (Exception ex)
            {
                objExInsertion.Description = "Unable to read slide or No Presentation open." + Environment.NewLine + ex.ToString();
                objExInsertion.CustomMessage = "Unable to read slide or No Presentation open.";

                throw objExInsertion;

            }

            // An empty array skips all work after the presentation check, without an error.
            if (objpptPresentation != null && sourcePathArray.Length > 0)
            {
                //if an active presentation exist, perform operations on the selected slide
                try
                {
                    //Create slide object
                    try
                    {
                        object objslide = objpptPresentation.Windows[1].View.Slide;
                        objSlide = (PowerPoint.Slide)objslide;
                    }
                    catch (Exception ex)
                    {
                        objExInsertion.Description = "Unable to create slide object or no slides  in the presentation." + Environment.NewLine + ex.ToString();
                        objExInsertion.CustomMessage = "Unable to create slide object or no slides  in the presentation.";

                        throw objExInsertion;
                    }

                    string strSlideNumber = objSlide.SlideNumber.ToString();

                    for (int i = 0; i < sourcePathArray.Length; i++)
                    {

                        // trim array element before use.
                        string strFilePath = sourcePathArray[i].Trim();

                        // A missing file does not stop the loop; its path is recorded and the
                        // remaining files are still inserted.
                        if (System.IO.File.Exists(strFilePath))
                        {
                            // Unlike the single-path overload, there are no separate gif or jpg
                            // cases, so every extension other than the four media types goes to
                            // the picture branch.
                            switch (Path.GetExtension(strFilePath).ToLower())
                            {
                                
                                case ".mp3":
                                case ".wav":
                                    PowerPoint.Shape aipptMedia = objSlide.Shapes.AddMediaObject(strFilePath, 10, 10, 10, 10);
                                    break;
                                case ".avi":
                                case ".wmv":
                                    PowerPoint.Shape aipptMovie = objSlide.Shapes.AddMediaObject(strFilePath, 10, 10, 400, 300);
                                    break;

                                default:
                                    // The image is read through the full path, resolved against
                                    // the current directory, while AddPicture below receives the
                                    // trimmed path as given.
                                    Image imgSourceDef = Image.FromFile(Path.GetFullPath(strFilePath));

                                    float imageWidthDef = imgSourceDef.Width;
                                    float imageHeightDef = imgSourceDef.Height;

                                    imgSourceDef = null;

                                    float xCoordDef = 10;
                                    float yCoordDef = 10;

                                    float slideWidthDef = objpptPresentation.PageSetup.SlideWidth;
                                    float slideHeightDef = objpptPresentation.PageSetup.SlideHeight;



                                    if (imageWidthDef >= slideWidthDef)
                                    {
                                        imageWidthDef = slideWidthDef;
                                        xCoordDef = 0;
                                    }
                                    else
                                    {
                                        float width = slideWidthDef - imageWidthDef;
                                        xCoordDef = width / 2;
                                    }

                                    if (imageHeightDef >= slideHeightDef)
                                    {
                                        imageHeightDef = slideHeightDef;
                                        yCoordDef = 0;
                                    }
                                    else
                                    {
                                        float height = slideHeightDef - imageHeightDef;
                                        yCoordDef = (height / 2);
                                    }

                                    objSlide.Shapes.AddPicture(strFilePath, Office.MsoTriState.msoFalse, Office.MsoTriState.msoTrue, xCoordDef, yCoordDef, imageWidthDef, imageHeightDef);

                                    break;
                            }
                        }
                        else
                        {
                            // The builder is created only when needed, so a non-null value later
                            // signals that at least one path was missing.
                            if (sbFileNotFound == null)
                                sbFileNotFound = new System.Text.StringBuilder();
                            sbFileNotFound.Append(sourcePathArray[i].Trim() + System.Environment.NewLine);
                        }
                    }

                    // Missing paths, one per line, are reported only after every existing file has
                    // been inserted, so the caller gets an exception even though part of the batch
                    // succeeded.
                    try
                    {
                        if (sbFileNotFound != null)
                        {
                            objExInsertion.Description = sbFileNotFound.ToString();
                            objExInsertion.CustomMessage = "Unable insert Object in slide.";
                            throw objExInsertion;
                        }

                    }
                    catch
                    {
                        throw;
                    }
                    finally
                    {
                        // The finally runs whether or not the missing-file exception is thrown,
                        // clearing the slide reference and the collected paths.
                        try
                        {
                            objSlide = null;
                            sbFileNotFound = null;
                        }
                        catch
                        {

                        }
                    }

                }
                catch (InsertObjectException ex1)
                {
                    // An InsertObjectException from the slide lookup or the missing-file check is
                    // rethrown as it is.
                    throw ex1;
                }
                catch (Exception ex)
                {
                    // Any other failure inside the loop, such as an unreadable picture or a
                    // rejected media file, is wrapped with its full text in Description.
                    objExInsertion.Description = "Unable insert Object in slide." + Environment.NewLine + ex.ToString();
                    objExInsertion.CustomMessage = "Unable insert Object in slide.";
                    throw objExInsertion;
                }
            }
        }
    }
}
