using System;
using System.IO;
using System.Net.Sockets;

namespace IM.quabeRia.Web.Ftp
{
	/// <summary>
	/// Implements active file uploads.
	/// </summary>
	public class ActiveFileUpload : FileUpload
	{
		public ActiveFileUpload(FtpConnection ftpConnection, string localFilename, string remoteFilename, TransferMode transferMode) : base(ftpConnection, localFilename, remoteFilename, transferMode){}

		public override long Upload(TextWriter clientOutput, TextWriter serverOutput)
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
     
			return base.Upload (clientOutput, serverOutput);
		}
		/// <summary>
		/// Called by the base after the store command is answered; the server must connect within
		/// one second.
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
