// Stand-in for PowerPoint's animation objects (TimeLine, Sequence, Effect, Timing, EffectInformation,
// EffectParameters, AnimationBehaviors and their effects) and the slide's ColorScheme, filled from the
// slide's p:timing tree.
using System;
using System.Collections.Generic;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public partial class TimeLine
    {
        public Sequence MainSequence { get; } = new Sequence();
        public Sequences InteractiveSequences { get; } = new Sequences();
    }

    public partial class Sequences : ItemCollection<Sequence>
    {
    }

    public partial class Sequence : ItemCollection<Effect>
    {
        internal Effect Add(Effect effect) { items.Add(effect); effect.sequence = this; return effect; }

        public Effect FindFirstAnimationFor(Shape Shape) { return items.Find(e => e.Shape == Shape); }
    }

    public partial class Effect
    {
        internal Sequence sequence;
        internal int paragraph;

        public Shape Shape { get; internal set; }
        public MsoAnimEffect EffectType { get; set; } = MsoAnimEffect.msoAnimEffectCustom;
        public MsoTriState Exit { get; set; } = MsoTriState.msoFalse;
        public int Index { get { return sequence.items.IndexOf(this) + 1; } }
        public string DisplayName { get { return Shape == null ? EffectType.ToString() : Shape.Name + ": " + EffectType.ToString().Replace("msoAnimEffect", ""); } }
        public int Paragraph { get { return paragraph; } set { paragraph = value; } }
        public Timing Timing { get; } = new Timing();
        public EffectInformation EffectInformation { get; } = new EffectInformation();
        public EffectParameters EffectParameters { get; } = new EffectParameters();
        public AnimationBehaviors Behaviors { get; } = new AnimationBehaviors();
        public int TextRangeStart { get; internal set; }
        public int TextRangeLength { get; internal set; }
    }

    public partial class Timing
    {
        public float Duration { get; set; } = 0.5f;
        public float TriggerDelayTime { get; set; }
        public MsoAnimTriggerType TriggerType { get; set; } = MsoAnimTriggerType.msoAnimTriggerOnPageClick;
        public Shape TriggerShape { get; internal set; }
        public MsoAnimEffectRestart Restart { get; set; } = MsoAnimEffectRestart.msoAnimEffectRestartNever;
        public int RepeatCount { get; set; } = 1;
        public float RepeatDuration { get; set; }
        public MsoTriState RewindAtEnd { get; set; } = MsoTriState.msoFalse;
        public MsoTriState AutoReverse { get; set; } = MsoTriState.msoFalse;
        public float Accelerate { get; set; }
        public float Decelerate { get; set; }
        public MsoTriState SmoothStart { get; set; } = MsoTriState.msoFalse;
        public MsoTriState SmoothEnd { get; set; } = MsoTriState.msoFalse;

        public float Speed
        {
            get { return Duration; }
            set { Duration = value; }
        }
    }

    public partial class EffectInformation
    {
        public MsoAnimAfterEffect AfterEffect { get; internal set; } = MsoAnimAfterEffect.msoAnimAfterEffectNone;
        public MsoTriState AnimateBackground { get; internal set; } = MsoTriState.msoFalse;
        public MsoTriState AnimateTextInReverse { get; internal set; } = MsoTriState.msoFalse;
        public MsoAnimateByLevel BuildByLevelEffect { get; internal set; } = MsoAnimateByLevel.msoAnimateLevelNone;
        public ColorFormat Dim { get; } = new ColorFormat();
        public PlaySettings PlaySettings { get; } = new PlaySettings();
        public SoundEffect SoundEffect { get; } = new SoundEffect();
        public MsoAnimTextUnitEffect TextUnitEffect { get; internal set; } = MsoAnimTextUnitEffect.msoAnimTextUnitEffectByParagraph;
    }

    public partial class EffectParameters
    {
        internal float? amount, size;
        internal MsoAnimDirection? direction;
        internal string fontName;

        public float Amount { get { if (amount == null) throw new System.Runtime.InteropServices.COMException("Amount does not apply to this effect."); return amount.Value; } set { amount = value; } }
        public ColorFormat Color2 { get; } = new ColorFormat();
        public MsoAnimDirection Direction { get { if (direction == null) throw new System.Runtime.InteropServices.COMException("Direction does not apply to this effect."); return direction.Value; } set { direction = value; } }
        public string FontName { get { if (fontName == null) throw new System.Runtime.InteropServices.COMException("FontName does not apply to this effect."); return fontName; } set { fontName = value; } }
        public MsoTriState Relative { get; set; } = MsoTriState.msoFalse;
        public float Size { get { if (size == null) throw new System.Runtime.InteropServices.COMException("Size does not apply to this effect."); return size.Value; } set { size = value; } }
    }

    public partial class AnimationBehaviors : ItemCollection<AnimationBehavior>
    {
        internal AnimationBehavior Add(AnimationBehavior behavior) { items.Add(behavior); return behavior; }
    }

    public partial class AnimationBehavior
    {
        public MsoAnimType Type { get; set; } = MsoAnimType.msoAnimTypeNone;
        public MsoAnimAdditive Additive { get; set; } = MsoAnimAdditive.msoAnimAdditiveAddBase;
        public MsoAnimAccumulate Accumulate { get; set; } = MsoAnimAccumulate.msoAnimAccumulateNone;
        public Timing Timing { get; } = new Timing();
        public SetEffect SetEffect { get; } = new SetEffect();
        public MotionEffect MotionEffect { get; } = new MotionEffect();
        public ColorEffect ColorEffect { get; } = new ColorEffect();
        public PropertyEffect PropertyEffect { get; } = new PropertyEffect();
        public RotationEffect RotationEffect { get; } = new RotationEffect();
        public ScaleEffect ScaleEffect { get; } = new ScaleEffect();
        public FilterEffect FilterEffect { get; } = new FilterEffect();
    }

    public partial class SetEffect
    {
        public MsoAnimProperty Property { get; set; } = MsoAnimProperty.msoAnimNone;
        public object To { get; set; }
    }

    public partial class MotionEffect
    {
        public float ByX { get; set; }
        public float ByY { get; set; }
        public float FromX { get; set; }
        public float FromY { get; set; }
        public float ToX { get; set; }
        public float ToY { get; set; }
        public string Path { get; set; } = string.Empty;
    }

    public partial class ColorEffect
    {
        public ColorFormat By { get; } = new ColorFormat();
        public ColorFormat From { get; } = new ColorFormat();
        public ColorFormat To { get; } = new ColorFormat();
    }

    public partial class PropertyEffect
    {
        public MsoAnimProperty Property { get; set; } = MsoAnimProperty.msoAnimNone;
        public object From { get; set; }
        public object To { get; set; }
    }

    public partial class RotationEffect
    {
        public float By { get; set; }
        public float From { get; set; }
        public float To { get; set; }
    }

    public partial class ScaleEffect
    {
        public float ByX { get; set; }
        public float ByY { get; set; }
        public float FromX { get; set; }
        public float FromY { get; set; }
        public float ToX { get; set; }
        public float ToY { get; set; }
    }

    public partial class FilterEffect
    {
        public MsoAnimFilterEffectType Type { get; set; } = MsoAnimFilterEffectType.msoAnimFilterEffectTypeNone;
        public MsoAnimFilterEffectSubtype Subtype { get; set; } = MsoAnimFilterEffectSubtype.msoAnimFilterEffectSubtypeNone;
        public MsoTriState Reveal { get; set; } = MsoTriState.msoFalse;
    }

    public partial class ColorScheme
    {
        internal readonly Dictionary<PpColorSchemeIndex, int> colors = new Dictionary<PpColorSchemeIndex, int>();
        public int Count { get { return 8; } }
        public RGBColor Colors(PpColorSchemeIndex SchemeColor) { return get_Colors(SchemeColor); }
        /// <summary>
        /// A scheme slot that was never filled reads as 0 here, while each of PowerPoint's eight
        /// scheme colors always holds a value.
        /// </summary>
        public RGBColor get_Colors(PpColorSchemeIndex SchemeColor)
        {
            int rgb;
            colors.TryGetValue(SchemeColor, out rgb);
            return new RGBColor { RGB = rgb };
        }
    }

    public partial class RGBColor
    {
        public int RGB { get; set; }
    }

    public partial class Slide
    {
        public ColorScheme ColorScheme { get; internal set; } = new ColorScheme();
    }

    public enum MsoAnimAdditive { msoAnimAdditiveAddBase = 1, msoAnimAdditiveAddSum = 2 }
    public enum MsoAnimAccumulate { msoAnimAccumulateNone = 1, msoAnimAccumulateAlways = 2 }
    public enum MsoAnimFilterEffectType
    {
        msoAnimFilterEffectTypeNone = 0, msoAnimFilterEffectTypeBarn = 1, msoAnimFilterEffectTypeBlinds = 2,
        msoAnimFilterEffectTypeBox = 3, msoAnimFilterEffectTypeCheckerboard = 4, msoAnimFilterEffectTypeCircle = 5,
        msoAnimFilterEffectTypeDiamond = 6, msoAnimFilterEffectTypeDissolve = 7, msoAnimFilterEffectTypeFade = 8,
        msoAnimFilterEffectTypeImage = 9, msoAnimFilterEffectTypePixelate = 10, msoAnimFilterEffectTypePlus = 11,
        msoAnimFilterEffectTypeRandomBar = 12, msoAnimFilterEffectTypeSlide = 13, msoAnimFilterEffectTypeStretch = 14,
        msoAnimFilterEffectTypeStrips = 15, msoAnimFilterEffectTypeWedge = 16, msoAnimFilterEffectTypeWheel = 17,
        msoAnimFilterEffectTypeWipe = 18
    }
    /// <summary>
    /// Only the None subtype is listed here, where the type library names many subtypes for the
    /// filters.
    /// </summary>
    public enum MsoAnimFilterEffectSubtype { msoAnimFilterEffectSubtypeNone = 0 }
}
