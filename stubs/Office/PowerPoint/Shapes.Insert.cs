// Stand-in for PowerPoint's Shapes.AddPicture / Shapes.AddMediaObject: the new shape joins the slide's
// shapes and is written into the slide's part of the package (a picture embedded, a sound or movie
// linked to its file with a blank poster picture), so that saving keeps it.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using DocumentFormat.OpenXml.Packaging;
using Microsoft.Office.Core;
using A = DocumentFormat.OpenXml.Drawing;
using P = DocumentFormat.OpenXml.Presentation;

namespace Microsoft.Office.Interop.PowerPoint
{
    public partial class Application
    {
        internal static Presentations Running { get { return running; } }
    }

    public partial class Shapes
    {
        /// <summary>
        /// LinkToFile and SaveWithDocument are ignored here, so the picture is always embedded;
        /// PowerPoint links it to the file when asked.
        /// </summary>
        public Shape AddPicture(string FileName, MsoTriState LinkToFile, MsoTriState SaveWithDocument, float Left, float Top, float Width = -1, float Height = -1)
        {
            string path = PackagePath.Local(FileName);
            byte[] bytes = File.ReadAllBytes(path);
            if (Width < 0 || Height < 0)
            {
                using (Image image = Image.FromFile(path))
                {
                    if (Width < 0) Width = image.Width;
                    if (Height < 0) Height = image.Height;
                }
            }
            Shape shape = NewShape("Picture", MsoShapeType.msoPicture, Left, Top, Width, Height);
            shape.imageBytes = bytes;
            WriteToSlide(shape, bytes, ImageWriter.Extension(bytes), null, null);
            return shape;
        }

        public Shape AddMediaObject(string FileName, float Left, float Top, float Width = -1, float Height = -1)
        {
            string path = PackagePath.Local(FileName);
            if (!File.Exists(path)) throw new System.Runtime.InteropServices.COMException("The file " + FileName + " could not be found.");
            string ext = Path.GetExtension(path).ToLowerInvariant();
            bool sound = ext == ".mp3" || ext == ".wav" || ext == ".wma" || ext == ".mid";
            if (Width < 0) Width = sound ? 32 : 320;
            if (Height < 0) Height = sound ? 32 : 240;
            Shape shape = NewShape(sound ? "Media" : "Movie", MsoShapeType.msoMedia, Left, Top, Width, Height);
            shape.MediaType = sound ? PpMediaType.ppMediaTypeSound : PpMediaType.ppMediaTypeMovie;
            shape.LinkFormat.SourceFullName = FileName;
            if (sound) shape.SoundFormat.SourceFullName = FileName;
            // The poster is a black picture of the shape's size, not the speaker icon or movie
            // frame that PowerPoint shows.
            byte[] poster;
            using (Bitmap bitmap = new Bitmap(Math.Max(1, (int)Width), Math.Max(1, (int)Height)))
            using (MemoryStream ms = new MemoryStream())
            {
                using (Graphics g = Graphics.FromImage(bitmap)) g.Clear(Color.Black);
                bitmap.Save(ms, ImageFormat.Png);
                poster = ms.ToArray();
            }
            WriteToSlide(shape, poster, ".png", sound ? "audio" : "video", new Uri(Path.GetFullPath(path)));
            return shape;
        }

        Shape NewShape(string kind, MsoShapeType type, float left, float top, float width, float height)
        {
            Shape shape = new Shape { Id = NextId(), Type = type, Left = left, Top = top, Width = width, Height = height };
            shape.Name = kind + " " + shape.Id;
            return Add(shape);
        }

        // The slide these shapes belong to, when they are a slide's (not a master's or a notes page's).
        Slide OwnerSlide()
        {
            foreach (Presentation presentation in Application.Running)
                foreach (Slide slide in presentation.Slides)
                    if (slide.Shapes == this) return slide;
            return null;
        }

        void WriteToSlide(Shape shape, byte[] picture, string extension, string mediaKind, Uri mediaFile)
        {
            Slide slide = OwnerSlide();
            // Shapes added to a master, a notes page or a slide with no package part stay only in
            // memory here and are lost on saving, unlike PowerPoint.
            if (slide == null || slide.part == null) return;
            SlidePart part = slide.part;
            PartTypeInfo imageType = extension == ".png" ? ImagePartType.Png : extension == ".gif" ? ImagePartType.Gif : extension == ".bmp" ? ImagePartType.Bmp : ImagePartType.Jpeg;
            ImagePart imagePart = part.AddImagePart(imageType);
            using (MemoryStream ms = new MemoryStream(picture)) imagePart.FeedData(ms);

            P.ApplicationNonVisualDrawingProperties nvPr = new P.ApplicationNonVisualDrawingProperties();
            if (mediaKind != null)
            {
                string relId = part.AddExternalRelationship("http://schemas.openxmlformats.org/officeDocument/2006/relationships/" + mediaKind, mediaFile).Id;
                if (mediaKind == "audio") nvPr.Append(new A.AudioFromFile { Link = relId });
                else nvPr.Append(new A.VideoFromFile { Link = relId });
            }
            P.Picture pic = new P.Picture(
                new P.NonVisualPictureProperties(
                    new P.NonVisualDrawingProperties { Id = (uint)shape.Id, Name = shape.Name },
                    new P.NonVisualPictureDrawingProperties(new A.PictureLocks { NoChangeAspect = true }),
                    nvPr),
                new P.BlipFill(new A.Blip { Embed = part.GetIdOfPart(imagePart) }, new A.Stretch(new A.FillRectangle())),
                new P.ShapeProperties(
                    new A.Transform2D(
                        new A.Offset { X = Emu(shape.Left), Y = Emu(shape.Top) },
                        new A.Extents { Cx = Emu(shape.Width), Cy = Emu(shape.Height) }),
                    new A.PresetGeometry(new A.AdjustValueList()) { Preset = A.ShapeTypeValues.Rectangle }));
            part.Slide.CommonSlideData.ShapeTree.Append(pic);
            part.Slide.Save();
            slide.presentation.Saved = MsoTriState.msoFalse;
        }

        static long Emu(float points) { return (long)Math.Round(points * 12700); }
    }
}
