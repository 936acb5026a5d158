/*
 * Moves data between a stream and a data-connection socket on a background thread that the
 * constructor starts: Download copies socket to stream, Upload copies stream to socket. However
 * the loop ends, the finally block closes the socket, optionally closes the stream, sets the
 * completed flag and then calls the callback with this object. AsyncWaitHandle is null, so callers
 * wait through the callback, IsCompleted or the exposed Thread. Upload also resets and adds to the
 * static FileTransfer.TotalBytesTranfered counter.
 */
using System;
using System.Net.Sockets;
using System.IO;
using System.Threading;
using System.Runtime.CompilerServices;

namespace IM.quabeRia.Web.Ftp
{
	internal class DataTransferAsyncResult : IDataTransferAsyncResult, IAsyncResult
	{
		public long TotalBytesTrans;
	
		/// <summary>
		/// Each loop pass allocates a new buffer of this size and moves at most this many bytes per
		/// Receive or Read.
		/// </summary>
		public const int BufferSize = 65536;
		

		private Stream fileStream;
		private Socket dataConnection;
		private bool abort;
		private bool completed;
		private AsyncCallback callback;
		private bool ascii;
		private bool closeFileStream;
		private Thread thread;
		private Exception error;
		private long bytesTx;
		private Object invoker;

		
		protected internal DataTransferAsyncResult( Object invokingObject , AsyncCallback callback , Stream stream , Socket dataConnection , bool upload , bool ascii , bool closeFileStream )
		{
			// These checks run before the thread starts, so bad arguments throw to the caller
			// instead of landing in Error.
			if( stream == null )
				throw new ArgumentNullException( "stream" );

			if( dataConnection == null )
				throw new ArgumentNullException( "dataConnection" );			
			
			this.closeFileStream = closeFileStream;
			this.fileStream = stream;
			this.invoker = invokingObject;
			
			this.dataConnection = dataConnection;
			ThreadStart threadStart = null;
			
			this.completed = false;
			this.abort = false;

			this.error = null;
			this.ascii = ascii;
			this.callback = callback;

			if( upload == true )
				threadStart = new ThreadStart( Upload );
			else
				threadStart = new ThreadStart( Download );

			this.bytesTx = 0;
			thread = new Thread( threadStart );
			thread.IsBackground = true;
			thread.Start();	
		}
		
		
		public Stream Stream
		{
			get{ return fileStream; }
		}

		
		public Exception Error
		{
			get{ return error; }
		}


		protected Socket Socket
		{
			get{ return dataConnection; }
		}


		public Object Invoker
		{
			get{ return invoker; }
		}


		protected void Download()
		{	
			try
			{
					
				// Starts at 1 to enter the loop; a Receive returning 0 means the peer closed the
				// connection, which ends the download.
				int bytesRead = 1;
	
				while( bytesRead > 0 )
				{
					// Abort is only seen here, after a blocking Receive returns; returning still
					// runs finally, so the callback fires with Error null.
					if( this.abort == true )
						return;
	
					Byte[] data = new Byte[BufferSize];
					bytesRead = dataConnection.Receive(data);
					// Counted before ASCII conversion, which never changes the length anyway.
					bytesTx += bytesRead;
	
					if( this.ascii == true )
					{	
						data = ToAscii( data , 0 , bytesRead );
						bytesRead = data.Length;					
					}
	
					this.fileStream.Write( data , 0 , bytesRead );
				}
				
			}
			catch( Exception ex )
			{
				error = ex;
			}
			finally
			{
				CloseSocket( dataConnection );
				if( closeFileStream == true )
					CloseFileStream();

				// Set before the callback so the callback already sees IsCompleted true.
				completed = true;

				if( this.callback != null )
					this.callback( this );
			}
		}


		private void CloseFileStream()
		{
			try{ fileStream.Flush(); }
			catch{}

			try{ fileStream.Close(); }
			catch{}
		}


		protected void Upload()
		{
			NetworkStream stream = null;
			
			try
			{
				// With ownsSocket false, the socket is closed only by CloseSocket in the finally
				// block.
				stream = new NetworkStream( dataConnection , false );
			
				int bytes = 1;
				FileTransfer.TotalBytesTranfered = 0;
				while( bytes > 0 )
				{	
					if( this.abort == true )
						return;

					/* whent the current position of the stream equals the length then we've reached the end */
					if( fileStream.Position == fileStream.Length )
					{
						break;
					}
	
					Byte[] data = new Byte[BufferSize];
					bytes = fileStream.Read( data , 0 , data.Length );

					if( this.ascii == true )
					{
						data = ToAscii( data , 0 , bytes );
						bytes = data.Length;
					}
	
					stream.Write( data , 0 , bytes );

					FileTransfer.TotalBytesTranfered = FileTransfer.TotalBytesTranfered + bytes;

                    bytesTx += bytes;					
				}
			}
			catch( Exception ex )
			{
				error = ex;
			}
			finally
			{
				//don't dispose of the stream if the close is set to false
				CloseSocket( dataConnection );
				if( closeFileStream == true )
					CloseFileStream();

				completed = true;

				if( this.callback != null )
					this.callback( this );
			}
		}


		public Thread Thread
		{
			get{ return thread; }
		}


		public long BytesTransferred
		{
			get{ return bytesTx; }
		}

		/// <summary>
		/// The ASCII round trip keeps the byte count but turns each byte above 127 into '?', so
		/// 0xE9 becomes 0x3F.
		/// </summary>
		private Byte[] ToAscii( Byte[] data , int index , int count )
		{
			string tmp = System.Text.Encoding.ASCII.GetString( data , index , count );
			return System.Text.Encoding.ASCII.GetBytes( tmp );
		}		

		public object AsyncState
		{
			get{ return null; }
		}



		public void Abort()
		{
			this.abort = true;
		}



		protected void CloseSocket( Socket socket )
		{	
			// Shutdown and Close are tried separately so a failed Shutdown still lets Close run.
			try
			{
				socket.Shutdown( SocketShutdown.Both );
			}
			catch{}

			try
			{
				socket.Close();
			}
			catch{}
		}

		

		public bool CompletedSynchronously
		{
			get{ return false; }
		}



		public WaitHandle AsyncWaitHandle
		{
			get{ return null; }
		}



		public bool IsCompleted
		{
			get{ return this.completed; }
		}
	}
}
