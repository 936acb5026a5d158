/*
 * Tests the conversion of the XP engine's slide XML into one SWF per slide, plus the slide, shape,
 * timing and MML pieces behind it. PrepareSlides builds a folder of its own with the data XML and
 * the small images it names, ShapeXml hands single shape nodes to the parsers, and SwfFrameCount
 * reads a frame count from an SWF header. ConvertAsPPT2FlashDoes loads the converter by
 * reflection, binds OnSlideProcessed so each processed slide lands in slideEvents, sets its
 * properties and then calls InitializeXML. The end-to-end tests compare those events with the SWF
 * files and the clicks XML. The other tests set static fields such as frameRate and ClipName
 * before calling the parsers and emitters directly.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using WelteVan.CM.Rebuild.Flash;
using WelteVan.CM.Rebuild.Flash.PPT2XMLXP;
using Xunit;

namespace RensaLio.Tests
{
    // 007 (AG_APXTFXP.dll): parseXML turns the XP engine's PPT2XML.xml into slide SWFs. Data/XP/PPT2XML.xml
    // is a small file in the XP engine's layout (paths @DIR@) for the rules the slides rest on.
    [Collection("PowerPoint")]
    public class RebuildFlashTests
    {
        /// <summary>
        /// Reads the data file copied beside the test assembly; both ShapeXml and PrepareSlides
        /// start from this text.
        /// </summary>
        static string DataXml()
        {
            return File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "XP", "PPT2XML.xml"));
        }

        // The PPT2XML.xml of the XP engine (Data/XP) with its images, in a folder of its own
        static string PrepareSlides()
        {
            // A GUID-named folder keeps each run's slides, images and output apart from every
            // other run.
            string dir = Path.Combine(Path.GetTempPath(), "rebuildflash_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // Every @DIR@ in the data becomes this folder, so the image paths the XML names
            // resolve to the files written below.
            File.WriteAllText(Path.Combine(dir, "PPT2XML.xml"), DataXml().Replace("@DIR@", dir));
            // Each file is an 8×8 blank bitmap, saved as JPEG or PNG according to the extension of
            // the name the XML refers to.
            foreach (string image in new string[] { "imgSlide1.jpg", "imgSlide2.jpg", "imgRectangle 2.png", "imgPicture 3.png", "imgTable 1.png", "audio1.png" })
                using (Bitmap bitmap = new Bitmap(8, 8))
                    bitmap.Save(Path.Combine(dir, image), image.EndsWith(".jpg") ? ImageFormat.Jpeg : ImageFormat.Png);
            return dir;
        }

        // A shape of the data file, as the slide parsers get it
        static string ShapeXml(int slide, string name)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(DataXml());
            // The XPath picks the type node by slide index and shape name; OuterXml passes the
            // element with its own tag, as the parsers expect. When nothing matches,
            // SelectSingleNode returns null and this line throws.
            return doc.SelectSingleNode("//slide[@index='" + slide + "']/content/type[@name='" + name + "']").OuterXml;
        }

        static ExtraTags Tags()
        {
            ExtraTags tags = new ExtraTags();
            // The parsers read numbers with this separator, and the data and expected values here
            // use a dot.
            tags.SetDecimalSep = ".";
            return tags;
        }

        /// <summary>
        /// Reads the frame count of an uncompressed SWF: signature, version and file length fill
        /// bytes 0–7, the stage rectangle starts at byte 8, and the frame rate and frame count
        /// follow it.
        /// </summary>
        static int SwfFrameCount(string swfPath)
        {
            byte[] swf = File.ReadAllBytes(swfPath);
            // Only an uncompressed file ("FWS") has its header readable in place; any other
            // signature fails here.
            Assert.Equal("FWS", Encoding.ASCII.GetString(swf, 0, 3));
            // The top 5 bits of the rectangle give the bit width of each of its four coordinates.
            int nBits = swf[8] >> 3;
            // Rounds 5 + 4·nBits bits up to whole bytes: with nBits 15 that is 65 bits, so 9
            // bytes.
            int rectBytes = (5 + 4 * nBits + 7) / 8;
            // Skips the two-byte frame rate and reads the little-endian frame count; with a 9-byte
            // rectangle that is bytes 19 and 20.
            return swf[8 + rectBytes + 2] | (swf[8 + rectBytes + 3] << 8);
        }

        /// <summary>
        /// One int[3] per raised slide event (slide number, total slides, frames in the slide), in
        /// the order raised; xUnit builds a new test instance for each test, so the list starts
        /// empty every time.
        /// </summary>
        ArrayList slideEvents = new ArrayList();

        // the handler PPT2Flash binds to SlideProcessedEvent
        void OnSlideProcessed(object sender, object e)
        {
            // The event's argument type comes from the reflection-loaded assembly, so its
            // properties are read by name and converted to int.
            Type eventType = e.GetType();
            slideEvents.Add(new int[] {
                Convert.ToInt32(eventType.GetProperty("PresentSlide").GetValue(e, null)),
                Convert.ToInt32(eventType.GetProperty("TotalSlides").GetValue(e, null)),
                Convert.ToInt32(eventType.GetProperty("FramesInCurrentSlide").GetValue(e, null)) });
        }

        // parseXML as PPT2Flash.ProcessPowerPointXP makes it: AG_APXTFXP.dll from the install folder, by reflection
        object ConvertAsPPT2FlashDoes(string xmlPath, string clicksXml)
        {
            Assembly assembly = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AG_APXTFXP.dll"));
            Type type = assembly.GetType("WelteVan.CM.Rebuild.Flash.parseXML");
            object converter = Activator.CreateInstance(type);
            EventInfo slideEvent = type.GetEvent("SlideProcessedEvent");
            // Binding by method name works because OnSlideProcessed takes object parameters, which
            // accept the event's argument types.
            slideEvent.AddEventHandler(converter, Delegate.CreateDelegate(slideEvent.EventHandlerType, this, "OnSlideProcessed"));
            // The frame arithmetic in the tests (3 s gives 60 frames) rests on this rate of 20.
            type.GetProperty("SetFrameRate").SetValue(converter, 20, null);
            type.GetProperty("AddNarrations").SetValue(converter, true, null);
            type.GetProperty("ReheasredTimings").SetValue(converter, true, null);
            type.GetProperty("SetImageQuality").SetValue(converter, 100, null);
            type.GetProperty("UseRelativePathForSlides").SetValue(converter, true, null);
            type.GetProperty("AddPPT2FlashSDKWaterMark").SetValue(converter, false, null);
            // The log file is named after the clicks file, so it lands in the same test folder.
            type.GetProperty("LogFilePath").SetValue(converter, clicksXml + ".log", null);
            type.GetProperty("WriteClicksXML").SetValue(converter, true, null);
            type.GetProperty("ClicksXMLFile").SetValue(converter, clicksXml, null);
            type.GetProperty("IsCallFromXP").SetValue(converter, true, null);
            type.GetProperty("SetAudioQualitySettings").SetValue(converter, 2, null);
            // InitializeXML goes last: once it returns, the tests expect the SWFs, the clicks XML
            // and the slide events, so every setting above must already be in place.
            type.GetMethod("InitializeXML").Invoke(converter, new object[] { xmlPath, false, false, 0, 0, null });
            return converter;
        }

        [Fact]
        public void SampleConvertedByTheXPEngineBecomesOneSwfPerSlide()
        {
            string dir = Path.Combine(Path.GetTempPath(), "rebuildflash_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // The sample deck is copied under a .ppt name, and the engine is pointed at that copy.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "sample.pptx"), Path.Combine(dir, "Sample.ppt"));
            PPT2XMLConversion engine = new PPT2XMLConversion();
            engine.slideChangeEvent += (sender, e) => { };
            engine.PPTFilePath = dir + "\\Sample.ppt";
            engine.PPT2XMLPath = dir;
            engine.ConvertPPT2XML(false);
            // After conversion, PPT2XMLPath is read back as the written XML file, and the slide
            // SWFs are looked for in its folder.
            string xmlPath = engine.PPT2XMLPath;
            string slidesDir = Path.GetDirectoryName(Path.GetFullPath(xmlPath));

            ConvertAsPPT2FlashDoes(xmlPath, Path.Combine(dir, "Slides.Xml"));

            Assert.Equal(3, slideEvents.Count);
            XmlDocument clicks = new XmlDocument();
            clicks.Load(Path.Combine(dir, "Slides.Xml"));
            // Entries at frame 0 are one per slide, in slide order; entries at other frames are
            // click stops inside a slide.
            XmlNodeList slides = clicks.SelectNodes("/root/slide[@frame='0']");
            Assert.Equal(3, slides.Count);
            for (int i = 0; i < 3; i++)
            {
                int[] e = (int[])slideEvents[i];
                Assert.Equal(i + 1, e[0]);
                Assert.Equal(3, e[1]);
                // the slide MML opens a frame with the objects, one per slide frame, and a last one that stops
                Assert.Equal(e[2] + 3, SwfFrameCount(Path.Combine(slidesDir, "slide" + (i + 1) + ".swf")));
                Assert.Equal("slide" + (i + 1) + ".swf", slides[i].Attributes["path"].Value);
                // With slide 2's 60 frames, the SWF holds 63 frames and totalframes reads "64".
                Assert.Equal((e[2] + 4).ToString(), slides[i].Attributes["totalframes"].Value);
            }
            // slide 1 ends with its last bullet flying in (3 s), slide 2 lasts its rehearsed 3 s; slide 3 has no animation
            Assert.Equal(61, ((int[])slideEvents[0])[2]);
            Assert.Equal(60, ((int[])slideEvents[1])[2]);
            Assert.Equal(20, ((int[])slideEvents[2])[2]);
            // slide 1 waits for a click before each of its bullets
            Assert.True(clicks.SelectNodes("/root/slide[@frame!='0' and @path='slide1.swf']").Count >= 2);
        }

        [Fact]
        public void RehearsedSlideLengthTransitionSoundAndNarration()
        {
            string dir = PrepareSlides();
            ConvertAsPPT2FlashDoes(Path.Combine(dir, "PPT2XML.xml"), Path.Combine(dir, "Slides.Xml"));

            // slide 1 ends with its exit fade (1.5 s); slide 2 lasts its rehearsed 2.5 s, longer than
            // its motion path (2 s): 20 frames a second, animations from frame 1
            Assert.Equal(new int[] { 1, 2, 31 }, (int[])slideEvents[0]);
            Assert.Equal(new int[] { 2, 2, 50 }, (int[])slideEvents[1]);
            // The same rule as the sample test: the slide's frames plus 3.
            Assert.Equal(50 + 3, SwfFrameCount(Path.Combine(dir, "slide2.swf")));
            // the sound of slide 1's transition is a clip of its own
            Assert.True(File.Exists(Path.Combine(dir, "chime.swf")));

            XmlDocument clicks = new XmlDocument();
            clicks.Load(Path.Combine(dir, "Slides.Xml"));
            XmlNodeList slides = clicks.SelectNodes("/root/slide[@frame='0']");
            Assert.Equal("Fade,0.75", slides[0].Attributes["transition"].Value);
            Assert.Equal("BlindsHorizontal,1", slides[1].Attributes["transition"].Value);
            // both slides wait for a click before their first animation
            Assert.Equal(2, clicks.SelectNodes("/root/slide[@frame='2']").Count);
        }

        [Fact]
        public void TextShapeLinesBulletsAndBackground()
        {
            // The parser adds to this list through ref: keys are timing indices, and each value is
            // an ArrayList of "trigger,number,number,number" strings.
            SortedList timings = new SortedList();
            TextBackGround text = new TextBackGround().parseTextBackGround(ShapeXml(1, "text"), ref timings, false, Tags());

            Assert.Equal(2, text.LinesOfTextInTxtBackGround.Length);
            TextBox title = text.LinesOfTextInTxtBackGround[0];
            TextBox point = text.LinesOfTextInTxtBackGround[1];
            // the XP engine writes bullet="F" for a line without bullet
            Assert.False(title.HasBullet);
            Assert.Contains("Welcome", title.CharactersInfo[0].Text);
            Assert.True(point.HasBullet);
            Assert.Equal(8226, point.BulletDetails.BulletChar);
            Assert.Equal(20, point.BulletDetails.BulletSize);
            Assert.Contains("#FF0000", point.BulletDetails.BulletHTMLText);
            Assert.Equal(43.2, point.BulletDetails.BulletPosition.Left, 3);
            Assert.Equal("msoAnimEffectFly", point.AnimationsOnTextLine[0].EffectType);
            Assert.True(point.AnimationsOnTextLine[0].AdvanceOnClick);
            Assert.False(point.AnimationsOnTextLine[0].IsVisible);
            Assert.Null(title.AnimationsOnTextLine);

            Assert.EndsWith("imgRectangle 2.png", text.TextBackGroundAsImagePath);
            Assert.Equal(648, text.PosClip.Width);
            Assert.Equal(40, text.PosMovieClip.Top);
            // The bullet's click-started fly-in is the entry under key 1.
            Assert.Equal("pageclick,0,500,500", ((ArrayList)timings[1])[0]);
        }

        [Fact]
        public void ImageWithExitAnimationAndAfterEffects()
        {
            SortedList timings = new SortedList();
            ImageObject image = new ImageObject().parseImageXml(ShapeXml(1, "image"), ref timings, false, Tags());
            Assert.Equal(100, image.PositionImage.Left);
            Assert.Equal(150, image.PositionImage.Height);
            Assert.EndsWith("imgPicture 3.png", image.ImagePath);
            AnimationProperties exit = image.AnimationOnImage[0];
            Assert.True(exit.IsExit);
            Assert.Equal(1500, exit.EndTime);
            // The image's after-previous exit is stored under key 2, after the text line's entry
            // under key 1 in the same data.
            Assert.Equal("afterprevious,500,1000,1500", ((ArrayList)timings[2])[0]);

            // the dim after-effect of the bullet line: its dim color is applied to a shape clip
            SortedList textTimings = new SortedList();
            TextBackGround text = new TextBackGround().parseTextBackGround(ShapeXml(1, "text"), ref textTimings, false, Tags());
            AnimationProperties fly = text.LinesOfTextInTxtBackGround[1].AnimationsOnTextLine[0];
            Assert.Equal("msoAnimAfterEffectDim", fly.SetAfterEffectObject.AfterEffectInfo);
            Assert.Equal("128128128", fly.GetAfterEffectParamsValue.DimColor);
            Assert.Equal("msoAnimDirectionLeft", fly.GetAfterEffectParamsValue.Direction);
            // afterEffectMML finds the shape clip by ClipName + "Clip_" + depth, which is why the
            // entry below is keyed "tClip_3" for depth 3.
            animationsMML.ClipName = "t";
            Hashtable clips = new Hashtable();
            clips.Add("tClip_3", "<MovieClip id=\"tClip_3\" alpha=\"0\"><Image src=\"a.png\" /><Text><font color='#000000'>x</font></Text></MovieClip>");
            // The result starts by removing the clip at depth 3 and puts it back with its text
            // recolored.
            string dimmed = animationsMML.afterEffectMML(fly, clips, 3, true, false).ToString();
            Assert.StartsWith("<Remove depth=\"3\" />", dimmed);
            // The dim color "128128128" holds three three-digit channels; each 128 is 0x80, giving
            // #808080.
            Assert.Contains("color='#808080'", dimmed);
            // With the two flags swapped, the clip is placed again at depth 3 with alpha 0.
            string hidden = animationsMML.afterEffectMML(fly, clips, 3, false, true).ToString();
            Assert.Contains("alpha=\"0\" depth=\"3\"", hidden);
        }

        [Fact]
        public void TableCellsTextAndAnimation()
        {
            SortedList timings = new SortedList();
            TableObject table = new TableObject().parseTableXML(ShapeXml(2, "table"), ref timings, false, Tags());
            Assert.EndsWith("imgTable 1.png", table.TableImageAsBkg);
            Assert.Equal(200, table.TablePosition.Width);
            // The table in the data has one row of two cells; the second cell has no text, so its
            // TextInLine is null.
            Assert.Single(table.RowInformation);
            Assert.Equal(2, table.RowInformation[0].Length);
            TableCellInfo cell = table.RowInformation[0][0];
            Assert.Equal("#FFFF00", cell.fillColorCell);
            Assert.Equal(100, cell.cellPosition.Width);
            Assert.Contains("Q1", cell.TextInLine[0].CharactersInfo[0].Text);
            Assert.Null(table.RowInformation[0][1].TextInLine);
            Assert.Equal("msoAnimEffectPath5PointStar", table.AnimationsOnTable[0].EffectType);
            Assert.StartsWith("M=0,0", table.AnimationsOnTable[0].GetAfterEffectParamsValue.MotionPath);
            // Only the table's star path animation adds a timing entry.
            Assert.Single(timings);
        }

        [Fact]
        public void AudioStartsWithItsPlayAnimation()
        {
            // frameRate is static and shared by every test in the assembly, so each test that
            // depends on it sets it first.
            ExtraFunctions.frameRate = 20;
            ExtraTags tags = Tags();
            tags.ScrAdjX = 10;
            AudioObject audio = new AudioObject().parseAudioXml(ShapeXml(2, "audio"), "adpcm(low)", tags);
            Assert.Equal(40, audio.AudioFrames);
            Assert.EndsWith("audio1.wav", audio.AudioFilePath);
            Assert.EndsWith("audio1.png", audio.AudioImageFilePath);
            Assert.Equal("adpcm(low)", audio.AudioQty);
            Assert.Equal(610, audio.audioObjPosition.Left);
        }

        [Fact]
        public void TransitionSettings()
        {
            Transition fade = new Transition().parseTransitionXml("<transition advanceonclick=\"T\" advanceontime=\"T\" advancetime=\"3000\" speed=\"ppTransitionSpeedFast\" name=\"ppEffectFade\" />", "One");
            // A fast fade comes out as "Fade,0.5"; ppEffectNone comes out as an empty string.
            Assert.Equal("Fade,0.5", fade.TransitionSettings);
            Assert.True(fade.AdvanceOnTime);
            Assert.Equal(3000, fade.AdvanceTime);
            Transition none = new Transition().parseTransitionXml("<transition advanceonclick=\"T\" advanceontime=\"F\" advancetime=\"0\" speed=\"ppTransitionSpeedMedium\" name=\"ppEffectNone\" />", "Two");
            Assert.Equal("", none.TransitionSettings);
            Assert.False(none.AdvanceOnTime);
        }

        [Fact]
        public void TimingsBecomeFramesAndAreRecomputedPerShape()
        {
            // The frame numbers below are worked at 20 frames a second.
            ExtraFunctions.frameRate = 20;
            ExtraFunctions functions = new ExtraFunctions();
            Hashtable flat = new Hashtable();
            ArrayList click = new ArrayList();
            click.Add("pageclick,0,500,500");
            flat.Add(1, functions.GetCorrectedTimings(click, ref flat, "."));
            // 500 ms is 10 frames, so a click effect starting at frame 1 ends at 11.
            Assert.Equal("pageclick,1,11", ((ArrayList)flat[1])[0]);

            // a later shape animated with the previous one: the index is worked out again and
            // the caller adds it again to the slide's timings
            click.Add("withprevious,0,1000,1000");
            ArrayList again = functions.GetCorrectedTimings(click, ref flat, ".");
            flat.Add(1, again);
            // 1000 ms is 20 frames, so the with-previous effect runs from frame 1 to 21.
            Assert.Equal("withprevious,1,21", again[1]);

            ArrayList tooShort = new ArrayList();
            tooShort.Add("afterprevious,500,10,500");
            // A 10 ms effect still comes out one frame long, from frame 11 to 12.
            Assert.Equal("afterprevious,11,12", functions.GetCorrectedTimings(tooShort, ref flat, ".")[0]);
        }

        /// <summary>
        /// Builds an animation on a 200×100 box at (100, 50), whose centre is (200, 100), with a
        /// blank sound name and the given motion path (null for effects without a path).
        /// </summary>
        static AnimationProperties Animation(string effect, bool exit, string path)
        {
            AnimationProperties animation = new AnimationProperties();
            PositionObjects position = new PositionObjects();
            position.Left = 100; position.Top = 50; position.Width = 200; position.Height = 100;
            animation.EffectType = effect;
            animation.IsExit = exit;
            animation.PositionForClip = position;
            animation.PositionForModifiedClip = position;
            animation.SetAfterEffectObject = new AfterEffect();
            animation.SetAfterEffectObject.SoundEffectName = "";
            animation.GetAfterEffectParamsValue = new AfterEffectParameters();
            animation.GetAfterEffectParamsValue.MotionPath = path;
            return animation;
        }

        [Theory]
        [InlineData("msoAnimEffectFade", false, null, "pos=\"200,100\" alpha=\"100\"")]
        [InlineData("msoAnimEffectFade", true, null, "pos=\"200,100\" alpha=\"0\"")]
        [InlineData("msoAnimEffectPathDown", false, "M=0,0;:L=0,1;:", "pos=\"200,172\"")]
        [InlineData("msoAnimEffectPath5PointStar", false, "M=0,0;:L=1,0;:L=1,1;:", "pos=\"272,172\"")]
        [InlineData("someFutureEffect", false, null, "pos=\"200,100\" placepoint=\"center\" angle=\"0\" alpha=\"100\"")]
        public void EffectsPlayInANestedClipOverTheirFrames(string effect, bool exit, string path, string lastPlace)
        {
            // ClipName, SlideWidth and SlideHeight are static, so each test sets them before
            // emitting MML.
            animationsMML.ClipName = "t";
            animationsMML.SlideWidth = 720;
            animationsMML.SlideHeight = 540;
            Hashtable frames = new Hashtable();
            // Depth 4, start frame 5, end frame 15: the effect's MML goes into frames[5], and the
            // final placement goes into frames[15].
            animationsMML.InsertObjectMMLs(Animation(effect, exit, path), 4, 5, 15, ref frames, new Hashtable(), Tags());

            string clip = frames[5].ToString();
            Assert.StartsWith("<Remove depth=\"4\" />\r\n<MovieClip depth=\"4\" >", clip);
            // One <frame> per frame from 5 through 15 inclusive gives 11.
            Assert.Equal(11, Regex.Matches(clip, "<frame>").Count);
            Assert.EndsWith("<script>this.stop();</script>\r\n</frame>\r\n</MovieClip>\r\n", clip);
            // Fade and unknown effects end at the box centre (200, 100); path effects end offset
            // from it by their path.
            Assert.Contains(lastPlace, frames[15].ToString());
            // Only the start and end frames get entries; the nested clip carries the frames in
            // between.
            Assert.Equal(2, frames.Count);
        }

        [Fact]
        public void EmphasisGrowsThenShrinksFrameByFrame()
        {
            animationsMML.ClipName = "t";
            Hashtable frames = new Hashtable();
            animationsMML.InsertObjectMMLs(Animation("msoAnimEffectGrowShrink", false, null), 4, 5, 15, ref frames, new Hashtable(), Tags());
            // Grow/shrink writes one entry per frame instead: 11 entries for frames 5 to 15.
            Assert.Equal(11, frames.Count);
            Assert.Contains("scale=\"1,1\"", frames[5].ToString());
            // Frame 10, halfway through, has the widest scale, and the effect returns to 1,1 by
            // frame 15.
            Assert.Contains("scale=\"1.4,1\"", frames[10].ToString());
            Assert.Contains("scale=\"1,1\"", frames[15].ToString());
        }
    }
}
