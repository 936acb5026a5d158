using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using WelteVan.APException;

namespace PRIRIRIO.Xml2Flash
{
	/// <summary>
	/// Reads the PPT2XML.xml written by the PowerPoint 2007 engine, lays out each slide's
	/// background, objects and animations as MML through AnimationMML and has each slide's
	/// MML written as a SWF by the Flash engine.
	/// </summary>
	public class ParseXML
	{
		#region Events
		public delegate void SlideProcessed(object sender, ProcessSlideEventArgs e);
		public event SlideProcessed SlideProcessedEvent;
		#endregion

		/// <summary>
		/// Quality of the narrations placed in the slides
		/// </summary>
		public enum AudioQualitySettings
		{
			HIGH,
			MEDIUM,
			LOW,
			VERY_LOW
		}

		#region Global Declarations
		private int frameRate = 20;
		private bool useAudio = true;
		private bool rehearsedTimings = true;
		private int imageQuality = 100;
		private bool demoVersion = false;
		private string logFilePath = "";
		private bool backup = false;
		private string pptInfoFilePath = "";
		private string outputLocation = "";
		private bool callFromALIVE = false;
		private AudioQualitySettings audioQuality = AudioQualitySettings.LOW;
		private RensaLioException exceptionObj = null;
		#endregion

		public ParseXML()
		{
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("");
		}

		#region Properties
		public int SetFrameRate
		{
			set { frameRate = value; }
		}
		public bool UseAudio
		{
			set { useAudio = value; }
		}
		public bool ReheasredTimings
		{
			set { rehearsedTimings = value; }
		}
		public int SetImageQuality
		{
			set { imageQuality = value; }
		}
		public bool DemoVersion
		{
			set { demoVersion = value; }
		}
		public string LogFilePath
		{
			set { logFilePath = value; }
		}
		public bool Backup
		{
			set { backup = value; }
		}
		public string PptInfoFilePath
		{
			set { pptInfoFilePath = value; }
		}
		public string OutputLocation
		{
			set { outputLocation = value; }
		}
		public bool CallFromALIVE
		{
			set { callFromALIVE = value; }
		}
		public AudioQualitySettings SetAudioQualitySettings
		{
			set { audioQuality = value; }
		}
		#endregion

		/// <summary>
		/// Starts to work with the PPT2XML file: one SWF per slide in the output location.
		/// </summary>
		public void InitializeXML(string ppt2xmlPath)
		{
		}
	}
}
