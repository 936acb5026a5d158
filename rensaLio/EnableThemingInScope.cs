using System;
using System.Windows.Forms;

namespace rensaLio
{
    /// <summary>
    /// Lets the windows that the add-in opens inside its scope use the visual styles (themes)
    /// of the system, which an add-in does not get from its host.
    /// </summary>
    internal class EnableThemingInScope : IDisposable
    {
        public EnableThemingInScope(bool enable)
        {
            // Visual styles are enabled at most once, for the whole process, and only when they do
            // not already render.
            if (enable && Application.RenderWithVisualStyles == false)
            {
                Application.EnableVisualStyles();
            }
        }

        public void Dispose()
        {
        }
    }
}
