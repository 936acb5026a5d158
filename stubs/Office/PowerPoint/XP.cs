// Stand-in for the members of PowerPoint's type library that the Office XP/2003 engine (005, AG_APPTXXP)
// calls beyond the others: the Item methods of the collections, headers and footers of slides and masters,
// the master's transition and colour scheme, shape ranges (Shapes.Range, Visible, Export), tab stops,
// deleting text, a shape's 3-D / shadow / OLE formats and the old animation settings' effects.
using System;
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
}
