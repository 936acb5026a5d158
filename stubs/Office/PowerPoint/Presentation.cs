// Stand-in for PowerPoint's Presentations / Presentation / PageSetup / SlideShowSettings / Fonts objects:
// a presentation is an Open XML package (whatever its file name says) held in memory while open.
using System;
using System.Collections.Generic;
using System.IO;
using DocumentFormat.OpenXml.Packaging;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public partial class Presentations : ItemCollection<Presentation>
    {
        internal Application application;

        public Application Application { get { return application; } }

        internal override string NameOf(Presentation item) { return item.Name; }

        /// <summary>
        /// Untitled and WithWindow are ignored in this stub, so no window opens, while PowerPoint
        /// opens a window when WithWindow is true and leaves the presentation untitled when
        /// Untitled is true.
        /// </summary>
        public Presentation Open(string FileName, MsoTriState ReadOnly = MsoTriState.msoFalse, MsoTriState Untitled = MsoTriState.msoFalse, MsoTriState WithWindow = MsoTriState.msoTrue)
        {
            Presentation presentation = new Presentation(this, PackagePath.Local(FileName));
            presentation.ReadOnly = ReadOnly;
            lock (items) items.Add(presentation);
            return presentation;
        }

        public Presentation Open2007(string FileName, MsoTriState ReadOnly = MsoTriState.msoFalse, MsoTriState Untitled = MsoTriState.msoFalse, MsoTriState WithWindow = MsoTriState.msoTrue, MsoTriState OpenAndRepair = MsoTriState.msoFalse)
        {
            // OpenAndRepair is dropped in this stub, unlike PowerPoint, which repairs the file
            // when it is true.
            return Open(FileName, ReadOnly, Untitled, WithWindow);
        }
    }

    public partial class Presentation
    {
        internal readonly Presentations owner;
        internal MemoryStream buffer;
        internal PresentationDocument document;
        internal readonly Slides slides;
        internal Master slideMaster;
        internal readonly Dictionary<string, Master> layouts = new Dictionary<string, Master>();
        internal Theme theme;
        int nextSlideName = 1;

        internal Presentation(Presentations owner, string path)
        {
            this.owner = owner;
            FullName = path;
            byte[] bytes = File.ReadAllBytes(path);
            buffer = new MemoryStream();
            buffer.Write(bytes, 0, bytes.Length);
            buffer.Position = 0;
            document = PresentationDocument.Open(buffer, true);
            slides = new Slides(this);
            PackageReader.Read(this);
        }

        internal string NextSlideName() { return "Slide" + (nextSlideName++); }

        public Application Application { get { return owner.Application; } }

        public string FullName { get; internal set; }

        public string Name { get { return System.IO.Path.GetFileName(FullName); } }

        public string Path { get { return System.IO.Path.GetDirectoryName(FullName); } }

        public MsoTriState ReadOnly { get; internal set; }

        public MsoTriState Saved { get; set; } = MsoTriState.msoTrue;

        public Slides Slides { get { return slides; } }

        public Master SlideMaster { get { return slideMaster; } }

        /// <summary>
        /// Each call builds a new collection that holds only the slide master's design, unlike
        /// PowerPoint, where a presentation can carry several designs.
        /// </summary>
        public Designs Designs { get { return new Designs(slideMaster.Design); } }

        public PageSetup PageSetup { get; } = new PageSetup();

        public SlideShowSettings SlideShowSettings { get; } = new SlideShowSettings();

        public Fonts Fonts { get; } = new Fonts();

        public PublishObjects PublishObjects { get { return new PublishObjects(this); } }

        public void Close()
        {
            if (document != null) document.Dispose();
            document = null;
            lock (owner.items) owner.items.Remove(this);
        }

        public void Save()
        {
            SaveCopyAs(FullName);
            Saved = MsoTriState.msoTrue;
        }

        /// <summary>
        /// Only ppSaveAsHTML is treated as its own format in this stub. Any other FileFormat, such
        /// as PDF or a picture type, still writes the Open XML package, and EmbedTrueTypeFonts is
        /// ignored. PowerPoint writes the requested format.
        /// </summary>
        public void SaveAs(string FileName, PpSaveAsFileType FileFormat = PpSaveAsFileType.ppSaveAsDefault, MsoTriState EmbedTrueTypeFonts = MsoTriState.msoTriStateMixed)
        {
            string path = PackagePath.Local(FileName);
            if (FileFormat == PpSaveAsFileType.ppSaveAsHTML)
            {
                HtmlPublisher.Publish(this, path, 1, slides.Count);
                return;
            }
            SaveCopyAs(path);
            FullName = path;
            Saved = MsoTriState.msoTrue;
        }

        /// <summary>
        /// FileFormat and EmbedTrueTypeFonts are ignored in this stub, so the copy is always the
        /// in-memory package, unlike PowerPoint, which writes the requested format.
        /// </summary>
        public void SaveCopyAs(string FileName, PpSaveAsFileType FileFormat = PpSaveAsFileType.ppSaveAsDefault, MsoTriState EmbedTrueTypeFonts = MsoTriState.msoTriStateMixed)
        {
            string path = PackagePath.Local(FileName);
            using (MemoryStream ms = new MemoryStream())
            {
                MediaLinks.Write(this);
                using (document.Clone(ms, true)) { }
                File.WriteAllBytes(path, ms.ToArray());
            }
        }
    }

    public partial class PageSetup
    {
        public float SlideWidth { get; set; } = 720f;
        public float SlideHeight { get; set; } = 540f;
        public int FirstSlideNumber { get; set; } = 1;
        public PpSlideSizeType SlideSize { get; set; } = PpSlideSizeType.ppSlideSizeOnScreen;
        /// <summary>
        /// Here this property is read-only and follows the width and height, with equal sides
        /// counting as horizontal, unlike PowerPoint, where SlideOrientation can be set.
        /// </summary>
        public MsoOrientation SlideOrientation { get { return SlideWidth >= SlideHeight ? MsoOrientation.msoOrientationHorizontal : MsoOrientation.msoOrientationVertical; } }
        public MsoOrientation NotesOrientation { get; set; } = MsoOrientation.msoOrientationVertical;
    }

    public partial class SlideShowSettings
    {
        public PpSlideShowAdvanceMode AdvanceMode { get; set; } = PpSlideShowAdvanceMode.ppSlideShowUseSlideTimings;
        public MsoTriState LoopUntilStopped { get; set; } = MsoTriState.msoFalse;
        public int StartingSlide { get; set; } = 1;
        public int EndingSlide { get; set; }
        public PpSlideShowRangeType RangeType { get; set; } = PpSlideShowRangeType.ppShowAll;
    }

    public partial class Fonts : ItemCollection<Font>
    {
        internal override string NameOf(Font item) { return item.Name; }
        internal void Use(string name)
        {
            if (!string.IsNullOrEmpty(name) && !items.Exists(f => f.Name == name)) items.Add(new Font { Name = name });
        }
    }

    public partial class Designs : ItemCollection<Design>
    {
        internal Designs(Design design) { items.Add(design); }
    }

    public partial class Design
    {
        internal Master master;
        public string Name { get; set; }
        public Master SlideMaster { get { return master; } }
        /// <summary>
        /// TitleMaster gives the slide master itself in this stub, and HasTitleMaster is fixed at
        /// false, while PowerPoint keeps a separate title master.
        /// </summary>
        public Master TitleMaster { get { return master; } }
        public MsoTriState HasTitleMaster { get { return MsoTriState.msoFalse; } }
    }

    static class PackagePath
    {
        // Paths arrive written for Windows ("C:\..\x.pptx" or "/tmp\x.pptx"): make them local.
        internal static string Local(string path)
        {
            if (path == null) return null;
            return Path.DirectorySeparatorChar == '/' ? path.Replace('\\', '/') : path;
        }
    }
}
