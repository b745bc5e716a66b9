/*
 * Plain row record holding only a title and a subtitle string.
 */
namespace MelroBex.Models
{
    internal class HomeCopy30AuthorsList
    {
        public string Title { get; set; }
        public string SubTitle { get; set; }
    }
}
