// Part of the PowerPoint stand-in: reads an Open XML presentation (through DocumentFormat.OpenXml for the
// package, System.Xml.Linq for the parts' XML) into the object model: slide size, masters and layouts,
// slides with their shapes (position, size, rotation, text, pictures, tables, media, links), notes,
// transitions and the animation sequences.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DocumentFormat.OpenXml.Packaging;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    /// <summary>
    /// Reads a presentation package into the object model. Read takes the slide size, the show
    /// settings, one theme and one master from the presentation part, then builds each slide listed
    /// in sldIdLst through ReadSlide. ReadSlide resolves placeholders against the slide's layout
    /// and that master, then reads shapes, text, tables, the transition and the animations. The
    /// static defaultTextStyle is set by Read and used by later text reads, so Read has to run
    /// before ReadSlide is called on its own.
    /// </summary>
    internal class Theme
    {
        internal string MajorFont = "Calibri", MinorFont = "Calibri";
        internal readonly Dictionary<string, int> Colors = new Dictionary<string, int>();
    }

    internal static class PackageReader
    {
        static readonly XNamespace A = "http://schemas.openxmlformats.org/drawingml/2006/main";
        static readonly XNamespace P = "http://schemas.openxmlformats.org/presentationml/2006/main";
        static readonly XNamespace R = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
        const float Emu = 12700f;

        static XElement Load(OpenXmlPart part)
        {
            using (Stream s = part.GetStream(FileMode.Open, FileAccess.Read)) return XDocument.Load(s).Root;
        }

        static float Attr(XElement e, string name, float fallback)
        {
            XAttribute a = e == null ? null : e.Attribute(name);
            float v;
            return a != null && float.TryParse(a.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : fallback;
        }

        static string Attr(XElement e, string name) { XAttribute a = e == null ? null : e.Attribute(name); return a == null ? null : a.Value; }

        internal static void Read(Presentation presentation)
        {
            PresentationPart part = presentation.document.PresentationPart;
            XElement root = Load(part);
            XElement size = root.Element(P + "sldSz");
            presentation.PageSetup.SlideWidth = Attr(size, "cx", 9144000) / Emu;
            presentation.PageSetup.SlideHeight = Attr(size, "cy", 6858000) / Emu;
            string type = Attr(size, "type");
            presentation.PageSetup.SlideSize = type == null ? PpSlideSizeType.ppSlideSizeCustom
                : type.StartsWith("screen") ? PpSlideSizeType.ppSlideSizeOnScreen : type == "letter" ? PpSlideSizeType.ppSlideSizeLetterPaper
                : type == "A4" ? PpSlideSizeType.ppSlideSizeA4Paper : type == "35mm" ? PpSlideSizeType.ppSlideSize35MM
                : type == "overhead" ? PpSlideSizeType.ppSlideSizeOverhead : type == "banner" ? PpSlideSizeType.ppSlideSizeBanner : PpSlideSizeType.ppSlideSizeCustom;
            presentation.PageSetup.FirstSlideNumber = (int)Attr(root, "firstSlideNum", 1);
            defaultTextStyle = root.Element(P + "defaultTextStyle");

            if (part.PresentationPropertiesPart != null)
            {
                XElement show = Load(part.PresentationPropertiesPart).Element(P + "showPr");
                // Only the useTimings and loop flags of the show properties are taken. Real
                // PowerPoint also reads the show type, slide range and the other slide show
                // settings stored here, which keep their defaults in this stub.
                if (Attr(show, "useTimings") == "0") presentation.SlideShowSettings.AdvanceMode = PpSlideShowAdvanceMode.ppSlideShowManualAdvance;
                if (Attr(show, "loop") == "1") presentation.SlideShowSettings.LoopUntilStopped = MsoTriState.msoTrue;
            }

            // Only the first slide master and its theme are read, and every slide, layout and
            // notes page afterwards inherits from this one master. Real PowerPoint keeps each
            // master of the package as its own design, so a file with several masters reads here
            // as if all slides used the first.
            SlideMasterPart masterPart = part.SlideMasterParts.First();
            presentation.theme = ReadTheme(masterPart.ThemePart ?? part.ThemePart);
            Master master = new Master { design = new Design(), Width = presentation.PageSetup.SlideWidth, Height = presentation.PageSetup.SlideHeight };
            master.design.master = master;
            master.element = Load(masterPart);
            master.textStyles = master.element.Element(P + "txStyles");
            master.Name = Attr(master.element.Element(P + "cSld"), "name") ?? "Office Theme";
            master.design.Name = master.Name;
            presentation.slideMaster = master;
            Context masterContext = new Context { presentation = presentation, part = masterPart, master = master };
            ReadShapes(masterContext, master.element.Element(P + "cSld").Element(P + "spTree"), master.Shapes);
            ReadTimeLine(masterContext, master.element.Element(P + "timing"), master.TimeLine, master.Shapes);

            XElement list = root.Element(P + "sldIdLst");
            if (list != null)
                foreach (XElement id in list.Elements(P + "sldId"))
                {
                    SlidePart slidePart = (SlidePart)part.GetPartById(Attr(id, R + "id"));
                    presentation.slides.items.Add(ReadSlide(presentation, slidePart, (int)Attr(id, "id", 256)));
                }
        }

        static XElement defaultTextStyle;

        static Theme ReadTheme(ThemePart part)
        {
            Theme theme = new Theme();
            if (part == null) return theme;
            XElement root = Load(part);
            XElement scheme = root.Descendants(A + "clrScheme").FirstOrDefault();
            if (scheme != null)
                foreach (XElement c in scheme.Elements())
                {
                    XElement v = c.Elements().FirstOrDefault();
                    string hex = v == null ? null : v.Name.LocalName == "sysClr" ? Attr(v, "lastClr") : Attr(v, "val");
                    if (hex != null && hex.Length == 6) theme.Colors[c.Name.LocalName] = Rgb(hex);
                }
            XElement fonts = root.Descendants(A + "fontScheme").FirstOrDefault();
            if (fonts != null)
            {
                theme.MajorFont = Attr(fonts.Element(A + "majorFont")?.Element(A + "latin"), "typeface") ?? theme.MajorFont;
                theme.MinorFont = Attr(fonts.Element(A + "minorFont")?.Element(A + "latin"), "typeface") ?? theme.MinorFont;
            }
            return theme;
        }

        static int Rgb(string hex)
        {
            int v = int.Parse(hex, NumberStyles.HexNumber);
            return ((v >> 16) & 0xFF) | (v & 0xFF00) | ((v & 0xFF) << 16);
        }

        // Reading context: the part whose relationships resolve r:ids, and the master and layout for inheritance.
        class Context
        {
            internal Presentation presentation;
            internal OpenXmlPart part;
            internal Master master;
            internal XElement layout;
            internal Slide slide;
        }

        internal static Slide ReadSlide(Presentation presentation, SlidePart part, int id)
        {
            Slide slide = new Slide { presentation = presentation, part = part, SlideID = id, Name = presentation.NextSlideName() };
            XElement root = Load(part);
            Context context = new Context { presentation = presentation, part = part, master = presentation.slideMaster, slide = slide };
            if (part.SlideLayoutPart != null) context.layout = Load(part.SlideLayoutPart);
            string layoutType = Attr(context.layout, "type");
            slide.Layout = layoutType == "title" ? PpSlideLayout.ppLayoutTitle : layoutType == "titleOnly" ? PpSlideLayout.ppLayoutTitleOnly
                : layoutType == "blank" ? PpSlideLayout.ppLayoutBlank : layoutType == "tbl" ? PpSlideLayout.ppLayoutTable
                : layoutType == "twoObj" ? PpSlideLayout.ppLayoutTwoColumnText : layoutType == "obj" || layoutType == "tx" ? PpSlideLayout.ppLayoutText : PpSlideLayout.ppLayoutCustom;
            slide.layout = new Master { design = presentation.slideMaster.design, element = context.layout, Name = Attr(context.layout?.Element(P + "cSld"), "name") };
            // The slide's show attribute is not read, so a slide hidden in the file stays shown in
            // this stub, whereas real PowerPoint reports it through SlideShowTransition.Hidden.
            if (Attr(root, "showMasterSp") == "0") slide.DisplayMasterShapes = MsoTriState.msoFalse;
            XElement cSld = root.Element(P + "cSld");
            if (Attr(cSld, "name") != null) slide.Name = Attr(cSld, "name");
            XElement bg = cSld.Element(P + "bg") ?? context.layout?.Element(P + "cSld")?.Element(P + "bg") ?? context.master.element.Element(P + "cSld")?.Element(P + "bg");
            XElement bgFill = bg?.Element(P + "bgPr")?.Element(A + "solidFill") ?? bg?.Element(P + "bgRef");
            if (cSld.Element(P + "bg") != null) slide.FollowMasterBackground = MsoTriState.msoFalse;
            slide.Background = new ShapeRange();
            if (bgFill != null)
            {
                int rgb = Color(context, bgFill);
                slide.Background.Fill.Visible = MsoTriState.msoTrue;
                slide.Background.Fill.ForeColor.RGB = rgb;
                slide.BackgroundColor = System.Drawing.Color.FromArgb(rgb & 0xFF, (rgb >> 8) & 0xFF, (rgb >> 16) & 0xFF);
            }
            foreach (KeyValuePair<string, int> c in presentation.theme.Colors)
            {
                PpColorSchemeIndex index = c.Key == "lt1" ? PpColorSchemeIndex.ppBackground : c.Key == "dk1" ? PpColorSchemeIndex.ppForeground
                    : c.Key == "dk2" ? PpColorSchemeIndex.ppTitle : c.Key == "accent1" ? PpColorSchemeIndex.ppFill
                    : c.Key == "accent2" ? PpColorSchemeIndex.ppAccent1 : c.Key == "hlink" ? PpColorSchemeIndex.ppAccent2
                    : c.Key == "folHlink" ? PpColorSchemeIndex.ppAccent3 : c.Key == "lt2" ? PpColorSchemeIndex.ppShadow : PpColorSchemeIndex.ppNotSchemeColor;
                if (index != PpColorSchemeIndex.ppNotSchemeColor) slide.ColorScheme.colors[index] = c.Value;
            }

            ReadShapes(context, cSld.Element(P + "spTree"), slide.Shapes);
            ReadTransition(context, root.Element(P + "transition") ?? root.Descendants(P + "transition").FirstOrDefault(), slide.SlideShowTransition);
            ReadTimeLine(context, root.Element(P + "timing"), slide.TimeLine, slide.Shapes);

            foreach (Shape shape in AllShapes(slide.Shapes))
            {
                if (shape.ActionSettings[PpMouseActivation.ppMouseClick].Action == PpActionType.ppActionHyperlink)
                    slide.Hyperlinks.items.Add(shape.ActionSettings[PpMouseActivation.ppMouseClick].Hyperlink);
                if (shape.textFrame != null)
                    foreach (Paragraph para in shape.textFrame.paragraphs)
                        foreach (Run run in para.Runs)
                            if (run.Actions[PpMouseActivation.ppMouseClick].Action == PpActionType.ppActionHyperlink)
                                slide.Hyperlinks.items.Add(run.Actions[PpMouseActivation.ppMouseClick].Hyperlink);
            }

            XElement tags = cSld.Element(P + "custDataLst")?.Element(P + "tags");
            if (tags != null && Attr(tags, R + "id") != null)
            {
                XElement tagList = Load(part.GetPartById(Attr(tags, R + "id")));
                foreach (XElement tag in tagList.Elements(P + "tag")) slide.Tags.Add(Attr(tag, "name"), Attr(tag, "val"));
            }

            if (part.NotesSlidePart != null)
            {
                // Notes shapes are read with the slide master as master and with no layout, so
                // notes placeholders take their inherited positions and text styles from the slide
                // master. Real PowerPoint resolves them against the notes master instead.
                Context notes = new Context { presentation = presentation, part = part.NotesSlidePart, master = presentation.slideMaster };
                ReadShapes(notes, Load(part.NotesSlidePart).Element(P + "cSld").Element(P + "spTree"), slide.NotesPage.Shapes);
            }
            return slide;
        }

        static string Attr(XElement e, XName name) { XAttribute a = e == null ? null : e.Attribute(name); return a == null ? null : a.Value; }

        internal static IEnumerable<Shape> AllShapes(ItemCollection<Shape> shapes)
        {
            foreach (Shape s in shapes.items)
            {
                yield return s;
                foreach (Shape g in AllShapes(s.GroupItems)) yield return g;
            }
        }

        static void ReadShapes(Context context, XElement tree, ItemCollection<Shape> shapes)
        {
            if (tree == null) return;
            foreach (XElement e in tree.Elements())
            {
                Shape shape = ReadShape(context, e);
                if (shape == null) continue;
                if (shapes is Shapes) ((Shapes)shapes).Add(shape); else shapes.items.Add(shape);
            }
        }

        static Shape ReadShape(Context context, XElement e)
        {
            string kind = e.Name.LocalName;
            if (e.Name.Namespace == XNamespace.Get("http://schemas.openxmlformats.org/markup-compatibility/2006") && kind == "AlternateContent")
            {
                // This always takes the last Fallback branch, or the first child when there is
                // none, and never a Choice. Real PowerPoint uses the first Choice whose required
                // namespaces it understands, so content written for newer features reads here as
                // its older fallback.
                XElement choice = e.Elements().LastOrDefault(x => x.Name.LocalName == "Fallback") ?? e.Elements().FirstOrDefault();
                return choice == null ? null : ReadShape(context, choice.Elements().FirstOrDefault());
            }
            // Any other child of the shape tree is dropped here, for example p:contentPart, which
            // holds ink. Real PowerPoint lists ink as a shape of its own.
            if (kind != "sp" && kind != "pic" && kind != "graphicFrame" && kind != "grpSp" && kind != "cxnSp") return null;

            XElement nv = e.Elements().FirstOrDefault(x => x.Name.LocalName.StartsWith("nv"));
            XElement cNvPr = nv?.Element(P + "cNvPr");
            XElement nvPr = nv?.Element(P + "nvPr");
            XElement ph = nvPr?.Element(P + "ph");
            Shape shape = new Shape { Id = (int)Attr(cNvPr, "id", 0), Name = Attr(cNvPr, "name") ?? string.Empty };
            shape.AlternativeText = Attr(cNvPr, "descr") ?? string.Empty;
            if (Attr(cNvPr, "hidden") == "1") shape.Visible = MsoTriState.msoFalse;
            XElement spPr = e.Element(P + "spPr") ?? e.Element(P + "grpSpPr");

            XElement layoutPh = null, masterPh = null;
            if (ph != null)
            {
                string phType = Attr(ph, "type") ?? "body";
                shape.placeholder = new PlaceholderFormat { Type = PlaceholderType(Attr(ph, "type")) };
                layoutPh = FindPlaceholder(context.layout, ph);
                masterPh = FindPlaceholder(context.master?.element, layoutPh?.Descendants(P + "ph").FirstOrDefault() ?? ph);
            }

            XElement xfrm = e.Element(P + "xfrm") ?? spPr?.Element(A + "xfrm")
                ?? layoutPh?.Element(P + "spPr")?.Element(A + "xfrm") ?? masterPh?.Element(P + "spPr")?.Element(A + "xfrm");
            if (xfrm != null)
            {
                shape.Left = Attr(xfrm.Element(A + "off"), "x", 0) / Emu;
                shape.Top = Attr(xfrm.Element(A + "off"), "y", 0) / Emu;
                shape.Width = Attr(xfrm.Element(A + "ext"), "cx", 0) / Emu;
                shape.Height = Attr(xfrm.Element(A + "ext"), "cy", 0) / Emu;
                shape.Rotation = Attr(xfrm, "rot", 0) / 60000f;
                if (Attr(xfrm, "flipH") == "1") shape.HorizontalFlip = MsoTriState.msoTrue;
                if (Attr(xfrm, "flipV") == "1") shape.VerticalFlip = MsoTriState.msoTrue;
            }

            XElement geometry = spPr?.Element(A + "prstGeom");
            if (geometry != null) shape.AutoShapeType = AutoShapeType(Attr(geometry, "prst"));
            XElement style = e.Element(P + "style");
            ReadFill(context, spPr, style, shape.Fill);
            ReadLine(context, spPr, style, shape.Line);
            ReadAction(context, cNvPr?.Element(A + "hlinkClick"), shape.ActionSettings[PpMouseActivation.ppMouseClick]);
            ReadAction(context, cNvPr?.Element(A + "hlinkHover"), shape.ActionSettings[PpMouseActivation.ppMouseOver]);

            switch (kind)
            {
                case "sp":
                    shape.Type = ph != null ? MsoShapeType.msoPlaceholder
                        : Attr(nv.Element(P + "cNvSpPr"), "txBox") == "1" ? MsoShapeType.msoTextBox
                        : spPr?.Element(A + "custGeom") != null ? MsoShapeType.msoFreeform
                        : shape.AutoShapeType == MsoAutoShapeType.msoShapeRectangularCallout || shape.AutoShapeType == MsoAutoShapeType.msoShapeRoundedRectangularCallout
                          || shape.AutoShapeType == MsoAutoShapeType.msoShapeOvalCallout || shape.AutoShapeType == MsoAutoShapeType.msoShapeCloudCallout ? MsoShapeType.msoAutoShape
                        : MsoShapeType.msoAutoShape;
                    if (geometry == null && ph == null && spPr?.Element(A + "custGeom") == null) shape.AutoShapeType = MsoAutoShapeType.msoShapeRectangle;
                    if (ph != null) shape.AutoShapeType = MsoAutoShapeType.msoShapeRectangle;
                    shape.textFrame = ReadText(context, shape, e.Element(P + "txBody"), ph, layoutPh, masterPh);
                    break;
                case "cxnSp":
                    shape.Type = MsoShapeType.msoLine;
                    break;
                case "pic":
                    shape.Type = ph != null ? MsoShapeType.msoPlaceholder : MsoShapeType.msoPicture;
                    if (ph != null) shape.placeholder.ContainedType = MsoShapeType.msoPicture;
                    string embed = Attr(e.Element(P + "blipFill")?.Element(A + "blip"), R + "embed");
                    if (embed != null)
                        using (Stream s = context.part.GetPartById(embed).GetStream(FileMode.Open, FileAccess.Read))
                        using (MemoryStream ms = new MemoryStream()) { s.CopyTo(ms); shape.imageBytes = ms.ToArray(); }
                    XElement media = nvPr?.Elements().FirstOrDefault(x => x.Name == A + "audioFile" || x.Name == A + "videoFile" || x.Name == A + "wavAudioFile" || x.Name == A + "quickTimeFile");
                    if (media != null)
                    {
                        shape.Type = MsoShapeType.msoMedia;
                        shape.MediaType = media.Name.LocalName == "videoFile" || media.Name.LocalName == "quickTimeFile" ? PpMediaType.ppMediaTypeMovie : PpMediaType.ppMediaTypeSound;
                        string link = Attr(media, R + "link") ?? Attr(media, R + "embed");
                        string target = Target(context, link);
                        shape.LinkFormat.SourceFullName = target;
                        shape.SoundFormat.SourceFullName = target;
                        if (shape.MediaType == PpMediaType.ppMediaTypeSound)
                            shape.SoundFormat.Type = target.EndsWith(".mid", StringComparison.OrdinalIgnoreCase) || target.EndsWith(".midi", StringComparison.OrdinalIgnoreCase) ? PpSoundFormatType.ppSoundFormatMIDI : PpSoundFormatType.ppSoundFormatWAV;
                    }
                    break;
                case "graphicFrame":
                    XElement data = e.Element(A + "graphic")?.Element(A + "graphicData");
                    string uri = Attr(data, "uri") ?? string.Empty;
                    if (uri.EndsWith("/table")) { shape.Type = ph != null ? MsoShapeType.msoPlaceholder : MsoShapeType.msoTable; ReadTable(context, shape, data.Element(A + "tbl")); }
                    else if (uri.EndsWith("/chart")) shape.Type = MsoShapeType.msoChart;
                    else if (uri.EndsWith("/diagram")) shape.Type = MsoShapeType.msoIgxGraphic;
                    else if (uri.EndsWith("/ole")) shape.Type = MsoShapeType.msoEmbeddedOLEObject;
                    else shape.Type = MsoShapeType.msoEmbeddedOLEObject;
                    if (ph != null) shape.placeholder.ContainedType = shape.table != null ? MsoShapeType.msoTable : shape.Type;
                    break;
                case "grpSp":
                    shape.Type = MsoShapeType.msoGroup;
                    ReadShapes(context, e, shape.GroupItems);
                    break;
            }
            return shape;
        }

        static string Target(Context context, string id)
        {
            if (id == null) return string.Empty;
            ExternalRelationship ext = context.part.ExternalRelationships.FirstOrDefault(r => r.Id == id);
            Uri uri = ext != null ? ext.Uri : context.part.DataPartReferenceRelationships.Where(r => r.Id == id).Select(r => r.DataPart.Uri).FirstOrDefault();
            if (uri == null) return string.Empty;
            string path = Uri.UnescapeDataString(uri.IsAbsoluteUri ? (uri.IsFile ? uri.LocalPath : uri.ToString()) : uri.OriginalString);
            if (!uri.IsAbsoluteUri && ext != null && !Path.IsPathRooted(path))
                path = Path.Combine(context.presentation.Path, path.Replace('\\', Path.DirectorySeparatorChar));
            return path;
        }

        static XElement FindPlaceholder(XElement owner, XElement ph)
        {
            if (owner == null || ph == null) return null;
            string type = Attr(ph, "type") ?? "body", idx = Attr(ph, "idx");
            List<XElement> candidates = owner.Element(P + "cSld")?.Element(P + "spTree")?.Elements()
                .Where(x => x.Descendants(P + "ph").Any()).ToList() ?? new List<XElement>();
            Func<XElement, XElement> phOf = x => x.Descendants(P + "ph").First();
            XElement found = idx != null ? candidates.FirstOrDefault(x => Attr(phOf(x), "idx") == idx) : null;
            if (found == null) found = candidates.FirstOrDefault(x => (Attr(phOf(x), "type") ?? "body") == type);
            if (found == null && (type == "ctrTitle")) found = candidates.FirstOrDefault(x => Attr(phOf(x), "type") == "title");
            if (found == null && (type == "subTitle" || type == "obj")) found = candidates.FirstOrDefault(x => (Attr(phOf(x), "type") ?? "body") == "body");
            return found;
        }

        static PpPlaceholderType PlaceholderType(string type)
        {
            switch (type)
            {
                case "title": return PpPlaceholderType.ppPlaceholderTitle;
                case "ctrTitle": return PpPlaceholderType.ppPlaceholderCenterTitle;
                case "subTitle": return PpPlaceholderType.ppPlaceholderSubtitle;
                case "dt": return PpPlaceholderType.ppPlaceholderDate;
                case "ftr": return PpPlaceholderType.ppPlaceholderFooter;
                case "hdr": return PpPlaceholderType.ppPlaceholderHeader;
                case "sldNum": return PpPlaceholderType.ppPlaceholderSlideNumber;
                case "pic": return PpPlaceholderType.ppPlaceholderPicture;
                case "tbl": return PpPlaceholderType.ppPlaceholderTable;
                case "chart": return PpPlaceholderType.ppPlaceholderChart;
                case "media": return PpPlaceholderType.ppPlaceholderMediaClip;
                case "obj": return PpPlaceholderType.ppPlaceholderObject;
                case "sldImg": return PpPlaceholderType.ppPlaceholderTitle;
                default: return PpPlaceholderType.ppPlaceholderBody;
            }
        }

        static readonly string[] presets = {
            "rect", "parallelogram", "trapezoid", "diamond", "roundRect", "octagon", "triangle", "rtTriangle", "ellipse", "hexagon",
            "plus", "pentagon", "can", "cube", "bevel", "foldedCorner", "smileyFace", "donut", "noSmoking", "blockArc", "heart",
            "lightningBolt", "sun", "moon", "arc", "bracketPair", "bracePair", "plaque", "leftBracket", "rightBracket", "leftBrace",
            "rightBrace", "rightArrow", "leftArrow", "upArrow", "downArrow", "leftRightArrow", "upDownArrow", "quadArrow",
            "leftRightUpArrow", "bentArrow", "uturnArrow", "leftUpArrow", "bentUpArrow", "curvedRightArrow", "curvedLeftArrow",
            "curvedUpArrow", "curvedDownArrow", "stripedRightArrow", "notchedRightArrow", "homePlate", "chevron", "rightArrowCallout",
            "leftArrowCallout", "upArrowCallout", "downArrowCallout", "leftRightArrowCallout", "upDownArrowCallout", "quadArrowCallout",
            "circularArrow" };

        static MsoAutoShapeType AutoShapeType(string prst)
        {
            int i = Array.IndexOf(presets, prst);
            if (i >= 0) return (MsoAutoShapeType)(i + 1);
            switch (prst)
            {
                case "wave": return MsoAutoShapeType.msoShapeWave;
                case "doubleWave": return MsoAutoShapeType.msoShapeDoubleWave;
                case "wedgeRectCallout": return MsoAutoShapeType.msoShapeRectangularCallout;
                case "wedgeRoundRectCallout": return MsoAutoShapeType.msoShapeRoundedRectangularCallout;
                case "wedgeEllipseCallout": return MsoAutoShapeType.msoShapeOvalCallout;
                case "cloudCallout": return MsoAutoShapeType.msoShapeCloudCallout;
                case "actionButtonBlank": return MsoAutoShapeType.msoShapeActionButtonCustom;
                case "actionButtonHome": return MsoAutoShapeType.msoShapeActionButtonHome;
                case "actionButtonHelp": return MsoAutoShapeType.msoShapeActionButtonHelp;
                case "actionButtonInformation": return MsoAutoShapeType.msoShapeActionButtonInformation;
                case "actionButtonForwardNext": return MsoAutoShapeType.msoShapeActionButtonForwardorNext;
                case "actionButtonBackPrevious": return MsoAutoShapeType.msoShapeActionButtonBackorPrevious;
                case "actionButtonEnd": return MsoAutoShapeType.msoShapeActionButtonEnd;
                case "actionButtonBeginning": return MsoAutoShapeType.msoShapeActionButtonBeginning;
                case "actionButtonReturn": return MsoAutoShapeType.msoShapeActionButtonReturn;
                case "actionButtonDocument": return MsoAutoShapeType.msoShapeActionButtonDocument;
                case "actionButtonSound": return MsoAutoShapeType.msoShapeActionButtonSound;
                case "actionButtonMovie": return MsoAutoShapeType.msoShapeActionButtonMovie;
                case "leftCircularArrow": return MsoAutoShapeType.msoShapeLeftCircularArrow;
                case "leftRightCircularArrow": return MsoAutoShapeType.msoShapeLeftRightCircularArrow;
                default: return MsoAutoShapeType.msoShapeNotPrimitive;
            }
        }

        // a:solidFill / a:srgbClr / a:schemeClr ... -> Office RGB (red in the low byte)
        static int Color(Context context, XElement fill)
        {
            XElement c = fill?.Elements().FirstOrDefault();
            if (c == null) return 0;
            switch (c.Name.LocalName)
            {
                case "srgbClr": return Rgb(Attr(c, "val"));
                case "sysClr": return Rgb(Attr(c, "lastClr") ?? "000000");
                case "schemeClr":
                    string name = Attr(c, "val");
                    name = name == "tx1" ? "dk1" : name == "bg1" ? "lt1" : name == "tx2" ? "dk2" : name == "bg2" ? "lt2" : name;
                    int rgb;
                    return context.presentation.theme.Colors.TryGetValue(name, out rgb) ? rgb : 0;
                default: return 0;
            }
        }

        static void ReadFill(Context context, XElement spPr, XElement style, FillFormat fill)
        {
            XElement solid = spPr?.Element(A + "solidFill");
            if (solid != null) { fill.Visible = MsoTriState.msoTrue; fill.ForeColor.RGB = Color(context, solid); Alpha(solid, fill); return; }
            if (spPr?.Element(A + "noFill") != null) { fill.Visible = MsoTriState.msoFalse; return; }
            if (spPr?.Element(A + "gradFill") != null) { fill.Visible = MsoTriState.msoTrue; fill.Type = MsoFillType.msoFillGradient; return; }
            if (spPr?.Element(A + "blipFill") != null) { fill.Visible = MsoTriState.msoTrue; fill.Type = MsoFillType.msoFillPicture; return; }
            XElement fillRef = style?.Element(A + "fillRef");
            if (fillRef != null && Attr(fillRef, "idx") != "0") { fill.Visible = MsoTriState.msoTrue; fill.ForeColor.RGB = Color(context, fillRef); }
        }

        static void Alpha(XElement solid, FillFormat fill)
        {
            XElement alpha = solid.Descendants(A + "alpha").FirstOrDefault();
            if (alpha != null) fill.Transparency = 1f - Attr(alpha, "val", 100000) / 100000f;
        }

        static void ReadLine(Context context, XElement spPr, XElement style, LineFormat line)
        {
            XElement ln = spPr?.Element(A + "ln");
            XElement lnRef = style?.Element(A + "lnRef");
            if (ln?.Element(A + "noFill") != null) line.Visible = MsoTriState.msoFalse;
            else if (ln?.Element(A + "solidFill") != null) { line.Visible = MsoTriState.msoTrue; line.ForeColor.RGB = Color(context, ln.Element(A + "solidFill")); }
            else if (lnRef != null && Attr(lnRef, "idx") != "0") { line.Visible = MsoTriState.msoTrue; line.ForeColor.RGB = Color(context, lnRef); }
            if (ln != null)
            {
                line.Weight = Attr(ln, "w", 9525) / Emu;
                line.BeginArrowheadStyle = Arrow(Attr(ln.Element(A + "headEnd"), "type"));
                line.EndArrowheadStyle = Arrow(Attr(ln.Element(A + "tailEnd"), "type"));
                string cmpd = Attr(ln, "cmpd");
                line.Style = cmpd == "dbl" ? MsoLineStyle.msoLineThinThin : cmpd == "thickThin" ? MsoLineStyle.msoLineThickThin
                    : cmpd == "thinThick" ? MsoLineStyle.msoLineThinThick : cmpd == "tri" ? MsoLineStyle.msoLineThickBetweenThin : MsoLineStyle.msoLineSingle;
            }
        }

        static MsoArrowheadStyle Arrow(string type)
        {
            switch (type)
            {
                case "triangle": return MsoArrowheadStyle.msoArrowheadTriangle;
                case "arrow": return MsoArrowheadStyle.msoArrowheadOpen;
                case "stealth": return MsoArrowheadStyle.msoArrowheadStealth;
                case "diamond": return MsoArrowheadStyle.msoArrowheadDiamond;
                case "oval": return MsoArrowheadStyle.msoArrowheadOval;
                default: return MsoArrowheadStyle.msoArrowheadNone;
            }
        }

        static void ReadAction(Context context, XElement link, ActionSetting setting)
        {
            if (link == null) return;
            string action = Attr(link, "action") ?? string.Empty;
            string id = Attr(link, R + "id");
            setting.Hyperlink.ScreenTip = Attr(link, "tooltip") ?? string.Empty;
            if (action.StartsWith("ppaction://hlinkshowjump"))
            {
                setting.Action = action.Contains("nextslide") ? PpActionType.ppActionNextSlide : action.Contains("previousslide") ? PpActionType.ppActionPreviousSlide
                    : action.Contains("firstslide") ? PpActionType.ppActionFirstSlide : action.Contains("lastslideviewed") ? PpActionType.ppActionLastSlideViewed
                    : action.Contains("lastslide") ? PpActionType.ppActionLastSlide : action.Contains("endshow") ? PpActionType.ppActionEndShow : PpActionType.ppActionNone;
                return;
            }
            if (action.StartsWith("ppaction://hlinksldjump") && id != null)
            {
                setting.Action = PpActionType.ppActionHyperlink;
                OpenXmlPart target = context.part.GetPartById(id);
                PresentationPart pres = context.presentation.document.PresentationPart;
                string rel = pres.GetIdOfPart(target);
                List<XElement> ids = Load(pres).Element(P + "sldIdLst").Elements(P + "sldId").ToList();
                int index = ids.FindIndex(x => Attr(x, R + "id") == rel);
                if (index >= 0)
                {
                    XElement title = Load(target).Descendants(P + "sp").FirstOrDefault(x => x.Descendants(P + "ph").Any(p => (Attr(p, "type") ?? "").Contains("itle")));
                    string text = title == null ? string.Empty : string.Concat(title.Descendants(A + "t").Select(t => t.Value));
                    setting.Hyperlink.SubAddress = Attr(ids[index], "id") + "," + (index + 1) + "," + text;
                }
                return;
            }
            // Only show jumps, slide jumps and plain hyperlinks set an action. Other ppaction
            // values, such as program, macro or custom show links, leave the setting untouched in
            // this stub, whereas real PowerPoint reports them as run-program, run-macro or
            // named-show actions.
            if (id != null && action.Length == 0)
            {
                setting.Action = PpActionType.ppActionHyperlink;
                HyperlinkRelationship h = context.part.HyperlinkRelationships.FirstOrDefault(r => r.Id == id);
                if (h != null)
                {
                    string address = h.Uri.OriginalString;
                    int hash = address.IndexOf('#');
                    if (hash >= 0) { setting.Hyperlink.SubAddress = address.Substring(hash + 1); address = address.Substring(0, hash); }
                    setting.Hyperlink.Address = address;
                }
            }
        }

        // Text: paragraph and run properties inherited from the shape's list style, the layout's and master's
        // placeholder, the master's text styles and the presentation's default text style.
        static TextFrame ReadText(Context context, Shape shape, XElement txBody, XElement ph, XElement layoutPh, XElement masterPh)
        {
            TextFrame frame = new TextFrame(shape);
            List<XElement> styles = new List<XElement>();
            if (txBody != null) styles.Add(txBody.Element(A + "lstStyle"));
            if (layoutPh != null) styles.Add(layoutPh.Element(P + "txBody")?.Element(A + "lstStyle"));
            if (masterPh != null) styles.Add(masterPh.Element(P + "txBody")?.Element(A + "lstStyle"));
            XElement textStyles = context.master?.textStyles;
            string phType = ph == null ? null : (Attr(ph, "type") ?? "body");
            if (phType == "title" || phType == "ctrTitle") styles.Add(textStyles?.Element(P + "titleStyle"));
            else if (phType == "body" || phType == "subTitle" || phType == "obj") styles.Add(textStyles?.Element(P + "bodyStyle"));
            else if (phType != null) styles.Add(textStyles?.Element(P + "otherStyle"));
            else styles.Add(defaultTextStyle);
            styles.RemoveAll(s => s == null);

            XElement bodyPr = txBody?.Element(A + "bodyPr");
            XElement[] bodies = { bodyPr, layoutPh?.Element(P + "txBody")?.Element(A + "bodyPr"), masterPh?.Element(P + "txBody")?.Element(A + "bodyPr") };
            Func<string, string> body = n => bodies.Select(b => Attr(b, n)).FirstOrDefault(v => v != null);
            frame.MarginLeft = float.Parse(body("lIns") ?? "91440", CultureInfo.InvariantCulture) / Emu;
            frame.MarginRight = float.Parse(body("rIns") ?? "91440", CultureInfo.InvariantCulture) / Emu;
            frame.MarginTop = float.Parse(body("tIns") ?? "45720", CultureInfo.InvariantCulture) / Emu;
            frame.MarginBottom = float.Parse(body("bIns") ?? "45720", CultureInfo.InvariantCulture) / Emu;
            string anchor = body("anchor");
            frame.VerticalAnchor = anchor == "ctr" ? MsoVerticalAnchor.msoAnchorMiddle : anchor == "b" ? MsoVerticalAnchor.msoAnchorBottom : MsoVerticalAnchor.msoAnchorTop;
            if (Attr(bodyPr, "anchorCtr") == "1") frame.HorizontalAnchor = MsoHorizontalAnchor.msoAnchorCenter;
            if (body("wrap") == "none") frame.WordWrap = MsoTriState.msoFalse;
            string vert = body("vert");
            frame.Orientation = vert == "vert" ? MsoTextOrientation.msoTextOrientationDownward : vert == "vert270" ? MsoTextOrientation.msoTextOrientationUpward
                : vert == "eaVert" ? MsoTextOrientation.msoTextOrientationVerticalFarEast : MsoTextOrientation.msoTextOrientationHorizontal;
            if (bodyPr?.Element(A + "spAutoFit") != null) frame.AutoSize = PpAutoSize.ppAutoSizeShapeToFitText;

            for (int level = 1; level <= frame.levels.Length; level++)
            {
                XElement lvl = new XElement(A + "pPr", new XAttribute("lvl", level - 1));
                frame.levels[level - 1].LeftMargin = PAttr(lvl, styles, level, "marL", 0) / Emu;
                frame.levels[level - 1].FirstMargin = frame.levels[level - 1].LeftMargin + PAttr(lvl, styles, level, "indent", 0) / Emu;
            }

            Dictionary<int, int> numbers = new Dictionary<int, int>();
            foreach (XElement p in txBody?.Elements(A + "p") ?? Enumerable.Empty<XElement>())
            {
                XElement pPr = p.Element(A + "pPr");
                Paragraph para = new Paragraph();
                para.Level = (int)Attr(pPr, "lvl", 0) + 1;
                int level = para.Level;
                string algn = PString(pPr, styles, level, "algn");
                para.Alignment = algn == "ctr" ? PpParagraphAlignment.ppAlignCenter : algn == "r" ? PpParagraphAlignment.ppAlignRight
                    : algn == "just" ? PpParagraphAlignment.ppAlignJustify : algn == "dist" ? PpParagraphAlignment.ppAlignDistribute : PpParagraphAlignment.ppAlignLeft;
                if (Attr(pPr, "rtl") == "1") para.Direction = PpDirection.ppDirectionRightToLeft;
                para.MarginLeft = PAttr(pPr, styles, level, "marL", 0) / Emu;
                para.FirstIndent = PAttr(pPr, styles, level, "indent", 0) / Emu;
                XElement before = PChild(pPr, styles, level, "spcBef"), after = PChild(pPr, styles, level, "spcAft"), within = PChild(pPr, styles, level, "lnSpc");
                para.SpaceBefore = Spacing(before, 18f);
                para.SpaceAfter = Spacing(after, 18f);
                if (within?.Element(A + "spcPct") != null) para.SpaceWithin = Attr(within.Element(A + "spcPct"), "val", 100000) / 100000f;

                Bullet bullet = para.Bullet;
                XElement buNone = PChild(pPr, styles, level, "buNone"), buChar = PChild(pPr, styles, level, "buChar"),
                    buAuto = PChild(pPr, styles, level, "buAutoNum"), buBlip = PChild(pPr, styles, level, "buBlip");
                XElement chosen = new[] { buNone, buChar, buAuto, buBlip }.Where(x => x != null).OrderBy(x => Depth(x, pPr, styles)).FirstOrDefault();
                if (chosen != null && chosen != buNone)
                {
                    bullet.visible = true;
                    if (chosen == buChar) { bullet.type = PpBulletType.ppBulletUnnumbered; bullet.character = (Attr(buChar, "char") ?? "\u2022")[0]; }
                    else if (chosen == buAuto)
                    {
                        bullet.type = PpBulletType.ppBulletNumbered;
                        bullet.style = NumberStyle(Attr(buAuto, "type"));
                        bullet.startValue = (int)Attr(buAuto, "startAt", 1);
                    }
                    else bullet.type = PpBulletType.ppBulletPicture;
                    XElement buFont = PChild(pPr, styles, level, "buFont");
                    if (buFont != null) bullet.fontName = Typeface(context, Attr(buFont, "typeface"));
                    XElement buSz = PChild(pPr, styles, level, "buSzPct");
                    if (buSz != null) bullet.relativeSize = Attr(buSz, "val", 100000) / 100000f;
                    XElement buClr = PChild(pPr, styles, level, "buClr");
                    if (buClr != null) bullet.color = Color(context, buClr);
                }
                if (bullet.visible && bullet.type == PpBulletType.ppBulletNumbered)
                {
                    int n;
                    para.Number = numbers.TryGetValue(level, out n) ? n + 1 : bullet.startValue;
                    numbers[level] = para.Number;
                }
                else numbers.Remove(level);

                foreach (XElement r in p.Elements())
                {
                    if (r.Name == A + "r" || r.Name == A + "fld")
                    {
                        Run run = ReadRun(context, r.Element(A + "rPr"), pPr, styles, level);
                        run.Text = r.Element(A + "t")?.Value ?? string.Empty;
                        if (run.Text.Length > 0) para.Runs.Add(run);
                    }
                    else if (r.Name == A + "br")
                    {
                        Run run = ReadRun(context, r.Element(A + "rPr"), pPr, styles, level);
                        run.Text = "\v";
                        para.Runs.Add(run);
                    }
                }
                para.EndRun = ReadRun(context, p.Element(A + "endParaRPr"), pPr, styles, level);
                frame.paragraphs.Add(para);
                foreach (Run run in para.Runs) context.presentation.Fonts.Use(run.Font.Name);
            }
            return frame;
        }

        static float Spacing(XElement e, float lineHeight)
        {
            if (e == null) return 0f;
            XElement pts = e.Element(A + "spcPts");
            if (pts != null) return Attr(pts, "val", 0) / 100f;
            XElement pct = e.Element(A + "spcPct");
            return pct != null ? Attr(pct, "val", 0) / 100000f : 0f;
        }

        static PpNumberedBulletStyle NumberStyle(string type)
        {
            switch (type)
            {
                case "alphaLcPeriod": return PpNumberedBulletStyle.ppBulletAlphaLCPeriod;
                case "alphaUcPeriod": return PpNumberedBulletStyle.ppBulletAlphaUCPeriod;
                case "arabicParenR": return PpNumberedBulletStyle.ppBulletArabicParenRight;
                case "romanLcPeriod": return PpNumberedBulletStyle.ppBulletRomanLCPeriod;
                case "romanUcPeriod": return PpNumberedBulletStyle.ppBulletRomanUCPeriod;
                case "alphaLcParenR": return PpNumberedBulletStyle.ppBulletAlphaLCParenRight;
                case "arabicPlain": return PpNumberedBulletStyle.ppBulletArabicPlain;
                default: return PpNumberedBulletStyle.ppBulletArabicPeriod;
            }
        }

        // Looks a paragraph property up: on the paragraph first, then on its level in each inherited style.
        static IEnumerable<XElement> Chain(XElement pPr, List<XElement> styles, int level)
        {
            if (pPr != null) yield return pPr;
            foreach (XElement style in styles)
            {
                XElement lvl = style.Element(A + ("lvl" + level + "pPr"));
                if (lvl != null) yield return lvl;
            }
        }

        static string PString(XElement pPr, List<XElement> styles, int level, string name)
        {
            return Chain(pPr, styles, level).Select(x => Attr(x, name)).FirstOrDefault(v => v != null);
        }

        static float PAttr(XElement pPr, List<XElement> styles, int level, string name, float fallback)
        {
            string v = PString(pPr, styles, level, name);
            return v == null ? fallback : float.Parse(v, CultureInfo.InvariantCulture);
        }

        static XElement PChild(XElement pPr, List<XElement> styles, int level, string name)
        {
            return Chain(pPr, styles, level).Select(x => x.Element(A + name)).FirstOrDefault(v => v != null);
        }

        static int Depth(XElement found, XElement pPr, List<XElement> styles)
        {
            XElement parent = found.Parent;
            if (parent == pPr) return 0;
            int i = styles.FindIndex(s => s == parent.Parent);
            return i < 0 ? 100 : i + 1;
        }

        static string Typeface(Context context, string face)
        {
            if (face == null) return null;
            if (face.StartsWith("+mj")) return context.presentation.theme.MajorFont;
            if (face.StartsWith("+mn")) return context.presentation.theme.MinorFont;
            return face;
        }

        static Run ReadRun(Context context, XElement rPr, XElement pPr, List<XElement> styles, int level)
        {
            List<XElement> chain = new List<XElement>();
            if (rPr != null) chain.Add(rPr);
            chain.AddRange(Chain(pPr, styles, level).Select(x => x.Element(A + "defRPr")).Where(x => x != null));
            Func<string, string> attr = n => chain.Select(x => Attr(x, n)).FirstOrDefault(v => v != null);
            Func<string, XElement> child = n => chain.Select(x => x.Element(A + n)).FirstOrDefault(v => v != null);

            Run run = new Run();
            Font font = run.Font;
            string sz = attr("sz");
            font.Size = sz == null ? 18f : float.Parse(sz, CultureInfo.InvariantCulture) / 100f;
            font.Bold = attr("b") == "1" || attr("b") == "true" ? MsoTriState.msoTrue : MsoTriState.msoFalse;
            font.Italic = attr("i") == "1" || attr("i") == "true" ? MsoTriState.msoTrue : MsoTriState.msoFalse;
            font.Underline = attr("u") != null && attr("u") != "none" ? MsoTriState.msoTrue : MsoTriState.msoFalse;
            font.BaselineOffset = float.Parse(attr("baseline") ?? "0", CultureInfo.InvariantCulture) / 100000f;
            string latin = Typeface(context, Attr(child("latin"), "typeface"));
            bool title = styles.Any(s => s.Name.LocalName == "titleStyle");
            font.Name = latin ?? (title ? context.presentation.theme.MajorFont : context.presentation.theme.MinorFont);
            font.NameAscii = font.Name;
            font.NameOther = font.Name;
            font.NameFarEast = Typeface(context, Attr(child("ea"), "typeface")) ?? string.Empty;
            font.NameComplexScript = Typeface(context, Attr(child("cs"), "typeface")) ?? string.Empty;
            XElement fill = child("solidFill");
            font.Color.RGB = fill != null ? Color(context, fill) : (context.presentation.theme.Colors.ContainsKey("dk1") ? context.presentation.theme.Colors["dk1"] : 0);
            string lang = attr("lang");
            if (lang != null)
            {
                try { run.Language = (MsoLanguageID)new CultureInfo(lang).LCID; } catch { }
            }
            ReadAction(context, rPr?.Element(A + "hlinkClick"), run.Actions[PpMouseActivation.ppMouseClick]);
            return run;
        }

        static void ReadTable(Context context, Shape shape, XElement tbl)
        {
            Table table = new Table { shape = shape };
            shape.table = table;
            foreach (XElement col in tbl.Element(A + "tblGrid").Elements(A + "gridCol")) table.columnWidths.Add(Attr(col, "w", 0) / Emu);
            List<XElement> rows = tbl.Elements(A + "tr").ToList();
            foreach (XElement row in rows) table.rowHeights.Add(Attr(row, "h", 0) / Emu);
            table.cells = new Cell[rows.Count, table.columnWidths.Count];
            for (int r = 0; r < rows.Count; r++)
            {
                List<XElement> tcs = rows[r].Elements(A + "tc").ToList();
                for (int c = 0; c < table.columnWidths.Count; c++)
                {
                    XElement tc = c < tcs.Count ? tcs[c] : null;
                    Shape cellShape = new Shape { Id = shape.Id, Name = shape.Name, Type = MsoShapeType.msoAutoShape, AutoShapeType = MsoAutoShapeType.msoShapeRectangle };
                    XElement tcPr = tc?.Element(A + "tcPr");
                    if (tcPr?.Element(A + "solidFill") != null) { cellShape.Fill.Visible = MsoTriState.msoTrue; cellShape.Fill.ForeColor.RGB = Color(context, tcPr.Element(A + "solidFill")); }
                    cellShape.textFrame = ReadText(context, cellShape, tc?.Element(A + "txBody"), null, null, null);
                    if (tcPr != null)
                    {
                        cellShape.textFrame.MarginLeft = Attr(tcPr, "marL", 91440) / Emu;
                        cellShape.textFrame.MarginRight = Attr(tcPr, "marR", 91440) / Emu;
                        cellShape.textFrame.MarginTop = Attr(tcPr, "marT", 45720) / Emu;
                        cellShape.textFrame.MarginBottom = Attr(tcPr, "marB", 45720) / Emu;
                    }
                    table.cells[r, c] = new Cell { Shape = cellShape };
                }
            }
            table.Arrange();
        }

        static void ReadTransition(Context context, XElement transition, SlideShowTransition t)
        {
            if (transition == null) return;
            string spd = Attr(transition, "spd");
            t.Speed = spd == "slow" ? PpTransitionSpeed.ppTransitionSpeedSlow : spd == "med" ? PpTransitionSpeed.ppTransitionSpeedMedium : PpTransitionSpeed.ppTransitionSpeedFast;
            t.Duration = spd == "slow" ? 1f : spd == "med" ? 0.75f : 0.5f;
            if (Attr(transition, "advClick") == "0") t.AdvanceOnClick = MsoTriState.msoFalse;
            if (Attr(transition, "advTm") != null) { t.AdvanceOnTime = MsoTriState.msoTrue; t.AdvanceTime = Attr(transition, "advTm", 0) / 1000f; }
            XElement effect = transition.Elements().FirstOrDefault(x => x.Name.Namespace == P && x.Name.LocalName != "sndAc" && x.Name.LocalName != "extLst");
            if (effect != null)
            {
                string dir = Attr(effect, "dir"), orient = Attr(effect, "orient");
                switch (effect.Name.LocalName)
                {
                    case "fade": t.EntryEffect = Attr(effect, "thruBlk") == "1" ? PpEntryEffect.ppEffectFade : PpEntryEffect.ppEffectFadeSmoothly; break;
                    case "cut": t.EntryEffect = Attr(effect, "thruBlk") == "1" ? PpEntryEffect.ppEffectCutThroughBlack : PpEntryEffect.ppEffectCut; break;
                    case "dissolve": t.EntryEffect = PpEntryEffect.ppEffectDissolve; break;
                    case "random": t.EntryEffect = PpEntryEffect.ppEffectRandom; break;
                    case "blinds": t.EntryEffect = orient == "vert" ? PpEntryEffect.ppEffectBlindsVertical : PpEntryEffect.ppEffectBlindsHorizontal; break;
                    case "checker": t.EntryEffect = orient == "vert" ? PpEntryEffect.ppEffectCheckerboardDown : PpEntryEffect.ppEffectCheckerboardAcross; break;
                    case "circle": t.EntryEffect = PpEntryEffect.ppEffectCircleOut; break;
                    case "diamond": t.EntryEffect = PpEntryEffect.ppEffectDiamondOut; break;
                    case "plus": t.EntryEffect = PpEntryEffect.ppEffectPlusOut; break;
                    case "wedge": t.EntryEffect = PpEntryEffect.ppEffectWedge; break;
                    case "newsflash": t.EntryEffect = PpEntryEffect.ppEffectNewsflash; break;
                    case "comb": t.EntryEffect = orient == "vert" ? PpEntryEffect.ppEffectCombVertical : PpEntryEffect.ppEffectCombHorizontal; break;
                    case "zoom": t.EntryEffect = Attr(effect, "dir") == "in" ? PpEntryEffect.ppEffectBoxIn : PpEntryEffect.ppEffectBoxOut; break;
                    case "randomBar": t.EntryEffect = orient == "vert" ? PpEntryEffect.ppEffectRandomBarsVertical : PpEntryEffect.ppEffectRandomBarsHorizontal; break;
                    case "wheel":
                        int spokes = (int)Attr(effect, "spokes", 4);
                        t.EntryEffect = spokes == 1 ? PpEntryEffect.ppEffectWheel1Spoke : spokes == 2 ? PpEntryEffect.ppEffectWheel2Spokes : spokes == 3 ? PpEntryEffect.ppEffectWheel3Spokes : spokes == 8 ? PpEntryEffect.ppEffectWheel8Spokes : PpEntryEffect.ppEffectWheel4Spokes;
                        break;
                    case "wipe":
                        t.EntryEffect = dir == "u" ? PpEntryEffect.ppEffectWipeUp : dir == "r" ? PpEntryEffect.ppEffectWipeRight : dir == "d" ? PpEntryEffect.ppEffectWipeDown : PpEntryEffect.ppEffectWipeLeft;
                        break;
                    case "push":
                        t.EntryEffect = dir == "u" ? PpEntryEffect.ppEffectPushUp : dir == "r" ? PpEntryEffect.ppEffectPushRight : dir == "l" ? PpEntryEffect.ppEffectPushLeft : PpEntryEffect.ppEffectPushDown;
                        break;
                    case "cover":
                        t.EntryEffect = dir == "u" ? PpEntryEffect.ppEffectCoverUp : dir == "r" ? PpEntryEffect.ppEffectCoverRight : dir == "d" ? PpEntryEffect.ppEffectCoverDown : PpEntryEffect.ppEffectCoverLeft;
                        break;
                    case "pull":
                        t.EntryEffect = dir == "u" ? PpEntryEffect.ppEffectUncoverUp : dir == "r" ? PpEntryEffect.ppEffectUncoverRight : dir == "d" ? PpEntryEffect.ppEffectUncoverDown : PpEntryEffect.ppEffectUncoverLeft;
                        break;
                    case "split":
                        bool vertical = orient == "vert", outward = dir != "in";
                        t.EntryEffect = vertical ? (outward ? PpEntryEffect.ppEffectSplitVerticalOut : PpEntryEffect.ppEffectSplitVerticalIn) : (outward ? PpEntryEffect.ppEffectSplitHorizontalOut : PpEntryEffect.ppEffectSplitHorizontalIn);
                        break;
                    // Any other transition element in the presentationml namespace, for example
                    // strips, is reported as a random transition. Real PowerPoint reports the
                    // stored effect itself, such as one of its strips effects.
                    default: t.EntryEffect = PpEntryEffect.ppEffectRandom; break;
                }
            }
            XElement sound = transition.Element(P + "sndAc");
            if (sound?.Element(P + "endSnd") != null) t.SoundEffect.Type = PpSoundEffectType.ppSoundStopPrevious;
            XElement snd = sound?.Element(P + "stSnd")?.Element(P + "snd");
            if (snd != null)
            {
                t.SoundEffect.Type = PpSoundEffectType.ppSoundFile;
                t.SoundEffect.Name = Attr(snd, "name") ?? string.Empty;
                if (Attr(sound.Element(P + "stSnd"), "loop") == "1") t.LoopSoundUntilNext = MsoTriState.msoTrue;
            }
        }

        // p:timing -> main sequence and interactive sequences.
        static void ReadTimeLine(Context context, XElement timing, TimeLine timeLine, Shapes shapes)
        {
            if (timing == null) return;
            foreach (XElement seq in timing.Descendants(P + "seq"))
            {
                XElement cTn = seq.Element(P + "cTn");
                string nodeType = Attr(cTn, "nodeType");
                Sequence sequence;
                Shape trigger = null;
                if (nodeType == "mainSeq") sequence = timeLine.MainSequence;
                else if (nodeType == "interactiveSeq")
                {
                    sequence = new Sequence();
                    timeLine.InteractiveSequences.items.Add(sequence);
                    string spid = Attr(cTn.Element(P + "stCondLst")?.Descendants(P + "spTgt").FirstOrDefault(), "spid");
                    trigger = FindShape(shapes, spid);
                }
                else continue;
                foreach (XElement effectNode in cTn.Descendants(P + "cTn").Where(x => Attr(x, "presetClass") != null))
                {
                    Effect effect = sequence.Add(new Effect());
                    string presetClass = Attr(effectNode, "presetClass");
                    int presetId = (int)Attr(effectNode, "presetID", 0);
                    int subtype = (int)Attr(effectNode, "presetSubtype", 0);
                    effect.EffectType = EffectType(presetClass, presetId);
                    if (presetClass == "exit") effect.Exit = MsoTriState.msoTrue;
                    string type = Attr(effectNode, "nodeType");
                    effect.Timing.TriggerType = trigger != null ? MsoAnimTriggerType.msoAnimTriggerOnShapeClick
                        : type == "withEffect" ? MsoAnimTriggerType.msoAnimTriggerWithPrevious
                        : type == "afterEffect" ? MsoAnimTriggerType.msoAnimTriggerAfterPrevious : MsoAnimTriggerType.msoAnimTriggerOnPageClick;
                    effect.Timing.TriggerShape = trigger;
                    effect.Timing.TriggerDelayTime = Attr(effectNode.Element(P + "stCondLst")?.Element(P + "cond"), "delay", 0) / 1000f;
                    if (Attr(effectNode, "repeatCount") != null) effect.Timing.RepeatCount = (int)(Attr(effectNode, "repeatCount", 1000) / 1000);
                    if (Attr(effectNode, "autoRev") == "1") effect.Timing.AutoReverse = MsoTriState.msoTrue;
                    effect.Timing.Accelerate = Attr(effectNode, "accel", 0) / 100000f;
                    effect.Timing.Decelerate = Attr(effectNode, "decel", 0) / 100000f;
                    if (Attr(effectNode, "fill") == "remove" && presetClass == "emph") effect.Timing.RewindAtEnd = MsoTriState.msoTrue;
                    if (subtype > 0)
                        effect.EffectParameters.direction = subtype == 1 ? MsoAnimDirection.msoAnimDirectionTop : subtype == 2 ? MsoAnimDirection.msoAnimDirectionRight
                            : subtype == 4 ? MsoAnimDirection.msoAnimDirectionBottom : subtype == 8 ? MsoAnimDirection.msoAnimDirectionLeft
                            : subtype == 16 ? MsoAnimDirection.msoAnimDirectionIn : subtype == 32 ? MsoAnimDirection.msoAnimDirectionOut : MsoAnimDirection.msoAnimDirectionNone;

                    XElement target = effectNode.Descendants(P + "spTgt").FirstOrDefault();
                    effect.Shape = FindShape(shapes, Attr(target, "spid"));
                    XElement range = target?.Element(P + "txEl")?.Element(P + "pRg");
                    if (range != null)
                    {
                        effect.paragraph = (int)Attr(range, "st", 0) + 1;
                        effect.EffectInformation.BuildByLevelEffect = MsoAnimateByLevel.msoAnimateTextByFirstLevel;
                    }
                    XElement build = context.slide == null ? null : Load(context.part).Descendants(P + "bldP").FirstOrDefault(b => Attr(b, "spid") == Attr(target, "spid"));
                    if (build != null && Attr(build, "animBg") == "1") effect.EffectInformation.AnimateBackground = MsoTriState.msoTrue;

                    float duration = 0;
                    foreach (XElement b in effectNode.Element(P + "childTnLst")?.Elements() ?? Enumerable.Empty<XElement>())
                    {
                        AnimationBehavior behavior = effect.Behaviors.Add(new AnimationBehavior());
                        XElement bhvr = b.Element(P + "cBhvr");
                        float dur = Attr(bhvr?.Element(P + "cTn"), "dur", 0) / 1000f;
                        behavior.Timing.Duration = dur;
                        behavior.Timing.TriggerDelayTime = Attr(bhvr?.Element(P + "cTn")?.Element(P + "stCondLst")?.Element(P + "cond"), "delay", 0) / 1000f;
                        duration = Math.Max(duration, dur + behavior.Timing.TriggerDelayTime);
                        string attrName = bhvr?.Element(P + "attrNameLst")?.Element(P + "attrName")?.Value;
                        switch (b.Name.LocalName)
                        {
                            case "set":
                                behavior.Type = MsoAnimType.msoAnimTypeSet;
                                behavior.SetEffect.Property = Property(attrName);
                                string to = Attr(b.Element(P + "to")?.Elements().FirstOrDefault(), "val");
                                behavior.SetEffect.To = to == "visible" ? (object)1 : to == "hidden" ? (object)0 : to;
                                break;
                            case "animEffect":
                                behavior.Type = MsoAnimType.msoAnimTypeFilter;
                                behavior.FilterEffect.Reveal = Attr(b, "transition") == "out" ? MsoTriState.msoFalse : MsoTriState.msoTrue;
                                break;
                            case "anim":
                                behavior.Type = MsoAnimType.msoAnimTypeProperty;
                                behavior.PropertyEffect.Property = Property(attrName);
                                XElement last = b.Element(P + "tavLst")?.Elements(P + "tav").LastOrDefault()?.Element(P + "val")?.Elements().FirstOrDefault();
                                behavior.PropertyEffect.To = Attr(last, "val") ?? Attr(b, "to");
                                XElement firstTav = b.Element(P + "tavLst")?.Elements(P + "tav").FirstOrDefault()?.Element(P + "val")?.Elements().FirstOrDefault();
                                behavior.PropertyEffect.From = Attr(firstTav, "val") ?? Attr(b, "from");
                                break;
                            case "animMotion":
                                behavior.Type = MsoAnimType.msoAnimTypeMotion;
                                behavior.MotionEffect.Path = Attr(b, "path") ?? string.Empty;
                                XElement by = b.Element(P + "by"), from = b.Element(P + "from"), toPt = b.Element(P + "to");
                                behavior.MotionEffect.ByX = Attr(by, "x", 0) / 1000f; behavior.MotionEffect.ByY = Attr(by, "y", 0) / 1000f;
                                behavior.MotionEffect.FromX = Attr(from, "x", 0) / 1000f; behavior.MotionEffect.FromY = Attr(from, "y", 0) / 1000f;
                                behavior.MotionEffect.ToX = Attr(toPt, "x", 0) / 1000f; behavior.MotionEffect.ToY = Attr(toPt, "y", 0) / 1000f;
                                break;
                            case "animRot":
                                behavior.Type = MsoAnimType.msoAnimTypeRotation;
                                behavior.RotationEffect.By = Attr(b, "by", 0) / 60000f;
                                behavior.RotationEffect.From = Attr(b, "from", 0) / 60000f;
                                behavior.RotationEffect.To = Attr(b, "to", 0) / 60000f;
                                effect.EffectParameters.amount = behavior.RotationEffect.By;
                                break;
                            case "animScale":
                                behavior.Type = MsoAnimType.msoAnimTypeScale;
                                behavior.ScaleEffect.ByX = Attr(b.Element(P + "by"), "x", 100000) / 1000f;
                                behavior.ScaleEffect.ByY = Attr(b.Element(P + "by"), "y", 100000) / 1000f;
                                effect.EffectParameters.size = behavior.ScaleEffect.ByX;
                                break;
                            case "animClr":
                                behavior.Type = MsoAnimType.msoAnimTypeColor;
                                XElement toClr = b.Element(P + "to");
                                if (toClr != null) { behavior.ColorEffect.To.RGB = Color(context, toClr); effect.EffectParameters.Color2.RGB = behavior.ColorEffect.To.RGB; }
                                break;
                            case "cmd":
                                behavior.Type = MsoAnimType.msoAnimTypeCommand;
                                break;
                        }
                    }
                    if (duration > 0) effect.Timing.Duration = duration;
                }
            }
        }

        static Shape FindShape(Shapes shapes, string spid)
        {
            if (spid == null) return null;
            int id;
            if (!int.TryParse(spid, out id)) return null;
            return AllShapes(shapes).FirstOrDefault(s => s.Id == id);
        }

        static MsoAnimProperty Property(string attrName)
        {
            switch (attrName)
            {
                case "style.visibility": return MsoAnimProperty.msoAnimVisibility;
                case "ppt_x": return MsoAnimProperty.msoAnimX;
                case "ppt_y": return MsoAnimProperty.msoAnimY;
                case "ppt_w": return MsoAnimProperty.msoAnimWidth;
                case "ppt_h": return MsoAnimProperty.msoAnimHeight;
                case "style.opacity": return MsoAnimProperty.msoAnimOpacity;
                case "r": case "style.rotation": return MsoAnimProperty.msoAnimRotation;
                case "style.color": return MsoAnimProperty.msoAnimColor;
                case "style.fontWeight": return MsoAnimProperty.msoAnimTextFontBold;
                case "style.fontStyle": return MsoAnimProperty.msoAnimTextFontItalic;
                case "style.fontFamily": return MsoAnimProperty.msoAnimTextFontName;
                case "style.textDecorationUnderline": return MsoAnimProperty.msoAnimTextFontUnderline;
                case "style.fontSize": return MsoAnimProperty.msoAnimTextFontSize;
                case "fillcolor": return MsoAnimProperty.msoAnimShapeFillColor;
                case "fill.on": return MsoAnimProperty.msoAnimShapeFillOn;
                case "stroke.color": return MsoAnimProperty.msoAnimShapeLineColor;
                case "stroke.on": return MsoAnimProperty.msoAnimShapeLineOn;
                default: return MsoAnimProperty.msoAnimNone;
            }
        }

        // presetClass / presetID of the file format -> MsoAnimEffect of the object model.
        static MsoAnimEffect EffectType(string presetClass, int presetId)
        {
            switch (presetClass)
            {
                case "entr":
                case "exit":
                    return presetId >= 1 && presetId <= 53 ? (MsoAnimEffect)presetId : MsoAnimEffect.msoAnimEffectCustom;
                case "emph":
                    if (presetId >= 1 && presetId <= 10) return (MsoAnimEffect)(53 + presetId);
                    int[] ids = { 14, 15, 16, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 30, 31, 32, 33, 34 };
                    int i = Array.IndexOf(ids, presetId);
                    return i >= 0 ? (MsoAnimEffect)(64 + i) : MsoAnimEffect.msoAnimEffectCustom;
                case "mediacall":
                    return presetId == 2 ? MsoAnimEffect.msoAnimEffectMediaPause : presetId == 3 ? MsoAnimEffect.msoAnimEffectMediaStop : MsoAnimEffect.msoAnimEffectMediaPlay;
                default:
                    return MsoAnimEffect.msoAnimEffectCustom;
            }
        }
    }
}
