namespace IM.quabeRia.Web.Pop3;

/// <summary>Message on the POP3 server, as listed by <see cref="Pop3.List"/>.</summary>
public class Message
{
	private string id;
	private int size;

	/// <summary>Creates a new message entry.</summary>
	public Message(string id, int size) {
		// Kept as the server's text, since Pop3 commands take the ID as a string.
		this.id = id;
		this.size = size;
	}

	/// <summary>Gets the ID of the message.</summary>
	public string Id => id;

	/// <summary>Gets the size of the message in octets.</summary>
	public int Size => size;
}
