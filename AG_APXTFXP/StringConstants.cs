using System;

namespace WelteVan.CM.Rebuild.Flash
{
	/// <summary>
	/// Summary description for StringConstants.
	/// </summary>
    [CLSCompliant(true)]
	internal class StringConstants
	{
		/// <summary>
		/// Culture used for number to string conversions (invariant, '.' as decimal separator)
		/// </summary>
		internal const string REGIONAL_ENGLISH = "en-US";
	}
}
