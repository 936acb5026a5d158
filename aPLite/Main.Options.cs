using System;
using System.Windows.Forms;

namespace WelteVan.Lite
{
    public partial class Main
    {
        /// <summary>
        /// Takes over the options stored in the Options window (the projects location among them)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void optionsObject_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Reloads the stored settings, so values saved in the Options window (such as the
            // projects location) take effect here before the window is released.
            commonFields.GetDefaultSettings(true);
            this.optionsObject.Dispose();
            this.optionsObject = null;
        }
    }
}
