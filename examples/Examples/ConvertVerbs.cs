/*
 * Converts a presentation to Flash with PPT2Flash and prints progress from its two events. When
 * the conversion succeeds, it lists every file written under the output folder, each path relative
 * to that folder. The second verb copies a presentation's linked media into a folder and lists the
 * file names there.
 */
using System;
using System.Collections;
using System.IO;
using PRIRIRIO.PPT2FlashConvertor;
using WelteVan.APException;

namespace Examples
{
    // PPT2Flash (009): converts a presentation with the engine of the installed PowerPoint version.
    static class ConvertVerbs
    {
        // convert <presentation> <output folder> [veryLow|low|medium|high] [width,height ...]
        public static int Convert(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: Examples convert <presentation> <output folder> [veryLow|low|medium|high] [width,height ...]");
                return 2;
            }
            Hashtable thumbnails = new Hashtable();
            // Thumbnail sizes start at index 4 because index 3 is the audio quality, so sizes can
            // only be given after a quality. For example, "convert a.ppt out high 320,240 160,120"
            // gives two keys, "320,240" and "160,120", each mapped to "TRUE".
            for (int i = 4; i < args.Length; i++)
                thumbnails[args[i]] = "TRUE";

            PPT2Flash ppt2flash = new PPT2Flash();
            ppt2flash.SlideProcessedEvent += (current, total, message) => Console.WriteLine("slide " + current + " of " + total + ": " + message);
            ppt2flash.SlideFlashCreatedEvent += (current, total) => Console.WriteLine("flash of slide " + current + " of " + total + " created");
            string output = Path.GetFullPath(args[2]);
            try
            {
                // A quality name that is not an AudioQualitySettings member makes Enum.Parse throw
                // an ArgumentException, which the catch below does not handle.
                if (args.Length > 3)
                    ppt2flash.ConvertPPT2Flash(Path.GetFullPath(args[1]), output, true, true,
                        (PPT2Flash.AudioQualitySettings)Enum.Parse(typeof(PPT2Flash.AudioQualitySettings), args[3]), thumbnails);
                else
                    ppt2flash.ConvertPPT2Flash(Path.GetFullPath(args[1]), output, thumbnails);
            }
            catch (RensaLioException e)
            {
                Console.Error.WriteLine("conversion failed: " + e.Description);
                return 1;
            }

            // Cutting output.Length + 1 characters removes the full output path and its separator,
            // so "C:\o\s1\a.swf" prints as "s1\a.swf".
            foreach (string file in Directory.GetFiles(output, "*", SearchOption.AllDirectories))
                Console.WriteLine("written: " + file.Substring(output.Length + 1));
            return 0;
        }

        // linkedmedia <presentation> <media folder>: copies the linked sound and movie files, listed in media.xml
        public static int LinkedMedia(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: Examples linkedmedia <presentation> <media folder>");
                return 2;
            }
            new PPT2Flash().ExtractLinkedMedia(Path.GetFullPath(args[1]), Path.GetFullPath(args[2]));
            foreach (string file in Directory.GetFiles(Path.GetFullPath(args[2])))
                Console.WriteLine("written: " + Path.GetFileName(file));
            return 0;
        }
    }
}
