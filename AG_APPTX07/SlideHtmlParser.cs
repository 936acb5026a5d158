/*
 * Pulls media out of a PowerPoint presentation by way of its HTML export, and renders slide
 * thumbnails. SaveAsHTML publishes one slide to HTML through the first publish object and returns
 * the path of the companion folder whose name starts with the given file name; that folder is the
 * strSaveAsHTMLFolderPath the other parser methods read. OpenHTMLSlide loads a slideNNNN.htm file
 * from that folder. The extraction methods search its markup with plain string matching for
 * picture bullets, transition sounds, GIF pictures and Flash movie parameters, copy the referenced
 * files to a destination folder and return a path. SlideHtmlParser keeps two lookup tables that
 * are filled on first use and reused by later calls on the same instance, and most parser methods
 * catch their own exceptions and return an empty result. SlideThumbnail exports slides as JPEG
 * files through the interop Export call and rescales chosen slides with GDI+.
 */
using System;
using System.Text;
using System.Collections;

using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Microsoft.Office.Core;
using PPT = Microsoft.Office.Interop.PowerPoint;

namespace PRIRIRIO.PPT2XML
{
    /// <summary>
    /// Summary description for SlideHtmlParser.
    /// </summary>
    internal class SlideHtmlParser
    {
        /// <summary>
        /// Picture-bullet file references keyed by the 1-based order in which the bullet format
        /// marker occurs in the slide HTML; GetPictureBulletPath builds it on first use and never
        /// resets it, so it reflects the slide named on the first call.
        /// </summary>
        private Hashtable htPictureBullets;
        /// <summary>
        /// GIF picture references keyed by the 1-based order of Picture_ shape tags; the
        /// four-argument GetPictureGif fills it on first use and keeps it for the instance's
        /// lifetime, and keys of non-GIF shapes are absent.
        /// </summary>
        private Hashtable htPictureInfo;

        internal SlideHtmlParser()
        {
        }

        #region Power Point Slides HTML Preview Utilities
        /// <summary>
        /// Method to Save Power Point Slides to HTML
        /// </summary>
        /// <param name="htmlFilePath"></param>
        /// <param name="htmlFileName"></param>
        /// <param name="objPresentation"></param>
        /// <param name="slideIndex"></param>
        /// <returns></returns>
        internal string SaveAsHTML(string htmlFilePath, string htmlFileName, PPT.Presentation objPresentation, int slideIndex)
        {
            // Publishes only the slide at slideIndex and then locates the folder of supporting
            // files written next to the HTML file. Returns that folder's full path, the parent
            // directory with an empty name when no folder matches, or empty if anything throws
            // before the path is built.
            string slideHtmlFilePath = string.Empty;
            string sFolder = string.Empty;
            try
            {
                // An existing HTML file is not republished, so a repeat call for the same path
                // only locates the folder again.
                if (!File.Exists(htmlFilePath))
                {
                    try
                    {
                        // RangeStart and RangeEnd both take the slide's SlideNumber, so the
                        // published range covers exactly one slide.
                        objPresentation.PublishObjects[1].FileName = htmlFilePath;
                        objPresentation.PublishObjects[1].SourceType = PPT.PpPublishSourceType.ppPublishSlideRange;
                        objPresentation.PublishObjects[1].RangeStart = objPresentation.Slides[slideIndex].SlideNumber;
                        objPresentation.PublishObjects[1].RangeEnd = objPresentation.Slides[slideIndex].SlideNumber;
                        objPresentation.PublishObjects[1].Publish();
                    }
                    catch (Exception ex)
                    {
                        // Publish failures are swallowed so the folder lookup still runs, which
                        // finds files left by an earlier export.
                        string strDebug = ex.ToString();
                    }
                }

                string[] sfolder;
                // Lists the directories beside the HTML file; a path with no backslash makes
                // Substring throw, and the outer catch then returns an empty string.
                sfolder = Directory.GetDirectories(htmlFilePath.Substring(0, htmlFilePath.LastIndexOf("\\")));
                if (sfolder.Length > 0)
                {
                    for (int i = 0; i <= (sfolder.Length - 1); i++)
                    {
                        string sFolderName = Path.GetFileName(sfolder[i]);
                        // The first directory whose name begins with htmlFileName wins, so with
                        // "deck" the names "deck_files" and "deck2_files" both match and the order
                        // GetDirectories returns decides.
                        if (sFolderName.StartsWith(htmlFileName))
                        {
                            sFolder = sFolderName;
                            break;
                        }
                    }
                }

                // Example: C:\out\deck.htm with a folder named deck_files gives C:\out\deck_files.
                slideHtmlFilePath = htmlFilePath.Substring(0, htmlFilePath.LastIndexOf("\\") + 1) + sFolder;
            }
            catch (Exception ex)
            {
                string strDebug = ex.ToString();
            }

            return slideHtmlFilePath;
        }

        /// <summary>
        /// Method to Open the HTML slide
        /// </summary>
        /// <param name="strSaveAsHTMLFolderPath"></param>
        /// <param name="slideName"></param>
        /// <returns></returns>
        internal StringBuilder OpenHTMLSlide(string strSaveAsHTMLFolderPath, string slideName)
        {
            // Returns the whole text of one slide file from the export folder, or an empty builder
            // if the file can't be determined or read.
            StringBuilder sbSlide = new StringBuilder();
            try
            {
                int i = -1;

                // A name containing "Slide" is read as carrying its number after the first five
                // characters, so "Slide12" gives 12; a non-numeric remainder makes Convert throw,
                // and the empty builder is returned.
                if (slideName.LastIndexOf("Slide") != -1)
                    i = System.Convert.ToInt32(slideName.Substring(5));
                else
                {
                    //Internal Slide mode
                    try
                    {
                        //Get the first slideX file
                        DirectoryInfo dir = new DirectoryInfo(strSaveAsHTMLFolderPath);
                        // Otherwise the first file matching slide*.htm is used: for slide0003.htm
                        // the last dot is at 9, so Substring(5, 4) yields "0003" and the number 3.
                        // If no file matches, the number stays -1.
                        FileInfo[] files = dir.GetFiles("slide*.htm");
                        if (files.Length > 0)
                            i = System.Convert.ToInt32(files[0].Name.Substring(5, files[0].Name.LastIndexOf(".") - 5));
                    }
                    catch
                    {
                    }
                }


                // The number is padded to four digits, so 12 becomes slide0012.htm, the same
                // pattern the fallback above parses.
                string filePath = strSaveAsHTMLFolderPath + "\\\\" + "slide" + i.ToString("0000") + ".htm";
                StreamReader sr = File.OpenText(filePath);
                sbSlide.Append(sr.ReadToEnd());
                sr.Close();
                sr = null;
            }
            catch (System.Exception ex)
            {
                string strDebug = ex.ToString();
            }
            return sbSlide;
        }
        /// <summary>
        /// Method to Open the HTML shape
        /// </summary>
        /// <param name="slideHTML"></param>
        /// <param name="shapeId"></param>
        /// <returns></returns>
        internal StringBuilder OpenHtmlShape(string slideHTML, string shapeId)
        {
            // Returns the slide HTML from the first v:shape attribute carrying this shape id
            // onward; an id of 2 also matches the start of "_x0000_s20", and whichever comes first
            // in the text is used.
            StringBuilder msSlideShape = new StringBuilder();
            try
            {
                string strSlideline = "v:shape=\"_x0000_s" + shapeId;
                // When the marker is absent IndexOf gives -1, Substring throws, and the caught
                // exception leaves the builder empty.
                msSlideShape.Append(slideHTML.Substring(slideHTML.IndexOf(strSlideline)));
            }
            catch (System.Exception ex)
            {
                string strDebug = ex.ToString();
            }

            return msSlideShape;
        }

        /// <summary>
        /// Method used to find Picture Bullet names and Store in a Array
        /// </summary>
        /// <param name="slideHTML"></param>
        internal Hashtable FindPictureBullets(string slideHTML)
        {
            // Maps each occurrence of the special-format style, numbered from 1 in document order,
            // to the bullet image reference it carries, or to an empty string when it has none, so
            // each key matches the order of formatted text in the slide.
            Hashtable htPictureBulletsCaptured = new Hashtable();
            try
            {
                string strFind = "";

                strFind = "style='mso-special-format:";

                string tempContent = slideHTML;
                int j = 0;
                // Each pass stores the text from one character past the match to the end, so the
                // next search starts beyond this match; every stored entry begins with
                // "tyle='mso-special-format:".
                while ((tempContent.IndexOf(strFind)) > -1)
                {
                    j = j + 1;
                    int i = tempContent.IndexOf(strFind);
                    tempContent = tempContent.Substring(i + 1);
                    htPictureBulletsCaptured.Add(j, tempContent);
                }

                for (int i = 1; i <= j; i++)
                {
                    strFind = "mso-bullet-image:";
                    // That 25-character prefix puts the format value at index 25, so the
                    // bullet-image property must begin within the next 40 characters. An entry
                    // shorter than 65 characters makes IndexOf throw, and the outer catch returns
                    // the table with unprocessed entries still holding their stored HTML.
                    if (htPictureBulletsCaptured[i].ToString().IndexOf(strFind, 25, 40) > -1)
                    {
                        string tempString = htPictureBulletsCaptured[i].ToString();
                        strFind = "<![if !ppt]>";
                        int start = tempString.IndexOf(strFind);
                        strFind = "<![endif]>";
                        int end = tempString.IndexOf(strFind);
                        // The reference is taken from the downlevel block between "<![if !ppt]>"
                        // and "<![endif]>" that follows the match.
                        string strLineToFind = tempString.Substring(start, end - start);

                        strFind = "src=";
                        // Keeps the text after "src=" up to "alt=", then removes CR/LF pairs so a
                        // reference wrapped over lines becomes one string.
                        string strLen1 = strLineToFind.Substring(strLineToFind.IndexOf(strFind) + 4);
                        strFind = "alt=";
                        string strLen2 = strLen1.Substring(0, strLen1.IndexOf(strFind));
                        htPictureBulletsCaptured[i] = strLen2.Replace("\r\n", "");
                    }
                    else
                    {
                        // Entries without a bullet image are blanked rather than removed so every
                        // key still matches its occurrence number.
                        htPictureBulletsCaptured[i] = "";
                    }
                }
            }
            catch (Exception ex)
            {
                string strDebug = ex.ToString();
            }

            return htPictureBulletsCaptured;
        }

        /// <summary>
        /// Method to copy a file
        /// </summary>
        /// <param name="sourcePath"></param>
        /// <param name="destinationPath"></param>
        internal void CopyObject(string sourcePath, string destinationPath)
        {
            // Overwrites any existing destination file; exceptions from File.Copy reach the
            // caller, and each caller in this class wraps the call in its own catch.
            File.Copy(sourcePath, destinationPath, true);
        }

        /// <summary>
        /// Method to Get Path of a Picture Bullet and copy bullet image
        /// </summary>
        /// <param name="indexOfBullet"></param>
        /// <param name="destinationFolderPath"></param>
        /// <returns></returns>
        internal string GetPictureBulletPath(string strSaveAsHTMLFolderPath, string slideName, int indexOfBullet, string destinationFolderPath)
        {
            // Returns the destination path of the copied bullet image, or empty if the lookup
            // throws; the path is set before the copy, so a failed copy still returns it.
            string destinationImagePath = string.Empty;
            try
            {
                // Built once per instance; later calls reuse this table even when they pass
                // another folder or slide.
                if (htPictureBullets == null)
                {
                    htPictureBullets = new Hashtable();
                    StringBuilder sbSlide = OpenHTMLSlide(strSaveAsHTMLFolderPath, slideName);
                    htPictureBullets = FindPictureBullets(sbSlide.ToString());
                }

                // An index with no entry yields null here, ToString throws, and the empty path is
                // returned.
                string pictureBulletName = htPictureBullets[indexOfBullet].ToString();
                // An empty entry is replaced by a neighbour: with Count 3, index 1 or 2 moves up
                // by one and index 3 moves to 2. The neighbour is used even if it is empty too.
                if (pictureBulletName.Length == 0)
                {
                    try
                    {
                        if (htPictureBullets.Count > 0)
                        {
                            if (indexOfBullet < htPictureBullets.Count)
                                indexOfBullet++;
                            else
                                indexOfBullet--;
                        }
                    }
                    catch
                    {
                    }

                    pictureBulletName = htPictureBullets[indexOfBullet].ToString();
                }

                // Trailing backslashes are trimmed so exactly one separator joins folder and file
                // name; the copy keeps the name it has in the export folder.
                destinationImagePath = destinationFolderPath.TrimEnd(new char[] { '\\' }) + "\\" + pictureBulletName;
                CopyObject((strSaveAsHTMLFolderPath.TrimEnd(new char[] { '\\' }) + "\\" + pictureBulletName), destinationImagePath);

            }
            catch (Exception ex)
            {
                string strDebug = ex.ToString();
            }
            return destinationImagePath;
        }

        /// <summary>
        /// To Copy the Transition sounds
        /// </summary>
        /// <param name="strSaveAsHTMLFolderPath"></param>
        /// <param name="slideName"></param>
        /// <param name="sourceFileName"></param>
        /// <param name="destinationFolderPath"></param>
        /// <returns></returns>
        internal string CopyTransitionSound(string strSaveAsHTMLFolderPath, string slideName, string sourceFileName, string destinationFolderPath)
        {
            // Finds the link whose name attribute begins with sourceFileName, copies the file its
            // href names from the export folder to the destination, and returns the destination
            // path.
            string destinationFilePath = string.Empty;
            string fileName = string.Empty;
            try
            {
                string strFind = "name=\"" + sourceFileName;
                StringBuilder sbSlide = OpenHTMLSlide(strSaveAsHTMLFolderPath, slideName);
                // This is a prefix match, so "ding" would also match name="dingdong.wav".
                int start = sbSlide.ToString().IndexOf(strFind);
                if (start > -1)
                {
                    string strLine1 = sbSlide.ToString().Substring(start);
                    start = strLine1.IndexOf("href=");
                    if (start > -1)
                    {
                        strLine1 = strLine1.Substring(start);
                        start = strLine1.IndexOf("/>");
                        // Skips the six characters of href=" and stops two characters before "/>",
                        // dropping the closing quote when it sits right before "/>": in
                        // href="a.wav"/> the "/>" is at 12, and Substring(6, 5) gives a.wav.
                        fileName = strLine1.Substring(6, start - 7);
                        fileName = fileName.TrimEnd(new char[] { '\\' });
                        // Only the last backslash-separated segment is kept, so the file is looked
                        // up directly inside the export folder.
                        if (fileName.IndexOf("\\") > 0)
                            fileName = fileName.Substring(fileName.LastIndexOf("\\") + 1);
                    }
                }

                // With no link found, fileName stays empty and the source is the export folder
                // itself; File.Copy throws, and the destination folder path set on this line is
                // still returned.
                destinationFilePath = destinationFolderPath.TrimEnd(new char[] { '\\' }) + "\\" + fileName;
                CopyObject((strSaveAsHTMLFolderPath.TrimEnd(new char[] { '\\' }) + "\\" + fileName), destinationFilePath);
            }
            catch (Exception ex)
            {
                string strDebug = ex.ToString();
            }
            return destinationFilePath;
        }



        /// <summary>
        /// Method to Get Path of an animated GIF picture and copy the image
        /// </summary>
        /// <param name="shapeName"></param>
        /// <param name="shapeId"></param>
        /// <returns></returns>
        internal string GetPictureGif(string strSaveAsHTMLFolderPath, string slideName, int slidePictureIndex, string destinationFolderPath, string shapeName, int shapeId)
        {
            // Finds the image file behind one picture shape in the slide HTML, copies it when it
            // is a GIF, and returns the copied path only when that GIF has more than one frame;
            // every other outcome returns an empty string.
            string destinationImagePath = strSaveAsHTMLFolderPath.Substring(0, strSaveAsHTMLFolderPath.LastIndexOf("\\") + 1);
            string gifPictureName = string.Empty;
            try
            {
                StringBuilder sbSlide = OpenHTMLSlide(strSaveAsHTMLFolderPath, slideName);
                string slideHTML = sbSlide.ToString();

                // The shape name's last word follows the encoded space _x0020_, so "Picture 4"
                // gives Picture_x0020_4.
                string strSearch = "Picture_x0020_" + shapeName.Substring(shapeName.LastIndexOf(" ") + 1);
                string tslideHTML = string.Empty;

                int start = -1;
                // Ordinary pictures are matched as a v:shapes attribute value; names containing
                // "Placeholder" are matched anywhere by their encoded placeholder name.
                if (shapeName.IndexOf("Placeholder") < 0)
                {
                    strSearch = "v:shapes=\"" + strSearch;
                    start = slideHTML.IndexOf(strSearch);
                }
                else
                {
                    strSearch = "Placeholder_x0020_" + shapeName.Substring(shapeName.LastIndexOf(" ") + 1);
                    start = slideHTML.IndexOf(strSearch);
                }

                // Falls back to the generated id form built from the shape number.
                if (start < 0)
                {
                    strSearch = "v:shapes=\"_x0000_s" + shapeId;
                    start = slideHTML.IndexOf(strSearch);
                }

                if (start > -1)
                {
                    slideHTML = slideHTML.Substring(start);
                    // Copy kept so the content-placeholder retry below can search from the same
                    // place.
                    tslideHTML = slideHTML;

                    // Restricts the search to the current tag, which ends at the first "'>" after
                    // the match.
                    strSearch = "'>";
                    start = slideHTML.IndexOf(strSearch);
                    if (start > -1)
                    {
                        slideHTML = slideHTML.Substring(0, start);
                        strSearch = "alt=";
                        start = slideHTML.IndexOf(strSearch);
                        if (start > -1)
                        {
                            // Drops "alt=" and the two characters before it, the closing quote and
                            // a space. For src="pic.gif" alt="" the text then ends at pic.gif, and
                            // start + 5 skips src=" to give pic.gif.
                            slideHTML = slideHTML.Substring(0, start - 2);
                            strSearch = "src=";
                            start = slideHTML.IndexOf(strSearch);
                            if (start > -1)
                            {
                                gifPictureName = slideHTML.Substring(start + 5);
                                // A reference containing a backslash keeps only the text before
                                // the last one.
                                if (gifPictureName.IndexOf("\\") >= 0)
                                    gifPictureName = gifPictureName.Substring(0, gifPictureName.LastIndexOf('\\'));
                            }
                        }
                        else
                        {
                            // Without alt, the reference is cut at "style" and then at the first
                            // double quote, so pic.gif" style=... gives pic.gif; a missing marker
                            // throws, and the empty catch keeps the uncut text.
                            strSearch = "src=";
                            start = slideHTML.IndexOf(strSearch);
                            if (start > -1)
                            {
                                gifPictureName = slideHTML.Substring(start + 5);
                                try
                                {
                                    gifPictureName = gifPictureName.Substring(0, gifPictureName.IndexOf("style"));
                                    int tempIndexOf = gifPictureName.IndexOf('"');
                                    gifPictureName = gifPictureName.Substring(0, tempIndexOf);
                                }
                                catch
                                {
                                }
                                if (gifPictureName.IndexOf("\\") >= 0)
                                    gifPictureName = gifPictureName.Substring(0, gifPictureName.LastIndexOf('\\'));
                            }
                        }
                    }

                    // Retries for pictures inside content placeholders, searching from the first
                    // match rather than the whole slide; if this marker is absent Substring(-1)
                    // throws and the outer catch returns an empty string.
                    if (gifPictureName.Length <= 0)
                    {
                        slideHTML = tslideHTML;
                        strSearch = "v:shapes=\"Content_x0020_Placeholder_x0020_" + shapeName.Substring(shapeName.LastIndexOf(" ") + 1);
                        start = slideHTML.IndexOf(strSearch);
                        slideHTML = slideHTML.Substring(start);

                        strSearch = "'>";
                        start = slideHTML.IndexOf(strSearch);
                        if (start > -1)
                        {
                            slideHTML = slideHTML.Substring(0, start);
                            strSearch = "alt=";
                            start = slideHTML.IndexOf(strSearch);
                            if (start > -1)
                            {
                                slideHTML = slideHTML.Substring(0, start - 2);
                                strSearch = "src=";
                                start = slideHTML.IndexOf(strSearch);
                                if (start > -1)
                                {
                                    gifPictureName = slideHTML.Substring(start + 5);
                                    if (gifPictureName.IndexOf("\\") >= 0)
                                        gifPictureName = gifPictureName.Substring(0, gifPictureName.LastIndexOf('\\'));
                                }
                            }
                            else
                            {
                                strSearch = "src=";
                                start = slideHTML.IndexOf(strSearch);
                                if (start > -1)
                                {
                                    gifPictureName = slideHTML.Substring(start + 5);
                                    try
                                    {
                                        gifPictureName = gifPictureName.Substring(0, gifPictureName.IndexOf("style"));
                                        int tempIndexOf = gifPictureName.IndexOf('"');
                                        gifPictureName = gifPictureName.Substring(0, tempIndexOf);
                                    }
                                    catch
                                    {
                                    }
                                    if (gifPictureName.IndexOf("\\") >= 0)
                                        gifPictureName = gifPictureName.Substring(0, gifPictureName.LastIndexOf('\\'));
                                }
                            }
                        }
                    }
                }

                if (gifPictureName.Length > 0)
                {
                    //Copy the images into Destination folder
                    try
                    {
                        // A name with a dot after its first character must have an extension
                        // starting with gif, in any case; anything after those three letters is
                        // cut, so pic.gif?x has extension gif?x of length 5 and loses two
                        // characters. Any other extension returns empty with nothing copied, and
                        // names without such a dot are copied unchanged.
                        if (gifPictureName.Length > 0 && gifPictureName.IndexOf(".") > 0)
                        {
                            string mumbo = gifPictureName.Substring(gifPictureName.LastIndexOf(".") + 1);
                            if (mumbo.ToLower().StartsWith("gif") == true)
                            {
                                int mumboLen = mumbo.Length - 3;
                                gifPictureName = gifPictureName.Substring(0, gifPictureName.Length - mumboLen);
                            }
                            else
                                return "";
                        }
                        // A failed copy returns an empty string, not the unwritten path.
                        destinationImagePath = destinationFolderPath.TrimEnd(new char[] { '\\' }) + "\\" + gifPictureName;
                        CopyObject((strSaveAsHTMLFolderPath.TrimEnd(new char[] { '\\' }) + "\\" + gifPictureName), destinationImagePath);
                    }
                    catch (Exception ex)
                    {
                        string strDebug = ex.ToString();
                        return "";
                    }
                }

                //Discard GIF images that are not animated
                try
                {
                    // An empty name returns an empty string here, whatever happened earlier.
                    if (gifPictureName.Length > 0)
                    {
                        // Only a destination ending in .gif is opened; it is loaded through
                        // Uri.LocalPath and its frames are counted along its first frame
                        // dimension.
                        if (destinationImagePath.Length > 0 && destinationImagePath.Substring(destinationImagePath.LastIndexOf(".") + 1).ToLower() == "gif")
                        {
                            Image tempImage = System.Drawing.Image.FromFile(new Uri(destinationImagePath).LocalPath);
                            FrameDimension dimension = new FrameDimension(tempImage.FrameDimensionsList[0]);
                            int nNumFrms = tempImage.GetFrameCount(dimension);
                            try
                            {
                                // Disposed before the result is decided so the file opened by
                                // FromFile is released.
                                tempImage.Dispose();
                                tempImage = null;

                            }
                            catch (Exception exGif)
                            {
                                string strDebug = exGif.ToString();
                            }

                            // A single-frame GIF stays copied on disk, but the method returns an
                            // empty path for it.
                            if (nNumFrms <= 1)
                                destinationImagePath = "";
                        }
                    }
                    else
                        return "";
                }
                catch
                {
                }

            }
            catch
            {
                // Any failure while reading or parsing the slide gives an empty result.
                destinationImagePath = "";
            }
            return destinationImagePath;
        }


        /// <summary>
        /// Method to Get Path of a GIF picture and copy the image
        /// </summary>
        /// <param name="slidePictureIndex"></param>
        /// <returns></returns>
        internal string GetPictureGif(string strSaveAsHTMLFolderPath, string slideName, int slidePictureIndex, string destinationFolderPath)
        {
            // Copies the picture FindPictureImages mapped to slidePictureIndex and returns its
            // destination path. Returns empty when the index has no entry, and returns the path
            // even if the copy fails, since it is assigned first.
            string destinationImagePath = string.Empty;
            try
            {
                // Cached per instance like the bullet table, so a later call for another slide
                // still reads the first slide's table.
                if (htPictureInfo == null)
                {
                    htPictureInfo = new Hashtable();
                    StringBuilder sbSlide = OpenHTMLSlide(strSaveAsHTMLFolderPath, slideName);
                    htPictureInfo = FindPictureImages(sbSlide);
                }

                try
                {
                    string pictureName = htPictureInfo[slidePictureIndex].ToString();
                    destinationImagePath = destinationFolderPath.TrimEnd(new char[] { '\\' }) + "\\" + pictureName;
                    CopyObject((strSaveAsHTMLFolderPath.TrimEnd(new char[] { '\\' }) + "\\" + pictureName), destinationImagePath);
                }
                catch
                {
                }
            }
            catch (Exception ex)
            {
                string strDebug = ex.ToString();
            }
            return destinationImagePath;
        }

        /// <summary>
        /// Method used to find GIF Picture names and Store in a Hashtable
        /// </summary>
        /// <param name="sbSlide"></param>
        internal Hashtable FindPictureImages(StringBuilder sbSlide)
        {
            // Numbers each Picture_ shape tag from 1 in document order and maps those whose text
            // before style=' has a .gif extension to their image data source; other numbers are
            // left out, so keys can have gaps.
            Hashtable htPictureImages = new Hashtable();
            // Holds the raw text after each match, under the same keys, before filtering.
            Hashtable htPictureImages1 = new Hashtable();
            try
            {
                string strFind = "";

                strFind = "<v:shape id=\"Picture_";

                string tempContent = sbSlide.ToString();
                int i = 0;
                while ((tempContent.IndexOf(strFind)) > -1)
                {
                    i = i + 1;
                    int j = tempContent.IndexOf(strFind);
                    // Storing from one character past the match moves the next search forward;
                    // each entry begins with "v:shape id=".
                    tempContent = tempContent.Substring(j + 1);
                    htPictureImages1.Add(i, tempContent);
                }

                for (int k = 1; k <= i; k++)
                {
                    strFind = "style='";
                    int indx = htPictureImages1[k].ToString().IndexOf(strFind);
                    if (indx > -1)
                    {
                        string ssFileName = htPictureImages1[k].ToString().Substring(0, indx);
                        // The extension comes from the last dot before the style attribute; no dot
                        // or an extension shorter than four characters makes Substring throw, and
                        // the outer catch returns the pictures found so far.
                        string ssExt = ssFileName.Substring(ssFileName.LastIndexOf("."));
                        if (ssExt.ToLower().Substring(0, 4) == ".gif")
                        {
                            strFind = @"<v:imagedata src=""";
                            indx = htPictureImages1[k].ToString().IndexOf(strFind);
                            string strLine = htPictureImages1[k].ToString().Substring(indx);
                            // 18 is the length of <v:imagedata src=", so the text now starts at
                            // the file reference.
                            strLine = strLine.Substring(18);
                            strFind = "o:title=";
                            // Ends two characters before o:title=, dropping the closing quote and
                            // space, so pic.gif" o:title="" gives pic.gif.
                            strLine = strLine.Substring(0, strLine.IndexOf(strFind) - 2);
                            htPictureImages.Add(k, (strLine));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string strDebug = ex.ToString();
            }

            return htPictureImages;
        }

        internal string GetOLEControlObject(string strSaveAsHTMLFolderPath, string slideName, string oleControlName, string destinationFolderPath)
        {
            // Reads the Movie parameter of the control with this id and, when it names an existing
            // file, copies it into the destination folder under the same name. Returns the source
            // file path, not the copy, or empty.
            string destinationDataFile = string.Empty;
            try
            {
                StringBuilder sbSlide = OpenHTMLSlide(strSaveAsHTMLFolderPath, slideName);
                string slideHTML = sbSlide.ToString();

                string strSearch = "id=" + oleControlName;
                int start = slideHTML.IndexOf(strSearch);
                if (start > -1)
                {
                    // Each step continues one character past the previous match, so later searches
                    // only see text after the control's id.
                    slideHTML = slideHTML.Substring(start + 1);
                    strSearch = "<param name=Movie";
                    start = slideHTML.IndexOf(strSearch);
                    if (start > -1)
                    {
                        slideHTML = slideHTML.Substring(start + 1);
                        strSearch = "value=";
                        start = slideHTML.IndexOf(strSearch);
                        if (start > -1)
                        {
                            // Seven characters skip value=" and the result stops one character
                            // before the next ">", dropping the closing quote: value="C:\m\a.swf">
                            // gives C:\m\a.swf.
                            slideHTML = slideHTML.Substring(start + 7);
                            strSearch = ">";
                            start = slideHTML.IndexOf(strSearch);

                            destinationDataFile = slideHTML.Substring(0, start - 1);
                            // The value is used directly as a file path, so a relative value
                            // resolves against the current directory; a missing file gives an
                            // empty result and no copy.
                            if (!File.Exists(destinationDataFile))
                                destinationDataFile = "";
                        }
                    }
                }



                if (destinationDataFile.Length > 0)
                {
                    try
                    {
                        // Copy errors are ignored, so a non-empty result does not prove the copy
                        // exists.
                        File.Copy(destinationDataFile, destinationFolderPath + "\\" + Path.GetFileName(destinationDataFile), true);
                    }
                    catch
                    {
                    }
                }

            }
            catch
            {
            }

            return destinationDataFile;
        }

        #endregion


    }









    /// <summary>
    /// Summary description for Thumbnail.
    /// </summary>
    public class SlideThumbnail
    {
        public SlideThumbnail()
        {
        }

        public bool ThumbnailCallback()
        {
            return true;
        }

        /// <summary>
        /// Writes slide images into DestinationFolderPath. Listed slides are exported at full slide
        /// size into a ThumbsTemp folder and rescaled; without a list, every slide is exported
        /// directly at the target size. Each written file name goes into htThumbNames with its size
        /// text.
        /// </summary>
        internal void CtreateSlideThumbnailImages1(string DestinationFolderPath, PPT.Presentation objPPTPresentation, int[] SlidesArray, int width, int height, Hashtable htThumbNames)
        {
            // ThumbsTemp is created in the parent directory of DestinationFolderPath and is not
            // removed here.
            string slidesImagesFolder = Path.GetDirectoryName(DestinationFolderPath) + "\\" + "ThumbsTemp";//Get destination folder - to store images
            if (!Directory.Exists(slidesImagesFolder)) Directory.CreateDirectory(slidesImagesFolder);

            string strSlideFilePath = string.Empty;
            string strDestSlidePath = string.Empty;// to create thumbnail
            string strSizeAttached = "";

            // The suffix uses the requested width and height before any clamping, so 200 and 150
            // give "_200,150.jpg".
            strSizeAttached = "_" + width.ToString() + "," + height.ToString() + ".jpg";

            //PPT size can be bigger than screen, bitmap size will fail.
            if (Convert.ToDouble(width) > objPPTPresentation.PageSetup.SlideWidth)
                width = (int)objPPTPresentation.PageSetup.SlideWidth;

            //the height should max to PPT height
            int newheight = 0;
            // Height follows the slide's aspect ratio from the clamped width: a 720 by 540 slide
            // with width 1000 uses 720 by 540, and with width 200 uses 200 by 150. The height
            // argument only reaches the file name suffix.
            newheight = (int)(width * (objPPTPresentation.PageSetup.SlideHeight / objPPTPresentation.PageSetup.SlideWidth));

            if (SlidesArray != null)//if slides array != null Create images for only specified slides
            {
                for (int i = 0; i < SlidesArray.Length; i++)
                {
                    // The guard compares the array position with the slide count, not the slide
                    // number held in the array.
                    if (i + 1 <= objPPTPresentation.Slides.Count)
                    {
                        //Create Thumnail file path (slidesImagesFolder+SlideOriginalNumber.jpg)
                        strSlideFilePath = slidesImagesFolder + "\\" + "slide" + objPPTPresentation.Slides[SlidesArray[i]].SlideIndex.ToString() + ".jpg";

                        // A stale temp image is deleted so Export writes a fresh file.
                        if (File.Exists(strSlideFilePath))
                            File.Delete(strSlideFilePath);

                        //Save slide - image
                        objPPTPresentation.Slides[SlidesArray[i]].Export(strSlideFilePath, "jpg", (int)objPPTPresentation.PageSetup.SlideWidth, (int)objPPTPresentation.PageSetup.SlideHeight);

                        //Copy, Resize(takes from - creates to) the slide images into destination folderwith selecte name
                        strDestSlidePath = DestinationFolderPath + "\\" + Path.GetFileNameWithoutExtension(strSlideFilePath) + strSizeAttached;

                        // The key is the destination file name and the value is the size text
                        // between the underscore and .jpg: "_200,150.jpg" has length 12, so
                        // Substring(1, 7) gives "200,150". Hashtable.Add throws on a repeated key,
                        // such as a slide listed twice, and nothing here catches it.
                        htThumbNames.Add(strDestSlidePath.Substring(strDestSlidePath.LastIndexOf("\\") + 1), strSizeAttached.Substring(1, strSizeAttached.Length - 5));

                        #region //resize
                        // The full-size temp export is the source; the new bitmap uses the clamped
                        // width and derived height.
                        Image imageFrom = Image.FromFile(strSlideFilePath);
                        double newwidth = Convert.ToDouble(width);
                        double nheight = Convert.ToDouble(newheight);
                        Bitmap img = null;
                        try
                        {
                            img = new Bitmap((int)newwidth, (int)nheight);
                            Graphics gr = Graphics.FromImage(img);
                            // Antialiasing and high-quality interpolation smooth the downscaled
                            // image.
                            gr.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                            gr.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
                            gr.DrawImage(imageFrom, 0, 0, img.Width, img.Height);
                            // The source is released before saving; drawing or saving failures are
                            // swallowed, leaving no thumbnail although its name is already
                            // recorded.
                            imageFrom.Dispose();
                            img.Save(strDestSlidePath, System.Drawing.Imaging.ImageFormat.Jpeg);
                            img.Dispose();
                            gr.Dispose();
                        }
                        catch (Exception)
                        {
                        }
                        #endregion //resize

                    }
                }
            }
            else
            {
                //Else create images about all slides
                for (int i = 1; i <= objPPTPresentation.Slides.Count; i++)
                {
                    // Each slide goes straight to slideN.jpg at the computed size, with no temp
                    // file or size suffix.
                    htThumbNames.Add("slide" + i.ToString() + ".jpg", width + "," + newheight);

                    strDestSlidePath = DestinationFolderPath + "\\" + "slide" + i.ToString() + ".jpg";
                    //Save slide - image in original folder
                    objPPTPresentation.Slides[i].Export(DestinationFolderPath + "\\" + "slide" + i.ToString() + ".jpg", "jpg", width, newheight);
                }
            }
        }

        /// <summary>
        /// Same output as CtreateSlideThumbnailImages1, except that clamping and aspect ratio
        /// follow the slide's orientation, and the rescale loads and saves through Uri.LocalPath.
        /// </summary>
        internal void CtreateSlideThumbnailImages(string DestinationFolderPath, PPT.Presentation objPPTPresentation, int[] SlidesArray, int width, int height, Hashtable htThumbNames)
        {
            string slidesImagesFolder = Path.GetDirectoryName(DestinationFolderPath) + "\\" + "ThumbsTemp";//Get destination folder - to store images
            if (!Directory.Exists(slidesImagesFolder)) Directory.CreateDirectory(slidesImagesFolder);

            string strSlideFilePath = string.Empty;
            string strDestSlidePath = string.Empty;// to create thumbnail
            string strSizeAttached = "";

            strSizeAttached = "_" + width.ToString() + "," + height.ToString() + ".jpg";

            //PPT size can be bigger than screen, bitmap size will fail.
            int newheight = 0;
            int newwidth = 0;
            // Wider-than-tall slides clamp the width and derive the height, as the other method
            // does; square and portrait slides clamp the height and derive the width.
            if (objPPTPresentation.PageSetup.SlideWidth > objPPTPresentation.PageSetup.SlideHeight)
            {
                if (Convert.ToDouble(width) > objPPTPresentation.PageSetup.SlideWidth)
                    newwidth = (int)objPPTPresentation.PageSetup.SlideWidth;
                else
                    newwidth = width;
                newheight = (int)(newwidth * (objPPTPresentation.PageSetup.SlideHeight / objPPTPresentation.PageSetup.SlideWidth));
            }
            else
            {
                if (Convert.ToDouble(height) > objPPTPresentation.PageSetup.SlideHeight)
                    newheight = (int)objPPTPresentation.PageSetup.SlideHeight;
                else
                    newheight = height;
                // Example: a 540 by 720 portrait slide with height 400 gives width 300; with
                // height 1000 it gives 540 by 720.
                newwidth = (int)(newheight * (objPPTPresentation.PageSetup.SlideWidth / objPPTPresentation.PageSetup.SlideHeight));
            }

            if (SlidesArray != null)//if slides array != null Create images for only specified slides
            {
                for (int i = 0; i < SlidesArray.Length; i++)
                {
                    // As in the other method, this compares the array position, not the slide
                    // number, with the slide count.
                    if (i + 1 <= objPPTPresentation.Slides.Count)
                    {
                        //Create Thumnail file path (slidesImagesFolder+SlideOriginalNumber.jpg)
                        strSlideFilePath = slidesImagesFolder + "\\" + "slide" + objPPTPresentation.Slides[SlidesArray[i]].SlideIndex.ToString() + ".jpg";

                        if (File.Exists(strSlideFilePath))
                            File.Delete(strSlideFilePath);

                        //Save slide - image
                        objPPTPresentation.Slides[SlidesArray[i]].Export(strSlideFilePath, "jpg", (int)objPPTPresentation.PageSetup.SlideWidth, (int)objPPTPresentation.PageSetup.SlideHeight);

                        //Copy, Resize(takes from - creates to) the slide images into destination folderwith selecte name
                        strDestSlidePath = DestinationFolderPath + "\\" + Path.GetFileNameWithoutExtension(strSlideFilePath) + strSizeAttached;

                        htThumbNames.Add(strDestSlidePath.Substring(strDestSlidePath.LastIndexOf("\\") + 1), strSizeAttached.Substring(1, strSizeAttached.Length - 5));

                        #region //resize
                        // Uri.LocalPath turns the absolute path into a local file path; a relative
                        // path makes the Uri constructor throw here, outside the try.
                        Image imageFrom = Image.FromFile(new Uri(strSlideFilePath).LocalPath);
                        double nwidth = Convert.ToDouble(newwidth);
                        double nheight = Convert.ToDouble(newheight);
                        Bitmap img = null;
                        try
                        {
                            img = new Bitmap((int)nwidth, (int)nheight);
                            Graphics gr = Graphics.FromImage(img);
                            gr.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                            gr.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
                            gr.DrawImage(imageFrom, 0, 0, img.Width, img.Height);
                            imageFrom.Dispose();
                            img.Save(new Uri(strDestSlidePath).LocalPath, System.Drawing.Imaging.ImageFormat.Jpeg);
                            img.Dispose();
                            gr.Dispose();
                        }
                        catch (Exception)
                        {
                        }
                        #endregion //resize

                    }
                }
            }
            else
            {
                //Else create images about all slides
                for (int i = 1; i <= objPPTPresentation.Slides.Count; i++)
                {
                    htThumbNames.Add("slide" + i.ToString() + ".jpg", width + "," + newheight);

                    strDestSlidePath = DestinationFolderPath + "\\" + "slide" + i.ToString() + ".jpg";
                    //Save slide - image in original folder
                    objPPTPresentation.Slides[i].Export(DestinationFolderPath + "\\" + "slide" + i.ToString() + ".jpg", "jpg", newwidth, newheight);
                }
            }
        }

    }

}
