/*
 * Supplies the active-mode data connection for directory listings: the first override opens a
 * local listener and sends PORT, and the second waits for the server to connect.
 */
using System.IO;
using System.Net.Sockets;

namespace IM.quabeRia.Web.Ftp
{
	/// <summary>
	/// Implements active directory listings.
	/// </summary>
	public class ActiveDirectoryList : DirectoryList
	{
		public ActiveDirectoryList(FtpConnection ftpConnection) : base(ftpConnection){}
		protected override Socket CreateDataConnection(TextWriter clientOutput, TextWriter serverOutput)
		{
			return CreateActiveDataConnection(clientOutput, serverOutput);
		}
		protected override Socket OpenDataConnection(Socket socket)
		{
			return OpenActiveDataConnection(socket);
		}
	}
}
