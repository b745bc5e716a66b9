/*
 * Plain row record with a title, a subtitle and an author name.
 */
namespace MelroBex.Models
{
    internal class HomeCopy30BooksList
    {
        public string Title { get; set; }
        public string SubTitle { get; set; }
        public string AuthorName { get; set; }
    }
}
