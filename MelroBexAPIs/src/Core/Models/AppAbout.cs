/*
 * Holds the About page's title and content as two strings.
 */
namespace MelroBex.Core.Models
{
    public class AppAbout
    {
        public string title { get; set; }
        public string content { get; set; }
    }
}
