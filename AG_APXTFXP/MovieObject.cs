/*
 * Turns one movie element, given as an XML string, into a MovieObject that holds its on-screen
 * rectangle, the movie file path and an image file path. parseMovieXml is called on an instance
 * whose CmExcep has been set, and it returns a fresh instance. Any failure is recorded on that
 * error object, logged and rethrown as it. Unlike image parsing, no screen adjustment is applied
 * to the position.
 */
using System;

using WelteVan.APException;
using System.Xml;
using System.Collections;

namespace WelteVan.CM.Rebuild.Flash
{
	/// <summary>
	/// Summary description for MovieObject.
	/// </summary>
    [CLSCompliant(true)]
    public class MovieObject : IDisposable, System.Collections.IEnumerable
	{		
		#region [Variables must be in front of constructor for flash conversion proper conversion of animation]
		/// <summary>
		/// Must be assigned through CmExcep before parseMovieXml runs, since both catch blocks fill
		/// in and throw this object.
		/// </summary>
		internal RensaLioException cmExcep=null;
		#endregion

		public MovieObject()
		{
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("");
		}

		#region [Variable Declarations]

		#region [Common Variables]
		internal RensaLioException CmExcep
		{
			set{cmExcep= value;}
		}
		#endregion

		#region Movie Object		
		internal string movieFilePath = "";
		internal string movieImagePath = "";
		internal PositionObjects movieCtrPosition = null;
		#endregion

		#endregion

		#region [Getter Setters]

		internal string MovieFilePath
		{
			get{return movieFilePath;}
			set{movieFilePath= value;}
		}

		internal string MovieImageFilePath
		{
			get{return movieImagePath;}
			set{movieImagePath= value;}
		}

		internal PositionObjects MovieObjPosition
		{
			get{return movieCtrPosition;}
			set{movieCtrPosition= value;}
		}
		#endregion

		#region [Parse Movie]
		/// <summary>
		/// Creates the result first, so its constructor puts the thread on the invariant culture
		/// before the numbers are converted.
		/// </summary>
		internal MovieObject parseMovieXml(String movieXml)
		{
			XmlDocument xmldoc = null;
			MovieObject movObj  = new MovieObject();

			try
			{
				xmldoc = new XmlDocument();
				xmldoc.LoadXml(movieXml);

				XmlNode node = xmldoc.SelectSingleNode("//type");	
				PositionObjects posObj = new PositionObjects();
				// All four of left, top, width and height are required here. A missing one, or a
				// missing type element, raises an exception that the general catch wraps.
				posObj.Left = Convert.ToDouble(node.Attributes.GetNamedItem("left").Value);
				posObj.Top = Convert.ToDouble(node.Attributes.GetNamedItem("top").Value);
				posObj.Width = Convert.ToDouble(node.Attributes.GetNamedItem("width").Value);
				posObj.Height = Convert.ToDouble(node.Attributes.GetNamedItem("height").Value);						
				
				movObj.MovieObjPosition = posObj;
				node = null;

				// The image and movie paths are optional; when their elements are absent, the
				// properties keep their empty-string defaults.
				node = xmldoc.SelectSingleNode("//imgpath");
				if(node != null) 				
					movObj.MovieImageFilePath = (node as XmlElement).InnerText;
				node = null;

				node = xmldoc.SelectSingleNode("//moviepath");
				if(node != null) movObj.MovieFilePath = (node as XmlElement).InnerText;

			}
			catch(XmlException xmlexeption)
			{
				// The two handlers differ only in the log tag and in the text used when there is
				// no inner exception.
				cmExcep.CustomisedMessage = xmlexeption.Message;
				cmExcep.Description = xmlexeption.ToString()+"\r\n"+((xmlexeption.InnerException != null)?xmlexeption.InnerException.ToString():"null");
				cmExcep.SetExceptionType= APException.RensaLioException.ExceptionType.Function;
				cmExcep.WriteLog(cmExcep.SetLogFilePath,"movieObject_166");
				throw cmExcep;
			}
			catch(Exception exp)
			{
				cmExcep.CustomisedMessage = exp.Message;
				cmExcep.Description = exp.ToString()+"\r\n"+((exp.InnerException != null)?exp.InnerException.ToString():"InnerException null");
				cmExcep.SetExceptionType= APException.RensaLioException.ExceptionType.Function;
				cmExcep.WriteLog(cmExcep.SetLogFilePath,"movieObject_174");
				throw cmExcep;
			}
			finally
			{
				xmldoc = null;
			}
			return movObj;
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
