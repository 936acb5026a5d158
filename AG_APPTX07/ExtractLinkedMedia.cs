using System;
using Microsoft.Office.Interop.PowerPoint;
using System.Text;
using System.IO;
using System.Collections;



using System.Windows.Forms;
using office = Microsoft.Office.Interop.PowerPoint;
using ppt = Microsoft.Office.Interop.PowerPoint;
using System.Xml;

namespace PRIRIRIO.PPT2XML
{
	#region Extract Linked PPT shape Media

	/// <summary>
	/// Represents the ExtractLinkedMedia class that is used to extract linked media of video and audio clips from powerpoint files
	/// </summary>
	public class ExtractLinkedMedia
	{
		private string mediaFileName;
		private string linkedMediaXml;
		private string MediaFolder;
		private string pptFileName;
		string directorySeparatorCharacter;

		private Microsoft.Office.Interop.PowerPoint.Application objPPTApp = null;
		private Microsoft.Office.Interop.PowerPoint.Presentation objPresentation = null;
		
		private StringBuilder sbExceptionText;

		/// <summary>
		/// Indicates the current slide number which is being processed
		/// </summary>
		private int currentSlideCount;

		/// <summary>
		/// Default constructor of the ExtractLinkedMedia class
		/// </summary>
		public ExtractLinkedMedia()
		{
			pptFileName = string.Empty;
			mediaFileName = "media.xml";
			linkedMediaXml = string.Empty;
			MediaFolder = string.Empty;
			directorySeparatorCharacter = System.IO.Path.DirectorySeparatorChar.ToString();
			this.objPPTApp = null;
			this.objPresentation = null;
			sbExceptionText = new StringBuilder();
		}

		/// <summary>
		/// This method opens the current presentation for further conversion
		/// information
		/// </summary>
		/// <param name="pptFilePath">Represents the ppt file path to open</param>
		/// <param name="MediaFolderPath">Represents the folder where the media needs to be stored</param>		
		private void OpenPresentation(string pptFilePath,string MediaFolderPath)
		{
			sbExceptionText.Append("Call received to extract media for "+pptFilePath+Environment.NewLine+" and MediaFolderPath = "+MediaFolderPath);
			if(File.Exists(pptFilePath))
			{
				objPPTApp = new Microsoft.Office.Interop.PowerPoint.ApplicationClass();
				objPPTApp.DisplayAlerts = Microsoft.Office.Interop.PowerPoint.PpAlertLevel.ppAlertsNone;
				this.objPresentation = objPPTApp.Presentations.Open2007(pptFilePath, Microsoft.Office.Core.MsoTriState.msoTrue,
				Microsoft.Office.Core.MsoTriState.msoTrue, Microsoft.Office.Core.MsoTriState.msoFalse,
				Microsoft.Office.Core.MsoTriState.msoFalse);

				if(MediaFolderPath.Length > 0)
					//media will be copied to this folder
					MediaFolder = MediaFolderPath;
				else
					MediaFolder = pptFilePath.Substring(0,pptFilePath.LastIndexOf(directorySeparatorCharacter)+1)+Path.GetFileNameWithoutExtension(pptFilePath)+"LM";
					
				
				if(!Directory.Exists(MediaFolder))
					Directory.CreateDirectory(MediaFolder);
			}
		}

		/// <summary>
		/// This method parses and retrieves media related information from the
		/// presentation
		/// </summary>
		private void ProcessSlides()
		{
			try
			{
				//Fetch slide count
				int iSlideCount = this.objPresentation.Slides.Count;

				//Iterate through all slides
				for(short i=1;i<=iSlideCount;i++)
				{
					//Set the current slide count
					currentSlideCount = i;

					//Get current slide
					Slide currentSlide = this.objPresentation.Slides[currentSlideCount];

					//Fetch shape count
					int itempShapeCount=currentSlide.Shapes.Count;

					//Check if shape count is greater than 0
					if(itempShapeCount>0)
					{
						//Iterate through all the shapes
						for(int j=1;j<=itempShapeCount;j++)
						{
							//Get each shape
							Microsoft.Office.Interop.PowerPoint.Shape tempShape=currentSlide.Shapes[j];

							string sourceFilePath;
							string targetFilePath;

							//Check the type of shape
							switch(tempShape.Type)
							{
								//Check if the shape is a media
								case Microsoft.Office.Core.MsoShapeType.msoMedia:
									//Check if the shape is a media shape
									if((tempShape.MediaType == PpMediaType.ppMediaTypeSound) || (tempShape.MediaType == PpMediaType.ppMediaTypeMovie))
									{
										//if of type audio
										if(tempShape.MediaType == PpMediaType.ppMediaTypeSound)
										{
											if(tempShape.SoundFormat.Type == PpSoundFormatType.ppSoundFormatCDAudio)
											{
												sbExceptionText.Append("MEDIA TYPE = CD-Audio");
											}
											else
											{
												sbExceptionText.Append("SOURCE PATH = "+tempShape.SoundFormat.SourceFullName);

												//Construct the source file including the path
												sourceFilePath = tempShape.SoundFormat.SourceFullName;

												//Construct the target path
												targetFilePath= Convert.ToString(MediaFolder+System.IO.Path.DirectorySeparatorChar+"Slide"+currentSlideCount+"_"+tempShape.Name.Replace(" ", "").Replace("[", "").Replace("]", "")+tempShape.Id.ToString()+Path.GetExtension(sourceFilePath));

												//Check if the file exists
												if(File.Exists(sourceFilePath))
												{
													//Copy the file
													File.Copy(sourceFilePath,targetFilePath,true);
													try
													{
														//set the file attribute in the destination to a normal file
														File.SetAttributes(targetFilePath,FileAttributes.Normal);
													}
													catch{}

													//Add the element
													AddElement("Slide"+currentSlideCount+"_"+tempShape.Name.Replace(" ", "").Replace("[", "").Replace("]", "")+tempShape.Id.ToString(), sourceFilePath);
												}
											}
										}

										//if of type video
										else if(tempShape.MediaType == PpMediaType.ppMediaTypeMovie)
										{
											sbExceptionText.Append("SOURCE PATH = "+tempShape.LinkFormat.SourceFullName);

											//Construct the source file including the path
											sourceFilePath = tempShape.LinkFormat.SourceFullName;

											//Construct the target path
											targetFilePath= Convert.ToString(MediaFolder+System.IO.Path.DirectorySeparatorChar+"Slide"+currentSlideCount+"_"+tempShape.Name.Replace(" ", "").Replace("[", "").Replace("]", "")+tempShape.Id.ToString()+Path.GetExtension(sourceFilePath));

											//Check if the file exists
											if(File.Exists(sourceFilePath))
											{
												//Copy the file
												File.Copy(sourceFilePath,targetFilePath,true);

												try
												{
													//set the file attribute in the destination to a normal file
													File.SetAttributes(targetFilePath,FileAttributes.Normal);
												}
												catch{}

												//Add the element
												AddElement("Slide"+currentSlideCount+"_"+tempShape.Name.Replace(" ", "").Replace("[", "").Replace("]", "")+tempShape.Id.ToString(), sourceFilePath);
											}
										}
									}
									
									break;
							}
						}
					}
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}

		}

		
		/// <summary>
		/// This method Extract the linked media shape in a ppt file
		/// </summary>
		/// <param name="pptFilePath">Represents the actual ppt file path to open</param>
		/// <param name="outputPath">Represents the output path where the media needs to be stored</param>		
		public void GetLinkedFiles(string pptFilePath, string outputPath)
		{
			try
			{
				pptFileName = Path.GetFileName(pptFilePath);

				this.OpenPresentation(pptFilePath,outputPath);				

				linkedMediaXml = MediaFolder + System.IO.Path.DirectorySeparatorChar + mediaFileName;
				this.ProcessSlides();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}
			finally
			{
				if(this.objPresentation != null)
				{
					this.objPresentation.Close();
					this.objPresentation = null;
				}
			}
		}

		/// <summary>
		/// Method to add element for each external file found in XML File.
		/// </summary>		
		private void AddElement(string nodeName,string nodeText)
		{
			xmlParser xParser=new xmlParser();
			
			//If file does not exists create a root node
			if(!File.Exists(linkedMediaXml))
			{
				Hashtable attributeList = new Hashtable();
				attributeList.Add("name",pptFileName);

				//Create XML File
				xParser.CreateXmlFile(linkedMediaXml,"presentation",attributeList);

				//Create an element node for the given node name and text
				//and append it to the root node
				xParser.AddElement(this.linkedMediaXml,"presentation", xParser.CreateElementNode("LinkedFILES",""));

			}
			XmlNode attributeElement = xParser.GetSlideElement(this.linkedMediaXml, "presentation/LinkedFILES/" + nodeName );
			if (attributeElement != null)
			{
				if(attributeElement.InnerText.Length > 0 && attributeElement.InnerText == nodeText)
				{
					;
				}
				else
				{
					attributeElement.InnerText = nodeText;
					attributeElement.OwnerDocument.Save(this.linkedMediaXml);
				}

			}
			else
			{
				xParser.AddElement(this.linkedMediaXml, "presentation/LinkedFILES", xParser.CreateElementNode(nodeName,nodeText));			
			}
		}

	}
	#endregion

}
