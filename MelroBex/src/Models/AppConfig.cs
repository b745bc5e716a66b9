/*
 * Plain settings holder with a configurations folder, a properties file name and privacy statement
 * text.
 */
namespace MelroBex.Models
{
    public class AppConfig
    {
        public string ConfigurationsFolder { get; set; }
        public string AppPropertiesFileName { get; set; }
        public string PrivacyStatement { get; set; }
    }
}
