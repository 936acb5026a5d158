using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace WelteVan.Lite
{
    /// <summary>
    /// Starts Send to rensaLio Lite: SendToaPLite.exe "presentation" opens the window that sends the
    /// presentation to rensaLio Lite (the add-in starts it so).
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Set before the window is created, so the version is in place before the message loop
            // starts. It is "" when the PowerPoint path matches none of the known Office folders.
            Common.OFFICE_VERSION = GetOfficeVersion();
            // The first argument is the presentation to send. With no arguments the window gets
            // "".
            Application.Run(new SendToApLiteWindow(args.Length > 0 ? args[0] : ""));
        }

        /// <summary>
        /// The Office version of the installed PowerPoint, as rensaLio Lite reads it: from the path of
        /// powerpnt.exe (App Paths), "2007" for Office12, "2003" for Office11, "2002" for Office10.
        /// </summary>
        static string GetOfficeVersion()
        {
            string officePath = "";
            // The per-user registration is checked before the machine-wide one, and the first hive
            // with a default value wins.
            foreach (RegistryKey hive in new RegistryKey[] { Registry.CurrentUser, Registry.LocalMachine })
            {
                // Opened read-only. The using block closes each key, and also closes it when the
                // break leaves the loop.
                using (RegistryKey key = hive.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\App Paths\powerpnt.exe", false))
                {
                    // A hive whose key exists but has no default value is skipped, so the other
                    // hive can still supply the path.
                    if (key != null && key.GetValue(string.Empty) != null)
                    {
                        // Lowercased so the folder checks below match however the path is cased.
                        // For example, a path containing "OFFICE12" gives "2007".
                        officePath = key.GetValue(string.Empty).ToString().ToLower();
                        break;
                    }
                }
            }
            if (officePath.Contains("office12")) return "2007";
            if (officePath.Contains("office11")) return "2003";
            if (officePath.Contains("office10")) return "2002";
            return "";
        }
    }
}
