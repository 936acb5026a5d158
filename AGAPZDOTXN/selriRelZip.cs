namespace WelteVan.CM.DC.zip
{
	using System;
	using ICSharpCode.SharpZipLib.Zip;

	/// <summary>
	/// Context   : SelriRelIE Zip Solution 
	/// </summary>
	public class selriRelZip
	{
		/// <summary>
		/// Current file name for which ever zipping/unzipping done
		/// </summary>
		static public string currentFileName ="" ;

		/// <summary>
		/// MaxValue for the progress bar
		/// </summary>
		static public long maxValue =0;

 		/// <summary>
		/// current value for the progress bar
		/// </summary>
		static public long currentValue =0;

		int counter = 0;
		
		/// <summary>
		/// Constructor:Making all the global values to intial value
		/// </summary>
		public selriRelZip()
		{
			// These static fields are shared by all instances; constructing one resets the
			// progress seen through any other.
			currentFileName ="";
			currentValue =0;
			maxValue=0;
		}

		/// <summary>
		/// Method to zip a folder to a file.
		/// </summary>
		/// <param name="pZipFolderPath">Path of the folder to be zipped</param>
		/// <param name="pZipFileLocation">Path where the file to be placed after zipping</param>
		/// <returns>True if successfully done</returns>
		public bool zipFile(string pZipFolderPath, string pZipFileLocation)
		{	
			try
			{
				//Making the array to store the path of the folder were from the source folder will be zipped 
				string zFileName = pZipFileLocation;
				String[] zPaths  ={pZipFolderPath};
				// zPaths holds one element, so counter must be 0 here before it is used as an
				// index.
				this.counter = 0;
				zPaths[counter]	= pZipFolderPath;
				counter++;
				
				// No method is called on the builder; true means its constructor returned without
				// throwing, and any exception yields false.
				ZipBuilder zZipBuilder = new ZipBuilder(zFileName,zPaths,PathStyle.Relative,true,6,true);
				
				return true;
			}
			catch(Exception)
			{
				return false;
			}
		}
	}
}
