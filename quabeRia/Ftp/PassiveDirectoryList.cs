namespace IM.quabeRia.Web.Ftp;

using System.IO;
using System.Net.Sockets;
using AsyncCallback = System.AsyncCallback;

/// <summary>For downloading an FTP directory listing.</summary>
public class PassiveDirectoryList : DirectoryList
{
	/// <summary>Creates a new passive FTP directory list.</summary>
	public PassiveDirectoryList(FtpConnection ftpConnection) : base(ftpConnection) {
	}

	/// <summary>Returns the passive data connection socket.</summary>
	protected override Socket CreateDataConnection(TextWriter clientOutput, TextWriter serverOutput) {
		// The passive data connection is created here. OpenDataConnection then uses that socket as
		// is.
		return CreatePassiveDataConnection(clientOutput, serverOutput);
	}

	/// <summary>Returns the passive data connection socket.</summary>
	protected override Socket OpenDataConnection(Socket socket) {
		// In passive mode the client opens the data connection itself, so there is nothing to
		// accept. The socket is returned unchanged.
		return socket;
	}
}
