/*
 * Describes a cloneable message with To, Cc and Bcc recipients and a sender, which ToData writes
 * to a stream.
 */
using System;

namespace IM.quabeRia.Web.Mail
{
	public interface IMailMessage : ICloneable
	{
		MailAddressCollection To { get; }
		MailAddressCollection Cc { get; }
		MailAddressCollection Bcc { get; }
		IMailAddress From { get; }
		
		void ToData(ArpaClientStream stream);
	}
}
