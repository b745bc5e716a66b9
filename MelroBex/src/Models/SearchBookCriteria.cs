/*
 * Carries the options of a book search: result order, the book being searched, the search terms,
 * three matching flags, the books to search, and a language that defaults to "ar".
 */
using MelroBex.Sqlite.DataModel;

namespace MelroBex.Models
{
    public enum SearchOrderBy
    {
        Favourite,
        latestWrite,
        quranic,
        scholar
    }
    public class SearchBookCriteria
    {
        public SearchOrderBy OrderBy { get; set; }
        public Books BookOpenSearch { get; set; } = new();
        public List<string> SearchTextList { get; set; } = new();
        public bool IsAnyWords = false;
        public bool IsAllowTashkeel = true;
        public bool IsAllowSwaabqLwaahq = false;
        public List<Books> BookList { get; set; } = new();
        public string Language { get; set; } = "ar";
    }
}
