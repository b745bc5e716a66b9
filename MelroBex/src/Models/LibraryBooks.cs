/*
 * Plain row record holding a single Title string.
 */
namespace MelroBex.Models
{
    internal class LibraryBooks
    {
        public string Title { get; set; }
    }
}
