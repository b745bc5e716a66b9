/*
 * Plain font description: a name, a size, a system-font flag and the WPF FontFamily to apply.
 */
using System.Windows.Media;

namespace MelroBex.Models
{
    public class FontModel
    {
        public string FontName { get; set; }
        
        public double FontSize { get; set; }
        
        public bool IsSystemFont { get; set; }

        public FontFamily FontFamily { get; set; }

    }
    
}
