/*
 * Wraps PowerPoint automation so that a presentation can be exported into XML, search text and
 * image and media folders on disk. The caller sets the properties first. PPTFilePath validates the
 * source file. PPT2XMLPath, or PPT2XMLPathMedia, then wipes and recreates the output folder tree
 * and derives every output path from it. InitializePPT opens the presentation through the
 * PowerPoint COM application, and InitializeXML opens one XmlTextWriter per requested output file.
 * Every failure sets m_State, writes a log entry when logging is on, and throws PPT2XMLException,
 * while ThreadAbortException is always rethrown unwrapped.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.IO;
using System.Xml;
using System.Text;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Threading;
using System.Globalization;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Interop.PowerPoint;
using System.Data;
namespace WelteVan.CM.Rebuild.Flash.PPT2XMLXP
{
	/// <summary>
	/// Class Used to Convert PowerPont Files in XML Format.
	/// </summary>
	/// <remarks>
	/// This Class Put all PowerPont Objects &amp; Properties in XML Format.
	/// </remarks>
	public partial class PPT2XMLConversion
	{
		# region GLobal Variable Declaration for internal use only.
		
		/// <summary>
		/// Pixel size for slide JPEG exports; both stay 0 until a caller assigns them.
		/// </summary>
		public int						SlideJpegWidth=0;
		public int						SlideJpegHeight=0;
		private bool						useNormalTiming=false;
		private XmlTextWriter				m_XmlWriter;
		private XmlTextWriter				m_XmlWriterWeb;
		private XmlTextWriter				m_XmlWriterText;
		private XmlTextWriter				m_XmlWriterInfo;
		private Application					m_PPTApp;					
		private Presentation				m_PPTPresentation;			
		private Master						m_PPTMasterSlide;			
		private Slide						m_PPTSlide;					
		private Shape						m_PPTShape;					
		/// <summary>
		/// These counters are static, so they are shared by every instance, and the constructor
		/// resets them for all instances at once.
		/// </summary>
		private static int					m_CtrMedia;					
		private static int					m_CtrAnimMedia;					
		private static int					m_CtrBackground;			
		private static int					m_CtrPicture;				
		/// <summary>
		/// Records how far setup got; the property setters and initializers set it to an error
		/// value before they throw.
		/// </summary>
		private PPT2XMLState				m_State;					
		private string						m_PPTFilePath;				
		private string						m_PPT2XMLPath;				
		private string						m_PPT2XMLFolderPath;		
		/// <summary>
		/// Full path of the main PPT2XML.xml output, filled in by the PPT2XMLPath or
		/// PPT2XMLPathMedia setter and opened by InitializeXML.
		/// </summary>
		private string						m_XMLFilePath;				
		private string						m_XMLFileName;				
		/// <summary>
		/// Left empty by PPT2XMLPathMedia; InitializeXML creates the web writer only when this is
		/// non-empty.
		/// </summary>
		private string						m_XMLWebFilePath;			
		private string						m_ImagesDesignPath;			
		private string						m_ImagesBackgroundPath;		
		private string						m_ImagesPicturePath;		
		private string						m_MediaPath;				
		private string						m_FlashPath;				
		private string						strTempSearchText = "";		
		private Shape[]						m_PPTShapeDate;				
		private Shape[]						m_PPTShapeFooter;			
		private Shape[]						m_PPTShapeNumber;			
		private int							m_SlideCount;				
		private string[]					LinkShapeText;				
		private string[]					storeMasterName;			
		private int[,]						AnimationIndex;				
		private string						m_NewPPTPathNName;			
		private string						sSlideHTML;					
		private string						strSlidePath = string.Empty;
		private bool						boolIsEmf=false;			
		private bool						boolMediaLog=false;			
		private string						logFilePath="";				
		private string						conversionReportFilePath="";
		private string						PPTHtmlName="";				
		private bool						bUseNarrations=false;		
		private bool						bUseLinkedFiles=true;		
		private bool						bUseRTimings=false;
		/// <summary>
		/// Fixed capacity of 100 entries.
		/// </summary>
		private string[]					sLinkedFiles=new string[100];
		/// <summary>
		/// Default frame rate of 12 when FrameRate is never set.
		/// </summary>
		private int							frameRate=12;				
		/// <summary>
		/// Turned on by SlideToProcess, which marks intSlidesToProcess as a restriction on which
		/// slides are handled.
		/// </summary>
		private bool						bChkForSlides=false;		
		private string						m_PPT2XMLPathMedia="";		
		private bool						ConvertMedia;				
		private bool						boolSaveJpegs=false;		
		private bool						bLogFile;					
		private int[]						intSlidesToProcess;			
		private string						str_SlideJpegPath="";		
		/// <summary>
		/// Starts as true, so InitializeXML opens a search-text writer even when SearchTextXMLPath
		/// has not been set explicitly.
		/// </summary>
		private bool						boolCompileSearchText=true;	
		private string						m_XMLSearchFilePath="";		
		private string[,]					aSeq;						
		private bool						boolCompileInfoXML=false;	
		private string						m_XMLInfoFilePath="";		
		private string						strSaveAsHTMLFolderName="";	
		private int							pictureBulletIndex=0;		
		private Hashtable					htBullets=null;				
		private Hashtable					htThumbnails4As=null;
		private int							masterslideindex=0;
		private int							AnimationIndexTmp=0;
		private DataTable					dtHyperLinks=new DataTable();
		private writeLogFile				writeLogFileObject=new writeLogFile();
		private bool						m_bExtractHyperlinkLinks=false;
		private float						IncLeft=0f;
		private int							currShapeIndex=0;
		#endregion
		# region Slide/Stream And Thumbnail Processing Event 
		/// <summary>
		/// Event for Slide/Stream And Thumbnail Processing 
		/// </summary>
		public event SlideProcessed slideChangeEvent;
		# endregion
		# region Built-in Constructor
		/// <summary>
		/// Build-in constructor for PowerPoint to XML Conversion
		/// </summary>
		public PPT2XMLConversion()
		{

			// An empty culture name gives the invariant culture, so numbers this thread formats
			// into the XML use a fixed format whatever the machine's regional settings are.
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("");
			m_XmlWriter = null;
			m_XmlWriterWeb = null;
			m_XmlWriterText = null;
			m_XmlWriterInfo = null;
			m_PPTApp = null;
			m_PPTPresentation = null;
			m_PPTSlide = null;
			m_PPTShape = null;
			m_CtrMedia = 0;
			m_CtrBackground = 0;
			m_CtrPicture = 0;
			// The remaining fields keep their declared defaults; only the writers, COM objects,
			// counters, paths and logging flag are reset here.
			m_State = PPT2XMLState.Uninitialized;
			m_PPTFilePath = "";
			m_PPT2XMLPath = "";
			m_PPT2XMLFolderPath = "";
			m_XMLFilePath = "";
			m_XMLFileName = "";
			m_ImagesDesignPath = "";
			m_ImagesBackgroundPath = "";
			m_ImagesPicturePath = "";	
			m_MediaPath = "";
			m_FlashPath = "";
			sSlideHTML = "";
			m_SlideCount = 0;
			bLogFile = true;
		}
		#endregion
		#region Properties exposed out of PPT2XML Conversion Class
		/// <summary>
		/// Property to specify Frame Rate
		/// </summary>
		public int	FrameRate
		{
			// Write-only; the stored value replaces the default of 12.
			set { frameRate=value;}
		}
		/// <summary>
		/// Thumbnail call back
		/// </summary>
		/// <returns>True</returns>
		public bool ThumbnailCallback()
			{
				return true;
			}
		/// <summary>
		/// Property to set Hash Table containing location of all slides id's with multiple thumbnail flashes
		/// </summary>
		public Hashtable MultipleThumbnailsForAStream
			{
				set{htThumbnails4As= value;}
			}
		/// <summary>
		/// Property to set powerpoint application object
		/// </summary>
		public PowerPoint.Application PptApplicationObject
		{
			set { m_PPTApp= value; }
		}
		/// <summary>
		/// Property to decide whether to extract hyperlinks or not
		/// </summary>
		public Boolean ExtractHyperlinkLinks
		{
			set { m_bExtractHyperlinkLinks= value; }
		}
		/// <summary>
		/// Property to specify whether to embed images as emf
		/// </summary>
		public bool EmbedImagesAsEMF
		{
			set { boolIsEmf=value; }
		}
		/// <summary>
		/// Property Exposed to Get Path of Conversion Report File
		/// </summary>
		public string ConversionReportFilePath
		{
			get { return conversionReportFilePath; }
			set { conversionReportFilePath = value; }
		}
		/// <summary>
		/// Property Exposed to Get Path of Log File
		/// </summary>
		public string  LogFilePath
		{
			get 
			{
				return logFilePath;
			}
			set
			{
				logFilePath=value;
				// Setting the path immediately writes a log entry to it and turns logging on for
				// all later failures.
				writeLogFileObject.WriteLog(logFilePath,"A's comment","PP_174");
				bLogFile=true;
			}
		}
		/// <summary>
		/// Property Exposed To specify path to write presentation info xml file.
		/// </summary>
		public String InfoXMLPath
		{
			set
			{
				// Assigning any path enables the info writer, which InitializeXML then opens at
				// this location.
				m_XMLInfoFilePath = value;
				boolCompileInfoXML = true;
				// Takes everything before the last backslash of the output folder path, so the
				// output folder must already be set.
				m_ImagesBackgroundPath = m_PPT2XMLFolderPath.Substring(0,m_PPT2XMLFolderPath.LastIndexOf("\\"));
			}
		}
		/// <summary>
		/// Property To Store PowerPoint File Paht.
		/// </summary>
		/// <exception cref="PPT2XMLException">PowerPoint File Path Not Specified</exception>
		/// <exception cref="PPT2XMLException">Invalid PowerPoint File Extension </exception>
		/// <exception cref="PPT2XMLException">PowerPoint file Does Not Exist</exception>
		public string PPTFilePath
		{
			get
			{
				return m_PPTFilePath;
			}
			set
			{
				m_PPTFilePath = value;
				// An empty path is rejected before any other check. The field is cleared and the
				// state is marked as a property error.
				if ( m_PPTFilePath.Length <= 0 )
				{
					m_PPTFilePath = null;
					m_State = PPT2XMLState.PropertyInitializationError;
					if(bLogFile)
						writeLogFileObject.WriteLog(logFilePath,"PowerPoint File Path Not Specified","EC_194");

					throw new PPT2XMLException("PowerPoint File Path Not Specified");
				}

				// Compares the text after the last dot, in lower case. For example,
				// "C:\in\Deck.PPS" yields "pps" and is accepted, while "Deck.pptx" yields "pptx"
				// and is rejected. Without any dot, the whole path is compared.
				if ( m_PPTFilePath.Substring( m_PPTFilePath.LastIndexOf('.') + 1 ).ToLower().CompareTo("ppt") != 0
					&& m_PPTFilePath.Substring( m_PPTFilePath.LastIndexOf('.') + 1 ).ToLower().CompareTo("pps") != 0 ) 
				{
					m_PPTFilePath = null;
					m_State = PPT2XMLState.PropertyInitializationError;
					if(bLogFile)
						writeLogFileObject.WriteLog(logFilePath,"Invalid PowerPoint File Extension","EC_205");
					throw new PPT2XMLException("Invalid PowerPoint File Extension");
				}

				// The extension check passing is not enough; the file must also exist now, when
				// the property is assigned.
				if ( !File.Exists( m_PPTFilePath ) ) 
				{
					m_PPTFilePath = null;
					m_State = PPT2XMLState.PropertyInitializationError;
					if(bLogFile)
						writeLogFileObject.WriteLog(logFilePath,"PowerPoint file Does Not Exists","EC_215");

					throw new PPT2XMLException("PowerPoint File Does Not Exist");
				}
			}
		}
		/// <summary>
		/// Property TO Store Destination Folder Path For Media
		/// </summary>
		public string PPT2XMLPathMediaLinks
		{
			get
			{
				return m_PPT2XMLPathMedia;
			}
			set
			{
				// Appends a Media subfolder to the supplied folder; nothing is created on disk
				// here.
				m_PPT2XMLPathMedia = value + @"\Media";
			}
		}
		/// <summary>
		/// Property To Store Destination Folder Path For PPT2XML Conversion
		/// </summary>
		/// <exception cref="PPT2XMLException">PPT2XML Folder Path Not Specified</exception>
		/// <exception cref="PPT2XMLException">PPT2XML Folder Could Not Be Deleted Due to %s</exception>
		/// <exception cref="PPT2XMLException">PPT2XML Folder Could Not Be Created Due to %s</exception>
		public string PPT2XMLPathMedia
		{
			get
			{
				return m_PPT2XMLPath;
			}
			set
			{
				m_PPT2XMLPath = value;
				// Here the supplied value is itself the output folder; no presentation-named
				// subfolder is derived, unlike the PPT2XMLPath setter.
				m_PPT2XMLFolderPath= value;
				if ( m_PPT2XMLPath.Length <= 0 )
				{
					m_PPT2XMLPath = null;
					m_State = PPT2XMLState.PropertyInitializationError;
					if(bLogFile)
						writeLogFileObject.WriteLog(logFilePath,"PPT2XML Folder Path Not Specified","EC_262");
					throw new PPT2XMLException("PPT2XML Folder Path Not Specified");
				}

				// An existing folder is deleted recursively, so any earlier output in it is lost
				// before the new tree is built.
				if (System.IO.Directory.Exists(m_PPT2XMLFolderPath))
				{
					try
					{
						System.IO.Directory.Delete(m_PPT2XMLFolderPath,true);
					}
					catch(System.Threading.ThreadAbortException expTAE)
					{
						// Thread aborts pass through unchanged so that they are not turned into a
						// PPT2XMLException by the general catch below.
						throw expTAE; 
					}
					catch(Exception ex)
					{
						m_PPT2XMLPath = null;
						m_State = PPT2XMLState.PropertyInitializationError;
						if(bLogFile)
							writeLogFileObject.WriteLog(logFilePath,"PPT2XML Folder Could not be Deleted due to "+ex.Message+" ","EC_282");
						throw new PPT2XMLException("PPT2XML Folder Could not be Deleted due to "+ex.Message+" ");
					}
				}

				string strError="";
				try
				{
				strError="PPT2XML";
                    // Only the root folder and its Media subfolder are created in this mode;
                    // Design, Background and Picture paths are assigned below but their folders
                    // are not created.
                    Directory.CreateDirectory(m_PPT2XMLFolderPath);
					strError="Media";
					Directory.CreateDirectory(m_PPT2XMLFolderPath+"\\"+strError);
				}
				catch(System.Threading.ThreadAbortException expTAE)
				{
					throw expTAE;
				}
				catch(Exception ex)
				{	
					m_PPT2XMLPath = null;					
					m_State = PPT2XMLState.PropertyInitializationError;					
					if(bLogFile)					
						writeLogFileObject.WriteLog(logFilePath,"PPT2XML Folder Could not be Created due to "+ex.Message+" ","EC_308");					
					throw new PPT2XMLException("PPT2XML Folder Could not Created due to "+ex.Message+" ");
				}

				// The web path stays empty, so in this mode InitializeXML writes no
				// PPT2XMLWeb.xml.
				m_XMLFilePath = m_PPT2XMLFolderPath + "\\PPT2XML.xml" ;
				m_XMLFileName = "PPT2XML.xml";
				m_XMLWebFilePath = "";
				m_ImagesDesignPath = m_PPT2XMLFolderPath + "\\Design";
				m_ImagesBackgroundPath= m_PPT2XMLFolderPath + "\\Background";
				m_ImagesPicturePath= m_PPT2XMLFolderPath + "\\Picture";
				m_MediaPath = m_PPT2XMLFolderPath + "\\Media";
			}
		}
		/// <summary>
		/// Property To Store Destination Folder Path For PPT2XML Conversion
		/// </summary>
		/// <exception cref="PPT2XMLException">PPT2XML Folder Path Not Specified</exception>
		/// <exception cref="PPT2XMLException">Directory for creating Destination Folder PPT2XML Does Not Exist</exception>
		/// <exception cref="PPT2XMLException">PPT2XML Folder Could Not Be Created Due to %s</exception>		
		public string PPT2XMLPath
		{
			get
			{
				return m_PPT2XMLPath;
			}
			set
			{
				// Expects the parent folder that will hold a per-presentation subfolder, and
				// PPTFilePath must be set first because the subfolder name comes from it.
				m_PPT2XMLPath = value;
				if ( m_PPT2XMLPath.Length <= 0 )
				{
					m_PPT2XMLPath = null;
					m_State = PPT2XMLState.PropertyInitializationError;
					if(bLogFile)
						writeLogFileObject.WriteLog(logFilePath,"PPT2XML Folder Path Not Specified","EC_348");
					throw new PPT2XMLException("PPT2XML Folder Path Not Specified");
				}

				// The parent directory must already exist; only the subfolders beneath it are
				// created.
				if ( !System.IO.Directory.Exists( m_PPT2XMLPath ) )
				{
					m_PPT2XMLPath = null;
					m_State = PPT2XMLState.PropertyInitializationError;
					if(bLogFile)
						writeLogFileObject.WriteLog(logFilePath,"Directory for creating Destination Folder PPT2XML Does Not Exist","EC_358");

					throw new PPT2XMLException("Directory for creating Destination Folder PPT2XML Does Not Exist");
				}

				string strPresentationPath;
				string strPresentationPath2;

				// The subfolder name is the file name without its directory or extension, trimmed.
				// For example, "C:\in\My Deck.ppt" with value "D:\out" gives "D:\out\My Deck".
				if (m_PPT2XMLPath.Substring(m_PPT2XMLPath.Length-1).ToLower().CompareTo("\\") != 0)
				{
					strPresentationPath=PPTFilePath;
					strPresentationPath=strPresentationPath.Substring(0,strPresentationPath.LastIndexOf("."));
					strPresentationPath=strPresentationPath.Substring(strPresentationPath.LastIndexOf("\\")+1);
					strPresentationPath=strPresentationPath.Trim();
					m_PPT2XMLFolderPath = m_PPT2XMLPath+ "\\" +strPresentationPath;
				}
				else
				{
					strPresentationPath2=PPTFilePath;
					strPresentationPath2=strPresentationPath2.Substring(0,strPresentationPath2.LastIndexOf("."));
					strPresentationPath2=strPresentationPath2.Substring(strPresentationPath2.LastIndexOf("\\")+1);
					strPresentationPath2=strPresentationPath2.Trim();
					m_PPT2XMLFolderPath = m_PPT2XMLPath+ "\\" +strPresentationPath2;
				}

				// A leftover output folder for the same presentation is removed recursively before
				// it is rebuilt.
				if (System.IO.Directory.Exists(m_PPT2XMLFolderPath))
				{
					try
					{
						System.IO.Directory.Delete(m_PPT2XMLFolderPath,true);
					}
					catch(System.Threading.ThreadAbortException expTAE)
					{
						throw expTAE; 
					}
					catch(Exception ex)
					{
						m_PPT2XMLPath = null;
						m_State = PPT2XMLState.PropertyInitializationError;
						if(bLogFile)
							writeLogFileObject.WriteLog(logFilePath,"PPT2XML Folder Could not be Deleted due to "+ex.Message+" ","EC_399");

						throw new PPT2XMLException("PPT2XML Folder Could not be Deleted due to "+ex.Message+" ");
					}
				}

				string strError="";
				try
				{
				// strError holds the name of the subfolder currently being created while each
				// CreateDirectory call runs.
				strError="PPT2XML";
                    Directory.CreateDirectory( m_PPT2XMLFolderPath );
					strError="Design";
					Directory.CreateDirectory(m_PPT2XMLFolderPath+"\\"+strError);
					strError="Background";
					Directory.CreateDirectory(m_PPT2XMLFolderPath+"\\"+strError);
					strError="Picture";
					Directory.CreateDirectory(m_PPT2XMLFolderPath+"\\"+strError);
					strError="Media";
					Directory.CreateDirectory(m_PPT2XMLFolderPath+"\\"+strError);
				}
				catch(System.Threading.ThreadAbortException expTAE)
				{
					throw expTAE;
				}
				catch(Exception ex)
				{	
					m_PPT2XMLPath = null;					
					m_State = PPT2XMLState.PropertyInitializationError;					
					if(bLogFile)					
						writeLogFileObject.WriteLog(logFilePath,"PPT2XML Folder Could not be Created due to "+ex.Message+" ","Ini_434");					
					throw new PPT2XMLException("PPT2XML Folder Could not Created due to "+ex.Message+" ");
				}

				// Every output path is derived from the new folder, so later steps depend on this
				// setter having succeeded.
				m_XMLFilePath = m_PPT2XMLFolderPath + "\\PPT2XML.xml" ;
				m_XMLWebFilePath = m_PPT2XMLFolderPath + "\\PPT2XMLWeb.xml" ;
				m_XMLFileName = "PPT2XML.xml";
				m_ImagesDesignPath = m_PPT2XMLFolderPath + "\\Design";
				m_ImagesBackgroundPath= m_PPT2XMLFolderPath + "\\Background";
				m_ImagesPicturePath= m_PPT2XMLFolderPath + "\\Picture";
				m_MediaPath = m_PPT2XMLFolderPath + "\\Media";
				// Also points the media link folder at the freshly created Media folder, replacing
				// anything set earlier through PPT2XMLPathMediaLinks.
				m_PPT2XMLPathMedia=m_MediaPath;
				// After setup, m_PPT2XMLPath no longer holds the folder; it holds the XML file
				// path, such as "D:\out\My Deck\PPT2XML.xml", which is what the getter returns.
				m_PPT2XMLPath = m_PPT2XMLFolderPath	 + "\\" + m_XMLFileName;
				// Going through the property also switches search-text compilation on, with
				// Search.xml placed in the output folder.
				SearchTextXMLPath = m_PPT2XMLFolderPath	 +"\\Search.xml";
			}
		}
		private string XMLFilePath
		{
			get
			{
				return m_XMLFilePath;
			}
		}
		private string XMLFileName
		{
			get
			{
				return m_XMLFileName;
			}
		}
		public string XMLWebFilePath
		{
			get
			{
				return m_XMLWebFilePath;
			}
		}
		private string ImagesDesignPath
		{
			get
			{
				return m_ImagesDesignPath;
			}
		}
		private string ImagesBackgroundPath
		{
			get
			{
				return m_ImagesBackgroundPath;
			}
		}
		private string ImagesPicturePath
		{
			get
			{
				return m_ImagesPicturePath;
			}
		}
		private string MediaPath
		{
			get
			{
				return m_MediaPath;
			}
		}
		public string NewPPTPathNName
		{
			get
			{
				return m_NewPPTPathNName;
			}
			set
			{
				m_NewPPTPathNName = value;
				// Takes everything before the last backslash as the target directory and creates
				// it if it is missing; the file itself is not written here.
				string strSavePath=m_NewPPTPathNName.Substring(0,m_NewPPTPathNName.LastIndexOf("\\"));
				if(!System.IO.Directory.Exists(strSavePath))
				{
					try
					{
						System.IO.Directory.CreateDirectory(strSavePath);
					}
					catch(System.Threading.ThreadAbortException expTAE)
					{
						throw expTAE;
					}
					catch(Exception ex)
					{	m_PPT2XMLPath = null;					
						m_State = PPT2XMLState.PropertyInitializationError;					
						if(bLogFile)					
							writeLogFileObject.WriteLog(logFilePath,"PPT2XML Folder Could not be Deleted due to "+ex.Message+" ","ED_572");					
						throw new PPT2XMLException("PPT2XML Folder Could not be Deleted due to "+ex.Message+" ");
					}
				}
			}
		}
		private string PPTHtmlSaveAsName
		{
			get
			{
				return PPTHtmlName;
			}
			set
			{
				PPTHtmlName = value;
				// Creates the directory portion of the HTML save-as name when it does not exist
				// yet.
				string strSaveAsHTMLPath=PPTHtmlName.Substring(0,PPTHtmlName.LastIndexOf("\\"));
				if(!System.IO.Directory.Exists(strSaveAsHTMLPath))
				{
					try
					{
						System.IO.Directory.CreateDirectory(strSaveAsHTMLPath);
					}
					catch(System.Threading.ThreadAbortException expTAE)
					{
						throw expTAE;
					}
					catch(Exception ex)
					{	
						m_PPT2XMLPath = null;					
						m_State = PPT2XMLState.PropertyInitializationError;					
						if(bLogFile)					
							writeLogFileObject.WriteLog(logFilePath,"PPT2XML Folder Could not be Deleted due to "+ex.Message+" ","EC_609");					
						throw new PPT2XMLException("PPT2XML Folder Could not be Deleted due to "+ex.Message+" ");
					}
				}
			}
		}
		private string FlashFileSavePath
		{
			set
			{
				// Creates the folder for saved Flash files when it is missing; failures are logged
				// and thrown like the other path setters.
				m_FlashPath = value;
				if(!System.IO.Directory.Exists(m_FlashPath))
				{
					try
					{
						System.IO.Directory.CreateDirectory(m_FlashPath);
					}
					catch(System.Threading.ThreadAbortException expTAE)
					{
						throw expTAE;
					}
					catch(Exception ex)
					{
						m_PPT2XMLPath = null;
						m_State = PPT2XMLState.PropertyInitializationError;	
						if(bLogFile)					
							writeLogFileObject.WriteLog(logFilePath,"PPT2XML Folder Could not be Deleted due to "+ex.Message+" ","EC_643");					
						throw new PPT2XMLException("PPT2XML Folder Could not be Deleted due to "+ex.Message+" ");
					}
				}
			}
		}
		private PPT2XMLState State
		{
			get
			{
				return m_State;
			}
		}
		/// <summary>
		/// Property TO Store array of Integer that contains number of powerpoint slide to be converted to XML
		/// </summary>
		/// <Note>if it is not set, all slides will be processed</Note>
		public int[] SlideToProcess
		{
			set
			{
				// Setting this property turns the slide filter on; when it is never set,
				// bChkForSlides stays false.
				intSlidesToProcess = value;
				bChkForSlides=true;

			}
		}
		/// <SUMMARY>
		/// Property To Store Path to where we want to save jpe of Slides
		/// </SUMMARY>
		public string SlideJpegPath
		{
			set
			{
				str_SlideJpegPath = value;
				boolSaveJpegs = true;
				// An existing folder is deleted with its contents and then recreated, so any
				// earlier slide JPEGs are removed. Slide JPEG saving is enabled either way.
				if(System.IO.Directory.Exists(str_SlideJpegPath))
				{
					System.IO.Directory.Delete(str_SlideJpegPath,true);
					System.IO.Directory.CreateDirectory(str_SlideJpegPath);
				}
				else
					System.IO.Directory.CreateDirectory(str_SlideJpegPath);

			}
		}
		/// <summary>
		/// Property To Store Path to where we want search text stored
		/// </summary>
		public string SearchTextXMLPath
		{
			get
			{
				return m_XMLSearchFilePath;
			}
			set
			{
				// Also forces search-text compilation on, so InitializeXML opens a writer at this
				// path.
				m_XMLSearchFilePath = value;
				boolCompileSearchText = true;

			}
		}

		#endregion
		#region Private Methods
		private void InitializePPT(bool mediaSearch) 
		{
			// Checks the stored path again because the PPTFilePath setter may never have run, or
			// may have failed and left the path cleared.
			if ( m_PPTFilePath.Length <= 0 ) 
			{
				m_PPTFilePath = null;
				m_State = PPT2XMLState.ProcessInitializingError;
				if(bLogFile)
					writeLogFileObject.WriteLog(logFilePath,"PowerPoint File Path Not Specified","EC_741");
				throw new PPT2XMLException("PowerPoint File Path Not Specified");
			}
			if(bLogFile)
				writeLogFileObject.WriteLog(logFilePath,"ChkPath--Robin",m_PPTFilePath);
			// Uses an application object supplied through PptApplicationObject when one is
			// available. Otherwise it tries to start PowerPoint itself; errors from that attempt
			// are swallowed, and the null check below reports them instead.
			if ( m_PPTApp == null ) 
			{
				if(bLogFile)
					writeLogFileObject.WriteLog(logFilePath,"Application object not received from wrapper","Ec_Ag_a12wrap");
				try
				{
					m_PPTApp = new Application();
				}
				catch
				{
				}
			}
			
			if ( m_PPTApp == null ) 
			{
				m_State = PPT2XMLState.ProcessInitializingError;
				if(bLogFile)
					writeLogFileObject.WriteLog(logFilePath,"PowerPoint Application Initialization Failed","EC_751");
				throw new PPT2XMLException("PowerPoint Application Initialization Failed");
			}

			// The tick count gives a name for the HTML save-as file. For example, tick 123456
			// yields "<output folder>\123456.html" when no name was set earlier.
			strSaveAsHTMLFolderName=Environment.TickCount.ToString();
			if(PPTHtmlName.Length==0)
				PPTHtmlName=m_PPT2XMLFolderPath+"\\"+strSaveAsHTMLFolderName+".html";
			try 
			{
				if(bLogFile)
					writeLogFileObject.WriteLog(logFilePath,"PowerPoint Path",m_PPTFilePath);

				// Suppresses PowerPoint dialogs so that automation does not block waiting for user
				// input.
				m_PPTApp.DisplayAlerts = PpAlertLevel.ppAlertsNone;

				// Presentations.Open takes the file name, ReadOnly, Untitled and WithWindow. The
				// media-search path opens the file writable, the normal path opens it read-only,
				// and both open it untitled and without a window.
				if (mediaSearch)	
					m_PPTPresentation = m_PPTApp.Presentations.Open(m_PPTFilePath,Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoTrue,Microsoft.Office.Core.MsoTriState.msoFalse);
				else
					m_PPTPresentation = m_PPTApp.Presentations.Open(m_PPTFilePath,  Microsoft.Office.Core.MsoTriState.msoTrue,Microsoft.Office.Core.MsoTriState.msoTrue, Microsoft.Office.Core.MsoTriState.msoFalse );

			}
			catch(System.Threading.ThreadAbortException expTAE)
			{
				throw expTAE;
			}
			catch(Exception ex)
			{
				// Any open failure marks the process as failed to initialize, and the full
				// exception text, not just its message, goes into the log and the thrown
				// exception.
				m_State = PPT2XMLState.ProcessInitializingError;
				if(bLogFile)
					writeLogFileObject.WriteLog(logFilePath,"PowerPoint Presentation Could not be Opened Due to "+ex.ToString()+" ","EC_775");

				throw new PPT2XMLException("PowerPoint Presentation Could not be Opened Due to "+ex.ToString()+" ");
			}
		}
		private void InitializeXML() 
		{
			// Depends on one of the output path setters having run; an empty value means no output
			// location was configured.
			if ( m_PPT2XMLPath.Length <= 0 ) 
			{
				m_PPT2XMLPath = null;
				m_State = PPT2XMLState.ProcessInitializingError;
				if(bLogFile)
					writeLogFileObject.WriteLog(logFilePath,"PPT2XML Folder Path Not Specified","EC_797");
				throw new PPT2XMLException("PPT2XML Folder Path Not Specified");
			}
			try 
			{
				// The main output is written as UTF-16 (Encoding.Unicode) and indented; a failure
				// here stops the method before any optional writer is opened.
				m_XmlWriter = new XmlTextWriter( m_XMLFilePath ,Encoding.Unicode);
			}
			catch(System.Threading.ThreadAbortException expTAE)
			{
				throw expTAE;
			}
			catch(Exception ex)
			{
				m_State = PPT2XMLState.ProcessInitializingError;
				if(bLogFile)
					writeLogFileObject.WriteLog(logFilePath,"XML File Could not be Initialized Due to "+ex.Message+" ","EC_815");

				throw new PPT2XMLException("XML File Could not be Initialized Due to "+ex.Message+" ");
			}			
			m_XmlWriter.Formatting = Formatting.Indented;			
			try 
			{
				// The web writer exists only in the PPT2XMLPath mode, where the web file path is
				// set; the Formatting call below is guarded by the same test.
				if(m_XMLWebFilePath.Length>0)
					m_XmlWriterWeb = new XmlTextWriter( m_XMLWebFilePath ,Encoding.Unicode);
			}
			catch(System.Threading.ThreadAbortException expTAE)
			{
				throw expTAE;
			}
			catch(Exception ex)
			{
				m_State = PPT2XMLState.ProcessInitializingError;
				if(bLogFile)
					writeLogFileObject.WriteLog(logFilePath,"XMLWeb File Could not be Initialized Due to "+ex.Message+" ","EC_833");
				
				throw new PPT2XMLException("XMLWeb File Could not be Initialized Due to "+ex.Message+" ");

			}
			if(m_XMLWebFilePath.Length>0)
				m_XmlWriterWeb.Formatting = Formatting.Indented;	
			
			try 
			{
				// Opened whenever search-text compilation is on, which is its default, so
				// m_XMLSearchFilePath should be set by this point.
				if(boolCompileSearchText)
					m_XmlWriterText = new XmlTextWriter( m_XMLSearchFilePath ,Encoding.Unicode);
			}
			catch(System.Threading.ThreadAbortException expTAE)
			{
				throw expTAE;
			}
			catch(Exception ex)
			{
				m_State = PPT2XMLState.ProcessInitializingError;
				if(bLogFile)
					writeLogFileObject.WriteLog(logFilePath,"XMLSearch File Could not be Initialized Due to "+ex.Message+" ","EC_852");
				throw new PPT2XMLException("XMLSearch File Could not be Initialized Due to "+ex.Message+" ");
			}
			if(boolCompileSearchText)
				m_XmlWriterText.Formatting = Formatting.Indented;
			try 
			{
				// The info writer is opened only when InfoXMLPath was assigned. Its failures are
				// logged and rethrown, but m_State is not changed for them.
				if(boolCompileInfoXML)
					m_XmlWriterInfo = new XmlTextWriter( m_XMLInfoFilePath ,Encoding.Unicode);
			}
			catch(Exception ex)
			{
				if(bLogFile)
					writeLogFileObject.WriteLog(logFilePath,"XML Info File Could not be Initialized Due to "+ex.Message+" ","EC_860");
				throw new PPT2XMLException("XML Info File Could not be Initialized Due to "+ex.Message+" ");
			}
			if(boolCompileInfoXML)
				m_XmlWriterInfo.Formatting = Formatting.Indented;
		}

		private void ClosePowerPoint()
		{
			try
			{
				// Closes only the presentation; the PowerPoint application object stays open for
				// its owner.
				m_PPTPresentation.Close();
				try
				{
				}
				catch(System.Threading.ThreadAbortException expTAE)
				{
					throw expTAE; 
				}
				catch (System.Exception ex)
				{
					writeLogFileObject.WriteLog(LogFilePath, "Failed to close PowerPOINT", "EC_885");
					throw ex;
				}

			}
			catch(System.Threading.ThreadAbortException expTAE)
			{
				// Thread aborts, COM errors and other exceptions are all rethrown unchanged to the
				// caller.
				throw expTAE; 
			}
			catch(System.Runtime.InteropServices.COMException expCOMEx)
			{ 
				throw expCOMEx;
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		# endregion
	}
}
