// Stand-in for the members of PowerPoint's type library that the Office XP/2003 engine (005, AG_APPTXXP)
// calls beyond the others: the Item methods of the collections, headers and footers of slides and masters,
// the master's transition and colour scheme, shape ranges (Shapes.Range, Visible, Export), tab stops,
// deleting text, a shape's 3-D / shadow / OLE formats and the old animation settings' effects; and, as
// PowerPoint XP does, the VML of sound and movie shapes in the HTML save (numbered by the shape's Id) and
// the links of sound and movie shapes written back to the file when it is saved.
using System;
using System.Linq;
using System.Xml.Linq;
using DocumentFormat.OpenXml.Packaging;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public enum PpDateTimeFormat
    {
        ppDateTimeMdyy = 1, ppDateTimeddddMMMMddyyyy = 2, ppDateTimedMMMMyyyy = 3, ppDateTimeMMMMdyyyy = 4, ppDateTimedMMMyy = 5,
        ppDateTimeMMMMyy = 6, ppDateTimeMMyy = 7, ppDateTimeMMddyyHmm = 8, ppDateTimeMMddyyhmmAMPM = 9, ppDateTimeHmm = 10,
        ppDateTimeHmmss = 11, ppDateTimehmmAMPM = 12, ppDateTimehmmssAMPM = 13
    }

    public enum PpAfterEffect { ppAfterEffectNothing = 0 }

    public partial class ActionSettings
    {
        public ActionSetting Item(PpMouseActivation Index) { return this[Index]; }
    }

    public partial class ActionSetting
    {
        public MsoTriState AnimateAction { get; set; } = MsoTriState.msoFalse;
    }

    public partial class RulerLevels
    {
        public RulerLevel Item(int Index) { return this[Index]; }
    }

    public partial class Tags
    {
        public string Item(string Name) { return this[Name]; }
    }

    public partial class Ruler
    {
        public TabStops TabStops { get { return new TabStops(); } }
    }

    // The text frames are read without tab stops.
    public partial class TabStops
    {
        public int Count { get { return 0; } }
    }

    public partial class TextFrame
    {
        public void DeleteText() { TextRange.Text = string.Empty; }
    }

    public partial class TextRange
    {
        public void Delete() { Text = string.Empty; }
    }

    public partial class Shapes
    {
        // Index: an array of 1-based shape indexes (or names), or one of them.
        public ShapeRange Range(object Index)
        {
            ShapeRange range = new ShapeRange();
            if (Index is Array)
                foreach (object i in (Array)Index) range.items.Add(Item(i));
            else
                range.items.Add(Item(Index));
            return range;
        }
    }

    public partial class ShapeRange
    {
        public MsoTriState Visible
        {
            get { return items.TrueForAll(s => s.Visible == MsoTriState.msoTrue) ? MsoTriState.msoTrue : MsoTriState.msoFalse; }
            set { foreach (Shape s in items) s.Visible = value; }
        }

        // A background range writes a plain image in its fill colour (white when it has none).
        public void Export(string PathName, PpShapeFormat Filter, int ScaleWidth = 0, int ScaleHeight = 0, PpExportMode ExportMode = PpExportMode.ppRelativeToSlide)
        {
            int rgb = Fill.ForeColor.RGB;
            System.Drawing.Color color = Fill.Visible == MsoTriState.msoTrue
                ? System.Drawing.Color.FromArgb(rgb & 0xFF, (rgb >> 8) & 0xFF, (rgb >> 16) & 0xFF) : System.Drawing.Color.White;
            ImageWriter.WriteBlank(PackagePath.Local(PathName), Filter.ToString(), ScaleWidth, ScaleHeight, color);
        }
    }

    public partial class Shape
    {
        public ThreeDFormat ThreeD { get; } = new ThreeDFormat();
        public ShadowFormat Shadow { get; } = new ShadowFormat();
        public OLEFormat OLEFormat { get; } = new OLEFormat();
        public MsoTriState HasDiagram { get { return Type == MsoShapeType.msoDiagram ? MsoTriState.msoTrue : MsoTriState.msoFalse; } }
    }

    // The shapes are read without 3-D and shadow effects.
    public partial class ThreeDFormat
    {
        public MsoTriState Visible { get; set; } = MsoTriState.msoFalse;
    }

    public partial class ShadowFormat
    {
        public MsoTriState Visible { get; set; } = MsoTriState.msoFalse;
    }

    public partial class OLEFormat
    {
        public string ProgID { get; internal set; } = string.Empty;
    }

    public partial class AnimationSettings
    {
        public PpEntryEffect EntryEffect { get; set; } = PpEntryEffect.ppEffectNone;
        public PpAfterEffect AfterEffect { get; set; } = PpAfterEffect.ppAfterEffectNothing;
    }

    public partial class Slide
    {
        public HeadersFooters HeadersFooters { get { return new HeadersFooters(Shapes); } }
    }

    public partial class Master
    {
        public HeadersFooters HeadersFooters { get { return new HeadersFooters(Shapes); } }
        public SlideShowTransition SlideShowTransition { get; } = new SlideShowTransition();
        public ColorScheme ColorScheme { get; } = new ColorScheme();
    }

    // The date, footer and slide number of a slide or master: its placeholders of those types.
    public partial class HeadersFooters
    {
        internal HeadersFooters(Shapes shapes)
        {
            DateAndTime = new HeaderFooter(shapes, PpPlaceholderType.ppPlaceholderDate);
            Footer = new HeaderFooter(shapes, PpPlaceholderType.ppPlaceholderFooter);
            SlideNumber = new HeaderFooter(shapes, PpPlaceholderType.ppPlaceholderSlideNumber);
        }

        public HeaderFooter DateAndTime { get; }
        public HeaderFooter Footer { get; }
        public HeaderFooter SlideNumber { get; }
        public MsoTriState DisplayOnTitleSlide { get; set; } = MsoTriState.msoTrue;
    }

    public partial class HeaderFooter
    {
        readonly Shape shape;

        internal HeaderFooter(Shapes shapes, PpPlaceholderType type)
        {
            shape = shapes.items.Find(s => s.placeholder != null && s.placeholder.Type == type);
        }

        public MsoTriState Visible { get { return shape != null ? MsoTriState.msoTrue : MsoTriState.msoFalse; } }
        public string Text { get { return shape != null && shape.textFrame != null ? shape.textFrame.Text : string.Empty; } }
        public MsoTriState UseFormat { get { return MsoTriState.msoFalse; } }
        public PpDateTimeFormat Format { get { return PpDateTimeFormat.ppDateTimeMdyy; } }
    }

    // The VML block PowerPoint XP writes for a linked sound or movie in the slide's HTML.
    static class MediaHtml
    {
        internal static string Vml(Shape shape)
        {
            if (shape.MediaType != PpMediaType.ppMediaTypeSound && shape.MediaType != PpMediaType.ppMediaTypeMovie) return string.Empty;
            string id = "_x0000_s" + shape.Id;
            string file = System.IO.Path.GetFileName(shape.LinkFormat.SourceFullName);
            return "<v:shape id=\"" + id + "\" o:spid=\"" + id + "\" style='position:absolute;left:" + shape.Left + "pt;top:" + shape.Top
                + "pt;width:" + shape.Width + "pt;height:" + shape.Height + "pt'"
                + (shape.MediaType == PpMediaType.ppMediaTypeSound ? " href=\"javascript:PlaySound('" + file + "',0)\">\r\n"
                                                                  : ">\r\n<object><param name=FileName value=" + file + "></object>\r\n")
                + "</v:shape>\r\n";
        }
    }

    // Writes the link of each sound and movie shape (LinkFormat.SourceFullName) into its slide's relationship.
    static class MediaLinks
    {
        static readonly XNamespace A = "http://schemas.openxmlformats.org/drawingml/2006/main";
        static readonly XNamespace P = "http://schemas.openxmlformats.org/presentationml/2006/main";
        static readonly XNamespace R = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";

        internal static void Write(Presentation presentation)
        {
            foreach (Slide slide in presentation.Slides.items)
            {
                if (slide.part == null) continue;
                XElement root;
                using (System.IO.Stream stream = slide.part.GetStream()) root = XElement.Load(stream);
                foreach (Shape shape in slide.Shapes.items)
                {
                    if (shape.MediaType != PpMediaType.ppMediaTypeSound && shape.MediaType != PpMediaType.ppMediaTypeMovie) continue;
                    if (shape.LinkFormat.SourceFullName.Length == 0) continue;
                    XElement pic = root.Descendants(P + "pic").FirstOrDefault(e => (string)e.Element(P + "nvPicPr")?.Element(P + "cNvPr")?.Attribute("id") == shape.Id.ToString());
                    XElement media = pic?.Element(P + "nvPicPr")?.Element(P + "nvPr")?.Elements().FirstOrDefault(e => e.Name.Namespace == A && e.Name.LocalName.EndsWith("File"));
                    string rId = (string)media?.Attribute(R + "link");
                    ExternalRelationship rel = slide.part.ExternalRelationships.FirstOrDefault(r => r.Id == rId);
                    if (rel == null) continue;
                    Uri target = new Uri(System.IO.Path.GetFullPath(PackagePath.Local(shape.LinkFormat.SourceFullName)));
                    string current = rel.Uri.IsAbsoluteUri ? rel.Uri.LocalPath
                        : System.IO.Path.GetFullPath(System.IO.Path.Combine(presentation.Path, Uri.UnescapeDataString(rel.Uri.OriginalString)));
                    if (current == target.LocalPath) continue;
                    string type = rel.RelationshipType;
                    slide.part.DeleteExternalRelationship(rel);
                    slide.part.AddExternalRelationship(type, target, rId);
                }
            }
        }
    }
}
