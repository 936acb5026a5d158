namespace IM.quabeRia.Web.Pop3;

using System;
using System.Collections;
using System.Text;

/// <summary>Post Office Protocol 3 client.</summary>
public class Pop3
{
	private ArpaClientStream connection;
	/// <summary>
	/// Only Connect creates instances, so every instance holds a session whose login was accepted.
	/// </summary>
	private Pop3(ArpaClientStream connection) => this.connection = connection;

	/// <summary>Connect to the server and authenticate the user.</summary>
	/// <remarks>Returns a POP3 connection.</remarks>
	public static Pop3 Connect(string ip,short port,string username,string password) {
		ArpaClientStream connection;
		string reply;
		connection= ArpaClientStream.CreateConnection(ip,port);
		// The server greeting must be positive before USER is sent.
		reply=connection.ReadLine();
		if (!IsSuccess(reply))
			throw new ApplicationException(reply);
		connection.Write("USER "+username);
		reply=connection.ReadLine();
		if (!IsSuccess(reply))
			throw new ApplicationException(reply);
		// PASS is sent only after USER was accepted.
		connection.Write("PASS "+password);
		reply=connection.ReadLine();
		if (!IsSuccess(reply))
			throw new ApplicationException(reply);
		return new Pop3(connection);
	}

	/// <summary>Gets if a command successfully executed.</summary>
	protected static bool IsSuccess(string reply) => reply.StartsWith("+OK");

	/// <summary>Retrieves the specified message from the server.</summary>
	/// <remarks>The message contents is returned as a string.</remarks>
	/// <param name="id">The ID of the message to retrieve. This value is 1 for the first message.</param>
	public string Retrieve(string id) {
		StringBuilder message;
		string line;
		if (id == null) {
			throw new ArgumentNullException("id");
		}
		message = new StringBuilder();
		connection.Write("RETR " + id);
		line = connection.ReadLine();
		if (!IsSuccess(line)) {
			throw new ApplicationException(line);
		}
		// A multi-line reply ends with a line holding only "."; that line is not part of the
		// message.
		line = connection.ReadLine();
		while (line != ".") {
			// The server doubles a leading dot, so one dot is removed here: "..x" becomes ".x".
			if (line.StartsWith("..")) {
				line = line.Substring(1);
			}
			// Lines are rejoined with CRLF, so the result ends in CRLF unless the message is
			// empty.
			message.Append(line + "\r\n");
			line = connection.ReadLine();
		}
		return message.ToString();
	}

	/// <summary>Returns the message header and a given number of lines of a message.</summary>
	public string Top(string id, int lines) {
		StringBuilder message;
		string line;
		// lines is the number of body lines to return after the header.
		connection.Write("TOP " + id + " " + lines);
		message = new StringBuilder();
		line = connection.ReadLine();
		if (!IsSuccess(line)) {
			throw new ApplicationException(line);
		}
		line = connection.ReadLine();
		while (line != ".") {
			if (line.StartsWith("..")) {
				line = line.Substring(1);
			}
			message.Append(line + "\r\n");
			line = connection.ReadLine();
		}
		return message.ToString();
	}

	/// <summary>Deletes the specified message from the server.</summary>
	/// <remarks>The reply is returned.</remarks>
	/// <param name="id">The ID of the message to delete.</param>
	public string Delete(string id) {
		string reply;
		if (id == null) {
			throw new ArgumentNullException("id");
		}
		connection.Write("DELE " + id);
		reply = connection.ReadLine();
		if (!IsSuccess(reply)) {
			throw new ApplicationException(reply);
		}
		return reply;
	}

	/// <summary>Unmarks messages marked as deleted.</summary>
	/// <remarks>The reply is returned.</remarks>
	public string Reset() {
		string reply;
		connection.Write("RSET");
		reply = connection.ReadLine();
		if (!IsSuccess(reply)) {
			throw new ApplicationException(reply);
		}
		return reply;
	}

	/// <summary>Deletes any messages marked for deletion, closes the connection to the POP3 server and ends the session.</summary>
	/// <remarks>The reply is returned.</remarks>
	public string Quit() {
		string reply;
		connection.Write("QUIT");
		reply = connection.ReadLine();
		// The connection is closed before the reply is checked, so it is closed even when QUIT
		// fails.
		connection.Close();
		if (!IsSuccess(reply)) {
			throw new ApplicationException(reply);
		}
		return reply;
	}

	/// <summary>Lists messages.</summary>
	/// <remarks>The messages in the list are returned.</remarks>
	public Message[] List(string msgid) {
		ArrayList messages;
		string reply;
		connection.Write("LIST " + msgid);
		reply = connection.ReadLine();
		if (!IsSuccess(reply)) {
			throw new ApplicationException(reply);
		}
		messages = new ArrayList();
		// With an ID, the reply is a single line "+OK id size". For example, "+OK 2 320" gives ID
		// "2" and size 320.
		if (msgid != null && msgid.Trim().Length > 0) {
			string[] parts = reply.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			messages.Add(new Message(parts[1], int.Parse(parts[2])));
			return (Message[])messages.ToArray(typeof(Message));
		}
		// Without an ID, one "id size" line per message follows, up to a line holding only ".".
		reply = connection.ReadLine();
		while (reply != ".") {
			int index;
			index = reply.IndexOf(" ");
			// The size part keeps its leading space, which int.Parse accepts. For example, "1 120"
			// gives ID "1" and size 120.
			messages.Add(new Message(reply.Substring(0, index), int.Parse(reply.Substring(index))));
			reply = connection.ReadLine();
		}
		return (Message[])messages.ToArray(typeof(Message));
	}
}
