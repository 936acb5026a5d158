/*
 * Routes the PowerPoint shape held in the currentShape field to an exporter chosen by its type and
 * content: images, text, tables, media, OLE controls, callouts and shape images. Every exporter
 * gets the same target path, "presentation/slide [@ id =N]/content", where N is currentSlideCount,
 * so the caller must set currentShape, currentSlide and currentSlideCount before calling. Many
 * branches then hide the shape in the live presentation by setting Visible to false. After the
 * dispatch, the shape's click action settings are read, and hyperlink attributes are added to its
 * node in the XML file at ppp2XmlFilePath. Failures in the hyperlink step are swallowed; a thread
 * abort is logged to sbExceptionText and rethrown.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Security.Permissions;
using Microsoft.Office.Core;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace PRIRIRIO.PPT2XML
{
	public partial class Tools
	{
		/// <summary>
		/// Exports currentShape, choosing the handler by Type and then by orientation, table or
		/// text content, or name, and then attaches click hyperlinks. Exceptions raised inside the
		/// switch are not caught by the outer handler, which catches only ThreadAbortException, so
		/// they reach the caller; only the hyperlink step swallows its own errors.
		/// </summary>
		internal void ProcessShape(Boolean fromMaster)
		{
            try
            {
                // Reads the shape's text and discards it; if the read throws, the exception is
                // caught here, so the dispatch below still runs.
                String sDummy = this.currentShape.TextFrame.TextRange.Text;
            }
            catch (Exception ex)
            {
                // The exception is only turned into a local string; nothing is logged or rethrown.
                String sex = ex.ToString();
            }
			try
			{
				// The flag stays in the isProcessingMasterShape field after this method returns;
				// fromMaster is also passed straight to ProcessingText in the text branches.
				this.isProcessingMasterShape = fromMaster;
				// Shape types without a case of their own fall to default, which decides by
				// whether the shape has a text frame.
				switch (this.currentShape.Type)
				{
					// Mixed, group, line and diagram shapes are all exported as a single image and
					// are not split into parts.
					case Microsoft.Office.Core.MsoShapeType.msoShapeTypeMixed:
					case Microsoft.Office.Core.MsoShapeType.msoGroup:
					case Microsoft.Office.Core.MsoShapeType.msoLine:
					case Microsoft.Office.Core.MsoShapeType.msoDiagram:
						{
							// For example, with currentSlideCount 3 the target path is
							// "presentation/slide [@ id =3]/content"; the same pattern is built
							// for every handler below.
							ProcessImage(currentShape, "presentation/slide [@ id =" + currentSlideCount.ToString() + "]/content");
                            // Hides the exported shape in the open presentation, which changes the
                            // document the caller is working on.
                            currentShape.Visible = MsoTriState.msoFalse;
							break;
						}

					// For embedded OLE objects, a failure in export or in hiding is swallowed, so
					// the shape may be left visible and unexported without any error reaching the
					// caller.
					case Microsoft.Office.Core.MsoShapeType.msoEmbeddedOLEObject:
						{
                            try
                            {
                                ProcessImage(currentShape, "presentation/slide [@ id =" + currentSlideCount.ToString() + "]/content");
                                currentShape.Visible = MsoTriState.msoFalse;
                            }
                            catch
                            {
                            }
							break;
						}

					case Microsoft.Office.Core.MsoShapeType.msoOLEControlObject:
						{
							// GetOLEControlObject is given the slide HTML folder, the slide and
							// shape names and the slide path; a non-empty result selects the OLE
							// control path and an empty one falls back to an image.
							String getControlObject = objSlideHtmlParser.GetOLEControlObject(slideHtmlFolderPath, currentSlide.Name, currentShape.Name, slidePath);

                            if (getControlObject.Length > 0)
							{
                                try
                                {
                                    // Registration of the linked file runs only when
                                    // preserveLinkedFiles is set, and its failure is swallowed, so
                                    // ProcessOLEControlObject still runs either way.
                                    if (this.preserveLinkedFiles == true)
                                    {
                                        // The element name is "Slide", the slide count, "_", the
                                        // shape name with spaces removed, and the shape Id; slide
                                        // 2, shape "Control 1", Id 5 gives "Slide2_Control15". The
                                        // same node is added to both the main XML file and the
                                        // linked media file.
                                        objDomParser.AddElement(this.ppp2XmlFilePath, "presentation/LinkedFILES", objDomParser.CreateElementNode("Slide" + currentSlideCount + "_" + currentShape.Name.Replace(" ", "") + currentShape.Id, getControlObject));
                                        objDomParser.AddElement(this.linkedMediaFilePath, "presentation/LinkedFILES", objDomParser.CreateElementNode("Slide" + currentSlideCount + "_" + currentShape.Name.Replace(" ", "") + currentShape.Id, getControlObject));
                                    }
                                } 
                                catch
                                {}
                                // Unlike most branches, neither the OLE control path nor the image
                                // fallback hides the shape afterwards.
                                ProcessOLEControlObject(currentShape, "presentation/slide [@ id =" + currentSlideCount.ToString() + "]/content", getControlObject);
                            }
                            else
                            {
                                 ProcessImage(currentShape, "presentation/slide [@ id =" + currentSlideCount.ToString() + "]/content");
                            }
							break;
						}

					case Microsoft.Office.Core.MsoShapeType.msoPicture:
						{
							ProcessImage(currentShape, "presentation/slide [@ id =" + currentSlideCount.ToString() + "]/content");
                            currentShape.Visible = MsoTriState.msoFalse;
							break;
						}

					case Microsoft.Office.Core.MsoShapeType.msoPlaceholder:
						{
							// An object placeholder with neither text frame nor table is exported
							// as an image; every other placeholder is tested for text first, then
							// for a table.
							if (currentShape.PlaceholderFormat.Type == Microsoft.Office.Interop.PowerPoint.PpPlaceholderType.ppPlaceholderObject && currentShape.HasTextFrame == MsoTriState.msoFalse && currentShape.HasTable == MsoTriState.msoFalse)
							{
                                ProcessImage(currentShape, "presentation/slide [@ id =" + currentSlideCount.ToString() + "]/content");
                                currentShape.Visible = MsoTriState.msoFalse;
							}
							else
							{
								if (currentShape.HasTextFrame == MsoTriState.msoTrue)
								{
                                    // Text in any of these five rotated or vertical orientations
                                    // is exported as an image rather than as text, and only
                                    // horizontal text goes to ProcessingText.
                                    if (this.currentShape.TextFrame.Orientation == MsoTextOrientation.msoTextOrientationUpward ||
                                        this.currentShape.TextFrame.Orientation == MsoTextOrientation.msoTextOrientationDownward ||
                                        this.currentShape.TextFrame.Orientation == MsoTextOrientation.msoTextOrientationHorizontalRotatedFarEast ||
                                        this.currentShape.TextFrame.Orientation == MsoTextOrientation.msoTextOrientationVertical ||
                                        this.currentShape.TextFrame.Orientation == MsoTextOrientation.msoTextOrientationVerticalFarEast)
                                    {
                                        ProcessImage(currentShape, "presentation/slide [@ id =" + currentSlideCount.ToString() + "]/content");
                                        currentShape.Visible = MsoTriState.msoFalse;
                                    }
                                    else
                                    {
                                        this.ProcessingText(currentShape, "presentation/slide [@ id =" + currentSlideCount.ToString() + "]/content", fromMaster);
                                        currentShape.Visible = MsoTriState.msoFalse;
                                    }
								}
								else
								{
                                    // A placeholder with no text frame but a table goes to
                                    // ProcessTable; one with neither is exported as an image.
                                    if (currentShape.HasTable == MsoTriState.msoTrue)
                                    {
                                        this.ProcessTable(currentShape, "presentation/slide [@ id =" + currentSlideCount.ToString() + "]/content");
                                        currentShape.Visible = MsoTriState.msoFalse;
                                    }
                                    else
                                    {
                                        ProcessImage(currentShape, "presentation/slide [@ id =" + currentSlideCount.ToString() + "]/content");
                                        currentShape.Visible = MsoTriState.msoFalse;
                                    }
								}
							}
							break;
						}
					case Microsoft.Office.Core.MsoShapeType.msoTextEffect:
						{
							ProcessImage(currentShape, "presentation/slide [@ id =" + currentSlideCount.ToString() + "]/content");
                            currentShape.Visible = MsoTriState.msoFalse;
							break;
						}
					case Microsoft.Office.Core.MsoShapeType.msoMedia:
						{
							// Only sound and movie media go to ProcessMedia; any other media type
							// is exported as an image.
							if (currentShape.MediaType == Microsoft.Office.Interop.PowerPoint.PpMediaType.ppMediaTypeSound || currentShape.MediaType == Microsoft.Office.Interop.PowerPoint.PpMediaType.ppMediaTypeMovie)
							{
								// Sound in CD audio format is exported as an image, and a note is
								// appended to sbExceptionText.
								if (currentShape.MediaType == Microsoft.Office.Interop.PowerPoint.PpMediaType.ppMediaTypeSound && currentShape.SoundFormat.Type == Microsoft.Office.Interop.PowerPoint.PpSoundFormatType.ppSoundFormatCDAudio)
								{
									sbExceptionText.Append("MEDIA TYPE = CD-Audio");
									ProcessImage(currentShape, "presentation/slide [@ id =" + currentSlideCount.ToString() + "]/content");
                                    currentShape.Visible = MsoTriState.msoFalse;
								}
								else
								{
									ProcessMedia(currentShape, "presentation/slide [@ id =" + currentSlideCount.ToString() + "]/content");
                                    currentShape.Visible = MsoTriState.msoFalse;
								}
							}
							else
							{
								ProcessImage(currentShape, "presentation/slide [@ id =" + currentSlideCount.ToString() + "]/content");
                                currentShape.Visible = MsoTriState.msoFalse;
							}
							break;
						}
					case Microsoft.Office.Core.MsoShapeType.msoTextBox:
						{
							// A text box without a text frame matches no branch: nothing is
							// exported and the shape stays visible.
							if (currentShape.HasTextFrame == MsoTriState.msoTrue)
							{
                                // Same five-orientation test as in the placeholder branch: rotated
                                // or vertical text becomes an image, and horizontal text is
                                // exported as text.
                                if (this.currentShape.TextFrame.Orientation == MsoTextOrientation.msoTextOrientationUpward ||
                                    this.currentShape.TextFrame.Orientation == MsoTextOrientation.msoTextOrientationDownward ||
                                    this.currentShape.TextFrame.Orientation == MsoTextOrientation.msoTextOrientationHorizontalRotatedFarEast ||
                                    this.currentShape.TextFrame.Orientation == MsoTextOrientation.msoTextOrientationVertical ||
                                    this.currentShape.TextFrame.Orientation == MsoTextOrientation.msoTextOrientationVerticalFarEast)
                                {
                                    ProcessImage(currentShape, "presentation/slide [@ id =" + currentSlideCount.ToString() + "]/content");
                                    currentShape.Visible = MsoTriState.msoFalse;
                                }
                                else
                                {
								    this.ProcessingText(currentShape, "presentation/slide [@ id =" + currentSlideCount.ToString() + "]/content", fromMaster);
                                    currentShape.Visible = MsoTriState.msoFalse;
                                }
							}
							break;
						}
					case Microsoft.Office.Core.MsoShapeType.msoTable:
						{
							// Tables are exported whole by ProcessTable and then hidden.
							this.ProcessTable(currentShape, "presentation/slide [@ id =" + currentSlideCount.ToString() + "]/content");
                            currentShape.Visible = MsoTriState.msoFalse;
							break;
						}

					case Microsoft.Office.Core.MsoShapeType.msoCallout:
						{
							// Callouts go to ProcessTextCallouts and, unlike most cases, are not
							// hidden here.
							this.ProcessTextCallouts(currentShape, "presentation/slide [@ id =" + currentSlideCount.ToString() + "]/content");
							break;
						}

					case Microsoft.Office.Core.MsoShapeType.msoAutoShape:
						{
                            // The six action button shapes are exported with ProcessShapeImage;
                            // their navigation target is derived later in the hyperlink step from
                            // the same AutoShapeType values.
                            if (this.currentShape.AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShapeActionButtonBeginning ||
                                this.currentShape.AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShapeActionButtonEnd ||
                                this.currentShape.AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShapeActionButtonBackorPrevious ||
                                this.currentShape.AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShapeActionButtonForwardorNext ||
                                this.currentShape.AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShapeActionButtonCustom ||
                                this.currentShape.AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShapeActionButtonReturn)
                            {
                                this.ProcessShapeImage(this.currentShape, "presentation/slide [@ id =" + this.currentSlideCount.ToString() + "]/content");
                            }
                            else if (this.currentShape.AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShapeNoSymbol)
                            {
                                this.ProcessImage(currentShape, "presentation/slide [@ id =" + currentSlideCount.ToString() + "]/content");
                            }
                            else if (this.currentShape.AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShapeWave)
                            {
                                // The wave, block arc, arrow callout and callout autoshapes are
                                // all sent to ProcessTextCallouts, and none of them is hidden
                                // afterwards.
                                this.ProcessTextCallouts(currentShape, "presentation/slide [@ id =" + currentSlideCount.ToString() + "]/content");
                            }
                            else if (this.currentShape.AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShapeLeftArrowCallout)
                            {
                                this.ProcessTextCallouts(currentShape, "presentation/slide [@ id =" + currentSlideCount.ToString() + "]/content");
                            }
                            else if (this.currentShape.AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShapeDownArrowCallout)
                            {
                                this.ProcessTextCallouts(currentShape, "presentation/slide [@ id =" + currentSlideCount.ToString() + "]/content");
                            }
                            else if (this.currentShape.AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShapeBlockArc)
                            {
                                this.ProcessTextCallouts(currentShape, "presentation/slide [@ id =" + currentSlideCount.ToString() + "]/content");
                            }
                            else if (this.currentShape.AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShapeRoundedRectangularCallout)
                            {
                                this.ProcessTextCallouts(currentShape, "presentation/slide [@ id =" + currentSlideCount.ToString() + "]/content");
                            }
                            else if (this.currentShape.AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShapeRectangularCallout)
                            {
                                this.ProcessTextCallouts(currentShape, "presentation/slide [@ id =" + currentSlideCount.ToString() + "]/content");
                            }
                            else if (this.currentShape.AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShapeOvalCallout)
                            {
                                this.ProcessTextCallouts(currentShape, "presentation/slide [@ id =" + currentSlideCount.ToString() + "]/content");
                            }
                            else if (this.currentShape.AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShapeCloudCallout)
                            {
                                this.ProcessTextCallouts(currentShape, "presentation/slide [@ id =" + currentSlideCount.ToString() + "]/content");
                            }
                            else if (this.currentShape.AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShapeRectangle)
                            {
                                if (this.currentShape.Name.ToUpper().StartsWith("WORDART"))
                                {
                                    this.ProcessImage(currentShape, "presentation/slide [@ id =" + currentSlideCount.ToString() + "]/content");
                                }
                                else if (this.currentShape.Name.ToUpper().StartsWith("PICTURE"))
                                {
                                    // A rectangle whose name starts with "PICTURE" goes to
                                    // ProcessShapeTextEffectImage rather than ProcessImage.
                                    this.ProcessShapeTextEffectImage(currentShape, "presentation/slide [@ id =" + currentSlideCount.ToString() + "]/content");
                                }
                                else if (this.currentShape.HasTable == MsoTriState.msoTrue)
                                {
                                    this.ProcessTable(currentShape, "presentation/slide [@ id =" + currentSlideCount.ToString() + "]/content");
                                }
                                else if (this.currentShape.HasTextFrame == MsoTriState.msoTrue)
                                {
                                    if (this.currentShape.TextFrame.Orientation == MsoTextOrientation.msoTextOrientationUpward ||
                                        this.currentShape.TextFrame.Orientation == MsoTextOrientation.msoTextOrientationDownward ||
                                        this.currentShape.TextFrame.Orientation == MsoTextOrientation.msoTextOrientationHorizontalRotatedFarEast ||
                                        this.currentShape.TextFrame.Orientation == MsoTextOrientation.msoTextOrientationVertical ||
                                        this.currentShape.TextFrame.Orientation == MsoTextOrientation.msoTextOrientationVerticalFarEast)
                                    {
                                        ProcessImage(currentShape, "presentation/slide [@ id =" + currentSlideCount.ToString() + "]/content");
                                        currentShape.Visible = MsoTriState.msoFalse;
                                    }
                                    else
                                    {
                                        try
                                        {
                                            // The if body is empty, so the line matters only if
                                            // reading TextEffect.PresetShape throws: when the read
                                            // succeeds, the shape goes to ProcessShapeImage; when
                                            // it, or ProcessShapeImage, throws, control moves to
                                            // the catch below.
                                            if (this.currentShape.TextEffect.PresetShape == Microsoft.Office.Core.MsoPresetTextEffectShape.msoTextEffectShapeArchDownCurve)
                                            {
                                            }
                                            ProcessShapeImage(currentShape, "presentation/slide [@ id =" + currentSlideCount.ToString() + "]/content");
                                        }
                                        catch
                                        {

                                            // In the fallback, a shape with no reflection is
                                            // exported as text and a shape with a reflection as a
                                            // shape image.
                                            if (currentShape.Reflection.Type == Microsoft.Office.Core.MsoReflectionType.msoReflectionTypeNone)
                                            {
                                                ProcessingText(currentShape, "presentation/slide [@ id =" + currentSlideCount.ToString() + "]/content", fromMaster);
                                            }
                                            else
                                            {
                                                ProcessShapeImage(currentShape, "presentation/slide [@ id =" + currentSlideCount.ToString() + "]/content");
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // A rectangle with no WordArt or picture name, no table and no
                                    // text frame is exported as an image and not hidden.
                                    ProcessImage(currentShape, "presentation/slide [@ id =" + currentSlideCount.ToString() + "]/content");
                                }
                            }
                            else
                            {
                                // Other autoshapes are sorted by content: a text frame first, then
                                // a table, otherwise an image.
                                if (this.currentShape.HasTextFrame == MsoTriState.msoTrue)
                                {
                                    // Text that trims to nothing counts as empty, so a shape
                                    // holding only "   " skips the text path and goes to
                                    // ProcessShapeImage at the else below.
                                    if (this.currentShape.TextFrame.HasText == MsoTriState.msoTrue && this.currentShape.TextFrame.TextRange.Text.Trim().Length > 0)
                                    {
                                        // This test lists only four orientations; VerticalFarEast
                                        // is not among them here, so such text goes on to the
                                        // TextEffect check instead of becoming an image.
                                        if (this.currentShape.TextFrame.Orientation == MsoTextOrientation.msoTextOrientationUpward ||
                                            this.currentShape.TextFrame.Orientation == MsoTextOrientation.msoTextOrientationDownward ||
                                            this.currentShape.TextFrame.Orientation == MsoTextOrientation.msoTextOrientationHorizontalRotatedFarEast ||
                                            this.currentShape.TextFrame.Orientation == MsoTextOrientation.msoTextOrientationVertical)
                                        {
                                            ProcessImage(currentShape, "presentation/slide [@ id =" + currentSlideCount.ToString() + "]/content");
                                            currentShape.Visible = MsoTriState.msoFalse;
                                        }
                                        else
                                        {
                                            try
                                            {
                                                // Same TextEffect check as in the rectangle branch:
                                                // success exports a shape image, and an exception
                                                // leads to the reflection test in the catch.
                                                if (this.currentShape.TextEffect.PresetShape == Microsoft.Office.Core.MsoPresetTextEffectShape.msoTextEffectShapeArchDownCurve)
                                                {
                                                }
                                                ProcessShapeImage(currentShape, "presentation/slide [@ id =" + currentSlideCount.ToString() + "]/content");
                                            }
                                            catch
                                            {

                                                if (currentShape.Reflection.Type == Microsoft.Office.Core.MsoReflectionType.msoReflectionTypeNone)
                                                {
                                                    ProcessingText(currentShape, "presentation/slide [@ id =" + currentSlideCount.ToString() + "]/content", fromMaster);
                                                }
                                                else
                                                {
                                                    ProcessShapeImage(currentShape, "presentation/slide [@ id =" + currentSlideCount.ToString() + "]/content");
                                                }
                                            }
                                        }

                                    }
                                    else
                                    {
                                        // A text frame with no non-blank text is exported as a
                                        // shape image and hidden.
                                        ProcessShapeImage(currentShape, "presentation/slide [@ id =" + currentSlideCount.ToString() + "]/content");
                                        currentShape.Visible = MsoTriState.msoFalse;

                                    }
                                }
                                else if (this.currentShape.HasTable == MsoTriState.msoTrue)
                                {
                                    this.ProcessTable(currentShape, "presentation/slide [@ id =" + currentSlideCount.ToString() + "]/content");
                                }
                                else
                                {
                                    // Neither a text frame nor a table: exported as an image;
                                    // unlike the text-frame paths, this shape is left visible.
                                    ProcessImage(currentShape, "presentation/slide [@ id =" + currentSlideCount.ToString() + "]/content");
                                }
                            }
							break;
						}

					default:
						{
                            if (this.currentShape.HasTextFrame == MsoTriState.msoTrue)
                            {

                                // The default case uses the same four-orientation test as the
                                // other-autoshape branch.
                                if (this.currentShape.TextFrame.Orientation == MsoTextOrientation.msoTextOrientationUpward ||
                                    this.currentShape.TextFrame.Orientation == MsoTextOrientation.msoTextOrientationDownward ||
                                    this.currentShape.TextFrame.Orientation == MsoTextOrientation.msoTextOrientationHorizontalRotatedFarEast ||
                                    this.currentShape.TextFrame.Orientation == MsoTextOrientation.msoTextOrientationVertical)
                                {
                                    ProcessImage(currentShape, "presentation/slide [@ id =" + currentSlideCount.ToString() + "]/content");
                                    currentShape.Visible = MsoTriState.msoFalse;
                                }
                                else
                                {
                                    try
                                    {
                                        // The TextEffect check here works as in the autoshape
                                        // branches, but the fallback has no reflection test and
                                        // always exports the shape as text.
                                        if (this.currentShape.TextEffect.PresetShape == Microsoft.Office.Core.MsoPresetTextEffectShape.msoTextEffectShapeArchDownCurve)
                                        {
                                        }
                                        ProcessShapeImage(currentShape, "presentation/slide [@ id =" + currentSlideCount.ToString() + "]/content");
                                    }
                                    catch
                                    {
                                        ProcessingText(currentShape, "presentation/slide [@ id =" + currentSlideCount.ToString() + "]/content", fromMaster);
                                    }
                                }

                            }
                            else
                            {
                                // Default shapes without a text frame are exported as images and
                                // hidden.
                                ProcessImage(currentShape, "presentation/slide [@ id =" + currentSlideCount.ToString() + "]/content");
                                currentShape.Visible = MsoTriState.msoFalse;
                            }


							break;
						}
				}

                // The hyperlink step runs after every case of the switch, and its outer catch
                // keeps any failure from reaching the caller.
                try
                {
                    // Non-group shapes read their own click action; groups are handled in the else
                    // branch through their members.
                    if (this.currentShape.Type != Microsoft.Office.Core.MsoShapeType.msoGroup)
                    {
                        #region Extract Action hyperlink for non-grouped Slide Shapes
                        // The address block and the sub-address block below have separate try
                        // blocks, so a failure in one does not stop the other.
                        try
                        {
                            PowerPoint.Hyperlink hlink = this.currentShape.ActionSettings[PowerPoint.PpMouseActivation.ppMouseClick].Hyperlink;
                            string hLinkAddress = this.currentShape.ActionSettings[PowerPoint.PpMouseActivation.ppMouseClick].Hyperlink.Address;

                            string screentip = this.currentShape.ActionSettings[PowerPoint.PpMouseActivation.ppMouseClick].Hyperlink.ScreenTip;
                            // Only a non-empty Address adds an "hlink" attribute; "screentip" is
                            // added with it only when the screen tip is not blank after trimming.
                            if (hLinkAddress != null && hLinkAddress.Length > 0)
                            {
                                Hashtable ht = new Hashtable();
                                ht.Add("hlink", hLinkAddress);
                                if (screentip.Trim().Length > 0)
                                {
                                    ht.Add("screentip", screentip);
                                }
                                // The attribute goes on the type element whose id is the shape
                                // name and Id joined by an underscore; shape "Rectangle 4" with Id
                                // 7 on slide 2 targets "presentation/slide [@ id =2]/content/type
                                // [@ id ='Rectangle 4_7']".
                                this.objDomParser.AddAttribute(this.ppp2XmlFilePath, "presentation/slide [@ id =" + this.currentSlideCount.ToString() + "]/content/type [@ id ='" + this.currentShape.Name + "_" + this.currentShape.Id + "']", ht);
                                ht = null;
                            }
                        }
                        catch
                        {

                        }

                        try
                        {
                            string hLinkSubAddress = this.currentShape.ActionSettings[PowerPoint.PpMouseActivation.ppMouseClick].Hyperlink.SubAddress;
                            string screentip = this.currentShape.ActionSettings[PowerPoint.PpMouseActivation.ppMouseClick].Hyperlink.ScreenTip;
                            // A non-empty SubAddress is converted by GetActionInfo; otherwise a
                            // target is derived from the click action and then from the action
                            // button type.
                            if (hLinkSubAddress != null && hLinkSubAddress.Length > 0)
                            {
                                hLinkSubAddress = GetActionInfo(hLinkSubAddress);
                            }
                            else
                            {
                                // The action type is tested before the button type, so any shape
                                // whose click action is End Show gets "playerref=endshow" whatever
                                // its shape.
                                if (this.currentShape.ActionSettings[PowerPoint.PpMouseActivation.ppMouseClick].Action == PowerPoint.PpActionType.ppActionEndShow)
                                {
                                    hLinkSubAddress = "playerref=endshow";
                                }
                                else if (this.currentShape.ActionSettings[PowerPoint.PpMouseActivation.ppMouseClick].Action == PowerPoint.PpActionType.ppActionLastSlideViewed)
                                {
                                    hLinkSubAddress = "playerref=lastslideviewed";
                                }
                                else if (this.currentShape.AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShapeActionButtonBeginning)
                                {
                                    hLinkSubAddress = "index=1";
                                }
                                else if (this.currentShape.AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShapeActionButtonEnd)
                                {
                                    // The End button jumps to the last slide: in a 12-slide
                                    // presentation this gives "index=12".
                                    hLinkSubAddress = "index=" + this.objPresentation.Slides.Count;
                                }
                                else if (this.currentShape.AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShapeActionButtonBackorPrevious)
                                {
                                    hLinkSubAddress = "slideref=previousslide";
                                }
                                else if (this.currentShape.AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShapeActionButtonForwardorNext)
                                {
                                    hLinkSubAddress = "slideref=nextslide";
                                }
                                else if (this.currentShape.AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShapeActionButtonReturn)
                                {
                                    // The Return button maps to the same value as a Last Slide
                                    // Viewed action.
                                    hLinkSubAddress = "playerref=lastslideviewed";
                                }

                            }

                            // If nothing above matched, the value is left as SubAddress returned
                            // it, and an empty string adds no attribute.
                            if (hLinkSubAddress.Trim().Length > 0)
                            {
                                Hashtable ht = new Hashtable();
                                // The sub-address goes in "hlinksub", on the same type element as
                                // the "hlink" attribute above, with the screen tip when it is not
                                // blank.
                                ht.Add("hlinksub", hLinkSubAddress);
                                if (screentip.Trim().Length > 0)
                                {
                                    ht.Add("screentip", screentip);
                                }
                                this.objDomParser.AddAttribute(this.ppp2XmlFilePath, "presentation/slide [@ id =" + this.currentSlideCount.ToString() + "]/content/type [@ id ='" + this.currentShape.Name + "_" + this.currentShape.Id + "']", ht);
                                ht = null;
                            }
                        }
                        catch
                        {

                        }
                        #endregion

                    }
                    else
                    {

                        #region   Extract Action hyperlink for grouped Slide Shapes

                        // Only groups of fewer than 5 items are searched; a group of 5 or more
                        // gets no hyperlink attribute.
                        int grpitemCount = this.currentShape.GroupItems.Count;
                        if (grpitemCount < 5)
                        {
                            String hyperLink = "";
                            try
                            {
                                int grpItem = 1;
                                // GroupItems is 1-based; members are checked in order and the
                                // first one with a non-blank click SubAddress wins, a null
                                // SubAddress being treated as "".
                                while (grpItem <= this.currentShape.GroupItems.Count)
                                {
                                    if (hyperLink.Trim().Length < 1)
                                    {
                                        hyperLink = this.currentShape.GroupItems[grpItem].ActionSettings[PowerPoint.PpMouseActivation.ppMouseClick].Hyperlink.SubAddress ?? "";
                                        if (hyperLink.Trim().Length > 0)
                                        {
                                            // Stops at the first hit; an exception on any member
                                            // ends the search and keeps whatever value was found
                                            // so far.
                                            break;
                                        }
                                    }
                                    grpItem += 1;
                                }
                            }
                            catch
                            {

                            }
                            try
                            {
                                if (hyperLink != null && hyperLink.Length > 0)
                                {
                                    // The group's sub-address goes through GetActionInfo like a
                                    // single shape's; a blank result adds nothing.
                                    hyperLink = GetActionInfo(hyperLink);
                                    if (hyperLink.Trim().Length > 0)
                                    {
                                        Hashtable ht = new Hashtable();
                                        // Groups get only "hlinksub", with no "hlink" address and
                                        // no screen tip, attached to the group's own type element.
                                        ht.Add("hlinksub", hyperLink);
                                        this.objDomParser.AddAttribute(this.ppp2XmlFilePath, "presentation/slide [@ id =" + this.currentSlideCount.ToString() + "]/content/type [@ id ='" + this.currentShape.Name + "_" + this.currentShape.Id + "']", ht);
                                        ht = null;
                                    }
                                }
                            }
                            catch
                            {

                            }
                        }
                        #endregion
                    }
                }
                catch (Exception ex)
                {
                    // The exception is only turned into a local string, so hyperlink failures are
                    // silent.
                    string ordValueHex = ex.ToString();
                }
			}
			catch (System.Threading.ThreadAbortException eAbort)
			{
				// Logs the slide number, the shape name and the abort details to sbExceptionText
				// before rethrowing, so the abort still reaches the caller.
				this.sbExceptionText.Append("Error extracting information for slide id :" + this.currentSlideCount + " : at " + this.currentShape.Name + System.Environment.NewLine + eAbort.ToString());
				throw;
			}

		}
	}
}
