/*
 * Builds one zip archive with SharpZipLib entirely inside a constructor, which creates the file,
 * adds entries, then finishes and closes the stream. One constructor zips a single folder tree,
 * and the other zips each item of a list of files and folders. Folders go through
 * buildZipFromPath, which hands each file to addFileToZip. That method reads the file into memory,
 * names the entry by PathStyle, chooses stored or deflated, sets the CRC and writes the entry.
 * Progress goes into selriRelZip's maxValue, currentValue and currentFileName, and
 * Application.DoEvents runs between files.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Checksum;

namespace WelteVan.CM.DC.zip {
	/// <summary>
	/// Relative keeps the path below baseDataPath, Full keeps the whole path minus its first three
	/// characters, and None keeps only the file name.
	/// </summary>
	public enum PathStyle{
		Relative = 0,
		Full = 1,
		None = 2
	}
	public class ZipBuilder {
		private bool deflateFiles;
		private int compressionLevel;
		private string originalPath = "";
		private Crc32 crc = null;
		private ZipEntry entry = null;
		private string zipFileName = "";
		private string zipDataPath = "";
		private string baseDataPath = "";
		private string[] zipDataPaths = null;
		private PathStyle pathStyle = PathStyle.Relative;
		private ZipOutputStream outStream = null;

		public ZipBuilder(string zipFileName, string zipDataPath, PathStyle myStyle, 
			bool deflateFiles, int compressionLevel) {
			this.zipFileName = zipFileName;
			this.zipDataPath = zipDataPath;
			baseDataPath = zipDataPath + @"\";

			pathStyle = myStyle;
			this.deflateFiles = deflateFiles;
			this.compressionLevel = compressionLevel;

			originalPath = zipDataPath + @"\";
			outStream = new ZipOutputStream(File.Create(zipFileName));
			outStream.SetLevel(compressionLevel);

			crc = new Crc32();

			NSDirectoryCount.DirectoryCount dirCount = new NSDirectoryCount.DirectoryCount();
			dirCount.calculateDirectory(zipDataPath, true);

			int totalFiles =  (int)dirCount.GetFileCount;

			// The maximum is one above the file count. An empty folder writes no entries, so the
			// archive is finished empty.
			selriRelZip.maxValue = (int)totalFiles + 1;
			selriRelZip.currentValue = 0;
			selriRelZip.currentFileName = originalPath + zipFileName;

			if(dirCount.GetFileCount > 0)
			buildZipFromPath(zipDataPath, true);

			outStream.Finish();

			outStream.Close();
		}
		
		public ZipBuilder(string zipFileName, string[] zipDataPaths, PathStyle myStyle, 
			bool deflateFiles, int compressionLevel, bool includeSubFolders){

			// Splitting the archive into folder and bare name lets addFileToZip match originalPath
			// + zipFileName against each input and skip the archive itself.
			originalPath = Path.GetDirectoryName(zipFileName) + @"\";
			this.zipFileName = Path.GetFileName(zipFileName);
			this.zipDataPaths = zipDataPaths;
			// Relative names are cut against the folder of the first listed path, so later paths
			// must lie under that folder for the Substring in addFileToZip to fit.
			baseDataPath = Path.GetDirectoryName(zipDataPaths[0]) + @"\";

			pathStyle = myStyle;
			this.deflateFiles = deflateFiles;
			this.compressionLevel = compressionLevel;

			outStream = new ZipOutputStream(File.Create(zipFileName));
			outStream.SetLevel(compressionLevel);

			crc = new Crc32();
			selriRelZip.maxValue =  zipDataPaths.Length;
			selriRelZip.currentValue = 0;
			selriRelZip.currentFileName = originalPath + zipFileName;

			foreach(string fileOrDirectory in zipDataPaths){

				try{
					if(Directory.Exists(fileOrDirectory)){
						NSDirectoryCount.DirectoryCount dirCount = new NSDirectoryCount.DirectoryCount();
						dirCount.calculateDirectory(fileOrDirectory, true);

						// Each listed folder resets the maximum to its own file count plus one, so
						// progress restarts for every item instead of spanning the list.
						selriRelZip.maxValue =  (int)dirCount.GetFileCount + 1;
						selriRelZip.currentValue = 0;

						buildZipFromPath(fileOrDirectory, includeSubFolders);
					}else{
						selriRelZip.maxValue =  1;
						selriRelZip.currentValue = 0;
						selriRelZip.currentFileName = Path.GetDirectoryName(fileOrDirectory);
						addFileToZip(fileOrDirectory);
					}

				}catch(Exception er){
					Console.WriteLine(er.ToString());
					throw;
				}	
			}
			outStream.Finish();
			outStream.Close();
		}

		private void buildZipFromPath(string pathToZip, bool recurse){
			string[] files = Directory.GetFiles(pathToZip);

			foreach(string file in files){ 
				Application.DoEvents();
				addFileToZip(file);
			}

			if(recurse){
				string[] directories = Directory.GetDirectories(pathToZip);

				foreach(string directory in directories){ 
					Application.DoEvents();
					buildZipFromPath(directory, true);
				}
			}
		}

		private void addFileToZip(string fileName){

			try{
				// With baseDataPath D:\data\ and file D:\data\sub\a.txt, curPath becomes sub\ and
				// the Relative entry is sub\a.txt. Full gives data\sub\a.txt, and None gives
				// a.txt.
				string curPath = Path.GetDirectoryName(fileName) + @"\";
				curPath = curPath.Substring(baseDataPath.Length);
				string shortName = Path.GetFileName(fileName);

				// This case-insensitive match skips the archive being written when it sits inside
				// the zipped folder, while still advancing progress.
				if(fileName.ToUpper() == (originalPath + zipFileName).ToUpper()){
					selriRelZip.currentValue = selriRelZip.currentValue + 1;
					return;
				}
					
				selriRelZip.currentFileName = shortName;
				selriRelZip.currentValue = selriRelZip.currentValue + 1;

				FileStream fStream = File.OpenRead(fileName);
				// The whole file is held in one buffer sized to its length and filled by a single
				// Read.
				byte[] buffer = new byte[fStream.Length];
				fStream.Read(buffer, 0, buffer.Length);

				if(pathStyle == PathStyle.Relative) entry = new ZipEntry(curPath + shortName);
				else if(pathStyle == PathStyle.Full) entry = new ZipEntry(fileName.Substring(3));
				else if(pathStyle == PathStyle.None) entry = new ZipEntry(shortName);

				bool dontCompress = false;
				// Dont compress archives http://www.icsharpcode.net/OpenSource/SharpZipLib/FAQ.aspx
				FileInfo fileInfo = new FileInfo(fileName);
				// The suffix test uses the upper-cased full name. Files under 48 bytes are also
				// stored without compression.
				string extension = fileName.ToUpper();
				if(extension.EndsWith(".ZIP") 
				   || extension.EndsWith(".RAR")
				   || extension.EndsWith(".GZ")
				   || extension.EndsWith(".LZH")
				   || extension.EndsWith(".PAK")
				   || extension.EndsWith(".CAB")
				   || fileInfo.Length < 48)
					dontCompress = true;
				extension = null;
				fileInfo = null;

				if(deflateFiles && !dontCompress) entry.CompressionMethod = CompressionMethod.Deflated;
				else entry.CompressionMethod = CompressionMethod.Stored;

				// The entry is stamped with the time of zipping, not the file's own write time.
				entry.DateTime = DateTime.Now;
				entry.Size = fStream.Length;

				fStream.Close();

				// The one Crc32 instance is shared by all entries, so it is reset before each
				// file.
				crc.Reset();
				crc.Update(buffer);

				entry.Crc = crc.Value;
				outStream.PutNextEntry(entry);
				outStream.Write(buffer, 0, buffer.Length);

			}catch(Exception er){
				Console.WriteLine(er.ToString());
				throw;
			}
		}
	}
}
