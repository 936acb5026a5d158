using System.Collections;

namespace PRIRIRIO.Xml2Flash
{
	/// <summary>
	/// Lookup tables shared by the animation effects (filled on first use).
	/// </summary>
	internal class Lookups
	{
		/// <summary>
		/// Static, so one table is shared by every user in the process and starts out null.
		/// </summary>
		internal static Hashtable GlobalTableFour;
	}
}
