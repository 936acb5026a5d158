/*
 * Turns the XML of one sound shape into an AudioObject: its rectangle moved by the screen
 * adjustment, the quality passed in, the icon and sound file paths and the frame where it starts.
 * parseAudioXml fills a new object, not this one; this instance only lends its cmExcep. CmExcep
 * has to be set before parsing, because XML errors are logged and rethrown through it.
 */
using System;
using System.Xml;
using WelteVan.APException;

namespace WelteVan.CM.Rebuild.Flash
{
	/// <summary>
	/// Summary description for AudioObject.
	/// A sound on the slide: its icon, its file and the frame where it starts.
	/// </summary>
    [CLSCompliant(true)]
	internal class AudioObject : IDisposable, System.Collections.IEnumerable
	{
		public AudioObject()
		{
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("");
		}

		#region [Variable Declarations]
		internal RensaLioException cmExcep = null;
		internal string audioFilePath = "";
		internal string audioImagePath = "";
		internal string audioQty = "";
		internal int audioFrames = 0;
		internal PositionObjects audioObjPosition = null;
		#endregion

		#region [Getter Setters]
		internal RensaLioException CmExcep
		{
			set{cmExcep = value;}
		}

		internal string AudioFilePath
		{
			get{return audioFilePath;}
			set{audioFilePath = value;}
		}

		internal string AudioImageFilePath
		{
			get{return audioImagePath;}
			set{audioImagePath = value;}
		}

		internal string AudioQty
		{
			get{return audioQty;}
			set{audioQty = value;}
		}

		internal int AudioFrames
		{
			get{return audioFrames;}
			set{audioFrames = value;}
		}
		#endregion

		#region [Parse Audio]
		internal AudioObject parseAudioXml(string audioXml, string audioQuality, ExtraTags extraTags)
		{
			XmlDocument xmldoc = null;
			AudioObject audObj = new AudioObject();
			try
			{
				xmldoc = new XmlDocument();
				xmldoc.LoadXml(audioXml);

				XmlNode node = xmldoc.SelectSingleNode("//type");
				PositionObjects posObj = new PositionObjects();
				// Only left and top get the screen adjustment; width and height are kept as they
				// are. A missing //type node or attribute raises NullReferenceException, which the
				// catch below does not take.
				posObj.Left = Convert.ToDouble(node.Attributes.GetNamedItem("left").Value) + extraTags.ScrAdjX;
				posObj.Top = Convert.ToDouble(node.Attributes.GetNamedItem("top").Value) + extraTags.ScrAdjY;
				posObj.Width = Convert.ToDouble(node.Attributes.GetNamedItem("width").Value);
				posObj.Height = Convert.ToDouble(node.Attributes.GetNamedItem("height").Value);
				audObj.audioObjPosition = posObj;
				audObj.AudioQty = audioQuality;

				node = xmldoc.SelectSingleNode("//imgpath");
				if(node != null) audObj.AudioImageFilePath = node.InnerText;

				node = xmldoc.SelectSingleNode("//audiopath");
				if(node != null) audObj.AudioFilePath = node.InnerText;

				// the sound starts with its first animation (play), else with the slide
				node = xmldoc.SelectSingleNode("//animation//starttime");
				// Milliseconds become frames at ExtraFunctions.frameRate: 2500 at 20 fps gives 50.
				// Convert.ToInt32 rounds halves to even, so 1525 gives 30.5 and then 30. Without a
				// starttime, AudioFrames stays 0.
				if(node != null)
					audObj.AudioFrames = Convert.ToInt32(Convert.ToDouble(node.InnerText) / 1000D * ExtraFunctions.frameRate);
			}
			catch(XmlException xmlexeption)
			{
				cmExcep.CustomisedMessage = xmlexeption.Message;
				cmExcep.Description = xmlexeption.ToString()+"\r\n"+((xmlexeption.InnerException != null)?xmlexeption.InnerException.ToString():"null");
				cmExcep.SetExceptionType= APException.RensaLioException.ExceptionType.Function;
				cmExcep.WriteLog(cmExcep.SetLogFilePath,"AudioObject_110");
				throw cmExcep;
			}
			finally
			{
				xmldoc = null;
			}
			return audObj;
		}
		#endregion

		#region IDisposable Members

		public void Dispose()
		{
		}

		#endregion

		#region IEnumerable Members

		public System.Collections.IEnumerator GetEnumerator()
		{
			return null;
		}

		#endregion
	}
}
