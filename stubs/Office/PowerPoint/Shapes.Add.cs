// Stand-in for PowerPoint's Shapes.AddTextbox / Shapes.AddOLEObject and TextRange.Copy / Paste (the
// clipboard holds the copied paragraphs with their format), Presentation.DefaultLanguageID.
using System;
using System.Collections.Generic;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public partial class Shapes
    {
        public Shape AddTextbox(MsoTextOrientation Orientation, float Left, float Top, float Width, float Height)
        {
            Shape shape = new Shape { Id = NextId(), Type = MsoShapeType.msoTextBox, AutoShapeType = MsoAutoShapeType.msoShapeRectangle, Left = Left, Top = Top, Width = Width, Height = Height };
            shape.Name = "TextBox " + (shape.Id - 1);
            shape.textFrame = new TextFrame(shape) { Orientation = Orientation };
            shape.textFrame.paragraphs.Add(new Paragraph());
            return Add(shape);
        }

        /// <summary>
        /// No OLE object is created: ClassName, DisplayAsIcon and the icon arguments are ignored,
        /// FileName is only recorded as the link source, and a missing size becomes 100 points.
        /// PowerPoint builds the object from the class or file instead.
        /// </summary>
        public Shape AddOLEObject(float Left = 0, float Top = 0, float Width = -1, float Height = -1, string ClassName = "", string FileName = "",
            MsoTriState DisplayAsIcon = MsoTriState.msoFalse, string IconFileName = "", int IconIndex = 0, string IconLabel = "", MsoTriState Link = MsoTriState.msoFalse)
        {
            Shape shape = new Shape { Id = NextId(), Type = Link == MsoTriState.msoTrue ? MsoShapeType.msoLinkedOLEObject : MsoShapeType.msoEmbeddedOLEObject, Left = Left, Top = Top, Width = Width < 0 ? 100 : Width, Height = Height < 0 ? 100 : Height };
            shape.Name = "Object " + (shape.Id - 1);
            shape.LinkFormat.SourceFullName = FileName ?? string.Empty;
            return Add(shape);
        }
    }

    public partial class TextRange
    {
        /// <summary>
        /// The clipboard is a static list inside this process, not the Windows clipboard that
        /// PowerPoint uses, so text copied here never reaches other programs and text they copy is
        /// never pasted.
        /// </summary>
        static List<Paragraph> clipboard;

        public void Copy()
        {
            clipboard = new List<Paragraph>();
            foreach (KeyValuePair<int, int> span in frame.ParagraphSpans(start, length))
            {
                Paragraph source = frame.ParagraphAt(span.Key);
                Paragraph copy = source.CopyFormat();
                copy.EndRun = source.EndRun;
                for (int i = span.Key; i < span.Key + span.Value; i++)
                {
                    char c = frame.Text[i];
                    if (c == '\r' || i < start || i >= start + length) continue;
                    Run run = frame.RunAt(i);
                    if (copy.Runs.Count == 0 || copy.Runs[copy.Runs.Count - 1].Font != run.Font)
                        copy.Runs.Add(new Run { Font = run.Font, Language = run.Language, Actions = run.Actions });
                    copy.Runs[copy.Runs.Count - 1].Text += c;
                }
                clipboard.Add(copy);
            }
        }

        /// <summary>
        /// PowerPoint replaces only this range and returns the pasted text, but here every
        /// paragraph of the frame is replaced and the whole frame's range is returned.
        /// </summary>
        public TextRange Paste()
        {
            if (clipboard == null) throw new System.Runtime.InteropServices.COMException("The clipboard is empty.");
            frame.paragraphs.Clear();
            foreach (Paragraph p in clipboard)
            {
                Paragraph copy = p.CopyFormat();
                copy.EndRun = p.EndRun;
                foreach (Run r in p.Runs) copy.Runs.Add(new Run { Text = r.Text, Font = r.Font.Clone(), Language = r.Language, Actions = r.Actions });
                frame.paragraphs.Add(copy);
            }
            frame.Changed();
            return frame.TextRange;
        }
    }

    public partial class Presentation
    {
        public MsoLanguageID DefaultLanguageID { get; set; } = MsoLanguageID.msoLanguageIDEnglishUS;
    }
}
