using System;
using System.Data;
using System.Text;
using System.Globalization;
using System.Collections;
using System.IO;


namespace IM.quabeRia.Web.Ftp
{
	#region UnixFileNode
	/// <summary>
	/// A file or directory read from, or written as, one line of a Unix-style LIST reply. It adds
	/// owner, group, permission string, link count and link target to the base node.
	/// </summary>
	public class UnixFileNode : FileNode
	{
		private string linksTo;
		private string permissions;
		private string owner;
		private string group;
		private bool isLink;
		private int numLinks;
		private string parentPath;

		public UnixFileNode()
		{
			isLink = false;
			owner = "";
			group = "";
			linksTo = "";
			permissions = "----------";
			numLinks = 0;
		}
		public UnixFileNode(string name, string fullname, bool isDirectory, string ext, DateTime lastWriteTime, long length, string dirName, 
			bool isLink, string owner, string group, string linksTo, string permissions, int links)
			:base(name, fullname, isDirectory, lastWriteTime, length, dirName, ext)
		{
			this.isLink = isLink;
			this.owner = owner;
			this.group = group;
			this.linksTo = linksTo;
			this.permissions = permissions;
			this.numLinks = links;
			this.parentPath = dirName;
		}

		public UnixFileNode(UnixFileNode unixFileNode) : base(unixFileNode)
		{
			if (unixFileNode == null) throw new ArgumentNullException("unixFileNode");
			this.isLink = unixFileNode.isLink;
			this.owner = unixFileNode.owner;
			this.group = unixFileNode.group;
			this.linksTo = unixFileNode.linksTo;
			this.permissions = unixFileNode.permissions;
			this.numLinks = unixFileNode.numLinks;
			this.parentPath = unixFileNode.parentPath;
		}
		public bool IsSymbolicLink
		{
			get
			{
				return isLink;
			}
		}
		/// <summary>
		/// Creates a copy of this UnixFileNode
		/// </summary>
		public override Object Clone()
		{
			return new UnixFileNode(this);
		}
		/// <summary>
		/// The owner of the current node.
		/// </summary>
		public string Owner
		{
			get
			{
				return owner;
			}
		}
		/// <summary>
		/// The group of the current node.
		/// </summary>
		public string Group
		{
			get
			{
				return group;
			}
		}
		/// <summary>
		/// If this is a link, then this gets the name of the original node.
		/// </summary>
		public string SymbolicLinkTo
		{
			get
			{
				return linksTo;
			}
		}
		/// <summary>
		/// Retrieves the number of links to this file/directory.
		/// </summary>
		public int Links
		{
			get
			{
				return numLinks;
			}
		}
		/// <summary>
		/// The permission string of the current node.
		/// </summary>
		public string Permissions
		{
			get
			{
				return permissions;
			}
		}
		/// <summary>
		/// Parses the textual representation of this file node in the unix format and fills in the class members with appropriate values.
		/// </summary>
		/// <param name="text">The textual representation.</param>
		/// <param name="absolutePath">The absolute path of the parent directory.</param>
		public override FileNode Parse(string text, string absolutePath)
		{
			string copy = text;
			if (text == null)
				throw new ArgumentNullException("text");
			if (absolutePath == null)
				throw new ArgumentNullException("absolutePath");

			try
			{
				string fullName = absolutePath;
				bool isDirectory = false;
				bool isLink = false;
				int numLinks,year;
				string month,date;
				string name="",extension="",linksTo = null;
				// Split on a single space gives empty pieces for runs of spaces, so this count
				// rejects only lines with fewer than eight spaces.
				string[] textSplit = text.Split(char.Parse(" "));
				if (textSplit.Length < 9)
					throw new ApplicationException();

				string[] tokens = new string[9];

				try 
				{
				// Takes the first eight fields and drops the spaces after each one. The rest of
				// the line, spaces included, becomes the name. Example: "-rw-------    1 owner
				// group       16 Feb  6 11:03 test.txt" gives "-rw-------", "1", "owner", "group",
				// "16", "Feb", "6", "11:03", "test.txt".
				for (int i =0 ;i<8;i++)
				{
					tokens[i] = text.Substring(0, text.IndexOf(" "));
						
					text = text.Remove(0, text.IndexOf(" "));
					for(; text.IndexOf(" ")==0; text = text.Remove(0,1));
				}
				tokens[8] = text;
				} catch 
				{
					// This runs when the line has no space left before eight fields are taken,
					// because IndexOf returns -1 and Substring throws. It retries with the group
					// column left empty, so size, month, day and time still land in tokens 4 to 7.
					text = copy;
					for (int i =0 ;i<8;i++)
					{
						if (i==3)
						{
							tokens[i] = "";
						}
						else
						{
							tokens[i] = text.Substring(0, text.IndexOf(" "));
						
							text = text.Remove(0, text.IndexOf(" "));

						}
						for(; text.IndexOf(" ")==0; text = text.Remove(0,1));
					}
					tokens[8] = text;

				}
				string permissions = tokens[0];
				if (permissions.Length != 10)
					throw new ApplicationException();
			
				// Links are also flagged as directories, so GetDirectories returns them. Delete
				// and DeleteDirectory test IsSymbolicLink first and remove them as links instead
				// of recursing into them.
				if (permissions.StartsWith("d"))
					isDirectory = true;
				else if (permissions.StartsWith("l"))
				{
					isDirectory = true;
					isLink = true;
				} 
				else 
				{
					isDirectory = false;
					isLink = false;
					// The extension starts at the first period and keeps it. "a.tar.gz" gives
					// ".tar.gz". Directories and links always get "".
					if ( text.IndexOf(".") >= 0 )
						extension = text.Substring(text.IndexOf("."));
				}
				numLinks = int.Parse(tokens[1]);
				string owner = tokens[2];
				string group = tokens[3];
				long length = long.Parse(tokens[4]);
				month = tokens[5];
				date = tokens[6];
				int hours=0,minutes=0;
				// Token 7 holds either a year or a time in HH:mm form. A time means the entry is
				// dated in the current year.
				if (tokens[7].IndexOf(":") == -1) 
					year = int.Parse(tokens[7]);
				else
				{
					year = DateTime.Now.Year;
					hours = int.Parse(tokens[7].Substring(0, tokens[7].IndexOf(":")));
					minutes = int.Parse(tokens[7].Substring(tokens[7].IndexOf(":")+1));
				}

				name = text;
				if (isLink)
				{
					// Splits "name -> target". The name drops the space before the arrow, and the
					// target starts after "-> ". For a link, FullName is set to the target, not to
					// the link's own path.
					name = text.Substring(0, text.IndexOf("->")-1);
					linksTo = text.Substring(text.IndexOf("->")+3);
					fullName = linksTo;
				}
				else
				{
					if (fullName.EndsWith("/"))
						fullName = fullName + name;
					else
						fullName = fullName + "/" + name;
				}

				DateTime modified = DateTime.Parse(month + " " + date + " " + year, new CultureInfo("en-US")); 
				// A time-stamped entry whose month is after the current month belongs to last
				// year. In March, "Nov 3 10:15" becomes November of the year before.
				if (tokens[7].IndexOf(":") != -1 && modified.Month > DateTime.Now.Month)
					modified = modified.AddYears(-1);
		
				// Hour and minute stay 0 when token 7 was a year.
				modified = new DateTime(modified.Year, modified.Month, modified.Day, hours, minutes,0);
				return new UnixFileNode(name, fullName, isDirectory, extension, modified, length, absolutePath, isLink, owner, group, linksTo,
					permissions, numLinks);
			}
			catch
			{
				// Any failure, including one from the fallback split, becomes a FormatException
				// that quotes the original line.
				throw new FormatException("A UnixFileNode could not be created using the following text: " + copy);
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
				while (reader.Peek() != -1)
				{
					string t = reader.ReadLine();
					// Skips blank lines and the leading "total N" summary line.
					if (t != "" & t.ToUpper().IndexOf("TOTAL") != 0)
						files.Add(Parse(t, path));
				}
				// Parse always returns UnixFileNode, so this typed array can be cast to
				// FileNode[].
				return (FileNode[])files.ToArray(typeof(UnixFileNode));
			}
			finally
			{
				try
				{
					// reader is null only when the StringReader constructor threw. The empty catch
					// stops the Close failure from replacing that exception.
					reader.Close();
				}
				catch {}
			}
		}

		/// <summary>
		/// Deletes the specified file or directory.
		/// </summary>
		public override void Delete(DirectoryList list, TextWriter clientOutput, TextWriter serverOutput)
		{
			if (IsSymbolicLink)
				DeleteLink(list, clientOutput, serverOutput);
			else if (IsDirectory)
			{				
				// Directories are gathered children first and removed only after all their
				// contents are gone, because RMD works only on an empty directory.
				ArrayList seenDirs = new ArrayList();
				DeleteDirectory(list, clientOutput, serverOutput, seenDirs);	
				foreach (string dir in seenDirs)
				{
					// Every command is followed by reading its reply, so commands and replies stay
					// paired on the connection.
					clientOutput.WriteLine(list.Connection.SendCommand(FtpCommand.Rmd, dir));
					serverOutput.WriteLine(list.Connection.ReceiveReply());
				}
			}
			else
				DeleteFile(list, clientOutput, serverOutput);
		}
		/// <summary>
		/// Deletes the file that this node specifies.
		/// </summary>
		private void DeleteFile(DirectoryList list, TextWriter clientOutput, TextWriter serverOutput)
		{
			clientOutput.WriteLine(list.Connection.SendCommand(FtpCommand.Dele, FullName));
			serverOutput.WriteLine(list.Connection.ReceiveReply());
		}
		/// <summary>
		/// Deletes the symbolic link itself, not its target.
		/// </summary>
		private void DeleteLink(DirectoryList list, TextWriter clientOutput, TextWriter serverOutput)
		{
			// A link's FullName is its target, so the link's own path is rebuilt from its parent
			// directory and its name.
			string path = parentPath.EndsWith("/") ? parentPath + Name : parentPath + "/" + Name;
			clientOutput.WriteLine(list.Connection.SendCommand(FtpCommand.Dele, path));
			serverOutput.WriteLine(list.Connection.ReceiveReply());
		}
		/// <summary>
		/// Deletes the directory that this node specifies.
		/// </summary>
		private void DeleteDirectory(DirectoryList list, TextWriter clientOutput, TextWriter serverOutput, ArrayList seenDirs)
		{			
			// Files go first, then subdirectories. "." and ".." are skipped so the walk never
			// revisits this directory or climbs to its parent.
			foreach (UnixFileNode file in GetFiles(list, clientOutput, serverOutput))
				file.DeleteFile(list, clientOutput, serverOutput);
			foreach (UnixFileNode dir in GetDirectories(list, clientOutput, serverOutput))
			{
				if (dir.Name != "." && dir.Name != "..")
					if (dir.IsSymbolicLink)
					{
						dir.DeleteLink(list, clientOutput, serverOutput);
					}
					else
						dir.DeleteDirectory(list, clientOutput, serverOutput, seenDirs);
					
			}
			// Each directory is recorded once, so it gets exactly one RMD.
			if (!seenDirs.Contains(FullName))
				seenDirs.Add(FullName);
		}

		/// <summary>
		/// Gets all of the directories contained in the current directory.
		/// </summary>
		public override FileNode[] GetDirectories(DirectoryList list, TextWriter clientOutput, TextWriter serverOutput)
		{
			byte[] utf8 = list.GetList(FullName, clientOutput, serverOutput);				
			ArrayList nodes = new ArrayList(FromFtpList(Encoding.UTF8.GetString(utf8), FullName));
			// Steps i back after a removal so the element that moves into slot i is still checked.
			for (int i=0; i < nodes.Count; ++i)
				if (!((FileNode)nodes[i]).IsDirectory)
					nodes.RemoveAt(i--);
			return (FileNode[])nodes.ToArray(typeof(UnixFileNode));
		}

		/// <summary>
		/// Gets all of the files contained in the current directory.
		/// </summary>
		public override FileNode[] GetFiles(DirectoryList list, TextWriter clientOutput, TextWriter serverOutput)
		{
			byte[] utf8 = list.GetList(FullName, clientOutput, serverOutput);				
			ArrayList nodes = new ArrayList(FromFtpList(Encoding.UTF8.GetString(utf8), FullName));
			for (int i=0; i < nodes.Count; ++i)
				if(((FileNode)nodes[i]).IsDirectory)
					nodes.RemoveAt(i--);
			return (FileNode[])nodes.ToArray(typeof(UnixFileNode));
		}
		/// <summary>
		/// Returns a textual representation of the file in the same format that the LIST command of ftp returns when it is used with unix servers.
		/// Example: -rw-------    1 owner    group       16 Feb  6 11:03 test.txt
		/// </summary>
		public override string ToString()
		{
			StringBuilder s;
			s = new StringBuilder(Permissions + " ");
			s = s.Append(LeftPad(Links.ToString(), 3) + " ");
			s = s.Append(RightPad(Owner, 8) + " ");
			s = s.Append(RightPad(Group, 8) + " ");
			s = s.Append(LeftPad(Length.ToString(), 8));
			// As in ls, entries from the last six months show a time and older ones show a year.
			// Parse accepts either form.
			if (LastWriteTime > DateTime.Now.AddMonths(-6))
				s = s.Append(LastWriteTime.ToString(" MMM dd HH:mm "));
			else
				s = s.Append(LastWriteTime.ToString(" MMM dd  yyyy "));
			if (IsSymbolicLink)
				s = s.Append(Name + " -> " + SymbolicLinkTo);
			else
				s = s.Append(Name);
			return s.ToString();
		}
	}
	#endregion
}
