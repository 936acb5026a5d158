/*
 * Runs the example program as a separate Mono process and checks the files its convert and
 * linkedmedia verbs write. Most tests first set the machine-wide CurVer registry value to a
 * PowerPoint version, which picks the conversion engine. They then convert a copy of a sample deck
 * in a fresh temporary folder and inspect the exit code, printed lines, output files and XML. The
 * constructor saves the registry value and Dispose puts it back, so tests in this collection run
 * one at a time. SwfFrames reads the frame count from an uncompressed SWF header, so the XML's
 * frame numbers can be checked against the movies.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Xml;
using Microsoft.Win32;
using Xunit;

namespace RensaLio.Tests
{
    // PPT2Flash runs from the install folder (bin/), where it finds its engines (Office12\AG_APPTX07.dll,
    // Office10\AG_APPTXXP.dll, AG_APXTFXP.dll) next to itself: through the example program's verbs.
    [Collection("PowerPoint")]
    public class PPT2FlashTests : IDisposable
    {
        /// <summary>
        /// The default value of this key names the PowerPoint version; the tests rewrite it under
        /// HKEY_LOCAL_MACHINE and so need rights to write there.
        /// </summary>
        const string CurVerKey = @"SOFTWARE\Classes\PowerPoint.Application\CurVer";
        static readonly string InstallDir = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "bin"));
        /// <summary>
        /// Null when the key or its default value did not exist before the test; Dispose then
        /// deletes the key instead of restoring it.
        /// </summary>
        readonly object installedVersion;
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own GUID-named
        /// temporary folder.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "ppt2flash_" + Guid.NewGuid().ToString("N"));

        public PPT2FlashTests()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(CurVerKey))
                installedVersion = key == null ? null : key.GetValue("");
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            // Restores the version the constructor recorded, or removes the key when there was
            // none; with false, DeleteSubKeyTree does not throw if the key is already gone.
            if (installedVersion != null)
                Install((string)installedVersion);
            else
                Registry.LocalMachine.DeleteSubKeyTree(CurVerKey, false);
            Directory.Delete(dir, true);
        }

        // The PowerPoint stand-in "installed" as a version, as bin/PowerPointInstall.exe does
        static void Install(string curVer)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(CurVerKey))
                key.SetValue("", curVer);
        }

        // Runs bin/Examples.exe; returns its exit code and the lines it printed
        static int Run(List<string> lines, params string[] args)
        {
            // Each argument is wrapped in double quotes and the arguments are joined with spaces,
            // so paths with spaces and values like 200,150 each stay one argument.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(InstallDir, "Examples.exe") + "\" \"" + string.Join("\" \"", args) + "\"");
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = true;
            // Mono's path mapping lets the program's backslash and mixed-case paths find files on
            // a case-sensitive file system.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process process = Process.Start(start))
            {
                // Standard error is read to its end and, if not empty, appended after the stdout
                // lines as one entry, so a failure message comes last.
                string error = process.StandardError.ReadToEndAsync().Result;
                lines.AddRange(process.StandardOutput.ReadToEnd().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
                process.WaitForExit();
                if (error.Length > 0)
                    lines.Add(error);
                return process.ExitCode;
            }
        }

        /// <summary>
        /// The copy gets the given name, which is the name the program sees, but its bytes always
        /// come from sample.pptx.
        /// </summary>
        string CopySample(string name)
        {
            string path = Path.Combine(dir, name);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "sample.pptx"), path);
            return path;
        }

        static int SwfFrames(string path)
        {
            byte[] swf = File.ReadAllBytes(path);
            Assert.Equal("FWS", System.Text.Encoding.ASCII.GetString(swf, 0, 3));
            // After the FWS signature, a version byte and a four-byte length, a RECT starts whose
            // first five bits give the width N of its four fields, so it takes 5 + 4N bits rounded
            // up to bytes; for N = 15 that is (5 + 60 + 7) / 8 = 9 bytes.
            int rectBytes = (5 + 4 * (swf[8] >> 3) + 7) / 8;
            // Two bytes of frame rate follow the RECT, then the 16-bit frame count; for N = 15 the
            // count is read at 8 + 9 + 2 = 19.
            return BitConverter.ToUInt16(swf, 8 + rectBytes + 2);
        }

        [Fact]
        public void ConvertsWithThe2007Engine()
        {
            Install("PowerPoint.Application.12");
            string output = Path.Combine(dir, "out");
            List<string> lines = new List<string>();
            // The arguments are the input, the output folder, a quality and two thumbnail sizes as
            // width,height.
            Assert.Equal(0, Run(lines, "convert", CopySample("sample.pptx"), output, "medium", "200,150", "100,75"));

            foreach (string line in new[] { "slide 1 of 3: Processing slide 1 of 3.", "slide 3 of 3: Processing slide 3 of 3.", "flash of slide 1 of 3 created", "flash of slide 3 of 3 created" })
                Assert.Contains(line, lines);
            // Thumbnail names join the slide number and a requested size, so slide 3 at 100,75
            // gives slide3_100,75.jpg.
            foreach (string file in new[] { "index.html", "index.swf", "PresentationInfo.xml", "Slides.xml", "Thumbnails/slide1_200,150.jpg", "Thumbnails/slide3_100,75.jpg" })
                Assert.True(File.Exists(Path.Combine(output, file)), file);
            Assert.False(Directory.Exists(Path.Combine(output, "Backup")));

            // the slides XML lists each slide's SWF with its frames, and the click stops
            XmlDocument slides = new XmlDocument();
            slides.Load(Path.Combine(output, "Slides.xml"));
            XmlNodeList slideSwfs = slides.SelectNodes("root/slide[@totalframes]");
            Assert.Equal(3, slideSwfs.Count);
            foreach (XmlElement slide in slideSwfs)
                Assert.Equal(slide.GetAttribute("totalframes"), SwfFrames(Path.Combine(output, slide.GetAttribute("path"))).ToString());
            Assert.True(slides.SelectNodes("root/slide[@animationid]").Count > 0);
        }

        [Fact]
        public void ConvertsWithTheXPEngine()
        {
            Install("PowerPoint.Application.11");
            string output = Path.Combine(dir, "out");
            List<string> lines = new List<string>();
            Assert.Equal(0, Run(lines, "convert", CopySample("sample.ppt"), output, "low", "200,150"));

            Assert.Contains("flash of slide 3 of 3 created", lines);
            foreach (string file in new[] { "index.html", "index.swf", "slide1.swf", "slide2.swf", "slide3.swf", "Slides.xml", "PresentationInfo.xml", "Thumbnails/slide1_200,150.jpg" })
                Assert.True(File.Exists(Path.Combine(output, file)), file);
            // SlidesInfo.xml must not be left in the output by this engine.
            Assert.False(File.Exists(Path.Combine(output, "SlidesInfo.xml")));

            // the engine's slides information, completed with each slide's SWF and frames
            XmlDocument info = new XmlDocument();
            info.Load(Path.Combine(output, "PresentationInfo.xml"));
            XmlNodeList slides = info.SelectNodes("presentation/slides/slide[@index]");
            Assert.Equal(3, slides.Count);
            foreach (XmlNode slide in slides)
                Assert.Equal(int.Parse(slide.SelectSingleNode("totalframes").InnerText) + 3, SwfFrames(Path.Combine(output, slide.SelectSingleNode("fileurl").InnerText)));
        }

        [Fact]
        public void ExtractLinkedMediaListsTheLinkedFiles()
        {
            foreach (string file in new[] { "linked.pptx", "clip.wav" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "PPT2Flash", file), Path.Combine(dir, file));
            string media = Path.Combine(dir, "media");
            // No version is installed here, so this verb runs with whatever CurVer holds.
            Assert.Equal(0, Run(new List<string>(), "linkedmedia", Path.Combine(dir, "linked.pptx"), media));

            XmlDocument list = new XmlDocument();
            list.Load(Path.Combine(media, "media.xml"));
            XmlNode linked = list.SelectSingleNode("presentation/LinkedFILES/Slide3_clip10");
            // The element, named by slide and clip, holds the linked file's full path, and the
            // copy saved under that name must match it byte for byte.
            Assert.Equal(Path.Combine(dir, "clip.wav"), linked.InnerText);
            Assert.Equal(File.ReadAllBytes(Path.Combine(dir, "clip.wav")), File.ReadAllBytes(Path.Combine(media, "Slide3_clip10.wav")));
        }

        [Theory]
        [InlineData("PowerPoint.Application.12", "missing.pptx", "XML2Flash_InitializeXML")]
        [InlineData("PowerPoint.Application.9", "sample.pptx", "PowerPoint to Flash dll not installed properly")]
        public void FailsOnAMissingFileOrEngine(string curVer, string presentation, string logged)
        {
            // Version 12 with a deck that does not exist, or version 9 with no engine; sample.pptx
            // is copied in both cases, so only the named cause differs.
            Install(curVer);
            CopySample("sample.pptx");
            string output = Path.Combine(dir, "out");
            List<string> lines = new List<string>();
            Assert.Equal(1, Run(lines, "convert", Path.Combine(dir, presentation), output));

            // The last line, which is stderr if there was any, reports the failure, the log in the
            // output folder names the cause, and no SWF is written.
            Assert.StartsWith("conversion failed", lines[lines.Count - 1]);
            Assert.Contains(logged, File.ReadAllText(Path.Combine(output, "ConversionLog.txt")));
            Assert.Empty(Directory.GetFiles(output, "*.swf"));
        }
    }
}
