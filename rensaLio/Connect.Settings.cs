using System;

namespace rensaLio
{
    public partial class Connect
    {
        /// <summary>
        /// The web server of a sharing platform: the setting (host[:port]) if there is one, else its own.
        /// </summary>
        private string SharingWebServer(string key, string defaultServer)
        {
            string server = configSettings.GetConfigSettings(key);
            // Only an empty setting falls back to the default. Any other value is used as the
            // host.
            return server != "" ? server : defaultServer;
        }
    }
}
