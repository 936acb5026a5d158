/*
 * Declares, inside the main form class, a private enum of window show-state values, a private
 * struct pairing a presentation thumbnail with its info record, and delegate types for status,
 * menu, slide, presentation-removal and link-label callbacks.
 */
using System;
using System.Windows.Forms;


namespace WelteVan.Lite
{
	/// <summary>
	/// The main form of RensaLio Lite 3.5
	/// </summary>
	public partial class Main : System.Windows.Forms.Form
	{
        // constants //
        private enum ShowWindowConstants : int
        {
            /// <summary>
            /// Several names share a value (SW_SHOWNORMAL and SW_NORMAL are both 1), so converting
            /// such a value back to a name may give any of its aliases.
            /// </summary>
            SW_SHOWNORMAL = 1,
            SW_NORMAL = 1,
            SW_SHOWMINIMIZED = 2,
            SW_SHOWMAXIMIZED = 3,
            SW_MAXIMIZE = 3,
            SW_SHOWNOACTIVATE = 4,
            SW_SHOW = 5,
            SW_MINIMIZE = 6,
            SW_SHOWMINNOACTIVE = 7,
            SW_SHOWNA = 8,
            SW_RESTORE = 9,
            SW_SHOWDEFAULT = 10,
            SW_FORCEMINIMIZE = 11,
            SW_MAX = 10,
            SW_OTHERUNZOOM = 4,
            SW_OTHERZOOM = 2,
            SW_PARENTCLOSING = 1,
            SW_PARENTOPENING = 3,
        };

		#region UpdateStatusOnUI Delegate

		/// <summary>
		/// Both the target control and the message are passed as strings.
		/// </summary>
		public delegate void UpdateStatusOnUI( string controlToUpdate, string statusMessage );

		#endregion
	
        #region SetMenusItems Delegate

        internal delegate void SetMenusItems( bool enable );

        #endregion

        #region ClearSlides Delegate

        internal delegate void ClearSlides();

        #endregion

        #region Presentation Structure

        /// <summary>
        /// As a struct, a copy held elsewhere does not see field changes made to the original.
        /// </summary>
        private struct PresentationToBeSaved
        {
            public PresentationThumbnail presentationThumbnailBeingSaved;
            public Common.PresenationsInfo presentationsInfoBeingSaved;
        }

        #endregion

        #region RemovePresentation Delegate

        internal delegate void RemovePresentation( PresentationThumbnail presentationObjectToRemove );

        #endregion

        #region updateEditLinkLabel Delegate

        /// <summary>
        /// The bool gives the enabled or disabled state.
        /// </summary>
        public delegate void updateEditLinkLabel( bool enableDisable );
        
        #endregion
	}
}
