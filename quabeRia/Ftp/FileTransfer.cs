/*
 * Shares the local-file side of uploads and downloads. OpenFile opens the FileStream as the
 * direction and mode require. Transfer or BeginTransfer then pass that stream and the accepted
 * data socket to DataTransferAsyncResult. Transfer joins its thread at once, while EndTransfer
 * joins it later. Both then read the server's completion reply and close the file, so the file
 * field is owned from OpenFile until Close.
 */
using System;
using System.IO;
using System.Net.Sockets;

namespace IM.quabeRia.Web.Ftp
{
	/// <summary>
	/// The base class for active and passive file transfers.
	/// 
	/// This base class implements a function to perform file transfers.
	/// </summary>
	/// <remarks>This base class must be inherited by a class that implements RFC 959 (FTP) compliant file transfers.</remarks>
	public abstract class FileTransfer : DataTransfer
	{
		public static long TotalBytesTranfered = 0;
		public enum TransferMode
		{
			Resume = 0,			//start at same pos as the currently existing local file and continue transfer.
			Overwrite = 1,		//overwrite the whole file.
			Append = 2			//upload and append an existing file.
		}

		public TransferMode Mode
		{
			get{ return txMode; }
		}
		public string RemoteFilename
		{
			get{ return rmtFilename; }
		}
		public string LocalFilename
		{
			get{ return lclFilename; }
		}

		private string lclFilename;
		private string rmtFilename;
		private TransferMode txMode;
		private FileStream file;
		/// <summary>
		/// FileUpload sets this from the SIZE reply before OpenFile runs. For example, a 4096-byte
		/// remote file makes a Resume upload start at local byte 4096.
		/// </summary>
		protected long RestartPosition;	//where a resumed upload starts (the size of the remote file).

		public FileTransfer(FtpConnection ftpConnection, string localFilename, string remoteFilename, TransferMode transferMode) : base(ftpConnection)
		{
			if (ftpConnection == null)
				throw new ArgumentNullException("ftpConnection");
			if (localFilename == null)
				throw new ArgumentNullException("localFilename");
			if (remoteFilename == null)
				throw new ArgumentNullException("remoteFilename");

			lclFilename = localFilename;
			rmtFilename = remoteFilename;
			Type = TransferType.Binary;
			txMode = transferMode;
		}

		protected IDataTransferAsyncResult BeginTransfer(bool upload, Socket dataConnection, TextWriter serverOutput, AsyncCallback callback)
		{
			if (dataConnection == null)
				throw new ArgumentNullException("dataConnection");
			if (serverOutput == null)
				throw new ArgumentNullException("serverOutput");

			try
			{
				OpenFile(upload);
				// The data socket is opened here, so in active mode the server must connect before
				// this returns; the ASCII flag follows Type.
				return new DataTransferAsyncResult(this, callback, file, OpenDataConnection(dataConnection), upload, (Type == TransferType.Ascii), true);
			}
			catch(Exception e)
			{
				// Only the file is closed here; the socket is left to the caller.
				Close();
				throw e;
			}
		}

		protected long EndTransfer(IDataTransferAsyncResult asyncResult, TextWriter serverOutput)
		{
			try
			{
				if (asyncResult == null)
					throw new ArgumentNullException("asyncResult");
				if (serverOutput == null)
					throw new ArgumentNullException("serverOutput");

				DataTransferAsyncResult dta = asyncResult as DataTransferAsyncResult;
				if (!(dta.Invoker is FileTransfer))
					throw new ArgumentException("This IDataTransferAsyncResult object was not created by calling BeginTransfer on this class.");

				// Blocks until the data thread ends. An error from that thread is rethrown before
				// the server's final reply is read.
				dta.Thread.Join();
				if (dta.Error != null)
					throw dta.Error;
				serverOutput.WriteLine(Connection.ReceiveReply());

				return dta.BytesTransferred;
			}
			finally
			{
				Close();
			}
		}

		protected long Transfer(bool upload, Socket dataConnection, TextWriter serverOutput)
		{
			try
			{
				OpenFile(upload);

				//start transfer
				DataTransferAsyncResult dta = new DataTransferAsyncResult(this, null, file, OpenDataConnection(dataConnection), upload, (Type == TransferType.Ascii), false);
				dta.Thread.Join();
				if (dta.Error != null)
					throw dta.Error;

				//print reply from server
				serverOutput.WriteLine(Connection.ReceiveReply());
				
				return dta.BytesTransferred;
			}
			finally
			{
				Close();
			}
		}

		/// <summary>
		/// Errors are swallowed, so Close can run even when OpenFile failed to assign a stream.
		/// </summary>
		private void Close()
		{
			try
			{ file.Flush(); }
			catch {}
			try
			{ file.Close(); }
			catch {}
		}

		/// <summary>
		/// Uploads open the file read-only and seek only for Resume. Downloads truncate for
		/// Overwrite and append for Resume, so a 1000-byte partial file continues at byte 1000, the
		/// REST offset taken from the same length. Append downloads throw.
		/// </summary>
		private void OpenFile(bool upload)
		{
			if (upload)
				switch (Mode)
				{
					case TransferMode.Append:
						file = new FileStream(LocalFilename, FileMode.Open, FileAccess.Read, FileShare.Read);
						break;
					case TransferMode.Resume:
						file = new FileStream(LocalFilename, FileMode.Open, FileAccess.Read, FileShare.Read);
						file.Position = RestartPosition;
						break;
					case TransferMode.Overwrite:
						file = new FileStream(LocalFilename, FileMode.Open, FileAccess.Read, FileShare.Read);
						break;
					default:
						throw new ApplicationException("Unsupported TransferMode.");
				}
			else
				switch (Mode)
				{
					case TransferMode.Overwrite:
						file = new FileStream(LocalFilename, FileMode.Create, FileAccess.Write, FileShare.Read);
						break;
					case TransferMode.Resume:
						file = new FileStream(LocalFilename, FileMode.Append, FileAccess.Write, FileShare.Read);
						break;
					default:
						throw new ApplicationException("Unsupported TransferMode.");
				}
		}
	}
}
