/*
 * Sends mail to an SMTP server on port 25 through ArpaClientStream. Each command must get one
 * expected reply code before the next is sent. Both Send overloads connect, read the 220 greeting
 * and greet the server with the machine name. The four-argument overload uses EHLO and then logs
 * in with AUTH LOGIN, while the two-argument overload uses HELO with no login. Both then pass the
 * open connection to SendData for the envelope and body, and close it in a finally block once it
 * has opened. Failures are raised as ApplicationException, with the server's reply or the inner
 * error's message appended.
 */
namespace IM.quabeRia.Web.Mail;

using System;
using static System.Environment;
using System.Text;
using Convert = System.Convert;

using static System.Text.Encoding;

/// <summary>Simple Mail Transfer Protocol client.</summary>
public class Smtp
{
	/// <summary>Sends an e-mail using SMTP to the specified server from the specified e-mail address using the specified message.</summary>
	public static void Send(string server, IMailMessage message, string username, string password) {
		ArpaClientStream connection;
		ArpaReply reply;
		byte[] base64;
		if (server == null) {
			throw new ArgumentNullException("server");
		}
		if (message == null) {
			throw new ArgumentNullException("message");
		}
		if (username == null) {
			throw new ArgumentNullException("username");
		}
		if (password == null) {
			throw new ArgumentNullException("password");
		}
		connection = null;
		try {
			// A failure to connect is thrown before the try/finally below, since there is then no
			// connection to close.
			connection = ArpaClientStream.CreateConnection(server, 25);
		} catch (Exception e) {
			throw new ApplicationException("A connection to the SMTP server could not be made. " + e.Message);
		}
		// Every step after a successful connect sits inside this try, so the finally closes the
		// socket on success and on any thrown exception alike.
		try {
			try {
				reply = connection.ReadAll();
			} catch (Exception e) {
				throw new ApplicationException("An error occurred while reading data from the SMTP server. " + e.Message);
			}
			if (reply.ReplyCode != 220) {
				throw new ApplicationException("A reply code of 220 was expected but the SMTP server returned " + reply);
			}
			try {
				// AUTH is an SMTP service extension, and servers advertise extensions only in
				// reply to EHLO, not HELO.
				connection.Write("EHLO " + MachineName);
			} catch (Exception e) {
				throw new ApplicationException("An error occurred while sending data to the SMTP server. " + e.Message);
			}
			try {
				reply = connection.ReadAll();
			} catch (Exception e) {
				throw new ApplicationException("An error occurred while reading data from the SMTP server. " + e.Message);
			}
			if (reply.ReplyCode != 250) {
				throw new ApplicationException("A reply code of 250 was expected but the SMTP server returned " + reply);
			}
			try {
				connection.Write("AUTH LOGIN");
			} catch (Exception e) {
				throw new ApplicationException("An error occurred while sending data to the SMTP server. " + e.Message);
			}
			try {
				reply = connection.ReadAll();
			} catch (Exception e) {
				throw new ApplicationException("An error occurred while reading data from the SMTP server. " + e.Message);
			}
			// In AUTH LOGIN the server answers 334 to prompt for each base64 item in turn: first
			// the username, then the password.
			if (reply.ReplyCode != 334) {
				throw new ApplicationException("A reply code of 334 was expected but the SMTP server returned " + reply);
			}
			// Encoding.ASCII turns any non-ASCII character into '?' before encoding. For example,
			// "ab" becomes bytes 0x61 0x62, which is sent as "YWI=".
			base64 = ASCII.GetBytes(username);
			try {
				connection.Write(Convert.ToBase64String(base64));
			} catch (Exception e) {
				throw new ApplicationException("An error occurred while sending data to the SMTP server. " + e.Message);
			}
			try {
				reply = connection.ReadAll();
			} catch (Exception e) {
				throw new ApplicationException("An error occurred while reading data from the SMTP server. " + e.Message);
			}
			if (reply.ReplyCode != 334) {
				throw new ApplicationException("A reply code of 334 was expected but the SMTP server returned " + reply);
			}
			base64 = ASCII.GetBytes(password);
			try {
				connection.Write(Convert.ToBase64String(base64));
			} catch (Exception e) {
				throw new ApplicationException("An error occurred while sending data to the SMTP server. " + e.Message);
			}
			try {
				reply = connection.ReadAll();
			} catch (Exception e) {
				throw new ApplicationException("An error occurred while reading data from the SMTP server. " + e.Message);
			}
			// 235 is the reply that confirms the login succeeded; any other code, such as a
			// rejected password, stops the send before any envelope is sent.
			if (reply.ReplyCode != 235) {
				throw new ApplicationException("A reply code of 235 was expected but the SMTP server returned " + reply);
			}
			try {
				SendData(connection, message);
			} catch (Exception e) {
				throw new ApplicationException("An error occurred while sending the e-mail DATA to the SMTP server. " + e.Message);
			}
		} finally {
			connection.Close();
		}
	}

	/// <summary>Sends an e-mail using SMTP to the specified server from the specified e-mail address using the specified message.</summary>
	public static void Send(string server, IMailMessage message) {
		ArpaClientStream connection;
		ArpaReply reply;
		if (server == null) {
			throw new ArgumentNullException("server");
		}
		if (message == null) {
			throw new ArgumentNullException("message");
		}
		connection = null;
		try {
			connection = ArpaClientStream.CreateConnection(server, 25);
		} catch (Exception e) {
			throw new ApplicationException("A connection to the SMTP server could not be made. " + e.Message);
		}
		try {
			// Unlike the authenticating overload, errors from these reads and writes are not
			// wrapped and propagate as thrown; only SendData failures get the DATA message prefix.
			reply = connection.ReadAll();
			if (reply.ReplyCode != 220) {
				throw new ApplicationException("A reply code of 220 was expected but the SMTP server returned " + reply);
			}
			connection.Write("HELO " + MachineName);
			reply = connection.ReadAll();
			if (reply.ReplyCode != 250) {
				throw new ApplicationException("A reply code of 250 was expected but the SMTP server returned " + reply);
			}
			try {
				SendData(connection, message);
			} catch (Exception e) {
				throw new ApplicationException("An error occurred while sending the e-mail DATA to the SMTP server. " + e.Message);
			}
		} finally {
			connection.Close();
		}
	}

	/// <summary>
	/// Expects a connection that has already been greeted, and authenticated where needed. It sends
	/// the envelope and then the body. Recipients from To, Cc and Bcc each get their own RCPT TO,
	/// in that order. Every one must get 250, so a single refused address aborts the whole message.
	/// </summary>
	private static void SendData(ArpaClientStream connection, IMailMessage message) {
		ArpaReply reply;
		// The sender check comes before any command is sent, so a missing From leaves the session
		// at the point where the caller handed it over.
		if (message.From == null) {
			throw new ArgumentException("From property cannot be null.", "message.From");
		}
		connection.Write("MAIL FROM:<" + message.From.Address + ">");
		reply = connection.ReadAll();
		if (reply.ReplyCode != 250) {
			throw new ApplicationException("A reply code of 250 was expected but the SMTP server returned " + reply);
		}
		foreach (IMailAddress address in message.To) {
			connection.Write("RCPT TO:<" + address.Address + ">");
			reply = connection.ReadAll();
			if (reply.ReplyCode != 250) {
				throw new ApplicationException("A reply code of 250 was expected but the SMTP server returned " + reply);
			}
		}
		foreach (IMailAddress address in message.Cc) {
			connection.Write("RCPT TO:<" + address.Address + ">");
			reply = connection.ReadAll();
			if (reply.ReplyCode != 250) {
				throw new ApplicationException("A reply code of 250 was expected but the SMTP server returned " + reply);
			}
		}
		foreach (IMailAddress address in message.Bcc) {
			connection.Write("RCPT TO:<" + address.Address + ">");
			reply = connection.ReadAll();
			if (reply.ReplyCode != 250) {
				throw new ApplicationException("A reply code of 250 was expected but the SMTP server returned " + reply);
			}
		}
		connection.Write("DATA");
		reply = connection.ReadAll();
		// 354 is the server's signal that it is ready to receive the message body.
		if (reply.ReplyCode != 354) {
			throw new ApplicationException("A reply code of 354 was expected but the SMTP server returned " + reply);
		}
		message.ToData(connection);
		// A line holding only a dot ends the DATA body. The leading CRLF puts that dot at the
		// start of a fresh line after the message text.
		connection.Write("\r\n.");
		reply = connection.ReadAll();
		// This 250 is the server's acceptance of the whole message for delivery.
		if (reply.ReplyCode != 250) {
			throw new ApplicationException("A reply code of 250 was expected but the SMTP server returned " + reply);
		}
	}
}
