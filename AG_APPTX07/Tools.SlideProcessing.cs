/*
 * Turns one PowerPoint slide, read through Office Interop, into entries in two XML files: the
 * slide XML at ppp2XmlFilePath and the info XML at infoXmlFilePath. Along the way it saves HTML
 * and animations, makes thumbnails, exports a background image and copies linked media. It works
 * through shared fields (currentSlide, currentShape, objDomParser, sbExceptionText, visibility
 * flags) that helpers such as ProcessShape read. Order matters: the slide element must exist
 * before child elements are added by XPath into it. Master and slide shapes are hidden before
 * Background.png is exported, and visible master shapes are shown again afterwards.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Text;
using System.IO;
using Microsoft.Office.Interop.PowerPoint;
using System.Drawing;
using System.Threading;
using System.Xml;
using PRIRIRIO.PPT2XML;
using System.Windows.Forms;
using System.Globalization;
using Microsoft.Win32;
using Microsoft.Office;


namespace PRIRIRIO.PPT2XML
{
    /// <summary>
    /// Details of this class 
    /// The class contains all the slide level information required to create Xml for translation.
    /// </summary>
    public partial class Tools
    {
        #region Slide Processing




        /// <summary>
        /// Function that reads each shape from the slide.
        /// </summary>
        /// <param name="slideIdentifier">Id of the slide</param>
        /// <param name="slideNumberForXmlFiles">The number which has to be appended to the file nanme to prevent overriding of the file</param>

        internal void ProcessThisSlide(int slideIdentifier, bool createImage, int slideNumberForXmlFiles)
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("");

            // Interop collections are 1-based and this is an index lookup, so slideIdentifier is
            // the slide's position in the deck, not its SlideID.
            currentSlide = objPresentation.Slides[slideIdentifier];

            int numberOfShapes = currentSlide.Shapes.Count;
            int numberOfNoteShapes = currentSlide.NotesPage.Shapes.Count;
            StringBuilder slideText = new StringBuilder();							//Holds the text for use in slide title incase no shape type2 is found
            StringBuilder ShapeText = new StringBuilder();							//Holds all the text coming from the shapes
            StringBuilder slideNotesText = new StringBuilder();						//Holds notes slide text

            // Both counters are fields that ProcessShape presumably advances, so they are reset at
            // the start of every slide.
            BulletIndexOnThisSlide = 0;												//Makes sure that while processing different slides this value doesnt increase constantly
            intPictureIndexInSlide = 0;												//Makes sure that while processing different slides this value doesnt increase constantly
            
            sbPresentationDetails.Append(Environment.NewLine + "Slide - " + slideIdentifier.ToString() + Environment.NewLine);
            sbPresentationDetails.Append("Total Objects in slide - " + numberOfShapes.ToString() + Environment.NewLine);

            #region Process Slide Hyperlinks

            string hyperLinkColor;
            try
            {
                // The accent-2 scheme colour is used as the hyperlink colour.
                hyperLinkColor = objDomParser.converttoRGB(currentSlide.ColorScheme.get_Colors(PpColorSchemeIndex.ppAccent2).RGB);
                // The RGB string is cut into three 3-character fields (R, G, B), so a value like
                // "000000255" gives (0,0,255) before HTML conversion. Any failure, such as a
                // shorter string, falls back to plain blue.
                hLinkColor = objDomParser.ToHtmlColor(Color.FromArgb(System.Convert.ToInt32(hyperLinkColor.Substring(0, 3)), System.Convert.ToInt32(hyperLinkColor.Substring(3, 3)), System.Convert.ToInt32(hyperLinkColor.Substring(6, 3))));
            }
            catch
            {
                hLinkColor = "#0000FF";
            }
            int linkCount = currentSlide.Hyperlinks.Count;
            string linkDetails = "";
            if (linkCount > 0)
            {
                // Hyperlinks are 1-based. A link whose Address can't be read throws, and that is
                // swallowed so the remaining links are still visited.
                for (int consider = 1; consider <= linkCount; consider++)
                {
                    try
                    {
                        linkDetails = linkDetails + currentSlide.Hyperlinks[consider].Address.ToString() + "  ";
                        Microsoft.Office.Interop.PowerPoint.Hyperlink hyperlink = currentSlide.Hyperlinks[consider];
                    }
                    catch (Exception ex)
                    {
                        string exceptionDetails = ex.ToString();
                    }
                }
            }
            #endregion


            #region Process Slide to get image relayed path
            objSlideHtmlParser = new SlideHtmlParser();						  //Object for HTML grabbing
            // The tick count (milliseconds since boot) names both the .htm file and the folder
            // SaveAsHTML creates.
            slideHtmlFileName = System.Environment.TickCount.ToString();	  //Getting this will help to create CustomShow folders
            // The returned folder path is needed later by SetAnimations and by
            // CopyTransitionSound.
            slideHtmlFolderPath = objSlideHtmlParser.SaveAsHTML(slidePath + "\\" + slideHtmlFileName + ".htm", slideHtmlFileName, objPresentation, currentSlide.SlideIndex);
            #endregion


			#region Get Animations
            #region Process Slide to get Animations		
			// Runs before any GetAnimation call below, which reads animations for individual
			// shapes.
			objAnimations.SetAnimations(currentSlide, slidePath, slideHtmlFolderPath);
			#endregion
			#endregion

            #region Write slide properties to xml

            #region Slide Attributes to xml file
            string valueForXpathExpression = "presentation"; //Declare xpath to locate where we need to add the new elements
			
			Hashtable parameters = new Hashtable();			//Add new node with attributes
			parameters.Add("id", slideIdentifier);
            
            parameters.Add("index", slideNumberForXmlFiles);
            // AdvanceTime is in seconds and is stored in milliseconds, e.g. 1.5 s becomes "1500".
            parameters.Add("timings", Convert.ToString(Convert.ToDouble(currentSlide.SlideShowTransition.AdvanceTime.ToString()) * 1000));
            parameters.Add("slideheight", objPresentation.PageSetup.SlideHeight);
            parameters.Add("slidewidth", objPresentation.PageSetup.SlideWidth);
            try
            {
                // MsoTriState.msoTrue is -1, so -1 marks a hidden slide ("t"). If the property
                // throws, no hidden attribute is written.
                if ((int)currentSlide.SlideShowTransition.Hidden == -1)
                    parameters.Add("hidden", "t");
                else
                    parameters.Add("hidden", "f");
            }
            catch { }
            // SlideID stays the same when slides are reordered, unlike the positional id above.
            parameters.Add("slideidentifier", "AGsdk" + currentSlide.SlideID.ToString());
			objDomParser.AddElement(ppp2XmlFilePath, valueForXpathExpression, objDomParser.CreateElementNode("slide", parameters));

			parameters = new Hashtable();
			// The empty content node is where the per-shape "type" nodes and their animations are
			// addressed later.
			objDomParser.AddElement(ppp2XmlFilePath, "presentation/slide [@ id =" + slideIdentifier.ToString() + "]", objDomParser.CreateElementNode("content", parameters));
			#endregion
            #endregion

            #region Create Thumbnail
            if (createImage)
            {
                SlideThumbnail objSlideThumbnail = new SlideThumbnail();
                // Writes 720x540 thumbnails and records them in htCurrentSlideThumbnails, which
                // the info-XML thumbnail section reads further down.
                objSlideThumbnail.CtreateSlideThumbnailImages(slidePath, objPresentation, new int[] { slideIdentifier }, 720, 540, htCurrentSlideThumbnails);
            }
            #endregion

            #region Process Slide Notes

            for (int shapeCounter = 1; shapeCounter <= numberOfNoteShapes; shapeCounter++)
            {
				currentShape = currentSlide.NotesPage.Shapes[shapeCounter];
                if ((currentShape.Type == Microsoft.Office.Core.MsoShapeType.msoPlaceholder) && (currentShape.PlaceholderFormat.Type == PpPlaceholderType.ppPlaceholderSlideNumber || currentShape.PlaceholderFormat.Type == PpPlaceholderType.ppPlaceholderDate))
                {
                    continue;
                }

                if (currentShape.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue)
                {
                    if (currentShape.TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
                    {
                        slideNotesText = slideNotesText.Append(currentShape.TextFrame.TextRange.Text);
                        // A vertical tab is PowerPoint's line break inside a paragraph. It becomes
                        // a space so words on either side stay apart.
                        slideNotesText = slideNotesText.Replace("\v", " ");
                    }
                }
            }

            #endregion


            #region Process Master Shapes for visible animatable elements
            sbExceptionText.Append("Extracting Master Shapes Info : " + DateTime.Now.ToShortTimeString() + Environment.NewLine);
            Master currentMaster = null;
            int designCount = objPresentation.Designs.Count;
            // Designs are matched by name to the slide's design. A title-layout slide uses the
            // title master only when the design has one.
            for (int i = 1; i <= designCount; i++)
            {
                try
                {
                    string masterName = objPresentation.Designs[i].Name;
                    if (objPresentation.Designs[i].Name == currentSlide.Design.Name)
                    {
                        if (currentSlide.Layout == Microsoft.Office.Interop.PowerPoint.PpSlideLayout.ppLayoutTitle && currentSlide.Design.HasTitleMaster == Microsoft.Office.Core.MsoTriState.msoTrue)
                            currentMaster = objPresentation.Designs[i].TitleMaster;
                        else
                            currentMaster = objPresentation.Designs[i].SlideMaster;
                        break;
                    }
                }
                catch(Exception e)
                {
                    //Incase of Disign having Title master but no Title slide
                }
            }
            if (currentMaster == null)
                currentMaster = currentSlide.Master;
            string masterSlideName = currentMaster.Name;
            int numberOfMasterShapes = currentMaster.Shapes.Count;

            // Holds 1-based positions in currentMaster.Shapes, not shape Ids, so the later restore
            // loop can index the same collection.
            ArrayList visibleShapeID = new ArrayList(); //REquired to hold id of all visible master shapes

            if (numberOfMasterShapes > 0)
            {
                try
                {
                    // Master shapes are handled only when the slide shows them (-1 is msoTrue);
                    // otherwise nothing is hidden and nothing needs restoring.
                    if ((int)currentSlide.DisplayMasterShapes == -1)
                    {
                        for (int masterShapeCounter = 1; masterShapeCounter <= numberOfMasterShapes; masterShapeCounter++)
                        {
                            currentShape = currentMaster.Shapes[masterShapeCounter];

                            // Only this Add depends on Visible. The placeholder check, processing
                            // and hiding below run for every master shape. Because the index is
                            // recorded before hiding, a shape that was visible is restored even if
                            // a later step throws.
                            if (currentShape.Visible == Microsoft.Office.Core.MsoTriState.msoTrue)
                                visibleShapeID.Add(masterShapeCounter);

                                //REquired to identify which are the shapes that will be visible.
                                if (currentShape.Type == Microsoft.Office.Core.MsoShapeType.msoPlaceholder)
                                {
                                    string PlaceHolder = currentShape.PlaceholderFormat.Type.ToString();
                                }
                                else
                                {
                                    // ProcessShape reads currentShape, so it must be set first;
                                    // true marks this as a master shape.
                                    ProcessShape(true);
                                    sbExceptionText.Append("Started Extracting Animation Info for Master Slides. " + DateTime.Now + Environment.NewLine);
								    ArrayList masterAnimationList = objAnimations.GetAnimation(currentShape, 0);

                                    // The XPath uses currentSlideCount, a field set outside this
                                    // method, so it must equal this slide's id attribute for the
                                    // animations to land in the right node.
                                    objDomParser.AddAnimations(ppp2XmlFilePath, "presentation/slide [@ id =" + currentSlideCount.ToString() + "]/content/type [@ id='" + currentShape.Name + "_" + currentShape.Id.ToString() + "']", masterAnimationList);
                                }

                                // Hiding master shapes keeps them out of the background export
                                // below.
                                currentShape.Visible = Microsoft.Office.Core.MsoTriState.msoFalse;
                        }
                    }
                }
                catch(Exception e)
                {
                    // One failure stops the rest of the master shapes and is only logged.
                    sbExceptionText.Append("Error extracting master information for slide" + currentSlideCount + " :" + e.ToString());
                }
            }

            isProcessingMasterShape = false;
            #endregion

            #region Process slide shapes

            if (numberOfShapes > 0)
            {
                sbExceptionText.Append("Total Shapes in Slide : " + numberOfShapes.ToString() + Environment.NewLine + "Extracting Slide Shapes info : " + Environment.NewLine);
				for (int shapeCounter = 1; shapeCounter <= numberOfShapes; shapeCounter++)
				{
                    sbExceptionText.Append("Processing Shape : " + shapeCounter.ToString() + " " + DateTime.Now.ToShortTimeString() + Environment.NewLine);
					currentShape = currentSlide.Shapes[shapeCounter];
                    // createIpod is only ever cleared here: by a shape animated on click, or by a
                    // non-animated shape whose advance mode is timed. Nothing in this method sets
                    // it back to true.
                    if (currentShape.AnimationSettings.Animate == Microsoft.Office.Core.MsoTriState.msoTrue &&
						currentShape.AnimationSettings.AdvanceMode != Microsoft.Office.Interop.PowerPoint.PpAdvanceMode.ppAdvanceOnTime)
						createIpod = false;
					else if(currentShape.AnimationSettings.Animate == Microsoft.Office.Core.MsoTriState.msoFalse &&
						currentShape.AnimationSettings.AdvanceMode == Microsoft.Office.Interop.PowerPoint.PpAdvanceMode.ppAdvanceOnTime)
						createIpod = false;

                    if (currentShape.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue)
                    {
                        if (currentShape.TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
                        {
                            // All shape text is collected for the slide-text entry, trimmed with
                            // vertical tabs removed and separated by two spaces. Only title,
                            // centre-title and vertical-title placeholders also feed slideText,
                            // which becomes the slide title.
                            ShapeText.Append(currentShape.TextFrame.TextRange.Text.Trim().Replace("\v", "") + "  ");
                                if (currentShape.Type == Microsoft.Office.Core.MsoShapeType.msoPlaceholder)
                                {
                                    if (currentShape.PlaceholderFormat.Type == PpPlaceholderType.ppPlaceholderCenterTitle || currentShape.PlaceholderFormat.Type == PpPlaceholderType.ppPlaceholderTitle || currentShape.PlaceholderFormat.Type == PpPlaceholderType.ppPlaceholderVerticalTitle)
                                        slideText.Append(currentShape.TextFrame.TextRange.Text.Trim().Replace("\v", "") + "  ");
                                }
                        }
                    }

                    // false marks a slide (not master) shape. Processing happens before the shape
                    // is hidden.
                    ProcessShape(false);
                    try
                    {
                        // Hiding can fail for some shapes; such a shape then stays visible and
                        // appears in Background.png.
                        currentShape.Visible = Microsoft.Office.Core.MsoTriState.msoFalse;
                    }
                    catch { }

					ArrayList animationList = objAnimations.GetAnimation(currentShape, 0);
                    // Animations are written only when the list is non-null and not empty.
                    if (animationList != null)
                        if (animationList.Count > 0)
                            objDomParser.AddAnimations(ppp2XmlFilePath, "presentation/slide [@ id =" + currentSlideCount.ToString() + "]/content/type [@ id='" + currentShape.Name.Replace("'","_") + "_" + currentShape.Id.ToString() + "']", animationList);
				}

                sbExceptionText.Append("Processing of Shapes Completed : " + DateTime.Now.ToShortTimeString() + Environment.NewLine);
            }

            #endregion

            // At this point processed master shapes and every slide shape whose hiding succeeded
            // are invisible, so the export holds mostly background. Size is the slide size in
            // points, cast to int.
            currentSlide.Export(slidePath + "\\" + "Background.png", ".png", (int)objPresentation.PageSetup.SlideWidth, (int)objPresentation.PageSetup.SlideHeight);
            XmlNode createBackgroundNode = xmlForFlash.CreateElement("background");

            if (visibleShapeID.Count > 0)
            {
                for (int id = 0; id < visibleShapeID.Count; id++)
                {
                    // Only master shapes that were visible before are shown again, and only after
                    // the export.
                    currentMaster.Shapes[Convert.ToInt32(visibleShapeID[id])].Visible = Microsoft.Office.Core.MsoTriState.msoTrue;
                }
            }
            
            XmlAttribute backgroundAttribute = xmlForFlash.CreateAttribute("color");
            // The background colour comes from the fill's foreground colour, in the same string
            // form converttoRGB produces elsewhere.
            backgroundAttribute.Value = objDomParser.converttoRGB(currentSlide.Background.Fill.ForeColor.RGB);
            createBackgroundNode.Attributes.Append(backgroundAttribute);
            backgroundAttribute = null;
            backgroundAttribute = xmlForFlash.CreateAttribute("image");
            backgroundAttribute.Value = slidePath + "\\" + "Background.png";
            createBackgroundNode.Attributes.Append(backgroundAttribute);
            backgroundAttribute = null;

            // The slide is located here by its index attribute (slideNumberForXmlFiles), not by id
            // as in the other XPaths.
            objDomParser.AddElement(ppp2XmlFilePath, "presentation/slide [@ index =" + slideNumberForXmlFiles.ToString() + "]", createBackgroundNode);


            #region slide transition to xml

            Hashtable transitionDetails = new Hashtable();
            if (currentSlide.SlideShowTransition.AdvanceOnClick == Microsoft.Office.Core.MsoTriState.msoTrue)
                transitionDetails.Add("advanceonclick", "T");
            else
                transitionDetails.Add("advanceonclick", "F");

            if (currentSlide.SlideShowTransition.AdvanceOnTime == Microsoft.Office.Core.MsoTriState.msoTrue)
            {
                transitionDetails.Add("advanceontime", "T");
                // Timed advance is written in milliseconds. Without timed advance the time is
                // always "0".
                transitionDetails.Add("advancetime", Convert.ToString(Convert.ToDouble(currentSlide.SlideShowTransition.AdvanceTime) * 1000));
            }
            else
            {
                transitionDetails.Add("advanceontime", "F");
                transitionDetails.Add("advancetime", "0");
            }

            transitionDetails.Add("speed", currentSlide.SlideShowTransition.Speed.ToString());
            try
            {
                // EntryEffect can throw; the transition is then written without a name.
                transitionDetails.Add("name", currentSlide.SlideShowTransition.EntryEffect.ToString());
            }
            catch (Exception ex)
            {
                string e = ex.ToString();
            }

            // ppSoundStopPrevious is also not ppSoundNone, so it enters this block as well. All
            // four keys share one try, so a failure after the first Add leaves only some of them.
            if (currentSlide.SlideShowTransition.SoundEffect.Type != PpSoundEffectType.ppSoundNone)
            {
                try
                {
                    transitionDetails.Add("soundname", currentSlide.SlideShowTransition.SoundEffect.Name.ToString());
                    // Copies the sound out of the saved HTML folder and returns the path that is
                    // written to the XML.
                    transitionDetails.Add("soundpath", objSlideHtmlParser.CopyTransitionSound(slideHtmlFolderPath, currentSlide.Name, currentSlide.SlideShowTransition.SoundEffect.Name, slidePath));
                    if (currentSlide.SlideShowTransition.LoopSoundUntilNext == Microsoft.Office.Core.MsoTriState.msoTrue)
                        transitionDetails.Add("looptillnext", "T");
                    else
                        transitionDetails.Add("looptillnext", "F");
                }
                catch { }
            }
            if (currentSlide.SlideShowTransition.SoundEffect.Type == PpSoundEffectType.ppSoundStopPrevious)
                transitionDetails.Add("stopprevioussound", "T");
            // Each Hashtable key above is added at most once, since Add throws on a duplicate key.
            objDomParser.AddElement(ppp2XmlFilePath, "presentation/slide [@ id =" + slideIdentifier.ToString() + "]", objDomParser.CreateElementNode("transition", transitionDetails));
            #endregion

            #region Xml entry for info xml

            #region SlideNumber
            // The info XML addresses slides by the id attribute as a quoted string.
            string PresentationInfoPath = "presentation/slides/slide [@id='" + slideIdentifier.ToString() + "']";
            objDomParser.AddElement(infoXmlFilePath, PresentationInfoPath, objDomParser.CreateElementNode("filename", "Slide" + slideIdentifier.ToString()));
            #endregion

            #region Slide Title
            if (slideText.Length > 0)
                objDomParser.AddElement(infoXmlFilePath, PresentationInfoPath, objDomParser.CreateElementNode("title", slideText.ToString(), true));
            else
                objDomParser.AddElement(infoXmlFilePath, PresentationInfoPath, objDomParser.CreateElementNode("title", "Slide " + slideNumberForXmlFiles.ToString()));
            #endregion

            #region Slide Notes
            if (slideNotesText.Length > 0)
                objDomParser.AddElement(infoXmlFilePath, PresentationInfoPath, objDomParser.CreateElementNode("slidenotes", slideNotesText.ToString(), true));
            else
                objDomParser.AddElement(infoXmlFilePath, PresentationInfoPath, objDomParser.CreateElementNode("slidenotes", slideNotesText.ToString()));
            #endregion

            #region Slide Transition
            try
            {
                // The same EntryEffect read as above; on failure the info XML gets no transition
                // entry.
                objDomParser.AddElement(infoXmlFilePath, PresentationInfoPath, objDomParser.CreateElementNode("transition", currentSlide.SlideShowTransition.EntryEffect.ToString()));
            }
            catch { }
            #endregion

            #region Slide Time
            // Unlike the slide XML, the time here stays in seconds as PowerPoint reports it.
            objDomParser.AddElement(infoXmlFilePath, PresentationInfoPath, objDomParser.CreateElementNode("slidetime", currentSlide.SlideShowTransition.AdvanceTime.ToString()));
            #endregion

            #region Slide Hyperlink URL
            // The empty container must exist first, because each link is appended beneath
            // "/slidelinks".
            objDomParser.AddElement(infoXmlFilePath, PresentationInfoPath, objDomParser.CreateElementNode("slidelinks", ""));
            if (linkCount > 0)
            {
                for (int consider = 1; consider <= linkCount; consider++)
                {
                    try
                    {
                        Hashtable linkInfo = new Hashtable();
                        // Link ids are the 1-based positions in the Hyperlinks collection; a link
                        // that throws is skipped, leaving a gap in the ids.
                        linkInfo.Add("id", consider);
                        linkInfo.Add("url", currentSlide.Hyperlinks[consider].Address.ToString());
                        XmlNode createLinkNode = objDomParser.CreateElementNode("link", linkInfo);
                        objDomParser.AddElement(infoXmlFilePath, PresentationInfoPath + "/slidelinks", createLinkNode);
                        createLinkNode = null;
                        linkInfo = null;
                    }
                    catch (Exception ex)
                    {
                        string exceptionDetails = ex.ToString();
                    }
                }
            }
            #endregion

            #region Slide Text
            if (ShapeText.Length > 0)
                objDomParser.AddElement(infoXmlFilePath, PresentationInfoPath, objDomParser.CreateElementNode("slidetext", ShapeText.ToString(), true));
            else
                objDomParser.AddElement(infoXmlFilePath, PresentationInfoPath, objDomParser.CreateElementNode("slidetext", ShapeText.ToString()));
            #endregion

            #region sldie thumb path
            // An empty thumbnails element is written when thumbnail info is turned off or none
            // were recorded.
            if (!writeThumbNailInfoInPresentationInfo)
                objDomParser.AddElement(infoXmlFilePath, PresentationInfoPath, objDomParser.CreateElementNode("thumbnails", ""));
            else if (htCurrentSlideThumbnails.Count > 0)
            {
                int imgCount = 0;
                // Hashtable enumeration order is not insertion order, so the numbering follows
                // enumeration order.
                foreach (DictionaryEntry currentSlideThumbnail in htCurrentSlideThumbnails)
                {
                    imgCount ++;
                    Hashtable thumbNails = new Hashtable();
                    thumbNails.Add("id",imgCount.ToString());
                    // The value is split at its first comma: the part before is the height, the
                    // part after is the width, e.g. "540,720" gives height 540 and width 720. A
                    // value without a comma makes Substring throw.
                    thumbNails.Add("height", currentSlideThumbnail.Value.ToString().Substring(0, currentSlideThumbnail.Value.ToString().IndexOf(",")));
                    thumbNails.Add("width", currentSlideThumbnail.Value.ToString().Substring(currentSlideThumbnail.Value.ToString().IndexOf(",") + 1));
                    thumbNails.Add("path", currentSlideThumbnail.Key.ToString());

                    objDomParser.AddElement(infoXmlFilePath, PresentationInfoPath, objDomParser.CreateElementNode("thumbnails", thumbNails));
                    thumbNails.Clear();
                }
            }
            else
                objDomParser.AddElement(infoXmlFilePath, PresentationInfoPath, objDomParser.CreateElementNode("thumbnails", ""));
            #endregion
            #endregion

            #region Copy info for linked media

            if (preserveLinkedFiles)
            {
                // Each child of LinkedFILES holds a source file path as its text, and the element
                // name is used as the target file name.
                XmlNode filesInformation = objDomParser.GetSlideElement(linkedMediaFilePath, "presentation/LinkedFILES");
                if (filesInformation != null)
                {
                    foreach (XmlNode linkFiles in filesInformation)
                    {
                        try
                        {
                            string sourcePath = "";
                            sourcePath = linkFiles.InnerText;
                            // Missing source files are skipped without notice.
                            if (System.IO.File.Exists(sourcePath))
                            {
                                // Overwrites any existing copy, e.g. a child Media1 holding
                                // "clip.wav" is copied to MediaFolderPath\Media1.wav.
                                System.IO.File.Copy(sourcePath, MediaFolderPath + "\\" + linkFiles.Name + System.IO.Path.GetExtension(sourcePath), true);
                                try
                                {
                                    // Resets attributes such as read-only that File.Copy carries
                                    // over, so the copy can be replaced or changed later; a
                                    // failure here leaves the copy in place.
                                    System.IO.File.SetAttributes(MediaFolderPath + "\\" + linkFiles.Name + System.IO.Path.GetExtension(sourcePath), System.IO.FileAttributes.Normal);
                                }
                                catch
                                {
                                }
                            }
                        }
                        catch { }
                    }
                }
            }
            #endregion
        }
        #endregion
    }
}
