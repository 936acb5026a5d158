using System;
using WelteVan.Lite;

namespace Examples
{
    // rensaLio Lite's settings (WelteVan.Lite.Config, kept in HKCU\Software\rensaLio):
    // "setting <key>" prints a setting, "setting <key> <value>" writes it, e.g.
    // "setting updatesServer http://127.0.0.1:8000" points Check for Updates at a local server.
    static class LiteVerbs
    {
        public static int Setting(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: Examples setting <key> [<value>]");
                return 2;
            }
            Config config = new Config();
            if (args.Length > 2)
            {
                config.SetConfigSettings(args[1], args[2]);
            }
            Console.WriteLine(args[1] + " = " + config.GetConfigSettings(args[1]));
            return 0;
        }
    }
}
