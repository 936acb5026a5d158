using System;
using System.IO;
using System.Text;
using System.Runtime.CompilerServices;

namespace IM.quabeRia.Web.Ftp
{
	#region FtpConnection class

	/// <summary>Represents an FTP connection.</summary>
	///	<seealso cref="http://www.ietf.org/rfc/rfc0959.txt"/>
	///	<seealso cref="http://www.faqs.org/rfc/rfc0959.txt"/>
	public class FtpConnection
	{
		#region Constructors
		
		/// <summary>
		/// Only Create builds instances, and only after the greeting and login replies passed, so
		/// every instance is logged in.
		/// </summary>
		private FtpConnection(ArpaClientStream commandStream)
		{
			if(commandStream == null) throw new ArgumentNullException("commandStream");
			cmdStream  = commandStream;
		}
		#endregion
		
		#region Creating

		/// <summary>Creates a new instance of the FtpConnection class.</summary>
		/// <param name="ip">The ip address of the ftp server.</param>
		/// <param name="port">The port of the ftp server.</param>
		/// <param name="clientOutput">The user output.</param>
		/// <param name="serverOutput">The server output.</param>
		/// <param name="username">The username to use to login. If "anonymous"
		/// then the password argument should be an email address or null.
		/// </param>
		/// <param name="password">The password to use to login.</param>
		///	<returns>A new instance of the FtpConnection class.</returns>
		///	<exception cref="ArgumentNullException">The ip, clientOutput, serverOutput, username, or password arguments are null.</exception>
		///	<exception cref="ArgumentOutOfRangeException">value out of range.</exception>
		///	<exception cref="ApplicationException">Invalid username/password or something unexpected happened.</exception>
		public static FtpConnection Create(string ip, short port, TextWriter clientOutput, TextWriter serverOutput, string username, string password)
		{
			if (username == null) throw new ArgumentNullException("username");
			if(password == null) throw new ArgumentNullException("password");
			// port is a short, so values above 32767 cannot be passed at all. This check rejects 0
			// and negative values.
			if(port < 1) throw new ArgumentOutOfRangeException("port", port, "port must be greater than zero.");

			ArpaClientStream stream = ArpaClientStream.CreateConnection(ip, port);
			ArpaReply serverReply;

			// receive configuration information
			try
			{
				serverReply = stream.Read();
			}
			catch(Exception e)
			{
				string error = "An error occurred while receiving data from the FTP server. " +
					e.Message;
				throw new ApplicationException(error);
			}

			serverOutput.WriteLine(serverReply.ToString());
			if (serverReply.MultipleLines)
			{
				// Lines are read until one reports no continuation. That last line carries the
				// code checked below.
				while(serverReply.MultipleLines)
				{
					try
					{
						serverReply = stream.Read();
						serverOutput.WriteLine(serverReply.ToString());
					}
					catch(Exception e)
					{
						string error = "An error occurred while sending or receiving data from the FTP server. " +
							e.Message;
						throw new ApplicationException(error);
					}
				}
			}

			// Any greeting other than 220, for example 421, aborts before credentials are sent.
			if(serverReply.ReplyCode != 220)
			{
				throw new ApplicationException(serverReply.ToString());
			}
						
			// send username
			stream.Write("USER " + username); 
			clientOutput.WriteLine("USER " + username);

			// receive password prompt
			serverReply = stream.Read();
			serverOutput.WriteLine(serverReply.ToString());

			try
			{
				while(serverReply.MultipleLines)
				{
					serverReply = stream.Read();
					serverOutput.WriteLine(serverReply.ToString());
				}
			}
			catch(Exception e)
			{
				string error = "An error occurred while receiving data from the FTP server. " +
					e.Message;
				throw new ApplicationException(error);
			}

			if(serverReply.ReplyCode != 331 && serverReply.ReplyCode != 230)
			{
				throw new ApplicationException(serverReply.ToString());
			}

			// A 230 reply straight after USER means no password is required, and PASS is never
			// sent.
			if (serverReply.ReplyCode == 230)
				return new FtpConnection(stream);
			else
			{
				//send password
				stream.Write("PASS " + password);

				// blot password in output
				int length = password.Length;
				// Remove empties the string and PadLeft refills it with X to the same length, so
				// "secret" echoes as "XXXXXX". Only the echo is masked; the real password already
				// went over the stream.
				password = password.Remove(0, length);
				password = password.PadLeft(length, 'X');
				clientOutput.WriteLine("PASS " + password);

				// receive 230 Login successful.
				try
				{
					serverReply = stream.Read();
					serverOutput.WriteLine(serverReply.ToString());
					while(serverReply.MultipleLines)
					{
						serverReply = stream.Read();
						serverOutput.WriteLine(serverReply.ToString());
					}
				}
				catch(Exception e)
				{
					string error = "An error occurred while receiving data from the FTP server. " +
						e.Message;
					throw new ApplicationException(error);
				}

				// After PASS only 230 counts as logged in; a 530 ends up here.
				if(serverReply.ReplyCode != 230)
				{
					throw new ApplicationException(serverReply.ToString());
				}

				// return the created FtpConnection
				return new FtpConnection(stream);
			}
		}



		/// <summary>Creates a new instance of the FtpConnection class.</summary>
		/// <param name="ip">The ip address of the ftp server.</param>
		/// <param name="port">The port of the ftp server.</param>
		/// <param name="clientOutput">The user output.</param>
		/// <param name="serverOutput">The server output.</param>
		/// <param name="username">The username to use to login. If "anonymous"
		/// then the password argument should be an email address or null.
		/// </param>
		/// <param name="password">The password to use to login.</param>
		/// <param name="sendTimeOut">The amount of time any data can not be sent to the FTP server before a timeout occurs.</param>
		/// <param name="recdTimeOut">The amount of time any data cannot be received from the FTP server before the timeout occurs.</param>
		///	<returns>A new instance of the FtpConnection class.</returns>
		///	<exception cref="ArgumentNullException">The ip, clientOutput, serverOutput, username, or password arguments are null.</exception>
		///	<exception cref="ArgumentOutOfRangeException">value out of range.</exception>
		///	<exception cref="ApplicationException">Invalid username/password or something unexpected happened.</exception>
		public static FtpConnection Create(string ip, short port, TextWriter clientOutput, TextWriter serverOutput, string username, string password, int sendTimeOut, int recdTimeOut)
		{
			if (username == null) throw new ArgumentNullException("username");
			if(password == null) throw new ArgumentNullException("password");
			if(port < 1) throw new ArgumentOutOfRangeException("port", port, "port must be greater than zero.");

			// CreateConnection takes the receive timeout before the send timeout, the reverse of
			// this method's parameter order.
			ArpaClientStream stream = ArpaClientStream.CreateConnection(ip, port, recdTimeOut, sendTimeOut);
			ArpaReply serverReply;

			// receive configuration information
			try
			{
				serverReply = stream.Read();
			}
			catch(Exception e)
			{
				string error = "An error occurred while receiving data from the FTP server. " +
					e.Message;
				throw new ApplicationException(error);
			}

			serverOutput.WriteLine(serverReply.ToString());
			if (serverReply.MultipleLines)
			{
				while(serverReply.MultipleLines)
				{
					try
					{
						serverReply = stream.Read();
						serverOutput.WriteLine(serverReply.ToString());
					}
					catch(Exception e)
					{
						string error = "An error occurred while sending or receiving data from the FTP server. " +
							e.Message;
						throw new ApplicationException(error);
					}
				}
			}

			if(serverReply.ReplyCode != 220)
			{
				throw new ApplicationException(serverReply.ToString());
			}
						
			// send username
			stream.Write("USER " + username); 
			clientOutput.WriteLine("USER " + username);

			// receive password prompt
			serverReply = stream.Read();
			serverOutput.WriteLine(serverReply.ToString());

			try
			{
				while(serverReply.MultipleLines)
				{
					serverReply = stream.Read();
					serverOutput.WriteLine(serverReply.ToString());
				}
			}
			catch(Exception e)
			{
				string error = "An error occurred while receiving data from the FTP server. " +
					e.Message;
				throw new ApplicationException(error);
			}

			if(serverReply.ReplyCode != 331 && serverReply.ReplyCode != 230)
			{
				throw new ApplicationException(serverReply.ToString());
			}

			if (serverReply.ReplyCode == 230)
				return new FtpConnection(stream);
			else
			{
				//send password
				stream.Write("PASS " + password);

				// blot password in output
				int length = password.Length;
				password = password.Remove(0, length);
				password = password.PadLeft(length, 'X');
				clientOutput.WriteLine("PASS " + password);

				// receive 230 Login successful.
				try
				{
					serverReply = stream.Read();
					serverOutput.WriteLine(serverReply.ToString());
					while(serverReply.MultipleLines)
					{
						serverReply = stream.Read();
						serverOutput.WriteLine(serverReply.ToString());
					}
				}
				catch(Exception e)
				{
					string error = "An error occurred while receiving data from the FTP server. " +
						e.Message;
					throw new ApplicationException(error);
				}

				if(serverReply.ReplyCode != 230)
				{
					throw new ApplicationException(serverReply.ToString());
				}

				// return the created FtpConnection
				return new FtpConnection(stream);
			}
		}

		public static FtpConnection Create(string ip, short port, TextWriter clientOutput, TextWriter serverOutput)
		{
			// Anonymous login with a fixed password string; it follows the same greeting and login
			// sequence.
			return Create(ip, port, clientOutput, serverOutput, "anonymous", "HB@Web.Ftp");
		}
		#endregion

		#region IsSuccess method
		/// <summary>
		/// Each command maps to the reply codes it accepts. Commands without a case (Quit, Abor,
		/// Size) always return false.
		/// </summary>
		public bool IsSuccess(FtpCommand command, ArpaReply serverReply)
		{
            switch (command)
            {
                case FtpCommand.Stor:
                    if (serverReply.ReplyCode == 150 || // Good Winsock FTP servers
                        serverReply.ReplyCode == 125) // Good BSD FTP servers
                    {
                        return true;
                    }
                    return false;

                case FtpCommand.Pasv:
                    if (serverReply.ReplyCode == 227)
                    {
                        return true;
                    }
                    return false;

                case FtpCommand.Appe:
                    if (serverReply.ReplyCode == 150 || serverReply.ReplyCode == 125)
                    {
                        return true;
                    }
                    return false;

                case FtpCommand.Noop:
                    if (serverReply.ReplyCode == 200)
                    {
                        return true;
                    }
                    return false;

                case FtpCommand.Mkd:
                    if (serverReply.ReplyCode == 257)
                    {
                        return true;
                    }
                    return false;

                case FtpCommand.Dele:
                    if (serverReply.ReplyCode == 250)
                    {
                        return true;
                    }
                    return false;

                case FtpCommand.Rnfr:
                    if (serverReply.ReplyCode == 350)
                    {
                        return true;
                    }
                    return false;

                case FtpCommand.Rnto:
                    if (serverReply.ReplyCode == 250)
                    {
                        return true;
                    }
                    return false;

                case FtpCommand.Rmd:
                    if (serverReply.ReplyCode == 250)
                    {
                        return true;
                    }
                    return false;

                case FtpCommand.Syst:
                    if (serverReply.ReplyCode == 215)
                    {
                        return true;
                    }
                    return false;

                case FtpCommand.User:
                    if (serverReply.ReplyCode == 230 || // logged in
                        serverReply.ReplyCode == 331) // Necessary for MS FTP and most other ftp server
                    {
                        return true;
                    }
                    return false;

                case FtpCommand.Pass:
                    if (serverReply.ReplyCode == 230)
                    {
                        return true;
                    }
                    return false;

                case FtpCommand.Type:
                    if (serverReply.ReplyCode == 200)
                    {
                        return true;
                    }
                    return false;

                case FtpCommand.Port:
                    if (serverReply.ReplyCode == 200)
                    {
                        return true;
                    }
                    return false;

                case FtpCommand.List:
                    // 226 is accepted as well, so a reply read after the listing has already
                    // finished still passes.
                    if (serverReply.ReplyCode == 226 || // if the control connection is still active 
                        serverReply.ReplyCode == 150 || // if the data connection is open
                        serverReply.ReplyCode == 125)   // if the data connection is already open
                    {
                        return true;
                    }
                    return false;

                case FtpCommand.Rest:
                    if (serverReply.ReplyCode == 350)
                    {
                        return true;
                    }
                    return false;

                case FtpCommand.Pwd:
                    if (serverReply.ReplyCode == 257)
                    {
                        return true;
                    }
                    return false;

                case FtpCommand.Cwd:
                    if (serverReply.ReplyCode == 250)
                    {
                        return true;
                    }
                    return false;

                case FtpCommand.Cdup:
                    if (serverReply.ReplyCode == 250)
                    {
                        return true;
                    }
                    return false;

                case FtpCommand.Retr:
                    // FileUpload uses this set to check STOR, MKD, CWD, RMD, RNTO and CDUP replies
                    // too, so changing it changes those checks.
                    if (serverReply.ReplyCode == 150 || // if the control connection is still active 
                        serverReply.ReplyCode == 226) // if the data connection is open
                    {
                        return true;
                    }
                    if (serverReply.ReplyCode == 125)   // if the data connection is already open
                    {
                        return true;
                    }
                    return false;

                default:
                    return false;
            }
		}
		#endregion

		#region CurrentWorkingDirectory property
		public string CurrentWorkingDirectory
		{
			get
			{
				SendCommand( FtpCommand.Pwd, null);
				ArpaReply msg = ReceiveReply();
				if(IsSuccess( FtpCommand.Pwd, msg))
				{
					// Sample PWD response string:
					// 257 "/" is current directory.
					try
					{
						// The text between the first and second quote is taken. For the message
						// "\"/pub\" is current directory." the closing quote is at index 5, which
						// gives Substring(1, 4) = "/pub". Without a closing quote, IndexOf returns
						// -1, Substring throws, and that becomes the FormatException.
						return msg.ReplyMessage.Substring(1, msg.ReplyMessage.IndexOf("\"", 1)-1);
					}
					catch
					{
						throw new FormatException("The current working directory could not be parsed. " + msg.ReplyMessage);
					}
				}
				// Any reply other than 257 is raised with its full text.
				throw new ApplicationException(msg.ToString());
			}
		}
		#endregion

		#region Close
		/// <summary>Terminates the control connection.</summary>
		public virtual void Close()
		{
            cmdStream.Close();
		}
		#endregion

		#region SendCommand method
        public string SendCommand(FtpCommand command, string parameter)
        {
            if (parameter == null)
            {
                // The enum name in upper case is the wire verb, for example FtpCommand.Rnfr
                // becomes "RNFR". Renaming a member changes the command sent.
                cmdStream.Write(command.ToString().ToUpper());
            }
            else
            {
                cmdStream.Write(command.ToString().ToUpper() + " " + parameter);
            }
            // Masking applies only to the returned echo text. Pass therefore needs a non-null
            // parameter, or Length throws.
            if (command == FtpCommand.Pass)
            {
                int length = parameter.Length;
                parameter = parameter.Remove(0, length);
                parameter = parameter.PadLeft(length, 'X');
            }
            // With a null parameter the echo ends in a trailing space, for example "PWD ".
            return command.ToString().ToUpper() + " " + parameter;
        }
		#endregion

		#region ReceiveReply method
		public ArpaReply ReceiveReply()
		{
            ArpaReply msg = cmdStream.Read();
			StringBuilder sb = new StringBuilder(msg.ReplyMessage);
			// Continuation lines are joined with CRLF into one reply, and the code comes from the
			// final line.
			while(msg.MultipleLines)
			{
				msg = cmdStream.Read();
				sb.Append("\r\n" + msg.ReplyMessage);
			}
            return new ArpaReply(msg.ReplyCode + " " + sb.ToString());
		}
		#endregion
        private static void stream_ByteChangeEvent(object sender, object e)
        {

        }
		#region Properties

        public delegate void BytesProcessedM(object sender, object e);
		public event BytesProcessedM ByteChangeEventM
		{
			// Add and remove lock the instance, so concurrent subscribers cannot overwrite each
			// other's handler.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { bytesProcessed += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { bytesProcessed -= value; }
		}
		#endregion

		#region CommandStream property
        protected ArpaClientStream CommandStream
		{
			get { return cmdStream; }
		}
		#endregion

	    #region Private Fields
	    private BytesProcessedM bytesProcessed;
	    private ArpaClientStream cmdStream;
	    #endregion
    }
	#endregion
}
