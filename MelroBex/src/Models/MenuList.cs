/*
 * Plain menu entry with an image, a name, a tag and a subtext, all held as strings.
 */
namespace MelroBex.Models
{
    internal class MenuList
    {
        public string MenuImg { get; set; }
        public string MenuName { get; set; }
        public string MenuTag { get; set; }
        public string MenuSubText { get; set; }
    }
}
