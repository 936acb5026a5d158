/*
 * Saves every edited presentation shown in presentationsFlowLayoutPanel, reporting progress
 * through saveChangesBackgroundWorker and running link-label updates on the form's thread with
 * Invoke. A presentation may have a changed source deck, image quality, audio quality or
 * narrations. For each such presentation, a PPT2Flash converter regenerates the slide output. That
 * output is copied into the presentation's Slides, PowerPoint and Images folders, and then the
 * converter's folder is deleted. When conversion succeeds or is not needed, authorPresentation.xml
 * under Data is updated from the in-memory presentation and presenter profile and merged with
 * per-slide data from the converter's information file, and both XML documents are saved. The
 * form-level progressValue counter rises by one on every progress report, and each presentation's
 * edited flag is cleared once it has been handled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

using Microsoft.Win32;

using PRIRIRIO.PPT2FlashConvertor;

using WelteVan.Lite;
using System.Drawing.Printing;

namespace WelteVan.Lite
{
    /// <summary>
    /// Class to implement the main form for the application
    /// </summary>
    public partial class Main : Form
    {
        #region Save & Record Changes

        /// <summary>
        /// Method to start the background thread to save changes
        /// </summary>
        private void StartSaveThread()
        {
            // The whole save runs inside one try block. Any failure is logged with its full text
            // and rethrown. Presentations handled before the failure keep what was already written
            // for them.
            try
            {
                // object for easy handling of calls across threads
                updateLinkLabelObject = new updateEditLinkLabel(this.UpdateEditLinkLabel);
                // Invoke runs UpdateEditLinkLabel on the thread that owns the form and waits for
                // it to return. This false call pairs with the true call at the end of the try
                // block, so the label stays in its false state for the whole save.
                this.Invoke(updateLinkLabelObject, new object[] { false });

                // The list is created fresh on each run, so it only holds presentations queued
                // during this save. An entry is added for each presentation whose source deck was
                // edited.
                presentationToBeSavedList = new List<PresentationToBeSaved>();

                // progressValue is a form-level field. It restarts at 1, and every ReportProgress
                // call below posts the current value and then increments it. The reported values
                // are therefore a rising count (1, 2, 3, ...) whose final size depends on how many
                // presentations, files and slides are processed.
                progressValue = 1;
                this.saveChangesBackgroundWorker.ReportProgress(progressValue++);
                exceptionLog.WriteLog(commonFields.LogFilePath, "Start saving changes made-----\r\n");

                // Declared outside the loop, so it keeps the last converter created during this
                // save. The later null check on it becomes true once any presentation in this run
                // has been converted.
                PPT2Flash ppt2flash = null;
                // Every child of the panel is cast to PresentationThumbnail, so a control of any
                // other type would throw InvalidCastException and end the save.
                foreach (Control ctrl in presentationsFlowLayoutPanel.Controls)
                {
                    this.saveChangesBackgroundWorker.ReportProgress(progressValue++);
                    PresentationThumbnail presentationThumbnail = (PresentationThumbnail)ctrl;
                    Common.PresenationsInfo presentationInfo = presentationThumbnail.GetPresentationInfo;
                    // OutputFolder stays empty when no conversion runs, and the copy step below
                    // uses the empty string to skip copying converter output. Success starts true,
                    // so a presentation that needs no conversion still reaches the XML update.
                    string OutputFolder = "";
                    bool Success = true;

                    // Presentations without the edited flag are skipped entirely: no conversion,
                    // no file copies and no XML writes.
                    if (presentationInfo.edited)
                    {
                        this.saveChangesBackgroundWorker.ReportProgress(progressValue++);

                        // Conversion runs only when one of these four flags is set. Edits limited
                        // to the title, description, keywords, template, layout or presenter
                        // profile go straight to the XML update with OutputFolder left empty.
                        if (presentationInfo.presentationPPTEdited || presentationInfo.imageQualityEdited || presentationInfo.audioQualityEdited || presentationInfo.narrationsEdited)
                        {
                            // Only a changed source deck queues the presentation in
                            // presentationToBeSavedList and removes a leftover temp copy of the
                            // deck.
                            if (presentationInfo.presentationPPTEdited)
                            {
                                PresentationToBeSaved presentationToBeSaved = new PresentationToBeSaved();
                                presentationToBeSaved.presentationThumbnailBeingSaved = presentationThumbnail;
                                presentationToBeSaved.presentationsInfoBeingSaved = presentationInfo;

                                presentationToBeSavedList.Add(presentationToBeSaved);

                                if (!String.IsNullOrEmpty(presentationInfo.powerPointFilePath))
                                {
                                    string PowerPointFile = presentationInfo.powerPointFilePath;
                                    // Builds the temp path beside the deck from everything up to
                                    // and including the last backslash, then "temp_" and
                                    // presentationPPTFile. For example, "C:\Decks\talk" with
                                    // presentationPPTFile "talk" gives "C:\Decks\temp_talk". With
                                    // no backslash, LastIndexOf returns -1, the prefix is empty
                                    // and the path is relative.
                                    PowerPointFile = PowerPointFile.Substring(0, PowerPointFile.LastIndexOf("\\") + 1) + "temp_" + presentationInfo.presentationPPTFile;

                                    if (File.Exists(PowerPointFile))
                                    {
                                        File.Delete(PowerPointFile);
                                    }
                                }

                            }

                            // The converter input folder is preferably a PowerPoint folder beside
                            // presentationPath; for example, "D:\Work\Demo" gives
                            // "D:\Work\PowerPoint\". If that folder does not exist, the PowerPoint
                            // folder inside presentationPath is used instead. Both forms end in a
                            // backslash, so the deck name can be appended directly.
                            OutputFolder = Directory.GetParent(presentationInfo.presentationPath).ToString() + "\\PowerPoint\\";
                            if (!Directory.Exists(OutputFolder))
                            {
                                OutputFolder = presentationInfo.presentationPath.ToString() + "\\PowerPoint\\";
                            }

                            exceptionLog.WriteLog(commonFields.LogFilePath, "Start saving thread create ppt2flash object-----\r\n");
                            // A new converter is created for each presentation. The two event
                            // handlers below are therefore attached once per instance, and the
                            // frame rate, image quality and output location never carry over from
                            // the previous presentation.
                            ppt2flash = new PPT2Flash();
                            ppt2flash.FrameRate = frameRate;
                            // pptFilePath is the deck name inside whichever PowerPoint folder was
                            // chosen. The converter's own PresentationFilePath is read back after
                            // conversion to find where its output went.
                            string pptFilePath = OutputFolder + presentationInfo.presentationPPTFile;
                            Hashtable thumbnailSizes = null;
                            if (presentationInfo.presentationPPTEdited)
                            {
                                // The size table is built only when the deck itself changed;
                                // otherwise null is passed to the converter. The thumbnail copy
                                // step further down is gated by the same flag. Keys are
                                // "width,height" strings, and later code matches file names
                                // containing "600,400" and "slide1_180,135".
                                thumbnailSizes = new Hashtable();
                                thumbnailSizes.Add("200,150", "true");
                                thumbnailSizes.Add("180,135", "false");
                                thumbnailSizes.Add("600,400", "true");
                                thumbnailSizes.Add("120,90", "false");
                                thumbnailSizes.Add("118,88", "false");
                                thumbnailSizes.Add("480,360", "false");
                            }

                            // Handlers are attached before conversion starts, so they receive the
                            // slide events raised during ConvertPPT2Flash.
                            ppt2flash.SlideFlashCreatedEvent += new PPT2Flash.SlideFlashCreated(ppt2flash_SlideFlashCreatedEvent);

                            ppt2flash.SlideProcessedEvent += new PPT2Flash.SlideProcessed(ppt2flash_SlideProcessedEvent);

                            
                            exceptionLog.WriteLog(commonFields.LogFilePath, "Start saving thread ppt2flash object created-----\r\n");

                            // presentationImageQuality is a numeric string scaled by ten; for
                            // example, "7" becomes 70. A null string converts to 0. Non-numeric
                            // text throws FormatException, which ends the whole save through the
                            // outer catch.
                            ppt2flash.SetImageQuality = Convert.ToInt32(presentationInfo.presentationImageQuality) * 10;

                            #region new
                            // The branches depend on whether Common.OFFICE_VERSION equals the
                            // string "2007" and on useNarrations. Each branch lower-cases the
                            // audio quality text and maps it to a bit rate: "very low" to
                            // audioBitRate8, "low" to audioBitRate12, "medium" to audioBitRate16
                            // and "high" to audioBitRate32. Because of ToLower, a null
                            // presentationAudioQuality throws here.
                            if (Common.OFFICE_VERSION == "2007")
                            {
                                if (presentationInfo.useNarrations)
                                {
                                    // With narrations, the third argument of every call in this
                                    // switch is true.
                                    switch (presentationInfo.presentationAudioQuality.ToLower())
                                    {
                                        case "very low":
                                            Success = ppt2flash.ConvertPPT2Flash(pptFilePath, OutputFolder, true, true, PPT2Flash.AudioQualitySettings.audioBitRate8, thumbnailSizes);
                                            break;
                                        case "medium":
                                            Success = ppt2flash.ConvertPPT2Flash(pptFilePath, OutputFolder, true, true, PPT2Flash.AudioQualitySettings.audioBitRate16, thumbnailSizes);
                                            break;
                                        case "high":
                                            Success = ppt2flash.ConvertPPT2Flash(pptFilePath, OutputFolder, true, true, PPT2Flash.AudioQualitySettings.audioBitRate32, thumbnailSizes);
                                            break;
                                        case "low":
                                            Success = ppt2flash.ConvertPPT2Flash(pptFilePath, OutputFolder, true, true, PPT2Flash.AudioQualitySettings.audioBitRate12, thumbnailSizes);
                                            break;
                                        // "exclude" keeps the third argument true but passes false
                                        // as the fourth. It is the only case in this branch that
                                        // does so, and audioBitRate12 is passed with it.
                                        case "exclude":
                                            Success = ppt2flash.ConvertPPT2Flash(pptFilePath, OutputFolder, true, false, PPT2Flash.AudioQualitySettings.audioBitRate12, thumbnailSizes);
                                            break;
                                        // Any other text, including an empty string, converts
                                        // exactly as "low" does.
                                        default:
                                            Success = ppt2flash.ConvertPPT2Flash(pptFilePath, OutputFolder, true, true, PPT2Flash.AudioQualitySettings.audioBitRate12, thumbnailSizes);
                                            break;
                                    }
                                }
                                else
                                {
                                    // Without narrations, the third argument is false. This switch
                                    // has no "exclude" case, so that text falls to default, with
                                    // the fourth argument true and audioBitRate12.
                                    switch (presentationInfo.presentationAudioQuality.ToLower())
                                    {
                                        case "very low":
                                            Success = ppt2flash.ConvertPPT2Flash(pptFilePath, OutputFolder, false, true, PPT2Flash.AudioQualitySettings.audioBitRate8, thumbnailSizes);
                                            break;
                                        case "medium":
                                            Success = ppt2flash.ConvertPPT2Flash(pptFilePath, OutputFolder, false, true, PPT2Flash.AudioQualitySettings.audioBitRate16, thumbnailSizes);
                                            break;
                                        case "high":
                                            Success = ppt2flash.ConvertPPT2Flash(pptFilePath, OutputFolder, false, true, PPT2Flash.AudioQualitySettings.audioBitRate32, thumbnailSizes);
                                            break;
                                        case "low":
                                            Success = ppt2flash.ConvertPPT2Flash(pptFilePath, OutputFolder, false, true, PPT2Flash.AudioQualitySettings.audioBitRate12, thumbnailSizes);
                                            break;
                                        default:
                                            Success = ppt2flash.ConvertPPT2Flash(pptFilePath, OutputFolder, false, true, PPT2Flash.AudioQualitySettings.audioBitRate12, thumbnailSizes);
                                            break;
                                    }
                                }
                                #endregion
                            }
                            else
                            {
                                // For other values of Common.OFFICE_VERSION the same bit-rate
                                // mapping applies, and neither switch in this branch has a default
                                // case.
                                if (presentationInfo.useNarrations)
                                {
                                    switch (presentationInfo.presentationAudioQuality.ToLower())
                                    {
                                        case "very low":
                                            Success = ppt2flash.ConvertPPT2Flash(pptFilePath, OutputFolder, true, true, PPT2Flash.AudioQualitySettings.audioBitRate8, thumbnailSizes);
                                            break;
                                        case "medium":
                                            Success = ppt2flash.ConvertPPT2Flash(pptFilePath, OutputFolder, true, true, PPT2Flash.AudioQualitySettings.audioBitRate16, thumbnailSizes);
                                            break;
                                        case "high":
                                            Success = ppt2flash.ConvertPPT2Flash(pptFilePath, OutputFolder, true, true, PPT2Flash.AudioQualitySettings.audioBitRate32, thumbnailSizes);
                                            break;
                                        case "low":
                                            Success = ppt2flash.ConvertPPT2Flash(pptFilePath, OutputFolder, true, true, PPT2Flash.AudioQualitySettings.audioBitRate12, thumbnailSizes);
                                            break;
                                        case "exclude":
                                            // "exclude" here uses the four-argument overload with
                                            // false and null. No bit rate is passed, and null
                                            // replaces the thumbnail size table even when the deck
                                            // changed.
                                            Success = ppt2flash.ConvertPPT2Flash(pptFilePath, OutputFolder, false, null);
                                            break;
                                    }
                                }
                                else
                                {
                                    // The mapping is the same as in the narration branch above,
                                    // except that the six-argument calls pass false as the third
                                    // argument.
                                    switch (presentationInfo.presentationAudioQuality.ToLower())
                                    {
                                        case "very low":
                                            Success = ppt2flash.ConvertPPT2Flash(pptFilePath, OutputFolder, false, true, PPT2Flash.AudioQualitySettings.audioBitRate8, thumbnailSizes);
                                            break;
                                        case "medium":
                                            Success = ppt2flash.ConvertPPT2Flash(pptFilePath, OutputFolder, false, true, PPT2Flash.AudioQualitySettings.audioBitRate16, thumbnailSizes);
                                            break;
                                        case "high":
                                            Success = ppt2flash.ConvertPPT2Flash(pptFilePath, OutputFolder, false, true, PPT2Flash.AudioQualitySettings.audioBitRate32, thumbnailSizes);
                                            break;
                                        case "low":
                                            Success = ppt2flash.ConvertPPT2Flash(pptFilePath, OutputFolder, false, true, PPT2Flash.AudioQualitySettings.audioBitRate12, thumbnailSizes);
                                            break;
                                        case "exclude":
                                            Success = ppt2flash.ConvertPPT2Flash(pptFilePath, OutputFolder, false, null);
                                            break;

                                    }
                                }
                            }

                            // The output location is taken from the converter rather than from the
                            // folder passed in: everything before the last backslash of
                            // PresentationFilePath. For example, "D:\Work\PowerPoint\Out\talk"
                            // gives "D:\Work\PowerPoint\Out". This folder is the one copied from
                            // and later deleted.
                            OutputFolder = ppt2flash.PresentationFilePath.Substring(0, ppt2flash.PresentationFilePath.LastIndexOf("\\"));
                        }

                        DirectoryInfo directoryInfo = null;

                        // If ConvertPPT2Flash returns false, copying and every XML update are
                        // skipped for this presentation. The per-kind edit flags then stay set,
                        // because they are only cleared inside this block.
                        if (Success)
                        {
                            this.saveChangesBackgroundWorker.ReportProgress(progressValue++);
                            // An empty OutputFolder means no conversion ran for this presentation,
                            // so there is no converter output to copy.
                            if (OutputFolder != "")
                            {
                                this.saveChangesBackgroundWorker.ReportProgress(progressValue++);
                                directoryInfo = new DirectoryInfo(OutputFolder);
                                // .swf files and Slides.Xml go into the Slides folder under
                                // presentationPath when their names start with "Slide" or "slide",
                                // "transition", "default" or "soundembed"; the last three checks
                                // are made on the lower-cased name. "Slides.Xml" qualifies through
                                // its "Slide" prefix. A .swf file matching none of these prefixes
                                // is not copied.
                                foreach (FileInfo file in directoryInfo.GetFiles())
                                {
                                    FileInfo fileInfo = file;
                                    if ((fileInfo.Name.ToLower().EndsWith(".swf")) || (fileInfo.Name.Equals("Slides.Xml", StringComparison.CurrentCultureIgnoreCase)))
                                    {
                                        this.saveChangesBackgroundWorker.ReportProgress(progressValue++);
                                        // File.Copy with overwrite set to true replaces slide
                                        // files left by an earlier save. The "Slide" prefix check
                                        // is case-sensitive and accepts only the two spellings
                                        // shown.
                                        if ((fileInfo.Name.StartsWith("Slide")) || (fileInfo.Name.StartsWith("slide")))
                                            File.Copy(fileInfo.FullName, presentationInfo.presentationPath + "\\Slides\\" + fileInfo.Name, true);
                                        else if (fileInfo.Name.ToLower().StartsWith("transition"))
                                        {
                                            File.Copy(fileInfo.FullName, presentationInfo.presentationPath + "\\Slides\\" + fileInfo.Name, true);
                                        }
                                        else if (fileInfo.Name.ToLower().StartsWith("default"))
                                        {
                                            File.Copy(fileInfo.FullName, presentationInfo.presentationPath + "\\Slides\\" + fileInfo.Name, true);
                                        }
                                        else if (fileInfo.Name.ToLower().StartsWith("soundembed"))
                                        {
                                            File.Copy(fileInfo.FullName, presentationInfo.presentationPath + "\\Slides\\" + fileInfo.Name, true);
                                        }
                                    }
                                    else if (fileInfo.Name.Equals("authorpresentation.xml", StringComparison.CurrentCultureIgnoreCase) || fileInfo.Name.Equals("presentationinfo.xml", StringComparison.CurrentCultureIgnoreCase) || fileInfo.Name.Equals("conversionlog.txt", StringComparison.CurrentCultureIgnoreCase) || fileInfo.Name.Equals("conversionreport.txt", StringComparison.CurrentCultureIgnoreCase))
                                    {
                                        // The four metadata files go to the PowerPoint folder
                                        // beside presentationPath when it exists, otherwise to the
                                        // one inside presentationPath. This mirrors how the
                                        // converter input folder was chosen.
                                        if (Directory.Exists(Directory.GetParent(presentationInfo.presentationPath) + "\\PowerPoint\\"))
                                            File.Copy(fileInfo.FullName, Directory.GetParent(presentationInfo.presentationPath) + "\\PowerPoint\\" + fileInfo.Name, true);
                                        else
                                            File.Copy(fileInfo.FullName, presentationInfo.presentationPath + "\\PowerPoint\\" + fileInfo.Name, true);
                                    }

                                }
                            }
                            // ppt2flash is non-null once any presentation in this save has been
                            // converted. The thumbnail source is the Thumbnails subfolder of that
                            // converter's output folder.
                            if (ppt2flash != null)
                            {
                                //Move the Thumbnails first.
                                directoryInfo = new DirectoryInfo(ppt2flash.PresentationFilePath.Substring(0,
                                                                                                           ppt2flash.
                                                                                                               PresentationFilePath.
                                                                                                               LastIndexOf(
                                                                                                                   "\\")) +
                                                                  "\\Thumbnails");
                                // Thumbnails are copied only for a changed deck, the same
                                // condition that built the size table. Names containing "600,400"
                                // go to Images under the sibling PowerPoint folder, and all others
                                // go to "aP Lite Flash\Images" beside presentationPath. This loop
                                // is outside the inner try, so a missing folder throws and ends
                                // the save.
                                if (presentationInfo.presentationPPTEdited)
                                {
                                    foreach (FileInfo file in directoryInfo.GetFiles())
                                    {
                                        FileInfo fileInfo = file;
                                        if (fileInfo.Name.Contains("600,400"))
                                        {
                                            File.Copy(fileInfo.FullName,
                                                      Directory.GetParent(presentationInfo.presentationPath).ToString() +
                                                      "\\PowerPoint\\Images\\" + fileInfo.Name, true);
                                        }
                                        else
                                        {
                                            File.Copy(fileInfo.FullName,
                                                      Directory.GetParent(presentationInfo.presentationPath).ToString() +
                                                      "\\aP Lite Flash\\Images\\" + fileInfo.Name, true);
                                        }
                                    }
                                }
                                // The empty catch swallows any failure while picking the cover
                                // image or deleting the converter folder, so the save continues.
                                // If GetFiles fails, the Directory.Delete after it is skipped as
                                // well.
                                try
                                {
                                    DirectoryInfo imageDirectoryInfo =
                                        new DirectoryInfo(
                                            Directory.GetParent(presentationInfo.presentationPath).ToString() +
                                            "\\aP Lite Flash\\Images\\");
                                    // Any file whose name contains "slide1_180,135" in either
                                    // capitalisation shown is copied over thumbnail.jpg. The copy
                                    // reads from the Images folder, so an image left there by an
                                    // earlier save also qualifies.
                                    foreach (FileInfo file in imageDirectoryInfo.GetFiles())
                                    {
                                        if (file.Name.Contains("slide1_180,135") || file.Name.Contains("Slide1_180,135"))
                                        {
                                            File.Copy(file.FullName,
                                                      Directory.GetParent(presentationInfo.presentationPath).ToString() +
                                                      "\\aP Lite Flash\\Images\\thumbnail.jpg", true);
                                        }
                                    }
                                    // Recursively deletes the converter output folder after its
                                    // wanted files have been copied out, so any file not copied is
                                    // removed with it.
                                    Directory.Delete(OutputFolder, true);
                                }
                                catch
                                {
                                }
                            }
                            // These working variables are reused for every node lookup below.
                            // totalTime holds milliseconds, and width and height receive the
                            // scaled image sizes.
                            XmlNode xnode, xnode1, xnode2;
                            int totalTime;
                            double width, height;

                            #region Modifying and saving the authprPresentation.xml
                            XmlDocument XmlConvertedSettings = new XmlDocument();
                            // With XmlResolver set to null, Load does not resolve external
                            // resources such as a DTD referenced by the file.
                            // authorPresentation.xml under Data must exist, otherwise Load throws
                            // and the save ends.
                            XmlConvertedSettings.XmlResolver = null;
                            XmlConvertedSettings.Load(presentationInfo.presentationPath + "\\Data\\authorPresentation.xml");

                            // Clearing these flags after conversion and before the XML writes
                            // means the next save converts again only if they are set anew.
                            presentationInfo.presentationPPTEdited = false;
                            presentationInfo.imageQualityEdited = false;
                            presentationInfo.audioQualityEdited = false;
                            this.saveChangesBackgroundWorker.ReportProgress(progressValue++);

                            // This pattern is used throughout. Look up the lower-case element
                            // first, then fall back to the camel-case spelling, because XPath
                            // names are case-sensitive. Only if neither exists, append a new
                            // lower-case element and select it again. presentation/properties must
                            // exist, or the append throws NullReferenceException.
                            xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/presentationtitle");
                            if (xnode == null)
                            {
                                xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/presentationTitle");
                            }
                            if (xnode == null)
                            {
                                xnode = XmlConvertedSettings.CreateElement("presentationtitle");
                                XmlConvertedSettings.SelectSingleNode("presentation/properties").AppendChild(xnode);
                                xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/presentationtitle");
                            }
                            // A null title leaves the existing text in the file as it was, while
                            // an empty string overwrites it. The description and keywords below
                            // follow the same rule.
                            if (presentationInfo.presentationTitle != null)
                            {
                                xnode.InnerText = presentationInfo.presentationTitle;
                            }

                            this.saveChangesBackgroundWorker.ReportProgress(progressValue++);
                            xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/presentationdescription");
                            if (xnode == null)
                            {
                                xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/presentationDescription");
                            }
                            if (xnode == null)
                            {
                                xnode = XmlConvertedSettings.CreateElement("presentationdescription");
                                XmlConvertedSettings.SelectSingleNode("presentation/properties").AppendChild(xnode);
                                xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/presentationdescription");
                            }
                            if (presentationInfo.presentationDescription != null)
                            {
                                xnode.InnerText = presentationInfo.presentationDescription;
                            }

                            this.saveChangesBackgroundWorker.ReportProgress(progressValue++);
                            xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/presentationkeywords");
                            if (xnode == null)
                            {
                                xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/presentationKeywords");
                            }
                            if (xnode == null)
                            {
                                xnode = XmlConvertedSettings.CreateElement("presentationkeywords");
                                XmlConvertedSettings.SelectSingleNode("presentation/properties").AppendChild(xnode);
                                xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/presentationkeywords");
                            }
                            if (presentationInfo.presentationKeywords != null)
                            {
                                xnode.InnerText = presentationInfo.presentationKeywords;
                            }

                            this.saveChangesBackgroundWorker.ReportProgress(progressValue++);
                            // templateColorPath and templateColorDestinationPath are reused for
                            // the layout file below, so their values here only matter until
                            // color.xml has been copied.
                            string templateColor = "", templateColorPath = "", templateColorDestinationPath = "";
                            string presentationDefaultStylePath = "",
                                   presentationDefaultStyleDestinationPath = "";

                            // templatecolor has no camel-case fallback, unlike the title,
                            // description and keywords lookups.
                            xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/templatecolor");
                            if (xnode == null)
                            {
                                xnode = XmlConvertedSettings.CreateElement("templatecolor");
                                XmlConvertedSettings.SelectSingleNode("presentation/properties").AppendChild(xnode);
                                xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/templatecolor");
                            }
                            // The template color sets the element text and also chooses files:
                            // Templates\<color>.xml under the install path is copied to
                            // Data\color.xml. For "silver" in any case, the style file is
                            // silver.swf, and any other color with a template file uses index.swf.
                            // A color without a template file falls back to blue.xml with
                            // index.swf.
                            if (presentationInfo.presentationTemplateColor != null)
                            {
                                xnode.InnerText = presentationInfo.presentationTemplateColor;
                                this.saveChangesBackgroundWorker.ReportProgress(progressValue++);
                                if (File.Exists(commonFields.ProductInstallPath + "\\Common\\Templates\\" + presentationInfo.presentationTemplateColor + ".xml"))
                                {
                                    templateColorPath = commonFields.ProductInstallPath + "\\Common\\Templates\\" + presentationInfo.presentationTemplateColor + ".xml";
                                    if (presentationInfo.presentationTemplateColor.Equals("silver", StringComparison.CurrentCultureIgnoreCase))
                                        presentationDefaultStylePath = commonFields.ProductInstallPath + "\\Common\\Templates\\silver.swf";
                                    else
                                        presentationDefaultStylePath = commonFields.ProductInstallPath + "\\Common\\Templates\\index.swf";
                                }
                                else
                                {
                                    templateColorPath = commonFields.ProductInstallPath + "\\Common\\Templates\\blue.xml";
                                    presentationDefaultStylePath = commonFields.ProductInstallPath + "\\Common\\Templates\\index.swf";
                                }
                                templateColorDestinationPath = presentationInfo.presentationPath + "\\Data\\color.xml";
                                // File.Copy with overwrite replaces any previous color.xml.
                                // Resetting the attributes to Normal clears a read-only flag
                                // copied from the install folder; otherwise the next overwrite
                                // would fail with UnauthorizedAccessException.
                                File.Copy(templateColorPath, templateColorDestinationPath, true);
                                File.SetAttributes(templateColorDestinationPath, FileAttributes.Normal);

                                // The style always lands as index.swf in presentationPath,
                                // whatever its source name, so silver.swf is renamed on copy.
                                presentationDefaultStyleDestinationPath = presentationInfo.presentationPath + "\\index.swf";
                                File.Copy(presentationDefaultStylePath, presentationDefaultStyleDestinationPath, true);
                                File.SetAttributes(presentationDefaultStyleDestinationPath, FileAttributes.Normal);
                            }

                            xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/layout");
                            if (xnode == null)
                            {
                                xnode = XmlConvertedSettings.CreateElement("layout");
                                XmlConvertedSettings.SelectSingleNode("presentation/properties").AppendChild(xnode);
                                xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/layout");
                            }
                            // The layout works like the color: Templates\<style>.xml is copied to
                            // Data\layout.xml, falling back to "E-Learning Standard.xml" when no
                            // matching file exists. A null style leaves both the element and
                            // layout.xml unchanged.
                            if (presentationInfo.presentationTemplateStyle != null)
                            {
                                xnode.InnerText = presentationInfo.presentationTemplateStyle;
                                this.saveChangesBackgroundWorker.ReportProgress(progressValue++);
                                if (File.Exists(commonFields.ProductInstallPath + "\\Common\\Templates\\" + presentationInfo.presentationTemplateStyle + ".xml"))
                                {
                                    templateColorPath = commonFields.ProductInstallPath + "\\Common\\Templates\\" + presentationInfo.presentationTemplateStyle + ".xml";
                                }
                                else
                                {
                                    templateColorPath = commonFields.ProductInstallPath + "\\Common\\Templates\\E-Learning Standard.xml";
                                }
                                templateColorDestinationPath = presentationInfo.presentationPath + "\\Data\\layout.xml";
                                File.Copy(templateColorPath, templateColorDestinationPath, true);
                                File.SetAttributes(templateColorDestinationPath, FileAttributes.Normal);
                            }

                            this.saveChangesBackgroundWorker.ReportProgress(progressValue++);
                            xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/audioquality");
                            if (xnode == null)
                            {
                                xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/audioQuality");
                            }
                            if (xnode == null)
                            {
                                xnode = XmlConvertedSettings.CreateElement("audioquality");
                                XmlConvertedSettings.SelectSingleNode("presentation/properties").AppendChild(xnode);
                                xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/audioquality");
                            }
                            // The raw text is stored, for example "very low", preserving the case
                            // that the conversion switch lower-cased.
                            if (presentationInfo.presentationAudioQuality != null)
                            {
                                xnode.InnerText = presentationInfo.presentationAudioQuality;
                            }

                            this.saveChangesBackgroundWorker.ReportProgress(progressValue++);
                            xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/imagequality");
                            if (xnode == null)
                            {
                                xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/imageQuality");
                            }
                            if (xnode == null)
                            {
                                xnode = XmlConvertedSettings.CreateElement("imagequality");
                                XmlConvertedSettings.SelectSingleNode("presentation/properties").AppendChild(xnode);
                                xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/imagequality");
                            }
                            // The image quality text is stored as is, for example "7", not the
                            // value 70 given to the converter.
                            if (presentationInfo.presentationImageQuality != null)
                            {
                                xnode.InnerText = presentationInfo.presentationImageQuality;
                            }
                            this.saveChangesBackgroundWorker.ReportProgress(progressValue++);

                            xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/showslidenotesinoutput");
                            if (xnode == null)
                            {
                                xnode = XmlConvertedSettings.CreateElement("showslidenotesinoutput");
                                XmlConvertedSettings.SelectSingleNode("presentation/properties").AppendChild(xnode);
                                xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/showslidenotesinoutput");
                            }
                            // bool.ToString writes "True" or "False" with a capital letter. This
                            // element has no camel-case fallback and is rewritten on every save.
                            xnode.InnerText = presentationInfo.showSpeakerNotes.ToString();

                            this.saveChangesBackgroundWorker.ReportProgress(progressValue++);
                            xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/usenarrations");
                            if (xnode == null)
                            {
                                xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/useNarrations");
                            }
                            if (xnode == null)
                            {
                                xnode = XmlConvertedSettings.CreateElement("usenarrations");
                                XmlConvertedSettings.SelectSingleNode("presentation/properties").AppendChild(xnode);
                                xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/usenarrations");
                            }
                            // This is also "True" or "False", unlike the lower-case "true" or
                            // "false" text built for hasAudio further down.
                            xnode.InnerText = presentationInfo.useNarrations.ToString();




                            // Two reports in a row advance the shared counter by 2 here.
                            this.saveChangesBackgroundWorker.ReportProgress(progressValue++);
                            this.saveChangesBackgroundWorker.ReportProgress(progressValue++);

                            //Profile Name//
                            xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/profile");
                            // profile has no camel-case fallback, and its text is replaced on
                            // every save by presenterProfileUsed.
                            if (xnode == null)
                            {
                                xnode = XmlConvertedSettings.CreateElement("profile");
                                XmlConvertedSettings.SelectSingleNode("presentation/properties").AppendChild(xnode);
                                xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/profile");
                            }
                            xnode.InnerText = presentationInfo.presenterProfileUsed;

                            // The presenter title, name, company and email below are written
                            // without a null check on the source values, unlike the title,
                            // description and keywords above.
                            Common.PresenterProfile presenterProfile = presentationInfo.presenterProfile;

                            xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/presentertitle");
                            if (xnode == null)
                            {
                                xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/presenterTitle");
                            }
                            if (xnode == null)
                            {
                                xnode = XmlConvertedSettings.CreateElement("presentertitle");
                                XmlConvertedSettings.SelectSingleNode("presentation/properties").AppendChild(xnode);
                                xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/presentertitle");
                            }
                            xnode.InnerText = presenterProfile.presenterTitle;

                            this.saveChangesBackgroundWorker.ReportProgress(progressValue++);
                            // The lookup order is reversed here: "presenterName" is tried before
                            // "presentername", so when both spellings exist the camel-case node is
                            // the one updated.
                            xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/presenterName");
                            if (xnode == null)
                            {
                                xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/presentername");
                            }
                            if (xnode == null)
                            {
                                xnode = XmlConvertedSettings.CreateElement("presentername");
                                XmlConvertedSettings.SelectSingleNode("presentation/properties").AppendChild(xnode);
                                xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/presentername");
                            }
                            xnode.InnerText = presenterProfile.presenterName;

                            this.saveChangesBackgroundWorker.ReportProgress(progressValue++);
                            xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/presentercompany");
                            if (xnode == null)
                            {
                                xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/presenterCompany");
                            }
                            if (xnode == null)
                            {
                                xnode = XmlConvertedSettings.CreateElement("presentercompany");
                                XmlConvertedSettings.SelectSingleNode("presentation/properties").AppendChild(xnode);
                                xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/presentercompany");
                            }
                            // The company element takes its text from presenterOrganization.
                            xnode.InnerText = presenterProfile.presenterOrganization;

                            this.saveChangesBackgroundWorker.ReportProgress(progressValue++);
                            xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/presenteremail");
                            if (xnode == null)
                            {
                                xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/presenterEmail");
                            }
                            if (xnode == null)
                            {
                                xnode = XmlConvertedSettings.CreateElement("presenteremail");
                                XmlConvertedSettings.SelectSingleNode("presentation/properties").AppendChild(xnode);
                                xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/presenteremail");
                            }
                            xnode.InnerText = presenterProfile.presenterEMail;

                            this.saveChangesBackgroundWorker.ReportProgress(progressValue++);
                            // When a photo path is set, the image named by the element's current
                            // text is removed from Images, and a copy scaled with the bounds 240
                            // and 180 is written as Images\PI.jpg. The element then points at
                            // "Images/PI.jpg". Without a photo path, the else branch only clears
                            // an existing element.
                            if (presenterProfile.presenterImage != null)
                            {
                                xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/presenterphoto");
                                if (xnode == null)
                                {
                                    xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/presenterPhoto");
                                }
                                // Unlike the other lookups, the newly created element is used
                                // directly without being selected again, and its text starts
                                // empty.
                                if (xnode == null)
                                {
                                    xnode = XmlConvertedSettings.CreateElement("presenterphoto");
                                    XmlConvertedSettings.SelectSingleNode("presentation/properties").AppendChild(xnode);
                                }

                                //Delete the previous image from the target location
                                if (File.Exists(presentationInfo.presentationPath + "\\Images\\" + xnode.InnerText))
                                {
                                    // Deletion failures are ignored, so a locked old image does
                                    // not stop the save before the new image is scaled.
                                    try
                                    {
                                        File.Delete(presentationInfo.presentationPath + "\\Images\\" + xnode.InnerText);
                                    }
                                    catch
                                    {
                                    }
                                }
                                if (File.Exists(presenterProfile.presenterImage))
                                {
                                    // ScaleImage returns the resulting width and height through
                                    // out parameters. They are stored as strings on the profile
                                    // and then written to the height and width elements below.
                                    commonFields.ScaleImage(presenterProfile.presenterImage, presentationInfo.presentationPath + "\\Images\\PI.jpg", 240, 180, out width, out height);
                                    xnode.InnerText = "Images/PI.jpg";
                                    presenterProfile.presenterImageWidth = width.ToString();
                                    presenterProfile.presenterImageHeight = height.ToString();
                                }


                                else if (presenterProfile.presenterImage.Trim().Length < 1)
                                {
                                    // This branch is reached only when the path names no existing
                                    // file and is blank after trimming. A non-blank path to a
                                    // missing file leaves the element text as it was.
                                    xnode.InnerText = "";
                                }

                                // Height and width are written from the profile even when no new
                                // image was scaled, so they keep whatever values the profile
                                // already held.
                                xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/presenterphotoheight");
                                if (xnode == null)
                                {
                                    xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/presenterPhotoHeight");
                                }
                                if (xnode == null)
                                {
                                    xnode = XmlConvertedSettings.CreateElement("presenterphotoheight");
                                    XmlConvertedSettings.SelectSingleNode("presentation/properties").AppendChild(xnode);
                                    xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/presenterphotoheight");
                                }
                                // presenterImageHeight was set from width/height ToString above,
                                // and ToString here writes that text unchanged.
                                xnode.InnerText = presenterProfile.presenterImageHeight.ToString();

                                xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/presenterphotowidth");
                                if (xnode == null)
                                {
                                    xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/presenterPhotoWidth");
                                }
                                if (xnode == null)
                                {
                                    xnode = XmlConvertedSettings.CreateElement("presenterphotowidth");
                                    XmlConvertedSettings.SelectSingleNode("presentation/properties").AppendChild(xnode);
                                    xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/presenterphotowidth");
                                }
                                xnode.InnerText = presenterProfile.presenterImageWidth.ToString();
                            }
                            else
                            {
                                // Without a photo path, an existing element is emptied but never
                                // created, so files without it stay without it.
                                xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/presenterphoto");
                                if (xnode == null)
                                {
                                    xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/presenterPhoto");
                                }
                                if (xnode != null)
                                {
                                    xnode.InnerText = "";
                                }
                            }

                            this.saveChangesBackgroundWorker.ReportProgress(progressValue++);
                            // The logo follows the photo's steps, using PL.jpg, the bounds 55 and
                            // 200, and the presentationlogo elements.
                            if (presenterProfile.presenterLogo != null)
                            {
                                xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/presentationlogo");
                                if (xnode == null)
                                {
                                    xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/presentationLogo");
                                }
                                if (xnode == null)
                                {
                                    xnode = XmlConvertedSettings.CreateElement("presentationlogo");
                                    XmlConvertedSettings.SelectSingleNode("presentation/properties").AppendChild(xnode);
                                    xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/presentationlogo");
                                }

                                //Delete the previous image from the target location
                                if (File.Exists(presentationInfo.presentationPath + "\\Images\\" + xnode.InnerText))
                                {
                                    try
                                    {
                                        File.Delete(presentationInfo.presentationPath + "\\Images\\" + xnode.InnerText);
                                    }
                                    catch
                                    {
                                    }
                                }
                                if (File.Exists(presenterProfile.presenterLogo))
                                {
                                    // The scaled size is recorded in the profile's logo fields,
                                    // separately from the photo's fields.
                                    commonFields.ScaleImage(presenterProfile.presenterLogo, presentationInfo.presentationPath + "\\Images\\PL.jpg", 55, 200, out width, out height);
                                    xnode.InnerText = "Images/PL.jpg";
                                    presenterProfile.presenterLogoWidth = width.ToString();
                                    presenterProfile.presenterLogoHeight = height.ToString();
                                }
                                else if (presenterProfile.presenterLogo.Trim().Length < 1)
                                {
                                    xnode.InnerText = "";
                                }

                                xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/presentationlogoheight");
                                if (xnode == null)
                                {
                                    xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/presentationLogoHeight");
                                }
                                if (xnode == null)
                                {
                                    xnode = XmlConvertedSettings.CreateElement("presentationlogoheight");
                                    XmlConvertedSettings.SelectSingleNode("presentation/properties").AppendChild(xnode);
                                    xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/presentationlogoheight");
                                }
                                xnode.InnerText = presenterProfile.presenterLogoHeight.ToString();

                                xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/presentationlogowidth");
                                if (xnode == null)
                                {
                                    xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/presentationLogoWidth");
                                }
                                if (xnode == null)
                                {
                                    xnode = XmlConvertedSettings.CreateElement("presentationlogowidth");
                                    XmlConvertedSettings.SelectSingleNode("presentation/properties").AppendChild(xnode);
                                    xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/presentationlogowidth");
                                }
                                xnode.InnerText = presenterProfile.presenterLogoWidth.ToString();
                            }
                            else
                            {
                                // As for the photo, a profile without a logo path only empties an
                                // existing logo element.
                                xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/presentationlogo");
                                if (xnode == null)
                                {
                                    xnode = XmlConvertedSettings.SelectSingleNode("presentation/properties/presentationLogo");
                                }
                                if (xnode != null)
                                {
                                    xnode.InnerText = "";
                                }
                            }
                            #endregion

                            this.saveChangesBackgroundWorker.ReportProgress(progressValue++);

                            #region Modifying and saving the presentationInfo.xml
                            XmlDocument XmlPresentationInfo = new XmlDocument();
                            XmlPresentationInfo.XmlResolver = null;
                            string presentationInfoPath = "";
                            // The converter information is read from authorPresentation.xml
                            // directly in presentationPath. If that load throws for any reason,
                            // PresentationInfo.xml in the sibling PowerPoint folder is used
                            // instead. presentationInfoPath records which file to save back to,
                            // and a failure of the fallback load propagates to the outer catch.
                            try
                            {
                                XmlPresentationInfo.Load(presentationInfo.presentationPath + "\\authorPresentation.xml");
                                presentationInfoPath = presentationInfo.presentationPath + "\\authorPresentation.xml";
                            }
                            catch (Exception)
                            {
                                // presentationPath cut at its last backslash is its parent path;
                                // for example, "D:\Work\Demo" gives
                                // "D:\Work\PowerPoint\PresentationInfo.xml".
                                XmlPresentationInfo.Load(presentationInfo.presentationPath.Substring(0, presentationInfo.presentationPath.LastIndexOf("\\")) + "\\PowerPoint\\PresentationInfo.xml");
                                presentationInfoPath = presentationInfo.presentationPath.Substring(0, presentationInfo.presentationPath.LastIndexOf("\\")) + "\\PowerPoint\\PresentationInfo.xml";
                            }
                            //Navigationonclick//
                            xnode = XmlPresentationInfo.SelectSingleNode("presentation/properties/navigationonclick");
                            // duration stays empty when the source has no totaltime and is then
                            // passed empty to UpdateSolutionAfterSave.
                            string navigationonclick = "", duration = "", hasAudio = "";
                            // Each property below is copied from the information document (xnode)
                            // into authorPresentation.xml (xnode1). The target element is created
                            // if missing, but its text is replaced only when the source has the
                            // element, so a missing source keeps the old value.
                            xnode1 = XmlConvertedSettings.SelectSingleNode("presentation/properties/navigationonclick");
                            if (xnode1 == null)
                            {
                                xnode1 = XmlConvertedSettings.CreateElement("navigationonclick");
                                XmlConvertedSettings.SelectSingleNode("presentation/properties").AppendChild(xnode1);
                                xnode1 = XmlConvertedSettings.SelectSingleNode("presentation/properties/navigationonclick");
                            }
                            if (xnode != null)
                            {
                                xnode1.InnerText = xnode.InnerText.Trim();
                                navigationonclick = xnode.InnerText.Trim();
                            }

                            //ipod//	
                            xnode = XmlPresentationInfo.SelectSingleNode("presentation/properties/createipod");
                            xnode1 = XmlConvertedSettings.SelectSingleNode("presentation/properties/createipod");
                            if (xnode1 == null)
                            {
                                xnode1 = XmlConvertedSettings.CreateElement("createipod");
                                XmlConvertedSettings.SelectSingleNode("presentation/properties").AppendChild(xnode1);
                                xnode1 = XmlConvertedSettings.SelectSingleNode("presentation/properties/createipod");
                            }
                            if (xnode != null) xnode1.InnerText = xnode.InnerText.Trim();

                            //release//
                            xnode = XmlPresentationInfo.SelectSingleNode("presentation/properties/release");
                            xnode1 = XmlConvertedSettings.SelectSingleNode("presentation/properties/release");
                            if (xnode1 == null)
                            {
                                xnode1 = XmlConvertedSettings.CreateElement("release");
                                XmlConvertedSettings.SelectSingleNode("presentation/properties").AppendChild(xnode1);
                                xnode1 = XmlConvertedSettings.SelectSingleNode("presentation/properties/release");
                            }
                            if (xnode != null) xnode1.InnerText = xnode.InnerText.Trim();

                            //soundacrossslides//
                            xnode = XmlPresentationInfo.SelectSingleNode("presentation/properties/soundacrossslides");
                            xnode1 = XmlConvertedSettings.SelectSingleNode("presentation/properties/soundacrossslides");
                            if (xnode1 == null)
                            {
                                xnode1 = XmlConvertedSettings.CreateElement("soundacrossslides");
                                XmlConvertedSettings.SelectSingleNode("presentation/properties").AppendChild(xnode1);
                                xnode1 = XmlConvertedSettings.SelectSingleNode("presentation/properties/soundacrossslides");
                            }
                            if (xnode != null) xnode1.InnerText = xnode.InnerText.Trim();

                            //defaulturl//
                            xnode = XmlPresentationInfo.SelectSingleNode("presentation/properties/defaulturl");
                            xnode1 = XmlConvertedSettings.SelectSingleNode("presentation/properties/defaulturl");
                            if (xnode1 == null)
                            {
                                xnode1 = XmlConvertedSettings.CreateElement("defaulturl");
                                XmlConvertedSettings.SelectSingleNode("presentation/properties").AppendChild(xnode1);
                                xnode1 = XmlConvertedSettings.SelectSingleNode("presentation/properties/defaulturl");
                            }
                            // defaulturl is stored with a "Slides/" prefix; for example,
                            // "default.swf" becomes "Slides/default.swf", matching the folder the
                            // default files were copied into above.
                            if (xnode != null) xnode1.InnerText = "Slides/" + xnode.InnerText.Trim();

                            //duration//
                            xnode = XmlPresentationInfo.SelectSingleNode("presentation/properties/totaltime");
                            // totaltime is read in seconds with the invariant culture, so "12.5"
                            // parses the same under any locale. It is then multiplied by 1000 to
                            // give 12500 ms, with Convert.ToInt32 rounding to the nearest integer.
                            // The duration is not written into authorPresentation.xml here; it is
                            // kept on presentationInfo and shown on the thumbnail.
                            if (xnode != null)
                            {
                                totalTime = Convert.ToInt32(Convert.ToDouble(xnode.InnerText.Trim(), CultureInfo.InvariantCulture) * 1000);
                                presentationInfo.duration = ConvertMilliSecondsToString(totalTime).ToString();
                                // The thumbnail receives the duration string with its first three
                                // characters removed.
                                presentationThumbnail.SetTimings(presentationInfo.duration.Substring(3));
                                duration = presentationInfo.duration;
                            }

                            //audio//
                            xnode = XmlPresentationInfo.SelectSingleNode("presentation/properties/audio");
                            xnode1 = XmlConvertedSettings.SelectSingleNode("presentation/properties/audio");
                            if (xnode1 == null)
                            {
                                xnode1 = XmlConvertedSettings.CreateElement("audio");
                                XmlConvertedSettings.SelectSingleNode("presentation/properties").AppendChild(xnode1);
                                xnode1 = XmlConvertedSettings.SelectSingleNode("presentation/properties/audio");
                            }

                            if (xnode != null)
                            {
                                xnode1.InnerText = xnode.InnerText.Trim();
                            }
                            // The audio flag is decided from the target element after the copy, so
                            // when the source lacks audio, the value already in
                            // authorPresentation.xml decides. Only the exact trimmed text "on"
                            // counts; "On" or an empty string means no audio. hasAudio becomes the
                            // lower-case string "true" or "false".
                            if (xnode1.InnerText.Trim() == "on")
                            {
                                hasAudio = "true";
                                presentationInfo.hasAudio = true;
                            }
                            else
                            {
                                hasAudio = "false";
                                presentationInfo.hasAudio = false;
                            }


                            // This call happens before either XML document is saved. It receives
                            // the presentation path, the duration text (empty when no totaltime
                            // was found) and the lower-case audio flag.
                            UpdateSolutionAfterSave(presentationInfo.presentationPath, duration, hasAudio);

                            // durationTable maps each 1-based slide position to its time string
                            // minus the first three characters. After the loop, it refreshes the
                            // slide thumbnails of the selected presentation.
                            Hashtable durationTable = new Hashtable();

                            // i runs from 1 to the number of slide controls, so slideObjects[i -
                            // 1] visits each of them once. Every element must be a SlideThumbnail,
                            // or the cast throws.
                            for (int i = 1; i <= presentationInfo.slideObjects.Length; i++)
                            {
                                SlideThumbnail mySlide = (SlideThumbnail)presentationInfo.slideObjects[i - 1];
                                Common.SlideInfo slideDetailsEdited = mySlide.GetSlideInfoObject;

                                // Slides are matched by slideNumber, not by position: @id in
                                // authorPresentation.xml and @index in the information document. A
                                // slide missing from either document gives a null node, which the
                                // checks below skip.
                                xnode = XmlConvertedSettings.SelectSingleNode("presentation/slides/slide[@id='" + slideDetailsEdited.slideNumber + "']");
                                xnode1 = XmlPresentationInfo.SelectSingleNode("presentation/slides/slide[@index='" + slideDetailsEdited.slideNumber + "']");
                                // Only slides flagged as edited get their title and notes
                                // rewritten, and only into elements that already exist; nothing is
                                // created for them.
                                if (slideDetailsEdited.edited)
                                {
                                    this.saveChangesBackgroundWorker.ReportProgress(progressValue++);
                                    if (xnode != null)
                                    {
                                        if (xnode.SelectSingleNode("title") != null)
                                            xnode.SelectSingleNode("title").InnerText = slideDetailsEdited.slideTitle.Trim();
                                        if (xnode.SelectSingleNode("notes") != null)
                                            xnode.SelectSingleNode("notes").InnerText = slideDetailsEdited.slideNotes.Trim();
                                    }
                                    if (xnode1 != null)
                                    {
                                        if (xnode1.SelectSingleNode("title") != null)
                                            xnode1.SelectSingleNode("title").InnerText = slideDetailsEdited.slideTitle.Trim();
                                        // The information document may call the notes element
                                        // "notes" or "slidenotes"; "notes" wins when both exist.
                                        if (xnode1.SelectSingleNode("notes") != null)
                                            xnode1.SelectSingleNode("notes").InnerText = slideDetailsEdited.slideNotes.Trim();
                                        else if (xnode1.SelectSingleNode("slidenotes") != null)
                                            xnode1.SelectSingleNode("slidenotes").InnerText = slideDetailsEdited.slideNotes.Trim();
                                    }
                                }

                                // Timing, animation, transition, navigation and sound data are
                                // copied for every slide present in both documents, whether or not
                                // it was edited.
                                if (xnode1 != null && xnode != null)
                                {
                                    if (xnode1.SelectSingleNode("totalframes") != null && xnode.SelectSingleNode("totalframes") != null)
                                    {
                                        xnode.SelectSingleNode("totalframes").InnerText = xnode1.SelectSingleNode("totalframes").InnerText.Trim();
                                        // The frame count is divided by 20 and multiplied by 1000
                                        // to give milliseconds; for example, "100" frames gives
                                        // 5000. ConvertMilliSecondsToString then formats it into
                                        // the time element, which is assumed to exist because it
                                        // is not checked.
                                        totalTime = Convert.ToInt32(Convert.ToDouble(xnode1.SelectSingleNode("totalframes").InnerText.Trim()) / Convert.ToDouble(20) * 1000);
                                        xnode.SelectSingleNode("time").InnerText = ConvertMilliSecondsToString(totalTime).ToString();
                                        // The table is keyed by the position i, so each key is
                                        // added only once per presentation.
                                        durationTable.Add(i, xnode.SelectSingleNode("time").InnerText.Substring(3));
                                    }
                                    // The animations content is replaced wholesale by the source's
                                    // inner XML. An empty element is appended first when the slide
                                    // has none.
                                    if (xnode1.SelectSingleNode("animations") != null)
                                    {
                                        if (xnode.SelectSingleNode("animations") == null)
                                        {
                                            XmlElement newNode = XmlConvertedSettings.CreateElement("animations");
                                            xnode.AppendChild(newNode);
                                        }
                                        xnode2 = xnode.SelectSingleNode("animations");
                                        if (xnode2 != null)
                                        {
                                            xnode2.InnerXml = xnode1.SelectSingleNode("animations").InnerXml;

                                        }

                                    }
                                    if (xnode1.SelectSingleNode("transitionurl") != null)
                                    {
                                        if (xnode.SelectSingleNode("transitionurl") == null)
                                        {
                                            // A newly created transitionurl gets an empty
                                            // looptillnext attribute, so the attribute copy below
                                            // has something to assign to.
                                            XmlElement newNode = XmlConvertedSettings.CreateElement("transitionurl");
                                            XmlAttribute xattr = XmlConvertedSettings.CreateAttribute("looptillnext");
                                            xattr.Value = "";
                                            newNode.Attributes.Append(xattr);
                                            xnode.AppendChild(newNode);
                                        }
                                        xnode2 = xnode.SelectSingleNode("transitionurl");
                                        if (xnode2 != null)
                                        {
                                            // The loop attribute is copied only when both elements
                                            // have it. Empty source text leaves the target URL as
                                            // it was, while non-empty text is stored with a
                                            // "Slides/" prefix; for example, "transition3.swf"
                                            // becomes "Slides/transition3.swf".
                                            if (xnode2.Attributes["looptillnext"] != null && xnode1.SelectSingleNode("transitionurl").Attributes["looptillnext"] != null)
                                                xnode2.Attributes["looptillnext"].Value = xnode1.SelectSingleNode("transitionurl").Attributes["looptillnext"].Value;

                                            if (xnode1.SelectSingleNode("transitionurl").InnerText != "")
                                                xnode2.InnerText = "Slides/" + xnode1.SelectSingleNode("transitionurl").InnerText;
                                        }
                                    }
                                    if (xnode1.SelectSingleNode("slidenavigation") != null)
                                    {
                                        if (xnode.SelectSingleNode("slidenavigation") == null)
                                        {
                                            // A newly created slidenavigation gets empty onclick
                                            // and slideadvmode attributes so both can be filled
                                            // from the source. An existing target element missing
                                            // one of them stays without it, because only
                                            // attributes already present are assigned.
                                            XmlElement newNode = XmlConvertedSettings.CreateElement("slidenavigation");
                                            XmlAttribute xattr = XmlConvertedSettings.CreateAttribute("onclick");
                                            xattr.Value = "";
                                            newNode.Attributes.Append(xattr);
                                            xattr = XmlConvertedSettings.CreateAttribute("slideadvmode");
                                            xattr.Value = "";
                                            newNode.Attributes.Append(xattr);
                                            xnode.AppendChild(newNode);
                                        }
                                        xnode2 = xnode.SelectSingleNode("slidenavigation");
                                        if (xnode2 != null)
                                        {
                                            if (xnode2.Attributes["onclick"] != null && xnode1.SelectSingleNode("slidenavigation").Attributes["onclick"] != null)
                                                xnode2.Attributes["onclick"].Value = xnode1.SelectSingleNode("slidenavigation").Attributes["onclick"].Value;
                                            if (xnode2.Attributes["slideadvmode"] != null && xnode1.SelectSingleNode("slidenavigation").Attributes["slideadvmode"] != null)
                                                xnode2.Attributes["slideadvmode"].Value = xnode1.SelectSingleNode("slidenavigation").Attributes["slideadvmode"].Value;
                                        }
                                    }
                                    if (xnode1.SelectSingleNode("embeddedsound") != null)
                                    {
                                        if (xnode.SelectSingleNode("embeddedsound") == null)
                                        {
                                            XmlElement newNode = XmlConvertedSettings.CreateElement("embeddedsound");
                                            xnode.AppendChild(newNode);
                                        }
                                        xnode2 = xnode.SelectSingleNode("embeddedsound");
                                        if (xnode2 != null)
                                        {
                                            // The sound markup is copied as trimmed inner XML,
                                            // replacing any previous content, as with animations.
                                            xnode2.InnerXml = xnode1.SelectSingleNode("embeddedsound").InnerXml.Trim();
                                        }
                                    }
                                }
                            }

                            // Only the presentation currently selected in the panel has its slide
                            // thumbnails refreshed; other presentations receive the new durations
                            // only in the files.
                            if (presentationThumbnail.Equals(selectedPresentationControl))
                            {
                                if (durationTable != null && durationTable.Count > 0)
                                {
                                    // The newly allocated array is replaced on the next line by
                                    // the slideObjects reference, so the loop walks the
                                    // presentation's own slide controls.
                                    Control[] slideThumbnailObjects = new Control[presentationThumbnail.GetPresentationInfo.slideObjects.Length];
                                    slideThumbnailObjects = presentationThumbnail.GetPresentationInfo.slideObjects;

                                    for (int i = 0; i < slideThumbnailObjects.Length; i++)
                                    {
                                        SlideThumbnail slideThumbnail = (SlideThumbnail)slideThumbnailObjects[i];
                                        // Position i + 1 matches the 1-based key used when the
                                        // table was filled. Slides lacking totalframes in either
                                        // document have no entry and keep their old duration.
                                        if (durationTable.ContainsKey(i + 1))
                                        {
                                            slideThumbnail.GetSlideInfoObject.duration = durationTable[(i + 1)].ToString();
                                            slideThumbnail.SetSlideTimings(durationTable[(i + 1)].ToString());
                                        }
                                    }
                                }
                            }
                            #endregion
                            // Both documents are saved only after all slides are merged, so an
                            // exception earlier in this block leaves both XML files unchanged on
                            // disk.
                            this.saveChangesBackgroundWorker.ReportProgress(progressValue++);
                            XmlConvertedSettings.Save(presentationInfo.presentationPath + "\\Data\\authorPresentation.xml");
                            // The information document is written back to whichever path it was
                            // loaded from.
                            XmlPresentationInfo.Save(presentationInfoPath);

                            // This runs after both XML files are written, with the same
                            // presentationInfo whose conversion flags were reset above.
                            this.UpdateSlidesInfoInXmlFiles(presentationInfo);

                            exceptionLog.WriteLog(commonFields.LogFilePath, "Saved changes made to the xml files-----\r\n");
                        }
                        // The flag is cleared whether or not conversion succeeded, so a later save
                        // skips this presentation until it is marked edited again.
                        presentationInfo.edited = false;
                    }
                }

                // This call is reached only when every presentation was handled without an
                // exception; the catch path does not make it.
                this.Invoke(updateLinkLabelObject, new object[] { true });
            }
            catch (Exception error)
            {
                // The full exception text, including its stack trace, is logged before rethrowing,
                // so the caller still sees the failure.
                exceptionLog.WriteLog(commonFields.LogFilePath, "StartSave Thread exception-----\r\n" + error.ToString());
                throw error;
            }
        }
        #endregion
    }
}
