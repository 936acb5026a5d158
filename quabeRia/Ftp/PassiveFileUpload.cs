namespace IM.quabeRia.Web.Ftp;

using System;
using System.IO;
using System.Net.Sockets;
using AsyncCallback = System.AsyncCallback;

/// <summary>For uploading files using a passive  FTP data connection.</summary>
public class PassiveFileUpload : FileUpload
{
	/// <summary>Creates a new passive FTP file upload.</summary>
	public PassiveFileUpload(FtpConnection ftpConnection, string localFilename, string remoteFilename, FileTransfer.TransferMode transferMode) : base(ftpConnection, localFilename, remoteFilename, transferMode) {
	}

	/// <summary>Sets the type command then calls the base function.</summary>
	public override IDataTransferAsyncResult BeginUpload(TextWriter clientOutput, TextWriter serverOutput, AsyncCallback callback) {
		ArpaReply reply;
		// TYPE is sent on the control connection before the base method opens the data connection,
		// so the server stores in the agreed form. Ascii maps to "A"; every other transfer type
		// maps to "I" (image, i.e. binary).
		if (Type == DataTransfer.TransferType.Ascii) {
			clientOutput.WriteLine(Connection.SendCommand(FtpCommand.Type, "A"));
			reply = Connection.ReceiveReply();
		} else {
			clientOutput.WriteLine(Connection.SendCommand(FtpCommand.Type, "I"));
			reply = Connection.ReceiveReply();
		}
		// The reply is logged before the check, so a rejected TYPE still appears in the server
		// transcript.
		serverOutput.WriteLine(reply);
		if (!Connection.IsSuccess(FtpCommand.Type, reply)) {
			// A refused TYPE stops the upload before any data connection is made or any file data
			// is sent.
			throw new ApplicationException(reply.ToString());
		}
		return base.BeginUpload(clientOutput, serverOutput, callback);
	}

	/// <summary>Sets the type command then calls the base function.</summary>
	public override long Upload(TextWriter clientOutput, TextWriter serverOutput) {
		ArpaReply reply;
		if (Type == DataTransfer.TransferType.Ascii) {
			clientOutput.WriteLine(Connection.SendCommand(FtpCommand.Type, "A"));
			reply = Connection.ReceiveReply();
		} else {
			clientOutput.WriteLine(Connection.SendCommand(FtpCommand.Type, "I"));
			reply = Connection.ReceiveReply();
		}
		serverOutput.WriteLine(reply);
		if (!Connection.IsSuccess(FtpCommand.Type, reply)) {
			throw new ApplicationException(reply.ToString());
		}
		return base.Upload(clientOutput, serverOutput);
	}

	/// <summary>Doesn't call accept and instead returns the socket.</summary>
	protected override Socket OpenDataConnection(Socket socket) {
		// The passive socket is already connected, so no accept step is needed.
		return socket;
	}

	/// <summary>Calls the passive create data connection function.</summary>
	protected override Socket CreateDataConnection(TextWriter clientOutput, TextWriter serverOutput) {
		return CreatePassiveDataConnection(clientOutput, serverOutput);
	}
}
