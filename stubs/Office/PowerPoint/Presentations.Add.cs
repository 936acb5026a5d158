// Stand-in for PowerPoint's Presentations.Add: a new presentation, made from the stand-in's blank one
// (Blank.pptx: a master and a layout, no slides), untitled: it has a name but no path until it is saved.
using System.IO;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public partial class Presentations
    {
        public Presentation Add(MsoTriState WithWindow = MsoTriState.msoTrue)
        {
            string blank = System.IO.Path.GetTempFileName();
            using (Stream resource = typeof(Presentations).Assembly.GetManifestResourceStream("Blank.pptx"))
            using (FileStream file = File.Create(blank))
                resource.CopyTo(file);
            Presentation presentation = new Presentation(this, blank);
            File.Delete(blank);
            lock (items)
            {
                presentation.FullName = "Presentation" + (items.Count + 1);
                items.Add(presentation);
            }
            return presentation;
        }
    }
}
