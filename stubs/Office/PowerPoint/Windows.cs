// Stand-in for PowerPoint's document windows (DocumentWindows / DocumentWindow / View): each open
// presentation shows in one window in normal view, whose current slide is its first slide.
using System;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.PowerPoint
{
    public enum PpViewType { ppViewMixed = -2, ppViewSlide = 1, ppViewSlideMaster = 2, ppViewNotesPage = 3, ppViewHandoutMaster = 4, ppViewNotesMaster = 5, ppViewOutline = 6, ppViewSlideSorter = 7, ppViewTitleMaster = 8, ppViewNormal = 9 }

    public partial class Presentation
    {
        DocumentWindows windows;

        public DocumentWindows Windows { get { return windows ?? (windows = new DocumentWindows(this)); } }
    }

    public partial class DocumentWindows : ItemCollection<DocumentWindow>
    {
        internal DocumentWindows(Presentation presentation) { items.Add(new DocumentWindow(presentation)); }
    }

    public partial class DocumentWindow
    {
        internal DocumentWindow(Presentation presentation) { View = new View(presentation); }

        public PpViewType ViewType { get; set; } = PpViewType.ppViewNormal;

        public View View { get; private set; }
    }

    public partial class View
    {
        readonly Presentation presentation;

        internal View(Presentation presentation) { this.presentation = presentation; }

        // The slide shown in the window (an object, as in the type library).
        public object Slide
        {
            get
            {
                if (presentation.Slides.Count == 0) throw new COMException("There is no slide in the view.");
                return presentation.Slides[1];
            }
        }
    }
}

namespace Microsoft.Office.Interop.PowerPoint
{
    public partial class Application
    {
        static readonly Microsoft.Office.Core.CommandBars commandBars = new Microsoft.Office.Core.CommandBars();

        // The host's menus and toolbars (Office 2003).
        public Microsoft.Office.Core.CommandBars CommandBars { get { return commandBars; } }
    }
}
