namespace NSDirectoryCount
{
	using System;
	using System.IO;
	using System.Windows.Forms;

	/// <summary>
	/// Context: This is the structure used to store the count of files, directories and sizes. 
	/// </summary>
	public class DirectoryCount
    {
		/// <summary>
		/// The files count 
		/// </summary>
		private long fileCount;
		/// <summary>
		/// The directory count to store the directory that exists 
		/// </summary>
		private long directoryCount;
		/// <summary>
		/// To cancel the calculation of file, folder size 
		/// </summary>
		private bool cancelCount;

		/// <summary>
		/// Constructor to initialize counters and cancelCount
		/// </summary>
		public DirectoryCount()
		{
			ResetCounters();
			cancelCount = false;
		}

		/// <summary>
		/// Resets all the counter to initial values  
		/// </summary>
		public void ResetCounters()
		{
			fileCount = 0;
			directoryCount = 0;
			cancelCount = false;
		}

		/// <summary>
		/// This function cancels the calculation of the files and directory size
		/// </summary>
		public bool CancelCalculation
		{
			get
			{
				return cancelCount;
			}
			set
			{
				this.cancelCount = value;
			}
		}

		/// <summary>
		/// This function returns the file count
		/// </summary>
		public long GetFileCount
		{
			get
			{
				return fileCount;
			}
		}

		/// <summary>
		/// This function returns the directory count
		/// </summary>
		public long GetDirectoryCount	
		{
			get
			{
				return directoryCount;
			}
		}

		/// <summary>
		/// This function calculates the files and directory count
		/// </summary>
		/// <param name="path">Path of the directory whose files and directory count need to be calculated</param>
		/// <param name="drillingDown">Stores whether sub directories are also calulated</param>
		public void calculateDirectory(string path, Boolean drillingDown)
		{ 
            // Checked on entry so recursive calls return at once after a cancel.
            if (cancelCount)
            { 
                return;
            }
		
			// Any exception ends the scan of this path silently; counts gathered so far are kept.
			try
			{	// Calculate the files and store in counter 
				if (Directory.Exists(path) == true)
				{
					DirectoryInfo currentDir = new DirectoryInfo(path);
			
					// Files are counted before any subdirectory, so a cancel keeps this level's
					// files in the count.
					FileInfo[] files = currentDir.GetFiles("*");
					fileCount += files.Length;

					foreach(string dir in Directory.GetDirectories(path)) 
					{				
						// Lets the UI handle events, such as a cancel that sets CancelCalculation,
						// during a long scan.
						Application.DoEvents();
						
						if(cancelCount)
						{ 
							break;
						}
						if (drillingDown == true)
							calculateDirectory(dir, true);

						// Counted even when drillingDown is false, so the count then covers
						// immediate subdirectories only.
						directoryCount ++;
					}
				}
			} 
			catch 
			{
			}
		}
	}
}
