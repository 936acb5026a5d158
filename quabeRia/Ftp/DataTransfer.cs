using System;
using System.Text;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace IM.quabeRia.Web.Ftp
{
	/// <summary>
	/// The base class for active and passive file transfers.
	/// 
	/// This class implements basic functions required to negotiate an active or passive FTP file transfer.  This includes sending 
	///	the PORT or PASV command with the correct parameters.  These functions are generalized to allow easy abstraction to the 
	/// directory listings and file transfers.
	/// </summary>
	/// <remarks>This base class must be inherited by a class that implements RFC 959 (FTP) compliant data transfers.</remarks>
	public abstract class DataTransfer
	{
		public enum TransferType
		{
			Binary = 0,
			Ascii = 1
		}

		public const int BufferSize = 65536;
		public virtual TransferType Type
		{
			get{ return type; }
			set{ type = value; }
		}
		protected internal FtpConnection Connection
		{
			get{ return ftpConn; }
		}

		private TransferType type;
		private FtpConnection ftpConn;

		protected abstract Socket CreateDataConnection(TextWriter clientOutput, TextWriter serverOutput);
		protected abstract Socket OpenDataConnection(Socket socket);

		public DataTransfer(FtpConnection ftpConnection)
		{
			ftpConn = ftpConnection;
			type = TransferType.Binary;
		}
		protected string CreatePortParameter(out Socket socket)
		{
			socket = SpawnDataConnection();
			return CreatePortParameter(socket);
		}

		/// <summary>
		/// create parameters for PORT command.
		/// </summary>
		private string CreatePortParameter(Socket socket)
		{
			string hostname = Dns.GetHostName();
			IPHostEntry host = Dns.GetHostByName(hostname);
			hostname = host.AddressList[0].ToString();
			int index = 0;
			System.Collections.IEnumerator etor = hostname.GetEnumerator();
			string[] param = new string[4];
			for(; index<4; index++)
			{
				etor.MoveNext();
				while (etor.Current.ToString() != ".") //get hostname's IP
				{
					param[index] += etor.Current.ToString();
					if (!etor.MoveNext()) break;
				}
			}
			
			//host port
			int port = ((IPEndPoint)socket.LocalEndPoint).Port;
			int arg1 = port / 256;
			int arg2 = port - arg1*256;

			return param[0] + "," + param[1] + "," + param[2] + "," + param[3] + "," + arg1.ToString() + "," + arg2.ToString();
		}

		/// <summary>
		/// Create a socket to wait for an incoming connection on an available port.
		/// </summary>
		private Socket SpawnDataConnection()
		{
			//get local hostname
			string hostname = Dns.GetHostName();
			IPHostEntry host = Dns.Resolve(hostname);
			//spawn an endpoint
			IPEndPoint endPoint = new IPEndPoint(host.AddressList[0], 0);
			//spawn a data connection (blocked blocking socket)
			Socket listener = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			listener.Bind(endPoint);
			listener.Listen(5);

			return listener;
		}

		/// <summary>
		/// Shutdown and close the socket regardless of state.
		/// </summary>
		protected void CloseSocket(Socket socket)
		{
			try
			{ socket.Shutdown(SocketShutdown.Both); }
			catch { }
			try
			{ socket.Close(); }
			catch { }
		}

		/// <summary>
		/// Passive mode will establish a new TCP connection.
		/// Active mode will open a listening socket and wait for the server to establish a TCP connection.
		/// @param param result from PASV command.
		/// @ip   server ip
		/// @port server port
		/// </summary>
		protected void CreatePassiveParameter(string param, out string ip, out int port)
		{
			string[] nums = param.Split(',');
			if (nums.Length != 6)
				throw new ArgumentOutOfRangeException();
			ip = nums[0] + "." + nums[1] + "." + nums[2] + "." + nums[3];
			try  
			{
				port = 256 * int.Parse(nums[4]);
				port += int.Parse(nums[5]);
			}
			catch
			{ throw new ArgumentException(); }
		}

		/// <summary>
		/// connect to the passive address ("h1,h2,h3,h4,p1,p2").
		/// </summary>
		protected Socket CreatePassiveSocket(string connectionString)
		{
			Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			try
			{
				
				string[] nums = connectionString.Split(new char[] {','}, 6);
				for (int i = 0; i<6; ++i)
				{
					for (int j = 0; j < nums[i].Length; ++j) 
					{
						int k = nums[i][j];
						if (k<48 || k>57)
						{
							nums[i] = nums[i].Remove(j, 1);
							j = -1;
						}
					}
				}

				string hostname = nums[0] + "." + nums[1] + "." +nums[2] + "." + nums[3];
				int port = 256 * Int32.Parse(nums[4]);
				port += Int32.Parse(nums[5]);

				Dns.GetHostByName(hostname);
				IPEndPoint endPoint = new IPEndPoint(Dns.Resolve(hostname).AddressList[0], port);
				socket.Connect(endPoint);

				return socket;
			}
			catch(Exception e)
			{
				CloseSocket(socket);
				throw e;
			}
		}
		protected Socket CreateActiveDataConnection(TextWriter clientOutput, TextWriter serverOutput)
		{
			Socket listener = null;
			try
			{
				//create a port parameter
				string param = CreatePortParameter(out listener);

				//send port command to the server
				clientOutput.WriteLine(Connection.SendCommand(FtpCommand.Port, param));

				//get reply
				ArpaReply reply = Connection.ReceiveReply();
				serverOutput.WriteLine(reply);

				if (!Connection.IsSuccess(FtpCommand.Port, reply))
					throw new ApplicationException(reply.ToString());				
				
				//create data connection
				return listener;
			}
			catch(Exception e)
			{
				CloseSocket(listener);
				throw e;
			}
		}
		protected Socket OpenActiveDataConnection(Socket listener)
		{
			try
			{
				//sit and wait for an incomming connection
				if (listener.Poll(1000 * 1000, SelectMode.SelectRead))
					return listener.Accept();
				else
					throw new ApplicationException("No incoming connection requests were detected.");
			}
			finally
			{
				//close socket
				CloseSocket(listener);
			}
		}
		protected Socket CreatePassiveDataConnection(TextWriter clientOutput, TextWriter serverOutput)
		{
			//send the passive command
			clientOutput.WriteLine(Connection.SendCommand(FtpCommand.Pasv, null));

			//get the pasv data from reply
			ArpaReply reply = Connection.ReceiveReply();
			serverOutput.WriteLine(reply);

			return CreatePassiveSocket(reply.ReplyMessage);
		}
	}
}
