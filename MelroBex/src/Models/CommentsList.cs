/*
 * Plain row record with a title, a secondary line and content text, all held as strings.
 */
namespace MelroBex.Models
{
    internal class CommentsList
    {
        public string Title { get; set; }
        public string Secondary { get; set; }
        public string Content { get; set; }
    }
}
