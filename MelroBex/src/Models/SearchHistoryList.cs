/*
 * Plain row record holding one Title string for a history list.
 */
namespace MelroBex.Models
{
    internal class SearchHistoryList
    {
        public string Title { get; set; }
    }
}
