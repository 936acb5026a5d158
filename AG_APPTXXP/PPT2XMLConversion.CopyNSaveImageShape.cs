using System;

namespace WelteVan.CM.Rebuild.Flash.PPT2XMLXP
{
	public partial class PPT2XMLConversion
	{
		/// <summary>
		/// Saves the current picture shape to sFileName and gives back the extension it was saved with.
		/// </summary>
		private void CopyNSaveImageShape(string sFileName, out string sImgExt)
		{
			// The extension keeps its leading dot, so "pic.png" gives ".png".
			sImgExt = sFileName.Substring(sFileName.LastIndexOf("."));
			CopyNSaveShape(sFileName, false, false);
		}
	}
}
