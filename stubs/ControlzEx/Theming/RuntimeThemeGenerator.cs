// Stand-in for ControlzEx's RuntimeThemeGenerator: makes a theme from a base colour scheme and an accent colour.
using System.Windows.Media;

namespace ControlzEx.Theming;

public class RuntimeThemeGenerator
{
    public static RuntimeThemeGenerator Current { get; } = new();

    public Theme GenerateRuntimeTheme(string baseColorScheme, Color accentColor) =>
        new($"{baseColorScheme}.{accentColor}", baseColorScheme, accentColor.ToString(), accentColor);
}
