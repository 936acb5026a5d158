namespace IM.quabeRia.Web.Mail.Mime;

using System;
using System.Collections.Specialized;

/// <summary>Mime multipart alternative.</summary>
public class MultipartAlternative : MimePart
{
	/// <summary>Plain text.</summary>
	public const string TextPlain = "text/plain";

	/// <summary>HTML text.</summary>
	public const string TextHtml = "text/html";

	/// <summary>
	/// Parts are written in this order. Plain text is kept at the front.
	/// </summary>
	private MimePartCollection content;

	/// <summary>Creates a new multipart alternative object.</summary>
	public MultipartAlternative(string boundary, string messageBoundary) : base("multipart/alternative", boundary, messageBoundary) {
		content = new MimePartCollection();
		// The boundary goes into the Content-Type header so readers can split the body into parts.
		SetContentType("multipart/alternative; boundary=\"" + Boundary + "\"");
	}

	/// <summary>Adds a multipart alternative content type.</summary>
	/// <remarks>Content types typically added include <c>"text/plain"</c> and <c>"text/html"</c>.</remarks>
	/// <see cref="TextPlain"/>
	/// <see cref="TextHtml"/>
	public void AddContentType(string contentType, string data, NameValueCollection headers) {
		MimePartContent mimePart;
		if (contentType == null) {
			throw new ArgumentNullException("contentType");
		}
		if (data == null) {
			throw new ArgumentNullException("data");
		}
		mimePart = new MimePartContent(contentType, Boundary, Boundary, data);
		if (headers != null) {
			// A null headers collection means no extra headers. Otherwise every key is copied onto
			// the new part.
			foreach (string name in headers.AllKeys) mimePart.Headers.Add(name, headers[name]);
		}
		// In multipart/alternative, parts run from least to most preferred, so plain text goes
		// first and richer forms follow. StartsWith also matches values with parameters, such as
		// "text/plain; charset=...". The match is case-sensitive.
		if (contentType.StartsWith(TextPlain)) {
			content.Insert(mimePart);
		} else {
			content.Add(mimePart);
		}
	}

	/// <summary>Creates a new multipart alternative object that is a copy of the given multipart alternative object.</summary>
	public MultipartAlternative(MultipartAlternative multipartAlternative) : base(multipartAlternative) {
		if (multipartAlternative == null) {
			throw new ArgumentNullException("multipartAlternative");
		}
		content = (MimePartCollection)multipartAlternative.content.Clone();
	}

	/// <summary>Removes the specified content type.</summary>
	public void RemoveContentType(string contentType) {
		if (contentType == null) {
			throw new ArgumentNullException("contentType");
		}
		// The probe has empty data, so removal only works if MimePartContent equality ignores the
		// content.
		content.Remove(new MimePartContent(contentType, Boundary, MessageBoundary, ""));
	}

	/// <summary>Returns the content of the specified content type.</summary>
	public string GetContent(string contentType) {
		MimePartContent mimePart;
		if (contentType == null) {
			throw new ArgumentNullException("contentType");
		}
		mimePart = new MimePartContent(contentType, Boundary, MessageBoundary, "");
		// Get throws ApplicationException when no part of this content type exists.
		return ((MimePartContent)content.Get(mimePart)).Content;
	}

	/// <summary>Writes the mime part as a data stream to the output stream.</summary>
	/// <param name="stream">The stream to write the stream data to.</param>
	public override void ToData(ArpaClientStream stream) {
		string data;
		if (stream == null) {
			throw new ArgumentNullException("stream");
		}
		WriteHeader(stream);
		try {
			foreach (MimePartContent mimePart in content) mimePart.ToData(stream);
			stream.Write("");
			// The closing delimiter "--boundary--" ends the multipart body. The empty line before
			// it separates it from the last part.
			stream.Write(ArpaTextMessage.MakeTransparent(ArpaTextMessage.ToAscii("--" + Boundary + "--")));
		} catch (Exception e) {
			data = "An error occurred while writing data to the stream. " + e.Message;
			// Callers see only ApplicationException; the original exception survives only as
			// message text.
			throw new ApplicationException(data);
		}
	}

	/// <summary>Clone.</summary>
	public override object Clone() {
		return new MultipartAlternative(this);
	}
}
