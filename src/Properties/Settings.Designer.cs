using System.Configuration;

namespace FenviTo.Properties
{
    /// <summary>
    /// The application settings of the service, read from the applicationSettings section of
    /// Web.config.
    /// </summary>
    internal sealed partial class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Host and port where the service's ReportDocs folder is served over http.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("127.0.0.1:8080")]
        public string ServiceIP
        {
            get { return (string)this["ServiceIP"]; }
        }
    }
}
