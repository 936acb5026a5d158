namespace IM.quabeRia.Web.Mail.Mime;

/// <summary>Mime part holding text content, as added by <see cref="MultipartAlternative"/>.</summary>
public class MimePartContent : MimePart
{
	/// <summary>
	/// Raw text. It is converted to ASCII and made transparent only when written.
	/// </summary>
	private string content;

	/// <summary>Creates a new mime part holding the given data.</summary>
	public MimePartContent(string contentType, string boundary, string messageBoundary, string data) : base(contentType, boundary, messageBoundary) {
		content = data;
	}

	/// <summary>Creates a new mime part that is a copy of the given mime part.</summary>
	public MimePartContent(MimePartContent mimePartContent) : base(mimePartContent) {
		content = mimePartContent.content;
	}

	/// <summary>Gets the content.</summary>
	public string Content => content;

	/// <summary>Writes the mime part as a data stream to the output stream.</summary>
	public override void ToData(ArpaClientStream stream) {
		// Headers and the delimiter come first, then the body, each passed through
		// MakeTransparent.
		WriteHeader(stream);
		stream.Write(ArpaTextMessage.MakeTransparent(ArpaTextMessage.ToAscii(content)));
	}

	/// <summary>Clone.</summary>
	public override object Clone() => new MimePartContent(this);
}
