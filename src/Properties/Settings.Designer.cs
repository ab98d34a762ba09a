using System.Configuration;

namespace FenviTo.Properties
{
    /// <summary>
    /// The application settings of the service, read from the appSettings of Web.config.
    /// </summary>
    internal sealed partial class Settings
    {
        private static readonly Settings defaultInstance = new Settings();

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Host and port where the service's ReportDocs folder is served over http.
        /// </summary>
        public string ServiceIP
        {
            get { return ConfigurationManager.AppSettings["ServiceIP"]; }
        }
    }
}
