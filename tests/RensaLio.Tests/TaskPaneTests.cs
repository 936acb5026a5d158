/*
 * Tests the image search task pane and InsertObject against a presentation open in a running
 * PowerPoint and a local image search server. OpenPresentation opens a temporary copy of a sample
 * file, and MessageBoxes closes any message box and records its text. The task pane tests host the
 * pane in a plain form and reach its private fields and Control's protected methods through
 * reflection. They pump messages until thumbnails load, then check thumbnails, status text,
 * downloaded files and the shapes added to the first slide.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Interop.PowerPoint;
using RalleTia;
using WelteVan;
using Xunit;

// The tests share one X display, the running PowerPoint stand-in (its active presentation), the settings
// in the registry and the open windows that they look for and close: they run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RensaLio.Tests
{
    // Opens a copy of the sample presentation in the PowerPoint stand-in (the running PowerPoint that
    // InsertObject attaches to) and closes it again.
    public sealed class OpenPresentation : IDisposable
    {
        /// <summary>
        /// The opened copy. Tests read its first slide and its page setup.
        /// </summary>
        public readonly Presentation Presentation;
        readonly string copy = Path.Combine(Path.GetTempPath(), "rensalio-pane-" + Guid.NewGuid().ToString("N") + ".pptx");

        public OpenPresentation()
        {
            // Opening a copy keeps the sample file unchanged by the shapes that tests insert.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "sample.pptx"), copy);
            Presentation = new ApplicationClass().Presentations.Open(copy);
        }

        /// <summary>
        /// Slides is 1-based in PowerPoint interop, so index 1 is the first slide.
        /// </summary>
        public Slide Slide { get { return Presentation.Slides[1]; } }

        public void Dispose()
        {
            // The presentation is closed before its copy is deleted.
            Presentation.Close();
            File.Delete(copy);
        }
    }

    // Closes the message boxes a call shows and keeps their texts.
    public sealed class MessageBoxes : IDisposable
    {
        public readonly List<string> Texts = new List<string>();
        /// <summary>
        /// This is a Windows Forms timer, so it ticks on the UI thread only while messages are
        /// pumped, which includes the loop of a modal message box.
        /// </summary>
        readonly Timer timer = new Timer { Interval = 100 };

        public MessageBoxes()
        {
            // Every 100 ms, closes each open message box and records it as "caption: text".
            timer.Tick += delegate
            {
                // OpenForms is copied with ToList because Close changes the collection.
                foreach (Form form in System.Windows.Forms.Application.OpenForms.Cast<Form>().ToList())
                {
                    // A form counts as a message box only if it has a private msgbox_text field;
                    // every other form is skipped.
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text == null) continue;
                    Texts.Add(form.Text + ": " + text.GetValue(form));
                    form.Close();
                }
            };
            timer.Start();
        }

        public void Dispose() { timer.Dispose(); }
    }

    [Collection("PowerPoint")]
    public class TaskPaneTests : IClassFixture<TaskPaneTests.LiveSearch>, IDisposable
    {
        // The Live Search stand-in on 127.0.0.1 with 25 "sun" images and a moon; the proxy's setting points at it.
        public sealed class LiveSearch : IDisposable
        {
            /// <summary>
            /// The folder the server serves images from, created fresh for this fixture.
            /// </summary>
            public readonly string Images = Path.Combine(Path.GetTempPath(), "rensalio-live-" + Guid.NewGuid().ToString("N"));
            readonly global::LiveSearch.LiveSearchServer server;

            public LiveSearch()
            {
                Directory.CreateDirectory(Images);
                // Creates sun-01 to sun-25, each 30 pixels high and 40 + i wide, so sun-01 is 41
                // and sun-25 is 65. Widths identify inserted pictures later.
                for (int i = 1; i <= 25; i++) Picture(Path.Combine(Images, "sun-" + i.ToString("00") + ".gif"), 40 + i, 30, ImageFormat.Gif);
                Picture(Path.Combine(Images, "moon.png"), 50, 40, ImageFormat.Png);
                // Binding to port 0 lets the system choose a free port, which is read and released
                // before the server takes it.
                TcpListener free = new TcpListener(IPAddress.Loopback, 0);
                free.Start();
                int port = ((IPEndPoint)free.LocalEndpoint).Port;
                free.Stop();
                server = new global::LiveSearch.LiveSearchServer(port, Images);
                server.Start();
                // Points the pane's search setting at this server; Dispose empties it again.
                new WelteVan.Lite.Config().SetConfigSettings("LiveSearchUrl", server.ServiceUrl);
            }

            public void Dispose()
            {
                new WelteVan.Lite.Config().SetConfigSettings("LiveSearchUrl", "");
                server.Stop();
                Directory.Delete(Images, true);
            }
        }

        /// <summary>
        /// Saves a width by height bitmap, filled with one colour, in the given format.
        /// </summary>
        public static void Picture(string path, int width, int height, ImageFormat format)
        {
            using (Bitmap bitmap = new Bitmap(width, height))
            {
                using (Graphics g = Graphics.FromImage(bitmap)) g.Clear(Color.Orange);
                bitmap.Save(path, format);
            }
        }

        /// <summary>
        /// The folder the pane downloads images into and where it keeps its Search.txt word
        /// history.
        /// </summary>
        static readonly string Downloaded = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "authorGEN Projects", "Settings", "DownloadedImages");

        /// <summary>
        /// Field initializers run in order, so the presentation is open before the pane and the
        /// message-box watcher are created.
        /// </summary>
        readonly OpenPresentation ppt = new OpenPresentation();
        readonly Form host = new Form { Text = "Search And Add Images", Width = 240, Height = 480 };
        readonly aPSearchTaskPane pane = new aPSearchTaskPane();
        readonly MessageBoxes boxes = new MessageBoxes();

        /// <summary>
        /// Asking for the fixture makes the server run and the setting exist before each test.
        /// </summary>
        public TaskPaneTests(LiveSearch live)
        {
            pane.Dock = DockStyle.Fill;
            host.Controls.Add(pane);
            host.Show();
        }

        public void Dispose()
        {
            boxes.Dispose();
            host.Dispose();
            ppt.Dispose();
        }

        /// <summary>
        /// Reads a private instance field of the pane by name. A misspelt name fails with a null
        /// reference.
        /// </summary>
        T Field<T>(string name)
        {
            return (T)typeof(aPSearchTaskPane).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pane);
        }

        List<ImageThumbnailControl> Thumbnails
        {
            // The thumbnails currently shown in the pane's private results panel.
            get { return Field<FlowLayoutPanel>("searchResultsFlowLayoutPanel").Controls.Cast<ImageThumbnailControl>().ToList(); }
        }

        // Lets the window run until the thumbnails it shows have loaded (PictureBox loads them asynchronously
        // and finishes on the window's thread).
        void Pump()
        {
            // Counts the shown thumbnails and decrements the count as each load completes. The
            // wait gives up after 20 s without failing; later assertions report the problem.
            int loading = 0;
            foreach (ImageThumbnailControl t in Thumbnails)
            {
                loading++;
                t.thumbnailPictureBox.LoadCompleted += delegate { loading--; };
            }
            DateTime end = DateTime.Now.AddSeconds(20);
            while (loading > 0 && DateTime.Now < end)
            {
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        string Status { get { return Field<ToolStripLabel>("statusToolStripButton").Text; } }

        // Holds or lets go of Ctrl / Shift, as the pane sees it through its key preview.
        void Key(Keys modifier, bool down)
        {
            // The message carries the key itself combined with its modifier flag, for example
            // ControlKey | Control.
            Keys key = modifier == Keys.Control ? Keys.ControlKey : Keys.ShiftKey;
            // 0x100 and 0x101 are the Windows WM_KEYDOWN and WM_KEYUP messages.
            Message m = Message.Create(pane.Handle, down ? 0x100 : 0x101, (IntPtr)(int)(key | modifier), IntPtr.Zero);
            object[] args = { m };
            // ProcessKeyPreview is protected on Control, so reflection calls it on the pane as if
            // a child had forwarded the key.
            typeof(Control).GetMethod("ProcessKeyPreview", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(pane, args);
        }

        static void Click(ImageThumbnailControl thumbnail, string what = "OnClick")
        {
            // Raises OnClick or OnDoubleClick on the thumbnail's PictureBox, just as a user's
            // click would.
            typeof(Control).GetMethod(what, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(thumbnail.thumbnailPictureBox, new object[] { EventArgs.Empty });
        }

        [Fact]
        public void SearchShowsThumbnailsOfTheMatchingImagesAndKeepsTheWord()
        {
            pane.Search("moon");
            Pump();

            ImageThumbnailControl moon = Thumbnails.Single();
            Assert.Equal("moon.png", moon.nameLabel.Text);
            Assert.EndsWith("/images/moon.png", moon.link);
            // The info label shows the file size and the 50 by 40 pixel dimensions of the moon
            // image.
            Assert.Equal("0Kb,(50,40)", moon.infoLabel.Text);
            // The search word is added both to Search.txt and to the search box's drop-down
            // history.
            Assert.Contains("moon", File.ReadAllLines(Path.Combine(Downloaded, "Search.txt")));
            Assert.Contains("moon", Field<ToolStripComboBox>("searchToolStripComboBox").Items.Cast<string>());
        }

        [Fact]
        public void NextAndPreviousStepThroughThePagesOfResults()
        {
            pane.Search("sun");
            Pump();
            // Results come 20 to a page, so the 25 sun images give a full first page and five on
            // the second.
            Assert.Equal(20, Thumbnails.Count);

            Field<ToolStripButton>("nextToolStripButton").PerformClick();
            Pump();
            Assert.Equal(new[] { "sun-21.gif", "sun-22.gif", "sun-23.gif", "sun-24.gif", "sun-25.gif" }, Thumbnails.Select(t => t.nameLabel.Text));

            Field<ToolStripButton>("nextToolStripButton").PerformClick();
            // Next on the last page changes nothing and shows one message box, which the watcher
            // records.
            Assert.Equal(new[] { "Search And Add Images: This is the last page." }, boxes.Texts);

            Field<ToolStripButton>("previousToolStripButton").PerformClick();
            Pump();
            Assert.Equal(20, Thumbnails.Count);
            Assert.Equal("sun-01.gif", Thumbnails[0].nameLabel.Text);
        }

        [Fact]
        public void ClickCtrlAndShiftSelectAndClearUnselects()
        {
            pane.Search("sun");
            Pump();
            List<ImageThumbnailControl> t = Thumbnails;

            // A plain click selects one thumbnail; a Ctrl click adds to the selection.
            Click(t[2]);
            Assert.Equal("1 images selected", Status);
            Key(Keys.Control, true);
            Click(t[5]);
            Key(Keys.Control, false);
            Assert.Equal("2 images selected", Status);
            // A plain click after a Ctrl selection leaves only the clicked thumbnail, serial 0,
            // selected.
            Click(t[0]);
            Assert.Equal(new[] { 0 }, t.Where(x => x.check).Select(x => x.serial));

            // A Shift click selects the range from the selected thumbnail to the clicked one: 0 to
            // 3 gives 0, 1, 2 and 3.
            Key(Keys.Shift, true);
            Click(t[3]);
            Key(Keys.Shift, false);
            Assert.Equal(new[] { 0, 1, 2, 3 }, t.Where(x => x.check).Select(x => x.serial));

            Field<ToolStripButton>("clearSelectionToolStripButton").PerformClick();
            Assert.Equal("0 images selected", Status);
            Assert.DoesNotContain(t, x => x.check);
        }

        [Fact]
        public void InsertDownloadsTheSelectedImagesAndCentresThemOnTheSlide()
        {
            // The shapes already on the slide are counted, so only the shapes added by the insert
            // are examined.
            int shapes = ppt.Slide.Shapes.Count;
            pane.Search("sun");
            Pump();
            Click(Thumbnails[0]);
            Key(Keys.Control, true);
            Click(Thumbnails[1]);
            Key(Keys.Control, false);

            // The selected files are downloaded and inserted in selection order, so the added
            // widths are 41 then 42.
            Field<ToolStripDropDownButton>("insertToolStripButton").PerformClick();

            Assert.True(File.Exists(Path.Combine(Downloaded, "sun-01.gif")));
            Assert.True(File.Exists(Path.Combine(Downloaded, "sun-02.gif")));
            Shape[] added = ppt.Slide.Shapes.Cast<Shape>().Skip(shapes).ToArray();
            Assert.Equal(new float[] { 41, 42 }, added.Select(s => s.Width));
            float slideWidth = ppt.Presentation.PageSetup.SlideWidth, slideHeight = ppt.Presentation.PageSetup.SlideHeight;
            // Each picture is centred: left is (slide width - 41) / 2 and top is (slide height -
            // 30) / 2.
            Assert.Equal((slideWidth - 41) / 2, added[0].Left);
            Assert.Equal((slideHeight - 30) / 2, added[0].Top);
            Assert.Empty(boxes.Texts);
            // After inserting, the thumbnail is marked inserted and the selection is cleared.
            Assert.True(Thumbnails[0].inserted);
            Assert.Equal("0 images selected", Status);
        }

        [Fact]
        public void DoubleClickInsertsThatImage()
        {
            int shapes = ppt.Slide.Shapes.Count;
            pane.Search("moon");
            Pump();

            Click(Thumbnails[0], "OnDoubleClick");

            Assert.Empty(boxes.Texts);
            Shape added = ppt.Slide.Shapes.Cast<Shape>().Skip(shapes).Single();
            Assert.Equal(Microsoft.Office.Core.MsoShapeType.msoPicture, added.Type);
            // The moon picture keeps its 50-pixel width.
            Assert.Equal(50f, added.Width);
        }

        [Fact]
        public void SearchFindingNothingSaysSo()
        {
            // With no match, the pane shows no thumbnails and one message naming the word.
            pane.Search("zebra");
            Pump();
            Assert.Equal(new[] { "Search And Add Images: There are no results to display for:  zebra" }, boxes.Texts);
            Assert.Empty(Thumbnails);
        }
    }

    [Collection("PowerPoint")]
    public class InsertObjectTests : IDisposable
    {
        readonly OpenPresentation ppt = new OpenPresentation();
        readonly string folder = Path.Combine(Path.GetTempPath(), "rensalio-insert-" + Guid.NewGuid().ToString("N"));

        public InsertObjectTests() { Directory.CreateDirectory(folder); }

        public void Dispose()
        {
            ppt.Dispose();
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// The method shadows System.IO.File, which is why the full name is written below. A width
        /// of zero writes a three-byte file that is not an image.
        /// </summary>
        string File(string name, int width = 0, int height = 0)
        {
            string path = Path.Combine(folder, name);
            if (width > 0) TaskPaneTests.Picture(path, width, height, ImageFormat.Gif);
            else System.IO.File.WriteAllBytes(path, new byte[] { 1, 2, 3 });
            return path;
        }

        [Fact]
        public void APictureIsCentredAndOneLargerThanTheSlideIsClippedToIt()
        {
            float w = ppt.Presentation.PageSetup.SlideWidth, h = ppt.Presentation.PageSetup.SlideHeight;
            // Each call adds to the open presentation's first slide.
            new InsertObject().InsertObjectInSlide(File("small.gif", 60, 40));
            new InsertObject().InsertObjectInSlide(File("large.gif", (int)w + 100, 20));

            Shape[] pictures = ppt.Slide.Shapes.Cast<Shape>().Where(s => s.Type == Microsoft.Office.Core.MsoShapeType.msoPicture).ToArray();
            // The last two pictures are the ones just inserted, since the sample slide may already
            // hold pictures.
            Shape small = pictures[pictures.Length - 2], large = pictures[pictures.Length - 1];
            Assert.Equal(new[] { (w - 60) / 2, (h - 40) / 2, 60, 40 }, new[] { small.Left, small.Top, small.Width, small.Height });
            // A picture wider than the slide is clipped to the slide's width at left 0. Its height
            // stays 20 and is still centred vertically.
            Assert.Equal(new[] { 0, (h - 20) / 2, w, 20 }, new[] { large.Left, large.Top, large.Width, large.Height });
        }

        [Fact]
        public void ASoundAndAMovieBecomeMediaObjects()
        {
            // The array overload inserts each path in order; the second path's surrounding spaces
            // do not stop it being found.
            new InsertObject().InsertObjectInSlide(new[] { File("ding.wav"), " " + File("clip.avi") + " " });

            Shape[] media = ppt.Slide.Shapes.Cast<Shape>().Where(s => s.Type == Microsoft.Office.Core.MsoShapeType.msoMedia).ToArray();
            // The .wav file becomes a sound and the .avi file a movie, in the order given.
            Assert.Equal(new[] { PpMediaType.ppMediaTypeSound, PpMediaType.ppMediaTypeMovie }, media.Select(s => s.MediaType).ToArray());
            Assert.Equal(new[] { 10f, 400f }, media.Select(s => s.Width));
        }

        [Fact]
        public void AMissingFileRaisesInsertObjectException()
        {
            // A missing path raises InsertObjectException with a fixed custom message and a
            // description that names the file.
            InsertObjectException e = Assert.Throws<InsertObjectException>(() => new InsertObject().InsertObjectInSlide(Path.Combine(folder, "missing.gif")));
            Assert.Equal("Unable insert Object in slide.", e.CustomMessage);
            Assert.Contains("missing.gif", e.Description);
        }
    }
}
