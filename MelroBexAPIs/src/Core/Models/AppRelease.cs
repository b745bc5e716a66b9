/*
 * Holds a release entry's title and content as two strings.
 */
namespace MelroBex.Core.Models
{
    public class AppRelease
    {
        public string title { get; set; }
        public string content { get; set; }
    }
}
