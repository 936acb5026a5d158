// Stand-in for PowerPoint.Application (Microsoft.Office.Interop.PowerPoint): the host program.
// Like PowerPoint, one running instance: every Application object sees all open presentations; Quit
// closes the presentations opened through this Application object.
using System;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public partial class Application
    {
        static readonly Presentations running = new Presentations();
        readonly Presentations presentations;

        public Application()
        {
            presentations = new Presentations { application = this, items = running.items };
            running.application = running.application ?? this;
        }

        public Presentations Presentations { get { return presentations; } }

        public Presentation ActivePresentation
        {
            get
            {
                lock (running.items)
                {
                    if (running.items.Count == 0) throw new System.Runtime.InteropServices.COMException("No presentation is open.");
                    // The last opened presentation counts as active here, not the one whose window
                    // has focus as in PowerPoint.
                    return running.items[running.items.Count - 1];
                }
            }
        }

        public PpAlertLevel DisplayAlerts { get; set; } = PpAlertLevel.ppAlertsAll;

        public MsoAutomationSecurity AutomationSecurity { get; set; } = MsoAutomationSecurity.msoAutomationSecurityByUI;

        public string OperatingSystem { get { return Environment.OSVersion.ToString(); } }

        /// <summary>
        /// Reports the registered version, or 12.0 when none can be read, rather than the version
        /// of a running program.
        /// </summary>
        public string Version { get { return InstalledVersion(); } }

        public string Name { get { return "Microsoft PowerPoint"; } }

        public MsoTriState Visible { get; set; } = MsoTriState.msoFalse;

        public void Quit()
        {
            foreach (Presentation presentation in running)
                if (presentation.owner == presentations) presentation.Close();
        }

        // The version "installed" (Install.cs writes it): "12.0" for PowerPoint.Application.12.
        internal static string InstalledVersion()
        {
            try
            {
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Classes\PowerPoint.Application\CurVer"))
                {
                    string curVer = key == null ? null : key.GetValue("") as string;
                    if (curVer != null) return curVer.Substring(curVer.LastIndexOf('.') + 1) + ".0";
                }
            }
            catch { }
            return "12.0";
        }
    }

    public partial class ApplicationClass : Application
    {
    }
}
