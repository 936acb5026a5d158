// Stand-in for PowerPoint's TextFrame / TextRange / Font / ParagraphFormat / BulletFormat / Ruler objects.
// The text is laid out plainly (no renderer): characters half as wide as the font size, lines 1.2 times
// the font size high, words wrapped at the frame's width, so that bounds of paragraphs, lines, runs and
// characters are consistent with each other.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public partial class TextFrame
    {
        internal Shape shape;
        internal readonly List<Paragraph> paragraphs = new List<Paragraph>();
        internal readonly RulerLevel[] levels = Enumerable.Range(0, 9).Select(i => new RulerLevel()).ToArray();
        string text;
        List<TextLine> lines;
        Paragraph[] charParagraph;
        Run[] charRun;
        float[] charLeft, charWidth;
        int[] charLine;

        internal TextFrame(Shape shape) { this.shape = shape; }

        public float MarginLeft { get; set; } = 7.2f;
        public float MarginRight { get; set; } = 7.2f;
        public float MarginTop { get; set; } = 3.6f;
        public float MarginBottom { get; set; } = 3.6f;
        public MsoTextOrientation Orientation { get; set; } = MsoTextOrientation.msoTextOrientationHorizontal;
        public PpAutoSize AutoSize { get; set; } = PpAutoSize.ppAutoSizeNone;
        public MsoTriState WordWrap { get; set; } = MsoTriState.msoTrue;
        public MsoVerticalAnchor VerticalAnchor { get; set; } = MsoVerticalAnchor.msoAnchorTop;
        public MsoHorizontalAnchor HorizontalAnchor { get; set; } = MsoHorizontalAnchor.msoAnchorNone;
        public MsoTriState HasText { get { return Text.Length > 0 ? MsoTriState.msoTrue : MsoTriState.msoFalse; } }
        public Ruler Ruler { get { return new Ruler(levels); } }
        public TextRange TextRange { get { Layout(); return new TextRange(this, 0, text.Length); } }

        internal string Text { get { Layout(); return text; } }

        internal void Changed() { text = null; }

        // Replaces a range of the text; each paragraph keeps its format, new text takes the font at the range.
        internal void Replace(int start, int length, string value)
        {
            string all = Text;
            string replaced = all.Substring(0, start) + value + all.Substring(start + length);
            Run model = RunAt(start);
            List<Paragraph> old = new List<Paragraph>(paragraphs);
            paragraphs.Clear();
            string[] parts = replaced.Split('\r');
            for (int i = 0; i < parts.Length; i++)
            {
                Paragraph para = old.Count > 0 ? old[Math.Min(i, old.Count - 1)].CopyFormat() : new Paragraph();
                para.EndRun = new Run { Font = model.Font.Clone(), Language = model.Language };
                if (parts[i].Length > 0) para.Runs.Add(new Run { Text = parts[i], Font = model.Font.Clone(), Language = model.Language });
                paragraphs.Add(para);
            }
            Changed();
        }

        void Layout()
        {
            if (text != null) return;
            StringBuilder sb = new StringBuilder();
            List<Paragraph> paras = new List<Paragraph>();
            List<Run> runs = new List<Run>();
            for (int p = 0; p < paragraphs.Count; p++)
            {
                Paragraph para = paragraphs[p];
                foreach (Run run in para.Runs)
                    foreach (char c in run.Text) { sb.Append(c); paras.Add(para); runs.Add(run); }
                if (p < paragraphs.Count - 1)
                {
                    sb.Append('\r'); paras.Add(para);
                    runs.Add(para.Runs.Count > 0 ? para.Runs[para.Runs.Count - 1] : para.EndRun);
                }
            }
            text = sb.ToString();
            charParagraph = paras.ToArray();
            charRun = runs.ToArray();
            charLeft = new float[text.Length];
            charWidth = new float[text.Length];
            charLine = new int[text.Length];
            lines = new List<TextLine>();

            float frameWidth = Math.Max(1f, shape.Width - MarginLeft - MarginRight);
            float y = MarginTop;
            int i = 0;
            for (int p = 0; p < paragraphs.Count; p++)
            {
                Paragraph para = paragraphs[p];
                int end = i;
                while (end < text.Length && charParagraph[end] == para) end++;
                y += para.SpaceBefore;
                bool first = true;
                int start = i;
                while (true)
                {
                    float indent = para.MarginLeft + (first && !para.Bullet.visible ? para.FirstIndent : 0f);
                    float avail = frameWidth - indent;
                    int lineEnd = start;
                    float width = 0, size = para.EndRun.Font.Size;
                    int lastSpace = -1;
                    while (lineEnd < end)
                    {
                        char c = text[lineEnd];
                        float w = (c == '\r' || c == '\v') ? 0f : charRun[lineEnd].Font.Size * 0.5f;
                        if (WordWrap == MsoTriState.msoTrue && width + w > avail && lineEnd > start && c != ' ')
                        {
                            if (lastSpace >= start) lineEnd = lastSpace + 1;
                            break;
                        }
                        width += w;
                        if (c == ' ') lastSpace = lineEnd;
                        lineEnd++;
                        if (c == '\v') break;
                    }
                    if (lineEnd == start && start < end) lineEnd = start + 1;
                    float lineWidth = 0;
                    for (int k = start; k < lineEnd; k++)
                    {
                        char c = text[k];
                        charWidth[k] = (c == '\r' || c == '\v') ? 0f : charRun[k].Font.Size * 0.5f;
                        size = Math.Max(k == start ? 0 : size, charRun[k].Font.Size);
                        lineWidth += charWidth[k];
                    }
                    float offset = para.Alignment == PpParagraphAlignment.ppAlignCenter ? (avail - lineWidth) / 2f
                                 : para.Alignment == PpParagraphAlignment.ppAlignRight ? avail - lineWidth : 0f;
                    float x = indent + Math.Max(0f, offset);
                    for (int k = start; k < lineEnd; k++) { charLeft[k] = x; x += charWidth[k]; charLine[k] = lines.Count; }
                    float height = size * 1.2f * (para.SpaceWithin > 0 ? para.SpaceWithin : 1f);
                    lines.Add(new TextLine { Start = start, Length = lineEnd - start, Top = y, Height = height, Left = indent + Math.Max(0f, offset), Width = lineWidth });
                    y += height;
                    first = false;
                    start = lineEnd;
                    if (start >= end) break;
                }
                y += para.SpaceAfter;
                i = end;
            }
            float textHeight = y - MarginTop;
            float shift = VerticalAnchor == MsoVerticalAnchor.msoAnchorMiddle ? (shape.Height - MarginTop - MarginBottom - textHeight) / 2f
                        : VerticalAnchor == MsoVerticalAnchor.msoAnchorBottom ? shape.Height - MarginTop - MarginBottom - textHeight : 0f;
            if (shift > 0) foreach (TextLine line in lines) line.Top += shift;
        }

        internal Paragraph ParagraphAt(int index)
        {
            Layout();
            if (charParagraph.Length == 0) return paragraphs.Count > 0 ? paragraphs[0] : new Paragraph();
            return charParagraph[Math.Max(0, Math.Min(index, charParagraph.Length - 1))];
        }

        internal Run RunAt(int index)
        {
            Layout();
            if (charRun.Length == 0) return ParagraphAt(0).EndRun;
            return charRun[Math.Max(0, Math.Min(index, charRun.Length - 1))];
        }

        internal IEnumerable<KeyValuePair<int, int>> Spans(int start, int length, Func<int, object> key)
        {
            Layout();
            int i = start;
            while (i < start + length)
            {
                object k = key(i);
                int j = i;
                while (j < start + length && key(j) == k) j++;
                yield return new KeyValuePair<int, int>(i, j - i);
                i = j;
            }
        }

        internal object ParagraphKey(int i) { return charParagraph[i]; }
        internal object RunKey(int i) { return charRun[i]; }
        internal object LineKey(int i) { return lines[charLine[i]]; }

        internal IEnumerable<KeyValuePair<int, int>> ParagraphSpans(int start, int length)
        {
            // whole paragraphs touched by the range
            foreach (KeyValuePair<int, int> span in Spans(start, length, ParagraphKey))
            {
                Paragraph para = charParagraph[span.Key];
                int s = span.Key, e = span.Key + span.Value;
                while (s > 0 && charParagraph[s - 1] == para) s--;
                while (e < text.Length && charParagraph[e] == para) e++;
                yield return new KeyValuePair<int, int>(s, e - s);
            }
        }

        internal IEnumerable<KeyValuePair<int, int>> WordSpans(int start, int length)
        {
            Layout();
            int i = start;
            while (i < start + length)
            {
                int j = i;
                while (j < start + length && text[j] != ' ' && text[j] != '\r') j++;
                while (j < start + length && (text[j] == ' ' || text[j] == '\r')) j++;
                yield return new KeyValuePair<int, int>(i, j - i);
                i = j;
            }
        }

        internal float[] Bounds(int start, int length)
        {
            Layout();
            if (text.Length == 0 || length <= 0)
            {
                int at = Math.Min(start, Math.Max(0, text.Length - 1));
                float top = lines.Count > 0 && text.Length > 0 ? lines[charLine[at]].Top : MarginTop;
                float left = text.Length > 0 ? charLeft[at] : MarginLeft;
                return new float[] { shape.Left + MarginLeft + left, shape.Top + top, 0f, 0f };
            }
            int first = charLine[start], last = charLine[start + length - 1];
            float x = float.MaxValue, width = 0;
            for (int k = start; k < start + length; k++) { x = Math.Min(x, charLeft[k]); width += charWidth[k]; }
            if (first != last) { x = lines.Skip(first).Take(last - first + 1).Min(l => l.Left); width = lines.Skip(first).Take(last - first + 1).Max(l => l.Width); }
            return new float[] { shape.Left + MarginLeft + x, shape.Top + lines[first].Top, width, lines[last].Top + lines[last].Height - lines[first].Top };
        }
    }

    class TextLine
    {
        internal int Start, Length;
        internal float Top, Height, Left, Width;
    }

    // A paragraph of a text frame as read from the presentation.
    internal class Paragraph
    {
        internal readonly List<Run> Runs = new List<Run>();
        internal Run EndRun = new Run();
        internal int Level = 1;
        internal PpParagraphAlignment Alignment = PpParagraphAlignment.ppAlignLeft;
        internal float SpaceBefore, SpaceAfter, SpaceWithin = 1f;
        internal float MarginLeft, FirstIndent;
        internal PpDirection Direction = PpDirection.ppDirectionLeftToRight;
        internal Bullet Bullet = new Bullet();
        internal int Number = 1;

        internal Paragraph CopyFormat()
        {
            return new Paragraph
            {
                Level = Level, Alignment = Alignment, SpaceBefore = SpaceBefore, SpaceAfter = SpaceAfter, SpaceWithin = SpaceWithin,
                MarginLeft = MarginLeft, FirstIndent = FirstIndent, Direction = Direction, Bullet = Bullet, Number = Number
            };
        }
    }

    internal class Bullet
    {
        internal bool visible;
        internal PpBulletType type = PpBulletType.ppBulletNone;
        internal int character = 8226;
        internal string fontName;
        internal float relativeSize = 1f;
        internal int? color;
        internal PpNumberedBulletStyle style = PpNumberedBulletStyle.ppBulletArabicPeriod;
        internal int startValue = 1;
        internal byte[] picture;
    }

    internal class Run
    {
        internal string Text = string.Empty;
        internal Font Font = new Font();
        internal MsoLanguageID Language = MsoLanguageID.msoLanguageIDEnglishUS;
        internal ActionSettings Actions = new ActionSettings();
    }

    public partial class TextRange
    {
        readonly TextFrame frame;
        readonly int start, length;

        internal TextRange(TextFrame frame, int start, int length)
        {
            this.frame = frame;
            this.start = start;
            this.length = Math.Max(0, length);
        }

        public string Text { get { return frame.Text.Substring(start, length); } set { frame.Replace(start, length, value ?? string.Empty); } }
        public int Start { get { return start + 1; } }
        public int Length { get { return length; } }
        public int Count { get { return 1; } }
        public TextFrame Parent { get { return frame; } }

        public float BoundLeft { get { return frame.Bounds(start, length)[0]; } }
        public float BoundTop { get { return frame.Bounds(start, length)[1]; } }
        public float BoundWidth { get { return frame.Bounds(start, length)[2]; } }
        public float BoundHeight { get { return frame.Bounds(start, length)[3]; } }

        /// <summary>
        /// Setting this is ignored here, while PowerPoint changes the paragraphs' outline level.
        /// </summary>
        public int IndentLevel { get { return frame.ParagraphAt(start).Level; } set { } }
        public Font Font { get { return frame.RunAt(start).Font; } }
        /// <summary>
        /// Setting this is ignored here, while PowerPoint changes the language of the text.
        /// </summary>
        public MsoLanguageID LanguageID { get { return frame.RunAt(start).Language; } set { } }
        public ParagraphFormat ParagraphFormat { get { return new ParagraphFormat(frame, frame.ParagraphAt(start)); } }
        public ActionSettings ActionSettings { get { return frame.RunAt(start).Actions; } }

        public TextRange Paragraphs(int Start = -1, int Length = -1) { return Pick(frame.ParagraphSpans(start, length).Distinct().ToList(), Start, Length); }
        public TextRange Lines(int Start = -1, int Length = -1) { return Pick(frame.Spans(start, length, frame.LineKey).ToList(), Start, Length); }
        public TextRange Runs(int Start = -1, int Length = -1) { return Pick(frame.Spans(start, length, frame.RunKey).ToList(), Start, Length); }
        public TextRange Words(int Start = -1, int Length = -1) { return Pick(frame.WordSpans(start, length).ToList(), Start, Length); }
        /// <summary>
        /// Sentences are the same as paragraphs here, while PowerPoint splits text at sentence
        /// ends.
        /// </summary>
        public TextRange Sentences(int Start = -1, int Length = -1) { return Paragraphs(Start, Length); }

        public TextRange Characters(int Start = -1, int Length = -1)
        {
            if (Start < 0) return this;
            int s = Math.Min(Math.Max(Start, 1) - 1, length);
            int l = Length < 0 ? 1 : Length;
            return new TextRange(frame, start + s, Math.Min(l, length - s));
        }

        TextRange Pick(List<KeyValuePair<int, int>> spans, int Start, int Length)
        {
            if (Start < 0) return this;
            if (Start < 1 || Start > spans.Count) return new TextRange(frame, start + length, 0);
            int last = Math.Min(spans.Count, Start + Math.Max(1, Length) - 1);
            int s = spans[Start - 1].Key;
            return new TextRange(frame, s, spans[last - 1].Key + spans[last - 1].Value - s);
        }

        /// <summary>
        /// Both run-direction calls do nothing here, while PowerPoint sets the direction of the
        /// text.
        /// </summary>
        public void LtrRun() { }
        public void RtlRun() { }
        public override string ToString() { return Text; }
    }

    public partial class Font
    {
        public string Name { get; set; } = "Calibri";
        public string NameFarEast { get; set; } = string.Empty;
        public string NameOther { get; set; } = string.Empty;
        public string NameAscii { get; set; } = string.Empty;
        public string NameComplexScript { get; set; } = string.Empty;
        public float Size { get; set; } = 18f;
        public MsoTriState Bold { get; set; } = MsoTriState.msoFalse;
        public MsoTriState Italic { get; set; } = MsoTriState.msoFalse;
        public MsoTriState Underline { get; set; } = MsoTriState.msoFalse;
        public MsoTriState Shadow { get; set; } = MsoTriState.msoFalse;
        public MsoTriState Emboss { get; set; } = MsoTriState.msoFalse;
        public MsoTriState Subscript { get { return BaselineOffset < 0 ? MsoTriState.msoTrue : MsoTriState.msoFalse; } }
        public MsoTriState Superscript { get { return BaselineOffset > 0 ? MsoTriState.msoTrue : MsoTriState.msoFalse; } }
        public float BaselineOffset { get; set; }
        public ColorFormat Color { get; internal set; } = new ColorFormat();
        /// <summary>
        /// Both values are fixed here, while PowerPoint reports them for the actual font.
        /// </summary>
        public MsoTriState Embedded { get { return MsoTriState.msoFalse; } }
        public MsoTriState Embeddable { get { return MsoTriState.msoTrue; } }

        internal Font Clone()
        {
            Font f = (Font)MemberwiseClone();
            f.Color = new ColorFormat { RGB = Color.RGB, SchemeColor = Color.SchemeColor, Type = Color.Type };
            return f;
        }
    }

    public partial class ParagraphFormat
    {
        readonly TextFrame frame;
        readonly Paragraph paragraph;

        internal ParagraphFormat(TextFrame frame, Paragraph paragraph) { this.frame = frame; this.paragraph = paragraph; }

        public PpParagraphAlignment Alignment { get { return paragraph.Alignment; } set { paragraph.Alignment = value; } }
        /// <summary>
        /// This is fixed at baseline here and setting it is ignored, while PowerPoint keeps the
        /// alignment of each paragraph.
        /// </summary>
        public PpBaselineAlignment BaseLineAlignment { get { return PpBaselineAlignment.ppBaselineAlignBaseline; } set { } }
        public float SpaceBefore { get { return paragraph.SpaceBefore; } set { paragraph.SpaceBefore = value; frame.Changed(); } }
        public float SpaceAfter { get { return paragraph.SpaceAfter; } set { paragraph.SpaceAfter = value; frame.Changed(); } }
        public float SpaceWithin { get { return paragraph.SpaceWithin; } set { paragraph.SpaceWithin = value; frame.Changed(); } }
        /// <summary>
        /// These rules are fixed here, so spacing before and after always counts in points and
        /// spacing within always counts in lines. PowerPoint keeps them per paragraph.
        /// </summary>
        public MsoTriState LineRuleBefore { get { return MsoTriState.msoFalse; } }
        public MsoTriState LineRuleAfter { get { return MsoTriState.msoFalse; } }
        public MsoTriState LineRuleWithin { get { return MsoTriState.msoTrue; } }
        public PpDirection TextDirection { get { return paragraph.Direction; } set { paragraph.Direction = value; } }
        public BulletFormat Bullet { get { return new BulletFormat(paragraph); } }
    }

    public partial class BulletFormat
    {
        readonly Paragraph paragraph;

        internal BulletFormat(Paragraph paragraph) { this.paragraph = paragraph; }

        Bullet b { get { return paragraph.Bullet; } }
        Font TextFont { get { return paragraph.Runs.Count > 0 ? paragraph.Runs[0].Font : paragraph.EndRun.Font; } }

        public MsoTriState Visible { get { return b.visible ? MsoTriState.msoTrue : MsoTriState.msoFalse; } set { b.visible = value != MsoTriState.msoFalse; } }
        public PpBulletType Type { get { return b.visible ? b.type : PpBulletType.ppBulletNone; } set { b.type = value; } }
        public int Character { get { return b.character; } set { b.character = value; } }
        public float RelativeSize { get { return b.relativeSize; } set { b.relativeSize = value; } }
        public MsoTriState UseTextFont { get { return b.fontName == null ? MsoTriState.msoTrue : MsoTriState.msoFalse; } }
        public MsoTriState UseTextColor { get { return b.color == null ? MsoTriState.msoTrue : MsoTriState.msoFalse; } }
        public PpNumberedBulletStyle Style { get { return b.style; } set { b.style = value; } }
        public int StartValue { get { return b.startValue; } set { b.startValue = value; } }
        public int Number { get { return paragraph.Number; } }

        public Font Font
        {
            get
            {
                Font f = TextFont.Clone();
                if (b.fontName != null) f.Name = b.fontName;
                f.Size = TextFont.Size * b.relativeSize;
                if (b.color != null) f.Color.RGB = b.color.Value;
                return f;
            }
        }
    }

    public partial class Ruler
    {
        readonly RulerLevel[] levels;
        internal Ruler(RulerLevel[] levels) { this.levels = levels; }
        public RulerLevels Levels { get { return new RulerLevels(levels); } }
    }

    public partial class RulerLevels
    {
        readonly RulerLevel[] levels;
        internal RulerLevels(RulerLevel[] levels) { this.levels = levels; }
        public int Count { get { return 5; } }
        /// <summary>
        /// An index outside 1..9 is moved to the nearest level here, while PowerPoint raises an
        /// error.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("_Default")] public RulerLevel this[int Index] { get { return levels[Math.Max(1, Math.Min(Index, levels.Length)) - 1]; } }
    }

    public partial class RulerLevel
    {
        public float FirstMargin { get; set; }
        public float LeftMargin { get; set; }
    }
}
