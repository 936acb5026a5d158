/*
 * Describes a mail address as a name and an address that can be cloned and compared.
 */
using System;

namespace IM.quabeRia.Web.Mail
{
	public interface IMailAddress : ICloneable, IComparable
	{
		string Name { get; }
		string Address { get; }
		string ToString();
	}
}
