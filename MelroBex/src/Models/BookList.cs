/*
 * Plain row record for a book list: image, heading, author and classification, all as strings.
 */
namespace MelroBex.Models
{
    internal class BookList
    {
        public string Image { get; set; }
        public string Heading { get; set; }
        public string Author { get; set; }
        public string Classification { get; set; }
    }
}
