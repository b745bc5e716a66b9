/*
 * Plain row record for a category list with a name, a number and a text note, all strings.
 */
namespace MelroBex.Models
{
    internal class CategoriesList
    {
        public string Name { get; set; }
        public string Number { get; set; }
        public string TextNote { get; set; }
    }
}
