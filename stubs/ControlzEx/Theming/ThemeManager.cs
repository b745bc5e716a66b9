// Stand-in for ControlzEx's ThemeManager: keeps the known themes and the one applied to the application,
// which DetectTheme gives back (null before any ChangeTheme), and puts the applied base scheme's background
// and foreground brushes into the application's resources (read by the MetroWindow stand-in's style).
using System.Windows;
using System.Windows.Media;

namespace ControlzEx.Theming;

public class ThemeManager
{
    public static ThemeManager Current { get; } = new();

    readonly List<Theme> _themes = new();
    Theme _applied;

    public Theme AddTheme(Theme theme)
    {
        _themes.Add(theme);
        return theme;
    }

    // A name not added before is read as "<BaseColorScheme>.<ColorScheme>", the colour scheme being a colour name.
    public void ChangeTheme(Application app, string themeName)
    {
        var theme = _themes.FirstOrDefault(t => t.Name == themeName);
        if (theme == null)
        {
            var parts = themeName.Split('.');
            theme = AddTheme(new Theme(themeName, parts[0], parts[1], (Color)ColorConverter.ConvertFromString(parts[1])));
        }
        ChangeTheme(app, theme);
    }

    public void ChangeTheme(Application app, Theme theme)
    {
        _applied = theme;
        var dark = theme.BaseColorScheme == "Dark";
        app.Resources["MahApps.Brushes.ThemeBackground"] = dark ? new SolidColorBrush(Color.FromRgb(0x25, 0x25, 0x25)) : Brushes.White;
        app.Resources["MahApps.Brushes.ThemeForeground"] = dark ? Brushes.White : Brushes.Black;
    }

    public Theme DetectTheme(Application app) => _applied;
}
