using System;
using System.IO;
using System.Net.Sockets;

namespace IM.quabeRia.Web.Ftp
{
	/// <summary>
	/// The base class for active and passive directory listings.
	/// 
	/// This base class implements functions required to perform directory listings.
	/// </summary>
	/// <remarks>This base class must be inherited by a class that implements RFC 959 (FTP) compliant directory listings.</remarks>
	public abstract class DirectoryList : DataTransfer
	{
		public DirectoryList(FtpConnection ftpConnection) : base(ftpConnection)
		{
			// Listings default to Ascii; the TYPE command is sent again on every listing from the
			// current Type.
			Type = TransferType.Ascii;
		}

		/// <summary>
		/// Start an asynchronous directory list from the FTP server.
		/// </summary>
		/// <param name="path">Path to the directory to download (can be null, acts like ls).</param>
		/// <param name="clientOutput">TextWriter to write client command echo to.</param>
		/// <param name="serverOutput">TextWriter to write server response echo to.</param>
		/// <param name="callback">AsyncCallback to please when download thread completes.</param>
		public virtual IDataTransferAsyncResult BeginGetList(string path, TextWriter clientOutput, TextWriter serverOutput, AsyncCallback callback)
		{
			Socket dataConnection = null;
			try
			{
				//set transfer type
				if (Type == TransferType.Binary)
					clientOutput.WriteLine(Connection.SendCommand(FtpCommand.Type, "I"));
				else
					clientOutput.WriteLine(Connection.SendCommand(FtpCommand.Type, "A"));

				ArpaReply reply = Connection.ReceiveReply();
				serverOutput.WriteLine(reply);

				if (!Connection.IsSuccess(FtpCommand.Type, reply))
					throw new ApplicationException(reply.ToString());

				//create the data connection
				dataConnection = CreateDataConnection(clientOutput, serverOutput);

				//send list command
				clientOutput.WriteLine(Connection.SendCommand(FtpCommand.List, path));
				reply = Connection.ReceiveReply();
				serverOutput.WriteLine(reply);

				// 150 and 125 mean the server is opening, or has already opened, the data
				// connection; any other code aborts.
				switch (reply.ReplyCode)
				{
					case 150:
					case 125:
						// The data socket is opened only after the LIST reply, because in active
						// mode the server connects only once LIST is accepted.
						return new DataTransferAsyncResult(this, null, new MemoryStream(), OpenDataConnection(dataConnection), false, false, true);
					default:
						throw new ApplicationException(reply.ToString());
				}
			}
			catch(Exception e)
			{
				// Closing runs only on failure; on success the socket is owned by the returned
				// result.
				CloseSocket(dataConnection);
				throw e;
			}
		}

		/// <summary>
		/// Waits for directory list thread to complete.
		/// </summary>
		/// <param name="asyncResult">IAsyncResult returned by BeginGetList.</param>
		/// <param name="serverOutput">TextWriter to write server response echo to.</param>
		public virtual byte[] EndGetList(IDataTransferAsyncResult asyncResult, TextWriter serverOutput)
		{
			if (asyncResult == null)
				throw new ArgumentNullException("asyncResult");

			DataTransferAsyncResult dta = asyncResult as DataTransferAsyncResult;
			if (!(dta.Invoker is DirectoryList))
				throw new ArgumentException("This IDataTransferAsyncResult object was not created by calling BeginGetList on this class.");

			// The worker thread is joined before the final reply is read, so the closing reply is
			// taken from the control connection only after the data has been received.
			dta.Thread.Join();
			if (dta.Error != null)
				throw dta.Error;
			MemoryStream ms = dta.Stream as MemoryStream;
			ms.Close();
			serverOutput.WriteLine(Connection.ReceiveReply());
			// ToArray still works after the stream is closed.
			return ms.ToArray();
		}

		/// <summary>
		/// Perform the complete synchronous directory list operation.
		/// </summary>
		/// <param name="path">Path to the directory to download (can be null, acts like ls).</param>
		/// <param name="clientOutput">TextWriter to write client command echo to.</param>
		/// <param name="serverOutput">TextWriter to write server response echo to.</param>
		public virtual byte[] GetList(string path, TextWriter clientOutput, TextWriter serverOutput)
		{
			Socket dataConnection = null;
			MemoryStream ms = null;
			try
			{
				//set transfer type
				if (Type == TransferType.Binary)
					clientOutput.WriteLine(Connection.SendCommand(FtpCommand.Type, "I"));
				else
					clientOutput.WriteLine(Connection.SendCommand(FtpCommand.Type, "A"));

				ArpaReply reply = Connection.ReceiveReply();
				serverOutput.WriteLine(reply);

				if (!Connection.IsSuccess(FtpCommand.Type, reply))
					throw new ApplicationException(reply.ToString());

				//create the data connection
				dataConnection = CreateDataConnection(clientOutput, serverOutput);

				//send list command
				clientOutput.WriteLine(Connection.SendCommand(FtpCommand.List, path));
				reply = Connection.ReceiveReply();
				serverOutput.WriteLine(reply);

				if (reply.ReplyCode != 150 && reply.ReplyCode != 125)
					throw new ApplicationException(reply.ToString());
				
				//start the transfer in a new thread
				ms = new MemoryStream();
				// The transfer runs on the result's thread and is joined at once, which makes this
				// call synchronous.
				DataTransferAsyncResult dta = new DataTransferAsyncResult(this, null, ms, OpenDataConnection(dataConnection), false, false, false);
				dta.Thread.Join();
				if (dta.Error != null)
					throw dta.Error;
				serverOutput.WriteLine(Connection.ReceiveReply());
				return ms.ToArray();
			}
			finally
			{
				try
				{ CloseSocket(dataConnection); }
				catch {}
				try
				{ ms.Close(); }
				catch {}
			}				
		}
	}
}
