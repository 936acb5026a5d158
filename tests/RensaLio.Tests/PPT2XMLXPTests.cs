/*
 * Runs PowerPoint-to-XML conversion end to end and checks what it writes. Each test copies a
 * presentation into a fresh temp folder, points a PPT2XMLConversion at it through its path
 * properties, and runs a conversion, a media search, a relink or a thumbnail job. It then reads
 * back the XML, images, copied media or relinked presentation. The full sample conversion runs
 * once, lazily, and is shared by the tests that only read its output. Slide progress is observed
 * through slideChangeEvent, whose MyEventArgs carry the current slide and the total.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Xml;
using Microsoft.Office.Core;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using WelteVan.CM.Rebuild.Flash.PPT2XMLXP;
using Xunit;

namespace RensaLio.Tests
{
    // The Office XP/2003 engine (005, Office10/AG_APPTXXP.dll) on the PowerPoint stand-in, with the test
    // presentations saved under .ppt names. Paths are joined with "\\" as PPT2Flash hands them over
    // (MONO_IOMAP=all maps the separator).
    public class PPT2XMLXPTests
    {
        /// <summary>
        /// Resolves a data file under the test binaries' base directory; for example, Data("Data",
        /// "sample.pptx") gives &lt;base&gt;/Data/sample.pptx, joined with the platform separator.
        /// </summary>
        static string Data(params string[] parts)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.Combine(parts));
        }

        // A folder of its own holding a test presentation under a .ppt name (and the sound its copy with
        // media links to, sounds\chime.wav)
        static string CopyPresentation(string data, string name)
        {
            // The GUID in "N" form is 32 hex digits without hyphens, so every call gets its own
            // folder and tests that convert the same sample never share output.
            string dir = Path.Combine(Path.GetTempPath(), "pptxp_" + Guid.NewGuid().ToString("N"));
            // Creating the sounds subfolder creates dir as well, so no separate call is needed for
            // it.
            Directory.CreateDirectory(Path.Combine(dir, "sounds"));
            // The name given here becomes the presentation name the converter sees, and so the
            // output folder name: Sample.ppt is converted into dir\Sample.
            File.Copy(data, dir + "\\" + name);
            // A few bytes are enough, because the media tests only compare this file byte for byte
            // with its copy in Media and read back the link; nothing plays it.
            File.WriteAllBytes(Path.Combine(dir, "sounds", "chime.wav"), new byte[] { 82, 73, 70, 70, 1, 2, 3 });
            return dir;
        }

        static XmlDocument Load(string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            return doc;
        }

        // What a presentation links its sound to, read back through the stand-in
        static string SoundLink(string pptPath)
        {
            // The three flags open the file read-only, untitled and without a window.
            PowerPoint.Presentation presentation = new PowerPoint.Application().Presentations.Open(pptPath, MsoTriState.msoTrue, MsoTriState.msoTrue, MsoTriState.msoFalse);
            // The sound is found by its shape name on slide 3. The finally block closes the
            // presentation even when the lookup throws, so the file is not left open.
            try { return presentation.Slides.Item(3).Shapes.Item("chime.wav").SoundFormat.SourceFullName; }
            finally { presentation.Close(); }
        }

        // ConvertPPT2XML of the sample presentation, done once for the tests that read its files
        class Converted
        {
            /// <summary>
            /// Dir is the temp copy folder. Folder is the output folder the converter names after
            /// Sample.ppt, built with the same separator the tests use.
            /// </summary>
            internal string Dir, Folder;
            /// <summary>
            /// Slide numbers in the order the events were raised.
            /// </summary>
            internal List<int> SlideEvents = new List<int>();
        }

        /// <summary>
        /// The factory runs on the first read of Value, and later reads reuse its result.
        /// Lazy&lt;T&gt; built this way also caches an exception, so a failed conversion fails
        /// every test that reads sample.
        /// </summary>
        static readonly Lazy<Converted> sample = new Lazy<Converted>(() =>
        {
            Converted converted = new Converted();
            converted.Dir = CopyPresentation(Data("Data", "sample.pptx"), "Sample.ppt");
            converted.Folder = converted.Dir + "\\Sample";
            PPT2XMLConversion conversion = new PPT2XMLConversion();
            // Registered before ConvertPPT2XML so that the event for every slide is recorded.
            conversion.slideChangeEvent += (sender, e) => converted.SlideEvents.Add(((MyEventArgs)e).PresentSlide);
            conversion.PPTFilePath = converted.Dir + "\\Sample.ppt";
            // Set after PPTFilePath, as in every test here; setting it creates the
            // presentation-named output folder.
            conversion.PPT2XMLPath = converted.Dir;
            Hashtable thumbnails = new Hashtable();
            // The key gives the thumbnail size; the test below expects slide3_100,75.jpg at 100x75
            // and no _high variant.
            thumbnails.Add("100,75", "true");
            conversion.MultipleThumbnailsForAStream = thumbnails;
            // The slide info file goes into Dir, beside the presentation, not into the output
            // folder.
            conversion.InfoXMLPath = converted.Dir + "\\SlidesInfo.xml";
            // false converts without copying media; the media test below passes true.
            conversion.ConvertPPT2XML(false);
            return converted;
        });

        /// <summary>
        /// Picks the which-th (1-based) content element of a given name on a slide; for example,
        /// Shape(1, "text", 2) is the second text shape on slide 1. The XML is reloaded on every
        /// call. A missing node comes back as null, so the caller's next member access throws.
        /// </summary>
        static XmlNode Shape(int slide, string name, int which = 1)
        {
            return Load(sample.Value.Folder + "\\PPT2XML.xml").SelectSingleNode("/presentation/slide[@index='" + slide + "']/content/type[@name='" + name + "'][" + which + "]");
        }

        [Fact]
        public void ConvertPPT2XMLWritesTheXmlFilesImagesAndReport()
        {
            Converted converted = sample.Value;
            // One event per slide, in slide order.
            Assert.Equal(new List<int> { 1, 2, 3 }, converted.SlideEvents);
            XmlDocument xml = Load(converted.Folder + "\\PPT2XML.xml");
            Assert.Equal("3", xml.DocumentElement.GetAttribute("slidecount"));
            Assert.Equal(3, xml.SelectNodes("/presentation/slide").Count);
            Assert.Equal("Office Theme", ((XmlElement)xml.SelectSingleNode("/presentation/masterslide")).GetAttribute("name"));
            // The web display file lists four question elements for the three-slide sample, so its
            // count is not the slide count.
            Assert.Equal(4, Load(converted.Folder + "\\PPT2XMLWeb.xml").SelectNodes("/webDisplay/question").Count);
            Assert.Equal(3, Load(converted.Folder + "\\Search.xml").SelectNodes("/content/slide").Count);
            Assert.Equal(3, Load(converted.Dir + "\\SlidesInfo.xml").SelectNodes("/slides/slide").Count);
            Assert.Contains("Sample.ppt", File.ReadAllText(converted.Folder + "\\ConversionReport.txt"));
            Assert.True(File.Exists(converted.Folder + "\\Slide2\\imgSlide2.jpg"));
            // GetFullPath normalizes the backslash-joined path before loading, and disposing the
            // image releases the file.
            using (Image thumbnail = Image.FromFile(Path.GetFullPath(converted.Folder + "\\Thumbnails\\slide3_100,75.jpg")))
                Assert.Equal(new Size(100, 75), thumbnail.Size);
            Assert.False(File.Exists(converted.Folder + "\\Thumbnails\\slide1_100,75_high.jpg"));
        }

        [Fact]
        public void TextIsWrittenLineByLineWithBulletsRunsAndAnimations()
        {
            // The second text shape on slide 1 is the bulleted body with three lines.
            XmlNode body = Shape(1, "text", 2);
            XmlNodeList lines = body.SelectNodes("line");
            Assert.Equal(3, lines.Count);
            Assert.Equal("T", lines[0].Attributes["bullet"].Value);
            // bulletchar holds the bullet character as a decimal code; the third line, at indent
            // 2, uses a different code from the first.
            Assert.Equal("8226", lines[0].Attributes["bulletchar"].Value);
            Assert.Equal("2", lines[2].Attributes["indent"].Value);
            Assert.Equal("8211", lines[2].Attributes["bulletchar"].Value);
            // one linechar per run: the bold run is written in <b>, spaces as &nbsp;
            Assert.Equal(2, lines[0].SelectNodes("linechar").Count);
            // Run text is written as HTML inside XML text, so InnerText shows "<b>" and "&nbsp;"
            // literally.
            Assert.Contains("<b>in&nbsp;bold", lines[0].SelectNodes("linechar")[1].InnerText);
            // Animations are attached to each line, not to the whole shape.
            Assert.Equal("msoAnimEffectFly", lines[0].SelectSingleNode("animation/effecttype").InnerText);
            Assert.Equal("withprevious", lines[2].SelectSingleNode("animation/advancemode").InnerText);
            // The title shape's line carries no bullet.
            Assert.Equal("F", Shape(1, "text", 1).SelectSingleNode("line").Attributes["bullet"].Value);
            Assert.Contains("Sample&nbsp;presentation", Shape(1, "text", 1).SelectSingleNode("line/linechar/text").InnerText);
        }

        [Fact]
        public void PicturesTablesTransitionsAndNotesAreWritten()
        {
            XmlNode picture = Shape(2, "image");
            Assert.True(File.Exists(picture.SelectSingleNode("path").InnerText));
            XmlNodeList animations = picture.SelectNodes("animation");
            // A motion path is written into the path attribute of effectparams and starts at
            // "M=0,0;".
            Assert.StartsWith("M=0,0;", animations[0].SelectSingleNode("effectparams").Attributes["path"].Value);
            // The picture's second animation is marked as an exit effect.
            Assert.Equal("msoTrue", animations[1].Attributes["exit"].Value);

            XmlNode table = Shape(3, "table");
            Assert.Equal("2", table.Attributes["rows"].Value);
            Assert.Equal("3", table.Attributes["cols"].Value);
            // Rows and columns are 1-based through the index attribute; row 2 holds all three
            // columns, and its second cell contains "720".
            Assert.Equal(3, table.SelectNodes("row[@index='2']/col").Count);
            Assert.Contains("720", table.SelectSingleNode("row[@index='2']/col[@index='2']").InnerText);
            // The table is also rendered as an image, whose file path sits in the name attribute.
            Assert.True(File.Exists(table.SelectSingleNode("Tableimage").Attributes["name"].Value));

            XmlElement transition = (XmlElement)Load(sample.Value.Folder + "\\PPT2XML.xml").SelectSingleNode("/presentation/slide[@index='2']/transition");
            Assert.Equal("ppEffectPushUp", transition.GetAttribute("name"));
            Assert.Equal("T", transition.GetAttribute("advanceontime"));
            Assert.Equal("3000", transition.GetAttribute("advancetime"));

            // Search.xml keeps plain text: the title has a real space here, while PPT2XML.xml
            // writes it with &nbsp;.
            XmlNode search = Load(sample.Value.Folder + "\\Search.xml").SelectSingleNode("/content/slide[@index='1']");
            Assert.Equal("Sample presentation", search.Attributes["title"].Value);
            Assert.NotEqual("", search.SelectSingleNode("slidenotes").InnerText);
            Assert.Contains("First point", search.SelectSingleNode("slidetext").InnerText);
        }

        [Fact]
        public void OnlyTheSlidesToProcessAreConvertedAndCounted()
        {
            string dir = CopyPresentation(Data("Data", "sample.pptx"), "Sample.ppt");
            PPT2XMLConversion conversion = new PPT2XMLConversion();
            List<string> events = new List<string>();
            conversion.slideChangeEvent += (sender, e) => events.Add(((MyEventArgs)e).PresentSlide + "/" + ((MyEventArgs)e).TotalSlides);
            conversion.PPTFilePath = dir + "\\Sample.ppt";
            conversion.PPT2XMLPath = dir;
            // Only slide 2 is converted; the other slides are skipped entirely.
            conversion.SlideToProcess = new int[] { 2 };
            conversion.ConvertPPT2XML(false);

            // "2/1" shows that PresentSlide keeps the slide's number in the presentation, while
            // TotalSlides counts only the slides being processed.
            Assert.Equal(new List<string> { "2/1" }, events);
            XmlDocument xml = Load(dir + "\\Sample\\PPT2XML.xml");
            // slidecount likewise counts the processed slides, and the single slide keeps its
            // original index 2.
            Assert.Equal("1", xml.DocumentElement.GetAttribute("slidecount"));
            Assert.Equal("2", ((XmlElement)xml.SelectSingleNode("/presentation/slide")).GetAttribute("index"));
            Assert.Equal(1, xml.SelectNodes("/presentation/slide").Count);
        }

        [Fact]
        public void ConvertingWithMediaCopiesTheLinkedSoundAndListsIt()
        {
            // This presentation's sound links to sounds\chime.wav beside it, which
            // CopyPresentation creates.
            string dir = CopyPresentation(Data("Data", "PPT2XMLXP", "media.pptx"), "Talk.ppt");
            PPT2XMLConversion conversion = new PPT2XMLConversion();
            conversion.slideChangeEvent += (sender, e) => { };
            conversion.PPTFilePath = dir + "\\Talk.ppt";
            conversion.PPT2XMLPath = dir;
            // true copies linked media into the output Media folder, renaming the sound
            // audio1.wav.
            conversion.ConvertPPT2XML(true);

            XmlNode audio = Load(dir + "\\Talk\\PPT2XML.xml").SelectSingleNode("/presentation/slide[@index='3']/content/type[@name='audio']");
            // "F" marks the sound as linked rather than embedded.
            Assert.Equal("F", audio.SelectSingleNode("embedded").InnerText);
            // A full conversion writes the absolute path of the copy; SearchMediaFiles, below,
            // writes only the file name.
            Assert.Equal(dir + "\\Talk\\Media\\audio1.wav", audio.SelectSingleNode("audiopath").InnerText);
            Assert.True(File.Exists(audio.SelectSingleNode("imgpath").InnerText));
            Assert.True(File.Exists(Path.Combine(dir, "Talk", "Media", "audio1.wav")));
            // In the web display file, question 4 carries the copied sound as a LinkFile.
            XmlNode linked = Load(dir + "\\Talk\\PPT2XMLWeb.xml").SelectSingleNode("/webDisplay/question[@qID='4']/LinkFile");
            Assert.EndsWith("audio1.wav", linked.Attributes["fileName"].Value);
        }

        // A closed motion path ("... Z E"): the conversion ends and writes the path
        [Fact]
        public void AClosedMotionPathIsConverted()
        {
            string dir = CopyPresentation(Data("Data", "sample.pptx"), "Sample.ppt");
            PPT2XMLConversion conversion = new PPT2XMLConversion();
            // PPT2XML07Tests.SampleWithSlide2 supplies the presentation path; the Closed.ppt name
            // makes the output folder dir\Closed.
            conversion.PPTFilePath = PPT2XML07Tests.SampleWithSlide2(dir + "\\Closed.ppt", PPT2XML07Tests.ClosedMotionPath);
            conversion.PPT2XMLPath = dir;
            conversion.slideChangeEvent += (sender, e) => { };
            conversion.InfoXMLPath = dir + "\\SlidesInfo.xml";
            // Wait returns false after 60 seconds, so a conversion that does not end fails the
            // test with this message instead of hanging it; the task itself is not stopped.
            Assert.True(Task.Run(() => conversion.ConvertPPT2XML(false)).Wait(60000), "the conversion did not end");
            // The XPath ends on the path attribute itself, so Value is the path string.
            XmlNode path = Load(dir + "\\Closed\\PPT2XML.xml").SelectSingleNode("/presentation/slide[@index='2']/content/type[@name='image']/animation/effectparams/@path");
            Assert.StartsWith("M=0,0;", path.Value);
        }

        [Fact]
        public void PropertySettersRefuseWrongPaths()
        {
            string dir = CopyPresentation(Data("Data", "sample.pptx"), "Sample.ppt");
            // A real .pptx file exists, so the error below comes from its extension and not from a
            // missing file.
            File.Copy(dir + "\\Sample.ppt", dir + "\\Sample.pptx");
            PPT2XMLConversion conversion = new PPT2XMLConversion();
            Assert.Equal("PowerPoint File Path Not Specified", Assert.Throws<PPT2XMLException>(() => conversion.PPTFilePath = "").Message);
            Assert.Equal("Invalid PowerPoint File Extension", Assert.Throws<PPT2XMLException>(() => conversion.PPTFilePath = dir + "\\Sample.pptx").Message);
            // Missing.pps gets the existence message rather than the extension one.
            Assert.Equal("PowerPoint File Does Not Exist", Assert.Throws<PPT2XMLException>(() => conversion.PPTFilePath = dir + "\\Missing.pps").Message);
            conversion.PPTFilePath = dir + "\\Sample.ppt";
            // The folder in which the output folder is created must already exist.
            Assert.Equal("Directory for creating Destination Folder PPT2XML Does Not Exist",
                Assert.Throws<PPT2XMLException>(() => conversion.PPT2XMLPath = dir + "\\NoSuchFolder").Message);
            // an earlier conversion's folder is replaced
            Directory.CreateDirectory(dir + "\\Sample\\Old");
            // The setter creates dir\Sample afresh, removing what an earlier run left there and
            // adding Media.
            conversion.PPT2XMLPath = dir;
            Assert.False(Directory.Exists(dir + "\\Sample\\Old"));
            Assert.True(Directory.Exists(dir + "\\Sample\\Media"));
            // After setting, the getter returns the XML file inside the output folder, not the
            // folder that was given.
            Assert.Equal(dir + "\\Sample\\PPT2XML.xml", conversion.PPT2XMLPath);
            Assert.Equal(dir + "\\Sample\\Search.xml", conversion.SearchTextXMLPath);
        }

        [Fact]
        public void NumberedBulletsAreSpelledOutByStyle()
        {
            // ConvertBulletTextforDisplay takes a bullet style name and the item number as a
            // string, and returns the marker text.
            PPT2XMLconvertionLibrary library = new PPT2XMLconvertionLibrary();
            Assert.Equal("3.", library.ConvertBulletTextforDisplay("ppBulletArabicPeriod", "3"));
            Assert.Equal("(3)", library.ConvertBulletTextforDisplay("ppBulletArabicParenBoth", "3"));
            // Letters count from A = 1: 3 gives "C." and 26 gives "z)". Past 26 the letters
            // double, so 27 gives "AA.".
            Assert.Equal("C.", library.ConvertBulletTextforDisplay("ppBulletAlphaUCPeriod", "3"));
            Assert.Equal("z)", library.ConvertBulletTextforDisplay("ppBulletAlphaLCParenRight", "26"));
            Assert.Equal("AA.", library.ConvertBulletTextforDisplay("ppBulletAlphaUCPeriod", "27"));
            // Roman styles use subtractive forms: 9 gives IX, and 44 in lower case within both
            // parentheses gives "(xliv)".
            Assert.Equal("IX.", library.ConvertBulletTextforDisplay("ppBulletRomanUCPeriod", "9"));
            Assert.Equal("(xliv)", library.ConvertBulletTextforDisplay("ppBulletRomanLCParenBoth", "44"));
            // An unhandled style such as ppBulletMixed returns the number unchanged.
            Assert.Equal("7", library.ConvertBulletTextforDisplay("ppBulletMixed", "7"));
        }

        [Fact]
        public void SearchMediaFilesCollectsTheLinkedSoundAndRelinksIt()
        {
            string dir = CopyPresentation(Data("Data", "PPT2XMLXP", "media.pptx"), "Talk.ppt");
            PPT2XMLConversion conversion = new PPT2XMLConversion();
            List<int> slides = new List<int>();
            conversion.slideChangeEvent += (sender, e) => slides.Add(((MyEventArgs)e).PresentSlide);
            conversion.PPTFilePath = dir + "\\Talk.ppt";
            conversion.PPT2XMLPath = dir;
            // The new presentation path is the source itself, so the relinked sound is saved into
            // Talk.ppt, which is checked below.
            conversion.NewPPTPathNName = dir + "\\Talk.ppt";
            conversion.SearchMediaFiles();

            // The media search walks every slide and raises the same progress events as a
            // conversion.
            Assert.Equal(new List<int> { 1, 2, 3 }, slides);
            XmlNode audio = Load(dir + "\\Talk\\PPT2XML.xml").SelectSingleNode("/presentation/slide[@index='3']/content/type[@name='audio']");
            Assert.Equal("F", audio.SelectSingleNode("embedded").InnerText);
            Assert.Equal("WAV", audio.SelectSingleNode("format").InnerText);
            // audiopath holds only the copy's file name, while htmlfilename keeps the original
            // linked name.
            Assert.Equal("audio1.wav", audio.SelectSingleNode("audiopath").InnerText);
            Assert.Equal("chime.wav", audio.SelectSingleNode("htmlfilename").InnerText);
            // The copy must match, byte for byte, the file CopyPresentation wrote.
            Assert.Equal(File.ReadAllBytes(Path.Combine(dir, "sounds", "chime.wav")), File.ReadAllBytes(Path.Combine(dir, "Talk", "Media", "audio1.wav")));
            // Reopening the saved presentation shows the sound now links to the copy in Media.
            Assert.Equal(Path.Combine(dir, "Talk", "Media", "audio1.wav"), SoundLink(Path.Combine(dir, "Talk.ppt")));
            // No "*_files" folder may be left in the output folder.
            Assert.Empty(Directory.GetDirectories(Path.Combine(dir, "Talk"), "*_files"));
        }

        // A linked movie is listed as a movie file, by the conversion with media and by the media search
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ALinkedMovieIsListedAsAMovieFile(bool search)
        {
            string dir = CopyPresentation(Data("Data", "AG_APPTX07", "media.pptx"), "Clip.ppt");
            // The movie file is placed next to the presentation so that its link resolves.
            File.Copy(Data("Data", "AG_APPTX07", "clip.avi"), dir + "\\clip.avi");
            PPT2XMLConversion conversion = new PPT2XMLConversion();
            conversion.slideChangeEvent += (sender, e) => { };
            conversion.PPTFilePath = dir + "\\Clip.ppt";
            conversion.PPT2XMLPath = dir;
            conversion.NewPPTPathNName = dir + "\\Clip.ppt";
            // Both routes, the conversion with media and the media search, must describe the movie
            // the same way.
            if (search) conversion.SearchMediaFiles(); else conversion.ConvertPPT2XML(true);
            // \x27 is an apostrophe, so the XPath reads [@name='movie'].
            XmlNode movie = Load(dir + "\\Clip\\PPT2XML.xml").SelectSingleNode("/presentation/slide/content/type[@name=\x27movie\x27]");
            Assert.Equal("MOVIE FILE", movie.SelectSingleNode("format").InnerText);
        }

        [Fact]
        public void ChangeMediaPathRelinksTheSoundInTheSavedPresentation()
        {
            string dir = CopyPresentation(Data("Data", "PPT2XMLXP", "media.pptx"), "Talk.ppt");
            // Relinks the sound into the given folder, keeping its file name, and saves the
            // presentation in place.
            new PPT2XMLConversion().ChangeMediaPath(dir + "\\Talk.ppt", dir + "\\moved");
            Assert.Equal(Path.Combine(dir, "moved", "chime.wav"), SoundLink(Path.Combine(dir, "Talk.ppt")));
            // An empty presentation path raises the same message as the PPTFilePath setter.
            Assert.Equal("PowerPoint File Path Not Specified", Assert.Throws<PPT2XMLException>(() => new PPT2XMLConversion().ChangeMediaPath("", dir)).Message);
        }

        [Fact]
        public void ThumbnailsWithoutConversionAreScaledToWidthAndCapped()
        {
            string dir = CopyPresentation(Data("Data", "sample.pptx"), "Sample.ppt");
            Hashtable thumbnails = new Hashtable();
            // Each key is an output file name and each value is "width,height"; "small.jpg" keeps
            // its name, and "large" becomes large.jpg.
            thumbnails.Add("small.jpg", "160,100");
            thumbnails.Add("large", "1000,10");
            new PPT2XMLConversion().CreateThumbnailsForAStreamWithoutConversion(dir + "\\Sample.ppt", thumbnails, dir + "\\thumbs");
            using (Image small = Image.FromFile(Path.Combine(dir, "thumbs", "small.jpg")))
                Assert.Equal(new Size(160, 120), small.Size);
            using (Image large = Image.FromFile(Path.Combine(dir, "thumbs", "large.jpg")))
                Assert.Equal(new Size(720, 540), large.Size);
            // Only the two requested thumbnails are written, one file per entry.
            Assert.Equal(2, Directory.GetFiles(Path.Combine(dir, "thumbs")).Length);
        }
    }
}
