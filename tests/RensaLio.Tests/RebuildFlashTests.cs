using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Xml;
using WelteVan.CM.Rebuild.Flash;
using Xunit;

namespace RensaLio.Tests
{
    public class RebuildFlashTests
    {
        // The PPT2XML.xml of the XP engine (Data/XP) with its images, in a folder of its own
        static string PrepareSlides()
        {
            string dir = Path.Combine(Path.GetTempPath(), "rebuildflash_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string xml = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "XP", "PPT2XML.xml"));
            File.WriteAllText(Path.Combine(dir, "PPT2XML.xml"), xml.Replace("@DIR@", dir));
            foreach (string image in new string[] { "imgSlide1.jpg", "imgSlide2.jpg", "imgRectangle 2.png", "imgPicture 3.png", "imgTable 1.png", "audio1.png" })
                using (Bitmap bitmap = new Bitmap(8, 8))
                    bitmap.Save(Path.Combine(dir, image), image.EndsWith(".jpg") ? ImageFormat.Jpeg : ImageFormat.Png);
            return dir;
        }

        static int SwfFrameCount(string swfPath)
        {
            byte[] swf = File.ReadAllBytes(swfPath);
            Assert.Equal("FWS", Encoding.ASCII.GetString(swf, 0, 3));
            int nBits = swf[8] >> 3;
            int rectBytes = (5 + 4 * nBits + 7) / 8;
            return swf[8 + rectBytes + 2] | (swf[8 + rectBytes + 3] << 8);
        }

        [Fact]
        public void ParseXmlWritesSlideSwfsClicksXmlAndRaisesItsEvent()
        {
            string dir = PrepareSlides();
            ArrayList events = new ArrayList();
            parseXML converter = new parseXML();
            converter.SlideProcessedEvent += delegate (object sender, ProcessSlideEventArgs e) { events.Add(e); };
            converter.SetFrameRate = 20;
            converter.AddNarrations = true;
            converter.WriteClicksXML = true;
            converter.ClicksXMLFile = Path.Combine(dir, "Slides.Xml");
            converter.LogFilePath = Path.Combine(dir, "log.txt");
            converter.InitializeXML(Path.Combine(dir, "PPT2XML.xml"), false, false, 0, 0, null);

            Assert.Equal(2, events.Count);
            foreach (ProcessSlideEventArgs e in events)
            {
                Assert.Equal(2, e.TotalSlides);
                Assert.True(e.FramesInCurrentSlide > 0);
                Console.WriteLine("slide " + e.PresentSlide + " frames " + e.FramesInCurrentSlide + " swf frames " + SwfFrameCount(Path.Combine(dir, "slide" + e.PresentSlide + ".swf")));
            }
            Console.WriteLine(File.ReadAllText(converter.ClicksXMLFile));
        }
    }
}
