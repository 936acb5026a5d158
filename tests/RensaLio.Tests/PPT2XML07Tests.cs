/*
 * Tests the PPT2XML conversion engine on a sample presentation copied from the Data folder into
 * fresh temporary folders. One shared Conversion fixture converts the whole sample once through
 * MainClass, records its progress events and loads the XML files it writes. Most facts then query
 * that XML with XPath through Node. Other facts build their own MainClass or helper objects for
 * slide selection, failure, adding and removing slides, linked media, thumbnails and HTML export,
 * reaching non-public methods by reflection. SampleWithSlide2 patches the second slide's XML
 * inside a copied package to build special inputs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Office.Interop.PowerPoint;
using PRIRIRIO.PPT2XML;
using WelteVan.APException;
using Xunit;

namespace RensaLio.Tests
{
    // The Office 2007 engine (004, Office12/AG_APPTX07.dll) on the PowerPoint stand-in, with the test
    // presentation. Paths are joined with "\\" as PPT2Flash hands them over (MONO_IOMAP=all maps them).
    public class PPT2XML07Tests : IClassFixture<PPT2XML07Tests.Conversion>
    {
        /// <summary>
        /// Data files are resolved from the test assembly's base directory, so they must be copied
        /// beside the built tests.
        /// </summary>
        static string Data(string name) { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", name); }

        static string NewFolder()
        {
            // The "N" format gives a hyphen-free GUID, so every call gets a distinct folder and
            // tests never share output. Nothing here deletes the folders.
            string dir = Path.Combine(Path.GetTempPath(), "ppt07_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        static XmlDocument Load(string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            return doc;
        }

        // The test presentation with its second slide's XML edited (each old text followed by its new text)
        internal static string SampleWithSlide2(string target, params string[] edits)
        {
            // edits must come in old/new pairs, because an odd count would read past the end of
            // the array. Replace changes every occurrence, and text that is not found leaves the
            // XML unchanged without any error.
            File.Copy(Data("sample.pptx"), target);
            // The edited XML is written to a file beside the copy and added back under the same
            // entry path inside one BeginUpdate/CommitUpdate.
            string slide = target + ".slide2.xml";
            using (ZipFile zip = new ZipFile(target))
            {
                string xml;
                // The reader is disposed before the update starts, so reading is finished before
                // the package is rewritten.
                using (StreamReader reader = new StreamReader(zip.GetInputStream(zip.GetEntry("ppt/slides/slide2.xml"))))
                    xml = reader.ReadToEnd();
                for (int i = 0; i < edits.Length; i += 2)
                    xml = xml.Replace(edits[i], edits[i + 1]);
                File.WriteAllText(slide, xml);
                zip.BeginUpdate();
                zip.Add(slide, "ppt/slides/slide2.xml");
                zip.CommitUpdate();
            }
            return target;
        }

        // The picture's motion path closed ("... Z E"), as PowerPoint writes a closed path
        internal static readonly string[] ClosedMotionPath = { "path=\"M 0 0 L 0.25 0 E\"", "path=\"M 0 0 L 0.25 0 Z E\"" };

        /// <summary>
        /// Opens the file again through the interop API just to count its slides, then closes it.
        /// </summary>
        static int SlidesInFile(string path)
        {
            Presentation presentation = new ApplicationClass().Presentations.Open(path);
            int count = presentation.Slides.Count;
            presentation.Close();
            return count;
        }

        // One conversion of the whole test presentation, shared by the tests of what it writes.
        public class Conversion
        {
            /// <summary>
            /// Field initializers run before the constructor body, so Folder exists by the time the
            /// constructor copies into it.
            /// </summary>
            public readonly string Folder = NewFolder();
            public readonly List<string> Events = new List<string>();
            public string Completed;
            public XmlDocument Xml, Info;
            public string XmlPath;

            public Conversion()
            {
                // The presentation sits in a pres subfolder, and the facts expect PPT2XML.xml
                // beside it and the media folder at Folder's root, while the log and thumbnails go
                // to out.
                Directory.CreateDirectory(Folder + "\\pres");
                File.Copy(Data("sample.pptx"), Folder + "\\pres\\sample.pptx");
                MainClass main = new MainClass();
                main.PPTFilePath = Folder + "\\pres\\sample.pptx";
                main.OutputFolderPath = Folder + "\\out";
                Directory.CreateDirectory(Folder + "\\out");
                Hashtable thumbnails = new Hashtable();
                // Keys are "width,height". The values decide which sizes are made for every slide.
                thumbnails.Add("120,90", "true");
                thumbnails.Add("320,240", "false");
                main.ThumbnailsHashTable = thumbnails;
                // Events are recorded as "n/total message" so one list comparison can check both
                // their order and their text.
                main.ProcessSlideEvent += (n, message, total) => Events.Add(n + "/" + total + " " + message);
                main.ProcessSlidesCompleteEvent += message => Completed = message;
                main.ProcessPresentationSlides(null);
                XmlPath = main.PPT2xmlFilePath;
                Xml = Load(main.PPT2xmlFilePath);
                Info = Load(main.PPTInfoXmlFilePath);
            }
        }

        readonly Conversion conversion;

        /// <summary>
        /// xUnit passes the same fixture instance to every fact in this class, so the conversion
        /// runs only once.
        /// </summary>
        public PPT2XML07Tests(Conversion conversion) { this.conversion = conversion; }

        XmlNode Node(string xpath)
        {
            // The XPath is the assertion message, so a missing node names the path that failed.
            XmlNode node = conversion.Xml.SelectSingleNode(xpath);
            Assert.True(node != null, xpath);
            return node;
        }

        [Fact]
        public void ProcessPresentationSlidesWritesXmlImagesThumbnailsAndEvents()
        {
            // The first event reports 0 of 0 before any slide count is known.
            Assert.Equal(new[] { "0/0 Initializing PPT Presentation", "1/3 Processing slide 1 of 3.", "2/3 Processing slide 2 of 3.", "3/3 Processing slide 3 of 3." }, conversion.Events);
            Assert.Equal("Processing slides Completed.", conversion.Completed);
            string pres = conversion.Folder + "\\pres", output = conversion.Folder + "\\out";
            Assert.EndsWith("pres\\PPT2XML.xml", conversion.XmlPath);
            Assert.True(File.Exists(pres + "\\PPT2XML.xml"));
            Assert.Equal("3", conversion.Xml.DocumentElement.GetAttribute("slidecount"));
            Assert.Equal(3, conversion.Xml.SelectNodes("/presentation/slide").Count);
            Assert.Equal("720", conversion.Xml.DocumentElement.GetAttribute("slidewidth"));
            for (int i = 1; i <= 3; i++) Assert.True(File.Exists(pres + "\\Slide" + i + "\\Background.png"));
            Assert.True(File.Exists(pres + "\\Slide2\\Picture 3_4.png"));
            Assert.True(File.Exists(conversion.Folder + "\\media\\media.xml"));
            Assert.True(File.Exists(output + "\\PPT2XMLLog.txt"));
            Assert.Equal(3, conversion.Info.SelectNodes("/presentation/slides/slide").Count);
            Assert.Equal("Speaker notes for the first slide.", conversion.Info.SelectSingleNode("/presentation/slides/slide[@id='1']/slidenotes").InnerText);
            // thumbnails: "true" sizes for every slide, the others for slide 1 only
            using (Image thumb = Image.FromFile(new Uri(output + "\\Thumbnails\\slide1_120,90.jpg").LocalPath))
                Assert.Equal(new Size(120, 90), thumb.Size);
            Assert.True(File.Exists(output + "\\Thumbnails\\slide3_120,90.jpg"));
            Assert.True(File.Exists(output + "\\Thumbnails\\slide1_320,240.jpg"));
            Assert.False(File.Exists(output + "\\Thumbnails\\slide2_320,240.jpg"));
        }

        [Fact]
        public void EachShapeTypeIsWrittenAsItsOwnNode()
        {
            // Shape ids join the shape's name and a number with "_".
            Assert.Equal("text", Node("/presentation/slide[@id='1']/content/type[@id='Title 1_2']").Attributes["name"].Value);
            XmlNode picture = Node("/presentation/slide[@id='2']/content/type[@id='Picture 3_4']");
            Assert.Equal("image", picture.Attributes["name"].Value);
            Assert.True(File.Exists(picture.SelectSingleNode("path").InnerText));
            // A 2 by 3 table gives 6 cells. The left value is in the same units as slidewidth.
            XmlNode table = Node("/presentation/slide[@id='3']/content/type[@name='table']");
            Assert.Equal("2", table.Attributes["rows"].Value);
            Assert.Equal("3", table.Attributes["columns"].Value);
            Assert.Equal(6, table.SelectNodes("TableCells/row/cell").Count);
            Assert.Equal("Value", table.SelectSingleNode("TableCells/row[@id='1']/cell[@id='2']//run").InnerText);
            Assert.Equal("264", table.SelectSingleNode("TableCells/row[@id='1']/cell[@id='2']").Attributes["left"].Value);
        }

        [Fact]
        public void TextIsWrittenByParagraphLineAndRunWithBulletsAndLinks()
        {
            XmlNodeList paragraphs = conversion.Xml.SelectNodes("/presentation/slide[@id='1']/content/type[@id='Content Placeholder 2_3']/paragraph");
            Assert.Equal(3, paragraphs.Count);
            XmlNodeList runs = paragraphs[0].SelectNodes("lines/line/run");
            // The first paragraph splits into two runs where bold begins: only the second run's
            // prefix opens <b>, and its suffix closes it.
            Assert.Equal(2, runs.Count);
            Assert.Equal("First point, ", runs[0].InnerText);
            Assert.DoesNotContain("<b>", runs[0].Attributes["htmlprefix"].Value);
            Assert.EndsWith("<b>", runs[1].Attributes["htmlprefix"].Value);
            Assert.StartsWith("</b>", runs[1].Attributes["htmlsuffix"].Value);
            Assert.Contains("size='32'", runs[0].Attributes["htmlprefix"].Value);
            // bullets: the level's character, a second level with its own character and smaller font
            Assert.Equal("8226", paragraphs[0].SelectSingleNode("bullet").Attributes["bulletchar"].Value);
            Assert.Equal("none", paragraphs[0].SelectSingleNode("bullet").Attributes["bulletnumber"].Value);
            Assert.Equal("8211", paragraphs[2].SelectSingleNode("bullet").Attributes["bulletchar"].Value);
            Assert.Equal("28", paragraphs[2].SelectSingleNode("bullet").Attributes["bulletsize"].Value);
            // The second-level paragraph is indented further than the first.
            Assert.True(float.Parse(paragraphs[2].Attributes["left"].Value) > float.Parse(paragraphs[0].Attributes["left"].Value));
            // a title has no bullet; a linked run carries its address and the link colour
            Assert.Null(conversion.Xml.SelectSingleNode("/presentation/slide[@id='1']/content/type[@id='Title 1_2']/paragraph/bullet"));
            XmlNode link = paragraphs[2].SelectSingleNode("lines/line/run[@hlink]");
            Assert.Equal("http://www.example.com/", link.Attributes["hlink"].Value);
            Assert.Contains("#0000FF", link.Attributes["htmlprefix"].Value);
        }

        [Fact]
        public void EffectTypesTriggersAndTransitionsAreWritten()
        {
            XmlNodeList body = conversion.Xml.SelectNodes("/presentation/slide[@id='1']/content/type[@id='Content Placeholder 2_3']/paragraph/animation");
            Assert.Equal(3, body.Count);
            Assert.Equal("msoAnimEffectFly", body[0].SelectSingleNode("effecttype").InnerText);
            Assert.Equal("pageclick", body[0].SelectSingleNode("advancemode").InnerText);
            Assert.Equal("withprevious", body[2].SelectSingleNode("advancemode").InnerText);
            XmlNode spin = Node("/presentation/slide[@id='1']/content/type[@id='Title 1_2']/animation");
            Assert.Equal("msoAnimEffectSpin", spin.SelectSingleNode("effecttype").InnerText);
            Assert.Equal("afterprevious", spin.SelectSingleNode("advancemode").InnerText);
            // The spin amount is written as the effect parameter "amount".
            Assert.Equal("360", spin.SelectSingleNode("effectparams").Attributes["amount"].Value);
            XmlNodeList picture = conversion.Xml.SelectNodes("/presentation/slide[@id='2']/content/type[@id='Picture 3_4']/animation");
            Assert.Equal("msoAnimEffectCustom", picture[0].SelectSingleNode("effecttype").InnerText);
            Assert.NotNull(picture[0].SelectSingleNode("effectparams").Attributes["path"]);
            // exit is written as the text "true" or "false".
            Assert.Equal("false", picture[0].Attributes["exit"].Value);
            Assert.Equal("msoAnimEffectFade", picture[1].SelectSingleNode("effecttype").InnerText);
            Assert.Equal("true", picture[1].Attributes["exit"].Value);
            Assert.Equal("ppEffectFadeSmoothly", Node("/presentation/slide[@id='1']/transition").Attributes["name"].Value);
            XmlNode timed = Node("/presentation/slide[@id='2']/transition");
            Assert.Equal("ppEffectPushUp", timed.Attributes["name"].Value);
            // A timed advance is flagged "T" and its time is written as 3000.
            Assert.Equal("T", timed.Attributes["advanceontime"].Value);
            Assert.Equal("3000", timed.Attributes["advancetime"].Value);
            Assert.Equal("ppEffectNone", Node("/presentation/slide[@id='3']/transition").Attributes["name"].Value);
        }

        // A callout (whose adjustments the stand-in does not give, so the engine takes the shape's own box)
        // and a closed motion path on one slide: the conversion ends and writes the callout with its text
        [Fact]
        public void ACalloutAndAClosedMotionPathAreConverted()
        {
            string folder = NewFolder();
            string callout = "<p:sp><p:nvSpPr><p:cNvPr id=\"5\" name=\"Callout 4\"/><p:cNvSpPr/><p:nvPr/></p:nvSpPr><p:spPr><a:xfrm><a:off x=\"457200\" y=\"457200\"/>"
                + "<a:ext cx=\"1828800\" cy=\"914400\"/></a:xfrm><a:prstGeom prst=\"wedgeRectCallout\"><a:avLst/></a:prstGeom></p:spPr><p:txBody><a:bodyPr/><a:lstStyle/>"
                + "<a:p><a:r><a:rPr lang=\"en-US\"/><a:t>Look here</a:t></a:r></a:p></p:txBody></p:sp>";
            MainClass main = new MainClass();
            // Both the callout and the closed motion path go into slide 2. The callout is inserted
            // ahead of every picture element.
            main.PPTFilePath = SampleWithSlide2(folder + "\\callout.pptx", ClosedMotionPath[0], ClosedMotionPath[1], "<p:pic>", callout + "<p:pic>");
            main.OutputFolderPath = folder + "\\out";
            Directory.CreateDirectory(folder + "\\out");
            // The run is bounded to one minute, so a conversion that never ends fails the fact
            // instead of hanging the suite.
            Assert.True(Task.Run(() => main.ProcessPresentationSlides(null)).Wait(60000), "the conversion did not end");
            XmlDocument xml = Load(main.PPT2xmlFilePath);
            // The id follows the same name_number pattern, built from "Callout 4" and cNvPr id 5.
            Assert.Contains("Look here", xml.SelectSingleNode("/presentation/slide[@id='2']/content/type[@id='Callout 4_5']").InnerXml);
            Assert.NotNull(xml.SelectSingleNode("/presentation/slide[@id='2']/content/type[@id='Picture 3_4']/animation/effectparams/@path"));
        }

        [Fact]
        public void SlideToProcessConvertsOnlyTheChosenSlides()
        {
            string dir = NewFolder();
            File.Copy(Data("sample.pptx"), dir + "\\sample.pptx");
            MainClass main = new MainClass();
            main.PPTFilePath = dir + "\\sample.pptx";
            // Slide numbers are 1-based. slidecount reports the converted count while the slide
            // keeps its original id 3.
            main.SlideToProcess = new[] { 3 };
            main.ProcessSlideEvent += (n, message, total) => { };
            main.ProcessSlidesCompleteEvent += message => { };
            main.ProcessPresentationSlides(null);
            XmlDocument xml = Load(main.PPT2xmlFilePath);
            Assert.Equal("1", xml.DocumentElement.GetAttribute("slidecount"));
            Assert.Single(xml.SelectNodes("/presentation/slide"));
            Assert.Equal("3", xml.SelectSingleNode("/presentation/slide").Attributes["id"].Value);
        }

        [Fact]
        public void AMissingPresentationFailsWithTheEnginesMessage()
        {
            MainClass main = new MainClass();
            main.PPTFilePath = NewFolder() + "\\missing.pptx";
            main.ProcessSlideEvent += (n, message, total) => { };
            // With no completion handler attached, the failure surfaces as RensaLioException
            // carrying the engine's own message.
            RensaLioException error = Assert.Throws<RensaLioException>(() => main.ProcessPresentationSlides(null));
            Assert.Equal("Unable to open Presentation file.", error.CustomisedMessage);
        }

        [Fact]
        public void AddSlidesToPresentationInsertsTheRangeAtTheEnd()
        {
            string dir = NewFolder();
            File.Copy(Data("sample.pptx"), dir + "\\source.pptx");
            File.Copy(Data("sample.pptx"), dir + "\\target.pptx");
            // A range "2-3" appends two slides, giving 5. A single number appends one, giving 6.
            // Non-numeric text returns an empty string and appends nothing, which the final count
            // of 6 confirms.
            string added = new MainClass().AddSlidesToPresentation(dir + "\\source.pptx", "2-3", dir + "\\target.pptx");
            Assert.Equal("AGsdk259", added);
            Assert.Equal(5, SlidesInFile(dir + "\\target.pptx"));
            // a single slide number, and a range that is not a number
            Assert.Equal("AGsdk261", new MainClass().AddSlidesToPresentation(dir + "\\source.pptx", "1", dir + "\\target.pptx"));
            Assert.Equal(string.Empty, new MainClass().AddSlidesToPresentation(dir + "\\source.pptx", "two", dir + "\\target.pptx"));
            Assert.Equal(6, SlidesInFile(dir + "\\target.pptx"));
        }

        [Fact]
        public void RemoveSlidesFromPresentationDeletesTheSlideFromTheFile()
        {
            string dir = NewFolder();
            File.Copy(Data("sample.pptx"), dir + "\\sample.pptx");
            // The slide is removed by the identifier string. The remaining two keep their SlideIDs
            // 256 and 258, which shows nothing was renumbered.
            new MainClass().RemoveSlidesFromPresentation(dir + "\\sample.pptx", "AGsdk257");
            Presentation presentation = new ApplicationClass().Presentations.Open(dir + "\\sample.pptx");
            Assert.Equal(2, presentation.Slides.Count);
            Assert.Equal(new[] { 256, 258 }, new[] { presentation.Slides[1].SlideID, presentation.Slides[2].SlideID });
            presentation.Close();
            // a slide that is not there is reported
            Assert.ThrowsAny<Exception>(() => new MainClass().RemoveSlidesFromPresentation(dir + "\\sample.pptx", "AGsdk257"));
        }

        [Fact]
        public void GetLinkedFilesCopiesTheLinkedSoundsAndMoviesItFinds()
        {
            string dir = NewFolder();
            foreach (string name in new[] { "media.pptx", "sound.wav", "clip.avi" })
                File.Copy(Data("AG_APPTX07\\" + name), dir + "\\" + name);
            new ExtractLinkedMedia().GetLinkedFiles(dir + "\\media.pptx", dir + "\\linked");
            // Copied files are named from the slide, the linked file's name and a number.
            // media.xml lists each one's source path under LinkedFILES.
            Assert.True(File.Exists(dir + "\\linked\\Slide1_sound.wav4.wav"));
            Assert.True(File.Exists(dir + "\\linked\\Slide1_clip.avi5.avi"));
            XmlDocument media = Load(dir + "\\linked\\media.xml");
            Assert.EndsWith("sound.wav", media.SelectSingleNode("/presentation/LinkedFILES/Slide1_sound.wav4").InnerText);
            Assert.EndsWith("clip.avi", media.SelectSingleNode("/presentation/LinkedFILES/Slide1_clip.avi5").InnerText);

            // a linked file that is missing is left out
            string other = NewFolder();
            foreach (string name in new[] { "media.pptx", "sound.wav" })
                File.Copy(Data("AG_APPTX07\\" + name), other + "\\" + name);
            // Without clip.avi next to the presentation, only the sound is copied and listed.
            new ExtractLinkedMedia().GetLinkedFiles(other + "\\media.pptx", other + "\\linked");
            XmlNode files = Load(other + "\\linked\\media.xml").SelectSingleNode("/presentation/LinkedFILES");
            Assert.Single(files.ChildNodes);
            Assert.Equal("Slide1_sound.wav4", files.ChildNodes[0].Name);

            // extracted again from a new place into the same media folder, the new source is listed
            new ExtractLinkedMedia().GetLinkedFiles(other + "\\media.pptx", dir + "\\linked");
            Assert.StartsWith(other, Load(dir + "\\linked\\media.xml").SelectSingleNode("/presentation/LinkedFILES/Slide1_sound.wav4").InnerText);
        }

        [Fact]
        public void SlideThumbnailWritesTheSlidesNoLargerThanTheSlide()
        {
            string dir = NewFolder();
            File.Copy(Data("sample.pptx"), dir + "\\sample.pptx");
            Presentation presentation = new ApplicationClass().Presentations.Open(dir + "\\sample.pptx");
            Directory.CreateDirectory(dir + "\\thumbs");
            Hashtable names = new Hashtable();
            // The method is looked up by its exact name among non-public instance methods. The
            // shared names table collects each written file's name mapped to "width,height".
            MethodInfo create = typeof(SlideThumbnail).GetMethod("CtreateSlideThumbnailImages", BindingFlags.NonPublic | BindingFlags.Instance);
            create.Invoke(new SlideThumbnail(), new object[] { dir + "\\thumbs", presentation, new[] { 1, 3 }, 160, 120, names });
            create.Invoke(new SlideThumbnail(), new object[] { dir + "\\thumbs", presentation, new[] { 2 }, 1000, 750, names });
            presentation.Close();
            Assert.Equal("160,120", names["slide1_160,120.jpg"]);
            Assert.Equal("160,120", names["slide3_160,120.jpg"]);
            using (Image image = Image.FromFile(dir + "/thumbs/slide1_160,120.jpg"))
                Assert.Equal(new Size(160, 120), image.Size);
            using (Image image = Image.FromFile(dir + "/thumbs/slide2_1000,750.jpg"))
                Assert.Equal(new Size(720, 540), image.Size);
        }

        [Fact]
        public void SaveAsHTMLPublishesTheSlideAndReturnsItsFolder()
        {
            string dir = NewFolder();
            File.Copy(Data("sample.pptx"), dir + "\\sample.pptx");
            Presentation presentation = new ApplicationClass().Presentations.Open(dir + "\\sample.pptx");
            Type parserType = typeof(MainClass).Assembly.GetType("PRIRIRIO.PPT2XML.SlideHtmlParser");
            // SlideHtmlParser is not public, so it is found by name and created with its
            // non-public constructor.
            object parser = Activator.CreateInstance(parserType, true);
            MethodInfo save = parserType.GetMethod("SaveAsHTML", BindingFlags.NonPublic | BindingFlags.Instance);
            // Arguments are the page path, its name, the open presentation and slide number 2. The
            // returned folder is the page name with "_files" added.
            string folder = (string)save.Invoke(parser, new object[] { dir + "\\html\\preview.htm", "preview", presentation, 2 });
            presentation.Close();
            Assert.Equal(dir + "\\html\\preview_files", folder);
            Assert.True(File.Exists(dir + "\\html\\preview.htm"));
            string slide = File.ReadAllText(folder + "\\slide0002.htm");
            Assert.Contains("v:shapes=\"Picture_x0020_3\"", slide);
            // the picture the slide shows is read back through the page
            MethodInfo gif = parserType.GetMethod("GetPictureGif", BindingFlags.NonPublic | BindingFlags.Instance, null,
                new[] { typeof(string), typeof(string), typeof(int), typeof(string), typeof(string), typeof(int) }, null);
            Assert.Equal(string.Empty, gif.Invoke(parser, new object[] { folder, "Slide2", 1, dir, "Picture 3", 4 }));
        }
    }
}
