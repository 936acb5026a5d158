/*
 * Shows an opt-in dialog for usage-data collection and manages a small XML statistics file that is
 * periodically sent as URL query parameters in an HTTP GET request. On load the dialog mirrors the
 * stored choice from the shared settings object into the radio buttons, and OK writes the choice
 * back only if it changed. SendCustomerInfoMail creates the file with zeroed counters when it is
 * absent. Otherwise ReadInfoXmlNew loads the values into fields and ReadInfoXml decides whether
 * the file is due, after which the request is made and the file is deleted and recreated with
 * today's date. The field infoFileText links the two readers: once it is set, neither reads again
 * on this instance.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Net;
using Microsoft.Win32;
using System.Reflection;
using System.Globalization;

namespace WelteVan.Lite
{
    public partial class CustomerInfo : Form
    {
        #region Private Fields
        /// <summary>
        /// Settings object passed to the constructor; CustomerInfo_Load reads SentCustomerInfo from
        /// it and OkButton_Click writes it back.
        /// </summary>
        Common commonFieldsObject;
        /// <summary>
        /// The choice as it stood when the form loaded, so OkButton_Click can tell whether the user
        /// changed it.
        /// </summary>
        private bool sendInfo;
        /// <summary>
        /// Full path of the statistics file; it is set in the constructor and set to the same value
        /// again at the start of SendCustomerInfoMail.
        /// </summary>
        private string infoXmlFilePath = "";
        /// <summary>
        /// Used only inside CreateCustomerInformationFile, which closes it before returning when
        /// writing succeeds.
        /// </summary>
        private XmlTextWriter xmlInfoTextWriter;
        private HttpWebRequest request;
        private HttpWebResponse response;
        private Stream resStream;
        /// <summary>
        /// Flattened file text produced by ReadInfoXml. While it is empty, both readers do their
        /// work; once a due file has made it non-empty, both skip reading, so a given instance
        /// triggers at most one send.
        /// </summary>
        private string infoFileText = "";
        private string infoMailText = "";
        /// <summary>
        /// Request URL assembled from the values that ReadInfoXmlNew loads.
        /// </summary>
        private string urlString = "";
        /// <summary>
        /// This field and the ones below hold values copied from the statistics file by
        /// ReadInfoXmlNew. Each keeps the raw string stored in the file and goes into the URL query
        /// unchanged.
        /// </summary>
        private string presCount;
        private string operatingSystem;
        private string office;
        private string servicePack;
        private string version;
        private string date;
        private string pptLow;
        private string pptMed;
        private string pptHigh;
        private string pptVeryHigh;
        private string slidesLow;
        private string slidesMed;
        private string slidesHigh;
        private string slidesVeryHigh;
        private string withAudio;
        private string rehearsed;
        private string withAnimations;
        private string culture;
        private string timeZone;
        private string region;
        private string aSUserId;
        private string aSShareCount;
        private string aSUploadCount;
        private string WiZiQUserId;
        private string WiZiQShareCount;
        private string WiZiQUploadCount;
        #endregion Private Fields

        #region Constructor Region
        /// <summary>
        /// DEFAULT CONSTRUCTOR
        /// initializes the form and the path of the information file.
        /// </summary>
        public CustomerInfo(ref Common commonFields)
        {
            InitializeComponent();
            commonFieldsObject = commonFields;
            // The file lives under a settings folder inside the user's Personal (Documents)
            // folder; SendCustomerInfoMail builds the same path.
            infoXmlFilePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\authorGEN Projects\\Settings\\liteinfo.xml";
        }

        #endregion Constructor Region

        #region Event Handling Region
        /// <summary>
        /// Attached to the footer panel's Paint event by the designer; it draws nothing, so the
        /// panel keeps its default painting.
        /// </summary>
        private void footerPanel_Paint(object sender, PaintEventArgs e)
        {
        }

        #endregion Event Handling Region


        #region Private Methods

        /// <summary>
        /// Writes a fresh statistics file only when none exists. Root attributes hold a count, the
        /// OS version string, the Office version and the assembly version. Child elements hold
        /// today's date, two user/share/upload elements with empty values, size and slide buckets
        /// at zero, three PowerPoint flags at zero, and the culture, time-zone and region names. An
        /// existing file is never overwritten, which is why SendCustomerInfoMail deletes the file
        /// before calling this.
        /// </summary>
        private void CreateCustomerInformationFile()
        {
            try
            {
                if (File.Exists(infoXmlFilePath) == false)
                {
                    // Determine Office Version from Registry
                    string officeVersion = Registry.LocalMachine.OpenSubKey("SOFTWARE").OpenSubKey("Classes").
                    OpenSubKey("PowerPoint.Application").OpenSubKey("CurVer").GetValue("").ToString();
                    // The CurVer value read above, under
                    // HKLM\SOFTWARE\Classes\PowerPoint.Application, is a dotted name, and only the
                    // part after the last dot is kept. For example, "PowerPoint.Application.12"
                    // gives "12", and a value with no dot is kept whole because LastIndexOf
                    // returns -1. If any key in that chain is missing, OpenSubKey returns null and
                    // the chained call throws before any file is created.
                    officeVersion = officeVersion.Substring(officeVersion.LastIndexOf(".") + 1);
                    // A null encoding makes XmlTextWriter write UTF-8 and leave the encoding
                    // attribute out of the XML declaration.
                    xmlInfoTextWriter = new XmlTextWriter(infoXmlFilePath, null);
                    xmlInfoTextWriter.Formatting = Formatting.Indented;
                    xmlInfoTextWriter.WriteStartDocument();
                    xmlInfoTextWriter.WriteStartElement("presentation");
                    // Counters start at "0", while the service pack and the two sharing elements
                    // start as empty strings.
                    xmlInfoTextWriter.WriteAttributeString("count", "0");
                    xmlInfoTextWriter.WriteAttributeString("os", Environment.OSVersion.VersionString);
                    xmlInfoTextWriter.WriteAttributeString("office", officeVersion);
                    xmlInfoTextWriter.WriteAttributeString("spack", "");
                    xmlInfoTextWriter.WriteAttributeString("apliteversion", Assembly.GetExecutingAssembly().GetName().Version.ToString());
                    xmlInfoTextWriter.WriteStartElement("date");
                    // Both readers later compare this date with the current date to decide when
                    // the file is due. It is written in the current culture's short date format
                    // and parsed back with Convert.ToDateTime under the current culture.
                    xmlInfoTextWriter.WriteValue(DateTime.Now.ToShortDateString());
                    xmlInfoTextWriter.WriteEndElement();
                    xmlInfoTextWriter.WriteStartElement("onauthorstream", "");
                    xmlInfoTextWriter.WriteAttributeString("asuserid", "");
                    xmlInfoTextWriter.WriteAttributeString("sharecount", "");
                    xmlInfoTextWriter.WriteAttributeString("uploadcount", "");
                    xmlInfoTextWriter.WriteEndElement();
                    xmlInfoTextWriter.WriteStartElement("onwiziq", "");
                    xmlInfoTextWriter.WriteAttributeString("wiziquserid", "");
                    xmlInfoTextWriter.WriteAttributeString("sharecount", "");
                    xmlInfoTextWriter.WriteAttributeString("uploadcount", "");
                    xmlInfoTextWriter.WriteEndElement();
                    xmlInfoTextWriter.WriteStartElement("pptsize", "");
                    xmlInfoTextWriter.WriteAttributeString("low", "0");
                    xmlInfoTextWriter.WriteAttributeString("medium", "0");
                    xmlInfoTextWriter.WriteAttributeString("high", "0");
                    xmlInfoTextWriter.WriteAttributeString("veryhigh", "0");
                    xmlInfoTextWriter.WriteEndElement();
                    xmlInfoTextWriter.WriteStartElement("slides", "");
                    xmlInfoTextWriter.WriteAttributeString("low", "0");
                    xmlInfoTextWriter.WriteAttributeString("medium", "0");
                    xmlInfoTextWriter.WriteAttributeString("high", "0");
                    xmlInfoTextWriter.WriteAttributeString("veryhigh", "0");
                    xmlInfoTextWriter.WriteEndElement();
                    xmlInfoTextWriter.WriteStartElement("powerpoint", "");
                    xmlInfoTextWriter.WriteElementString("withaudio", "0");
                    xmlInfoTextWriter.WriteElementString("rehearsed", "0");
                    xmlInfoTextWriter.WriteElementString("withanimations", "0");
                    xmlInfoTextWriter.WriteEndElement();
                    xmlInfoTextWriter.WriteStartElement("culture");
                    xmlInfoTextWriter.WriteValue(CultureInfo.CurrentCulture.EnglishName.ToString());
                    xmlInfoTextWriter.WriteEndElement();
                    xmlInfoTextWriter.WriteStartElement("timezone");
                    // Stores the daylight-saving name of the local time zone, not its standard
                    // name.
                    xmlInfoTextWriter.WriteValue(TimeZone.CurrentTimeZone.DaylightName);
                    xmlInfoTextWriter.WriteEndElement();
                    xmlInfoTextWriter.WriteStartElement("region");
                    xmlInfoTextWriter.WriteValue(RegionInfo.CurrentRegion.EnglishName.ToString());
                    xmlInfoTextWriter.WriteEndElement();
                    xmlInfoTextWriter.WriteEndElement();
                    xmlInfoTextWriter.WriteEndDocument();
                    xmlInfoTextWriter.Flush();
                    // Closing releases the file handle so the readers can load the file
                    // afterwards.
                    xmlInfoTextWriter.Close();
                }
            }
            catch
            {
                // Rethrows unchanged so failures reach the caller; in SendCustomerInfoMail they
                // end in its empty catch.
                throw;
            }
        }

        /// <summary>
        /// Returns the root element flattened to text when the file is due, otherwise an empty
        /// string. Due means the stored date is empty or lies more than 7 whole days back.
        /// SendCustomerInfoMail tests only whether the result is empty; the URL itself is built
        /// from the fields.
        /// </summary>
        private string ReadInfoXml(string infoXmlFilePath)
        {
            if (File.Exists(infoXmlFilePath) == true)
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(infoXmlFilePath);
                // A non-empty infoFileText means this instance already produced a due result, so a
                // second one is not returned.
                if (infoFileText.Length == 0)
                {
                    XmlNode node = doc.SelectSingleNode("presentation/date");
                    TimeSpan diffDate;
                    int numberOfDays = 0;
                    string date = node.InnerText;
                    if (date.Length > 0)
                    {
                        diffDate = DateTime.Now.Subtract(Convert.ToDateTime(date));
                        numberOfDays = diffDate.Days;
                        // Days counts whole days from midnight of the stored date. A file dated on
                        // day D gives 7 at any time on day D+7 and is skipped, and gives 8 on day
                        // D+8, when it is due.
                        if (numberOfDays > 7)
                        {
                            node = doc.SelectSingleNode("//presentation");
                            infoFileText = node.OuterXml.ToString();
                            // Worked example: <presentation count="3" os="X"> becomes
                            // "presentation count=3 os=X," once quotes and '<' are dropped and '>'
                            // turns into a comma. Dropping '/' also removes slashes inside values
                            // such as the date.
                            infoFileText = infoFileText.Replace("\"", "");
                            infoFileText = infoFileText.Replace("<", "");
                            infoFileText = infoFileText.Replace(">", ",");
                            infoFileText = infoFileText.Replace("/", "");
                            return infoFileText;
                        }
                        else
                            return "";
                    }
                    else
                    {
                        // With no stored date the file counts as due at once, matching
                        // ReadInfoXmlNew, which also loads the fields when the date is empty.
                        node = doc.SelectSingleNode("//presentation");
                        infoFileText = node.OuterXml.ToString();
                        infoFileText = infoFileText.Replace("\"", "");
                        infoFileText = infoFileText.Replace("<", "");
                        infoFileText = infoFileText.Replace(">", ",");
                        infoFileText = infoFileText.Replace("/", "");
                        return infoFileText;
                    }
                }
                else
                    return "";
            }
            else
                return "";
        }

        #endregion Private Methods

        #region Public Methods
        /// <summary>
        /// To Send Customer Information
        /// </summary>
        public void SendCustomerInfoMail()
        {
            // The order of calls matters: ReadInfoXmlNew must fill the fields before ReadInfoXml
            // sets infoFileText, because ReadInfoXmlNew skips reading once that field is
            // non-empty. Exceptions from the registry, file, XML or request are swallowed by the
            // empty catch. If the request fails, the file is left as it was.
            try
            {
                infoXmlFilePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\authorGEN Projects\\Settings\\liteinfo.xml";
                if (File.Exists(infoXmlFilePath) == true)
                {   
                        ReadInfoXmlNew(infoXmlFilePath);
                        // An empty result means the file is not yet due or this instance has
                        // already sent it; in that case nothing further happens.
                        infoMailText = ReadInfoXml(infoXmlFilePath);

                        //This condition is used for to check wether rensalio has send mail or not.
                        if (infoMailText != "")
                        {
                            // Each value is placed in the query string exactly as it was read from
                            // the file.
                            urlString = "http://www.selrirel.example/SendApInfo.aspx?count=" +
                            presCount + "&os=" + operatingSystem + "&date=" + date + "&off=" + office + "&SPack=" + servicePack + "&version=" + version + "&pptLow=" + pptLow +
                            "&pptMed=" + pptMed + "&pptHigh=" + pptHigh + "&pptVeryHigh=" + pptVeryHigh + "&slidesLow =" + slidesLow + "&slidesMed=" + slidesMed +
                            "&slidesHigh =" + slidesHigh + "&slidesVeryHigh=" + slidesVeryHigh + "&withAudio=" + withAudio + "&rehearsed=" + rehearsed + "&withAnimations=" + withAnimations +
                             "&culture=" + culture + "&timeZone=" + timeZone + "&region=" + region + "&aSUserid=" + aSUserId + "&aSSharecount=" + aSShareCount +
                             "&aSUploadcount=" + aSUploadCount + "&WiziqUserid=" + WiZiQUserId + "&WiziqSharecount=" + WiZiQShareCount + "&WiziqUploadcount=" + WiZiQUploadCount;
                            request = (HttpWebRequest)WebRequest.Create(urlString);
                            // GetResponse throws a WebException for error status codes, which
                            // skips the delete and recreate below.
                            response = (HttpWebResponse)request.GetResponse();

                            resStream = response.GetResponseStream();
                            // The response body is never read; reaching this line only shows that
                            // the request succeeded.
                            resStream.Close();
                            // Deleting first lets CreateCustomerInformationFile write a new file
                            // with zeroed counters and today's date, which starts the next 7-day
                            // interval.
                            File.Delete(infoXmlFilePath);
                            CreateCustomerInformationFile();
                        }

                }
                else
                {
                    // On the first run the file is only created; nothing is sent until a later
                    // call finds it due.
                    CreateCustomerInformationFile();
                }
            }
            catch
            {

            }
        }
        #endregion Public Methods


        #region Other Event Handlers
        /// <summary>
        /// Click event handler for the OK button.
        /// Saves the customer's choice in common fields.
        /// </summary>
        private void OkButton_Click(object sender, EventArgs e)
        {
            // Both OK buttons set up by the designer route to this handler. The shared setting is
            // written only when the choice differs from the one shown at load, and either way the
            // form is then disposed, which closes it.
            if (sendInfo != yesRadioOptionButton.Checked)
            {
                commonFieldsObject.SentCustomerInfo = yesRadioOptionButton.Checked;
            }
            this.Dispose();
        }

        /// <summary>
        /// Closes the form without saving the customer's choice.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.Dispose();
        }

        private void CustomerInfo_Load(object sender, EventArgs e)
        {
            // Checking one radio button unchecks the other in the same container, so each branch
            // needs only one assignment. sendInfo records the starting choice for OkButton_Click.
            if (commonFieldsObject.SentCustomerInfo == true)
            {
                yesRadioOptionButton.Checked = true;
                sendInfo = true;
            }
            else
            {
                noRadioOptionButton.Checked = true;
                sendInfo = false;
            }
        }
        #endregion Other Event Handlers

        #region Private Methods
        /// <summary>
        /// Copies every value the URL needs from the file into fields, under the same gate as
        /// ReadInfoXml. It reads only while infoFileText is empty, and only when the stored date is
        /// empty or more than 7 whole days old; otherwise the fields keep their earlier values. It
        /// expects the layout written by CreateCustomerInformationFile, and a missing node or
        /// attribute throws a NullReferenceException, which SendCustomerInfoMail swallows.
        /// </summary>
        private void ReadInfoXmlNew(string infoXmlFilePath)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(infoXmlFilePath);
            if (infoFileText.Length == 0)
            {
                XmlNode node = doc.SelectSingleNode("presentation/date");
                TimeSpan diffDate;
                int numberOfDays = 0;
                // This local shadows the date field; the field is set from the same node through
                // this.date below.
                string date = node.InnerText;
                if (date.Length == 0)
                {
                    node = doc.SelectSingleNode("presentation");
                    presCount = node.Attributes["count"].Value;
                    operatingSystem = node.Attributes["os"].Value;
                    office = node.Attributes["office"].Value;
                    servicePack = node.Attributes["spack"].Value;
                    version = node.Attributes["apliteversion"].Value;
                    node = doc.SelectSingleNode("presentation/date");
                    this.date = node.InnerText;
                    node = doc.SelectSingleNode("presentation/onauthorstream");
                    aSUserId = node.Attributes["asuserid"].Value;
                    aSShareCount = node.Attributes["sharecount"].Value;
                    aSUploadCount = node.Attributes["uploadcount"].Value;
                    node = doc.SelectSingleNode("presentation/onwiziq");
                    WiZiQUserId = node.Attributes["wiziquserid"].Value;
                    WiZiQShareCount = node.Attributes["sharecount"].Value;
                    WiZiQUploadCount = node.Attributes["uploadcount"].Value;
                    node = doc.SelectSingleNode("presentation/pptsize");
                    pptLow = node.Attributes["low"].Value;
                    pptMed = node.Attributes["medium"].Value;
                    pptHigh = node.Attributes["high"].Value;
                    pptVeryHigh = node.Attributes["veryhigh"].Value;
                    node = doc.SelectSingleNode("presentation/slides");
                    slidesLow = node.Attributes["low"].Value;
                    slidesMed = node.Attributes["medium"].Value;
                    slidesHigh = node.Attributes["high"].Value;
                    slidesVeryHigh = node.Attributes["veryhigh"].Value;
                    node = doc.SelectSingleNode("presentation/powerpoint/withaudio");
                    withAudio = node.InnerText;
                    node = doc.SelectSingleNode("presentation/powerpoint/rehearsed");
                    rehearsed = node.InnerText;
                    node = doc.SelectSingleNode("presentation/powerpoint/withanimations");
                    withAnimations = node.InnerText;
                    node = doc.SelectSingleNode("presentation/culture");
                    culture = node.InnerText;
                    node = doc.SelectSingleNode("presentation/timezone");
                    timeZone = node.InnerText;
                    node = doc.SelectSingleNode("presentation/region");
                    region = node.InnerText;
                }
                else
                {
                    // Same whole-day rule as ReadInfoXml: for a date written on day D, the fields
                    // are loaded from day D+8 onward. A date string that cannot be parsed throws a
                    // FormatException here.
                    diffDate = DateTime.Now.Subtract(Convert.ToDateTime(date));
                    numberOfDays = diffDate.Days;
                    if (numberOfDays > 7)
                    {
                        node = doc.SelectSingleNode("presentation");
                        presCount = node.Attributes["count"].Value;
                        operatingSystem = node.Attributes["os"].Value;
                        office = node.Attributes["office"].Value;
                        servicePack = node.Attributes["spack"].Value;
                        version = node.Attributes["apliteversion"].Value;
                        node = doc.SelectSingleNode("presentation/date");
                        this.date = node.InnerText;
                        node = doc.SelectSingleNode("presentation/onauthorstream");
                        aSUserId = node.Attributes["asuserid"].Value;
                        aSShareCount = node.Attributes["sharecount"].Value;
                        aSUploadCount = node.Attributes["uploadcount"].Value;
                        node = doc.SelectSingleNode("presentation/onwiziq");
                        WiZiQUserId = node.Attributes["wiziquserid"].Value;
                        WiZiQShareCount = node.Attributes["sharecount"].Value;
                        WiZiQUploadCount = node.Attributes["uploadcount"].Value;
                        node = doc.SelectSingleNode("presentation/pptsize");
                        pptLow = node.Attributes["low"].Value;
                        pptMed = node.Attributes["medium"].Value;
                        pptHigh = node.Attributes["high"].Value;
                        pptVeryHigh = node.Attributes["veryhigh"].Value;
                        node = doc.SelectSingleNode("presentation/slides");
                        slidesLow = node.Attributes["low"].Value;
                        slidesMed = node.Attributes["medium"].Value;
                        slidesHigh = node.Attributes["high"].Value;
                        slidesVeryHigh = node.Attributes["veryhigh"].Value;
                        node = doc.SelectSingleNode("presentation/powerpoint/withaudio");
                        withAudio = node.InnerText;
                        node = doc.SelectSingleNode("presentation/powerpoint/rehearsed");
                        rehearsed = node.InnerText;
                        node = doc.SelectSingleNode("presentation/powerpoint/withanimations");
                        withAnimations = node.InnerText;
                        node = doc.SelectSingleNode("presentation/culture");
                        culture = node.InnerText;
                        node = doc.SelectSingleNode("presentation/timezone");
                        timeZone = node.InnerText;
                        node = doc.SelectSingleNode("presentation/region");
                        region = node.InnerText;
                    }
                }
            }
        }

        #endregion Private Methods
    }
}
