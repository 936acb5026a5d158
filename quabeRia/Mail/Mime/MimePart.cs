using System;
using System.IO;
using System.Collections.Specialized;

namespace IM.quabeRia.Web.Mail.Mime
{
	/// <summary>
	/// This class represents an abstract MimePart.  All MimeParts must subclass from this class.  The
	/// <see cref="MimePart"/> classes abstract methods <see cref="MimePart.ToData"/> and
	/// <see cref="MimePart.Clone"/> must be overridden in the child classes.
	/// </summary>
	public abstract class MimePart  : ICloneable
	{

		/// <summary>
		/// This method must be overridden in subclasses.   It writes the data of the
		/// <see cref="MimePart"/> instance to the <see cref="ArpaClientStream"/> passed in.
		/// </summary>
		/// <param name="stream">The <see cref="ArpaClientStream"/> instance to write the
		/// data to.</param>
		public abstract void ToData( ArpaClientStream stream );

		/// <summary>
		/// Implementations return a full copy; MimePartContent does this through its copy
		/// constructor.
		/// </summary>
		public abstract object Clone();

		/// <summary>
		/// Delimiter of the enclosing message, written as "--" plus this value before the part's
		/// headers.
		/// </summary>
		private string messageBoundary;
		private string contentType;
		/// <summary>
		/// Stored in ASCII form. Equality compares this value case-sensitively.
		/// </summary>
		private string boundary;
		/// <summary>
		/// Header names are stored as given, while GetHeaders lower-cases the names it parses.
		/// </summary>
		private NameValueCollection headers;

		/// <summary>
		/// This constructor creates a new instance of a <see cref="MimePart"/> instance.
		/// </summary>
		/// <param name="contentType">The content type of the part.</param>
		/// <param name="boundary">The boundary for the mime part.</param>
		/// <param name="messageBoundary">The boundary for the entire message.</param>
		public MimePart(string contentType ,string boundary, string messageBoundary )
		{
			// contentType and boundary are required; messageBoundary may be null.
			if( contentType == null )
				throw new ArgumentNullException( "contentType" );

			if( boundary == null )
				throw new ArgumentNullException( "boundary" );

			// The collection must exist before SetContentType runs, because that method writes
			// into it.
			this.headers = new NameValueCollection();
	
			//set the content type;
			this.headers[ "content-type" ] = contentType;
			// Converts the value to ASCII and then overwrites the header set above, so ContentType
			// and the "content-type" header always agree.
			SetContentType( contentType );

			// The part boundary is converted to ASCII, while the message boundary is kept as
			// passed in.
			this.boundary = ArpaTextMessage.ToAscii( boundary );
			this.messageBoundary = messageBoundary;
		}
		

		/// <summary>
		/// This constructor creates a new instance of a <see cref="MimePart"/> instance
		/// from a existing instance of the <see cref="MimePart"/> class.
		/// </summary>
		/// <param name="mimePart">An existing instance of a <see cref="MimePart"/>
		/// class.</param>
		/// <exception cref="ArgumentNullException">The <paramref name="mimePart"/> reference is null.</exception>
		/// <remarks>This creates a shallow copy of the <paramref name="mimePart"/> instance.</remarks>
		public MimePart( MimePart mimePart )
		{
			if( mimePart == null )
				throw new ArgumentNullException( "mimePart" );

			// A fresh collection, so header changes on the copy do not reach the source.
			this.headers = new NameValueCollection();

			// A key holding several values arrives as one comma-joined value, since the indexer
			// reads them that way.
			foreach( string key in mimePart.Headers.AllKeys )
				this.Headers[ key ] = mimePart.Headers[ key ];
			
			this.boundary = mimePart.boundary;
			this.contentType = mimePart.contentType;
			this.messageBoundary = mimePart.messageBoundary;
		}


		/// <summary>
		/// Gets the content type of the <see cref="MimePart"/> instance.
		/// </summary>
		public string ContentType
		{
			get{ return this.contentType; }
		}


		/// <summary>
		/// Gets the headers of the <see cref="MimePart"/> instance.
		/// </summary>
		public NameValueCollection Headers
		{
			get{ return this.headers; }
		}


		/// <summary>
		/// Sets the content type of the <see cref="MimePart"/> instance.
		/// </summary>
		/// <param name="value">A string containing the content type.</param>
		/// <exception cref="InvalidOperationException"><paramref name="value"/> is null.</exception>
		protected void SetContentType( string value )
		{
			// A null value throws before anything changes, leaving the current content type and
			// header in place.
			if( value == null )
				throw new InvalidOperationException( "value" );

			//change the content type
			this.contentType = ArpaTextMessage.ToAscii( value );
			// Keeps the header in step with ContentType after every change.
			this.headers[ "content-type" ] = this.contentType;
		}


		/// <summary>
		/// Gets the boundary of the <see cref="MimePart"/> instance.
		/// </summary>
		public string Boundary
		{
			get{ return this.boundary; }
		}


		/// <summary>
		/// Gets the boundary of the entire message containing the <see cref="MimePart"/>
		/// instance.
		/// </summary>
		public string MessageBoundary
		{
			get{ return this.messageBoundary; }
		}


		/// <summary>
		/// This method writes the headers of the <see cref="MimePart"/> instance and a
		/// trailing carriage return/line feed to the <see cref="ArpaClientStream"/>
		/// instance passed in.  See <see cref="ArpaClientStream.CRLF"/>.
		/// </summary>
		/// <param name="stream">An <see cref="ArpaClientStream"/> instance to write
		/// the headers to.</param>
		/// <exception cref="ArgumentNullException"><paramref name="stream"/> is null.</exception>
		/// <exception cref="ApplicationException">An exception occurred while writing the
		/// headers to the stream.</exception>
		/// <remarks>Prior to each header being written to the stream the carriage return / line feed
		/// pair are inserted into the stream to make all message bodies transparent.  See
		/// <see cref="ArpaTextMessage"/> and see TransparentMessage in <see cref="SmtpClient"/>.</remarks>
		public virtual void WriteHeader( ArpaClientStream stream )
		{
			if( stream == null )
				throw new ArgumentNullException( "stream" );

			string errorMsg;

			try
			{
				// An empty write gives a bare CRLF, as the final write below relies on. This puts
				// a line break before the delimiter line.
				stream.Write("");
				
				// The delimiter uses the message boundary, not this part's Boundary: with "abc"
				// the line is "--abc". Header lines follow in insertion order, so "content-type"
				// from the constructor comes first.
				stream.Write( ArpaTextMessage.MakeTransparent( ArpaTextMessage.ToAscii( "--" + MessageBoundary ) ) );

				//write all keys
				foreach( string key in this.headers )
					stream.Write( ArpaTextMessage.MakeTransparent( ArpaTextMessage.ToAscii( key + ": " + this.headers[ key ] ) ) );

				//write a single CRLF
				stream.Write("");
			}
			catch( Exception ex )
			{
				// Any failure, including one from the stream, reaches callers as
				// ApplicationException carrying only the inner message text.
				errorMsg = "An error occurred while writing the headers of the MIME part to the stream. " + ex.Message;
				throw new ApplicationException( errorMsg );
			}
		}


		/// <summary>
		/// Overridden.  Determines whether the specified <see cref="Object"/> instance is equal
		/// to the current <see cref="MimePart"/> instance.
		/// </summary>
		/// <param name="obj">The object to compare with the current <see cref="MimePart"/> instance.</param>
		/// <returns><see langword="true"/> if <paramref name="obj"/> is equal to the current
		/// <see cref="MimePart"/> instance; otherwise, <see langword="false"/>.</returns>
		public override bool Equals(object obj)
		{
			// Defers to ==, so two parts are equal when their content type (ignoring case) and
			// their boundary match.
			return obj is MimePart && this == (MimePart)obj;
		}


		/// <summary>
		/// This method gets the headers contained in the string passed in.
		/// </summary>
		/// <param name="data">A string containing headers delimited by carriage returns and line feeds.</param>
		/// <param name="values">A string collection containing all the headers.</param>
		/// <returns>An integer indicating the number of lines read from the string.</returns>
		public static int GetHeaders( string data , out System.Collections.Specialized.NameValueCollection values )
		{
			// data must not be null, because StringReader rejects it.
			values = new System.Collections.Specialized.NameValueCollection();
			int numLinesRead = 0;
			StringReader reader = new StringReader(data);

			//1. Read all the lines
			string line = reader.ReadLine();
			// The first read counts even at end of data, so "" returns 1.
			numLinesRead++;

			string headerKey = null;
			string headerValue = null;

			// An empty line ends the header block. The read that returned that line is included in
			// the count.
			while( line != null && line != "" )
			{
				/* parse out the key and value */
				int index = line.IndexOf(":");
				// Lines without ':' are skipped but still counted.
				if( index < 0 )
				{
					line = reader.ReadLine();
					numLinesRead++;
					continue;
				}
				// Names are lower-cased, so lookups must use lower-case keys, and a repeated name
				// replaces the earlier value. For example, "Content-Type: text/plain" gives
				// "content-type" = "text/plain".
				headerKey = line.Substring( 0 , index ).ToLower();
				headerValue = line.Substring( index + 1 ).TrimStart();
					
				//read multiple lines
				while( headerValue.EndsWith( ";" ) )
				{
					// A value ending in ';' takes in the next line, joined with CRLF. At end of
					// data ReadLine returns null, which concatenates as empty, so the loop stops.
					headerValue += "\r\n" + reader.ReadLine();
					numLinesRead++;				
				}

				// Stored now because the next line may not be a continuation; it is updated again
				// below if it is.
				values[ headerKey ] = headerValue;

				line = reader.ReadLine();
				numLinesRead++;

				// End of data right after a header. The null read is already counted.
				if( line == null )
					return numLinesRead;

				if( line.StartsWith( " " ) == true || line.StartsWith( "\t" ) == true )
				{
					// Continuation lines lose only their first space or tab and are appended
					// without a separator: "X: a" followed by "\tb" gives "ab".
					while( line != null && ( line.StartsWith( " " ) == true || line.StartsWith( "\t" ) == true ) )
					{
						headerValue += line.Substring(1);
						line = reader.ReadLine();
						numLinesRead++;
					}

					// The loop above leaves line at the next unconsumed line, which the outer loop
					// handles; null or "" ends it.
					values[ headerKey ] = headerValue;
				}
			}

			return  numLinesRead;
		}			
		

		/// <summary>
		/// Extracts the boundary, if exist, from the a string of data contained in
		/// <paramref name="contentType"/>.  The string is searched for the substring "boundary=".
		/// </summary>
		/// <param name="contentType">The string to extract the boundary from.</param>
		/// <returns>A string containing the boundary or null if the boundary doesn't exist in the
		/// string.</returns>
		protected static string ExtractBoundary( string contentType )
		{
			string searchText = "boundary=";
			// The search ignores case, but the value is cut from the original string, so
			// "Boundary=AbC" yields "AbC". contentType must not be null.
			int index = contentType.ToLower().IndexOf( searchText );

			if( index < 0 )
				return null;

			index = index + searchText.Length;
			int tmpIndex;
			// A quoted value ends at the next '"'. An unquoted value ends at ';', space, tab, CR
			// or LF.
			if( index < contentType.Length && contentType[ index ] == '"' )
			{
				index++;
				tmpIndex = contentType.IndexOf( "\"" , index );
			}
			else
				tmpIndex = contentType.IndexOfAny( new char[]{ ';' , ' ' , '\t' , '\r' , '\n' } , index );

			// With no terminator the value runs to the end. A "boundary=" at the very end yields
			// "" rather than null.
			if( tmpIndex < 0 )
				tmpIndex = contentType.Length;

			// Both '...; boundary="abc"' and '...; boundary=abc; x=y' give "abc".
			return contentType.Substring( index , tmpIndex - index );
		}



		/// <summary>
		/// This methods is used to compare two <see cref="MimePart"/> instances for equality.
		/// The content type and boundary of the instances are compared.
		/// </summary>
		/// <param name="lhs">The left <see cref="MimePart"/> instance to compare.</param>
		/// <param name="rhs">The right <see cref="MimePart"/> instance to compare.</param>
		/// <returns><see langword="true"/> if <paramref name="lhs"/> is equal to
		/// <paramref name="rhs"/>; otherwise, <see langword="false"/>.</returns>
		public static bool operator == ( MimePart lhs , MimePart rhs )
		{
			// Two nulls are equal, and one null never equals a part.
			if( (object)lhs == null && (object)rhs == null )
				return true;
			else if( (object)lhs == null || (object)rhs == null )
				return false;

			// Compares the content type ignoring case and the boundary exactly. Headers and the
			// message boundary play no part.
			return lhs.ContentType.ToLower() == rhs.ContentType.ToLower()
				&& lhs.Boundary == rhs.Boundary;
		}
		

		/// <summary>
		/// This methods is used to compare two <see cref="MimePart"/> instances for equality.
		/// </summary>
		/// <param name="lhs">The left <see cref="MimePart"/> instance to compare.</param>
		/// <param name="rhs">The right <see cref="MimePart"/> instance to compare.</param>
		/// <returns><see langword="false"/> if <paramref name="lhs"/> is equal to
		/// <paramref name="rhs"/>; otherwise, <see langword="true"/>.</returns>
		public static bool operator != ( MimePart lhs , MimePart rhs )
		{
			// object.Equals handles nulls and identity, then calls Equals, which uses ==. This is
			// therefore always the negation of ==.
			return !object.Equals( lhs , rhs ); 	
		}
	}
}
