using System;
using System.Net.Sockets;
using System.Threading;

namespace IM.quabeRia.Web.Mail.Mime
{
	///<summary>Represents a Simple Mail Transport Protocol (SMTP) message.</summary>
	///<see cref="ArpaTextMessage"/>
	///<see cref="http://www.ietf.org/rfc/rfc0822.txt"/>
	///<see cref="http://www.ietf.org/rfc/rfc2045.txt"/>
	///<url type="http://www.ietf.org/rfc/rfc0822.txt"/>
	///<url type="http://www.ietf.org/rfc/rfc2045.txt"/>
	public class MimeMessage : ArpaTextMessage
	{
		#region GenerateBoundary method
		///<summary>Generates a boundary for subclasses.</summary>
		public static string GenerateBoundary()
		{
			// make sure the ticks are considerably different
			Thread.Sleep(187);

			// a mime part separator has the following syntax: 
			// --=_718cd95ec766ddf44aa2da789ef182e5
			// Mime Parts: 
			//	--=_Part_A@B@H_0_26632115.1047689068214.XXJX35335@HELLO_WORLD
			//	--=_Part_266321150_1047689068214_HELLO_WORLD
			// The boundary must start with "--=_(c)" where (c) is any character.
			// It can then be followed by anyother character.
			string str = "HB.Web.Mail." + DateTime.Now.Ticks + "@" + Environment.MachineName;
			// Punctuation becomes '@', so "HB.Web.Mail.123@HOST" turns into
			// "HB@Web@Mail@123@HOST".
			str = str.Replace('.', '@'); // not ok
			str = str.Replace('/', '@'); // not ok
			str = str.Replace('+', '@'); // not ok
			str = str.Replace('\\', '@'); // not ok
			str = str.Replace(',', '@'); // not ok
			str = str.Replace('-', '@'); // not ok
			str = str.Replace('=', '@'); // not ok
			str = str.Replace('?', '@'); // not ok
			// The stored boundary already begins with "--". The closing line written in ToData
			// therefore starts "----=_".
			str = "--=_" + str;
			// This keeps the boundary under the 70-character limit of RFC 2046. "--=_HB@Web@Mail@"
			// (16 characters) plus 18 tick digits and '@' make 35, which leaves 29 characters for
			// the machine name before it is cut.
			if(str.Length > 64) return str.Substring(0, 64);
			return str;

		}
		#endregion

		#region Constructors

		/// <summary>Creates a new instance of the MimeMessage class.</summary>
		/// <param name="contentType">The content type to apply to the message.</param>
		/// <param name="boundary">The boundary identifier to apply to the message.</param>
		///	<exception cref="ArgumentNullException">The contentType or boundary arguments are null.</exception>
		///	<seealso cref="GenerateBoundary"/>
		public MimeMessage(string contentType, string boundary)
		{
			if(contentType == null) throw new ArgumentNullException("contentType");
			if(boundary == null) throw new ArgumentNullException("boundary");
			
			this.ContentType = contentType;
			// Unlike ContentType, the boundary is stored exactly as given, without ASCII
			// conversion.
			this.boundary = boundary;
			this.mimeParts = new MimePartCollection();
			this.priority = MailPriority.Normal;
			// This is the preamble text, which follows the headers in the message body.
			this.Message = "This is a MIME encoded message.";
		}

		/// <summary>Creates a new instance of the MimeMessage class.</summary>
		public MimeMessage()
		{
			this.ContentType = "multipart/mixed";
			this.boundary = GenerateBoundary();
			this.mimeParts = new MimePartCollection();
			this.priority = MailPriority.Normal;
			this.Message = "This is a MIME encoded message.";
		}

		///<summary>Copy constructor for the MimeMessage class.</summary>
		/// <param name="mimeMessage">The MimeMessage instance to copy.</param>
		///	<exception cref="ArgumentNullException">The mimeMessage is null.</exception>
		public MimeMessage(MimeMessage mimeMessage) : base(mimeMessage)
		{
			this.ContentType = mimeMessage.ContentType;
			this.boundary = mimeMessage.boundary;
			// The parts collection is cloned so that the copy and the source do not share one
			// list.
			this.mimeParts = (MimePartCollection) mimeMessage.mimeParts.Clone();
			this.priority = mimeMessage.priority;
			this.Message = mimeMessage.Message;
		}
		#endregion

		#region Wire Properties

		/// <summary>Gets the mime parts that are currently applied to this message.</summary>
		public MimePartCollection MimeParts
		{
			get { return mimeParts; }
		}

		/// <summary>Gets the mimeParts for subclasses.</summary>
		protected MimePartCollection MimePartCollection
		{
			get { return mimeParts; }
		}

		/// <summary>Gets the mime version that this message adheres to.</summary>
		/// <seealso cref="http://www.ietf.org/rfc/rfc2045.txt"/>
		/// <seealso cref="http://www.ietf.org/rfc/rfc0822.txt"/>
		/// <url type="http://www.ietf.org/rfc/rfc2045.txt"/>
		/// <url type="http://www.ietf.org/rfc/rfc0822.txt"/>
		public string MimeVersion
		{
			get { return "1.0"; }
		}

		/// <summary>Gets or sets the content type for this message.</summary>
		/// <exception cref="InvalidOperationException">The contentType is null.</exception>
		/// <seealso cref="http://www.ietf.org/rfc/rfc2045.txt"/>
		/// <seealso cref="http://www.ietf.org/rfc/rfc0822.txt"/>
		/// <url type="http://www.ietf.org/rfc/rfc2045.txt"/>
		/// <url type="http://www.ietf.org/rfc/rfc0822.txt"/>
		public string ContentType
		{
			get { return this.contentType; }
			set 
			{
				if(value == null) throw new InvalidOperationException("ContentType");
				// The value is stored in ASCII form, so the getter may not return exactly what was
				// set.
				this.contentType = ArpaTextMessage.ToAscii(value);
			}
		}

		/// <summary>Gets the boundary identifier used in this message.</summary>
		public string Boundary
		{
			get { return this.boundary; }
		}

		/// <summary>Gets or sets the priority of this message.</summary>
		public MailPriority Priority
		{
			get { return this.priority; }
			set { this.priority = value; }
		}
		#endregion
		
		#region ToData methods
		protected override void WriteHeaders(ArpaClientStream stream)
		{
			if(contentType == null) throw new ArgumentNullException("stream");

			// The base headers go first. The MIME headers must follow them, because the blank line
			// written below ends the header block.
			base.WriteHeaders(stream);
			try
			{
				stream.Write(MakeTransparent(ToAscii("MIME-Version: " + this.MimeVersion)));
				stream.Write(MakeTransparent(ToAscii("Content-Type: " + this.ContentType + "; boundary=\"" + this.Boundary + "\"")));
				stream.Write(MakeTransparent(ToAscii("X-Priority: " + (int) this.Priority)));
				// The leading CRLF produces the empty line that separates the headers from the
				// preamble. The Message text must therefore come after every header.
				stream.Write(MakeTransparent(ToAscii("\r\n" + this.Message)));
			}
			catch(Exception e)
			{
				string error = "An error occurred while writing the headers to the arpa client stream. " +
					e.Message;
				// Any write failure is rethrown as an ApplicationException that carries only the
				// original message text.
				throw new ApplicationException(error);
			}
		}

		/// <summary>Writes the content of the instance as a stream.</summary>
		/// <param name="stream">The stream to write the content to.</param>
		public override void ToData(ArpaClientStream stream)
		{
			if(contentType == null) throw new ArgumentNullException("stream");

			WriteHeaders(stream);
			try
			{
				foreach(MimePart mimePart in this.MimePartCollection) mimePart.ToData(stream);
				// This empty line comes between the last part and the closing delimiter.
				stream.Write("");
				// The closing delimiter is the boundary with "--" added on both sides, and it is
				// written after every part.
				stream.Write(MakeTransparent(ToAscii("--" + this.Boundary + "--")));
			}
			catch(Exception e)
			{
				string error = "An error occurred while writing the mime parts to the arpa client stream. " +
					e.Message;
				throw new ApplicationException(error);
			}
		}
		#endregion

		///<summary>Clones the instance.</summary>
		///<returns>An exact (deep) copy of the instance.</returns>
		///<see cref="MimeMessage(MimeMessage)"/>
		public override object Clone()
		{
			// The copy constructor clones the parts collection, so the clone can be changed
			// without touching this instance.
			return new MimeMessage(this);
		}

		#region Fields
		private MimePartCollection mimeParts;																				
		private string contentType;																							
		private string boundary;
		private MailPriority priority;
		#endregion
	}
}
