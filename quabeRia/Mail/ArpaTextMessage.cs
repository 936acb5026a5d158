namespace IM.quabeRia.Web.Mail;

using System;
using System.Text;

/// <summary>Text message in the ARPA Internet text message format (RFC 822), as sent by <see cref="Smtp"/>.</summary>
/// <remarks>The Bcc recipients are never written as a header.</remarks>
public class ArpaTextMessage : IMailMessage
{
	private MailAddressCollection to;
	private MailAddressCollection cc;
	private MailAddressCollection bcc;
	private IMailAddress from;
	private string subject;
	private string message;

	/// <summary>Creates a new empty text message.</summary>
	public ArpaTextMessage() {
		to = new MailAddressCollection();
		cc = new MailAddressCollection();
		bcc = new MailAddressCollection();
		subject = "";
		message = "";
	}

	/// <summary>Creates a new text message that is a copy of the given text message.</summary>
	public ArpaTextMessage(ArpaTextMessage arpaTextMessage) {
		if (arpaTextMessage == null) {
			throw new ArgumentNullException("arpaTextMessage");
		}
		to = (MailAddressCollection)arpaTextMessage.to.Clone();
		cc = (MailAddressCollection)arpaTextMessage.cc.Clone();
		bcc = (MailAddressCollection)arpaTextMessage.bcc.Clone();
		// The sender is optional, so it is cloned only when set.
		from = arpaTextMessage.from == null ? null : (IMailAddress)arpaTextMessage.from.Clone();
		subject = arpaTextMessage.subject;
		message = arpaTextMessage.message;
	}

	/// <summary>Gets the recipients.</summary>
	public MailAddressCollection To => to;

	/// <summary>Gets the carbon copy recipients.</summary>
	public MailAddressCollection Cc => cc;

	/// <summary>Gets the blind carbon copy recipients.</summary>
	public MailAddressCollection Bcc => bcc;

	/// <summary>Gets or sets the sender.</summary>
	public IMailAddress From {
		get => from;
		set => from = value;
	}

	/// <summary>Gets or sets the subject.</summary>
	public string Subject {
		get => subject;
		set => subject = value;
	}

	/// <summary>Gets or sets the message text.</summary>
	public string Message {
		get => message;
		set => message = value;
	}

	/// <summary>Returns the text with every character outside US-ASCII replaced.</summary>
	public static string ToAscii(string text) => Encoding.ASCII.GetString(Encoding.ASCII.GetBytes(text));

	/// <summary>Makes the text transparent (RFC 821 4.5.2): a line that starts with a period gets a second period.</summary>
	public static string MakeTransparent(string text) {
		// The first line has no CRLF before it, so it is checked on its own. Only CRLF breaks are
		// handled: "a\r\n.b" becomes "a\r\n..b", but "a\n.b" stays as it is.
		if (text.StartsWith(".")) {
			text = "." + text;
		}
		return text.Replace("\r\n.", "\r\n..");
	}

	/// <summary>Writes the headers to the stream.</summary>
	protected virtual void WriteHeaders(ArpaClientStream stream) {
		// From is written only when set and Cc only when not empty. To is always written, even
		// when empty. Bcc is never written.
		if (from != null) {
			stream.Write(MakeTransparent(ToAscii("From: " + from)));
		}
		stream.Write(MakeTransparent(ToAscii("To: " + to)));
		if (cc.Count > 0) {
			stream.Write(MakeTransparent(ToAscii("Cc: " + cc)));
		}
		stream.Write(MakeTransparent(ToAscii("Subject: " + subject)));
	}

	/// <summary>Writes the message as a data stream to the output stream.</summary>
	public virtual void ToData(ArpaClientStream stream) {
		WriteHeaders(stream);
		// An empty line separates the headers from the body, as RFC 822 requires.
		stream.Write("");
		stream.Write(MakeTransparent(ToAscii(message)));
	}

	/// <summary>Clone.</summary>
	public virtual object Clone() => new ArpaTextMessage(this);
}
