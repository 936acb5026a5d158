/*
 * Zips a folder, unzips an archive into a folder, or prints a folder's file count, folder count
 * and formatted total size using the 008 zip and folder tools. All paths are made absolute before
 * they are passed to those tools. The exit code is 1 when a zip tool reports failure.
 */
using System;
using System.IO;
using NSDirectoryCount;
using NSDirectorySize;
using NSFormatFileSize;
using WelteVan.CM.DC.zip;

namespace Examples
{
    // zip / unzip / dirinfo: 008's zip and folder tools, as the sharing upload and the Lite program call them.
    static class ZipVerbs
    {
        public static int Zip(string[] args)
        {
            if (args.Length < 3) { Console.Error.WriteLine("usage: Examples zip <folder> <file.zip>"); return 2; }
            bool done = new selriRelZip().zipFile(Path.GetFullPath(args[1]), Path.GetFullPath(args[2]));
            Console.WriteLine(done ? "zipped " + args[1] + " into " + args[2] : "zip failed");
            return done ? 0 : 1;
        }

        public static int Unzip(string[] args)
        {
            if (args.Length < 3) { Console.Error.WriteLine("usage: Examples unzip <file.zip> <folder>"); return 2; }
            // The target always ends in exactly one separator, so both "out" and "out/" become,
            // for example, "C:\work\out\".
            string target = Path.GetFullPath(args[2]).TrimEnd('/', '\\') + Path.DirectorySeparatorChar;
            return new AG_RensaLioUnZip().Unzip(Path.GetFullPath(args[1]), target) ? 0 : 1;
        }

        public static int DirInfo(string[] args)
        {
            if (args.Length < 2) { Console.Error.WriteLine("usage: Examples dirinfo <folder>"); return 2; }
            string folder = Path.GetFullPath(args[1]);
            DirectoryCount count = new DirectoryCount();
            count.calculateDirectory(folder, true);
            DirectorySize size = new DirectorySize();
            size.calculateDirectory(folder, true);
            // The counts and the byte total come from two separate walks of the same folder.
            // FormatFileSize turns the total into a readable size string.
            Console.WriteLine(count.GetFileCount + " files, " + count.GetDirectoryCount + " folders, "
                + new FormatFileSize(size.GetDirectorySize).GetFormattedString);
            return 0;
        }
    }
}
