/*
 * Carries one raised error to event handlers: its category as an int code, a user message, a
 * description, an error code and an icon. The strings default to empty and the icon to null.
 */
using System;
using System.Drawing;

namespace WelteVan.APException
{
	public class RensaLioExceptionEventArgs : EventArgs
	{
		#region "Constructor"
		public RensaLioExceptionEventArgs()
		{

		}
		#endregion

		#region "Properties"
		public int ExceptionType
		{
			set{exceptionType=value;}
			get{return exceptionType;}
		}
		public string UserMessage
		{
			set{userMessage=value;}
			get{return userMessage;}
		}
		
		public string Description
		{
			set{description=value;}
			get{return description;}
		}

		/// <summary>
		/// RaiseExceptionEvent does not set ErrorCode, so handlers see an empty string.
		/// </summary>
		public string ErrorCode
		{
			set{errorCode=value;}
			get{return errorCode;}
		}
		public Icon ExceptionIcon
		{
			set{exceptionIcon=value;}
			get{return exceptionIcon;}
		}

		#endregion

		#region"Private Members"
		private int exceptionType=0;
		private Icon exceptionIcon = null;
		private string userMessage="";
		private string description="";
		private string errorCode="";
		#endregion
	}
}
