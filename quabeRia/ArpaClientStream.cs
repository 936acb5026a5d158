using System;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Text;
using System.Runtime.CompilerServices;

namespace IM.quabeRia.Web
{
	/// <summary>
	/// This class handles custum stream networking.
	/// </summary>
	public class ArpaClientStream : NetworkStream
	{		
		/// <summary>
		/// Constant representing a carriage returen line feed.
		/// </summary>
		public const string CRLF ="\r\n";
				
		/// <summary>
		/// Add and remove lock on this instance, so handlers subscribed from different threads are
		/// not lost to each other.
		/// </summary>
		public event BytesProcessed ByteChangeEvent
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.m_EventBytesProcessed += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.m_EventBytesProcessed -= value;
			}
		}
		

		public delegate void BytesProcessed( Object sender , object e );

		
		private BytesProcessed m_EventBytesProcessed;
		public long TotalBytesTrans = 0;
		long ctr = 0;
		
		/// <summary>
		/// Creates a new <see cref="ArpaClientStream"/> instance from an existing <see cref="Socket"/>.
		/// </summary>
		/// <param name="socket">The <see cref="Socket"/> instance to create the stream from.</param>
		public ArpaClientStream( Socket socket ) : base( socket ){}
		
		
		/// <summary>
		/// Creates a new <see cref="ArpaClientStream"/> instance from an existing <see cref="Socket"/>.
		/// </summary>
		/// <param name="socket">The <see cref="Socket"/> instance to create the stream from.</param>
		/// <param name="ownsSocket">If <c>true</c> the stream takes control of the underlying socket.  If <c>false</c> closing the <see cref="ArpaClientStream"/> will not close the underlying <see cref="Socket"/>.</param>
		public ArpaClientStream( Socket socket , bool ownsSocket ) : base( socket , ownsSocket ){}

		
		/// <summary>
		/// This is a convinience method to create an <see cref="ArpaClientStream"/> of the given parameters.  A new socket is created and opened prior to the creation of the streams.
		/// </summary>
		/// <param name="ip">The IP address to connect to in the dotted notation (i.e. 192.168.3.1 ).</param>
		/// <param name="port">The port on the remote socket to connect to.</param>
		/// <returns>An <see cref="ArpaClientStream"/> instance.</returns>
		/// <exception cref="ArgumentNullException">The 'ip' parameter cannot be null.</exception>
		/// <exception cref="ArgumentOutOfRangeException">The 'port' parameter must be greater than zero.</exception>
		/// <exception cref="ApplicationException">An exception occurred while attemping to create the socket or stream.</exception>
		public static ArpaClientStream CreateConnection( string ip , short port )
		{
			// The port is a short, so only 1 through 32767 can be passed.
			if( ip == null )
				throw new ArgumentNullException( "ip" );

			if( port <= 0 )
				throw new ArgumentOutOfRangeException( "port" , port , "The port number must be greater than zero." );

			// Any failure here, whether in lookup, socket creation or connect, is rethrown as an
			// ApplicationException that carries only the original message.
			try
			{
				//1.1. create a socket
				Socket socket = new Socket( AddressFamily.InterNetwork , SocketType.Stream , ProtocolType.Tcp );
				
				//1.2. doing some DNS stuff
				IPHostEntry hostEntry = Dns.GetHostByName( ip );
				//1.3. create the end point
				IPEndPoint ipEndPoint = new IPEndPoint( hostEntry.AddressList[ 0 ] , port );
				// Only the first address returned by the lookup is tried.
				socket.Connect( ipEndPoint );
			

				// The one-argument constructor does not own the socket, so closing the returned
				// stream does not close the socket.
				return new ArpaClientStream( socket );
			}
			catch( Exception ex )
			{
				throw new ApplicationException( "Unable to create an arpa stream for the following reason.: " + ex.Message );
			}
		}

		public static ArpaClientStream CreateConnection( string ip , short port,int m_iRecvTimeOut, int m_iSendTimeOut)
		{
			if( ip == null )
				throw new ArgumentNullException( "ip" );

			if( port <= 0 )
				throw new ArgumentOutOfRangeException( "port" , port , "The port number must be greater than zero." );

			try
			{
				//1.1. create a socket
				Socket socket = new Socket( AddressFamily.InterNetwork , SocketType.Stream , ProtocolType.Tcp );
				
				//1.2. doing some DNS stuff
				IPHostEntry hostEntry = Dns.GetHostByName( ip );

				//1.3. create the end point
				IPEndPoint ipEndPoint = new IPEndPoint( hostEntry.AddressList[ 0 ] , port );
				// Timeouts are in milliseconds, where 0 or -1 means wait forever. They govern
				// later Send and Receive calls, including the byte reads in ReadLine, not the
				// Connect below.
				socket.SetSocketOption(SocketOptionLevel.Socket,SocketOptionName.ReceiveTimeout,m_iRecvTimeOut);
				socket.SetSocketOption(SocketOptionLevel.Socket,SocketOptionName.SendTimeout,m_iSendTimeOut);
				
				socket.Connect( ipEndPoint );

				return new ArpaClientStream( socket );
			}
			catch( Exception ex )
			{
				throw new ApplicationException( "Unable to create an arpa stream for the following reason.: " + ex.Message );
			}
		}
		/// <summary>
		/// This is a convinience method to create an <see cref="ArpaClientStream"/> of the given parameters.  A new socket is created and opened prior to the creation of the streams.
		/// </summary>
		/// <param name="ip">The IP address to connect to in the dotted notation (i.e. 192.168.3.1 ).</param>
		/// <param name="port">The port on the remote socket to connect to.</param>
		/// <param name="socket">An initialized socket is assigned to this parameter.</param>
		/// <returns>An <see cref="ArpaClientStream"/> instance.</returns>
		/// <exception cref="ArgumentNullException">The 'ip' parameter cannot be null.</exception>
		/// <exception cref="ArgumentOutOfRangeException">The 'port' parameter must be greater than zero.</exception>
		/// <exception cref="ApplicationException">An exception occurred while attemping to create the socket or stream.</exception>
		public static ArpaClientStream CreateConnection( string ip , short port , out Socket socket )
		{
			// The socket is handed back through the out parameter because the returned stream does
			// not own it, so the caller is the one who closes it.
			if( ip == null )
				throw new ArgumentNullException( "ip" );

			if( port <= 0 )
				throw new ArgumentOutOfRangeException( "port" , port , "The port number must be greater than zero." );

			try
			{
				//1.1. create a socket
				socket = new Socket( AddressFamily.InterNetwork , SocketType.Stream , ProtocolType.Tcp );

				//1.2. doing some DNS stuff
				IPHostEntry hostEntry = Dns.GetHostByName( ip );
				//1.3. create the end point
				IPEndPoint ipEndPoint = new IPEndPoint( hostEntry.AddressList[ 0 ] , port );
				socket.Connect( ipEndPoint );
			

				return new ArpaClientStream( socket );
			}
			catch( Exception ex )
			{
				throw new ApplicationException( "Unable to create an arpa stream connection for the following reason.: " + ex.Message );
			}
		}

		/// <summary>
		/// Writes a string to the underlying stream line.  The method uses the carriage return line feed pair denoted in this class by the <see cref="ArpaClientStream.CRLF"/> constant.
		/// </summary>
		/// <param name="data">String containing the data to write.</param>
		/// <exception cref="ApplicationException">Unable to write the data to the underlying <see cref="Socket"/>.</exception>
		public void Write( string data )
		{	
			try
			{
				// ASCII turns any character above 127 into '?'. For example, "USER x" becomes 6
				// bytes plus 2 for CRLF, 8 in all.
				Byte[] buffer = System.Text.Encoding.ASCII.GetBytes( data + CRLF );
				// This resolves to the inherited byte-array Write, not to this string overload.
				this.Write( buffer , 0 , buffer.Length );
			}
			catch( Exception ex )
			{
				throw new ApplicationException( "Unable to write the data to the underlying network stream for the following reason.: " + ex.Message );
			}
		}
		
		/// <summary>
		/// Gets the number bytes available to read.
		/// </summary>
		/// <exception cref="ApplicationException">Unable to read the amount of data received.</exception>
		public int Available
		{	
			get
			{
				try
				{
					return this.Socket.Available;	
				}
				catch( Exception ex )
				{
					throw new ApplicationException( "Unable to determine the amount of data received on the arpa client stream for the following reason. " + ex.Message );
				}
			}
		}


		/// <summary>
		/// Gets the underlying socket instance.
		/// </summary>
		public new Socket Socket
		{
			get{ return base.Socket; }
		}

		/// <summary>
		/// Writes the raw data specified to the underlying data stream.
		/// </summary>
		/// <param name="data">The data to write.</param>
		/// <exception cref="ApplicationException">Unable to write the data to the underlying <see cref="Socket"/>.</exception>
		public void  WriteAsIs( string data )
		{		
			try
			{
				// No CRLF is appended, so the caller supplies any line ending.
				Byte[] buffer = Encoding.ASCII.GetBytes( data );
				this.Write( buffer , 0 , buffer.Length );
			}
			catch( Exception ex )
			{
				throw new ApplicationException( "Unable to write the data to the underlying network stream for the following reason.: " + ex.Message );
			}
		}


		/// <summary>
		/// Reads a single line of data from the underlying stream and returns that data as an <see cref="ArpaReply"/> structure.
		/// </summary>
		/// <returns>An <see cref="ArpaReply"/> structure containing the data that was read.</returns>
		/// <exception cref="ApplicationException">Unable to perform the read from the underlying sockets stream.</exception>
		/// <exception cref="ProtocolViolationException">Unable to locate the CRLF because the end of the stream was reached.</exception>
		public ArpaReply Read()
		{	
			// A line that does not start with three digits and a separator makes the ArpaReply
			// constructor throw ArgumentException.
			string readData = this.ReadLine();
			return new ArpaReply( readData );
		}


		/// <summary>
		/// Reads all lines until the read lines reply code does not match the reply code of the last reply read.
		/// </summary>
		/// <returns>An <see cref="ArpaReply"/> that contains all data read.</returns>
		public ArpaReply ReadAll()
		{
			// Lines are joined with CRLF and the code comes from the last line. For example,
			// "220-Hello" then "220 Ready" gives code 220 and message "Hello\r\nReady".
			StringBuilder sb = new StringBuilder();
			ArpaReply reply = this.Read();

			// The loop stops at the first line whose fourth character is not '-'. Reply codes are
			// never compared.
			while( reply.MultipleLines == true )
			{
				sb.Append( reply.ReplyMessage + ArpaClientStream.CRLF );			
				reply = this.Read();
			}

			sb.Append( reply.ReplyMessage );
			return new ArpaReply( reply.ReplyCode + " " + sb.ToString() );
		}


		/// <summary>
		/// Closes the <see cref="ArpaClientStream"/> and the underlying stream and socket.
		/// </summary>
		/// <seealso cref="NetworkStream.Close()"/>
		public new void Close()
		{
			try
			{	
				// QUIT is sent on a best-effort basis and any failure is swallowed, so base.Close
				// always runs. Because this method hides Close rather than overriding it, closing
				// through a NetworkStream or Stream reference skips QUIT.
				this.Write( "QUIT" );
			}
			catch{}
			
			base.Close();
		}
		
		
		/// <summary>
		/// Reads a single line of data from the underlying stream.
		/// </summary>
		/// <returns>A string containing the line of data read.</returns>
		/// <exception cref="ApplicationException">Unable to perform the read from the underlying sockets stream.</exception>
		/// <exception cref="ProtocolViolationException">Unable to locate the CRLF because the end of the stream was reached.</exception>
		public string ReadLine()
		{			
			StringBuilder sb = new StringBuilder();

			// Bytes are read one at a time so that nothing past the CRLF is consumed and the next
			// line stays in the stream.
			while( sb.ToString().IndexOf( ArpaClientStream.CRLF ) < 0 )
			{
				int b = this.ReadByte();

				/*
				read byte returns -1 if the remote host has closed the connection.  In this case
				it is a protocol violation to have not read a CRLF.
				*/
				if( b == -1 )
					throw new ProtocolViolationException( "Unable to locate CRLF because the end of the stream as been reached." );
				      
				// Each byte maps straight to the char of the same value, with no decoding.
				sb.Append( (char)b );
			}

			/*replace the ending CRLF*/
			sb = sb.Replace( ArpaClientStream.CRLF , "" );

			// At most one CRLF can be present, since the loop stops as soon as one appears. A lone
			// CR or LF inside the line is kept.
			return sb.ToString();
		}
	}
}
