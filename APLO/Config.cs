using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using NSRegistryConfig;

namespace WelteVan.Lite
{
    /// <summary>
    /// Keeps the settings of rensaLio Lite and of the add-in in the registry (HKCU\Software\rensaLio)
    /// and reads the resources that the add-in shows.
    /// </summary>
    public class Config
    {
        #region variables and constants

        /// <summary>
        /// Registry key under HKEY_CURRENT_USER that holds the settings
        /// </summary>
        private const string CONFIG_KEY = @"Software\rensaLio";

        private RegistryConfig registryConfig = null;

        #endregion

        #region constructor
        public Config()
        {
            // All values live under HKEY_CURRENT_USER, so each Windows user keeps separate
            // settings.
            registryConfig = new RegistryConfig(Registry.CurrentUser);
        }
        #endregion

        #region Methods and Functions

        /// <summary>
        /// Reads a setting
        /// </summary>
        /// <param name="key">Name of the setting</param>
        /// <returns>The value of the setting, "" when it is not set</returns>
        public string GetConfigSettings(string key)
        {
            try
            {
                object value = registryConfig.GetValue(CONFIG_KEY, key);
                if (value != null)
                {
                    return value.ToString();
                }
            }
            catch
            {
            }
            // A missing value and any read error both return "", so callers cannot tell an unset
            // setting from a failed read.
            return "";
        }

        /// <summary>
        /// Writes a setting
        /// </summary>
        /// <param name="key">Name of the setting</param>
        /// <param name="value">Value of the setting</param>
        public void SetConfigSettings(string key, string value)
        {
            // Write errors are not caught here, unlike reads, and reach the caller.
            registryConfig.SetValue(CONFIG_KEY, key, value);
        }

        /// <summary>
        /// Reads a text resource (for example the ribbon XML of the add-in)
        /// </summary>
        /// <param name="resourceName">File name of the resource</param>
        /// <returns>The text of the resource, null when it is not found</returns>
        public static string GetResource(string resourceName)
        {
            Stream resourceStream = GetResourceStream(resourceName);
            if (resourceStream == null)
            {
                return null;
            }
            // Disposing the reader also closes the resource stream.
            using (StreamReader resourceReader = new StreamReader(resourceStream))
            {
                return resourceReader.ReadToEnd();
            }
        }

        /// <summary>
        /// Reads an image resource of the add-in
        /// </summary>
        /// <param name="imageName">File name of the image</param>
        /// <returns>The image</returns>
        public static Image GetAddinImage(string imageName)
        {
            // Unlike GetResource there is no null check here, so an unknown name passes null to
            // Image.FromStream.
            return Image.FromStream(GetResourceStream(imageName));
        }

        /// <summary>
        /// Reads an icon resource of the add-in
        /// </summary>
        /// <param name="iconName">File name of the icon</param>
        /// <returns>The icon</returns>
        public static Icon GetAddinIcon(string iconName)
        {
            // As with images, an unknown name passes null to the Icon constructor.
            return new Icon(GetResourceStream(iconName));
        }

        /// <summary>
        /// Finds the resource of this assembly whose name ends with the given file name
        /// </summary>
        private static Stream GetResourceStream(string resourceName)
        {
            Assembly configAssembly = Assembly.GetExecutingAssembly();
            foreach (string name in configAssembly.GetManifestResourceNames())
            {
                // Matches on the end of the full manifest name, ignoring case, and returns the
                // first hit in the order the assembly lists them, so "logo.png" matches both
                // "X.logo.png" and "X.biglogo.png".
                if (name.EndsWith(resourceName, StringComparison.OrdinalIgnoreCase))
                {
                    return configAssembly.GetManifestResourceStream(name);
                }
            }
            return null;
        }

        #endregion
    }
}
