using System;
using System.IO;
using System.Net.Sockets;

namespace IM.quabeRia.Web.Ftp
{
	/// <summary>
	/// Implements active file downloads.
	/// </summary>
	public class ActiveFileDownload : FileDownload
	{
		public ActiveFileDownload(FtpConnection ftpConnection, string localFilename, string remoteFilename, TransferMode transferMode) : base(ftpConnection, localFilename, remoteFilename, transferMode){}

		public override IDataTransferAsyncResult BeginDownload(TextWriter clientOutput, TextWriter serverOutput, AsyncCallback callback)
		{
			ArpaReply reply;
			if (Type == TransferType.Ascii)
			{
				clientOutput.WriteLine(Connection.SendCommand(FtpCommand.Type, "A"));
				reply = Connection.ReceiveReply();
			}
			else
			{
				clientOutput.WriteLine(Connection.SendCommand(FtpCommand.Type, "I"));
				reply = Connection.ReceiveReply();
			}
  
			serverOutput.WriteLine(reply);
			// The type must be accepted before the base sends PORT and RETR; otherwise the
			// exception stops the download before any data connection is opened.
			if (!Connection.IsSuccess(FtpCommand.Type, reply))
				throw new ApplicationException(reply.ToString());
			
			return base.BeginDownload (clientOutput, serverOutput, callback);
		}
		
		public override long Download(TextWriter clientOutput, TextWriter serverOutput)
		{
			ArpaReply reply;
			if (Type == TransferType.Ascii)
			{
				clientOutput.WriteLine(Connection.SendCommand(FtpCommand.Type, "A"));
				reply = Connection.ReceiveReply();
			}
			else
			{
				clientOutput.WriteLine(Connection.SendCommand(FtpCommand.Type, "I"));
				reply = Connection.ReceiveReply();
			}

			serverOutput.WriteLine(reply);
			if (!Connection.IsSuccess(FtpCommand.Type, reply))
				throw new ApplicationException(reply.ToString());

			return base.Download(clientOutput, serverOutput);
		}
		/// <summary>
		/// Waits at most one second (1000 * 1000 microseconds) for the server to connect. It closes
		/// the listener whether or not a connection arrives.
		/// </summary>
		protected override Socket OpenDataConnection(Socket socket)
		{
			return OpenActiveDataConnection(socket);
		}
		protected override Socket CreateDataConnection(TextWriter clientOutput, TextWriter serverOutput)
		{
			return CreateActiveDataConnection(clientOutput, serverOutput);
		}
	}
}
