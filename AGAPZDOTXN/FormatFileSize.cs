namespace NSFormatFileSize
{	
	using System;
	using System.Globalization;

	/// <summary>
	/// Context: To format file or directory size into KB or MB or GB 
	/// </summary>
	public class FormatFileSize
    {
		/// <summary>
		/// Store the formatted string of the file or directory like in KB 
		/// </summary>
		private string returnString;

		/// <summary>
		/// Constructor to format the file or directory size into KB or MB or GB
		/// </summary>
		/// <param name="fileSize">Size in bytes of the file or directory to be formatted</param>
		public FormatFileSize(long fileSize)
		{
			float tempFloat = 0; 
			returnString = "0 Bytes";

			// Each tier uses integer division, so 1023 bytes stays in Bytes and 1024 bytes moves
			// to KB.
			if ((fileSize/1024) < 1)
				returnString = fileSize.ToString() + " Bytes";

			else if ((fileSize/1048576) < 1)
			{
				if((fileSize%1) >= 0.5)
					tempFloat = (fileSize/1024)+1;
				else
					tempFloat = (float)fileSize/1024; 

				// "F" gives the current culture's default decimals. The cut keeps two digits after
				// the culture's separator, so 1536 bytes shows as "1.50 KB".
				returnString = tempFloat.ToString("F");
				returnString = returnString.Substring(0,returnString.LastIndexOf(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)+3); 
				returnString += " KB";
			}
			else if ((fileSize/1073741824) < 1)
			{			
				if((fileSize%1) >= 0.5)
					tempFloat = (fileSize/1048576)+1;
				else
					tempFloat = (float)fileSize/1048576; 

				returnString = tempFloat.ToString("F");
				returnString = returnString.Substring(0,returnString.LastIndexOf(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)+3); 
				returnString += " MB";
			}
			else
			{
				if((fileSize%1) >= 0.5)
					tempFloat = (fileSize/1073741824)+1;
				else
					tempFloat = (float)fileSize/1073741824; 

				returnString = tempFloat.ToString("F");
				returnString = returnString.Substring(0,returnString.LastIndexOf(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)+3); 
				returnString += " GB";
			}
		}

		/// <summary>
		/// Returns the formatted string
		/// </summary>
		public string GetFormattedString
		{
			get
			{
				return returnString;
			}
		}
	}
}
