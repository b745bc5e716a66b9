// Stand-in for ControlzEx's Theme: a theme named "<BaseColorScheme>.<ColorScheme>" with its accent colour.
using System.Windows.Media;

namespace ControlzEx.Theming;

public class Theme
{
    public Theme(string name, string baseColorScheme, string colorScheme, Color primaryAccentColor)
    {
        Name = name;
        BaseColorScheme = baseColorScheme;
        ColorScheme = colorScheme;
        PrimaryAccentColor = primaryAccentColor;
    }

    public string Name { get; }
    public string BaseColorScheme { get; }
    public string ColorScheme { get; }
    public Color PrimaryAccentColor { get; }
}
