/*
 * Holds one search result: the matched ayah or book, tafseer and Tarjama pages, book info and id,
 * content with a count, title, page number as text, HighlightPage strings, a selection flag and
 * the criteria that produced it.
 */
using MelroBex.Sqlite.DataModel;

namespace MelroBex.Models
{
    public class SearchPageModel
    {
        public ayah Ayah { get; set; }
        public Books BookInfo { get; set; }
        public Books_Pages TafseerPage { get; set; }
        public Books_Pages TarjamaPage { get; set; }
        public Books_Pages BookPage { get; set; }
        public long BookId { get; set; }
        public string Content { get; set; }
        public long NumberContent { get; set; }
        public string Title { get; set; }
        public string PageNumber { get; set; }
        public List<string> HighlightPage { get; set; }
        public bool IsSelected { get; set; }
        public SearchBookCriteria SearchBookCriteria { get; set; }
    }
}
