namespace NSDirectorySize
{
	using System;
	using System.IO;
	using System.Windows.Forms;
	using NSFormatFileSize;

	/// <summary>
	/// Context: This is the structure used to store the files size, Count of directories and file and the type of file
	/// </summary>
	public class DirectorySize
    {
		/// <summary>
		/// To store the count of files
		/// </summary>
		private long fileCount;
		/// <summary>
		/// To store the size of directory
		/// </summary>
		private long directorySize;
		/// <summary>
		/// To store the count of directories
		/// </summary>
		private long directoryCount;
		/// <summary>
		/// To refresh the file count for that
		/// </summary>
		private long fileRefreshCount;
		/// <summary>
		/// To refresh the directory count too
		/// </summary>
		private long directoryRefreshCount;
		/// <summary>
		/// To store the directory size counted
		/// </summary>
		private Label size;
		/// <summary>
		/// To store the cound of the directory and file
		/// </summary>
		private Label contains;
		/// <summary>
		/// To cancel the calculation of the file and directory size
		/// </summary>
		private bool cancelCount;
		/// <summary>
		/// To set if we are using labels
		/// </summary>
		private bool usingLabels;

		/// <summary>
		/// Constructor to assign the values to the object
		/// </summary>
		/// <param name="size">Label for storing directory size</param>
		/// <param name="contains">Label for storing files and directory count</param>
		public DirectorySize(ref Label size, ref Label contains)
		{
			// Both labels are written during the scan; only their references are stored.
			ResetCounters();
			this.size = size;
			this.contains = contains;
			usingLabels = true;
		}

		/// <summary>
		/// Constructor to assign the values to the object onlt counters
		/// </summary>
		public DirectorySize()
		{
			ResetCounters();
			this.size = null;
			this.contains = null;
			// Without labels the refresh code never runs, so the null labels are never touched.
			usingLabels = false;
		}
		
		/// <summary>
		/// Resets all the counters 
		/// </summary>
		public void ResetCounters()
		{
			fileCount = 0;
			directorySize = 0;
			directoryCount = 0;
			fileRefreshCount = 0;
			directoryRefreshCount = 0;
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
		/// This function returns the directory size
		/// </summary>
		public long GetDirectorySize
		{
			get
			{
				return directorySize;
			}
		}

		/// <summary>
		/// This function calculates the files size in the directory 
		/// </summary>
		/// <param name="path">Path of the directory whose file size is to be calculated</param>
		/// <param name="drillingDown">Store whether we have to go to directories also  </param>
		public void calculateDirectory(string path, Boolean drillingDown)
		{ 
            // Counters are fields, so they accumulate over the whole recursion; call ResetCounters
            // before a new scan.
            if (cancelCount)
            { 
                return;
            }
		
			// Any exception ends the scan of this path silently; totals gathered so far are kept.
			try
            {	
				if (Directory.Exists(path) == true)
				{
					// This directory's file sizes are summed here and added to the total only
					// after the file loop.
					long tempDirectorySize = 0;
					DirectoryInfo currentDir = new DirectoryInfo(path); 
					FileInfo[] files = currentDir.GetFiles("*");
				
					foreach(FileInfo file in files)
					{
						Application.DoEvents();

						// On cancel the partial sum of this directory is still added at the end of
						// the loop.
						if(cancelCount)
						{ 
							break;
						}
						tempDirectorySize += file.Length;
						fileCount ++;

						if(usingLabels == true)
						{
							// The counter starts at 0 and is checked before incrementing, so the
							// label updates on the 201st file, then every 200; it shows the total
							// without the current directory's files.
							if(fileRefreshCount == 200)
							{	
								FormatFileSize formatText = new FormatFileSize(directorySize);
								size.Text = formatText.GetFormattedString;
								size.Refresh();
								fileRefreshCount = 0;
							}
							fileRefreshCount++;
						}
					}
					directorySize += tempDirectorySize;

					foreach(string dir in Directory.GetDirectories(path)) 
					{ 
						Application.DoEvents();

						if(cancelCount)
						{ 
							break;
						}
						if(usingLabels == true)
						{
							// Same scheme for the folder label: every 50 subdirectories, counted
							// across all levels since the counter is a field.
							if(directoryRefreshCount == 50)
							{	
								contains.Text = directoryCount.ToString() + " Folders, and " +
									fileCount.ToString() + " Files";
								contains.Refresh();
								directoryRefreshCount = 0;
							}
							directoryRefreshCount++;
						}
						if (drillingDown == true)
							calculateDirectory(dir, true);
						// Incremented after the recursive call returns, so the label lags behind
						// nested folders.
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
