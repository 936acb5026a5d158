// Stand-in for PowerPoint's setup: writes what an installed PowerPoint leaves in the registry and the
// parts read to find it, HKLM\SOFTWARE\Classes\PowerPoint.Application\CurVer = "PowerPoint.Application.<version>"
// (12 = PowerPoint 2007, 11 = 2003, 10 = XP), and the program's path under
// HKLM\SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\powerpnt.exe (...\Office<version>\POWERPNT.EXE),
// from which rensaLio Lite takes the Office version. Usage: PowerPointInstall.exe [12|11|10|remove]
using System;
using Microsoft.Win32;

static class Program
{
    const string AppPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\powerpnt.exe";

    static int Main(string[] args)
    {
        string version = args.Length > 0 ? args[0] : "12";
        if (version == "remove")
        {
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Classes\PowerPoint.Application", false);
            Registry.LocalMachine.DeleteSubKeyTree(AppPath, false);
            Console.WriteLine(@"Removed HKLM\SOFTWARE\Classes\PowerPoint.Application");
            return 0;
        }
        if (version != "12" && version != "11" && version != "10")
        {
            Console.Error.WriteLine("Usage: PowerPointInstall.exe [12|11|10|remove]");
            return 1;
        }
        using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Classes\PowerPoint.Application\CurVer"))
            key.SetValue("", "PowerPoint.Application." + version);
        using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Classes\PowerPoint.Application"))
            key.SetValue("", "Microsoft Office PowerPoint Application");
        using (RegistryKey key = Registry.LocalMachine.CreateSubKey(AppPath))
            key.SetValue("", @"C:\Program Files\Microsoft Office\Office" + version + @"\POWERPNT.EXE");
        Console.WriteLine(@"HKLM\SOFTWARE\Classes\PowerPoint.Application\CurVer = PowerPoint.Application." + version);
        return 0;
    }
}
