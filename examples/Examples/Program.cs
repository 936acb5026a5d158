/*
 * Dispatches on the first argument to one verb method and returns that method's result as the exit
 * code. Each verb receives the whole argument array, so its own arguments start at index 1. The
 * verbs use 0 for success, 1 for a failed operation and 2 for a usage error.
 */
using System;

namespace Examples
{
    // Calls the suite's libraries and hosts its add-in the way their callers do: one verb per job.
    static partial class Program
    {
        static int Main(string[] args)
        {
            // No arguments at all give an empty verb, which falls to the usage message.
            string verb = args.Length > 0 ? args[0] : "";
            switch (verb)
            {
                case "zip": return ZipVerbs.Zip(args);
                case "unzip": return ZipVerbs.Unzip(args);
                case "dirinfo": return ZipVerbs.DirInfo(args);
                case "convert": return ConvertVerbs.Convert(args);
                case "linkedmedia": return ConvertVerbs.LinkedMedia(args);
                case "ftp": return MailFtpVerbs.Ftp(args);
                case "smtp": return MailFtpVerbs.Smtp(args);
                case "pop3": return MailFtpVerbs.Pop3(args);
                case "setting": return LiteVerbs.Setting(args);
                case "addin": return AddinVerbs.Addin(args);
                default:
                    Console.Error.WriteLine("usage: Examples <verb> [arguments]; verbs: zip unzip dirinfo convert linkedmedia ftp smtp pop3 setting addin");
                    return 2;
            }
        }
    }
}
