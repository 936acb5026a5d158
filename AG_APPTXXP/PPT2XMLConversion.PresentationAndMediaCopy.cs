/*
 * Converts an open PowerPoint presentation into XML and copies the media its slides use out of an
 * HTML export of the deck. ProcessPresentation opens the main, web-display and optional
 * search-text and info writers, writes presentation attributes and thumbnails, calls
 * ProcessMultipleMasters and ProcessSlide, then closes every writer. Web-display questions 2 to 4
 * are written only after the slides, so they read flags that CopyNSaveMedia sets, such as
 * bUseNarrations and bUseLinkedFiles. The copy methods find a shape's markup in the slide HTML
 * held in sSlideHTML by its "_x0000_s" id and read paths and parameters at fixed character
 * offsets. They copy each file to a name built from mediatype and m_CtrMedia.
 */
using System;


using IO = System.IO;
using PPT = Microsoft.Office.Interop.PowerPoint;


namespace WelteVan.CM.Rebuild.Flash.PPT2XMLXP
{
	public partial class PPT2XMLConversion
	{
		/// <summary>
		/// Each writer opened here must be closed further down under the same flag, because the
		/// flags decide whether a writer gets a start document at all.
		/// </summary>
		private void ProcessPresentation()
		{
			m_XmlWriter.WriteStartDocument();

			m_XmlWriterWeb.WriteStartDocument();
			if (boolCompileSearchText)
			{
				m_XmlWriterText.WriteStartDocument();
				m_XmlWriterText.WriteStartElement("content");
				m_XmlWriterText.WriteAttributeString("meta", "rensaLio,PowerPoint to Flash SDK");
			}
			
			if (boolCompileInfoXML)
			{
				m_XmlWriterInfo.WriteStartDocument();
				m_XmlWriterInfo.WriteStartElement("slides");
			}

			m_XmlWriterWeb.WriteStartElement("webDisplay");
			// The count is fixed at 4. Question 1 is written now, and questions 2 to 4 are written
			// at the end once media processing has decided their flags.
			m_XmlWriterWeb.WriteAttributeString("questionCount", "4");

			m_XmlWriterWeb.WriteStartElement("question");
			m_XmlWriterWeb.WriteAttributeString("qID", "1");
			m_XmlWriterWeb.WriteAttributeString("text", "Do you want slide advancement only through mouse");
			m_XmlWriterWeb.WriteAttributeString("display", "T");
			m_XmlWriterWeb.WriteEndElement();

			m_XmlWriter.WriteStartElement("presentation");

			m_SlideCount = m_PPTPresentation.Slides.Count;

			// With a slide selection, slidecount is the smaller of the selection length and the
			// deck size. For example, 3 selected of 10 slides gives 3, and 12 entries for 10
			// slides gives 10. If reading the length throws, for example on a null array, the full
			// deck count is written.
			if (bChkForSlides)
			{
				try
				{
					if ((intSlidesToProcess.Length) < m_SlideCount)
						m_XmlWriter.WriteAttributeString("slidecount", (intSlidesToProcess.Length).ToString());
					else
						m_XmlWriter.WriteAttributeString("slidecount", m_SlideCount.ToString());
				}
				catch
				{
					m_XmlWriter.WriteAttributeString("slidecount", m_SlideCount.ToString());
				}
			}
			else
				m_XmlWriter.WriteAttributeString("slidecount", m_SlideCount.ToString());

			String smpText = m_PPTPresentation.SlideMaster.HeadersFooters.Footer.Text;
			m_XmlWriter.WriteAttributeString("slidewidth", m_PPTPresentation.PageSetup.SlideWidth.ToString());
			m_XmlWriter.WriteAttributeString("slideheight", m_PPTPresentation.PageSetup.SlideHeight.ToString());
			m_XmlWriter.WriteAttributeString("slideorientation", m_PPTPresentation.PageSetup.SlideOrientation.ToString());
			m_XmlWriter.WriteAttributeString("slidesize", m_PPTPresentation.PageSetup.SlideSize.ToString());

			// The fonts report goes to conversionReportFilePath when it is not blank. Otherwise it
			// goes to ConversionReport.txt in PPT2XMLPath's folder, taken up to and including the
			// last backslash, so "C:\out\deck.xml" gives "C:\out\ConversionReport.txt". Thread
			// aborts are rethrown, and other errors are only logged.
			try
			{
				PPT2XMLconvertionLibrary t = new PPT2XMLconvertionLibrary();

				if (conversionReportFilePath.Trim().Length > 0)
					t.writeFontsFile(m_PPTPresentation, conversionReportFilePath, PPTFilePath.ToString(), false);
				else
					t.writeFontsFile(m_PPTPresentation, PPT2XMLPath.Substring(0, PPT2XMLPath.LastIndexOf("\\") + 1) + "ConversionReport.txt", PPTFilePath.ToString(), false);
			}
			catch (System.Threading.ThreadAbortException)
			{
				throw;
			}
			catch (Exception ex)
			{
				writeLogFileObject.WriteLog(logFilePath, "Process action settings " + ex.ToString(), "EC_978");
				
				
			}

			if (htThumbnails4As != null)
				if (htThumbnails4As.Count > 0)
				{
					
					// ShapeCnt is the 1-based position in processing order, not the slide number.
					// A selection {4, 7} passes slide 4 with 1 and slide 7 with 2.
					if (bChkForSlides)
					{
						for (int n = 0; n < intSlidesToProcess.Length; n++)
						{
							int sNo = intSlidesToProcess[n];
							int ShapeCnt = n + 1;
							PPT.Slide slide1 = m_PPTPresentation.Slides.Item(sNo);

							CreateThumbnailsForAStream(htThumbnails4As, ShapeCnt, slide1);
						}
					}
					else 
					{
						
						// Any exception here is swallowed, which ends thumbnail creation for the
						// remaining slides.
						try
						{
							int ShapeCnt = 1;
							foreach (PPT.Slide slide in m_PPTPresentation.Slides)
							{
								CreateThumbnailsForAStream(htThumbnails4As, ShapeCnt, slide);
								ShapeCnt++;
							}
						}
						catch
						{ }
					}
				}
			ProcessMultipleMasters();
			ProcessSlide();


			// The report is written again after all slides are processed. Here only thread aborts
			// are caught, so any other error propagates out of ProcessPresentation before the
			// writers are closed.
			try
			{
				PPT2XMLconvertionLibrary t = new PPT2XMLconvertionLibrary();
				if (conversionReportFilePath.Trim().Length > 0)
					t.writeFontsFile(m_PPTPresentation, conversionReportFilePath, PPTFilePath.ToString(), false);
				else
					t.writeFontsFile(m_PPTPresentation, PPT2XMLPath.Substring(0, PPT2XMLPath.LastIndexOf("\\") + 1) + "ConversionReport.txt", PPTFilePath.ToString(), false);
			}
			catch (System.Threading.ThreadAbortException)
			{
				throw;
			}

			// Each writer's root element is closed before its document is ended: presentation,
			// content and slides respectively.
			m_XmlWriter.WriteEndElement();
			m_XmlWriter.WriteEndDocument();
			if (boolCompileSearchText)
			{
				m_XmlWriterText.WriteEndElement();
				m_XmlWriterText.WriteEndDocument();
			}
			if (boolCompileInfoXML)
			{
				m_XmlWriterInfo.WriteEndElement();
				m_XmlWriterInfo.WriteEndDocument();
			}
			m_XmlWriterWeb.WriteStartElement("question");
			m_XmlWriterWeb.WriteAttributeString("qID", "2");
			m_XmlWriterWeb.WriteAttributeString("text", "Do you want to use Rehearse Timings");

			// bUseRTimings is only read here, so it must be set before this method runs.
			if (bUseRTimings)
				m_XmlWriterWeb.WriteAttributeString("display", "T");
			else
				m_XmlWriterWeb.WriteAttributeString("display", "F");
			m_XmlWriterWeb.WriteEndElement();

			m_XmlWriterWeb.WriteStartElement("question");
			m_XmlWriterWeb.WriteAttributeString("qID", "3");
			m_XmlWriterWeb.WriteAttributeString("text", "Do you want to include Narrations");
			if (bUseNarrations)
				m_XmlWriterWeb.WriteAttributeString("display", "T");
			else
				m_XmlWriterWeb.WriteAttributeString("display", "F");
			m_XmlWriterWeb.WriteEndElement();

			m_XmlWriterWeb.WriteStartElement("question");
			m_XmlWriterWeb.WriteAttributeString("qID", "4");
			m_XmlWriterWeb.WriteAttributeString("text", "Do you want to upload Linked Files");
			if (bUseLinkedFiles)
			{
				m_XmlWriterWeb.WriteAttributeString("display", "T");

				// Entries are read from index 1 to m_CtrMedia inclusive, matching the slots
				// CopyNSaveMedia fills at index m_CtrMedia for linked media. The array must
				// therefore hold at least m_CtrMedia + 1 elements.
				for (int i = 1; i <= m_CtrMedia; i++)
				{
					m_XmlWriterWeb.WriteStartElement("LinkFile");
					m_XmlWriterWeb.WriteAttributeString("fID", i.ToString());
					m_XmlWriterWeb.WriteAttributeString("fileName", sLinkedFiles[i]);
					m_XmlWriterWeb.WriteEndElement();
				} 
			}
			else
				m_XmlWriterWeb.WriteAttributeString("display", "F");

			// The first end closes question 4 and the second closes webDisplay.
			m_XmlWriterWeb.WriteEndElement();
			m_XmlWriterWeb.WriteEndElement();

			m_XmlWriterWeb.WriteEndDocument();
		}

		//*******************************************************************************************

		//To open the HTML File as string
		private string OpenHTMLFile(int SlideID, string slideName)
		{
			string strContent;
			// The number is read from character 5 onward wherever "Slide" occurs, so the name must
			// begin with "Slide" and end in digits. "Slide12" gives 12, and any other text after
			// "Slide" makes Int32.Parse throw.
			int SlideIDIndex = slideName.IndexOf("Slide");

			if (SlideIDIndex != -1)//To correct the Slide id.
				SlideID = Int32.Parse(slideName.Substring(5));

			// The first subfolder whose name starts with strSaveAsHTMLFolderName replaces that
			// field with the full folder name. Later calls, and the copy methods that build paths
			// from it, then use the real export folder.
			string[] strFolders = System.IO.Directory.GetDirectories(m_PPT2XMLFolderPath);

			if (strFolders.Length > 0)
			{
				for (int i = 0; i <= strFolders.Length - 1; i++)
				{
					string strFldrName = IO.Path.GetFileName(strFolders[i]);
					if (strFldrName.StartsWith(strSaveAsHTMLFolderName))
					{

						strSaveAsHTMLFolderName = strFldrName;
						break;
					}
				}
			}

			// The "0000" format pads the number to four digits, so slide 12 opens slide0012.html.
			// File.OpenText throws when that file is missing, and nothing here catches it.
			string file = m_PPT2XMLFolderPath + "\\" + strSaveAsHTMLFolderName + "\\slide" + SlideID.ToString("0000") + ".html";

			if (boolMediaLog)
				writeLogFileObject.WriteLog(logFilePath, "Open Html : " + file + Environment.NewLine, "F1");

			IO.StreamReader objStreamReader = IO.File.OpenText(m_PPT2XMLFolderPath + "\\" + strSaveAsHTMLFolderName + "\\slide" + SlideID.ToString("0000") + ".html");

			strContent = objStreamReader.ReadToEnd();
			
			if (boolMediaLog)
				writeLogFileObject.WriteLog(logFilePath, "Open Html : " + strContent + Environment.NewLine, "F2");
			objStreamReader.Close();
			objStreamReader = null;

			return strContent;
		}

		private string CopyNSaveAnimMedia(string sName)
		{
			string rPath = "";
			// The "-1" sentinel makes the check below true on every call, so the slide HTML is
			// reloaded each time.
			sSlideHTML = "-1";

			// The deck is exported as HTML only when PPTHtmlName does not exist yet, so a single
			// export serves every slide.
			if (!IO.File.Exists(PPTHtmlName))
			{
				m_PPTPresentation.SaveAs(PPTHtmlName, PPT.PpSaveAsFileType.ppSaveAsHTML, Microsoft.Office.Core.MsoTriState.msoFalse);
			}

			if (sSlideHTML == "-1")
			{
				sSlideHTML = OpenHTMLFile(m_PPTSlide.SlideIndex, m_PPTSlide.Name);

			}



			string strStartTag, sHtmlCode;
			string sPath = "";
			strStartTag = "name=\"" + sName;
			// Line breaks are removed so a tag split across lines in the export still matches the
			// search strings.
			sSlideHTML = sSlideHTML.Replace("\r\n", "");
			int sIndex = sSlideHTML.IndexOf(strStartTag);
			if (sIndex != -1)
			{
				sHtmlCode = sSlideHTML.Substring(sIndex);
				sIndex = sHtmlCode.IndexOf("href=");
				if (sIndex != -1)
				{
					sHtmlCode = sHtmlCode.Substring(sIndex);
					sIndex = sHtmlCode.IndexOf("/>");
					// Skipping 6 characters drops `href="`, and the length drops the closing quote
					// before "/>". For `href="a.wav"/>`, "/>" is at 12, so Substring(6, 5) gives
					// "a.wav". This assumes no space before "/>".
					rPath = sHtmlCode.Substring(6, sIndex - 7);

					sPath = m_MediaPath + "\\" + sName;

					try
					{
						// The copy overwrites any existing file. When the name or href is not
						// found, sPath stays empty and nothing is copied.
						IO.File.Copy(@m_PPT2XMLFolderPath + "\\" + strSaveAsHTMLFolderName + "\\" + rPath, sPath, true);
					}
					catch
					{
						writeLogFileObject.WriteLog(logFilePath, "Unable to copy " + m_PPT2XMLFolderPath + "\\" + strSaveAsHTMLFolderName + "\\" + rPath + " to " + sPath, "EC_CopMed");
					}
				}
			}
			// sSlideHTML is reset to the sentinel, so the other copy methods that search it find
			// no shape until it is reloaded.
			sSlideHTML = "-1";
			return sPath;
		}

		/// <summary>
		/// Finds the shape's markup in sSlideHTML, reads the Movie, Play and Loop parameters of its
		/// embedded object, and copies the movie file into m_MediaPath. It returns an empty path
		/// when the shape or its "v:shapes=" marker is absent.
		/// </summary>
		private string CopyNSaveSWF(bool Embedded, int ShapeID, string mediatype, out string Play, out string Loop, out string sourceFileName)
		{
			string strCopiedPath = "";
			string SourceFile = "";
			string rPath = "";
			sourceFileName = "";
			Play = "";
			Loop = "";

			string vShapeID = "<v:shape id=\"_x0000_s" + ShapeID.ToString();
			int sIndex = sSlideHTML.IndexOf(vShapeID);

			if (sIndex != -1)
			{
				try
				{

					string sHtmlCode = sSlideHTML.Substring(sIndex);
					sIndex = sHtmlCode.IndexOf("\r\n");
					// Runs of three and then two spaces are collapsed, so the single-spaced
					// parameter strings below still match. Runs longer than that can remain.
					sHtmlCode = sHtmlCode.Replace("\r\n", "");
					sHtmlCode = sHtmlCode.Replace("   ", " ");
					sHtmlCode = sHtmlCode.Replace("  ", " ");

					sIndex = sHtmlCode.IndexOf("v:shapes=");
					
					if (sIndex != -1)
					{
						sHtmlCode = sHtmlCode.Substring(sIndex);
						sIndex = sHtmlCode.IndexOf("param name=Movie value=\"");
						if (sIndex != -1)
						{
							// 24 is the length of `param name=Movie value="`. The file path runs
							// from there to the next quote.
							SourceFile = sHtmlCode.Substring(sIndex + 24, sHtmlCode.IndexOf("\"", sIndex + 24) - sIndex - 24);
							sourceFileName = SourceFile;
							
						}

						sIndex = sHtmlCode.IndexOf("param name=Play value=");
						if(sIndex!= -1)
							Play = sHtmlCode.Substring(sIndex + 22, sHtmlCode.IndexOf(">", sIndex + 22) - sIndex - 22);

						sIndex = sHtmlCode.IndexOf("param name=Loop value=");
						if(sIndex != -1)
							Loop = sHtmlCode.Substring(sIndex + 22, sHtmlCode.IndexOf(">", sIndex + 22) - sIndex - 22);					
						
						// The destination is mediatype plus the counter plus the source extension.
						// Type "swf", counter 3 and source "intro.swf" give "swf3.swf", or just
						// "swf3" when the source has no dot.
						rPath = m_MediaPath + "\\" + mediatype + m_CtrMedia + (SourceFile.LastIndexOf(".") != -1 ? SourceFile.Substring(SourceFile.LastIndexOf(".")) : "");

						try
						{
							// This copy does not overwrite, so an existing destination fails and
							// is only logged. rPath is returned whether or not the copy succeeds.
							IO.File.Copy(SourceFile, rPath);
						}
						catch (Exception ex)
						{
							writeLogFileObject.WriteLog(logFilePath, "Process action settings " + ex.ToString(), "EC_1271");
						}

					}
				}
				catch (System.Threading.ThreadAbortException)
				{
					throw;
				}
				catch (Exception)
				{
				}
			}
			return rPath;
		}

		private string CopyNSaveMediaSearchMedia(bool Embedded, int ShapeID, string mediatype, out string sSourceFileName)
		{
			string strStartTag, SourceFile = "";
			string rPath = "";
			int sIndex;
			string sHtmlCode = "";
			sSourceFileName = "";
			string sHtmlCodeLower = "";
			bool iis=false;

			strStartTag = "<v:shape id=\"_x0000_s" + ShapeID.ToString();
			sIndex = sSlideHTML.IndexOf(strStartTag);
			// When no v:shape with this id exists, the o:spid attribute is used to locate the
			// shape.
			if (sIndex == -1)
				sIndex = sSlideHTML.IndexOf("o:spid=\"_x0000_s" + ShapeID.ToString());

			if (sIndex != -1)
			{
				sHtmlCodeLower = sSlideHTML.Substring(sIndex);
				sHtmlCode = sHtmlCodeLower;
				if (mediatype.Equals("movie"))
				{
					sIndex = sHtmlCode.IndexOf("<param name=FileName value=");
					if (sIndex != -1)
					{
						sHtmlCode = sHtmlCode.Substring(sIndex);

						// 27 is the length of "<param name=FileName value=". The lowercased value
						// runs to the next ">".
						sHtmlCode = sHtmlCode.Substring(27, sHtmlCode.IndexOf(">") - 27);
						sSourceFileName = sHtmlCode.ToLower();
					}
				}
				else
				{
					sIndex = sHtmlCode.IndexOf("javascript:PlaySound('");
					if (sIndex != -1)
					{
						sHtmlCode = sHtmlCode.Substring(sIndex);

						// For sound, the name is the text between the first quote after
						// PlaySound(' and the following "',".
						sHtmlCode = sHtmlCode.Substring(sHtmlCode.IndexOf("'") + 1, sHtmlCode.IndexOf("',") - (sHtmlCode.IndexOf("'") + 1));
						sSourceFileName = sHtmlCode.ToLower();
					}
				}
				// Everything after this point reads only the shape's own markup, up to its first
				// "</v:shape>", so attributes of later shapes are not picked up.
				sIndex = sHtmlCodeLower.IndexOf("</v:shape>");
				if (sIndex != -1)
				{
					sHtmlCodeLower = sHtmlCodeLower.Substring(0, sIndex);
					sHtmlCode = sHtmlCodeLower.ToLower();
					sIndex = sHtmlCode.IndexOf("isnarration=\"t\"");


					if (sIndex != -1) iis = true; else iis = false;
					//Animation value for the Media
					sIndex = sHtmlCodeLower.IndexOf("<p:animation number=\"");
					sIndex = sHtmlCodeLower.IndexOf("length=\"");
					// Embedded media return the href from the export as the path, without copying.
					// Linked media are copied from the shape's sound or link source into
					// m_MediaPath.
					if (Embedded)
					{
						sIndex = sHtmlCodeLower.IndexOf("href=\"");
						if (sIndex != -1)
						{
							SourceFile = sHtmlCodeLower.Substring(sIndex + 6, sHtmlCodeLower.IndexOf("\"", sIndex + 6) - sIndex - 6);
							rPath = SourceFile;


						}
					}
					else
					{
						if (mediatype.Equals("audio"))
							SourceFile = m_PPTShape.SoundFormat.SourceFullName;
						else
							SourceFile = m_PPTShape.LinkFormat.SourceFullName;

						rPath = m_MediaPath + "\\" + mediatype + m_CtrMedia + (SourceFile.LastIndexOf(".") != -1 ? SourceFile.Substring(SourceFile.LastIndexOf(".")) : "");

						try
						{
							IO.File.Copy(SourceFile, rPath);
						}
						catch (Exception ex)
						{
							writeLogFileObject.WriteLog(logFilePath, "Process action settings " + ex.ToString(), "EC_1382");					}
					}
				}
			}
			return rPath;
		}

		/// <summary>
		/// AnimNo stays -1 and AnimDuration 0 when no animation data is found. When the shape is
		/// missing, the returned path is empty.
		/// </summary>
		private string CopyNSaveMedia(bool Embedded, int ShapeID, out long AnimNo, out long AnimDuration, string mediatype, out string sSourceFileName)
		{
			long sAnimStart = -1;
			long sAnimDuration = 0;
			string strStartTag, strShape;
			string SourceFile = "";
			string rPath = "";
			sSourceFileName = "";
			int sIndex;
			string sHtmlCodeLower = "";
			bool iis = false;

			strStartTag = "<v:shape id=\"_x0000_s" + ShapeID.ToString();
			sIndex = sSlideHTML.IndexOf(strStartTag);
			if (sIndex == -1)
				sIndex = sSlideHTML.IndexOf("o:spid=\"_x0000_s" + ShapeID.ToString());
			
			if (sIndex != -1)
			{
				
				strShape = sSlideHTML.Substring(sIndex);
				sIndex = strShape.IndexOf("</v:shape>");
				if (sIndex != -1)
				{
					strShape = strShape.Substring(0, sIndex);
					//////////////////////narration tag /////////////////////////////////
					sHtmlCodeLower = strShape.ToLower();
					sIndex = sHtmlCodeLower.IndexOf("isnarration=\"t\"");


					if (sIndex != -1) iis = true; else iis = false;
					
					//Animation value for the Media
					sIndex = strShape.IndexOf("<p:animation number=\"");
					if(sIndex!= -1)
						sAnimStart = System.Convert.ToInt64(strShape.Substring(sIndex + 21, strShape.IndexOf("\"", sIndex + 21) - sIndex - 21));
					sIndex = strShape.IndexOf("length=\"");
					if(sIndex != -1)
						sAnimDuration = System.Convert.ToInt64(strShape.Substring(sIndex + 8, strShape.IndexOf("\"", sIndex + 8) - sIndex - 8));

					if (Embedded)
					{
						sIndex = strShape.IndexOf("href=\"");
						if(sIndex != -1)
							SourceFile = strShape.Substring(sIndex + 6, strShape.IndexOf("\"", sIndex + 6) - sIndex - 6);
					}
					else
					{
						if (mediatype.Equals("audio"))
							SourceFile = m_PPTShape.SoundFormat.SourceFullName;
						else
							SourceFile = m_PPTShape.LinkFormat.SourceFullName;
					}
				
				}
				if (boolMediaLog)
					writeLogFileObject.WriteLog(logFilePath, "SourceFullName : " + SourceFile + Environment.NewLine, "EC_1458");

				 // The destination folder here is m_PPT2XMLPathMedia, not m_MediaPath. m_CtrMedia
				 // is not advanced in this method, so repeated calls with the same counter target
				 // the same name.
				 rPath = m_PPT2XMLPathMedia + "\\" + mediatype + m_CtrMedia + (SourceFile.LastIndexOf(".") != -1 ? SourceFile.Substring(SourceFile.LastIndexOf(".")) : "");

				if (boolMediaLog)
				{
					writeLogFileObject.WriteLog(logFilePath, "SourceFullName : " + rPath + Environment.NewLine, "EC_1469");
					writeLogFileObject.WriteLog(logFilePath, " Copying file : " + m_PPT2XMLFolderPath + "\\" + strSaveAsHTMLFolderName + "\\" + SourceFile + " To " + rPath, "EC_1470");
				}
				if(Embedded)
				{
					try
					{
						// An embedded source path is relative to the HTML export folder, so it is
						// joined with that folder before copying.
						IO.File.Copy(@m_PPT2XMLFolderPath + "\\" + strSaveAsHTMLFolderName + "\\" + SourceFile, rPath);
					}
					catch (System.Threading.ThreadAbortException)
					{
						throw;
					}
					catch (Exception ex)
					{
						writeLogFileObject.WriteLog(logFilePath, ex.ToString(), "EC_1484");					
					}
				}
				else
				{
					// Logging has its own try block, so a logging failure does not prevent the
					// copy below.
					try
					{
						writeLogFileObject.WriteLog(logFilePath, "SOURCE PATH : " + SourceFile, "EC_@A1"); 
						writeLogFileObject.WriteLog(logFilePath, "DESTINATION PATH :" + rPath, "EC_@A2"); 
					}
					catch
					{
					}
					try
					{
						IO.File.Copy(SourceFile, rPath);
					}
					catch (System.Threading.ThreadAbortException)
					{
						throw;
					}
					catch (Exception ex)
					{
						writeLogFileObject.WriteLog(logFilePath, ex.ToString(), "EC_1499");
					}
				}
				AnimNo = sAnimStart;//Video start time
				AnimDuration = sAnimDuration;//Video length
				
				// Any linked media switches on the LinkFile listing in ProcessPresentation. Its
				// "source --> destination" text is stored at slot m_CtrMedia.
				if (!Embedded)
					bUseLinkedFiles = true;
				if (iis == true)
				{
					bUseNarrations = true;
					AnimNo = sAnimStart;//Video start time
					AnimDuration = sAnimDuration;//Video length
					if (!Embedded)
						sLinkedFiles[m_CtrMedia] = SourceFile + " --> " + rPath;
					// Narration results carry a "NAR" prefix, for example "NAR" plus
					// "...\audio2.wav", so callers must strip it before using the path.
					return "NAR" + rPath;
				}
				else
				{
					if (!Embedded)
						sLinkedFiles[m_CtrMedia] = SourceFile + " --> " + rPath;
				}
			}
			AnimNo = sAnimStart;//Video start time
			AnimDuration = sAnimDuration;//Video length
			return rPath;
		}

		//generate sequence in CM 9 structure
		private void ShapeSequencesName(string ShapeName, bool IsShapeText, int ParagraphNo)
		{
			int indexInd = 0;

			// Rows whose column 0 equals ShapeName produce an animation element, except when the
			// shape is text or when the row's index (column 9) equals the last one written.
			// Indexes 1, 1, 2 give two elements, and 1, 2, 1 give three. Because indexInd starts
			// at 0, rows with index 0 are never written.
			for (int j = 0; j <= aSeq.GetUpperBound(0); j++)
			{
				if (aSeq[j, 0].Equals(ShapeName.ToString()) && (!IsShapeText) && indexInd != Convert.ToInt32(aSeq[j, 9]))
				{
					indexInd = Convert.ToInt32(aSeq[j, 9]);

					m_XmlWriter.WriteStartElement("animation");
					m_XmlWriter.WriteAttributeString("index", aSeq[j, 9]);
					m_XmlWriter.WriteAttributeString("rIndex", aSeq[j, 29]);
					m_XmlWriter.WriteAttributeString("exit", aSeq[j, 10]);

					m_XmlWriter.WriteElementString("effecttype", aSeq[j, 1]);
					m_XmlWriter.WriteElementString("advancemode", aSeq[j, 2]);
					m_XmlWriter.WriteElementString("starttime", Convert.ToString(Convert.ToDouble(aSeq[j, 3]) * 1000));
					if (useNormalTiming)
					{
						m_XmlWriter.WriteElementString("rstarttime", Convert.ToString(Convert.ToDouble(aSeq[j, 3]) * 1000));
					}
					else
					{
						m_XmlWriter.WriteElementString("rstarttime", Convert.ToString(Convert.ToDouble(aSeq[j, 26]) * 1000));
					}

					string dDurn;
					dDurn = Convert.ToString(Convert.ToDouble(aSeq[j, 4]) * 1000);
					// A duration whose string form uses exponent notation is written in that form
					// as is.
					if (dDurn.IndexOf("E") == -1)
						m_XmlWriter.WriteElementString("duration", Convert.ToString((Convert.ToDouble(aSeq[j, 4])) * 1000));
					else
						m_XmlWriter.WriteElementString("duration", dDurn);

					m_XmlWriter.WriteElementString("repeatcount", aSeq[j, 5]);
					m_XmlWriter.WriteElementString("visible", aSeq[j, 8]);
					dDurn = Convert.ToString(Convert.ToDouble(aSeq[j, 6]) * 1000);
					// An end time in exponent form is replaced by 1000. In the non-normal timing
					// branch, rend comes from column 27 instead of column 6.
					if (dDurn.IndexOf("E") == -1)
						m_XmlWriter.WriteElementString("end", Convert.ToString(Convert.ToDouble(aSeq[j, 6]) * 1000));
					else
						m_XmlWriter.WriteElementString("end", "1000");
					if (useNormalTiming)
					{
						if (dDurn.IndexOf("E") == -1)
							m_XmlWriter.WriteElementString("rend", Convert.ToString(Convert.ToDouble(aSeq[j, 6]) * 1000));
						else
							m_XmlWriter.WriteElementString("rend", "1000");
					}
					else
					{
						m_XmlWriter.WriteElementString("rend", Convert.ToString(Convert.ToDouble(aSeq[j, 27]) * 1000));
					}
					m_XmlWriter.WriteStartElement("EffectInfo");
					m_XmlWriter.WriteAttributeString("aftereffect", aSeq[j, 11]);
					m_XmlWriter.WriteAttributeString("animatebkgrnd", aSeq[j, 12]);
					m_XmlWriter.WriteAttributeString("animatetextinrev", aSeq[j, 13]);
					m_XmlWriter.WriteAttributeString("charteffectlevel", aSeq[j, 14]);
					m_XmlWriter.WriteAttributeString("soundeffectname", aSeq[j, 15]);
					m_XmlWriter.WriteAttributeString("textuniteffect", aSeq[j, 16]);					
					m_XmlWriter.WriteEndElement();

					m_XmlWriter.WriteStartElement("effectparams");
					m_XmlWriter.WriteAttributeString("amount", aSeq[j, 17]);
					m_XmlWriter.WriteAttributeString("dimcolor", aSeq[j, 28]);
					m_XmlWriter.WriteAttributeString("color2", aSeq[j, 18]);
					m_XmlWriter.WriteAttributeString("direction", aSeq[j, 19]);
					m_XmlWriter.WriteAttributeString("newfont", aSeq[j, 20]);
					m_XmlWriter.WriteAttributeString("size", aSeq[j, 21]);
					// The path and GSBy attributes are left out entirely when their columns are
					// empty.
					if (!aSeq[j, 22].Equals(""))
						m_XmlWriter.WriteAttributeString("path", aSeq[j, 22]);
					if (!aSeq[j, 23].Equals(""))
						m_XmlWriter.WriteAttributeString("GSByX", aSeq[j, 23]);
					if (!aSeq[j, 24].Equals(""))
						m_XmlWriter.WriteAttributeString("GSByY", aSeq[j, 24]);
					m_XmlWriter.WriteEndElement();
					
					m_XmlWriter.WriteEndElement();
				}
			}
		}
	}
}
