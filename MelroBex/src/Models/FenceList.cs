/*
 * Plain row record with a title, a number, a subtitle and details, all held as strings.
 */
namespace MelroBex.Models
{
    internal class FenceList
    {
        public string Title { get; set; }
        public string Number { get; set; }
        public string Subtitle { get; set; }
        public string Details { get; set; }
    }
}
