/*
 * Rebuilds the slides section of the project's authorPresentation.xml from a slide description XML
 * kept in a folder beside the project, then saves it and refreshes the solution. Each source slide
 * is mapped to a new slide element with a fixed child order, relative media paths under "Slides/",
 * a generated thumbnail path and a play time computed from its frame count. Whether any slide
 * carried animations is written back onto the PresenationsInfo passed in. The remaining members
 * check whether a file can be opened exclusively, toggle editing controls, read a registry App
 * Paths value and release the form's resources.
 */
#region References
using System;
using System.IO;
using System.Xml;
using System.Drawing.Text;
using System.Resources;
using System.Windows.Forms;
using Microsoft.Win32;
using static WelteVan.Lite.Common;
using System.Security.Cryptography;


#endregion

namespace WelteVan.Lite
{
    public partial class Main : Form
    {
        /// <summary>
        /// Replaces every existing slide in the target document, so the order and content of slides
        /// always follow the source file. The whole target is built in memory and written only
        /// once, after all slides succeed; any exception thrown part way leaves the file on disk
        /// unchanged.
        /// </summary>
        private void UpdateSlidesInfoInXmlFiles(PresenationsInfo currentPresentationInfo)
        {
            XmlDocument pptXmlDoc = new XmlDocument();
            XmlDocument rensaLioXmlDoc = new XmlDocument();
            // The source lives next to the project folder, not inside it: for a presentationPath
            // of "X\Deck" the parent "X" is kept and "\PowerPoint\PresentationInfo.xml" is
            // appended. A path with no backslash makes LastIndexOf return -1, and Substring then
            // throws.
            pptXmlDoc.Load(currentPresentationInfo.presentationPath.Substring(0, currentPresentationInfo.presentationPath.LastIndexOf("\\")) + "\\PowerPoint\\PresentationInfo.xml");
            rensaLioXmlDoc.Load(currentPresentationInfo.presentationPath + "\\Data\\authorPresentation.xml");

            // The target must already contain presentation/slides, otherwise slides is null and
            // RemoveAll throws. RemoveAll clears the attributes of the slides element as well as
            // its children.
            XmlNode slides = rensaLioXmlDoc.SelectSingleNode("presentation/slides");
            slides.RemoveAll();

            XmlElement slideElement = null;
            XmlNode childNode = null;
            XmlElement elementNode = null;

            XmlNodeList ppt_slides_List = pptXmlDoc.SelectNodes("presentation/slides/slide");
            int slideIndex = 1;
            foreach (XmlNode ppt_Slide in ppt_slides_List)
            {
                slideElement = rensaLioXmlDoc.CreateElement("slide");
                // The first attribute of the source slide becomes the id, whatever its name, so
                // each source slide needs at least one attribute.
                slideElement.SetAttribute("id", ppt_Slide.Attributes[0].Value);

                elementNode = rensaLioXmlDoc.CreateElement("transition");
                childNode = ppt_Slide.SelectSingleNode("transition");
                // An empty transition element is still added when the source has none, so every
                // slide carries the same set of core children.
                if (childNode != null) { elementNode.InnerText = childNode.InnerText; }
                slideElement.AppendChild(elementNode);

                elementNode = rensaLioXmlDoc.CreateElement("width");
                childNode = ppt_Slide.SelectSingleNode("width");
                if (childNode != null) { elementNode.InnerText = childNode.InnerText; }
                slideElement.AppendChild(elementNode);


                elementNode = rensaLioXmlDoc.CreateElement("height");
                childNode = ppt_Slide.SelectSingleNode("height");
                if (childNode != null) { elementNode.InnerText = childNode.InnerText; }
                slideElement.AppendChild(elementNode);

                elementNode = rensaLioXmlDoc.CreateElement("transitionurl");
                childNode = ppt_Slide.SelectSingleNode("transitionurl");
                if (childNode != null)
                {
                    // When a looptillnext attribute is present, the source node's first attribute
                    // is copied by name and value. Non-empty text is trimmed and prefixed, so "
                    // clip.mp4 " becomes "Slides/clip.mp4".
                    if (childNode.Attributes["looptillnext"] != null) { elementNode.SetAttribute(childNode.Attributes[0].Name, childNode.Attributes[0].Value); }
                    if (childNode.InnerText != "") { elementNode.InnerText = "Slides/" + childNode.InnerText.Trim(); }
                }
                slideElement.AppendChild(elementNode);

                elementNode = rensaLioXmlDoc.CreateElement("transitionmediaurl");
                childNode = ppt_Slide.SelectSingleNode("transitionmediaurl");
                if (childNode != null)
                {
                    if (childNode.Attributes["looptillnext"] != null) { elementNode.SetAttribute(childNode.Attributes[0].Name, childNode.Attributes[0].Value); }
                    if (childNode.InnerText != "") { elementNode.InnerText = "Slides/" + childNode.InnerText.Trim(); }
                }
                slideElement.AppendChild(elementNode);

                elementNode = rensaLioXmlDoc.CreateElement("slidenavigation");
                childNode = ppt_Slide.SelectSingleNode("slidenavigation");
                if (childNode != null)
                {
                    // At most the first two attributes of slidenavigation are carried over; any
                    // further ones are dropped.
                    if (childNode.Attributes.Count > 0) { elementNode.SetAttribute(childNode.Attributes[0].Name, childNode.Attributes[0].Value); }
                    if (childNode.Attributes.Count > 1) { elementNode.SetAttribute(childNode.Attributes[1].Name, childNode.Attributes[1].Value); }
                }
                slideElement.AppendChild(elementNode);

                elementNode = rensaLioXmlDoc.CreateElement("fileurl");
                childNode = ppt_Slide.SelectSingleNode("fileurl");
                // There is no empty-text check here, so an empty fileurl still becomes "Slides/".
                if (childNode != null) { elementNode.InnerText = "Slides/" + childNode.InnerText.Trim(); }
                slideElement.AppendChild(elementNode);

                elementNode = rensaLioXmlDoc.CreateElement("slideimage");
                elementNode.SetAttribute("height", "150");
                elementNode.SetAttribute("width", "200");
                // The thumbnail name comes from the slide's position, not its id: the third slide
                // gets "Images/slide3_200,150.jpg".
                elementNode.InnerText = "Images/slide" + slideIndex.ToString() + "_200,150.jpg";
                slideElement.AppendChild(elementNode);

                elementNode = rensaLioXmlDoc.CreateElement("title");
                XmlNodeList sTList = ppt_Slide.SelectNodes("title");
                XmlNode tN;
                bool hasCData = false;
                // If any title element ends in a CDATA section, its inner XML is copied so the
                // CDATA wrapper survives; with several such titles the last one wins.
                foreach (object tempTN in sTList)
                {
                    tN = ((XmlNode)tempTN);

                    if (tN.LastChild != null && tN.LastChild.NodeType == XmlNodeType.CDATA)
                    {
                        hasCData = true;
                        elementNode.InnerXml = tN.InnerXml;
                    }
                }
                if (!hasCData)
                {
                    // With no CDATA title, the plain text of the last title element is used, and
                    // the title stays empty when there is none.
                    foreach (object tempTN in sTList)
                    {
                        tN = ((XmlNode)tempTN);
                        elementNode.InnerText = tN.InnerText;
                    }
                }
                slideElement.AppendChild(elementNode);

                elementNode = rensaLioXmlDoc.CreateElement("notes");
                // The source element is named slidenotes but the target is named notes. Its text
                // is wrapped in a new CDATA section, so characters such as '<' in the notes stay
                // literal.
                childNode = ppt_Slide.SelectSingleNode("slidenotes");
                if (childNode != null)
                {
                    XmlCDataSection cDataNode = rensaLioXmlDoc.CreateCDataSection(childNode.InnerText);
                    elementNode.AppendChild(cDataNode);
                }
                slideElement.AppendChild(elementNode);

                elementNode = rensaLioXmlDoc.CreateElement("slidetext");
                childNode = ppt_Slide.SelectSingleNode("slidetext");
                if (childNode != null)
                {
                    // InnerXml rather than InnerText keeps any markup nested inside slidetext.
                    elementNode.InnerXml = childNode.InnerXml;
                }
                slideElement.AppendChild(elementNode);

                String totalframes = "";
                Boolean hadTotalFramesTag = false;
                elementNode = rensaLioXmlDoc.CreateElement("totalframes");
                childNode = ppt_Slide.SelectSingleNode("totalframes");
                // The raw frame count is kept for the time calculation below; hadTotalFramesTag
                // distinguishes a missing tag from an empty one.
                if (childNode != null)
                {
                    elementNode.InnerText = childNode.InnerText;
                    totalframes = childNode.InnerText;
                    hadTotalFramesTag = true;
                }
                slideElement.AppendChild(elementNode);

                elementNode = rensaLioXmlDoc.CreateElement("embeddedsound");
                XmlNodeList childNodesList = ppt_Slide.SelectNodes("embeddedsound/audio");
                XmlElement audio_element = null;
                // Unlike the core children, embeddedsound is appended only when the source has at
                // least one audio element, and each audio copies all of its attributes.
                if (childNodesList.Count > 0)
                {
                    foreach (object tempChildNode in childNodesList)
                    {
                        childNode = ((XmlNode)tempChildNode);
                        audio_element = rensaLioXmlDoc.CreateElement("audio");
                        for (int index1 = 0; index1 < childNode.Attributes.Count; index1++)
                        {
                            audio_element.SetAttribute(childNode.Attributes[index1].Name, childNode.Attributes[index1].Value);
                        }
                        elementNode.AppendChild(audio_element);
                    }
                    slideElement.AppendChild(elementNode);
                }

                elementNode = rensaLioXmlDoc.CreateElement("animations");
                childNodesList = ppt_Slide.SelectNodes("animations/animation");
                if (childNodesList.Count > 0)
                {
                    foreach (object tempChildNode in childNodesList)
                    {
                        childNode = ((XmlNode)tempChildNode);
                        audio_element = rensaLioXmlDoc.CreateElement("animation");
                        for (int index1 = 0; index1 < childNode.Attributes.Count; index1++)
                        {
                            audio_element.SetAttribute(childNode.Attributes[index1].Name, childNode.Attributes[index1].Value);
                        }
                        elementNode.AppendChild(audio_element);
                        // Setting the form-level animationAdded flag lets the check after the loop
                        // decide hasAnimations for the whole presentation; the same variable,
                        // audio_element, is reused here for animation elements.
                        animationAdded = true;
                        currentPresentationInfo.hasAnimations = true;
                    }
                    slideElement.AppendChild(elementNode);
                }

                elementNode = rensaLioXmlDoc.CreateElement("soundacrossslides");
                childNode = ppt_Slide.SelectSingleNode("soundacrossslides");
                if (childNode != null)
                {
                    // The load attribute is copied only when present. Setting InnerXml afterwards
                    // replaces only the children, not that attribute.
                    if (childNode.Attributes["load"] != null) { elementNode.SetAttribute(childNode.Attributes[0].Name, childNode.Attributes[0].Value); }
                    elementNode.InnerXml = childNode.InnerXml;
                    XmlNode embeddedurlNode = elementNode.SelectSingleNode("embeddedurl");
                    if (embeddedurlNode != null)
                    {
                        string embeddedUrl = embeddedurlNode.InnerText;
                        // embeddedurl is prefixed without trimming or an empty check, so an empty
                        // value becomes "Slides/".
                        embeddedurlNode.InnerText = "Slides/" + embeddedUrl;
                    }
                    slideElement.AppendChild(elementNode);
                }

                elementNode = rensaLioXmlDoc.CreateElement("soundacrossmediaurl");
                childNode = ppt_Slide.SelectSingleNode("soundacrossmediaurl");
                if (childNode != null)
                {

                    // All attributes are copied before the inner XML, and the nested
                    // embeddedmediaurl is rewritten to a "Slides/" path in the copy, leaving the
                    // source untouched.
                    for (int index1 = 0; index1 < childNode.Attributes.Count; index1++)
                    {
                        elementNode.SetAttribute(childNode.Attributes[index1].Name, childNode.Attributes[index1].Value);
                    }
                    elementNode.InnerXml = childNode.InnerXml;
                    XmlNode embeddedmediaurlNode = elementNode.SelectSingleNode("embeddedmediaurl");
                    if (embeddedmediaurlNode != null)
                    {
                        embeddedmediaurlNode.InnerText = "Slides/" + embeddedmediaurlNode.InnerText;
                    }
                    slideElement.AppendChild(elementNode);
                }

                elementNode = rensaLioXmlDoc.CreateElement("waitforuser");
                // Every generated slide starts with waitforuser set to "false"; nothing from the
                // source is read for it.
                elementNode.InnerText = "false";
                slideElement.AppendChild(elementNode);

                elementNode = rensaLioXmlDoc.CreateElement("time");
                if (hadTotalFramesTag)
                {
                    long milliseconds = Convert.ToInt64((Convert.ToDouble(totalframes) / Convert.ToDouble(20)) * 1000);
                    elementNode.InnerText = ConvertMilliSecondsToString(milliseconds);
                }
                slideElement.AppendChild(elementNode);

                slides.AppendChild(slideElement);
                slideIndex++;
            }
            // The save overwrites the same authorPresentation.xml that was loaded.
            rensaLioXmlDoc.Save(currentPresentationInfo.presentationPath + "\\Data\\authorPresentation.xml");
            // hasAnimations is decided from animationAdded after all slides are processed.
            if (animationAdded)
            {
                currentPresentationInfo.hasAnimations = true;
            }
            else
            {
                currentPresentationInfo.hasAnimations = false;
            }
            // The solution is refreshed only after the file has been saved, so it reads the new
            // slide list.
            UpdateSolutionAfterSave(currentPresentationInfo.presentationPath, null, null);
        }

        /// <summary>
        /// Tests for a lock by opening the file for read and write with FileShare.None, so any
        /// other open handle causes an IOException. In that case the user is warned and true is
        /// returned. A null filename returns false without trying to open the file.
        /// FileNotFoundException derives from IOException, so a missing file also takes the warning
        /// path.
        /// </summary>
        private bool IsPowerPointFileBeingUsed(System.IO.FileInfo file, string filename)
        {
            FileStream stream = null;
            if (filename == null) return false;
            try
            {
                stream = file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch (IOException)
            {
                System.Windows.Forms.MessageBox.Show(filename + " is being used by another process." + Environment.NewLine + "Please close the file and try again.", "Files in use..", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);

                return true;
            }
            finally
            {
                // Closing the probe stream in finally releases the exclusive handle right away, so
                // the caller can open the file after a false result.
                if (stream != null)
                {
                    stream.Close();
                }
            }
            return false;
        }

        /// <summary>
        /// Keeps the edit link and the import button enabled or disabled together.
        /// </summary>
        public void UpdateEditLinkLabel(bool enable)
        {
            presentationSettingsObject.editPowerPointFileLinkLabel.Enabled = enable;
            importToolStripButton.Enabled = enable;
        }

        private void mainMenuStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        /// <summary>
        /// Reads the default value of the App Paths key for powerpnt.exe, first under the current
        /// user and then under the local machine. Any failure, including a missing key, for which
        /// OpenSubKey returns null, is swallowed, and null is returned when neither hive has a
        /// value.
        /// </summary>
        private string GetPowerPointVersion()
        {
            string versionString = @"Software\Microsoft\Windows\CurrentVersion\App Paths\powerpnt.exe";
            string root = null;
            RegistryKey key = Registry.CurrentUser;
            try
            {
                key = key.OpenSubKey(versionString, false);
                root = key.GetValue(string.Empty).ToString();
            }
            catch { }
            if (string.IsNullOrEmpty(root))
            {
                key = Registry.LocalMachine;
                try
                {
                    key = key.OpenSubKey(versionString, false);
                    root = key.GetValue(string.Empty).ToString();
                }
                catch { }
            }

            // Only the key held at this point is closed: the local-machine subkey if the fallback
            // ran, otherwise the current-user one.
            if (key != null) key.Close();
            return root;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The splash screen is disposed whether or not disposing is true, after the designer
            // components and before the base form.
            if (splashScreenObject != null)
            {
                splashScreenObject.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
