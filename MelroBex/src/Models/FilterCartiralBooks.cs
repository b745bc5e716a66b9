/*
 * Process-wide static filter and sort settings for a book list, readable and writable from
 * anywhere. Reset puts every setting back to the same defaults the initializers give, including
 * all seven book types and sorting by BookId.
 */
using MelroBex.Helpers;
using System.Collections.Generic;

namespace MelroBex.Models
{
    public static class FilterCartiralBooks
    {
        public static string SearchbyBookName { get; set; } = null;
        public static bool IsPaypassFilterByIds { get; set; } = false;
        public static List<long> FilterByCategoryIds { get; set; } = new List<long>();
        public static List<long> FilterByAuthorIds { get; set; } = new List<long>();
        public static List<long> FilterByGroupIds { get; set; } = new List<long>();
        public static List<long> FilterByBookIds { get; set; } = new List<long>();
        /// <summary>
        /// The default holds all seven BookType values, so a fresh or reset filter excludes no
        /// type; this list must stay identical to the one in Reset.
        /// </summary>
        public static List<BookType> FilterByBookTypes { get; set; } = new List<BookType>() { BookType.BookType, BookType.ElectronicType, BookType.MagazineType, BookType.ManuScriptType, BookType.MessageType, BookType.VoiceType, BookType.OthersType };
        public static SortByBookFiled SortByBookFiled { get; set; } = SortByBookFiled.BookId;
        public static bool IsFilterCollection { get; set; } = false;

        public static void Reset()
        {   
            SearchbyBookName = null;
            IsPaypassFilterByIds = false;
            // Reset assigns new lists instead of clearing the old ones, so code still holding a
            // previous list keeps its old contents.
            FilterByCategoryIds = new List<long>();
            FilterByAuthorIds = new List<long>();
            FilterByGroupIds = new List<long>();
            FilterByBookIds = new List<long>();
            FilterByBookTypes = new List<BookType>() { BookType.BookType, BookType.ElectronicType, BookType.MagazineType, BookType.ManuScriptType, BookType.MessageType, BookType.VoiceType, BookType.OthersType };
            SortByBookFiled = SortByBookFiled.BookId;
            IsFilterCollection = false;
        }

    }
}
