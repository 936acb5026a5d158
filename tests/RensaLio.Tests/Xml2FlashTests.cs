/*
 * Tests the XML-to-Flash converter end to end, and its animation writer on its own. The ParseXML
 * tests copy a sample PPT2XML.xml into a fresh temp folder and set the frame rate, backup, timing
 * and output options before calling InitializeXML. They then check the written SWF headers, the
 * slide events, PresentationInfo.xml and the kept MML. The AnimationMML tests pass hand-built
 * attribute and position tables to CreateAnimationMML, and to CreateSubAnimation for effects
 * tweened together, then read the per-frame tags gathered in a SortedList keyed by frame number.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using PRIRIRIO.Xml2Flash;
using WelteVan.APException;
using Xunit;

namespace RensaLio.Tests
{
    public class Xml2FlashTests
    {
        // A PPT2XML.xml laid out as the 2007 engine writes it: slide 1 has a title flying in on a click
        // (0-500 ms) and a picture fading out with a spin on the next click (500-1500 ms); slide 2
        // has no animations and advances after 2 s.
        static string CopyPresentation(string dir)
        {
            // The Slide1 subfolder is made up front; the tests that set Backup read the kept
            // Slide1.mml from it.
            Directory.CreateDirectory(Path.Combine(dir, "Slide1"));
            string ppt2xml = Path.Combine(dir, "PPT2XML.xml");
            // The source path is relative, so it resolves against the test run's working
            // directory, where the Data folder must be deployed.
            File.Copy(Path.Combine("Data", "Xml2Flash", "PPT2XML.xml"), ppt2xml);
            return ppt2xml;
        }

        static string NewFolder()
        {
            // A random name gives each test its own folder, so parallel tests never share output
            // files.
            string dir = Path.Combine(Path.GetTempPath(), "x2f_" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        // Frame count, frame rate, stage size (twips) and background colour of a SWF header.
        static int[] ReadSwf(string path)
        {
            byte[] swf = File.ReadAllBytes(path);
            // "FWS" marks an uncompressed SWF, so the header fields can be read straight from the
            // bytes; the little-endian length at byte 4 must equal the real file size.
            Assert.Equal("FWS", Encoding.ASCII.GetString(swf, 0, 3));
            Assert.Equal(swf.Length, BitConverter.ToInt32(swf, 4));
            // The top five bits of byte 8 give the bit width of each of the four stage-rectangle
            // fields that follow.
            int bits = swf[8] >> 3;
            long rect = 0;
            // Rounds the 5-bit width plus four fields up to whole bytes, e.g. 12-bit fields give
            // 53 bits, so (53 + 7) / 8 = 7 bytes.
            int rectBytes = (5 + 4 * bits + 7) / 8;
            for (int i = 0; i < rectBytes; i++) rect = (rect << 8) | swf[8 + i];
            // Field n is counted after the 5-bit width in the order Xmin, Xmax, Ymin, Ymax; the
            // shift drops the later fields and the padding, and the mask keeps n's bits.
            Func<int, int> field = n => (int)((rect >> (rectBytes * 8 - 5 - (n + 1) * bits)) & ((1L << bits) - 1));
            int offset = 8 + rectBytes;
            // The frame rate is 8.8 fixed point stored little-endian, so the whole part is the
            // second byte and the fractional byte is ignored.
            int rate = swf[offset + 1];
            int frames = BitConverter.ToUInt16(swf, offset + 2);
            int tag = BitConverter.ToUInt16(swf, offset + 4);
            // The first tag must be SetBackgroundColor (code 9, the top 10 bits of a short
            // header), so its RGB bytes start right after the 2-byte header.
            Assert.Equal(9, tag >> 6);
            int colour = (swf[offset + 6] << 16) | (swf[offset + 7] << 8) | swf[offset + 8];
            // Xmax and Ymax are the stage size in twips: 14400 x 10800 is 720 x 540 pixels at 20
            // twips per pixel.
            return new int[] { frames, rate, field(1), field(3), colour };
        }

        [Fact]
        public void ParseXMLWritesASwfPerSlideAndTheSlidesInformation()
        {
            string dir = NewFolder();
            string ppt2xml = CopyPresentation(dir);
            List<ProcessSlideEventArgs> events = new List<ProcessSlideEventArgs>();
            ParseXML parser = new ParseXML();
            // Collects each slide's event arguments in the order the slides are processed.
            parser.SlideProcessedEvent += new ParseXML.SlideProcessed((sender, e) => events.Add(e));
            parser.SetFrameRate = 20;
            parser.Backup = true;
            parser.OutputLocation = Path.Combine(dir, "out");
            parser.InitializeXML(ppt2xml);

            // 1500 ms of effects at 20 frames a second after the opening frame: frames 0..31; slide 2 lasts its 2 s
            Assert.Equal(new int[] { 32, 20, 14400, 10800, 0x0080FF }, ReadSwf(Path.Combine(dir, "out", "Slide1.swf")));
            // Slide 2 has no effects, so its 2 s at 20 fps gives 40 frames, and it has a white
            // background.
            Assert.Equal(new int[] { 40, 20, 14400, 10800, 0xFFFFFF }, ReadSwf(Path.Combine(dir, "out", "Slide2.swf")));
            Assert.Equal(2, events.Count);
            Assert.Equal(new[] { 1, 2 }, new[] { events[0].PresentSlide, events[1].PresentSlide });
            // The frame counts reported in the events match the frame counts in the SWF headers.
            Assert.Equal(new[] { 32, 40 }, new[] { events[0].FramesInCurrentSlide, events[1].FramesInCurrentSlide });
            Assert.Equal(2, events[1].TotalSlides);

            XmlDocument info = new XmlDocument();
            info.Load(Path.Combine(dir, "out", "PresentationInfo.xml"));
            XmlNode slide = info.SelectSingleNode("presentation/slides/slide[@id='1']");
            Assert.Equal("Slide1.swf", slide.SelectSingleNode("fileurl").InnerText);
            // The total frames recorded in PresentationInfo.xml agree with the SWF header's 32.
            Assert.Equal("32", slide.SelectSingleNode("totalframes").InnerText);
            // the two clicks start the frames 1 and 11: frame 0 keys the slide itself in the slides XML
            XmlNodeList clicks = slide.SelectNodes("animations/animation");
            Assert.Equal("1", clicks[0].Attributes["frame"].Value);
            Assert.Equal("11", clicks[1].Attributes["frame"].Value);

            // the MML kept with the slide: the title waits hidden for its entrance, the movie stops
            // on its opening frame, before the second click and at the end
            string mml = File.ReadAllText(Path.Combine(dir, "Slide1", "Slide1.mml"));
            // The strings must match exactly, including spacing and the space before '>'.
            Assert.Contains("<MovieClip id=\"Clip_10\" instance=\"clip_10\" pos=\"54,40\" depth=\"10\" angle=\"0\" alpha=\"0\" >", mml);
            Assert.Contains("<MovieClip id=\"Clip_20\" instance=\"clip_20\" pos=\"100,150\" depth=\"20\" angle=\"0\" alpha=\"100\" >", mml);
            // Splitting on "<frame>" leaves the text before the first frame in element 0, so
            // element k holds frame k-1: 1 is frame 0, 11 is frame 10 just before the click at
            // frame 11, 12 is frame 11 itself, and 32 is the last frame, 31.
            string[] frames = mml.Split(new[] { "<frame>" }, StringSplitOptions.None);
            Assert.Contains("stop();", frames[1]);
            Assert.Contains("stop();", frames[11]);
            Assert.DoesNotContain("stop();", frames[12]);
            Assert.Contains("stop();", frames[32]);
        }

        [Theory]
        [InlineData(true, 40)]
        [InlineData(false, 1)]
        public void RehearsedTimingsSetTheSlideLength(bool rehearsed, int frames)
        {
            string dir = NewFolder();
            string ppt2xml = CopyPresentation(dir);
            ParseXML parser = new ParseXML();
            parser.SetFrameRate = 20;
            parser.ReheasredTimings = rehearsed;
            // Output goes straight into the temp folder, so Slide2.swf is read from there.
            parser.OutputLocation = dir;
            parser.InitializeXML(ppt2xml);
            Assert.Equal(frames, ReadSwf(Path.Combine(dir, "Slide2.swf"))[0]);
        }

        [Fact]
        public void DemoVersionKeepsTheWatermark()
        {
            string dir = NewFolder();
            string ppt2xml = CopyPresentation(dir);
            ParseXML parser = new ParseXML();
            parser.DemoVersion = true;
            // Backup keeps the MML so the watermark clip can be looked for in it.
            parser.Backup = true;
            parser.OutputLocation = dir;
            parser.InitializeXML(ppt2xml);
            Assert.Contains("id=\"WaterMark\"", File.ReadAllText(Path.Combine(dir, "Slide1", "Slide1.mml")));
        }

        [Fact]
        public void AMissingPPT2XMLIsLoggedAndRaised()
        {
            string dir = NewFolder();
            ParseXML parser = new ParseXML();
            parser.LogFilePath = Path.Combine(dir, "log.txt");
            parser.OutputLocation = dir;
            // No presentation is copied, so the input file is absent; the failure surfaces as
            // RensaLioException and is logged under the method's tag.
            Assert.Throws<RensaLioException>(() => parser.InitializeXML(Path.Combine(dir, "PPT2XML.xml")));
            Assert.Contains("XML2Flash_InitializeXML", File.ReadAllText(Path.Combine(dir, "log.txt")));
        }

        /// <summary>
        /// Clip geometry as strings, as the writer reads it: a 200 x 100 box at left 100, top 50,
        /// unrotated.
        /// </summary>
        static Hashtable Position()
        {
            Hashtable clipPos = new Hashtable();
            clipPos.Add("clipid", "Clip_10");
            clipPos.Add("left", "100");
            clipPos.Add("top", "50");
            clipPos.Add("width", "200");
            clipPos.Add("height", "100");
            clipPos.Add("angle", "0");
            clipPos.Add("type", "image");
            return clipPos;
        }

        static Hashtable Attributes(bool exit, string amount, string path)
        {
            Hashtable attributeValue = new Hashtable();
            // bool.ToString gives "True" or "False".
            attributeValue.Add("isexit", exit.ToString());
            attributeValue.Add("amount", amount);
            attributeValue.Add("direction", "");
            // Only motion-path effects get a "path" entry.
            if (path != null)
                attributeValue.Add("path", path);
            return attributeValue;
        }

        // Each effect over the frames 5 to 10 writes one tag set per frame 5..9, moving from
        // its first to its last value.
        [Theory]
        [InlineData("msoAnimEffectFade", false, "0", null, "alpha=\"20\"", "alpha=\"100\"")]
        [InlineData("msoAnimEffectFade", true, "0", null, "alpha=\"80\"", "alpha=\"0\"")]
        [InlineData("msoAnimEffectSpin", false, "360", null, "angle=\"72\"", "angle=\"360\"")]
        [InlineData("msoAnimEffectPathDown", false, "0", "M=0,0;:L=0,1.875;E", "pos=\"200,127\"", "pos=\"200,235\"")]
        [InlineData("msoAnimEffectNoSuchEffect", false, "0", null, "alpha=\"20\"", "alpha=\"100\"")]
        public void EffectsWriteTheirFramesAndTags(string effect, bool exit, string amount, string path, string first, string last)
        {
            AnimationMML animationMML = new AnimationMML();
            SortedList objectMomentFrame = new SortedList();
            // Start frame 5 and end frame 10; with the last three flags false, each frame's tags
            // go straight into objectMomentFrame.
            animationMML.CreateAnimationMML(5, 10, 10, effect, new StringBuilder(), Attributes(exit, amount, path), Position(), objectMomentFrame, false, false, false);

            // Frames 5..9 are written and end frame 10 is not, so effects step in fifths: fade in
            // gives 20 to 100, fade out 80 to 0, spin 72 to 360, and the path moves y by 27 a
            // frame from 127 to 235 with x held at 200. The unknown effect name gives the same
            // output as fade in.
            Assert.Equal(new object[] { 5, 6, 7, 8, 9 }, new ArrayList(objectMomentFrame.Keys).ToArray());
            Assert.Contains(first, objectMomentFrame[5].ToString());
            Assert.Contains(last, objectMomentFrame[9].ToString());
            Assert.Contains("<Place id=\"Clip_10\"", objectMomentFrame[7].ToString());
        }

        [Fact]
        public void EffectsOnOneObjectAreTweenedTogether()
        {
            AnimationMML animationMML = new AnimationMML();
            SortedList objectMomentFrame = new SortedList();
            Hashtable fade = Attributes(true, "0", null);
            // With these flags the effects are only recorded for tweening, so no frames are
            // written yet.
            animationMML.CreateAnimationMML(5, 10, 10, "msoAnimEffectFade", new StringBuilder(), fade, Position(), objectMomentFrame, true, false, true);
            animationMML.CreateAnimationMML(5, 10, 10, "msoAnimEffectSpin", new StringBuilder(), Attributes(false, "360", null), Position(), objectMomentFrame, true, false, true);
            Assert.Empty(objectMomentFrame);

            // One call merges both recorded effects into shared frames; the tags here use the
            // spaced "name = value" form.
            animationMML.CreateSubAnimation(5, 10, 10, fade, Position(), objectMomentFrame);
            Assert.Equal(new object[] { 5, 6, 7, 8, 9 }, new ArrayList(objectMomentFrame.Keys).ToArray());
            string firstFrame = objectMomentFrame[5].ToString();
            Assert.Contains("alpha = \"80\"", firstFrame);
            Assert.Contains("angle = \"72\"", firstFrame);
            string lastFrame = objectMomentFrame[9].ToString();
            Assert.Contains("alpha = \"0\"", lastFrame);
            Assert.Contains("angle = \"360\"", lastFrame);

            // an exit zoom tweened with another effect hides the object at its end
            AnimationMML zoomMML = new AnimationMML();
            SortedList zoomFrames = new SortedList();
            Hashtable zoom = Attributes(true, "0", null);
            zoom["direction"] = "msoAnimDirectionIn";
            // Frames 0 to 5 yield frames 0..4.
            zoomMML.CreateAnimationMML(0, 5, 10, "msoAnimEffectZoom", new StringBuilder(), zoom, Position(), zoomFrames, true, false, true);
            zoomMML.CreateSubAnimation(0, 5, 10, zoom, Position(), zoomFrames);
            Assert.Equal(new object[] { 0, 1, 2, 3, 4 }, new ArrayList(zoomFrames.Keys).ToArray());
            // The exit zoom's hiding alpha appears only on the last written frame, 4, not before
            // it.
            Assert.DoesNotContain("alpha = \"0\"", zoomFrames[3].ToString());
            Assert.Contains("alpha = \"0\"", zoomFrames[4].ToString());
        }
    }
}
