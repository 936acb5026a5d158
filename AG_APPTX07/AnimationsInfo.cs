/*
 * Reads the PowerPoint animation timelines that apply to one slide and turns each effect into an
 * "animation" XML element written through CreateXMLDom to animation.xml in the slide folder.
 * SetAnimations is the entry point: when master shapes are shown it processes a master sequence
 * first, then the slide's own main sequence, passing each to AnimationExtraction.
 * AnimationExtraction builds a per-shape, per-paragraph key and calls AnimationInformation. That
 * method assembles the element's timing, effect info and effect parameters, then files it in the
 * animationValue hashtable under that key. GetAnimation later looks elements up by shape and line,
 * so it needs a prior SetAnimations call. Timing cursors, the running index and the previous key
 * live in fields and carry from one animation to the next.
 */
using System;
using Microsoft.Office.Interop.PowerPoint;
using System.Xml;
using System.IO;
using System.Collections;
using WelteVan.APException;
using System.Drawing;
using System.Globalization;
using System.Threading;

namespace PRIRIRIO.PPT2XML
{
	/// <summary>
	/// Holds per-slide extraction results and a set of running timing cursors in fields; one
	/// instance accumulates state across calls, so animations are processed strictly in sequence
	/// order.
	/// </summary>
	public class AnimationsInfo
	{
		/// <summary>
		/// Sets the shortest effect time as 1000 / frameRate milliseconds (integer division); with
		/// the default 20 that floor is 50 ms.
		/// </summary>
		int frameRate = 20;
		/// <summary>
		/// Maps a key such as Name_Id_paragraph to an ArrayList of top-level animation XmlElements;
		/// it is replaced with a new table at the start of every SetAnimations call.
		/// </summary>
		Hashtable animationValue = null;
		/// <summary>
		/// Output writer; created in SetAnimations and set to null in its finally block, so the
		/// extraction methods only work during a SetAnimations call.
		/// </summary>
		CreateXMLDom xmlDom = null;
		/// <summary>
		/// Scratch attribute table reused for each animation element; it is cleared after use
		/// because Hashtable.Add throws on a key that is already present.
		/// </summary>
		Hashtable attributeHT = null;
		/// <summary>
		/// Slide size in points; convertPath divides by 72, so the defaults 720 x 540 become 10 x
		/// 7.5 inches for scaling motion paths.
		/// </summary>
		internal float slideWidth = 720.0f;
		internal float slideHeight = 540.0f;
		/// <summary>
		/// Optional logger; every use is guarded by a null check, so leaving it unset just disables
		/// logging.
		/// </summary>
		RensaLioException sdkExcep = null;
		/// <summary>
		/// Used only to copy an effect's sound file while building effectinfo.
		/// </summary>
		SlideHtmlParser htmlParser = null;
		//flags that will decide that animation is defined with the master
		bool masterAnimation = false;
		/// <summary>
		/// Becomes true once a slide tag named "timing" is seen and is never set back to false in
		/// this class, so later animations keep the rehearsed branch.
		/// </summary>
		internal bool isRehearsed = false;
		/// <summary>
		/// Counts page-click animations seen while rehearsed timings apply; it selects how many
		/// entries of the timing tag are summed.
		/// </summary>
		ushort rehearseAnimationIndex = 0;
		/// <summary>
		/// Advance mode of the previous animation, compared in the afterprevious case.
		/// </summary>
		string navigationTypePre = "";
		/// <summary>
		/// Start and end of the last animation in milliseconds; the "none" and "shapeclick" cases
		/// reuse the previous startTime.
		/// </summary>
		double startTime = 0;
		double endTime = 0;
		/// <summary>
		/// Anchor that withprevious animations start from: the start of the last pageclick or
		/// afterprevious animation.
		/// </summary>
		double startAnimationWithoutOnClick = 0;
		/// <summary>
		/// Running end of the click-driven chain; pageclick and afterprevious start here, and
		/// withprevious may push it later.
		/// </summary>
		double onclickPreEndTime = 0;
		/// <summary>
		/// Key of the previous animation, used to detect a withprevious effect on the same shape.
		/// </summary>
		string preClipID = "";
		/// <summary>
		/// True when the current animation nests inside the previous element's subanimation node
		/// instead of becoming a new top-level element.
		/// </summary>
		bool addToSubAnimation = false;
		/// <summary>
		/// Running index used for the "index" attribute, so slide animations are numbered after
		/// those taken from the master.
		/// </summary>
		int indexWithMaster = 0;
		int shapeIndentLevel = 0;
		/// <summary>
		/// Rehearsed timing state in milliseconds, carried to the next animation so afterprevious
		/// and withprevious can chain off the previous rehearsed end or start.
		/// </summary>
		double rehearsedDuration = 0;
		double rehearsedEndTime = 0;
		double rehearsedStartTime = 0;
		/// <summary>
		/// Helper that supplies converttoRGB and ToHtmlColor for dim, color2 and color-effect
		/// values.
		/// </summary>
		internal XmDomParser objDomParser = null;
		//constructor

		public AnimationsInfo()
		{
			Thread.CurrentThread.CurrentCulture = new CultureInfo("");
		}

		/// <summary>
		/// Lets callers know whether any animation used rehearsed "timing" data.
		/// </summary>
		internal bool IsRehearsed
		{
			get { return isRehearsed; }
		}

		/// <summary>
		/// Must be positive: the minimum-duration check divides 1000 by it as an integer.
		/// </summary>
		internal int FrameRate
		{
			set { frameRate = value; }
		}

		/// <summary>
		/// Slide size in points, used to scale motion paths; should be set before SetAnimations.
		/// </summary>
		internal float SlideWidth
		{
			set { slideWidth = value; }
		}

		internal float SlideHeight
		{
			set { slideHeight = value; }
		}

		/// <summary>
		/// Supplies the logger; without it errors are swallowed silently.
		/// </summary>
		internal RensaLioException SDKExcep
		{
			set { sdkExcep = value; }
		}


		#region Get and parse animation information frame each ppt animation frame
		//Get Animations for a slide
		public void SetAnimations(Microsoft.Office.Interop.PowerPoint.Slide slideObject, string folderPath, string htmlFolderPath)
		{
			// Logs the start time; the matching end log is skipped when the outer catch returns
			// early.
			if (sdkExcep != null)
				sdkExcep.WriteLog(sdkExcep.SetLogFilePath, " Animation Extraction Start at Time : " + DateTime.Now.ToString());

			// Fresh tables and helpers for each slide, so results from an earlier slide are no
			// longer visible to GetAnimation.
			animationValue = new Hashtable();
			xmlDom = new CreateXMLDom();
			attributeHT = new Hashtable();
			htmlParser = new SlideHtmlParser();
			objDomParser = new XmDomParser();

			try
			{
				XmlElement root;
				// Opens the output with false here; AnimationInformation calls
				// StartCreatingXML(true, ...) on the same path after each animation.
				xmlDom.StartCreatingXML(false, folderPath + "\\animation.xml");
				root = xmlDom.CreateParentNode("root");

				// Indexes of slide body placeholders that have a text frame; gathered only when
				// the master has an object placeholder with text, otherwise it stays null and
				// AnimationExtraction cannot spread master body animations onto slide shapes.
				ArrayList teilems = null;
				//if master shape displayed, first extract master animation then slide animation
				if (slideObject.DisplayMasterShapes == Microsoft.Office.Core.MsoTriState.msoTrue)
				{
					//get the Animations of the master shapes and add to Hash table
					// for title text which does not have any text and yet its animation is defined in the master
					bool isTitle = false;
					// Shape collections are 1-based, so the loop runs from 1 to Count inclusive.
					for (int i = 1; i <= slideObject.Master.Shapes.Count; i++)
						if (slideObject.Master.Shapes[i].Type == Microsoft.Office.Core.MsoShapeType.msoPlaceholder)
							if (slideObject.Master.Shapes[i].PlaceholderFormat.Type == Microsoft.Office.Interop.PowerPoint.PpPlaceholderType.ppPlaceholderObject)
								if (slideObject.Master.Shapes[i].HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue)
									isTitle = true;

					// Only then are slide body placeholders collected, by their 1-based position
					// in slideObject.Shapes.
					if (isTitle)
					{
						teilems = new ArrayList();
						for (int i = 1; i <= slideObject.Shapes.Count; i++)
						{
							if (slideObject.Shapes[i].Type == Microsoft.Office.Core.MsoShapeType.msoPlaceholder)
								if (slideObject.Shapes[i].PlaceholderFormat.Type == Microsoft.Office.Interop.PowerPoint.PpPlaceholderType.ppPlaceholderBody)
									if (slideObject.Shapes[i].HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue)
										teilems.Add(i);
						}
					}
					// Ensures at most one of the first two master timelines is processed; the
					// title-master fallback runs only when neither had animations.
					bool bMasterAnim = false;

					try
					{
						// First source is the design's slide master; an exception here is rethrown
						// to the outer catch, which logs and returns, so the slide's own sequence
						// is then not processed either.
						Sequence mastseq = slideObject.Master.Design.SlideMaster.TimeLine.MainSequence;
						if (mastseq.Count > 0)
						{
							masterAnimation = true;
							bMasterAnim = true;
							AnimationExtraction(slideObject, mastseq, folderPath, htmlFolderPath, teilems);
						}
					}
					catch (Exception mistakenMastAnim)
					{
						throw mistakenMastAnim;
					}
					try
					{
						// Second source is the master's own timeline, tried only if the first had
						// no animations; any failure here is ignored.
						Sequence mastseq = slideObject.Master.TimeLine.MainSequence;
						if (!bMasterAnim && mastseq.Count > 0)
						{
							masterAnimation = true;
							bMasterAnim = true;
							AnimationExtraction(slideObject, mastseq, folderPath, htmlFolderPath, teilems);
						}
					}
					catch
					{
					}
					// workaround of getting master animation sequence is important when Master.HasTitleMaster is true
					if (!bMasterAnim)
					{
						try
						{
							// Fallback to the title master's timeline when the design has one and
							// no other master sequence was found; failures are ignored.
							if (slideObject.Master.Design.HasTitleMaster == Microsoft.Office.Core.MsoTriState.msoTrue)
							{
								Sequence mastseq = slideObject.Master.Design.TitleMaster.TimeLine.MainSequence;
								if (mastseq.Count > 0)
								{
									masterAnimation = true;
									AnimationExtraction(slideObject, mastseq, folderPath, htmlFolderPath, teilems);
								}
							}
						}
						catch
						{
						}
					}
				}

				//getting animations from Slide
				if (masterAnimation)
					masterAnimation = false;
				try
				{
					// The slide's own sequence runs with masterAnimation false, so its keys come
					// straight from each effect's shape and paragraph; any exception is swallowed.
					Sequence Seq = slideObject.TimeLine.MainSequence;
					AnimationExtraction(slideObject, Seq, folderPath, htmlFolderPath, teilems);
				}
				catch
				{
				}
			}
			catch (Exception animExce)
			{
				// Records the exception text, plus the inner exception when present, before
				// writing the error entry.
				if (sdkExcep != null)
				{
					sdkExcep.Description = animExce.ToString();
					if (animExce.InnerException != null)
						sdkExcep.Description += animExce.InnerException.ToString();

					sdkExcep.WriteLog(sdkExcep.SetLogFilePath, "Error in animation");
				}
				// Returning here skips the end-of-extraction log line.
				return;

			}
			finally
			{
				// Only the writer is released; animationValue stays filled so GetAnimation can
				// read it after this call.
				if (xmlDom != null)
					xmlDom = null;
			}
			if (sdkExcep != null)
				sdkExcep.WriteLog(sdkExcep.SetLogFilePath, " Animation Extraction end at Time : " + DateTime.Now.ToString());
		}

		#endregion
		//读取幻灯片（母版）动画元素，存入类成员变量 animationValue （Hashtable）
		void AnimationExtraction(Microsoft.Office.Interop.PowerPoint.Slide slideObject, Microsoft.Office.Interop.PowerPoint.Sequence pptAnimations,
								 string folderPath, string htmlFolderPath, ArrayList shapesID)
		{
            // Maps an indent level to the first animation index in this sequence that animated a
            // body paragraph at that level; it is local, so levels never leak between sequences.
            Hashtable indentLevelInfo = null;
			try
			{
				XmlElement nodeToAddInHT = null;
				indentLevelInfo = new Hashtable();

				// Sequence items are 1-based; the index is a ushort because the sequence indexer
				// is called with that type.
				for (ushort animationIndex = 1; animationIndex <= pptAnimations.Count; animationIndex++)
				{
					// checkTypeForObject returns "" only for a null shape; "title", "placeholder",
					// "null" or the shape Id otherwise, so every effect with a shape passes the
					// Length check below.
					string key = checkTypeForObject(pptAnimations[animationIndex].Shape);

                    //根据typeOfObject,用不同的命名规则来命名key
					if (key.Length != 0)
					{
						// Paragraph number of the effect; reading it can throw for effects that
						// are not by paragraph, and then "0" is used.
						string level = "";
						// Title keys end in "_title", e.g. a shape "Title 1" with Id 2 animating
						// paragraph 1 becomes "Title 1_2_1_title", matching what GetAnimation
						// builds.
						if (key == "title")
						{
							// if the title has more than one paragraph the anim is repeated for the same shape id so make the ht key unique.
							try
							{
								level = pptAnimations[animationIndex].Paragraph.ToString();
							}
							catch
							{
								level = "0";
							}
							key = pptAnimations[animationIndex].Shape.Name + "_" + pptAnimations[animationIndex].Shape.Id + "_" + level + "_title";
							AnimationInformation(ref nodeToAddInHT, animationIndex, slideObject, pptAnimations, folderPath, htmlFolderPath, key);
						}
						else if (key == "placeholder")
						{
							//placeholder animation : master shape placeholder animation
							//define shapes and give unique names to placeholders
							//some animations workes on paragraph basis, get the duration time for timing purposes
							try
							{
								// Same paragraph lookup as for titles, falling back to "0" when
								// the effect has no paragraph.
								level = pptAnimations[animationIndex].Paragraph.ToString();
							}
							catch
							{
								level = "0";
							}

							//if animated fron master then give reference which might be modified at slide level
							if (masterAnimation)//msoAnimTextBuild is supported for only body placeholder
							{
								// Set when the effect targets the master's body placeholder; its
								// animations are then mapped onto slide body placeholders by
								// indent level.
								bool isBodyPlaceHolder = false;
								//check the placeholder type
								if (pptAnimations[animationIndex].Shape.Type == Microsoft.Office.Core.MsoShapeType.msoPlaceholder &&
									pptAnimations[animationIndex].Shape.PlaceholderFormat.Type == Microsoft.Office.Interop.PowerPoint.PpPlaceholderType.ppPlaceholderBody)
								{
									//body text place holder so animate on the basis of indent level
									string indentLevel = pptAnimations[animationIndex].Shape.TextFrame.TextRange.Paragraphs(int.Parse(level, System.Globalization.NumberFormatInfo.InvariantInfo), 1).Lines(1, 1).IndentLevel.ToString();
									//keep index brefore adding animation information in the hashtable, if it does not exist
									if (indentLevelInfo[int.Parse(indentLevel, System.Globalization.NumberFormatInfo.InvariantInfo)] == null)
										indentLevelInfo.Add(int.Parse(indentLevel, System.Globalization.NumberFormatInfo.InvariantInfo), animationIndex);
									// The body paragraph's indent level was recorded above; only
									// the first animation index per level is kept because of the
									// null check.
									isBodyPlaceHolder = true;
								}
								else
								{
									key = pptAnimations[animationIndex].Shape.Name + "_" + pptAnimations[animationIndex].Shape.Id + "_" + level;
								}
								//execution for known shape parsing

								//add information only when its a body placeholder shape of slide object.

								if (isBodyPlaceHolder)
								{
									//since last animation does not have shapeID
									if (animationIndex != pptAnimations.Count)
									{
										// Placeholder distribution waits for the last
										// body-paragraph effect in a run: when the next effect
										// targets something other than a body placeholder, all
										// levels collected so far are applied to the slide shapes.
										if (pptAnimations[(ushort)(animationIndex + 1)].Shape.Type != Microsoft.Office.Core.MsoShapeType.msoPlaceholder ||
											pptAnimations[(ushort)(animationIndex + 1)].Shape.PlaceholderFormat.Type != Microsoft.Office.Interop.PowerPoint.PpPlaceholderType.ppPlaceholderBody)
										{
											//Master body animation defined, slide shape animation not defined
											if (shapesID != null)
											{
												// Each candidate slide shape is rechecked as a body
												// placeholder with a text frame before its
												// paragraphs are walked.
												foreach (int shapeIndex in shapesID)
												{
													if (slideObject.Shapes[shapeIndex].Type == Microsoft.Office.Core.MsoShapeType.msoPlaceholder &&
														slideObject.Shapes[shapeIndex].PlaceholderFormat.Type == Microsoft.Office.Interop.PowerPoint.PpPlaceholderType.ppPlaceholderBody &&
														slideObject.Shapes[shapeIndex].HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue)
													{
														//make shapeTextLength a local value so that all time saem length is not required. 
														//its heavy
														int i = 1;
														// The loop walks paragraphs by subtracting each
														// paragraph's Length from the total text length;
														// e.g. a total of 10 with paragraphs of 4 and 6
														// gives two passes with i = 1 and 2.
														int shapeTextLength = slideObject.Shapes[shapeIndex].TextFrame.TextRange.Text.Length;
														int tempIndentLevel = 0;
														int paraSize = 0;
														while (shapeTextLength > 0)
														{
															paraSize = slideObject.Shapes[shapeIndex].TextFrame.TextRange.Paragraphs(i, 1).Length;
															// Paragraphs whose first line holds only
															// vertical-tab or carriage-return characters get no
															// animation.
															if (slideObject.Shapes[shapeIndex].TextFrame.TextRange.Paragraphs(i, 1).Lines(1, 1).Text.Replace("\v", "").Replace("\r", "").Length > 0)
															{
																// The first line's indent level selects which master
																// animation applies to this paragraph.
																tempIndentLevel = int.Parse(slideObject.Shapes[shapeIndex].TextFrame.TextRange.Paragraphs(i, 1).Lines(1, 1).IndentLevel.ToString(), System.Globalization.NumberFormatInfo.InvariantInfo);
																// Paragraphs at levels the master never animated are
																// left without an entry.
																if (indentLevelInfo[tempIndentLevel] != null)
																{
																	level = indentLevelInfo[tempIndentLevel].ToString();
																	// Key uses the slide shape and the paragraph number
																	// i, the same form GetAnimation builds for
																	// placeholders from its line number.
																	key = slideObject.Shapes[shapeIndex].Name + "_" + slideObject.Shapes[shapeIndex].Id + "_" + i;
																	// Passes the stored master animation index, so the
																	// master effect's timing and parameters are copied
																	// onto this slide paragraph.
																	AnimationInformation(ref nodeToAddInHT, int.Parse(level, System.Globalization.NumberFormatInfo.InvariantInfo), slideObject, pptAnimations, folderPath, htmlFolderPath, key);

																}
															}
															shapeTextLength -= paraSize;
															i++;
														}
													}
												}
											}
										}
										else
										{
											// The next effect is also a body paragraph, so this
											// one is stored under the master shape's own key
											// without distribution yet.
											key = pptAnimations[animationIndex].Shape.Name + "_" + pptAnimations[animationIndex].Shape.Id + "_" + level;
											AnimationInformation(ref nodeToAddInHT, animationIndex, slideObject, pptAnimations, folderPath, htmlFolderPath, key);
										}
									}
									else if (shapesID != null)
									{
										//Master content animation is defined and slide layout has master content shape
										foreach (int shapeIndex in shapesID)
										{
											// For the final effect in the sequence there is no
											// next item to inspect, so the distribution runs here
											// directly.
											if (slideObject.Shapes[shapeIndex].Type == Microsoft.Office.Core.MsoShapeType.msoPlaceholder &&
												slideObject.Shapes[shapeIndex].PlaceholderFormat.Type == Microsoft.Office.Interop.PowerPoint.PpPlaceholderType.ppPlaceholderBody &&
												slideObject.Shapes[shapeIndex].HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue)
											{
												// Same paragraph walk as above: subtract each
												// paragraph's length and apply the master animation
												// recorded for its indent level.
												int i = 1;
												int shapeTextLength = slideObject.Shapes[shapeIndex].TextFrame.TextRange.Text.Length;
												int tempIndentLevel = 0;
												int paraSize = 0;
												while (shapeTextLength > 0)
												{
													paraSize = slideObject.Shapes[shapeIndex].TextFrame.TextRange.Paragraphs(i, 1).Length;
													if (slideObject.Shapes[shapeIndex].TextFrame.TextRange.Paragraphs(i, 1).Lines(1, 1).Text.Replace("\v", "").Replace("\r", "").Length > 0)
													{
														tempIndentLevel = int.Parse(slideObject.Shapes[shapeIndex].TextFrame.TextRange.Paragraphs(i, 1).Lines(1, 1).IndentLevel.ToString(), System.Globalization.NumberFormatInfo.InvariantInfo);
														if (indentLevelInfo[tempIndentLevel] != null)
														{
															level = indentLevelInfo[tempIndentLevel].ToString();
															key = slideObject.Shapes[shapeIndex].Name + "_" + slideObject.Shapes[shapeIndex].Id + "_" + i;
															AnimationInformation(ref nodeToAddInHT, int.Parse(level, System.Globalization.NumberFormatInfo.InvariantInfo), slideObject, pptAnimations, folderPath, htmlFolderPath, key);
														}
													}
													shapeTextLength -= paraSize;
													i++;
												}
											}
										}
									}
								}
							}
							else
							{
								//Animation slide defined shape content animation is defined
								key = pptAnimations[animationIndex].Shape.Name + "_" + pptAnimations[animationIndex].Shape.Id + "_" + level;
								// Placeholder effects defined on the slide itself are stored under
								// Name_Id_paragraph without indent-level mapping.
								AnimationInformation(ref nodeToAddInHT, animationIndex, slideObject, pptAnimations, folderPath, htmlFolderPath, key);
							}
						}
						else
						{
							try
							{
								// All other shapes, including those typed "null", use
								// Name_Id_paragraph with "0" when the effect has no paragraph.
								level = pptAnimations[animationIndex].Paragraph.ToString();
							}
							catch
							{
								level = "0";
							}
							key = pptAnimations[animationIndex].Shape.Name + "_" + pptAnimations[animationIndex].Shape.Id + "_" + level;
							AnimationInformation(ref nodeToAddInHT, animationIndex, slideObject, pptAnimations, folderPath, htmlFolderPath, key);
						}
					}
				}
			}
			catch (Exception masterAnmExp)
			{
				// Passes the exception up to the caller's catch.
				throw masterAnmExp;
			}
		}

		//it Sets Info about shape and about effect of shape
        /// <summary>
        /// io动画读取模块
        /// </summary>
        /// <param name="nodeToAddInHT"></param>
        /// <param name="animationIndex"></param>
        /// <param name="slideObject"></param>
        /// <param name="pptAnimations"></param>
        /// <param name="folderPath"></param>
        /// <param name="htmlFolderPath"></param>
        /// <param name="key"></param>
		void AnimationInformation(ref XmlElement nodeToAddInHT, int animationIndex, Microsoft.Office.Interop.PowerPoint.Slide slideObject,
			Microsoft.Office.Interop.PowerPoint.Sequence pptAnimations, string folderPath, string htmlFolderPath, string key)
		{
			try
			{
				// Each call builds one "animation" element; the caller's variable is updated
				// through ref.
				nodeToAddInHT = xmlDom.CreatingElementNode("animation");
                //添加动画节点属性exit
                attributeHT.Add("exit", GetBoolFromPPTMsoTriState(pptAnimations[animationIndex].Exit));
				// Master effects are numbered from the first master effect's own Index and then by
				// one per call; slide effects add their Index to that total, e.g. three master
				// calls starting at Index 1 leave 3, so slide Index 1 becomes 4.
				if (masterAnimation)
				{
					if (indexWithMaster == 0)
						indexWithMaster = pptAnimations[animationIndex].Index;
					else
						indexWithMaster++;

					attributeHT.Add("index", indexWithMaster);
				}
				else
                    attributeHT.Add("index", indexWithMaster + pptAnimations[animationIndex].Index);
                //添加动画节点属性shape
				attributeHT.Add("shape", key);
				//set attribuites to the element
				xmlDom.AddAttributes(nodeToAddInHT, attributeHT);
				// Cleared right after use so the next call's Add of "exit", "index" and "shape"
				// does not hit existing keys.
				if (attributeHT != null)
					attributeHT.Clear();

				//添加动画节点属性effectype
				XmlElement childElement = xmlDom.CreatingElementNode("effecttype");
				string effectObject = "";
				// EffectType can throw on some effects; "custom" is written then.
				try
				{
					effectObject = pptAnimations[animationIndex].EffectType.ToString();
				}
				catch
				{
					effectObject = "custom";
				}

				xmlDom.AddTextToNode(childElement,  effectObject);
				xmlDom.AddToParentNode(nodeToAddInHT, childElement);
				childElement = null;

				// The trigger shape is written as Name_Id_Type only when one exists; a throwing
				// lookup just leaves the element out.
				try
				{
					Microsoft.Office.Interop.PowerPoint.Shape triggerShape = pptAnimations[animationIndex].Timing.TriggerShape;
					if (triggerShape != null)
					{
						childElement = xmlDom.CreatingElementNode("trigershape");
						xmlDom.AddTextToNode(childElement, triggerShape.Name + "_" + triggerShape.Id + "_" + triggerShape.Type.ToString());
						xmlDom.AddToParentNode(nodeToAddInHT, childElement);
						childElement = null;
					}
				}
				catch
				{ }

				//添加动画节点属性advancemode
				childElement = xmlDom.CreatingElementNode("advancemode");
				// The trigger type becomes one of the lowercase strings from GetAdvanceMode, or ""
				// for any other value.
				string advanceMode = GetAdvanceMode(pptAnimations[animationIndex].Timing.TriggerType);

				//here for timing sequence we have taken continuous animation on a element so to make continuity in them setting addToSubAnimation to true;
				// that guess here we have a sequence but will convert to sub and child relationship
				if ((string.Compare(preClipID, key, true) == 0) && (string.Compare(advanceMode, "withprevious", true) == 0))
					addToSubAnimation = true;
				else
					addToSubAnimation = false;

				// Updated after the comparison so the next call compares against this animation.
				preClipID = key;

				xmlDom.AddTextToNode(childElement, advanceMode);
				xmlDom.AddToParentNode(nodeToAddInHT, childElement);

                //添加起始结束时间等节点，初始化动画时间节点，以进度条中的开始时间和结束时间为标准
				CreateStartEndAndDurationTags(nodeToAddInHT, slideObject, animationIndex, pptAnimations[animationIndex].Timing);

                //添加动画显示属性
				string visible = "T";
				for (int j = 1; j <= pptAnimations[animationIndex].Behaviors.Count; j++)
				{
					Microsoft.Office.Interop.PowerPoint.AnimationBehavior behaviors = pptAnimations[animationIndex].Behaviors[j];
					//effect visible on the slide
					if (behaviors.Type == Microsoft.Office.Interop.PowerPoint.MsoAnimType.msoAnimTypeSet)
					{
						try
						{
							if (behaviors.SetEffect.Property == Microsoft.Office.Interop.PowerPoint.MsoAnimProperty.msoAnimVisibility)
							{
                                if (behaviors.SetEffect.To.ToString() == "1")
                                    visible = "F";
                                else
                                    visible = "T";

								break;
							}
						}
						catch
						{ }
					}
				}

				childElement = null;
				childElement = xmlDom.CreatingElementNode("visible");
				xmlDom.AddTextToNode(childElement, visible);
				xmlDom.AddToParentNode(nodeToAddInHT, childElement);

				childElement = null;
				// Only top-level elements get an empty subanimation container; nested elements are
				// placed into the previous element's container below.
				if (!addToSubAnimation)
				{
					childElement = xmlDom.CreatingElementNode("subanimation");
					xmlDom.AddToParentNode(nodeToAddInHT, childElement);
				}

                //该方法返回dimcolor的16进制颜色，供SetEffectParams调用
				string changeColor = CreateEffectInfo(nodeToAddInHT, pptAnimations[animationIndex].EffectInformation, slideObject, htmlFolderPath, folderPath);

                //添加动画效果节点EffectParams
				SetEffectParams(nodeToAddInHT, slideObject, pptAnimations[animationIndex].Behaviors, pptAnimations[animationIndex].EffectParameters, changeColor);

                //添加动画速度节点
				childElement = null;
				childElement = xmlDom.CreatingElementNode("speed");
				// Timing.Speed is written with the invariant culture set in the constructor.
				xmlDom.AddTextToNode(childElement, pptAnimations[animationIndex].Timing.Speed.ToString());
				xmlDom.AddToParentNode(nodeToAddInHT, childElement);

				//添加当前动画节点，使其成为父节点
				xmlDom.AddParentNode(nodeToAddInHT);

                //当animationValue中有timing相同的动画，将add到subanimation, 不然add到slide/root
				ArrayList arryNode = null;
				// A key already seen means more elements for the same shape or paragraph; they are
				// kept in order.
				if (animationValue[key] != null)
				{
					//set the animation in sub animation
					arryNode = (ArrayList)animationValue[key];
					XmlNode preParentNode = null;
                    //创建子动画节点由triger=with previous引起
					if (addToSubAnimation)
					{
						// Nesting works on the last stored element: the new node goes into its
						// subanimation node, and the parent is removed here and appended again
						// after the copy below.
						preParentNode = (XmlNode)arryNode[arryNode.Count - 1];      //preParentNode用来临时存储父动画节点
						XmlNode tempChildNode1 = preParentNode.SelectSingleNode("subanimation");
						tempChildNode1.AppendChild(nodeToAddInHT);
						preParentNode.AppendChild(tempChildNode1);
						arryNode.RemoveAt(arryNode.Count - 1);
					}

					// The list is rebuilt and re-added under the key; the newest top-level
					// element, or the updated parent, always ends up last, which the next nesting
					// step relies on.
					ArrayList array = new ArrayList();
					animationValue.Remove(key);
					for (int count = 0; count < arryNode.Count; count++)
						array.Add(arryNode[count]);

                    if (addToSubAnimation)
                        array.Add(preParentNode);
                    else
                        array.Add(nodeToAddInHT);
					animationValue.Add(key, array);
				}
				else
				{
                    //第一次添加动画，直接将带值的动画节点添加在Hashtable中，key即为形状名_形状ID_...
					arryNode = new ArrayList();
					arryNode.Add(nodeToAddInHT);
					animationValue.Add(key, arryNode);
				}

				// After each animation the writer is called with true on the same path used in
				// SetAnimations.
				xmlDom.AddRootNode();
				xmlDom.StartCreatingXML(true, folderPath + "\\animation.xml");
			}
			catch (Exception anim)
			{
				// Errors are logged and swallowed, so one bad effect is skipped and the rest of
				// the sequence still runs.
				if (sdkExcep != null)
				{
					sdkExcep.Description = anim.ToString();
					if (anim.InnerException != null)
						sdkExcep.Description += anim.InnerException.ToString();

					sdkExcep.WriteLog(sdkExcep.SetLogFilePath, "Error in animation");
				}
			}
		}

        /// <summary>
        /// 根据MsoTriState值，返回true/false字符串
        /// </summary>
        /// <param name="msoValue"></param>
        /// <returns></returns>
        private string GetBoolFromPPTMsoTriState(Microsoft.Office.Core.MsoTriState msoValue)
        {
            // Only msoTrue and msoFalse map to "true" and "false"; any other tri-state value gives
            // "".
            string booValue = "";
            switch (msoValue)
            {
                case Microsoft.Office.Core.MsoTriState.msoTrue:
                    booValue = "true";
                    break;
                case Microsoft.Office.Core.MsoTriState.msoFalse:
                    booValue = "false";
                    break;
            }
            return booValue;
        }

        /// <summary>
        /// 根据动画触发类型值，返回触发模式如（pageclick）
        /// </summary>
        /// <param name="tempTriggerType"></param>
        /// <returns></returns>
		private string GetAdvanceMode(Microsoft.Office.Interop.PowerPoint.MsoAnimTriggerType tempTriggerType)
		{
			// Unknown trigger types return "", which matches no case in the timing switch, so that
			// animation leaves the shared cursors unchanged.
			string tempAdvanceMode = "";

			switch (tempTriggerType)
			{
				case Microsoft.Office.Interop.PowerPoint.MsoAnimTriggerType.msoAnimTriggerAfterPrevious:
					tempAdvanceMode = "afterprevious";
					break;
				case Microsoft.Office.Interop.PowerPoint.MsoAnimTriggerType.msoAnimTriggerOnPageClick:
					tempAdvanceMode = "pageclick";
					break;
				case Microsoft.Office.Interop.PowerPoint.MsoAnimTriggerType.msoAnimTriggerWithPrevious:
					tempAdvanceMode = "withprevious";
					break;
				case Microsoft.Office.Interop.PowerPoint.MsoAnimTriggerType.msoAnimTriggerNone:
					tempAdvanceMode = "none";
					break;
				case Microsoft.Office.Interop.PowerPoint.MsoAnimTriggerType.msoAnimTriggerOnShapeClick:
					tempAdvanceMode = "shapeclick";
					break;
			}

			return (tempAdvanceMode);
		}
        /// <summary>
        /// 将颜色值转化为RGB字符串
        /// </summary>
        /// <param name="ColorValue"></param>
        /// <returns></returns>
		private string converttoRGB(long ColorValue)
		{
			string red;
			string green;
			string Blue;
			long quotient;

			long remainder = Math.DivRem(ColorValue, 256, out quotient);
			red = quotient.ToString("000").Substring(0, 3);

			remainder = Math.DivRem(remainder, 256, out quotient);
			green = quotient.ToString("000").Substring(0, 3);

			remainder = Math.DivRem(ColorValue, 65536, out quotient);
			remainder = Math.DivRem(remainder, 256, out quotient);
			Blue = quotient.ToString("000").Substring(0, 3);

			return (red + green + Blue);
		}
        /// <summary>
        /// 该方法添加动画的“timeing”，具体包括：repeatcount，loop，rewindatend，rstarttime，starttime,delay,duration,end
        /// </summary>
        /// <param name="parentElement"></param>
        /// <param name="slideObject"></param>
        /// <param name="animationNo"></param>
        /// <param name="tempTimings"></param>
		void CreateStartEndAndDurationTags(XmlElement parentElement, Microsoft.Office.Interop.PowerPoint.Slide slideObject,
			int animationNo, Microsoft.Office.Interop.PowerPoint.Timing tempTimings)
		{
			// Builds the timing children (rstarttime, repeat and loop flags, starttime, delay,
			// duration, end, rend) and updates the shared cursors; all times are milliseconds.
			XmlElement currentElement;
			string advanceMode = GetAdvanceMode(tempTimings.TriggerType);
			double duration = 0;
			double rehearsedEnd = 0;
			bool state = false;
			double animationTime = 0;

            //自动播放有关
			if (slideObject.SlideShowTransition.AdvanceOnTime == Microsoft.Office.Core.MsoTriState.msoTrue)
			{
				// AdvanceTime is in seconds; it bounds the last rehearsed step when the slide
				// advances on its own.
				animationTime = slideObject.SlideShowTransition.AdvanceTime;
				// state ends true only when the slide advances on time and carries no tag named
				// "timing" in any case; it then selects the computed start and end for rstarttime
				// and rend.
				if (slideObject.Tags.Count == 0)
					state = true;
				else
				{
					// Each non-matching tag sets state true, and a "timing" tag sets it false and
					// stops, so the last result reflects whether such a tag exists.
					for (int i = 1; i <= slideObject.Tags.Count; i++)
					{
						if ("timing" == slideObject.Tags.Name(i).ToLower())
						{
							state = false;
							break;
						}
						else
						{
							state = true;
						}
					}
				}
			}

			// Only the first tag named "timing" is used, because the block ends with break.
			for (short i = 1; i <= slideObject.Tags.Count; i++)
				if ("timing" == slideObject.Tags.Name(i).ToLower())  // 如果幻灯片支持timing标识
				{
					// Counts a page click before parsing, so the first page-click animation sums
					// entry 1 of the tag.
					isRehearsed = true;

					//OnPageClick类型动画的个数
					if (advanceMode == "pageclick")
						rehearseAnimationIndex += 1;

					/*---------------------
					Rehearsed Timings 
					----------------------*/
					string[] arryTime = slideObject.Tags.Value(i).Split('|');   //用‘|’分割slide的timings的值，存储为数组

					// Before any page click, the step length is entry 1 in seconds times 1000,
					// e.g. 1.5 gives 1500.
					if (rehearseAnimationIndex == 0 && arryTime.Length > 0)
					{
						rehearsedDuration = double.Parse(arryTime[rehearseAnimationIndex + 1], System.Globalization.NumberStyles.Number, NumberFormatInfo.InvariantInfo);
						rehearsedDuration *= 1000;
					}

					// Sums entries 1 through the click count as the start of this click in
					// seconds, e.g. two clicks over "0|1.5|2|3" give 3.5, and entry 3 becomes the
					// step length 3000.
					for (int k = 1; k <= rehearseAnimationIndex; k++)
					{
						// With the invariant culture set in the constructor this separator is ".",
						// so the Replace calls leave the text unchanged.
						string decimalSeparatorForRehearsedTime = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.ToString();
						try
						{
							double durationTime;
							//以下代码用来计算timing的时间
							if (arryTime.Length - 1 == k)
							{
								rehearsedDuration = animationTime * 1000 - duration * 1000;
								if (double.TryParse(arryTime[k].Replace(".", decimalSeparatorForRehearsedTime), System.Globalization.NumberStyles.Number, NumberFormatInfo.InvariantInfo, out durationTime))
									duration += durationTime;
							}
							//elsecondition checks tries to get rehearsedTime durartion
							//if fails, it is because of 1.6E-02 value in tiiming as '1.6E-02' and 1.0E+0X tell the time.
							//so we have to ignore '1.6E-02' and take the next one '|1.0294117647058822E+00|
							else if (double.TryParse(arryTime[k].Replace(".", decimalSeparatorForRehearsedTime), System.Globalization.NumberStyles.Number, NumberFormatInfo.CurrentInfo, out durationTime))
							{
								// NumberStyles.Number allows no exponent, so entries like those
								// described above fail TryParse and add nothing to the sum.
								duration += durationTime;
								if (k == rehearseAnimationIndex)
									if (arryTime.Length > rehearseAnimationIndex + 1)
									{
										rehearsedDuration = double.Parse(arryTime[rehearseAnimationIndex + 1], System.Globalization.NumberStyles.Number, NumberFormatInfo.CurrentInfo);
										rehearsedDuration *= 1000;
									}
									else
										rehearsedDuration = animationTime * 1000 - duration * 1000;
							}
						}
						catch
						{ }
					}

					// Converts the summed seconds to milliseconds; this value becomes rstarttime.
					duration = duration * 1000;     //持续时间单位为s 转化为ms

					// afterprevious starts at the previous rehearsed end, and withprevious with no
					// delay at the previous rehearsed start, replacing the summed value.
					if (advanceMode == "afterprevious")
						duration = rehearsedEndTime;
					else if (advanceMode == "withprevious" && tempTimings.TriggerDelayTime <= 0.0f)
						duration = rehearsedStartTime;

					// The trigger delay in seconds is added in milliseconds, e.g. 0.5 adds 500.
					duration += tempTimings.TriggerDelayTime * 1000;

					//加入rstarttime节点：afterprevious类型动画的rstarttime等于前一个动画的rendtime，
					//withprevious类型动画的rstarttime等于前一个动画的rstarttime
					currentElement = xmlDom.CreatingElementNode("rstarttime");
					// Convert.ToString formats with the invariant culture set on this thread.
					xmlDom.AddTextToNode(currentElement, Convert.ToString(duration));
					xmlDom.AddToParentNode(parentElement, currentElement);
					currentElement = null;
					break;
				}

			// Without rehearsed or auto-advance data, rstarttime is written as 0 here, since
			// duration is still 0.
			if (!isRehearsed && !state)
			{
				currentElement = xmlDom.CreatingElementNode("rstarttime");
				xmlDom.AddTextToNode(currentElement, Convert.ToString(duration));
				xmlDom.AddToParentNode(parentElement, currentElement);
				currentElement = null;
			}

			// Handling total animation time
			double effectDuration = GetFloatValue(tempTimings.Duration) ? Convert.ToDouble(tempTimings.Duration * 1000) : 1000;
			// Very short effects are raised to one frame: with frameRate 30 the check uses 1000/30
			// = 33 and the result is Math.Ceiling(33.33) = 34, so a 20 ms effect becomes 34 ms.
			effectDuration = effectDuration < 1000 / frameRate ? Math.Ceiling(1000 / (double)frameRate) : effectDuration;

			// pageclick starts where the click chain ended, e.g. chain end 2000 and delay 0.5 s
			// give start 2500 and, with a 1000 ms effect, end 3500, which becomes the new chain
			// end and withprevious anchor.
			switch (advanceMode)
			{
				case "pageclick":
					startTime = onclickPreEndTime + tempTimings.TriggerDelayTime * 1000;
					startAnimationWithoutOnClick = startTime;
					endTime = startTime + effectDuration;
					onclickPreEndTime = endTime;
					break;
				// afterprevious chains like pageclick from the previous chain end plus its delay
				// and becomes the new anchor for withprevious effects.
				case "afterprevious":
					if (string.Compare(navigationTypePre, advanceMode, true) != 0)
					{
						startAnimationWithoutOnClick = endTime;
					}

					startTime = onclickPreEndTime + tempTimings.TriggerDelayTime * 1000;
					endTime = startTime + effectDuration;
					onclickPreEndTime = endTime;
					startAnimationWithoutOnClick = startTime;
					break;
				// withprevious starts from the anchor plus its delay and extends the chain only if
				// it ends later, e.g. anchor 2500 with a 3000 ms effect ends at 5500, moving the
				// chain end from 3500 to 5500.
				case "withprevious":
					startTime = startAnimationWithoutOnClick + tempTimings.TriggerDelayTime * 1000;
					endTime = startTime + effectDuration;

					if (endTime > onclickPreEndTime)
					{
						onclickPreEndTime = endTime;
					}
					break;
				// "none" and "shapeclick" keep the previous start and only compute a new end; the
				// click chain and anchor are not moved.
				case "none":
					startTime = startTime;
					endTime = startTime + effectDuration;
					break;
				case "shapeclick":
					startTime = startTime;
					endTime = startTime + effectDuration;
					break;
			}

			//repeatCount等于动画元素的repeat count
			if (tempTimings.RepeatCount > 1)
			{
				// Repeated effects end after Duration times RepeatCount using the raw Duration,
				// e.g. 1 s x 3 from 2500 ends at 5500.
				endTime = startTime + Convert.ToDouble(tempTimings.Duration * 1000) * tempTimings.RepeatCount;

				currentElement = xmlDom.CreatingElementNode("repeatcount");
				xmlDom.AddTextToNode(currentElement, tempTimings.RepeatCount.ToString());
				xmlDom.AddToParentNode(parentElement, currentElement);
				currentElement = null;
			}
            //repeatCount小于0，loop代表循环播放，要加入loop值为true
			else if (tempTimings.RepeatCount < 0)
			{
				// A negative RepeatCount is written as loop "T", and the end covers one pass.
				endTime = startTime + Convert.ToDouble(tempTimings.Duration * 1000) * 1;

				currentElement = xmlDom.CreatingElementNode("loop");
				xmlDom.AddTextToNode(currentElement, "T");
				xmlDom.AddToParentNode(parentElement, currentElement);
				currentElement = null;
			}

			try
			{
				// AutoReverse can throw on some effects; then rewindatend is omitted.
				if (tempTimings.AutoReverse == Microsoft.Office.Core.MsoTriState.msoTrue)
				{
					currentElement = xmlDom.CreatingElementNode("rewindatend");
					xmlDom.AddTextToNode(currentElement, "T");
					xmlDom.AddToParentNode(parentElement, currentElement);
					currentElement = null;
				}
			}
			catch
			{ }

			if (state)
			{
				// For auto-advance slides without timing tags, rstarttime is the computed start
				// instead of the rehearsed one.
				currentElement = xmlDom.CreatingElementNode("rstarttime");
				xmlDom.AddTextToNode(currentElement, startTime.ToString());
				xmlDom.AddToParentNode(parentElement, currentElement);
				currentElement = null;
			}

			// starttime, delay, duration and end always follow; duration is the frame-clamped
			// effect length, not the repeated total.
			currentElement = xmlDom.CreatingElementNode("starttime");
			xmlDom.AddTextToNode(currentElement, startTime.ToString());
			xmlDom.AddToParentNode(parentElement, currentElement);
			currentElement = null;

			currentElement = xmlDom.CreatingElementNode("delay");
			xmlDom.AddTextToNode(currentElement, Convert.ToString(tempTimings.TriggerDelayTime * 1000));
			xmlDom.AddToParentNode(parentElement, currentElement);
			currentElement = null;

			currentElement = xmlDom.CreatingElementNode("duration");
			xmlDom.AddTextToNode(currentElement, Convert.ToString(effectDuration));
			xmlDom.AddToParentNode(parentElement, currentElement);
			currentElement = null;

			currentElement = xmlDom.CreatingElementNode("end");
			xmlDom.AddTextToNode(currentElement, endTime.ToString());
			xmlDom.AddToParentNode(parentElement, currentElement);
			currentElement = null;

			// Rehearsed end takes the shorter of the step length and the effect time, with the
			// step raised to one frame, e.g. start 3500 with step 3000 and a 1000 ms effect gives
			// 4500, while a 500 ms step gives 4000.
			if (isRehearsed)
			{
                double animationTimeWithRepeatCount = Convert.ToDouble(tempTimings.Duration * 1000);

				if (tempTimings.RepeatCount > 1)
					animationTimeWithRepeatCount = Convert.ToDouble(tempTimings.Duration * 1000) * tempTimings.RepeatCount;

				//this check was done to solve 0 sec effect -- not shown sequentially
				//this was converted into seconds so converted back
				if (rehearsedDuration < animationTimeWithRepeatCount)
				{
					rehearsedDuration = rehearsedDuration < 1000 / frameRate ? Math.Ceiling(1000 / (double)frameRate) : rehearsedDuration;
					rehearsedEnd = duration + rehearsedDuration;
				}
				else
					rehearsedEnd = duration + animationTimeWithRepeatCount;

				// Stored so the next afterprevious or withprevious animation can start from this
				// end or start.
				rehearsedStartTime = duration;
				rehearsedEndTime = rehearsedEnd;
			}

            //加入rend节点（动画结束时间节点）
			if (state)
			{
				// Auto-advance slides use the computed end; otherwise rend is the rehearsed end,
				// which stays 0 when no timing tag applies.
				currentElement = xmlDom.CreatingElementNode("rend");
				xmlDom.AddTextToNode(currentElement, endTime.ToString());
				xmlDom.AddToParentNode(parentElement, currentElement);
				currentElement = null;
			}
			else
			{
				currentElement = xmlDom.CreatingElementNode("rend");
				xmlDom.AddTextToNode(currentElement, Convert.ToString(rehearsedEnd));
				xmlDom.AddToParentNode(parentElement, currentElement);
				currentElement = null;
			}

			// Recorded for the next call's afterprevious comparison.
			navigationTypePre = advanceMode;
		}
        /// <summary>
        /// 该方法得到动画的标志和效果数值
        /// </summary>
        /// <param name="parentElement"></param>
        /// <param name="tempInfo"></param>
        /// <param name="slideObject"></param>
        /// <param name="htmlFolderPath"></param>
        /// <param name="slideFolderPath"></param>
        /// <returns></returns>
		string CreateEffectInfo(XmlElement parentElement, Microsoft.Office.Interop.PowerPoint.EffectInformation tempInfo, Microsoft.Office.Interop.PowerPoint.Slide slideObject, string htmlFolderPath, string slideFolderPath)
		{
			// Collects after-effect, background, reverse-text, build level, sound and text-unit
			// values as attributes of one effectinfo element.
			XmlElement currentElement;
			string effectInfoValue = "";
			string changeColor = "";

			// A fresh table per call, so the same attribute names can be added on every call
			// without clashing.
			Hashtable attrHT = new Hashtable();

			currentElement = xmlDom.CreatingElementNode("effectinfo");

			// Also yields the dim color for SetEffectParams through the out parameter.
			effectInfoValue = GetAfterEffect(slideObject, tempInfo, out changeColor);
			attrHT.Add("aftereffect", effectInfoValue);

			try
			{
				// Each value is reset before its read, so a property that throws is written as ""
				// instead of repeating the previous value.
				effectInfoValue = "";
				effectInfoValue = tempInfo.AnimateBackground.ToString();
			}
			catch
			{ }
			attrHT.Add("animatedbkgrnd", effectInfoValue);

			try
			{
				effectInfoValue = "";
				effectInfoValue = tempInfo.AnimateTextInReverse.ToString();
			}
			catch
			{ }

			attrHT.Add("isAnimatetextinrev", effectInfoValue);

			try
			{
				effectInfoValue = "";
				effectInfoValue = tempInfo.BuildByLevelEffect.ToString();
			}
			catch
			{ }

			attrHT.Add("charteffectlevel", effectInfoValue);

			try
			{
				effectInfoValue = "";
				// Records whatever CopyTransitionSound returns; an effect without a sound, or a
				// failed copy, leaves "".
				effectInfoValue = htmlParser.CopyTransitionSound(htmlFolderPath, slideObject.Name, tempInfo.SoundEffect.Name.ToString(), slideFolderPath);
			}
			catch
			{ }
			attrHT.Add("soundeffectname", effectInfoValue);

			try
			{
				effectInfoValue = "";
				effectInfoValue = tempInfo.TextUnitEffect.ToString();
			}
			catch
			{ }

			attrHT.Add("textuniteffect", effectInfoValue);

			xmlDom.AddAttributes(currentElement, attrHT);
			xmlDom.AddToParentNode(parentElement, currentElement);

			// The dim color is handed back to AnimationInformation for the effectparams element.
			return changeColor;
		}

        /// <summary>
        /// 返回动画播放后的效果名称，变暗时输出变暗颜色
        /// </summary>
        /// <param name="slideObject"></param>
        /// <param name="tempInfo"></param>
        /// <param name="colorChanged"></param>
        /// <returns></returns>
        private string GetAfterEffect(Microsoft.Office.Interop.PowerPoint.Slide slideObject, Microsoft.Office.Interop.PowerPoint.EffectInformation tempInfo, out string colorChanged)
        {
            // After-effects map to their enum names; any value outside the four cases returns ""
            // and no color.
            string strAfterEffect = "";
            colorChanged = "";

            switch (tempInfo.AfterEffect)
            {
                case Microsoft.Office.Interop.PowerPoint.MsoAnimAfterEffect.msoAnimAfterEffectNone:
                    strAfterEffect = "msoAnimAfterEffectNone";
                    colorChanged = "";
                    break;

                case Microsoft.Office.Interop.PowerPoint.MsoAnimAfterEffect.msoAnimAfterEffectDim:
                    strAfterEffect = "msoAnimAfterEffectDim";
                    try
                    {
                        // Scheme dims are resolved through the slide's color scheme; the RGB
                        // string is read as three 3-digit fields at characters 0, 3 and 6 to build
                        // the HTML color.
                        if (tempInfo.Dim.Type.ToString() == "msoColorTypeScheme")
                        {
                            string tempRGB = objDomParser.converttoRGB(slideObject.ColorScheme.get_Colors(tempInfo.Dim.SchemeColor).RGB);
                            colorChanged = objDomParser.ToHtmlColor(Color.FromArgb(Convert.ToInt32(tempRGB.Substring(0, 3)), Convert.ToInt32(tempRGB.Substring(3, 3)), Convert.ToInt32(tempRGB.Substring(6, 3))));
                        }
                        else
                        {
                            // Direct colors use the Dim RGB value; any failure in either branch
                            // leaves the color as "".
                            string tempRGB = objDomParser.converttoRGB(tempInfo.Dim.RGB);
                            colorChanged = objDomParser.ToHtmlColor(Color.FromArgb(Convert.ToInt32(tempRGB.Substring(0, 3)), Convert.ToInt32(tempRGB.Substring(3, 3)), Convert.ToInt32(tempRGB.Substring(6, 3))));
                        }

                    }
                    catch
                    { }
                    break;
                case Microsoft.Office.Interop.PowerPoint.MsoAnimAfterEffect.msoAnimAfterEffectHide:
                    strAfterEffect = "msoAnimAfterEffectHide";
                    colorChanged = "";
                    break;
                case Microsoft.Office.Interop.PowerPoint.MsoAnimAfterEffect.msoAnimAfterEffectHideOnNextClick:
                    strAfterEffect = "msoAnimAfterEffectHideOnNextClick";
                    colorChanged = "";
                    break;
            }
            return strAfterEffect;
        }
        /// <summary>
        /// 添加动画效果节点EffectParams
        /// </summary>
        /// <param name="parentElement"></param>
        /// <param name="slideObject"></param>
        /// <param name="tempBehviour"></param>
        /// <param name="tempParameters"></param>
        /// <param name="colorChange"></param>
		void SetEffectParams(XmlElement parentElement, Microsoft.Office.Interop.PowerPoint.Slide slideObject,
								Microsoft.Office.Interop.PowerPoint.AnimationBehaviors tempBehviour,
			Microsoft.Office.Interop.PowerPoint.EffectParameters tempParameters, string colorChange)
		{
			// Builds one effectparams element with dimcolor, color2, amount, direction and values
			// taken from the behaviors.
			XmlElement currentElement;
            string effectParaValue = "";
			currentElement = xmlDom.CreatingElementNode("effectparams");

            #region 三个重要属性dimColor,Amount,Direction
			// dimcolor is always written, possibly as "".
			Hashtable effectParamHT = new Hashtable();
			effectParamHT.Add("dimcolor", colorChange);
			try
			{
                //if条件是为了判断Color2是否为配色方案颜色，并做相应的转化
				string colorTwo = "";
				// Color2 is taken directly when it is not a scheme color and looked up in the
				// slide scheme otherwise; if this throws, color2 is filled from the behavior loop
				// instead.
				if (tempParameters.Color2.SchemeColor == Microsoft.Office.Interop.PowerPoint.PpColorSchemeIndex.ppNotSchemeColor)
					colorTwo = objDomParser.converttoRGB(tempParameters.Color2.RGB);
				else
					colorTwo = objDomParser.converttoRGB(slideObject.ColorScheme.get_Colors(tempParameters.Color2.SchemeColor).RGB);

				// Converts the three 3-digit fields of the RGB string to an HTML color.
				if (colorTwo.Length > 0)
				{
					string colorRGB = colorTwo;
					colorTwo = objDomParser.ToHtmlColor(Color.FromArgb(Convert.ToInt32(colorRGB.Substring(0, 3)), Convert.ToInt32(colorRGB.Substring(3, 3)), Convert.ToInt32(colorRGB.Substring(6, 3))));
					effectParamHT.Add("color2", colorTwo);
				}
			}
			catch { }

            //添加Amount属性
			try
			{
				// Amount and direction fall back to "" when the property throws, so both
				// attributes are always present.
				effectParamHT.Add("amount", tempParameters.Amount.ToString());
			}
			catch
			{
				effectParamHT.Add("amount", "");
			}

            //添加Direction属性
            try
            {
                effectParamHT.Add("direction", tempParameters.Direction.ToString());
            }
            catch
            {
                effectParamHT.Add("direction", "");
            }
			#endregion

			// Behaviors are 1-based; keys added with Hashtable.Add throw on a repeat, and the
			// surrounding catch blocks absorb that, so the first behavior of a kind supplies the
			// value.
			for (int i = 1; i <= tempBehviour.Count; i++)
			{
				Microsoft.Office.Interop.PowerPoint.AnimationBehavior behaviors = tempBehviour[i];

				#region property解析
				try
				{
					effectParaValue = "";
					// A property behavior's target is written as "size".
					if (behaviors.Type == Microsoft.Office.Interop.PowerPoint.MsoAnimType.msoAnimTypeProperty)
						effectParamHT.Add("size", behaviors.PropertyEffect.To.ToString());
				}
				catch
				{ }
				#endregion

				#region MotionEffect解析
				try
				{
					effectParaValue = "";
					if (behaviors.Type == Microsoft.Office.Interop.PowerPoint.MsoAnimType.msoAnimTypeMotion)
					{
						// Motion paths are rescaled to inches with the slide size fields.
						string tempPath = convertPath(behaviors.MotionEffect.Path.ToString(), slideWidth, slideHeight);
						effectParamHT.Add("path", tempPath);
					}
				}
				catch
				{ }
				#endregion
				//Setting destination color
				try
				{
					// Color effects yield an HTML color from either a direct RGB or a scheme
					// color.
					if (behaviors.Type == MsoAnimType.msoAnimTypeColor)
					{
						if ("msoColorTypeRGB" == behaviors.ColorEffect.To.Type.ToString())
						{
							string tempRGB = objDomParser.converttoRGB(behaviors.ColorEffect.To.RGB);
							effectParaValue = objDomParser.ToHtmlColor(Color.FromArgb(Convert.ToInt32(tempRGB.Substring(0, 3)), Convert.ToInt32(tempRGB.Substring(3, 3)), Convert.ToInt32(tempRGB.Substring(6, 3))));
						}
						else
						{
							string tempRGB = objDomParser.converttoRGB(slideObject.ColorScheme.get_Colors(behaviors.ColorEffect.To.SchemeColor).RGB);
							effectParaValue = objDomParser.ToHtmlColor(Color.FromArgb(Convert.ToInt32(tempRGB.Substring(0, 3)), Convert.ToInt32(tempRGB.Substring(3, 3)), Convert.ToInt32(tempRGB.Substring(6, 3))));
						}
					}
				}
				catch
				{ }

				// color2 is fixed on the first pass through the loop: the color found in that
				// pass, or "" if that behavior is not a color effect.
				if (!(effectParamHT.Contains("color2")))
					effectParamHT.Add("color2", effectParaValue);

				#region 处理visible和字体相关
				// Set behaviors carry visibility and font changes; each property is checked in its
				// own try so one failure does not stop the others.
				if (behaviors.Type == Microsoft.Office.Interop.PowerPoint.MsoAnimType.msoAnimTypeSet)
				{
					try
					{
						if (behaviors.SetEffect.Property == Microsoft.Office.Interop.PowerPoint.MsoAnimProperty.msoAnimVisibility)
						{
							effectParaValue = "";
							if (behaviors.SetEffect.To.ToString() == "1")
								effectParaValue = "F";
							else
								effectParaValue = "T";

							// Only the first visibility setting is kept; if reading it throws, "T"
							// is used.
							if (effectParamHT["visible"] == null)
								effectParamHT.Add("visible", effectParaValue);
						}
					}
					catch
					{
						if (effectParamHT["visible"] == null)
							effectParamHT.Add("visible", "T");
					}

					try
					{
						effectParaValue = "";
						// Underline, italic and bold are written as "true" when the target is "1"
						// and as "" otherwise.
						if (behaviors.SetEffect.Property == Microsoft.Office.Interop.PowerPoint.MsoAnimProperty.msoAnimTextFontUnderline)
						{
							if (behaviors.SetEffect.To.ToString() == "1")
								effectParaValue = "true";
							effectParamHT.Add("underline", effectParaValue);
						}
					}
					catch
					{ }

					try
					{
						if (behaviors.SetEffect.Property == Microsoft.Office.Interop.PowerPoint.MsoAnimProperty.msoAnimTextFontItalic)
						{
							effectParaValue = "";
							if (behaviors.SetEffect.To.ToString() == "1")
								effectParaValue = "true";
							effectParamHT.Add("italic", effectParaValue);
						}
					}
					catch
					{ }

					try
					{
						if (behaviors.SetEffect.Property == Microsoft.Office.Interop.PowerPoint.MsoAnimProperty.msoAnimTextFontBold)
						{
							effectParaValue = "";
							if (behaviors.SetEffect.To.ToString() == "1")
								effectParaValue = "true";
							effectParamHT.Add("bold", effectParaValue);
						}
					}
					catch
					{ }

					try
					{
						// The new font name is written only when the target text is non-empty;
						// otherwise newfont is "".
						if (behaviors.SetEffect.Property == Microsoft.Office.Interop.PowerPoint.MsoAnimProperty.msoAnimTextFontName)
						{
							effectParaValue = "";
							if (behaviors.SetEffect.To.ToString().Length > 0)
								effectParaValue = behaviors.SetEffect.To.ToString();
							effectParamHT.Add("newfont", effectParaValue);
						}
					}
					catch { }
				}
				#endregion
			}

			// All gathered attributes go on the effectparams element, which is appended to the
			// animation element.
			xmlDom.AddAttributes(currentElement, effectParamHT);
			xmlDom.AddToParentNode(parentElement, currentElement);
		}

		// This function is used to replace space with '=' two '=' means M = (Moveto), One'=' means L = lineto.
		string convertPath(string Path, float Width, float Height)
		{
			//convert the Width and Height from points to inches.
			double Width1 = Convert.ToDouble(Width / 72);
			// Walks the path text one space-separated token at a time, emitting commands with "="
			// and coordinates as x "," y ";"; tokens before M, L or C gain ";:".
			string path = "";
			string temp1 = Path;
			// Height in inches; with 540 points this is 7.5, so a y value of 0.25 becomes 1.875.
			double Height1 = Convert.ToDouble(Height / 72);
			int count = 0;
			// Alternates between x and y: the first number after a command is scaled by width, the
			// second by height, and the flag resets after each pair.
			int patchFlag = 0;
			double temp = 0;
			while (temp1.Length > 0)
			{
				try
				{
					count = -1;
					// count is the first space; when none is left the rest of the text is appended
					// as-is and the loop ends.
					count = temp1.IndexOf(" ");
					if (count > -1)
					{
						// A space followed by a command letter ends the current token with ";" and
						// ":" before the command is read.
						if (temp1.Substring(count + 1, 1).ToUpper().Equals("M") || temp1.Substring(count + 1, 1).ToUpper().Equals("L") || temp1.Substring(count + 1, 1).ToUpper().Equals("C"))
						{
							path = path + temp1.Substring(0, count) + ";";
							path = path.Substring(0, path.Length) + ":";
							temp1 = temp1.Substring(count + 1);
						}
						else
							if (!temp1.Substring(count - 1, 1).ToUpper().Equals("M") && !temp1.Substring(count - 1, 1).ToUpper().Equals("L") && !temp1.Substring(count - 1, 1).ToUpper().Equals("C"))
							{
								patchFlag++;
								if (1 < patchFlag)
								{
									temp = Convert.ToDouble(temp1.Substring(0, count)) * Height1;
                                    //在Y坐标数值后面添加";"
									path = path + temp.ToString() + ";";
									patchFlag = 0;
								}
								else
								{
									temp = Convert.ToDouble(temp1.Substring(0, count)) * Width1;
                                    //在X坐标数值后面添加","
									path = path + temp.ToString() + ",";
								}
								temp1 = temp1.Substring(count + 1);
							}
							else
								if (count > 0)
									if (temp1.Substring(count - 1, 1).ToUpper().Equals("M") || temp1.Substring(count - 1, 1).ToUpper().Equals("L") || temp1.Substring(count - 1, 1).ToUpper().Equals("C"))
									{
                                        //指令添加与数值分隔符'='
										path = path + temp1.Substring(count - 1, 1) + "=";
										// A command letter is written followed by "=" and starts a
										// new coordinate pair.
										patchFlag = 0;
										temp1 = temp1.Substring(count + 1);
									}
					}
					else
					{
						path += temp1;
						temp1 = "";
					}
				}

				catch (Exception)
				{
					// A space at position 0 makes count-1 negative, and a trailing space makes
					// count+1 run past the end; both throw, and trimming here lets the loop move
					// on.
					if (count < 1 || count > 1)
						temp1 = temp1.Trim();
					else if (count == 1 && temp1.Length == 2)
						temp1 = temp1.Trim();
					// If the first space is unchanged after trimming, the token is dropped so the
					// loop still advances.
					if (count > 0 && temp1.IndexOf(" ") == count)
						temp1 = temp1.Substring(count + 1);
				}
			}

			return path;
		}

		/// <summary>
		/// Rejects a duration whose value times 1000 is infinite or NaN, including finite values
		/// that overflow, e.g. 1e38f * 1000.
		/// </summary>
		bool GetFloatValue(float tempFloat)
		{
			if (float.IsInfinity((tempFloat * 1000)))
				return false;
			else if (float.IsNegativeInfinity((tempFloat * 1000)))
				return false;
			else if (float.IsPositiveInfinity((tempFloat * 1000)))
				return false;
			else if (float.IsNaN((tempFloat * 1000)))
				return false;
			else
				return true;
		}

		/// <summary>
		/// Maps indent levels "1" to "5" to text-build level names; any other string gives "".
		/// </summary>
		string GetLevelAgainstIndentValue(string indentLevel)
		{
			string animateTextStyle = "";
			switch (indentLevel)
			{
				case "1":
					animateTextStyle = "msoAnimateTextByFirstLevel";
					break;
				case "2":
					animateTextStyle = "msoAnimateTextBySecondLevel";
					break;
				case "3":
					animateTextStyle = "msoAnimateTextByThirdLevel";
					break;
				case "4":
					animateTextStyle = "msoAnimateTextByFourthLevel";
					break;
				case "5":
					animateTextStyle = "msoAnimateTextByFifthLevel";
					break;
			}
			return animateTextStyle;
		}
		#region Methods Called from converter
		//Get specific animation for a shape depending on shape Id and line
		public ArrayList GetAnimation(Microsoft.Office.Interop.PowerPoint.Shape shapeObject, int lineNumber)
		{
			// Builds the same key forms as AnimationExtraction; lineNumber must be the paragraph
			// number used there, and SetAnimations must have run, or animationValue is null.
			string key = checkTypeForObject(shapeObject);
			bool addInMastSlideFromCustomAnim = false;
			ArrayList animationArray = null;

            //以下代码根据类型更改key的值
			if (key == "title")
			{
				key = shapeObject.Name + "_" + shapeObject.Id + "_" + lineNumber + "_title";
			}
			else if (key == "placeholder")
			{
				// Placeholders may also fall back to a "masterslide_" key when no direct entry
				// exists.
				addInMastSlideFromCustomAnim = true;
				key = shapeObject.Name + "_" + shapeObject.Id + "_" + lineNumber;
			}
			else
			{
				key = shapeObject.Name + "_" + shapeObject.Id + "_" + lineNumber;
			}
            //如果包含动画
			if (animationValue.Contains(key))
				animationArray = (ArrayList)animationValue[key];
			else if (addInMastSlideFromCustomAnim)
			{
				key = "masterslide_" + lineNumber;
				animationArray = (ArrayList)animationValue[key];
			}

			return animationArray;
		}

        /// <summary>
        /// Classifies a shape for keying: title placeholders give "title", subtitles and most shape
        /// types their Id, other placeholders "placeholder", a null shape "".
        /// </summary>
        private string checkTypeForObject(Microsoft.Office.Interop.PowerPoint.Shape tempObj)
        {
            string checkType = "";
            if (tempObj != null)
            {
                switch (tempObj.Type)
                {
                    case Microsoft.Office.Core.MsoShapeType.msoShapeTypeMixed:
                    case Microsoft.Office.Core.MsoShapeType.msoCallout:
                    case Microsoft.Office.Core.MsoShapeType.msoChart:
                    case Microsoft.Office.Core.MsoShapeType.msoFreeform:
                    case Microsoft.Office.Core.MsoShapeType.msoGroup:
                    case Microsoft.Office.Core.MsoShapeType.msoEmbeddedOLEObject:
                    case Microsoft.Office.Core.MsoShapeType.msoFormControl:
                    case Microsoft.Office.Core.MsoShapeType.msoLine:
                    case Microsoft.Office.Core.MsoShapeType.msoCanvas:
                    case Microsoft.Office.Core.MsoShapeType.msoDiagram:
                    case Microsoft.Office.Core.MsoShapeType.msoInk:
                    case Microsoft.Office.Core.MsoShapeType.msoIgxGraphic:
                    case Microsoft.Office.Core.MsoShapeType.msoAutoShape:
                        checkType = tempObj.Id.ToString();
                        break;
                    case Microsoft.Office.Core.MsoShapeType.msoTextBox:
                        checkType = tempObj.Id.ToString();
                        break;
                    case Microsoft.Office.Core.MsoShapeType.msoPlaceholder:
                        if (tempObj.PlaceholderFormat.Type == Microsoft.Office.Interop.PowerPoint.PpPlaceholderType.ppPlaceholderTitle)
                        {
                            checkType = "title";
                        }
                        else if (tempObj.PlaceholderFormat.Type == Microsoft.Office.Interop.PowerPoint.PpPlaceholderType.ppPlaceholderSubtitle)
                        {
                            checkType = tempObj.Id.ToString();
                        }
                        else
                        {
                            checkType = "placeholder";
                        }
                        break;
                    case Microsoft.Office.Core.MsoShapeType.msoPicture:
                        checkType = tempObj.Id.ToString();
                        break;
                    case Microsoft.Office.Core.MsoShapeType.msoMedia:
                        checkType = tempObj.Id.ToString();
                        break;
                    case Microsoft.Office.Core.MsoShapeType.msoTable:
                        checkType = tempObj.Id.ToString();
                        break;
                    case Microsoft.Office.Core.MsoShapeType.msoOLEControlObject:
                        checkType = tempObj.Id.ToString();
                        break;
                    default:
                        // Unlisted shape types return the text "null", which is non-empty, so
                        // their effects are still keyed by Name_Id_paragraph.
                        checkType = "null";
                        break;
                }
            }
            return checkType;
        }
		#endregion
	}
}
