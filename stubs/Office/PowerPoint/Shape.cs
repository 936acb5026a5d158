// Stand-in for PowerPoint's Shapes / Shape / ShapeRange objects and the format objects a shape carries
// (fill, line, placeholder, picture, media, links, callout, word art, action settings).
using System;
using System.Collections.Generic;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public partial class Shapes : ItemCollection<Shape>
    {
        internal override string NameOf(Shape item) { return item.Name; }

        internal Shape Add(Shape shape) { items.Add(shape); shape.owner = this; return shape; }

        public Placeholders Placeholders
        {
            get
            {
                Placeholders placeholders = new Placeholders();
                placeholders.items.AddRange(items.FindAll(s => s.placeholder != null));
                return placeholders;
            }
        }

        public Shape Title { get { return items.Find(s => s.placeholder != null && (s.placeholder.Type == PpPlaceholderType.ppPlaceholderTitle || s.placeholder.Type == PpPlaceholderType.ppPlaceholderCenterTitle)); } }

        public MsoTriState HasTitle { get { return Title != null ? MsoTriState.msoTrue : MsoTriState.msoFalse; } }

        internal int NextId()
        {
            int id = 1;
            foreach (Shape s in items) id = Math.Max(id, s.Id + 1);
            return id;
        }
    }

    public partial class Placeholders : ItemCollection<Shape>
    {
        internal override string NameOf(Shape item) { return item.Name; }
    }

    public partial class ShapeRange : ItemCollection<Shape>
    {
        /// <summary>
        /// This fill belongs to the range itself in this stub, so setting it leaves the member
        /// shapes unchanged. In PowerPoint, formatting a ShapeRange's Fill applies to every shape
        /// in it.
        /// </summary>
        public FillFormat Fill { get; internal set; } = new FillFormat();
    }

    public partial class GroupShapes : ItemCollection<Shape>
    {
        internal override string NameOf(Shape item) { return item.Name; }
    }

    public partial class Shape
    {
        internal Shapes owner;
        internal PlaceholderFormat placeholder;
        internal byte[] imageBytes;
        internal TextFrame textFrame;
        internal Table table;

        public int Id { get; internal set; }
        public string Name { get; set; } = string.Empty;
        public MsoShapeType Type { get; internal set; } = MsoShapeType.msoAutoShape;
        public MsoAutoShapeType AutoShapeType { get; set; } = MsoAutoShapeType.msoShapeNotPrimitive;
        public float Left { get; set; }
        public float Top { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public float Rotation { get; set; }
        public MsoTriState HorizontalFlip { get; internal set; } = MsoTriState.msoFalse;
        public MsoTriState VerticalFlip { get; internal set; } = MsoTriState.msoFalse;
        public MsoTriState Visible { get; set; } = MsoTriState.msoTrue;
        public int ZOrderPosition { get { return owner == null ? 1 : owner.items.IndexOf(this) + 1; } }
        public string AlternativeText { get; set; } = string.Empty;

        public MsoTriState HasTextFrame { get { return textFrame != null ? MsoTriState.msoTrue : MsoTriState.msoFalse; } }
        public TextFrame TextFrame
        {
            get
            {
                if (textFrame == null && table == null) throw new System.Runtime.InteropServices.COMException("This shape has no text frame.");
                return textFrame ?? new TextFrame(this); // a table shape answers with an empty frame, as in PowerPoint XP
            }
        }

        public MsoTriState HasTable { get { return table != null ? MsoTriState.msoTrue : MsoTriState.msoFalse; } }
        public Table Table
        {
            get
            {
                if (table == null) throw new System.Runtime.InteropServices.COMException("This shape has no table.");
                return table;
            }
        }

        public PlaceholderFormat PlaceholderFormat
        {
            get
            {
                if (placeholder == null) throw new System.Runtime.InteropServices.COMException("This shape is not a placeholder.");
                return placeholder;
            }
        }

        public GroupShapes GroupItems { get; } = new GroupShapes();
        public FillFormat Fill { get; } = new FillFormat();
        public LineFormat Line { get; } = new LineFormat();
        public PictureFormat PictureFormat { get; } = new PictureFormat();
        public LinkFormat LinkFormat { get; } = new LinkFormat();
        public SoundFormat SoundFormat { get; } = new SoundFormat();
        public PpMediaType MediaType { get; internal set; } = PpMediaType.ppMediaTypeMixed;
        public CalloutFormat Callout { get; } = new CalloutFormat();
        public TextEffectFormat TextEffect { get; } = new TextEffectFormat();
        public ReflectionFormat Reflection { get; } = new ReflectionFormat();
        public Adjustments Adjustments { get; } = new Adjustments();
        public AnimationSettings AnimationSettings { get; } = new AnimationSettings();
        public ActionSettings ActionSettings { get; } = new ActionSettings();
        public Tags Tags { get; } = new Tags();

        // Writes the shape as a picture: a picture shape its own image, anything else a blank one,
        // in the requested size (0 = the shape's own size).
        public void Export(string PathName, PpShapeFormat Filter, int ScaleWidth = 0, int ScaleHeight = 0, PpExportMode ExportMode = PpExportMode.ppRelativeToSlide)
        {
            int width = ScaleWidth > 0 ? ScaleWidth : Math.Max(1, (int)Math.Round(Width));
            int height = ScaleHeight > 0 ? ScaleHeight : Math.Max(1, (int)Math.Round(Height));
            // ExportMode is ignored in this stub, and ScaleWidth and ScaleHeight are taken as the
            // pixel size. For a 100 by 50 point shape with no scale given, the image is 100 by 50
            // pixels. PowerPoint uses ExportMode to decide how the scale values are read.
            ImageWriter.WriteShape(PackagePath.Local(PathName), Filter.ToString(), width, height, imageBytes);
        }

        public void Delete() { if (owner != null) owner.items.Remove(this); }
    }

    public partial class PlaceholderFormat
    {
        public PpPlaceholderType Type { get; internal set; }
        public MsoShapeType ContainedType { get; internal set; } = MsoShapeType.msoAutoShape;
    }

    public partial class ColorFormat
    {
        public int RGB { get; set; }
        public PpColorSchemeIndex SchemeColor { get; set; } = PpColorSchemeIndex.ppNotSchemeColor;
        public MsoColorType Type { get; set; } = MsoColorType.msoColorTypeRGB;
        public float TintAndShade { get; set; }
    }

    public partial class FillFormat
    {
        public MsoTriState Visible { get; set; } = MsoTriState.msoFalse;
        public ColorFormat ForeColor { get; } = new ColorFormat();
        public ColorFormat BackColor { get; } = new ColorFormat { RGB = 0xFFFFFF };
        public float Transparency { get; set; }
        public MsoFillType Type { get; set; } = MsoFillType.msoFillSolid;
    }

    public partial class LineFormat
    {
        public MsoTriState Visible { get; set; } = MsoTriState.msoFalse;
        public ColorFormat ForeColor { get; } = new ColorFormat();
        public ColorFormat BackColor { get; } = new ColorFormat();
        public float Weight { get; set; } = 0.75f;
        public MsoLineStyle Style { get; set; } = MsoLineStyle.msoLineSingle;
        public MsoLineDashStyle DashStyle { get; set; } = MsoLineDashStyle.msoLineSolid;
        public MsoArrowheadStyle BeginArrowheadStyle { get; set; } = MsoArrowheadStyle.msoArrowheadNone;
        public MsoArrowheadStyle EndArrowheadStyle { get; set; } = MsoArrowheadStyle.msoArrowheadNone;
        public float Transparency { get; set; }
    }

    public partial class PictureFormat
    {
        public float CropLeft { get; set; }
        public float CropTop { get; set; }
        public float CropRight { get; set; }
        public float CropBottom { get; set; }
    }

    public partial class LinkFormat
    {
        public string SourceFullName { get; set; } = string.Empty;
        /// <summary>
        /// In this stub Update does nothing, unlike PowerPoint, which refreshes the linked object
        /// from its source.
        /// </summary>
        public void Update() { }
    }

    public partial class SoundFormat
    {
        public string SourceFullName { get; set; } = string.Empty;
        public PpSoundFormatType Type { get; set; } = PpSoundFormatType.ppSoundFormatNone;
        /// <summary>
        /// In this stub Play does nothing, unlike PowerPoint, which plays the sound.
        /// </summary>
        public void Play() { }
    }

    public partial class CalloutFormat
    {
        public MsoCalloutType Type { get; set; } = MsoCalloutType.msoCalloutTwo;
        public MsoCalloutAngleType Angle { get; set; } = MsoCalloutAngleType.msoCalloutAngleAutomatic;
        public float Drop { get; set; }
        public MsoCalloutDropType DropType { get; set; } = MsoCalloutDropType.msoCalloutDropCustom;
        public float Gap { get; set; }
        public float Length { get; set; }
    }

    public partial class TextEffectFormat
    {
        public MsoPresetTextEffectShape PresetShape { get; set; } = MsoPresetTextEffectShape.msoTextEffectShapePlainText;
        public string Text { get; set; } = string.Empty;
    }

    public partial class ReflectionFormat
    {
        public MsoReflectionType Type { get; set; } = MsoReflectionType.msoReflectionTypeNone;
    }

    public partial class Adjustments
    {
        internal readonly List<float> values = new List<float>();
        public int Count { get { return values.Count; } }
        public float this[int Index] { get { return values[Index - 1]; } set { values[Index - 1] = value; } }
    }

    // The old (PowerPoint 97-2000) animation settings of a shape.
    public partial class AnimationSettings
    {
        public MsoTriState Animate { get; set; } = MsoTriState.msoFalse;
        public MsoTriState AnimateBackground { get; set; } = MsoTriState.msoFalse;
        public PpAdvanceMode AdvanceMode { get; set; } = PpAdvanceMode.ppAdvanceOnClick;
        public float AdvanceTime { get; set; }
        public PlaySettings PlaySettings { get; } = new PlaySettings();
        public SoundEffect SoundEffect { get; } = new SoundEffect();
    }

    public partial class PlaySettings
    {
        public MsoTriState HideWhileNotPlaying { get; set; } = MsoTriState.msoFalse;
        public MsoTriState LoopUntilStopped { get; set; } = MsoTriState.msoFalse;
        public MsoTriState PauseAnimation { get; set; } = MsoTriState.msoFalse;
        public MsoTriState PlayOnEntry { get; set; } = MsoTriState.msoFalse;
        public MsoTriState RewindMovie { get; set; } = MsoTriState.msoFalse;
        public int StopAfterSlides { get; set; } = 1;
    }

    public partial class ActionSettings
    {
        readonly ActionSetting click = new ActionSetting();
        readonly ActionSetting over = new ActionSetting();
        public int Count { get { return 2; } }
        /// <summary>
        /// Any Index other than ppMouseOver gives the click setting in this stub, even a value
        /// outside the enumeration. PowerPoint accepts only ppMouseClick and ppMouseOver.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("_Default")] public ActionSetting this[PpMouseActivation Index] { get { return Index == PpMouseActivation.ppMouseOver ? over : click; } }
    }

    public partial class ActionSetting
    {
        public PpActionType Action { get; set; } = PpActionType.ppActionNone;
        public Hyperlink Hyperlink { get; } = new Hyperlink();
        public SoundEffect SoundEffect { get; } = new SoundEffect();
        public string Run { get; set; } = string.Empty;
        public string SlideShowName { get; set; } = string.Empty;
        public string ActionVerb { get; set; } = string.Empty;
    }
}
