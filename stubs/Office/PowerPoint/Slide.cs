// Stand-in for PowerPoint's Slides / Slide / Master / SlideRange (notes page) / SlideShowTransition /
// Tags / Hyperlinks objects, backed by the slide parts of the open package.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using P = DocumentFormat.OpenXml.Presentation;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public partial class Slides : ItemCollection<Slide>
    {
        readonly Presentation presentation;

        internal Slides(Presentation presentation) { this.presentation = presentation; }

        internal override string NameOf(Slide item) { return item.Name; }

        public Slide FindBySlideID(int SlideID)
        {
            Slide slide = items.Find(s => s.SlideID == SlideID);
            if (slide == null) throw new ArgumentException("Item " + SlideID + " not found.");
            return slide;
        }

        // Inserts slides SlideStart..SlideEnd of another presentation file after slide Index.
        public int InsertFromFile(string FileName, int Index, int SlideStart = 1, int SlideEnd = -1)
        {
            string path = PackagePath.Local(FileName);
            PresentationPart target = presentation.document.PresentationPart;
            using (PresentationDocument source = PresentationDocument.Open(path, false))
            {
                PresentationPart sourcePart = source.PresentationPart;
                List<P.SlideId> sourceIds = sourcePart.Presentation.SlideIdList.Elements<P.SlideId>().ToList();
                if (SlideEnd < 0) SlideEnd = sourceIds.Count;
                int inserted = 0;
                for (int n = SlideStart; n <= SlideEnd && n <= sourceIds.Count; n++)
                {
                    SlidePart from = (SlidePart)sourcePart.GetPartById(sourceIds[n - 1].RelationshipId);
                    SlidePart to = target.AddNewPart<SlidePart>();
                    using (Stream data = from.GetStream()) to.FeedData(data);
                    foreach (IdPartPair pair in from.Parts)
                    {
                        // Each copied slide is tied to the first layout of this presentation's
                        // first master, whatever layout it had in its own file. PowerPoint gives
                        // it a matching layout instead.
                        if (pair.OpenXmlPart is SlideLayoutPart)
                            to.AddPart(target.SlideMasterParts.First().SlideLayoutParts.First(), pair.RelationshipId);
                        else if (!(pair.OpenXmlPart is NotesSlidePart))
                            to.AddPart(pair.OpenXmlPart, pair.RelationshipId);
                    }
                    foreach (ExternalRelationship rel in from.ExternalRelationships)
                        to.AddExternalRelationship(rel.RelationshipType, rel.Uri, rel.Id);
                    foreach (HyperlinkRelationship rel in from.HyperlinkRelationships)
                        to.AddHyperlinkRelationship(rel.Uri, rel.IsExternal, rel.Id);

                    P.SlideIdList list = target.Presentation.SlideIdList;
                    uint id = list.Elements<P.SlideId>().Select(s => s.Id.Value).DefaultIfEmpty(255u).Max() + 1;
                    P.SlideId slideId = new P.SlideId { Id = id, RelationshipId = target.GetIdOfPart(to) };
                    int position = Index + inserted;
                    if (position <= 0) list.InsertAt(slideId, 0);
                    else list.InsertAfter(slideId, list.Elements<P.SlideId>().ElementAt(position - 1));
                    items.Insert(position, PackageReader.ReadSlide(presentation, to, (int)id));
                    inserted++;
                }
                target.Presentation.Save();
                presentation.Saved = MsoTriState.msoFalse;
                return inserted;
            }
        }

        internal void Remove(Slide slide)
        {
            PresentationPart part = presentation.document.PresentationPart;
            P.SlideId slideId = part.Presentation.SlideIdList.Elements<P.SlideId>().First(s => s.Id.Value == (uint)slide.SlideID);
            slideId.Remove();
            part.Presentation.Save();
            part.DeletePart(slide.part);
            items.Remove(slide);
            presentation.Saved = MsoTriState.msoFalse;
        }
    }

    public partial class Slide
    {
        internal Presentation presentation;
        internal SlidePart part;
        internal Master layout;

        public Presentation Parent { get { return presentation; } }
        public Application Application { get { return presentation.Application; } }
        public string Name { get; set; }
        public int SlideID { get; internal set; }
        public int SlideIndex { get { return presentation.Slides.items.IndexOf(this) + 1; } }
        public int SlideNumber { get { return SlideIndex + presentation.PageSetup.FirstSlideNumber - 1; } }
        public Shapes Shapes { get; } = new Shapes();
        public TimeLine TimeLine { get; } = new TimeLine();
        public SlideShowTransition SlideShowTransition { get; } = new SlideShowTransition();
        public SlideRange NotesPage { get; } = new SlideRange();
        public Master Master { get { return presentation.SlideMaster; } }
        public Master CustomLayout { get { return layout; } }
        public Design Design { get { return presentation.SlideMaster.Design; } }
        public PpSlideLayout Layout { get; set; } = PpSlideLayout.ppLayoutText;
        public MsoTriState DisplayMasterShapes { get; set; } = MsoTriState.msoTrue;
        public MsoTriState FollowMasterBackground { get; set; } = MsoTriState.msoTrue;
        public ShapeRange Background { get; internal set; }
        public Tags Tags { get; } = new Tags();
        public Hyperlinks Hyperlinks { get; } = new Hyperlinks();
        public MsoTriState HasNotesPage { get { return NotesPage.Shapes.Count > 0 ? MsoTriState.msoTrue : MsoTriState.msoFalse; } }

        // Writes the slide as a picture of the requested size (the slide is not rendered: a blank page
        // in its background colour).
        public void Export(string FileName, string FilterName, int ScaleWidth = 0, int ScaleHeight = 0)
        {
            if (ScaleWidth <= 0) ScaleWidth = (int)presentation.PageSetup.SlideWidth;
            if (ScaleHeight <= 0) ScaleHeight = (int)presentation.PageSetup.SlideHeight;
            ImageWriter.WriteBlank(PackagePath.Local(FileName), FilterName, ScaleWidth, ScaleHeight, BackgroundColor);
        }

        internal System.Drawing.Color BackgroundColor = System.Drawing.Color.White;

        public void Delete() { presentation.Slides.Remove(this); }
    }

    // A slide master or layout (PowerPoint's Master object).
    public partial class Master
    {
        internal Design design;
        internal System.Xml.Linq.XElement element;   // p:sldMaster / p:sldLayout
        internal System.Xml.Linq.XElement textStyles; // master p:txStyles
        public string Name { get; set; }
        public Shapes Shapes { get; } = new Shapes();
        public TimeLine TimeLine { get; } = new TimeLine();
        public Design Design { get { return design; } }
        public float Width { get; set; }
        public float Height { get; set; }
        public ShapeRange Background { get; internal set; } = new ShapeRange();
    }

    // The notes page of a slide and slide ranges.
    public partial class SlideRange
    {
        public Shapes Shapes { get; } = new Shapes();
        /// <summary>
        /// This is fixed at 1 here, whereas PowerPoint counts the slides in the range.
        /// </summary>
        public int Count { get { return 1; } }
    }

    public partial class SlideShowTransition
    {
        public PpEntryEffect EntryEffect { get; set; } = PpEntryEffect.ppEffectNone;
        public PpTransitionSpeed Speed { get; set; } = PpTransitionSpeed.ppTransitionSpeedFast;
        public float Duration { get; set; }
        public MsoTriState AdvanceOnClick { get; set; } = MsoTriState.msoTrue;
        public MsoTriState AdvanceOnTime { get; set; } = MsoTriState.msoFalse;
        public float AdvanceTime { get; set; }
        public MsoTriState Hidden { get; set; } = MsoTriState.msoFalse;
        public MsoTriState LoopSoundUntilNext { get; set; } = MsoTriState.msoFalse;
        public SoundEffect SoundEffect { get; } = new SoundEffect();
    }

    public partial class SoundEffect
    {
        public string Name { get; set; } = string.Empty;
        public PpSoundEffectType Type { get; set; } = PpSoundEffectType.ppSoundNone;
        /// <summary>
        /// This does nothing here; PowerPoint plays the sound.
        /// </summary>
        public void Play() { }
    }

    public partial class Tags
    {
        readonly List<KeyValuePair<string, string>> tags = new List<KeyValuePair<string, string>>();
        public int Count { get { return tags.Count; } }
        public string Name(int Index) { return tags[Index - 1].Key; }
        public string Value(int Index) { return tags[Index - 1].Value; }
        [System.Runtime.CompilerServices.IndexerName("_Default")] public string this[string Name] { get { return tags.Where(t => t.Key == Name.ToUpperInvariant()).Select(t => t.Value).FirstOrDefault() ?? string.Empty; } }
        public void Add(string Name, string Value)
        {
            tags.RemoveAll(t => t.Key == Name.ToUpperInvariant());
            tags.Add(new KeyValuePair<string, string>(Name.ToUpperInvariant(), Value));
        }
        public void Delete(string Name) { tags.RemoveAll(t => t.Key == Name.ToUpperInvariant()); }
    }

    public partial class Hyperlinks : ItemCollection<Hyperlink>
    {
    }

    public partial class Hyperlink
    {
        public string Address { get; set; } = string.Empty;
        public string SubAddress { get; set; } = string.Empty;
        public string ScreenTip { get; set; } = string.Empty;
        public string TextToDisplay { get; set; } = string.Empty;
        public string EmailSubject { get; set; } = string.Empty;
    }
}
