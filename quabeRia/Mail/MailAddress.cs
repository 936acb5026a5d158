namespace IM.quabeRia.Web.Mail;

using System;

/// <summary>E-mail address with a display name.</summary>
public class MailAddress : IMailAddress
{
	/// <summary>
	/// Both fields are set only in the constructor, so Clone can share these strings and still give
	/// an independent copy.
	/// </summary>
	private string name;
	private string address;

	/// <summary>Creates a new e-mail address.</summary>
	public MailAddress(string name, string address) {
		this.name = name;
		this.address = address;
	}

	/// <summary>Gets the display name.</summary>
	public string Name => name;

	/// <summary>Gets the address.</summary>
	public string Address => address;

	/// <summary>Returns the address in the form <c>"name" &lt;address&gt;</c>.</summary>
	public override string ToString() => "\"" + name + "\" <" + address + ">";

	/// <summary>Clone.</summary>
	public object Clone() => new MailAddress(name, address);

	/// <summary>Compares the addresses, ignoring case.</summary>
	public int CompareTo(object obj) => string.Compare(address, ((IMailAddress)obj).Address, true);
}
