using System;
using System.Reflection;
using System.Windows.Forms;

[assembly: AssemblyTitle("rensaLio Lite")]
[assembly: AssemblyProduct("rensaLio Lite")]
[assembly: AssemblyVersion("3.5.13.1")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("RensaLio.Tests")]

namespace WelteVan.Lite
{
    /// <summary>
    /// Starts rensaLio Lite: its main window.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point of rensaLio Lite.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Visual styles must be enabled before any window is created, or controls made earlier
            // keep the classic look.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Run blocks until the main window closes, so nothing after it runs while the
            // application is open.
            Application.Run(new Main());
        }

        /// <summary>
        /// The Office version of the installed PowerPoint, from the path of powerpnt.exe that
        /// Main's GetPowerPointVersion reads (App Paths): "2007" for Office12, "2003" for Office11,
        /// "2002" for Office10, "" when PowerPoint is not installed.
        /// </summary>
        internal static string GetOfficeVersion(string powerPointPath)
        {
            // Null is treated as an empty path, and lowercasing makes the markers match in any
            // case.
            string officePath = (powerPointPath ?? "").ToLower();
            // The first match wins, checked from newest, so a path holding two markers reports the
            // newer version.
            if (officePath.Contains("office12")) return "2007";
            if (officePath.Contains("office11")) return "2003";
            if (officePath.Contains("office10")) return "2002";
            return "";
        }
    }
}
