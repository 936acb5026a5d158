using System.Windows.Forms;

namespace WelteVan.Lite
{
    /// <summary>
    /// Table layout panel of the Lite windows, double buffered so that the
    /// shaded backgrounds of the thumbnails repaint without flicker.
    /// </summary>
    public class AGTableLayout : TableLayoutPanel
    {
        public AGTableLayout()
        {
            // Painting into a buffer and skipping the separate background erase removes flicker;
            // ResizeRedraw repaints the whole panel on every resize.
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
        }
    }

    /// <summary>
    /// Flow layout panel of the Lite windows; it takes the focus, so that the
    /// arrow keys step through the thumbnails it holds.
    /// </summary>
    public class AGFlowLayoutPanel : FlowLayoutPanel
    {
        public AGFlowLayoutPanel()
        {
            // Selectable lets the panel hold the focus and TabStop lets the Tab key reach it, so
            // that it receives the arrow keys.
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.Selectable, true);
            TabStop = true;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A panel does not take the focus on a click by itself; focusing first means MouseDown
            // handlers already see it focused.
            Focus();
            base.OnMouseDown(e);
        }
    }

    /// <summary>
    /// Split container of the Lite main window, double buffered.
    /// </summary>
    public class AGSplitContainer : SplitContainer
    {
        public AGSplitContainer()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
        }
    }

    /// <summary>
    /// Tool strip container of the Lite main window, double buffered.
    /// </summary>
    public class AGToolStripContainer : ToolStripContainer
    {
        public AGToolStripContainer()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
        }
    }

    /// <summary>
    /// Panel of the Lite windows, repainted whole when resized.
    /// </summary>
    public class AGPanel : Panel
    {
        public AGPanel()
        {
            // Without ResizeRedraw only the newly exposed area would be repainted on a resize.
            SetStyle(ControlStyles.ResizeRedraw, true);
        }
    }
}
