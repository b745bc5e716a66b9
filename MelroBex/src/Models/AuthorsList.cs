/*
 * Plain row record for an author list, with every value held as a string, book count included.
 */
namespace MelroBex.Models
{
    internal class AuthorsList
    {
        public string Image { get; set; }
        public string Name { get; set; }
        public string NumberOfBooks { get; set; }
    }
}
