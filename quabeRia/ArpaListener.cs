/*
 * Listens for TCP connections and accepts them asynchronously, wrapping each accepted socket in an
 * ArpaClientStream that owns it, so closing that stream also closes the socket.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;

namespace IM.quabeRia.Web
{
	public class ArpaListener : TcpListener	
	{
		public ArpaListener( IPAddress ip , int port ) : base( ip , port ){}

		public static ArpaListener CreateListener( string ip , int port )
		{
			IPHostEntry entry = Dns.Resolve( ip );
			// Only the first resolved address is bound; any other addresses for the host are
			// ignored.
			return new ArpaListener( entry.AddressList[ 0 ] , port );
		}

		public IAsyncResult BeginAccept( AsyncCallback callback )
		{
			return base.Server.BeginAccept( callback , base.Server );
		}

		public ArpaClientStream EndAccept( IAsyncResult result )
		{
			Socket socket = base.Server.EndAccept( result );
			return new ArpaClientStream( socket , true );
		}
	}
}
