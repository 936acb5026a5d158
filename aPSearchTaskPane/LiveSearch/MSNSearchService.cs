//------------------------------------------------------------------------------
// The web reference LiveSearch: client proxy of the MSN Live Search SOAP service
// (http://soap.search.msn.com/webservices.asmx?wsdl), with the members the task pane uses.
//------------------------------------------------------------------------------

namespace WelteVan.LiveSearch {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="MSNSearchPortBinding", Namespace="http://schemas.microsoft.com/MSNSearch/2005/09/fex")]
    public partial class MSNSearchService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Each new proxy reads the LiveSearchUrl setting afresh, so a changed setting applies to
        /// the next instance, not to one already built.
        /// </summary>
        public MSNSearchService() {
            // The address is the setting LiveSearchUrl (WelteVan.Lite.Config), else the web reference's own.
            string url = new WelteVan.Lite.Config().GetConfigSettings("LiveSearchUrl");
            // An empty setting falls back to the built-in service address.
            this.Url = url != "" ? url : "http://soap.search.msn.com:80/webservices.asmx";
        }
        
        /// <summary>
        /// Document/literal, wrapped: the call is sent as a Search element in the service namespace
        /// whose child, named after the parameter, is the serialized SearchRequest, and the answer
        /// is read from the Response child of the reply.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.microsoft.com/MSNSearch/2005/09/fex/Search", RequestNamespace="http://schemas.microsoft.com/MSNSearch/2005/09/fex", ResponseNamespace="http://schemas.microsoft.com/MSNSearch/2005/09/fex", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("Response")]
        public SearchResponse Search(SearchRequest Request) {
            // Invoke serializes the request, posts it to Url with the SOAPAction above and blocks
            // until the reply arrives; a SOAP fault comes back as a SoapException, not as a null
            // result.
            object[] results = this.Invoke("Search", new object[] {
                        Request});
            // With no out or ref parameters the returned array holds just the return value, so
            // index 0 is the SearchResponse.
            return ((SearchResponse)(results[0]));
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/MSNSearch/2005/09/fex")]
    public partial class SearchRequest {
        
        /// <summary>
        /// AppID, Query and CultureInfo are written as elements; a null string is left out of the
        /// request rather than sent empty.
        /// </summary>
        private string appIDField;
        
        private string queryField;
        
        private string cultureInfoField;
        
        /// <summary>
        /// SafeSearch starts as Moderate, the enum's zero value, when the caller does not set it.
        /// </summary>
        private SafeSearchOptions safeSearchField;
        
        private SearchFlags flagsField;
        
        /// <summary>
        /// Each SourceRequest names one source to search, so one call can ask for web and image
        /// results together.
        /// </summary>
        private SourceRequest[] requestsField;
        
        public string AppID {
            get { return this.appIDField; }
            set { this.appIDField = value; }
        }
        
        public string Query {
            get { return this.queryField; }
            set { this.queryField = value; }
        }
        
        public string CultureInfo {
            get { return this.cultureInfoField; }
            set { this.cultureInfoField = value; }
        }
        
        public SafeSearchOptions SafeSearch {
            get { return this.safeSearchField; }
            set { this.safeSearchField = value; }
        }
        
        public SearchFlags Flags {
            get { return this.flagsField; }
            set { this.flagsField = value; }
        }
        
        public SourceRequest[] Requests {
            get { return this.requestsField; }
            set { this.requestsField = value; }
        }
    }
    
    /// <summary>
    /// Members are written by name, so renaming one changes what the service receives.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/MSNSearch/2005/09/fex")]
    public enum SafeSearchOptions {
        
        Moderate,
        
        Strict,
        
        Off,
    }
    
    /// <summary>
    /// As a flags enum the serializer writes set bits as space-separated names, so None |
    /// MarkQueryWords (value 3) becomes "None MarkQueryWords".
    /// </summary>
    [System.FlagsAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/MSNSearch/2005/09/fex")]
    public enum SearchFlags {
        
        None = 1,
        
        MarkQueryWords = 2,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/MSNSearch/2005/09/fex")]
    public partial class SourceRequest {
        
        private SourceType sourceField;
        
        private int offsetField;
        
        /// <summary>
        /// Offset and Count are plain ints with no check here, and both start at 0 in a new
        /// instance.
        /// </summary>
        private int countField;
        
        private ResultFieldMask resultFieldsField;
        
        public SourceType Source {
            get { return this.sourceField; }
            set { this.sourceField = value; }
        }
        
        public int Offset {
            get { return this.offsetField; }
            set { this.offsetField = value; }
        }
        
        public int Count {
            get { return this.countField; }
            set { this.countField = value; }
        }
        
        public ResultFieldMask ResultFields {
            get { return this.resultFieldsField; }
            set { this.resultFieldsField = value; }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/MSNSearch/2005/09/fex")]
    public enum SourceType {
        
        Web,
        
        Image,
    }
    
    /// <summary>
    /// Combined like SearchFlags: All | Image is value 3 and is written as "All Image".
    /// </summary>
    [System.FlagsAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/MSNSearch/2005/09/fex")]
    public enum ResultFieldMask {
        
        All = 1,
        
        Image = 2,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/MSNSearch/2005/09/fex")]
    public partial class SearchResponse {
        
        /// <summary>
        /// The serializer leaves this array null when the reply has no Responses element, so
        /// readers should test for null before indexing.
        /// </summary>
        private SourceResponse[] responsesField;
        
        public SourceResponse[] Responses {
            get { return this.responsesField; }
            set { this.responsesField = value; }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/MSNSearch/2005/09/fex")]
    public partial class SourceResponse {
        
        /// <summary>
        /// The same holds here: a reply without Results leaves the array null, while an empty
        /// element gives a zero-length array.
        /// </summary>
        private Result[] resultsField;
        
        public Result[] Results {
            get { return this.resultsField; }
            set { this.resultsField = value; }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/MSNSearch/2005/09/fex")]
    public partial class Result {
        
        /// <summary>
        /// This is null when the result carries no Image element, so code reading a thumbnail must
        /// check it first.
        /// </summary>
        private Image imageField;
        
        public Image Image {
            get { return this.imageField; }
            set { this.imageField = value; }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/MSNSearch/2005/09/fex")]
    public partial class Image {
        
        /// <summary>
        /// Absent numeric elements leave ImageWidth, ImageHeight and ImageFileSize at 0, and absent
        /// URLs stay null.
        /// </summary>
        private string imageURLField;
        
        private int imageWidthField;
        
        private int imageHeightField;
        
        private int imageFileSizeField;
        
        private string thumbnailURLField;
        
        public string ImageURL {
            get { return this.imageURLField; }
            set { this.imageURLField = value; }
        }
        
        public int ImageWidth {
            get { return this.imageWidthField; }
            set { this.imageWidthField = value; }
        }
        
        public int ImageHeight {
            get { return this.imageHeightField; }
            set { this.imageHeightField = value; }
        }
        
        public int ImageFileSize {
            get { return this.imageFileSizeField; }
            set { this.imageFileSizeField = value; }
        }
        
        public string ThumbnailURL {
            get { return this.thumbnailURLField; }
            set { this.thumbnailURLField = value; }
        }
    }
}
