/*
 * Turns an open PowerPoint presentation into XML through COM interop, and can also rewrite the
 * link paths of sound and movie shapes in place. ConvertPPT2XML and SearchMediaFiles start
 * PowerPoint and the XML writers, run a slide pass, and then close PowerPoint and flush and close
 * the writers in a finally block. ChangeMediaPath opens a file, relinks its media and saves it
 * back over the same path. The shape walkers pass no shape to their handlers: they set m_PPTShape
 * before each handler call and null it afterward. Tab measurement adds a throwaway textbox to
 * m_PPTSlide, so that field must point at a live slide first.
 */
using System;
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Core;
using System.IO;
using System.Diagnostics;
using Microsoft.Win32;
using System.Runtime.CompilerServices;
using System.Drawing;
using System.Threading;
using PPT = Microsoft.Office.Interop.PowerPoint;

namespace WelteVan.CM.Rebuild.Flash.PPT2XMLXP
{
    public partial class PPT2XMLConversion
    {
        #region NONInterfaceMethods
        
        
        #region ProcessTextCommon
        // to calculate no of spaces, need to be added next to a text to treat tab as hanging indent
        private string CalculateSpaces(PPT.TextRange TmpTextRange)
        {
            // Walks the range one tab at a time. The text before each tab is copied, the tab
            // becomes a run of "&nbsp;" as wide as the gap it covered, and the range is narrowed
            // to what follows the tab. The loop stops after a pass that finds no tab, because
            // inputText then equals the unchanged range text. An empty range never enters the loop
            // and yields "". For "A\tB", "A" is copied, the gap is measured, and the second pass
            // appends "B".
            try
            {
                string outputText = "";
                string inputText = "";
                PPT.TextRange tempRange = null;
                while (!inputText.Equals(TmpTextRange.Text))
                {
                    inputText = TmpTextRange.Text; //just to store text
                    int index = TmpTextRange.Text.IndexOf("\t");
                    if (index >= 0)
                    {
                        outputText += TmpTextRange.Text.Substring(0, index);

                        //to calculate tab space (in characters)                    
                        tempRange = TmpTextRange.Characters(index, TmpTextRange.Text.Length);
                        // Characters is 1-based and index is 0-based, so tempRange starts at the
                        // character just before the tab and index + 2 starts just after it.
                        // tabWidth is therefore measured from the left edge of that preceding
                        // character to the first character after the tab.
                        float bLeft = tempRange.BoundLeft;
                        TmpTextRange = TmpTextRange.Characters(index + 2, TmpTextRange.Text.Length);
                        float tabWidth = TmpTextRange.BoundLeft - bLeft;
                        // The font of the text after the tab sets the space width used for the
                        // padding.
                        outputText += AddSpaces(CalculateSpaces(TmpTextRange.Font, TmpTextRange.Font.Size, tabWidth));
                    }
                    else
                        outputText += TmpTextRange.Text;
                }
                return outputText;
            }
            catch (Exception ex)
            {
                // On failure the method returns the Text of TmpTextRange as narrowed so far;
                // whatever has been gathered in outputText is not part of that result.
                return TmpTextRange.Text;
            }
        }

        /// <summary>
        /// Counts how many spaces in the given font it takes to exceed width points, by growing a
        /// temporary textbox one space at a time. Each pass prepends a space, reapplies name, bold,
        /// italic, underline, shadow and size, and checks BoundWidth. Example: width 20 with
        /// 6-point spaces gives widths 6, 12, 18 and 24, so the method returns 4 and adds the
        /// 4-point overshoot to IncLeft. The box is deleted before a normal return; an exception
        /// returns 0, which AddSpaces turns into "".
        /// </summary>
        private int CalculateSpaces(PPT.Font ppFont, float fontsize, float width)
        {
            try
            {
                // The new textbox is fetched again by its generated name, and the same name is
                // used to delete it afterwards.
                string shapeName = m_PPTSlide.Shapes.AddTextbox(MsoTextOrientation.msoTextOrientationHorizontal, Left: 0, Top: 0, Width: 300, Height: 100).Name;
                PPT.Shape tmpShape = m_PPTSlide.Shapes.Item(shapeName);
                int x = 1;
                int iNoOfSpaces = 0;
                while (x < 2)
                {
                    iNoOfSpaces++;
                    tmpShape.TextFrame.TextRange.Text = " " + tmpShape.TextFrame.TextRange.Text;
                    tmpShape.TextFrame.TextRange.Font.Name = ppFont.Name;
                    tmpShape.TextFrame.TextRange.Font.Bold = ppFont.Bold;
                    tmpShape.TextFrame.TextRange.Font.Italic = ppFont.Italic;
                    tmpShape.TextFrame.TextRange.Font.Underline = ppFont.Underline;
                    tmpShape.TextFrame.TextRange.Font.Shadow = ppFont.Shadow;
                    tmpShape.TextFrame.TextRange.Font.Size = ppFont.Size;
                    PPT.TextRange tmpText = tmpShape.TextFrame.TextRange;
                    // IncLeft is a member, not a local, so overshoots from successive tabs add up
                    // in it.
                    if (tmpText.BoundWidth > width)
                    {
                        IncLeft += tmpText.BoundWidth - width;
                        x = 2;
                    }
                }
                m_PPTSlide.Shapes.Item(shapeName).Delete();
                return iNoOfSpaces;
            }
            catch (Exception ex)
            {
                return 0;
            }
        }

        /// <summary>
        /// Emits one "&amp;nbsp;" entity per space, so 3 gives "&amp;nbsp;&amp;nbsp;&amp;nbsp;" and
        /// zero or a negative count gives "".
        /// </summary>
        string AddSpaces(int noOfSpaces)
        {
            string strSpaces = "";
            for (int i = 0; i < noOfSpaces; i++)
                strSpaces += "&nbsp;";
            return strSpaces;
        }

        /// <summary>
        /// Scales topNew by heightOrg / heightNew, so heightOrg 20, heightNew 10 and topNew 5
        /// return 10. A heightNew of 0 follows float division and gives infinity or NaN rather than
        /// an exception.
        /// </summary>
        float calcBaseHeight(float heightOrg, float heightNew, float topOrg, float topNew, int chkGJ)
        {
            float baseLines = heightOrg / heightNew * topNew;
            return baseLines;
        }
        #endregion

        #region processShapeForNonMedia        
        /// <summary>
        /// Media-only pass over the current slide. It writes a &lt;content&gt; element only when
        /// the slide has shapes, and passes each media shape to ProcessMediaSearchMedia while
        /// skipping every other type. The shape count is read once, and indexes are 1-based as in
        /// PowerPoint collections.
        /// </summary>
        private void ProcessShapeSearchMedia()
        {
            int i, lShapeCount;
            if (m_PPTSlide.Shapes.Count > 0)
            {
                m_XmlWriter.WriteStartElement("content");

                lShapeCount = m_PPTSlide.Shapes.Count;
                for (i = 1; i <= lShapeCount; i++)
                {
                    currShapeIndex = i;
                    m_PPTShape = m_PPTSlide.Shapes.Item(i);
                    MsoShapeType shapeType = m_PPTShape.Type;
                    switch (shapeType)
                    {
                        case MsoShapeType.msoMedia:
                            ProcessMediaSearchMedia();
                            break;
                        default:
                            break;
                    }
                    m_PPTShape = null;
                }
                m_XmlWriter.WriteEndElement();
            }
        }

        /// <summary>
        /// Main dispatcher for a slide's shapes. Inside one &lt;content&gt; element, each shape is
        /// routed by its Office shape type to the callout, text, table, picture, image or media
        /// handler, with m_PPTShape holding it from before the switch until it is nulled after.
        /// Placeholders and autoshapes are split further by their own type and by whether they
        /// carry a table or a text frame.
        /// </summary>
        private void ProcessShape()
        {
            int i, lShapeCount;
            if (m_PPTSlide.Shapes.Count > 0)
            {
                m_XmlWriter.WriteStartElement("content");

                lShapeCount = m_PPTSlide.Shapes.Count;
                for (i = 1; i <= lShapeCount; i++)
                {
                    currShapeIndex = i;
                    m_PPTShape = m_PPTSlide.Shapes.Item(i);
                    string lMsoShapeType = m_PPTShape.AutoShapeType.ToString();
                    switch (m_PPTShape.Type)
                    {
                        case MsoShapeType.msoCallout:
                            ProcessTextCallouts(false, false);
                            break;
                        case MsoShapeType.msoTextBox:
                            ProcessText(false, false);
                            break;
                        case MsoShapeType.msoTextEffect:
                            ProcessImageWordArt();
                            break;
                        case MsoShapeType.msoTable:
                            ProcessTable();
                            break;
                        case MsoShapeType.msoPicture:
                            ProcessPictureImage();
                            break;
                        case MsoShapeType.msoGroup:
                        case MsoShapeType.msoLine:
                        case MsoShapeType.msoDiagram:
                            ProcessImage();
                            break;
                        case MsoShapeType.msoShapeTypeMixed:
                            ProcessImage();
                            break;
                        case MsoShapeType.msoPlaceholder:
                            // Object placeholders take the picture route, and placeholders with
                            // neither a text frame nor a table become images; otherwise a text
                            // frame is tried before a table. Comparisons with -1 test for
                            // MsoTriState.msoTrue, whose value is -1.
                            string strPlaceholderType = m_PPTShape.PlaceholderFormat.Type.ToString();
                            if (m_PPTShape.PlaceholderFormat.Type == PPT.PpPlaceholderType.ppPlaceholderObject)
                            {
                                ProcessPictureImage();
                            }
                            else if (m_PPTShape.HasTextFrame == MsoTriState.msoFalse && m_PPTShape.HasTable == MsoTriState.msoFalse)
                            {
                                ProcessImage();
                            }
                            else if ((int)m_PPTShape.HasTextFrame == -1)
                            {
                                ProcessText(false, false);
                            }
                            else if ((int)m_PPTShape.HasTable == -1)
                            {
                                ProcessTable();
                            }
                            break;
                        case MsoShapeType.msoAutoShape:
                            switch (m_PPTShape.AutoShapeType)
                            {
                                //Handle all TextCallouts while converting to flash
                                case MsoAutoShapeType.msoShapeCloudCallout:
                                    ProcessTextCallouts(false, false);
                                    break;
                                case MsoAutoShapeType.msoShapeOvalCallout:
                                    ProcessTextCallouts(false, false);
                                    break;
                                case MsoAutoShapeType.msoShapeRectangularCallout:
                                    ProcessTextCallouts(false, false);
                                    break;
                                case MsoAutoShapeType.msoShapeRoundedRectangularCallout:
                                    ProcessTextCallouts(false, false);
                                    break;
                                case MsoAutoShapeType.msoShapeBlockArc:
                                    ProcessTextCallouts(false, false);
                                    break;
                                case MsoAutoShapeType.msoShapeDownArrowCallout:
                                    ProcessTextCallouts(false, false);
                                    break;
                                case MsoAutoShapeType.msoShapeLeftArrowCallout:
                                    ProcessTextCallouts(false, false);
                                    break;
                                #region Auto-shape approach
                                // Waves with visible 3D or shadow effects are exported as images;
                                // otherwise the order is table, then text frame, then image. If
                                // reading ThreeD or Shadow or a handler throws, the catch repeats
                                // that order without the effect check. ThreadAbortException is
                                // caught first and rethrown, so an aborted thread does not enter
                                // the fallback.
                                case MsoAutoShapeType.msoShapeWave:
                                    try
                                    {
                                        if ((int)m_PPTShape.ThreeD.Visible == -1 || (int)m_PPTShape.Shadow.Visible == -1)
                                            ProcessImage();
                                        else if ((int)m_PPTShape.HasTable == -1)
                                            ProcessTable();
                                        else if ((int)m_PPTShape.HasTextFrame == -1)
                                            ProcessText(false, false);
                                        else
                                            ProcessImage();
                                    }
                                    catch (ThreadAbortException taEx)
                                    {
                                        throw taEx;
                                    }
                                    catch (Exception ex)
                                    {
                                        if ((int)m_PPTShape.HasTable == -1)
                                            ProcessTable();
                                        else if ((int)m_PPTShape.HasTextFrame == -1)
                                            ProcessText(false, false);
                                        else
                                            ProcessImage();
                                    }
                                    break;
                                // Plain rectangles follow the same decision as waves.
                                case MsoAutoShapeType.msoShapeRectangle:
                                    //If Autoshape have transparency attribute, render it like image
                                    try
                                    {
                                        if ((int)m_PPTShape.ThreeD.Visible == -1 || (int)m_PPTShape.Shadow.Visible == -1)
                                            ProcessImage();
                                        else if ((int)m_PPTShape.HasTable == -1)
                                            ProcessTable();
                                        else if ((int)m_PPTShape.HasTextFrame == -1)
                                            ProcessText(false, false);
                                        else
                                            ProcessImage();
                                    }
                                    catch (ThreadAbortException taEx)
                                    {
                                        throw taEx;
                                    }
                                    catch (Exception ex)
                                    {
                                        if ((int)m_PPTShape.HasTable == -1)
                                            ProcessTable();
                                        else if ((int)m_PPTShape.HasTextFrame == -1)
                                            ProcessText(false, false);
                                        else
                                            ProcessImage();
                                    }
                                    break;
                                #endregion
                                default:
                                    // For any other autoshape the order is table, then text frame,
                                    // then image, and a failure anywhere in that chain falls back
                                    // to exporting an image.
                                    try
                                    {
                                        if ((int)m_PPTShape.HasTable == -1)
                                            ProcessTable();
                                        else if ((int)m_PPTShape.HasTextFrame == -1)
                                            ProcessText(false, false);
                                        else
                                            ProcessImage();
                                    }
                                    catch (ThreadAbortException taEx)
                                    {
                                        throw taEx;
                                    }
                                    catch (Exception ex)
                                    {
                                        ProcessImage();
                                    }
                                    break;
                            }
                            break;
                        case MsoShapeType.msoEmbeddedOLEObject:
                            // Embedded OLE objects are exported as images, except when the ProgID
                            // part before the first '.' is "QUESTOBJ": the break inside the try
                            // then leaves the switch, and nothing is written.
                            try
                            {
                                try
                                {
                                    // A ProgID without a '.' makes IndexOf return -1 and Substring
                                    // throw; the empty catch swallows that, and the object is
                                    // exported as an image.
                                    if (m_PPTShape.OLEFormat.ProgID.ToString().Substring(0, m_PPTShape.OLEFormat.ProgID.ToString().IndexOf(".")).Trim() == "QUESTOBJ")
                                    {
                                        break;
                                    }
                                }
                                catch
                                {
                                }
                                ProcessImage();
                            }
                            catch (Exception)
                            {
                                // If the image export throws, the ProgID is logged, with logging
                                // errors ignored. WriteEndElement then closes whatever element is
                                // innermost open in m_XmlWriter at that point.
                                try
                                {
                                    writeLogFileObject.WriteLog(logFilePath, "Unable to process Embedded OLE object : " + m_PPTShape.OLEFormat.ProgID.ToString(), "EC_6735");
                                }
                                catch
                                {
                                }
                                m_XmlWriter.WriteEndElement();
                            }
                            break;
                        case MsoShapeType.msoMedia:
                            // Media is written only when ConvertPPT2XML has set ConvertMedia and
                            // the shape is a sound or a movie.
                            if (ConvertMedia)
                            {
                                if (m_PPTShape.MediaType == PPT.PpMediaType.ppMediaTypeSound || m_PPTShape.MediaType == PPT.PpMediaType.ppMediaTypeMovie)
                                {
                                    ProcessMedia();
                                }
                            }
                            break;
                        case MsoShapeType.msoOLEControlObject:
                            ProcessImage();
                            break;
                        default:
                            // Remaining types use the same table, text frame, image order, but
                            // without a catch, so a failure here propagates out of ProcessShape.
                            if ((int)m_PPTShape.HasTable == -1)
                                ProcessTable();
                            else if ((int)m_PPTShape.HasTextFrame == -1)
                                ProcessText(false, false);
                            else
                                ProcessImage();
                            break;
                    }
                    m_PPTShape = null;
                }
                m_XmlWriter.WriteEndElement();
            }
        }

        /// <summary>
        /// Master-slide counterpart of ProcessShape. Shapes of m_PPTMasterSlide are written inside
        /// one &lt;content&gt; element, with text flagged as master text and most graphics sent
        /// through ProcessMasterImage. Table shapes, wave autoshapes and media shapes are skipped.
        /// Date, footer and slide-number placeholders are not written; they are stored per
        /// masterslideindex in m_PPTShapeDate, m_PPTShapeFooter and m_PPTShapeNumber. The loop
        /// bound re-reads Shapes.Count on each pass.
        /// </summary>
        private void ProcessMasterShape()
        {
            int i;
            if (m_PPTMasterSlide.Shapes.Count > 0)
            {
                m_XmlWriter.WriteStartElement("content");
                for (i = 1; i <= m_PPTMasterSlide.Shapes.Count; i++)
                {
                    m_PPTShape = m_PPTMasterSlide.Shapes.Item(i);
                    switch (m_PPTShape.Type)
                    {
                        case MsoShapeType.msoTextBox:
                            ProcessText(false, true);
                            break;
                        case MsoShapeType.msoTextEffect:
                            ProcessMasterImage();
                            break;
                        case MsoShapeType.msoTable:
                            break;
                        case MsoShapeType.msoPicture:
                            ProcessMasterImage();
                            break;
                        case MsoShapeType.msoFreeform:
                            ProcessMasterImage();
                            break;
                        case MsoShapeType.msoLine:
                            ProcessMasterImage();
                            break;
                        case MsoShapeType.msoCanvas:
                            ProcessMasterImage();
                            break;
                        case MsoShapeType.msoLinkedPicture:
                            ProcessMasterImage();
                            break;
                        case MsoShapeType.msoGroup:
                            ProcessMasterImage();
                            break;
                        case MsoShapeType.msoPlaceholder:
                            // Placeholders with neither a text frame nor a table become images. A
                            // placeholder with a table but no text frame matches neither branch
                            // and writes nothing.
                            if (m_PPTShape.HasTextFrame == MsoTriState.msoFalse && m_PPTShape.HasTable == MsoTriState.msoFalse)
                            {
                                ProcessMasterImage();
                            }
                            else if (m_PPTShape.HasTextFrame == MsoTriState.msoTrue)
                            {
                                // Each storage slot is keyed only by masterslideindex, so a later
                                // placeholder of the same kind on this master replaces an earlier
                                // one. Title, body, object, center title, subtitle, vertical title
                                // and vertical body placeholders are passed to ProcessText(true,
                                // true); other text placeholders get ProcessText(false, true).
                                if (m_PPTShape.PlaceholderFormat.Type == PPT.PpPlaceholderType.ppPlaceholderDate ||
                                 m_PPTShape.PlaceholderFormat.Type == PPT.PpPlaceholderType.ppPlaceholderFooter ||
                                 m_PPTShape.PlaceholderFormat.Type == PPT.PpPlaceholderType.ppPlaceholderSlideNumber
                                )
                                {
                                    //Save the Date place holder shape objects
                                    if (m_PPTShape.PlaceholderFormat.Type == PPT.PpPlaceholderType.ppPlaceholderDate)
                                        m_PPTShapeDate[masterslideindex] = m_PPTShape;
                                    //Save the Footer place holder shape objects
                                    else if (m_PPTShape.PlaceholderFormat.Type == PPT.PpPlaceholderType.ppPlaceholderFooter)
                                        m_PPTShapeFooter[masterslideindex] = m_PPTShape;
                                    //Save the Slide number place holder shape objects
                                    else if (m_PPTShape.PlaceholderFormat.Type == PPT.PpPlaceholderType.ppPlaceholderSlideNumber)
                                        m_PPTShapeNumber[masterslideindex] = m_PPTShape;
                                }
                                else if (m_PPTShape.PlaceholderFormat.Type == PPT.PpPlaceholderType.ppPlaceholderTitle ||
                                    m_PPTShape.PlaceholderFormat.Type == PPT.PpPlaceholderType.ppPlaceholderBody ||
                                    m_PPTShape.PlaceholderFormat.Type == PPT.PpPlaceholderType.ppPlaceholderObject ||
                                    m_PPTShape.PlaceholderFormat.Type == PPT.PpPlaceholderType.ppPlaceholderCenterTitle ||
                                    m_PPTShape.PlaceholderFormat.Type == PPT.PpPlaceholderType.ppPlaceholderSubtitle ||
                                    m_PPTShape.PlaceholderFormat.Type == PPT.PpPlaceholderType.ppPlaceholderVerticalTitle ||
                                    m_PPTShape.PlaceholderFormat.Type == PPT.PpPlaceholderType.ppPlaceholderVerticalBody)//Added the code to support Fonts applied to Master Slide
                                    ProcessText(true, true);
                                else
                                    ProcessText(false, true);

                            }
                            break;

                        case MsoShapeType.msoAutoShape:
                            switch (m_PPTShape.AutoShapeType)
                            {
                                #region Auto-shape approach
                                // Rectangles follow the slide rule of 3D or shadow, then table,
                                // text and image. If reading those properties throws, however, the
                                // fallback goes only to table or text, never to an image.
                                case MsoAutoShapeType.msoShapeRectangle:
                                    //If Autoshape have transparency attribute, render it like image
                                    try
                                    {
                                        if ((int)m_PPTShape.ThreeD.Visible == -1 || (int)m_PPTShape.Shadow.Visible == -1)
                                        {
                                            ProcessMasterImage();
                                        }
                                        else if ((int)m_PPTShape.HasTable == -1)
                                        {
                                            ProcessTable();
                                        }
                                        else if ((int)m_PPTShape.HasTextFrame == -1)
                                        {
                                            ProcessText(false, true);
                                        }
                                        else
                                        {
                                            ProcessMasterImage();
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        if ((int)m_PPTShape.HasTable == -1)
                                            ProcessTable();
                                        else
                                            ProcessText(false, true);
                                    }
                                    break;
                                case MsoAutoShapeType.msoShapeWave:
                                    break;
                                default:
                                    // Other autoshapes become images only when HasTable is not
                                    // msoTrue; autoshapes that hold a table write nothing.
                                    if ((int)m_PPTShape.HasTable != -1)
                                        ProcessMasterImage();
                                    break;
                                #endregion
                            }
                            break;

                        case MsoShapeType.msoEmbeddedOLEObject:
                            // If the image export throws, WriteEndElement closes the innermost
                            // open element of m_XmlWriter and the loop carries on.
                            try
                            {
                                ProcessMasterImage();
                            }
                            catch
                            {
                                string strOLEFound = "OLE object found";
                                m_XmlWriter.WriteEndElement();
                            }
                            break;

                        case MsoShapeType.msoMedia:
                            break;

                        default:
                            //related to master shape image being displayed in flat mode outside the master slide
                            ProcessMasterImage();
                            break;
                    }
                    m_PPTShape = null;
                }
                m_XmlWriter.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes one &lt;type name="image"&gt; element for m_PPTShape with z-order, position,
        /// size, fill transparency, autoshape type and rotation attributes. It then calls
        /// CopyNSaveShape with a .png path, writes that path as a child, and calls ShapeSequences
        /// and ProcessActionsettings before closing the element. All attributes come first because
        /// XmlWriter accepts attributes only before an element's child content.
        /// </summary>
        public void ProcessMasterImage()
        {
            string strPath = "";
            m_XmlWriter.WriteStartElement("type");
            m_XmlWriter.WriteAttributeString("name", "image");
            m_XmlWriter.WriteAttributeString("zorder", m_PPTShape.ZOrderPosition.ToString());
            m_XmlWriter.WriteAttributeString("left",  m_PPTShape.Left.ToString());
            m_XmlWriter.WriteAttributeString("top", m_PPTShape.Top.ToString());
            m_XmlWriter.WriteAttributeString("width", m_PPTShape.Width.ToString());
            m_XmlWriter.WriteAttributeString("height", m_PPTShape.Height.ToString());
            // Fill.Transparency ranges from 0 to 1, and the int cast truncates, so 0.5 becomes 50
            // and any fraction of a percent is dropped.
            int i = (int)(m_PPTShape.Fill.Transparency * 100);
            m_XmlWriter.WriteAttributeString("transparency", i.ToString());
            m_XmlWriter.WriteAttributeString("shapetype", m_PPTShape.AutoShapeType.ToString());
            m_XmlWriter.WriteAttributeString("imagesizing", "false");
            try
            {
                // The current angle goes into the rotation attribute, and the shape itself is set
                // to 0 degrees before CopyNSaveShape runs, which changes the open presentation. If
                // the reset fails, the attribute is written as 0 instead.
                float fltRotation = 0;
                fltRotation = m_PPTShape.Rotation;
                try { m_PPTShape.Rotation = 0; }
                catch { fltRotation = 0; }
                m_XmlWriter.WriteAttributeString("rotation", fltRotation.ToString());
            }
            catch (Exception ex) { }
            // The file name comes from the shape's Name, so shapes that share a name map to the
            // same path.
            strPath = m_ImagesPicturePath + "\\img" + m_PPTShape.Name.ToString() + ".png";
            CopyNSaveShape(strPath, true, false);
            m_XmlWriter.WriteElementString("path", strPath);
            ShapeSequences(m_PPTShape.Id, false, 0);
            ProcessActionsettings();
            m_XmlWriter.WriteEndElement();
        }
        #endregion
        
        /// <summary>
        /// Media search entry point. It writes a &lt;presentation&gt; root with slide count, size
        /// and orientation, and lets ProcessSlideMedia fill it. m_State moves from Initialized to
        /// Processing, to ProcessingError on failure, and to Successful only when no exception
        /// escapes. Initialization runs outside the try, so a failure there skips the cleanup and
        /// leaves the state at Initialized.
        /// </summary>
        public void SearchMediaFiles()
        {
            m_State = PPT2XMLState.Initialized;
            if (bLogFile) writeLogFileObject.WriteLog(logFilePath,"PPT2XML", "EC_000");
            if (bLogFile) writeLogFileObject.WriteLog(logFilePath,"Initializing Powerpoint", "EC_000");
            InitializePPT(true);
            if (bLogFile) writeLogFileObject.WriteLog(logFilePath,"Powerpoint initialised", "EC_000");
            if (bLogFile) writeLogFileObject.WriteLog(logFilePath,"Initializing XML", "SMF_7050");
            InitializeXML();
            if (bLogFile) writeLogFileObject.WriteLog(logFilePath,"XML Initialised", "SMF_7053");

            m_State = PPT2XMLState.Processing;
            try
            {
                if (bLogFile) writeLogFileObject.WriteLog(logFilePath,"Starting The Process", "SMF_7060");
                m_XmlWriter.WriteStartDocument();
                m_XmlWriter.WriteStartElement("presentation");
                m_SlideCount = m_PPTPresentation.Slides.Count;
                m_XmlWriter.WriteAttributeString("slidecount", m_SlideCount.ToString());
                m_XmlWriter.WriteAttributeString("slidewidth", m_PPTPresentation.PageSetup.SlideWidth.ToString());
                m_XmlWriter.WriteAttributeString("slideheight", m_PPTPresentation.PageSetup.SlideHeight.ToString());
                m_XmlWriter.WriteAttributeString("slideorientation", m_PPTPresentation.PageSetup.SlideOrientation.ToString());
                m_XmlWriter.WriteAttributeString("slidesize", m_PPTPresentation.PageSetup.SlideSize.ToString());
                ProcessSlideMedia();
                m_XmlWriter.WriteEndElement();
                m_XmlWriter.WriteEndDocument();
                if (bLogFile) writeLogFileObject.WriteLog(logFilePath,"Process Complete", "SMF_7077");
            }
            catch (Exception ex)
            {
                m_State = PPT2XMLState.ProcessingError;
                // The rethrown PPT2XMLException carries ex.ToString(), which includes the stack
                // trace.
                if (bLogFile) writeLogFileObject.WriteLog(LogFilePath, "Conversion Process Could not be completed due to " + ex.ToString() + " ", "SMF_7085");
                throw new PPT2XMLException("Conversion Process Could not be completed due to " + ex.ToString() + " ");
            }
            finally
            {
                // The save runs before ClosePowerPoint because SaveAs needs the open presentation.
                // A save failure is thrown from inside the finally, which replaces any exception
                // already on its way out.
                if (m_NewPPTPathNName.Length > 0)
                {
                    try { m_PPTPresentation.SaveAs(m_PPTFilePath, PPT.PpSaveAsFileType.ppSaveAsPresentation, MsoTriState.msoTrue); }
                    catch (Exception exsaveas)
                    {
                        if (bLogFile) writeLogFileObject.WriteLog(LogFilePath, "Presentation Could not be saved at" + m_NewPPTPathNName + " due to " + exsaveas.ToString() + " ", "SMF_excep_Finally");
                        throw new PPT2XMLException("Conversion Process Could not be completed due to " + exsaveas.ToString() + " ");
                    }
                }
                // Errors from closing PowerPoint are ignored, so the writers below are still
                // flushed and closed. The web and text writers are closed only if they exist, and
                // a DeleteHtml failure is only logged.
                try
                {
                    ClosePowerPoint();
                }
                catch { ; }
                m_XmlWriter.Flush();
                m_XmlWriter.Close();
                m_XmlWriter = null;
                if (m_XmlWriterWeb != null)
                {
                    m_XmlWriterWeb.Flush();
                    m_XmlWriterWeb.Close();
                    m_XmlWriterWeb = null;
                }
                if (m_XmlWriterText != null)
                {
                    m_XmlWriterText.Flush();
                    m_XmlWriterText.Close();
                    m_XmlWriterText = null;
                }                
                try
                {
                    DeleteHtml();
                }
                catch (Exception exdelete)
                {
                    if (bLogFile) writeLogFileObject.WriteLog(logFilePath,exdelete.ToString(), "SMF_Final");
                }
            }
            m_State = PPT2XMLState.Successful;
        }
        #endregion
        
        /// <summary>
        /// Relinks the sound and movie files of a presentation to a new folder and saves the file
        /// back to PPTPath with fonts embedded. The file opens without alerts or a window and as
        /// untitled, so SaveAs to the original path is what writes the change back. An empty path
        /// fails before PowerPoint starts, and an open failure is thrown before the try, so
        /// ClosePowerPoint runs only once the file is open.
        /// </summary>
        public void ChangeMediaPath(string PPTPath, string NewMediaPath)
        {
            if (bLogFile) writeLogFileObject.WriteLog(logFilePath,"PPT2XML", "EC_000");
            if (bLogFile) writeLogFileObject.WriteLog(logFilePath,"Initializing Powerpoint", "EC_000");
            if (PPTPath.Length <= 0)
            {
                m_PPTFilePath = null;
                if (bLogFile) writeLogFileObject.WriteLog(logFilePath,"PowerPoint File Path Not Specified", "CMP_7146");
                throw new PPT2XMLException("PowerPoint File Path Not Specified");
            }
            m_PPTApp = new PPT.ApplicationClass();
            if (m_PPTApp == null)
            {
                if (bLogFile) writeLogFileObject.WriteLog(LogFilePath,"PowerPoint Application Initialization Failed", "CMP_7154");
                throw new PPT2XMLException("PowerPoint Application Initialization Failed");
            }
            try
            {
                m_PPTApp.DisplayAlerts = PPT.PpAlertLevel.ppAlertsNone;
                m_PPTPresentation = m_PPTApp.Presentations.Open(PPTPath, MsoTriState.msoFalse, MsoTriState.msoTrue, MsoTriState.msoFalse);
            }
            catch (Exception ex)
            {
                if (bLogFile) writeLogFileObject.WriteLog(logFilePath,"PowerPoint Presentation Could not be Opened Due to " + ex.ToString() + " ", "CMP_000");
                throw new PPT2XMLException("PowerPoint Presentation Could not be Opened Due to " + ex.ToString() + " ");
            }
            if (bLogFile) writeLogFileObject.WriteLog(logFilePath,"Powerpoint initialised", "EC_000");

            try
            {
                if (bLogFile) writeLogFileObject.WriteLog(logFilePath,"Starting The Process", "CMP_000");
                ChangeSlideMediaPath(NewMediaPath);
                m_PPTPresentation.SaveAs(PPTPath, PPT.PpSaveAsFileType.ppSaveAsPresentation, MsoTriState.msoTrue);
                if (bLogFile) writeLogFileObject.WriteLog(logFilePath,"Process Complete ", "CMP_000");
            }
            catch (Exception ex)
            {
                if (bLogFile) writeLogFileObject.WriteLog(logFilePath,"Conversion Process Could not be completed due to " + ex.ToString() + " ", "ChMP_7158");
                throw new PPT2XMLException("Conversion Process Could not be completed due to " + ex.ToString() + " ");
            }
            finally
            {
                try
                {
                    ClosePowerPoint();
                }
                catch { ; }
            }
        }

       
        #region ChangeMedia
        /// <summary>
        /// Visits each slide in 1-based order and points m_PPTSlide at it before
        /// ProcessShapeChangeMedia runs. Slides.Count is re-read on each pass.
        /// </summary>
        private void ChangeSlideMediaPath(string NewMediaPath)
        {
            for (int nCntSld = 1; nCntSld <= m_PPTPresentation.Slides.Count; nCntSld++)
            {
                if (bLogFile) writeLogFileObject.WriteLog(logFilePath,"Processing Of Slide " + nCntSld + " Started", "EC_000");
                m_PPTSlide = m_PPTPresentation.Slides.Item(nCntSld);
                ProcessShapeChangeMedia(NewMediaPath);
                m_PPTShape = null;
            }
        }

        /// <summary>
        /// Only media shapes are touched. Each one is placed in m_PPTShape for
        /// ProcessMediaChangeMedia, and the field is nulled afterwards.
        /// </summary>
        private void ProcessShapeChangeMedia(string NewMediaPath)
        {
            if (m_PPTSlide.Shapes.Count > 0)
            {
                int intShapeCnt = m_PPTSlide.Shapes.Count;
                for (int intCntShape = 1; intCntShape <= intShapeCnt; intCntShape++)
                {
                    m_PPTShape = m_PPTSlide.Shapes.Item(intCntShape);
                    MsoShapeType shapeType = m_PPTShape.Type;
                    switch (shapeType)
                    {
                        case MsoShapeType.msoMedia:
                            ProcessMediaChangeMedia(NewMediaPath);
                            break;
                        default:
                            break;
                    }
                    m_PPTShape = null;
                }
            }
        }
        


        /// <summary>
        /// Keeps the file name of the current link and replaces its folder with NewMediaPath,
        /// joined by a backslash: "old\clip.wav" with NewMediaPath "new" becomes "new\clip.wav".
        /// Sounds read the current name from SoundFormat and movies from LinkFormat, but both write
        /// LinkFormat.SourceFullName. An empty source name leaves the shape unchanged, and a
        /// NewMediaPath that ends in a backslash yields a doubled one.
        /// </summary>
        private void ProcessMediaChangeMedia(string NewMediaPath)
        {
            if (m_PPTShape.MediaType == PPT.PpMediaType.ppMediaTypeSound || m_PPTShape.MediaType == PPT.PpMediaType.ppMediaTypeMovie)
            {
                String fileName, tail = "";
                if (m_PPTShape.MediaType == PPT.PpMediaType.ppMediaTypeSound)
                {
                    if (m_PPTShape.SoundFormat.SourceFullName.Length != 0)
                    {
                        fileName = m_PPTShape.SoundFormat.SourceFullName;
                        tail = "\\" + Path.GetFileName(fileName);
                        m_PPTShape.LinkFormat.SourceFullName = (NewMediaPath + tail);
                    }
                }
                else if (m_PPTShape.MediaType == PPT.PpMediaType.ppMediaTypeMovie)
                {
                    if (m_PPTShape.LinkFormat.SourceFullName.Length != 0)
                    {
                        fileName = m_PPTShape.LinkFormat.SourceFullName;
                        tail = "\\" + Path.GetFileName(fileName);
                        m_PPTShape.LinkFormat.SourceFullName = (NewMediaPath + tail);
                    }
                }
            }
        }
        #endregion    
    
        public void ConvertPPT2XML(bool ConvertMediaFiles)
        {
            /*********
             * Creates a PPT Application Instance and Opens the presentation specified
             * Creates an XML file with required presentation properties
             * Calls functions to save all the slides as Png Images except the links present on the slides like externallinks and slide links
             * These are handled via the xml structure created which later on read from the flash reader window
             * ProcessMedia function extracts the media and saves in a folder and the relative path is stored in the xml file.       
             * *********/
            ConvertMedia = ConvertMediaFiles;
            // ConvertMedia is set before anything else because ProcessShape checks it for every
            // media shape. State then moves from Initialized to Processing, and to Successful or
            // ProcessingError. Initialization runs outside the try, so a failure there skips the
            // cleanup below.
            m_State = PPT2XMLState.Initialized;
            if (bLogFile) writeLogFileObject.WriteLog(logFilePath,"PPT2XML", "EC_000");
            if (bLogFile) writeLogFileObject.WriteLog(logFilePath,"Initializing Powerpoint", "EC_000");
            InitializePPT(false);
            if (bLogFile) writeLogFileObject.WriteLog(logFilePath,"Powerpoint initialised", "EC_000");

            if (bLogFile) writeLogFileObject.WriteLog(logFilePath,"Initializing XML", "EC_000");
            InitializeXML();
            if (bLogFile) writeLogFileObject.WriteLog(logFilePath,"XML Initialised", "EC_000");

            m_State = PPT2XMLState.Processing;
            try
            {
                if (bLogFile) writeLogFileObject.WriteLog(logFilePath,"Starting The Process", "EC_000");
                ProcessPresentation();
                if (bLogFile) writeLogFileObject.WriteLog(logFilePath,"Process Complete ", "EC_000");
            }
            catch (Exception ex)
            {
                m_State = PPT2XMLState.ProcessingError;
                if (bLogFile) writeLogFileObject.WriteLog(logFilePath,"Conversion Process Could not be completed due to " + ex.ToString() + " ", "CE_7370");
                throw new PPT2XMLException("Conversion Process Could not be completed due to " + ex.ToString() + " ");
            }
            finally
            {
                try
                {
                    ClosePowerPoint();
                }
                catch { ; }
                // The main and web writers are always flushed and closed here, while the
                // search-text and info writers are closed only when their compile flags are set.
                // DeleteHtml has no guard, so an exception from it leaves the finally, and m_State
                // is then not set to Successful.
                m_XmlWriter.Flush();
                m_XmlWriter.Close();
                m_XmlWriter = null;                                                
                
                m_XmlWriterWeb.Flush();
                m_XmlWriterWeb.Close();
                m_XmlWriterWeb = null;

                if (this.boolCompileSearchText == true)
                {
                    m_XmlWriterText.Flush();
                    m_XmlWriterText.Close();
                    m_XmlWriterText = null;
                }
                if (this.boolCompileInfoXML == true)
                {
                    m_XmlWriterInfo.Flush();
                    m_XmlWriterInfo.Close();
                    m_XmlWriterInfo = null;
                }
                DeleteHtml();
            }
            m_State = PPT2XMLState.Successful;
        }

        /// <summary>
        /// Splits a color value into its three low bytes, each written as a three-digit decimal, in
        /// the order low byte, second byte, third byte; bits above the third byte are dropped. Each
        /// step divides by 256 and takes the remainder by subtracting the quotient times 256. For
        /// example, 255 gives "255000000" and 65280 gives "000255000".
        /// </summary>
        private string converttoRGB(long ColorValue)
        {
            string strB, strG, strR;
            long l_ColorValue = ColorValue / 256; 
            long l_TmpColorValue;
            l_TmpColorValue = ColorValue - (l_ColorValue * 256);
            strB = l_TmpColorValue.ToString("000").Substring(0,3);

            ColorValue = l_ColorValue / 256;
            l_TmpColorValue = l_ColorValue - (ColorValue * 256);
            strG = l_TmpColorValue.ToString("000").Substring(0,3);

            l_ColorValue = ColorValue / 256;
            l_TmpColorValue = ColorValue - (l_ColorValue * 256);
            strR = l_TmpColorValue.ToString("000").Substring(0,3);

            return (strB + strG + strR);
        }
  
        /// <summary>
        /// Returns "Transparent" only for a color equal to Color.Transparent under Color's ==,
        /// which compares name and known-color state as well as the ARGB value. Every other color,
        /// including other fully transparent ones, becomes "#" plus six uppercase hex digits. The
        /// mask drops the alpha byte, so ARGB FF336699 gives "#336699", and 0x0000FF pads to
        /// "#0000FF".
        /// </summary>
        public static string ToHtml(Color color)
        {
            if (Color.Transparent == color)
                return "Transparent";
            else
                return "#" + (color.ToArgb() & 0x00FFFFFF).ToString("X6");
        }
    }
}
