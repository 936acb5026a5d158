using System;
using System.Text;

namespace WelteVan.CM.Rebuild.Flash
{
	/// <summary>
	/// Summary description for RandomClipName.
	/// Gives each slide its own prefix for the movie clip ids.
	/// </summary>
    [CLSCompliant(true)]
	internal class RandomClipName
	{
		/// <summary>
		/// One shared generator for all calls.
		/// </summary>
		private static Random random = new Random();

		/// <summary>
		/// Returns length lowercase letters from a to z; a length of 0 or less gives an empty
		/// string.
		/// </summary>
		internal static string Generate(int length)
		{
			StringBuilder clipName = new StringBuilder();
			for(int i = 0; i < length; i++)
				clipName.Append((char)('a' + random.Next(26)));
			return clipName.ToString();
		}
	}
}
