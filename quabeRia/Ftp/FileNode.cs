/*
 * Holds the metadata of one entry in a remote directory listing (name, full path, directory flag,
 * timestamp, size, parent directory and extension) and leaves parsing and directory operations to
 * subclasses. Fields are set only by the constructors, so an instance does not change after it is
 * built. Equality uses only FullName, while sorting uses Name. ToString formats a listing-style
 * line using the shared number format.
 */
using System;
using System.IO;
using System.Text;
using System.Globalization;

namespace IM.quabeRia.Web.Ftp
{
	#region FileNode class

	/// <summary>The FileNode class represents a File Node.</summary>
	/// <remarks>This class also implements ICloneable and  IComparable.</remarks>
	public abstract class FileNode : System.IComparable, System.ICloneable
	{
		#region Private Static Fields
		/// <summary>
		/// Built once by the static constructor with zero decimal digits, so ToString's "n" format
		/// groups digits without a fraction, e.g. 64688 becomes "64,688".
		/// </summary>
		private static NumberFormatInfo numFormat;
		#endregion

		#region Public Properties
		public string Extension
		{
			get { return ext; }
		}

		public bool IsDirectory
		{
			get { return isDir; }
		}

		public string DirectoryName
		{
			get { return dirName; }
		}

		public string Name
		{
			get { return filename;  }
		}

		public string FullName
		{
			get { return fullPath; }
		}

		public long Length
		{
			get { return size; }
		}

		public DateTime LastWriteTime
		{
			get { return dt; }
		}
		#endregion

		#region Constructors
		static FileNode()
		{
			numFormat = new NumberFormatInfo();
			numFormat.NumberDecimalDigits = 0;
		}

		/// <summary>
		/// Uses empty strings and DateTime.MinValue so that the string properties of a default node
		/// are not null.
		/// </summary>
		public FileNode()
		{
			filename = "";
			fullPath = "";
			isDir = false;
			dt = DateTime.MinValue;
			size = 0;
			dirName = "";
			ext = "";
		}

		/// <summary>
		/// ext is not null-checked, unlike the three other strings, so Extension may be null.
		/// </summary>
		public FileNode(string name, string fullname, bool isDirectory,DateTime lastWriteTime, long length, string dirName, string ext)
		{
			if (name == null) throw new ArgumentNullException("name");
			if (fullname == null) throw new ArgumentNullException("fullname");
			if (dirName == null) throw new ArgumentNullException("dirName");

			filename = name;
			fullPath = fullname;
			isDir = isDirectory;
			dt = lastWriteTime;
			size = length;
			this.dirName = dirName;
			this.ext = ext;
		}

		public FileNode(FileNode fileNode)
		{
			if (fileNode == null) throw new ArgumentNullException("fileNode");

			dirName = fileNode.dirName;
			dt = fileNode.dt;
			filename = fileNode.filename;
			fullPath = fileNode.fullPath;
			isDir = fileNode.isDir;
			size = fileNode.size;
			ext = fileNode.ext;
		}
		#endregion

		#region Public Methods
		public abstract void Delete(DirectoryList list, TextWriter clientOutput, TextWriter serverOutput);

		public abstract FileNode[] GetDirectories(DirectoryList list, TextWriter clientOutput, TextWriter serverOutput);

		public abstract FileNode[] GetFiles(DirectoryList list, TextWriter clientOutput, TextWriter serverOutput);

		public abstract FileNode[] FromFtpList(string list, string path);

		public abstract FileNode Parse(string text, string absolutePath);

		public abstract object Clone();

		/// <summary>
		/// Compares the argument's name to this one's, reversing the usual order, so a sort puts
		/// "b" before "a". A null or non-FileNode argument throws.
		/// </summary>
		public int CompareTo(object obj)
		{
			FileNode node = obj as FileNode;
			if(node == null) throw new ArgumentException("obj is not of type FileNode.", "obj");
			return node.Name.CompareTo(this.Name);
		}

		public override bool Equals(object obj)
		{
			return obj is FileNode && this == (FileNode) obj;
		}

		/// <summary>
		/// Two nulls are equal; otherwise only FullName counts, so nodes that differ in size or
		/// time but share a path are equal.
		/// </summary>
		public static bool operator == (FileNode lhs, FileNode rhs)
		{
			if((object)lhs==null && (object)rhs==null) return true;
			if((object)lhs==null || (object)rhs==null) return false;
			return lhs.FullName == rhs.FullName;
		}

		public static bool operator != (FileNode lhs, FileNode rhs)
		{
			// object.Equals calls the Equals override for two non-null nodes, which uses ==, so
			// the two operators always give opposite results.
			return !object.Equals(lhs, rhs);
		}

		public override string ToString()
		{
			// 5/29/97	10:00p       64,688  demo.asp
			// Jan-28-98       10:00AM    <DIR>          NewProj

			StringBuilder sb = new StringBuilder(this.LastWriteTime.ToString("MM/dd/yyyy  hh:mmt      ").ToLower());
			// "<DIR>" plus ten spaces is 15 characters, the same width as the 14-column size field
			// and its trailing space, so names line up.
			if(this.IsDirectory) sb = sb.Append("<DIR>          ");
			else sb = sb.Append(this.LeftPad(this.Length.ToString("n",FileNode.numFormat), 14) + " ");
			
			sb = sb.Append(this.Name);
			return sb.ToString();
		}

		#endregion

		#region Utility
		/// <summary>
		/// Truncates first, then pads, so the result is exactly length characters:
		/// LeftPad("64,688", 14) adds 8 leading spaces.
		/// </summary>
		protected string LeftPad(string value, int length)
		{
			if(value.Length > length) value = value.Substring(0, length);
			while(value.Length < length) value = " " + value;
			return value;
		}

		protected string RightPad(string value, int length)
		{
			if(value.Length > length) value = value.Substring(0, length);
			while(value.Length < length) value = value + " ";
			return value;
		}
		#endregion

		#region Private Fields
		private long size;
		private string filename;
		private string ext;
		private string fullPath;
		private string dirName;
		private bool isDir;
		private DateTime dt;
		#endregion


	}

	#endregion
}
