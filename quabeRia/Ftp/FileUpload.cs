using System;
using System.IO;
using System.Net.Sockets;

namespace IM.quabeRia.Web.Ftp
{
	/// <summary>
	/// The base class for active and passive file uploads.
	/// 
	/// This base class implements functions to perform file uploads.
	/// </summary>
	/// <remarks>This base class must be inherited by a class that implements RFC 959 (FTP) compliant file uploads.</remarks>
	public abstract class FileUpload : FileTransfer
	{
		public FileUpload(FtpConnection ftpConnection, string localFilename, string remoteFilename, TransferMode transferMode) : base(ftpConnection, localFilename, remoteFilename, transferMode){}

		/// <summary>
		/// Start an asynchronous file upload to the server.
		/// </summary>
		/// <param name="clientOutput">TextWriter to write client command echo to.</param>
		/// <param name="serverOutput">TextWriter to write server response echo to.</param>
		/// <param name="callback">AsyncCallback to please when upload thread completes.</param>
		public virtual IDataTransferAsyncResult BeginUpload(TextWriter clientOutput, TextWriter serverOutput, AsyncCallback callback)
		{
			ArpaReply reply;
			Socket dataConnection = null;

			//do any additional configuration required for the data connection
			dataConnection = CreateDataConnection(clientOutput, serverOutput);
				
			//set up file transfer parameters
			switch (Mode)
			{
				case TransferMode.Overwrite:
					clientOutput.WriteLine(Connection.SendCommand(FtpCommand.Stor, RemoteFilename));
					reply = Connection.ReceiveReply();
					serverOutput.WriteLine(reply);
					// The STOR reply is checked against the Retr rule, which accepts 150, 125 and
					// 226.
					if (!Connection.IsSuccess(FtpCommand.Retr, reply))
						throw new ApplicationException(reply.ToString());
					break;
				case TransferMode.Resume:
					clientOutput.WriteLine(Connection.SendCommand(FtpCommand.Size, RemoteFilename));
					reply = Connection.ReceiveReply();
					serverOutput.WriteLine(reply);
					// The SIZE reply message is taken as the remote byte count. A reply message of
					// 4096 sets RestartPosition to 4096 and sends REST 4096. A non-numeric message
					// makes long.Parse throw FormatException before REST is sent.
					long amount = RestartPosition = long.Parse(reply.ReplyMessage);
					clientOutput.WriteLine(Connection.SendCommand(FtpCommand.Rest, amount.ToString()));
					reply = Connection.ReceiveReply();
					serverOutput.WriteLine(reply);
					if (!Connection.IsSuccess(FtpCommand.Rest, reply))
						throw new ApplicationException(reply.ToString());
					// REST only applies to the next transfer command, so STOR must follow it
					// directly on this connection.
					goto case TransferMode.Overwrite;
				case TransferMode.Append:
					clientOutput.WriteLine(Connection.SendCommand(FtpCommand.Appe, RemoteFilename));
					reply = Connection.ReceiveReply();
					serverOutput.WriteLine(reply);
					if (!Connection.IsSuccess(FtpCommand.Appe, reply))
						throw new ApplicationException(reply.ToString());
					break;
				default:
					throw new ApplicationException("Unsupported TransferMode.");
			}

			//transfer the file...
			return BeginTransfer(true, dataConnection, serverOutput, callback);
		}

		/// <summary>
		/// Waits for file upload thread to complete.
		/// </summary>
		/// <param name="asyncResult">IAsyncResult returned by BeginUpload.</param>
		/// <param name="serverOutput">TextWriter to write server response echo to.</param>
		/// <returns>Number of bytes transferred.</returns>
		public virtual long EndUpload(IDataTransferAsyncResult asyncResult, TextWriter serverOutput)
		{
			if (asyncResult == null)
				throw new ArgumentNullException("asyncResult");

			DataTransferAsyncResult dta = asyncResult as DataTransferAsyncResult;
			if (!(dta.Invoker is FileUpload))
				throw new ArgumentException("This IDataTransferAsyncResult object was not created by calling BeginUpload on this class.");

			// The worker is joined before reading the final reply, so replies stay in order on the
			// control connection.
			dta.Thread.Join();
			if (dta.Error != null)
				throw dta.Error;
			serverOutput.WriteLine(Connection.ReceiveReply());

			return dta.BytesTransferred;
		}

		/// <summary>
		/// Perform the complete synchronous file upload operation.
		/// </summary>
		/// <param name="clientOutput">TextWriter to write client command echo to.</param>
		/// <param name="serverOutput">TextWriter to write server response echo to.</param>
		/// <returns>Number of bytes transferred.</returns>
		public virtual long Upload(TextWriter clientOutput, TextWriter serverOutput)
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
						clientOutput.WriteLine(Connection.SendCommand(FtpCommand.Stor, RemoteFilename));
						reply = Connection.ReceiveReply();
						serverOutput.WriteLine(reply);
						if (!Connection.IsSuccess(FtpCommand.Retr, reply))
							throw new ApplicationException(reply.ToString());
						break;
					case TransferMode.Resume:
						clientOutput.WriteLine(Connection.SendCommand(FtpCommand.Size, RemoteFilename));
						reply = Connection.ReceiveReply();
						serverOutput.WriteLine(reply);
						long amount = RestartPosition = long.Parse(reply.ReplyMessage);
						clientOutput.WriteLine(Connection.SendCommand(FtpCommand.Rest, amount.ToString()));
						reply = Connection.ReceiveReply();
						serverOutput.WriteLine(reply);
						if (!Connection.IsSuccess(FtpCommand.Rest, reply))
							throw new ApplicationException(reply.ToString());
						goto case TransferMode.Overwrite;
					case TransferMode.Append:
						clientOutput.WriteLine(Connection.SendCommand(FtpCommand.Appe, RemoteFilename));
						reply = Connection.ReceiveReply();
						serverOutput.WriteLine(reply);
						if (!Connection.IsSuccess(FtpCommand.Appe, reply))
							throw new ApplicationException(reply.ToString());
						break;
					default:
						throw new ApplicationException("Unsupported TransferMode.");
				}

				//transfer the file...
				return Transfer(true, dataConnection, serverOutput);
			}
			finally
			{
				// This runs on success and failure alike. dataConnection is still null if
				// CreateDataConnection threw.
				CloseSocket(dataConnection);
			}				
		}	
		/// <summary>
		/// Only Mode Overwrite is accepted; other modes throw inside the try. Exceptions are not
		/// rethrown: the catch closes the socket and the method returns normally, so the outcome
		/// shows only in serverOutput. The same rule holds for ChangeDir, DeleleDir, DirRename and
		/// UpOneLevel.
		/// </summary>
		public virtual void DirCreate(string RemotePathName, TextWriter clientOutput, TextWriter serverOutput)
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
						clientOutput.WriteLine(Connection.SendCommand(FtpCommand.Mkd, RemotePathName));
						reply = Connection.ReceiveReply();
						serverOutput.WriteLine(reply);
						// The MKD reply is tested with the Retr codes (150, 125, 226).
						if (!Connection.IsSuccess(FtpCommand.Retr, reply))
							throw new ApplicationException(reply.ToString());
						break;

					default:
						throw new ApplicationException("Unsupported TransferMode.");
				}
			}
			catch (System.Exception)
			{
				CloseSocket(dataConnection);

			}
			finally
			{
				CloseSocket(dataConnection);
			}
			
		}
		public virtual void ChangeDir(string RemotePathName, TextWriter clientOutput, TextWriter serverOutput)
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
						// CWD changes the server's working directory for every later command on
						// this control connection.
						clientOutput.WriteLine(Connection.SendCommand(FtpCommand.Cwd, RemotePathName));
						reply = Connection.ReceiveReply();
						serverOutput.WriteLine(reply);
						if (!Connection.IsSuccess(FtpCommand.Retr, reply))
							throw new ApplicationException(reply.ToString());
						break;

					default:
						throw new ApplicationException("Unsupported TransferMode.");
				}
			}
			catch (System.Exception)
			{
				CloseSocket(dataConnection);

			}
			finally
			{
				CloseSocket(dataConnection);
			}

		}

		public virtual void DeleleDir(string RemotePathName, TextWriter clientOutput, TextWriter serverOutput)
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
						clientOutput.WriteLine(Connection.SendCommand(FtpCommand.Rmd, RemotePathName));
						reply = Connection.ReceiveReply();
						serverOutput.WriteLine(reply);
						if (!Connection.IsSuccess(FtpCommand.Retr, reply))
							throw new ApplicationException(reply.ToString());
						break;

					default:
						throw new ApplicationException("Unsupported TransferMode.");
				}
			}
			catch (System.Exception)
			{
				CloseSocket(dataConnection);

			}
			finally
			{
				CloseSocket(dataConnection);
			}

		}

		public virtual void DirRename(string RemoteOldName, string RemoteNewName, TextWriter clientOutput, TextWriter serverOutput)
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
						// The RNFR reply is echoed but not tested. Only the RNTO reply below
						// decides whether this throws.
						clientOutput.WriteLine(Connection.SendCommand(FtpCommand.Rnfr, RemoteOldName));
						reply = Connection.ReceiveReply();
                        serverOutput.WriteLine(reply);

                       clientOutput.WriteLine(Connection.SendCommand(FtpCommand.Rnto, RemoteNewName));
						reply = Connection.ReceiveReply();
                       
						serverOutput.WriteLine(reply);
						if (!Connection.IsSuccess(FtpCommand.Retr, reply))
							throw new ApplicationException(reply.ToString());
						break;

					default:
						throw new ApplicationException("Unsupported TransferMode.");
				}
			}
			catch (System.Exception)
			{
				CloseSocket(dataConnection);

			}
			finally
			{
				CloseSocket(dataConnection);
			}

		}

		public virtual void UpOneLevel(string RemotePathName, TextWriter clientOutput, TextWriter serverOutput)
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
						// A null parameter makes SendCommand send a bare "CDUP".
						clientOutput.WriteLine(Connection.SendCommand(FtpCommand.Cdup, null));
						reply = Connection.ReceiveReply();
						serverOutput.WriteLine(reply);
						if (!Connection.IsSuccess(FtpCommand.Retr, reply))
							throw new ApplicationException(reply.ToString());
						break;

					default:
						throw new ApplicationException("Unsupported TransferMode.");
				}
			}
			catch (System.Exception)
			{
				CloseSocket(dataConnection);

			}
			finally
			{
				CloseSocket(dataConnection);
			}

		}


    }
}
