/*
 * Plain string-only row for a book list: number, name, author, category and a GroupBy value.
 */
namespace MelroBex.Models
{
    internal class BooksList2
    {
        public string BookNo { get; set; }
        public string BookName { get; set; }
        public string BookAuthor { get; set; }
        public string BookCategory { get; set; }
        public string GroupBy { get; set; }
    }
}
