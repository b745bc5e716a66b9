/*
 * Holds a question-and-answer entry as title and content strings.
 */
namespace MelroBex.Core.Models
{
    public class AppQuestionAnswer
    {
        public string title { get; set; }
        public string content { get; set; }
    }
}
