namespace Win32Mapi
{
	using System;

	/// <summary>
	/// Context: This class is used to store the information of mail envelop 
	/// </summary>
	public class MailEnvelop
	{
		/// <summary>
		/// Store the Id of the Mail
		/// </summary>
		public string id;
		/// <summary>
		/// Store the Date of the mail received
		/// </summary>
		public DateTime date;
		/// <summary>
		/// Store the From of the mail
		/// </summary>
		public string from;	
		/// <summary>
		/// Store the subject of the mail
		/// </summary>
		public string subject;
		/// <summary>
		/// To check whether mail is read or not
		/// </summary>
		public bool unread;
		/// <summary>
		/// To store the count of attachachments of the mail
		/// </summary>
		public int atts;
	}
	/// <summary>
	/// Context: This class is used to store the information of mail attachments 
	/// </summary>
	public class MailAttach
	{
		/// <summary>
		/// To store the position of the attachment in the folder
		/// </summary>
		public int position;
		/// <summary>
		/// To store the path of the attchment
		/// </summary>
		public string path;
		/// <summary>
		/// To store the name  of the attchment
		/// </summary>
		public string name;		
	}
}
