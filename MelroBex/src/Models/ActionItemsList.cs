/*
 * Plain row record for a list: a name plus a normal and a selected image path.
 */
namespace MelroBex.Models
{
    internal class ActionItemsList
    {
        public string Name { get; set; }
        public string ImagePath { get; set; }
        public string SelectedImagePath { get; set; }
    }
}
