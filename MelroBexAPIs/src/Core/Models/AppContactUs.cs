/*
 * Holds the Contact Us page's title and content as two strings.
 */
namespace MelroBex.Core.Models
{
    public class AppContactUs
    {
        public string title { get; set; }
        public string content { get; set; }
    }
}
