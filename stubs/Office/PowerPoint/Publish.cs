// Stand-in for PowerPoint's PublishObjects / PublishObject (Save as Web Page) and for its picture export:
// the HTML save writes, in PowerPoint's layout (<name>.htm and a <name>_files folder holding
// slideNNNN.htm), the minimal files the engines read back; pictures are written at the requested size
// (a picture shape its own image, anything else a blank image), as renderers are not rebuilt.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public partial class PublishObjects
    {
        readonly Presentation presentation;
        internal PublishObjects(Presentation presentation) { this.presentation = presentation; }
        public int Count { get { return 1; } }
        public PublishObject this[int Index]
        {
            get
            {
                if (presentation.publishObject == null) presentation.publishObject = new PublishObject(presentation);
                return presentation.publishObject;
            }
        }
    }

    public partial class Presentation
    {
        internal PublishObject publishObject;
    }

    public partial class PublishObject
    {
        readonly Presentation presentation;
        internal PublishObject(Presentation presentation) { this.presentation = presentation; }

        public string FileName { get; set; } = string.Empty;
        public PpPublishSourceType SourceType { get; set; } = PpPublishSourceType.ppPublishAll;
        public int RangeStart { get; set; } = 1;
        public int RangeEnd { get; set; } = 1;
        public MsoTriState SpeakerNotes { get; set; } = MsoTriState.msoFalse;
        public string SlideShowName { get; set; } = string.Empty;

        /// <summary>
        /// SpeakerNotes and SlideShowName are ignored in this stub, and any SourceType other than
        /// ppPublishAll uses RangeStart to RangeEnd, unlike PowerPoint, which adds the notes and
        /// can publish a named custom show.
        /// </summary>
        public void Publish()
        {
            bool all = SourceType == PpPublishSourceType.ppPublishAll;
            HtmlPublisher.Publish(presentation, PackagePath.Local(FileName), all ? 1 : RangeStart, all ? presentation.Slides.Count : RangeEnd);
        }
    }

    static class HtmlPublisher
    {
        internal static void Publish(Presentation presentation, string htmlPath, int first, int last)
        {
            string folderName = Path.GetFileNameWithoutExtension(htmlPath) + "_files";
            string folder = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(htmlPath)), folderName);
            Directory.CreateDirectory(folder);
            StringBuilder frame = new StringBuilder();
            frame.Append("<html>\r\n<head>\r\n<title>").Append(presentation.Name).Append("</title>\r\n</head>\r\n<body>\r\n");
            int pictureCount = 0;
            for (int number = first; number <= last && number <= presentation.Slides.Count; number++)
            {
                Slide slide = presentation.Slides[number];
                string slideFile = "slide" + number.ToString("0000") + Path.GetExtension(htmlPath);
                frame.Append("<a href=\"").Append(folderName).Append("/").Append(slideFile).Append("\">").Append(slide.Name).Append("</a><br>\r\n");
                StringBuilder html = new StringBuilder();
                html.Append("<html xmlns:v=\"urn:schemas-microsoft-com:vml\" xmlns:o=\"urn:schemas-microsoft-com:office:office\">\r\n<head>\r\n<title>")
                    .Append(slide.Name).Append("</title>\r\n</head>\r\n<body>\r\n<div v:shape=\"_x0000_s1025\">\r\n");
                foreach (Shape shape in slide.Shapes)
                {
                    string vmlId = "_x0000_s" + (1024 + shape.Id);
                    html.Append(MediaHtml.Vml(shape));
                    if (shape.imageBytes != null)
                    {
                        pictureCount++;
                        string imageName = "image" + pictureCount.ToString("000") + ImageWriter.Extension(shape.imageBytes);
                        File.WriteAllBytes(Path.Combine(folder, imageName), shape.imageBytes);
                        html.Append("<v:shape id=\"").Append(shape.Name.Replace(" ", "_x0020_")).Append("\" o:spid=\"").Append(vmlId)
                            .Append("\" style='position:absolute;left:").Append(shape.Left).Append("pt;top:").Append(shape.Top)
                            .Append("pt;width:").Append(shape.Width).Append("pt;height:").Append(shape.Height).Append("pt'>\r\n")
                            .Append("<v:imagedata src=\"").Append(imageName).Append("\" o:title=\"\"/>\r\n</v:shape>\r\n")
                            .Append("<img border=0 v:shapes=\"").Append(shape.Name.Replace(" ", "_x0020_")).Append("\" src=\"").Append(imageName)
                            .Append("\" style='position:absolute;top:").Append(shape.Top).Append("pt;left:").Append(shape.Left).Append("pt;width:")
                            .Append(shape.Width).Append("pt;height:").Append(shape.Height).Append("pt'>\r\n");
                    }
                    else
                    {
                        html.Append("<div v:shape=\"").Append(vmlId).Append("\" class=T style='position:absolute;left:").Append(shape.Left)
                            .Append("pt;top:").Append(shape.Top).Append("pt'>");
                        if (shape.textFrame != null) html.Append(System.Net.WebUtility.HtmlEncode(shape.textFrame.Text).Replace("\r", "<br>\r\n"));
                        html.Append("</div>\r\n");
                    }
                }
                html.Append("</div>\r\n</body>\r\n</html>\r\n");
                File.WriteAllText(Path.Combine(folder, slideFile), html.ToString());
            }
            frame.Append("</body>\r\n</html>\r\n");
            File.WriteAllText(htmlPath, frame.ToString());
        }
    }

    static class ImageWriter
    {
        internal static string Extension(byte[] bytes)
        {
            if (bytes.Length > 3 && bytes[0] == 0x89 && bytes[1] == 'P') return ".png";
            if (bytes.Length > 3 && bytes[0] == 'G' && bytes[1] == 'I') return ".gif";
            if (bytes.Length > 3 && bytes[0] == 'B' && bytes[1] == 'M') return ".bmp";
            return ".jpg";
        }

        /// <summary>
        /// The filter is the PpShapeFormat name, for example "ppShapeFormatPNG" lowercased to
        /// "ppshapeformatpng", which matches "png". The WMF and EMF filters match none of the
        /// checks and get PNG here, unlike PowerPoint, which writes a metafile.
        /// </summary>
        static ImageFormat FormatOf(string path, string filter)
        {
            string f = (filter ?? string.Empty).ToLowerInvariant();
            if (f.Length == 0) f = Path.GetExtension(path).ToLowerInvariant();
            if (f.Contains("png")) return ImageFormat.Png;
            if (f.Contains("gif")) return ImageFormat.Gif;
            if (f.Contains("bmp")) return ImageFormat.Bmp;
            if (f.Contains("jp")) return ImageFormat.Jpeg;
            return ImageFormat.Png;
        }

        internal static void WriteBlank(string path, string filter, int width, int height, Color background)
        {
            using (Bitmap bitmap = new Bitmap(Math.Max(1, width), Math.Max(1, height)))
            {
                using (Graphics g = Graphics.FromImage(bitmap)) g.Clear(background);
                Save(bitmap, path, FormatOf(path, filter));
            }
        }

        internal static void WriteShape(string path, string filter, int width, int height, byte[] picture)
        {
            using (Bitmap bitmap = new Bitmap(Math.Max(1, width), Math.Max(1, height)))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.Transparent);
                    // The picture is stretched over the whole bitmap. Crop values and the aspect
                    // ratio are not applied in this stub, unlike PowerPoint, which exports the
                    // shape as it appears on the slide.
                    if (picture != null)
                        using (MemoryStream ms = new MemoryStream(picture))
                        using (Image image = Image.FromStream(ms))
                            g.DrawImage(image, 0, 0, bitmap.Width, bitmap.Height);
                }
                Save(bitmap, path, FormatOf(path, filter));
            }
        }

        static void Save(Bitmap bitmap, string path, ImageFormat format)
        {
            string folder = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);
            bitmap.Save(path, format);
        }
    }
}
