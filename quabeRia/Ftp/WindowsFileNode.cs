#region using

using System;
using System.Text;
using System.Globalization;
using System.Collections;
using System.IO; 
using System.Data; 

#endregion


namespace IM.quabeRia.Web.Ftp
{
	#region WindowsFileNode
	/// <summary>
	/// Represents a file or directory on a windows-based file system.
	/// </summary>
	


	public class WindowsFileNode : FileNode
	{
		#region "Current File Info (private members)"
			private struct FilesInfo
			{
				private bool    isDirectory; 
				private String  fName ; 
				private long    fSize ; 
				private String	fType ; 
				private String  fModified ; 
			}
	#endregion

		#region "Constants"
		#endregion

		#region "Declarations"
		#endregion

		#region "Class Variables"
        private static NumberFormatInfo numFormat;	
        private String m_strCurrentWorkingDir = "";
		private String m_strError = "" ;
		private String m_strRootDir = "/";
		private Int32 m_iServerOS = 2;
		#endregion

		#region "Constructors and Destructors"
		public WindowsFileNode(string name, string fullname, bool isDirectory, string ext, DateTime lastWriteTime, long length, string dirName)
			:base(name, fullname, isDirectory, lastWriteTime, length, dirName, ext)
		{

		}
		public WindowsFileNode()
		{
		}
		
		public WindowsFileNode(WindowsFileNode node) : base(node)
		{
		}

        static WindowsFileNode()
        {
            numFormat = new NumberFormatInfo();
            numFormat.NumberDecimalDigits = 0;
        }

		#endregion
		/// <summary>
		/// Parses the textual representation of this file node and fills in the class members with appropriate values.
		/// </summary>
		/// <param name="text">The textual representation.</param>
		/// <param name="absolutePath">The absolute path of the parent directory.</param>
		public override FileNode Parse(string text, string absolutePath)
		{
			string copy = text;
			try
			{
				string month, day, year, hour, minute, extension="";
				string week;
				string name,linksTo = null;
				string[] textSplit = text.Split(System.Convert.ToChar(" "));
				if (textSplit.Length < 6)
					throw new ApplicationException();
			
				{
					month = text.Substring(0, 2);
					day = text.Substring(3, 2);
					year = text.Substring(6, 2);
		
					hour = text.Substring(10, 2);
					minute = text.Substring(13, 2);
					week = text.Substring(15, 2);


					text = text.Substring(17);
            
					long length = 0;
					bool isDir = false;
					for (; text.StartsWith(" "); text = text.Substring(1));
					if (text.StartsWith("<DIR>"))
					{
						isDir = true;
						length = 0;
						text = text.Substring(5);
						for (; text.StartsWith(" "); text = text.Substring(1));
					}
					else
					{
						isDir = false;
						length = long.Parse(text.Split(char.Parse(" "))[0]);
						text = text.Substring(text.Split(char.Parse(" "))[0].Length);
						for (; text.StartsWith(" "); text = text.Substring(1));
					}
					name = text;

					if (int.Parse(year) < 70)
						year = "20" + year;
					else
						year = "19" + year;

					int hours = int.Parse(hour);
					if (week.ToUpper() == "PM")
					{
						if (hours != 12)
							hours+= 12;
					}
					else if (hours == 12)
						hours = 0;

					DateTime modified = DateTime.Parse(month + " " + day + " " + year, new CultureInfo("en-US")); 
					modified = new DateTime(modified.Year, modified.Month, modified.Day, hours, int.Parse(minute),0);
	
					string fullName = absolutePath;
					if (fullName.EndsWith("/"))
						fullName = fullName + name;
					else
						fullName = fullName + "/" + name;

					return new WindowsFileNode(name, fullName, isDir, extension, modified, length, absolutePath);

				}
			}
			catch
			{
				throw new FormatException("A WindowsFileNode could not be created using the following text: " + copy);
			}
		}

		/// <summary>
		/// Converts the FTP LIST command into a FileNode[] array.
		/// </summary>
		public override FileNode[] FromFtpList(string list, string path)
		{
            StringReader reader = null;
            try
            {
                reader = new StringReader(list);
                ArrayList files = new ArrayList();
                string t;
                while (reader.Peek() != -1)
                {
                    t = reader.ReadLine();
                    files.Add(Parse(t, path));
                }
                return (FileNode[])files.ToArray(typeof(WindowsFileNode));
            }
            finally
            {
                try
                {
                    reader.Close();
                }
				catch {}
            }
		}

		/// <summary>
		/// Deleting is not supported for Windows file nodes.
		/// </summary>
		public override void Delete(DirectoryList list, TextWriter clientOutput, TextWriter serverOutput)
		{
			throw new NotSupportedException("Deleting is not supported for Windows file nodes.");
		}

		/// <summary>
		/// Gets all of the directories contained in the current directory.
		/// </summary>
		public override FileNode[] GetDirectories(DirectoryList list, TextWriter clientOutput, TextWriter serverOutput)
		{

			byte[] utf8 = list.GetList(DirectoryName, clientOutput, serverOutput);				
			ArrayList nodes = new ArrayList(FromFtpList(Encoding.UTF8.GetString(utf8), DirectoryName));
			for (int i=0; i < nodes.Count; ++i)
				if (!((FileNode)nodes[i]).IsDirectory)
					nodes.RemoveAt(i--);
			return (FileNode[])nodes.ToArray(typeof(WindowsFileNode));
		}

		/// <summary>
		/// Gets all of the files contained in the current directory.
		/// </summary>
		public override FileNode[] GetFiles(DirectoryList list, TextWriter clientOutput, TextWriter serverOutput)
		{
			byte[] utf8 = list.GetList(DirectoryName, clientOutput, serverOutput);				
			ArrayList nodes = new ArrayList(FromFtpList(Encoding.ASCII.GetString(utf8), DirectoryName));
			for (int i=0; i < nodes.Count; ++i)
				if(((FileNode)nodes[i]).IsDirectory)
					nodes.RemoveAt(i--);
			return (FileNode[])nodes.ToArray(typeof(WindowsFileNode));
		}
		public FileNode[] GetFiles(DirectoryList list, TextWriter clientOutput, TextWriter serverOutput, string test)
		{
			byte[] utf8 = list.GetList(DirectoryName, clientOutput, serverOutput);				
			ArrayList nodes = new ArrayList(FromFtpList(Encoding.ASCII.GetString(utf8), DirectoryName));
			for (int i=0; i < nodes.Count; ++i)
				if(((FileNode)nodes[i]).IsDirectory)
					nodes.RemoveAt(i--);
			return (FileNode[])nodes.ToArray(typeof(WindowsFileNode));
		}
		/// <summary>
		/// Returns a textual representation of the file node in the same format that the LIST command of ftp returns when used with windows servers.
		/// Example: 02/06/2003  11:02a                9 test.txt
		/// </summary>
		public override string ToString()
		{
			StringBuilder s = new StringBuilder(LastWriteTime.ToString("MM/dd/yyyy  hh:mmt      ").ToLower());
			if (IsDirectory)
				s = s.Append("<DIR>          ");
			else
				s = s.Append(LeftPad(Length.ToString("n", numFormat),14) + " ");
			s = s.Append(Name);
			return s.ToString();
		}

		/// <summary>
		/// Creates a copy of this WindowsFileNode
		/// </summary>
		public override object Clone()
		{
			return new WindowsFileNode(this);
		}
		#region "Class Methods"

		#region FFFParseStringArrayForWindows
		private DataTable FFFParseStringArrayForWindows(string[] l_arrFiles)
		{
		
			DataTable dttResults = new DataTable(m_strCurrentWorkingDir);
	
			dttResults.Columns.Add(new DataColumn("FileType",System.Type.GetType("System.Int32")));
			dttResults.Columns.Add(new DataColumn("FileName",System.Type.GetType("System.String")));
			dttResults.Columns.Add(new DataColumn("FilePath",System.Type.GetType("System.String")));
			dttResults.Columns.Add(new DataColumn("CreatedDate",System.Type.GetType("System.String")));
			dttResults.Columns.Add(new DataColumn("FileSize",System.Type.GetType("System.Int32")));
		
			string strCurrentLine = "";
			char[] tempchar = new char[2];
			tempchar[0] = ' ';
			tempchar[1] = '\0';
			string[] strarrFields = new string[5];
	            
			// Parse each input string separately
			foreach (Object l_strCurrentLine in l_arrFiles)
			{
				strCurrentLine = (String)l_strCurrentLine;
		
				strCurrentLine.Trim();
		
				// Break out of the foreach loop when we reach
				// an empty string (this should be the last one).
				// This avoids a System.IndexOutOfRangeException 
				if ((strCurrentLine == null) ||
					(strCurrentLine.Length == 0))
				{
					break;
				}
		
				// Split the line into it's five fields
				strarrFields = FFFSplitStringForWindows(strCurrentLine); 
		
				if ((strarrFields.Length == 1) || (strarrFields.Length == 0))
				{
					continue;
				}
		
				DataRow drNew = dttResults.NewRow();
		
				if (FFFGetFileInfoForWindows(strarrFields ,ref drNew) == 1)
					if (drNew != null) dttResults.Rows.Add( drNew ); 
			}

			return dttResults;
		} // End of FFFParseStringArrayForWindows
		#endregion 
		
		#region FFFSplitStringForWindows
		/// <summary>
		/// Splits the specified line of a Windows directory listing into:
		/// -- Date
		/// -- Time
		/// -- File type ('D' => Directory, 'N' => File)
		/// -- File size (0 for directories)
		/// -- File name
		/// There are some problems with this parser when using Windows
		/// servers and files with 'spaces' in the filename (since space
		/// is a field delimiter).  This method takes it's best shot at 
		/// trying to make sense of the messages from Windows servers.
		/// </summary>
		private string[] FFFSplitStringForWindows(string l_strInString)
		{
			string[] strarrFields= new string[5];;
			string strTempField = "";
			char[] tempchar = new char[2];
			tempchar[0] = ' ';
			tempchar[1] = '\0';
			int intCurrentField = 0;

			for (int i = 0; i < l_strInString.Length; i++)
			{
				// Split on space
				if (l_strInString[i] == ' ')
				{
					// Allow a few splits
					if (intCurrentField <= 1)
					{
						strarrFields[intCurrentField] = strTempField;
						intCurrentField++;

						strTempField = "";
						if (l_strInString[(i+1)] == ' ')
						{
							i++;
							// Move to the next non-space character
							while (l_strInString[i] == ' ') i++;
							i--;
						}
					}
					else if (intCurrentField == 2)
					{
						// A leading '<' marks a directory
						if (strTempField[0] == '<')
						{
							// This is a directory
							strarrFields[intCurrentField] = "D";
							intCurrentField++;
							strarrFields[intCurrentField] = "0";
							intCurrentField++;
							i++;
							// Move from the "<DIR>" to the actual
							// text (directory name or file size)
							while (l_strInString[i] != ' ') i++;
						}
						else
						{
							strarrFields[intCurrentField] = "N";
							intCurrentField++;
							strarrFields[intCurrentField] = strTempField;
							intCurrentField++;
						}
					}
				}
				else if (intCurrentField == 4)
				{
					// We've reached the filename.  All Windows pipe-
					// delimited fields end with '|', so I'll assume
					// that this is the end of the line.  This also
					// help deal with filenames containing spaces.
					strTempField = "";
					for (; i < l_strInString.Length; i++)
						strTempField += l_strInString[i];

					strTempField = strTempField.Substring(0, strTempField.Length -1);
					strarrFields[intCurrentField] = strTempField;
				}
				else
				{			
					strTempField +=  l_strInString[i];
				}
			}

			return 	strarrFields;
		} // End of "FFFSplitStringForWindows"
		#endregion 

		#region FFFGetFileInfoForWindows
		private int FFFGetFileInfoForWindows(string[] l_strarrFields, ref DataRow l_drNew )
		{
			string strField = "";
			string strFileName = "";
			string strFilePath = "";
			string strCreatedDate = "";
			int intFileType = 0;
			int intFileSize = 0;
			

			int intCurrentField = 0;
			foreach (Object objField in l_strarrFields)
			{
				strField = (String)objField;
				if (strField == null)
				{
					break;
				}
				switch (intCurrentField)
				{
					case 0: // Date
						strCreatedDate = strField;
						break;

					case 1: // Time
						break;

					case 2: // Type
						// We can tell it's a directory at this point
						if (strField.Equals("N"))
						{
							intFileType = 1;
						}
						else if (strField.Equals("D"))
						{
							intFileType = 2;
						}
						break;

					case 3: // Size
						try
						{
							intFileSize = Int32.Parse(strField);
						}
						catch (FormatException)
						{
							intFileSize = 0;
						}
						break;

					case 4: // File Name
						strFileName = strField;
						break;
				}

				intCurrentField++;
			}

			if ((strFileName == ".") || (strFileName == ".."))
			{
				l_drNew = null;
				return 0;
			}
			if (m_strCurrentWorkingDir.EndsWith("/"))
			{
				strFilePath = m_strCurrentWorkingDir + strFileName;
			}
			else
			{
				strFilePath = m_strCurrentWorkingDir + "/" + strFileName;
			}
							
			l_drNew[0] = intFileType;
			l_drNew[1] = strFileName;
			l_drNew[2] = strFilePath;
			l_drNew[3] = strCreatedDate;
			l_drNew[4] = intFileSize;

			return 1;
		}// End "FFFGetFileInfoForWindows"
		#endregion 


		#endregion //  "Class Methods"
	}
	#endregion
}
