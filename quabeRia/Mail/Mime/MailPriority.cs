/*
 * Priority levels where a smaller value is a higher priority: High is 1, Normal 3, Low 4.
 */
namespace IM.quabeRia.Web.Mail.Mime
{
	public enum MailPriority
	{
		Normal = 3,
		Low = 4,
		High = 1
	}
}
