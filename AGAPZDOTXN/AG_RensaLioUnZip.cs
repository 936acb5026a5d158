namespace WelteVan.CM.DC.zip
{
	using System;
	using ICSharpCode.SharpZipLib.Zip;
	using System.IO;
	
	/// <summary>
	/// Context   : SelriRelIE Zip Solution 
	/// </summary>
	public class AG_RensaLioUnZip
	{
		/// <summary>
		/// Consructor
		/// </summary>
		public AG_RensaLioUnZip()
		{
		}

		/// <summary>
		/// Method to unzip a file.
		/// </summary>
		/// <param name="unzipFile">Path of the file to unzip</param>
		/// <param name="unzippath">Path of the folder where the should be unzipped</param>
		/// <returns>True if successfully done</returns>
		public	bool Unzip(string unzipFile, string unzippath)
		{
			ZipInputStream s = new ZipInputStream(File.OpenRead(unzipFile));
			ZipEntry theEntry;
			// Entries are processed in archive order; each GetNextEntry positions the stream at
			// that entry's data.
			while ((theEntry = s.GetNextEntry()) != null) 
			{
				Console.WriteLine(theEntry.Name);
 
				// For a root-level entry the directory name is empty, which resolves to the unzip
				// folder itself.
				string directoryName = Path.GetDirectoryName(theEntry.Name);
				string fileName      = Path.GetFileName(theEntry.Name);
 
				// create directory
				Directory.CreateDirectory(GetEntryPath(unzippath, directoryName)); 

				// Directory entries have an empty file name, so only their folder is created.
				if (fileName != String.Empty) 
				{
					FileStream streamWriter = File.Create(GetEntryPath(unzippath, theEntry.Name));
 
					int size = 2048;
					byte[] data = new byte[2048];
					while (true) 
					{
						// Read returns 0 at the end of the current entry, not the archive, so this
						// loop copies exactly one entry.
						size = s.Read(data, 0, data.Length);
						if (size > 0) 
						{
							streamWriter.Write(data, 0, size);
						} 
						else 
						{
							break;
						}
					}

					streamWriter.Close();
				}
			}
			s.Close();  
			return true;
		}

		/// <summary>
		/// Builds the full path of an entry and makes sure it lies inside the unzip folder.
		/// </summary>
		private static string GetEntryPath(string unzippath, string entryName)
		{
			string basePath = Path.GetFullPath(String.IsNullOrEmpty(unzippath) ? "." + Path.DirectorySeparatorChar : unzippath);
			string target = Path.GetFullPath(unzippath + entryName);
			// An entry whose resolved path does not start with the base folder throws, ending the
			// unzip; files already written stay.
			if (!target.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
			{
				throw new IOException("Entry '" + entryName + "' lies outside the target folder.");
			}
			return target;
		}
	}
}
