// Stand-in for the retired MSN Live Search SOAP service (http://soap.search.msn.com/webservices.asmx,
// namespace http://schemas.microsoft.com/MSNSearch/2005/09/fex) that the image search task pane calls.
// It answers Search with the images of a local folder whose names hold every word of the query,
// and serves those images under /images/.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace LiveSearch
{
    public class LiveSearchServer
    {
        const string Fex = "http://schemas.microsoft.com/MSNSearch/2005/09/fex";
        const string Soap = "http://schemas.xmlsoap.org/soap/envelope/";

        readonly HttpListener listener = new HttpListener();
        readonly string prefix;
        readonly string imageFolder;
        Thread thread;

        public LiveSearchServer(int port, string imageFolder)
        {
            // The service listens only on the loopback address at the given port, unlike the
            // public search host. So ServiceUrl can be reached from this machine alone, and the
            // web reference must be pointed at it.
            this.prefix = "http://127.0.0.1:" + port + "/";
            this.imageFolder = imageFolder;
            listener.Prefixes.Add(prefix);
        }

        /// <summary>The address the web reference's MSNSearchService posts to.</summary>
        public string ServiceUrl { get { return prefix + "webservices.asmx"; } }

        public void Start()
        {
            listener.Start();
            thread = new Thread(Serve);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            listener.Stop();
            listener.Close();
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                try
                {
                    string path = context.Request.Url.AbsolutePath;
                    if (path.StartsWith("/images/"))
                        ServeImage(context, Uri.UnescapeDataString(path.Substring(8)));
                    else if (context.Request.HttpMethod == "POST")
                        Answer(context);
                    else
                        context.Response.StatusCode = 404;
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                    context.Response.StatusCode = 500;
                }
                context.Response.Close();
            }
        }

        void ServeImage(HttpListenerContext context, string name)
        {
            string file = Path.Combine(imageFolder, Path.GetFileName(name));
            if (!File.Exists(file))
            {
                context.Response.StatusCode = 404;
                return;
            }
            byte[] data = File.ReadAllBytes(file);
            context.Response.ContentType = "image/" + Path.GetExtension(file).TrimStart('.').ToLower().Replace("jpg", "jpeg");
            context.Response.ContentLength64 = data.Length;
            context.Response.OutputStream.Write(data, 0, data.Length);
        }

        void Answer(HttpListenerContext context)
        {
            XmlDocument request = new XmlDocument();
            request.Load(context.Request.InputStream);
            XmlNamespaceManager ns = new XmlNamespaceManager(request.NameTable);
            ns.AddNamespace("f", Fex);
            string query = Text(request.SelectSingleNode("//f:Request/f:Query", ns));
            XmlNode sourceRequest = request.SelectSingleNode("//f:Request/f:Requests/f:SourceRequest", ns);
            int offset = Int32.Parse(Text(sourceRequest.SelectSingleNode("f:Offset", ns)) ?? "0");
            int count = Int32.Parse(Text(sourceRequest.SelectSingleNode("f:Count", ns)) ?? "10");

            List<string> matches = Match(query);
            StringBuilder results = new StringBuilder();
            for (int i = offset; i < matches.Count && i < offset + count; i++)
            {
                string url = prefix + "images/" + Uri.EscapeDataString(Path.GetFileName(matches[i]));
                int width, height;
                using (Image image = Image.FromFile(matches[i]))
                {
                    width = image.Width;
                    height = image.Height;
                }
                results.Append("<Result><Image>")
                    .Append("<ImageURL>").Append(Escape(url)).Append("</ImageURL>")
                    .Append("<ImageWidth>").Append(width).Append("</ImageWidth>")
                    .Append("<ImageHeight>").Append(height).Append("</ImageHeight>")
                    .Append("<ImageFileSize>").Append(new FileInfo(matches[i]).Length).Append("</ImageFileSize>")
                    .Append("<ThumbnailURL>").Append(Escape(url)).Append("</ThumbnailURL>")
                    .Append("</Image></Result>");
            }
            string body = "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
                + "<soap:Envelope xmlns:soap=\"" + Soap + "\"><soap:Body>"
                + "<SearchResponse xmlns=\"" + Fex + "\"><Response><Responses><SourceResponse>"
                + "<Source>Image</Source><Offset>" + offset + "</Offset><Total>" + matches.Count + "</Total>"
                + "<Results>" + results + "</Results>"
                + "</SourceResponse></Responses></Response></SearchResponse>"
                + "</soap:Body></soap:Envelope>";
            byte[] data = Encoding.UTF8.GetBytes(body);
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = data.Length;
            context.Response.OutputStream.Write(data, 0, data.Length);
        }

        /// <summary>The folder's images whose names hold every word of the query, by name.</summary>
        List<string> Match(string query)
        {
            string[] words = (query ?? "").ToLower().Split(new char[] { ' ', '\t', '+' }, StringSplitOptions.RemoveEmptyEntries);
            List<string> matches = new List<string>();
            foreach (string file in Directory.GetFiles(imageFolder))
            {
                string ext = Path.GetExtension(file).ToLower();
                if (ext != ".gif" && ext != ".jpg" && ext != ".jpeg" && ext != ".png" && ext != ".bmp")
                    continue;
                string name = Path.GetFileNameWithoutExtension(file).ToLower();
                if (words.Length > 0 && Array.TrueForAll(words, delegate(string w) { return name.Contains(w); }))
                    matches.Add(file);
            }
            // Matches come in file-name order rather than ranked by relevance as a search engine
            // ranks them. Offset and Count therefore page through a fixed, repeatable list, and
            // Total in the reply is the exact number of matching files.
            matches.Sort(StringComparer.OrdinalIgnoreCase);
            return matches;
        }

        static string Text(XmlNode node)
        {
            return node == null ? null : node.InnerText;
        }

        static string Escape(string text)
        {
            return System.Security.SecurityElement.Escape(text);
        }
    }
}
