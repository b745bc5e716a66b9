/*
 * Holds a generic page's title and content as two strings.
 */
namespace MelroBex.Core.Models
{
    public class AppStaticPage
    {
        public string title { get; set; }
        public string content { get; set; }
    }
}
