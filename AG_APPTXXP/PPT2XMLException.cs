using System;

namespace WelteVan.CM.Rebuild.Flash.PPT2XMLXP
{
	/// <summary>
	/// Exception thrown by PPT2XMLConversion when a property is wrong or the conversion fails.
	/// </summary>
	public class PPT2XMLException : Exception
	{
		/// <summary>
		/// Only the message text is kept; callers wrap a cause by appending its message.
		/// </summary>
		public PPT2XMLException(string message) : base(message)
		{
		}
	}
}
