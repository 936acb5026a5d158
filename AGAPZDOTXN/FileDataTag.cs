namespace NSFileDataTag
{
	using System;
	using System.IO;
	using NSDirectorySize;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Context: This class is used to save the information of a file, or a directory 
	/// </summary>
	public class FileDataTag
    {
		/// <summary>
		/// Store the type of drive the file is in(Special, Network, Files , Folder, Removable, Hard etc)
		/// </summary>
		private string fileDataType;
		/// <summary>
		/// Store the name of the file
		/// </summary>
		private string fileDataName;
		/// <summary>
		/// Store the extension of the file
		/// </summary>
		private string fileDataExtension;
		/// <summary>
		/// Store the path : join name and extension to create a path
		/// </summary>
		private string fileDataPath;
		/// <summary>
		/// Stores a description : this is sometimes more specific of the type
		/// </summary>
		private string fileDataDescription;
		/// <summary>
		/// Store the file size : not used if the item is a drive or folder
		/// </summary>
		private long fileDataSize;
		/// <summary>
		/// Store the number of files in a FOLDER(DIRECTORY) or DRIVE : not used if the item is a file
		/// </summary>
		private long fileCount;
		/// <summary>
		/// Store the number of folders in a DRIVE : not used if the item is a folder or file
		/// </summary>
		private long folderCount;

		/// <summary>
		/// This method calls the unmanaged code to give the drive type
		/// </summary>
		/// <param name="RootPathName">RootPathName of that drive</param>
		/// <returns>returns the type code of that drive</returns>
        [DllImport("kernel32", CharSet=CharSet.Ansi)]  
        static extern int GetDriveType(string RootPathName);

		/// <summary>
		/// This constructor takes a DirectoryInfo object and populates the FileDataTag structure
		/// </summary>
		/// <param name="dirInfo">DirectoryInfo object of that path whose information we need</param>
		public FileDataTag(DirectoryInfo dirInfo)
		{
			// For a path such as C:\Temp\Sub, the name becomes "Sub" and the path becomes
			// "C:\Temp\", keeping its trailing separator. For a root such as C:\ the name comes
			// out empty and the path stays "C:\".
			string dirPath = dirInfo.FullName;
			fileDataName = dirPath.Substring(dirPath.LastIndexOf(System.IO.Path.DirectorySeparatorChar)+1);
			fileDataPath = dirPath.Substring(0, dirPath.LastIndexOf(System.IO.Path.DirectorySeparatorChar)+1);

			// System is tested before Hidden, so a folder with both attributes is reported as a
			// system folder.
			if ((dirInfo.Attributes & System.IO.FileAttributes.System) == System.IO.FileAttributes.System)
			{
				fileDataType = "system folder";
				fileDataDescription = "System Folder";
			}
			else if ((dirInfo.Attributes & System.IO.FileAttributes.Hidden) == System.IO.FileAttributes.Hidden)
			{
				fileDataType = "special folder";
				fileDataDescription = "Special Folder";
			}
			else
			{
				fileDataType = "directory";
				fileDataDescription = "File Folder";
			}
			int theDriveType;
			// This runs after the attribute checks, so a root directory always ends with type
			// "drive", whatever its attributes.
			if(dirInfo.Parent == null)
			{
					fileDataType = "drive";
					fileDataName = "";
					theDriveType = GetDriveType(dirPath);
					// Codes other than 2 to 5 leave the folder description from the attribute
					// branch in place.
					if(theDriveType==5)
						fileDataDescription = "CDROM Drive";		
					else if(theDriveType==4)
						fileDataDescription = "Network Drive";		
					else if(theDriveType==3)
						fileDataDescription = "System Drive";		
					else if(theDriveType==2)
						fileDataDescription = "Removable Drive";		
			}

			// Counts and size are filled for folders and drives alike. Extension is never set by
			// this constructor, so it stays null.
			NSDirectorySize.DirectorySize dirSize = new DirectorySize();
			dirSize.calculateDirectory(dirPath,false);
			fileCount = dirSize.GetFileCount;
			folderCount = dirSize.GetDirectoryCount;
			fileDataSize = dirSize.GetDirectorySize;
			dirSize = null;
		}
		
		/// <summary>
		/// This constructor takes a FileInfo object and populates the FileDataTag structure
		/// </summary>
		/// <param name="fileInfo">FileInfo object of that path whose information we need</param>
		public FileDataTag(FileInfo fileInfo)
		{		
			// Only name, type, size and path are set here. Description and extension stay null,
			// and both counts stay 0.
			fileDataName = fileInfo.Name;
			fileDataType = "file";
			fileDataSize = fileInfo.Length;

			// DirectoryName ends with a backslash only for a drive root, so Path always ends with
			// exactly one separator.
			if (fileInfo.DirectoryName.EndsWith("\\") == true)
				fileDataPath = fileInfo.DirectoryName;
			else
				fileDataPath = fileInfo.DirectoryName + "\\";
		}

		/// <summary>
		/// This constructor takes a type, filepath andflag to populate the FileDataTag structure
		/// being a system folder, drive, special folder and the information gathering flag, this can get the size and details
		/// </summary>
		/// <param name="path">Path whose information is required</param>
		/// <param name="type">Type of that path</param>
		/// <param name="infoGathering">Information Gathrering flag whether to go into deapth of that path and gather information</param>
		public FileDataTag(string path, string type, string infoGathering)
		{
			DirectoryInfo dirInfo = new DirectoryInfo(path);
			fileDataType = type;
            // For "root" the size and counts are never assigned and keep their default of 0.
            if(type=="root")
			{
				fileDataName = "My Computer";
				fileDataPath = path;
				fileDataDescription = "Special Folder";			
			}
			else
			{
				if(type == "drive")
				{	
					// If the drive code is not 2 to 5, the description stays null for a drive.
					int theDriveType = GetDriveType(path);
					if(theDriveType==5)
						fileDataDescription = "CDROM Drive";		
							else if(theDriveType==4)
						fileDataDescription = "Network Drive";		
					else if(theDriveType==3)
						fileDataDescription = "System Drive";		
					else if(theDriveType==2)
						fileDataDescription = "Removable Drive";	
				}
				else if(type=="special folder")
					fileDataDescription = "Special Folder";
				else if(type=="system folder")
					fileDataDescription = "System Folder";
				else
					fileDataDescription = "File Folder";

				// A drive root like "D:\" gets an empty name. Its path is still cut up to the last
				// separator, giving "D:\".
				if(path.EndsWith(":\\") == true)
					fileDataName = "";
				else
					fileDataName = path.Substring(path.LastIndexOf(System.IO.Path.DirectorySeparatorChar)+1);

				fileDataPath = path.Substring(0, path.LastIndexOf(System.IO.Path.DirectorySeparatorChar)+1);
				// The dot must be past index 0, so "a.txt" gets ".txt" but ".profile" gets no
				// extension. When there is no extension, the value is a single space rather than
				// null or empty.
				if(fileDataName.LastIndexOf(".") > 0)
					fileDataExtension = fileDataName.Substring(fileDataName.LastIndexOf("."));
				else
					fileDataExtension = " ";

				// Only the exact string "Full" triggers the directory scan. Any other value,
				// including null, records zeros.
				if(infoGathering == "Full")
				{		
					DirectorySize dirSize = new DirectorySize();
					dirSize.calculateDirectory(path,true);
					fileDataSize = dirSize.GetDirectorySize;
					fileCount = dirSize.GetFileCount;
					folderCount = dirSize.GetDirectoryCount; 
				}
				else
				{
					fileDataSize = 0;
					fileCount = 0;
					folderCount = 0;
				}
			}
		}

		/// <summary>
		/// Type of file if the file is, special folder, system folder etc
		/// </summary>
		public string Type
		{
			get
			{
				return fileDataType;
			}
			set
			{
				fileDataType = value;
			}
		}

		/// <summary>
		/// Name of the file 
		/// </summary>
		public string Name
		{
			get
			{
				return fileDataName;
			}
			set
			{
				fileDataName = value;
			}
		}

		/// <summary>
		/// Extension of the file
		/// </summary>
		public string Extension
		{	
			get
			{
				return fileDataExtension;
			}
			set
			{
				fileDataExtension = value;
			}
		}

		/// <summary>
		/// Path of the file
		/// </summary>
		public string Path
		{
			get
			{
				return fileDataPath;
			}
			set
			{
				fileDataPath = value;
			}
		}

		/// <summary>
		/// Description of that file
		/// </summary>
		public string Description
		{
			get
			{
				return fileDataDescription;
			}
			set
			{
				fileDataDescription = value;
			}
		}

		/// <summary>
		/// Returns the size of the file
		/// </summary>
		public long FileSize
		{
			get
			{
				return fileDataSize;
			}
			set
			{
				fileDataSize = value;
			}
		}

		/// <summary>
		/// Returns the count of the Number of files in the folder
		/// </summary>
		public long FileCount
		{
			get
			{
				return fileCount;
			}
			set
			{
				fileCount = value;
			}
		}
		
		/// <summary>
		/// Returns the count of the nunber of subduirectories in that folder
		/// </summary>
		public long FolderCount
		{
			get
			{
				return folderCount;
			}
			set
			{
				folderCount = value;
			}
		}
	}
}
