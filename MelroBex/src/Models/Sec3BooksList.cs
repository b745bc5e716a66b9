/*
 * Plain row record: a title and a checked flag that raises no change notice.
 */
namespace MelroBex.Models
{
    internal class Sec3BooksList
    {
        public string Title { get; set; }
        public bool IsChecked { get; set; }
    }
}
