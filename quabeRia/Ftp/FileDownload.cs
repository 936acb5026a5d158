using System;
using System.IO;
using System.Net.Sockets;

namespace IM.quabeRia.Web.Ftp
{
	/// <summary>
	/// The base class for active and passive file downloads.
	/// 
	/// This base class implements functions to perform file downloads.
	/// </summary>
	/// <remarks>This base class must be inherited by a class that implements RFC 959 (FTP) compliant file downloads.</remarks>
	public abstract class FileDownload : FileTransfer
	{
		public FileDownload(FtpConnection ftpConnection, string localFilename, string remoteFilename, TransferMode transferMode) : base(ftpConnection, localFilename, remoteFilename, transferMode){}

		/// <summary>
		/// Waits for file download thread to complete.
		/// </summary>
		/// <param name="asyncResult">IAsyncResult returned by BeginDownload.</param>
		/// <param name="serverOutput">TextWriter to write server response echo to.</param>
		/// <returns>Number of bytes transferred.</returns>
		public long EndDownload(IDataTransferAsyncResult asyncResult, TextWriter serverOutput)
		{
			return EndTransfer(asyncResult, serverOutput);
		}

		/// <summary>
		/// Start an asynchronous file download from the server.
		/// </summary>
		/// <param name="clientOutput">TextWriter to write client command echo to.</param>
		/// <param name="serverOutput">TextWriter to write server response echo to.</param>
		/// <param name="callback">AsyncCallback to please when download thread completes.</param>
		public virtual IDataTransferAsyncResult BeginDownload(TextWriter clientOutput, TextWriter serverOutput, AsyncCallback callback)
		{
			ArpaReply reply;
			Socket dataConnection = null;
			try
			{
				//configure the data connection
				dataConnection = CreateDataConnection(clientOutput, serverOutput);
				
				//set up file transfer parameters
				switch (Mode)
				{
					case TransferMode.Overwrite:
						clientOutput.WriteLine(Connection.SendCommand(FtpCommand.Retr, RemoteFilename));
						reply = Connection.ReceiveReply();
						serverOutput.WriteLine(reply);
						if (!Connection.IsSuccess(FtpCommand.Retr, reply))
							throw new ApplicationException(reply.ToString());
						break;
					case TransferMode.Resume:
						// Resume restarts at the local file's length: a local file of 1048576
						// bytes sends REST 1048576. A missing local file makes FileInfo.Length
						// throw.
						long amount = (new FileInfo(LocalFilename)).Length;
						clientOutput.WriteLine(Connection.SendCommand(FtpCommand.Rest, amount.ToString()));
						reply = Connection.ReceiveReply();
						serverOutput.WriteLine(reply);
						if (!Connection.IsSuccess(FtpCommand.Rest, reply))
							throw new ApplicationException(reply.ToString());
						// REST must be followed directly by RETR, so Resume falls through to the
						// Overwrite branch.
						goto case TransferMode.Overwrite;
					default:
						throw new ApplicationException("Unsupported TransferMode.");
				}

				//transfer the file...
				return BeginTransfer(false, dataConnection, serverOutput, callback);
			}
			catch(Exception e)
			{
				// Closes the data connection only on failure; on success it belongs to the
				// transfer that BeginTransfer starts.
				CloseSocket(dataConnection);
				throw e;
			}
		}
		
		/// <summary>
		/// Perform the complete synchronous file download operation.
		/// </summary>
		/// <param name="clientOutput">TextWriter to write client command echo to.</param>
		/// <param name="serverOutput">TextWriter to write server response echo to.</param>
		/// <returns>Number of bytes transferred.</returns>
		public virtual long Download(TextWriter clientOutput, TextWriter serverOutput)
		{
			ArpaReply reply;
			Socket dataConnection = null;
			try
			{
				//do any additional configuration required for the data connection
				dataConnection = CreateDataConnection(clientOutput, serverOutput);

				//set up file transfer parameters
				switch (Mode)
				{
					case TransferMode.Overwrite:
						clientOutput.WriteLine(Connection.SendCommand(FtpCommand.Retr, RemoteFilename));
						reply = Connection.ReceiveReply();
						serverOutput.WriteLine(reply);
						if (!Connection.IsSuccess(FtpCommand.Retr, reply))
							throw new ApplicationException(reply.ToString());
						break;
					case TransferMode.Resume:
                        long amount = (new FileInfo(LocalFilename)).Length;
						clientOutput.WriteLine(Connection.SendCommand(FtpCommand.Rest, amount.ToString()));
						reply = Connection.ReceiveReply();
						serverOutput.WriteLine(reply);
						if (!Connection.IsSuccess(FtpCommand.Rest, reply))
							throw new ApplicationException(reply.ToString());
						goto case TransferMode.Overwrite;
					default:
						throw new ApplicationException("Unsupported TransferMode.");
				}

				//transfer the file...
				return Transfer(false, dataConnection, serverOutput);
			}
			finally
			{
				// The data connection is closed on every path, after the transfer has finished or
				// failed.
				CloseSocket(dataConnection);
			}
		}
	}
}
