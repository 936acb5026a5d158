// Stand-in for the add-in hosting part of the Office type library (office.dll, Microsoft.Office.Core):
// the ribbon (IRibbonExtensibility, IRibbonUI, IRibbonControl) and custom task panes (ICustomTaskPaneConsumer,
// ICTPFactory, CustomTaskPane). A task pane is a window beside the host holding the pane's control, which the
// factory creates from its ProgID as COM does for a registered .NET class (the class's full name or ProgId).
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Microsoft.Office.Core
{
    public enum MsoCTPDockPosition { msoCTPDockPositionLeft = 0, msoCTPDockPositionTop = 1, msoCTPDockPositionRight = 2, msoCTPDockPositionBottom = 3, msoCTPDockPositionFloating = 4 }

    public enum MsoCTPDockPositionRestrict { msoCTPDockPositionRestrictNone = 0, msoCTPDockPositionRestrictNoChange = 1, msoCTPDockPositionRestrictNoHorizontal = 2, msoCTPDockPositionRestrictNoVertical = 3 }

    public partial interface IRibbonExtensibility
    {
        string GetCustomUI(string RibbonID);
    }

    public partial interface IRibbonUI
    {
        void Invalidate();
    }

    public partial interface IRibbonControl
    {
        string Id { get; }
        object Context { get; }
        string Tag { get; }
    }

    // The host's ribbon: Invalidate asks it to read the getters of the add-in's controls again.
    public partial class RibbonUI : IRibbonUI
    {
        public event Action<string> Invalidated;

        public void Invalidate() { if (Invalidated != null) Invalidated(null); }
    }

    // A control of the host's ribbon, as handed to the add-in's callbacks.
    public partial class RibbonControl : IRibbonControl
    {
        public RibbonControl(string id, object context, string tag)
        {
            Id = id;
            Context = context;
            Tag = tag;
        }

        public string Id { get; private set; }
        public object Context { get; private set; }
        public string Tag { get; private set; }
    }

    public partial interface ICustomTaskPaneConsumer
    {
        void CTPFactoryAvailable(ICTPFactory CTPFactoryInst);
    }

    public partial interface ICTPFactory
    {
        CustomTaskPane CreateCTP(string CTPAxID, string CTPTitle, object CTPParentWindow);
    }

    // The host's task pane factory.
    public partial class CTPFactory : ICTPFactory
    {
        public CustomTaskPane CreateCTP(string CTPAxID, string CTPTitle, object CTPParentWindow)
        {
            foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                foreach (Type type in assembly.GetExportedTypes())
                {
                    ProgIdAttribute progId = (ProgIdAttribute)Attribute.GetCustomAttribute(type, typeof(ProgIdAttribute));
                    if ((progId != null ? progId.Value : type.FullName) == CTPAxID && typeof(Control).IsAssignableFrom(type))
                        return new CustomTaskPane((Control)Activator.CreateInstance(type), CTPTitle);
                }
            }
            throw new COMException("The ActiveX control " + CTPAxID + " is not registered.");
        }
    }

    public partial class CustomTaskPane
    {
        readonly Form window = new Form();

        internal CustomTaskPane(Control control, string title)
        {
            ContentControl = control;
            window.Text = title;
            window.ShowInTaskbar = false;
            window.Height = 560;
            control.Dock = DockStyle.Fill;
            window.Controls.Add(control);
            window.FormClosing += delegate(object sender, FormClosingEventArgs e)
            {
                if (e.CloseReason == CloseReason.UserClosing) { e.Cancel = true; Visible = false; }
            };
        }

        public object ContentControl { get; private set; }
        public MsoCTPDockPosition DockPosition { get; set; } = MsoCTPDockPosition.msoCTPDockPositionRight;
        public MsoCTPDockPositionRestrict DockPositionRestrict { get; set; } = MsoCTPDockPositionRestrict.msoCTPDockPositionRestrictNone;
        public int Width { get { return window.Width; } set { window.Width = value; } }

        public bool Visible
        {
            get { return window.Visible; }
            set { if (value) window.Show(); else window.Hide(); }
        }

        public void Delete() { window.Dispose(); }
    }
}
