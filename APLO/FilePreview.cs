using System;
using System.Drawing;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace WelteVan.Lite
{
    /// <summary>
    /// Preview image of a PowerPoint file: the thumbnail saved in the presentation,
    /// or the PowerPoint icon when the file has none
    /// </summary>
    public class FilePreview
    {
        private bool pptFileThumbnail = false;

        /// <summary>
        /// True when the preview is the thumbnail of the presentation
        /// </summary>
        public bool PPTFileThumbnail
        {
            get { return pptFileThumbnail; }
        }

        /// <summary>
        /// Gets the preview image of a PowerPoint file
        /// </summary>
        /// <param name="pptFile">Path of the PowerPoint file</param>
        /// <returns>The preview image</returns>
        public Image GetFilePreviewImage(string pptFile)
        {
            // Reset so a failed call never reports the previous file's thumbnail.
            pptFileThumbnail = false;
            try
            {
                // Only Open XML presentations are zip packages; opening any other file throws and
                // gives the icon.
                using (ZipFile package = new ZipFile(pptFile))
                {
                    ZipEntry thumbnailEntry = package.GetEntry("docProps/thumbnail.jpeg");
                    if (thumbnailEntry != null)
                    {
                        // Copied to memory because the image needs its stream open for its
                        // lifetime, while the package stream closes with the using block.
                        MemoryStream thumbnailStream = new MemoryStream();
                        package.GetInputStream(thumbnailEntry).CopyTo(thumbnailStream);
                        // Rewound after the copy, otherwise the image would be read from the end
                        // of the stream.
                        thumbnailStream.Position = 0;
                        pptFileThumbnail = true;
                        return Image.FromStream(thumbnailStream);
                    }
                }
            }
            catch
            {
            }
            // Reached when the file has no thumbnail or cannot be read.
            return global::WelteVan.Lite.Properties.Resources.power_point;
        }
    }
}
