using System;
using System.Windows.Forms;

namespace WelteVan.Lite
{
    public partial class WaitDialog
    {
        private volatile bool shouldCloseNow;

        /// <summary>
        /// Set (from the thread doing the work) when the work is done: the dialog closes.
        /// </summary>
        public bool ShouldCloseNow
        {
            get { return shouldCloseNow; }
            set
            {
                shouldCloseNow = value;
                if (value && IsHandleCreated)
                {
                    // The setter may run on the worker thread, so Close is queued to the UI
                    // thread; before the handle exists, OnShown does the closing.
                    BeginInvoke(new MethodInvoker(Close));
                }
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Covers ShouldCloseNow being set before the window was shown, when the setter could
            // not queue Close.
            if (shouldCloseNow)
            {
                Close();
            }
        }
    }
}
