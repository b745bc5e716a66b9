// Stand-in for MaterialDesignThemes.Wpf's theme types: ITheme (the palette colours PaletteHelper reads and
// writes), ColorPair, and the light/dark base themes whose paper, body and selection colours SetBaseTheme
// copies into a theme.
using System.Windows.Media;

namespace MaterialDesignThemes.Wpf;

public interface ITheme
{
    ColorPair PrimaryLight { get; set; }
    ColorPair PrimaryMid { get; set; }
    ColorPair PrimaryDark { get; set; }
    ColorPair SecondaryLight { get; set; }
    ColorPair SecondaryMid { get; set; }
    ColorPair SecondaryDark { get; set; }
    Color SnackbarBackground { get; set; }
    Color Background { get; set; }
    Color BodyLight { get; set; }
    Color Selection { get; set; }
}

public class Theme : ITheme
{
    public ColorPair PrimaryLight { get; set; }
    public ColorPair PrimaryMid { get; set; }
    public ColorPair PrimaryDark { get; set; }
    public ColorPair SecondaryLight { get; set; }
    public ColorPair SecondaryMid { get; set; }
    public ColorPair SecondaryDark { get; set; }
    public Color SnackbarBackground { get; set; }
    public Color Background { get; set; }
    public Color BodyLight { get; set; }
    public Color Selection { get; set; }
}

public class ColorPair
{
    public ColorPair(Color color, Color foreground)
    {
        Color = color;
        ForegroundColor = foreground;
    }

    public Color Color { get; }
    public Color ForegroundColor { get; }
}

public interface IBaseTheme
{
    Color Background { get; }
    Color BodyLight { get; }
    Color Selection { get; }
}

public class MaterialDesignLightTheme : IBaseTheme
{
    public Color Background => Colors.White;
    public Color BodyLight => Colors.Gray;
    public Color Selection => Colors.LightGray;
}

public class MaterialDesignDarkTheme : IBaseTheme
{
    public Color Background => Color.FromRgb(0x30, 0x30, 0x30);
    public Color BodyLight => Colors.LightGray;
    public Color Selection => Colors.DimGray;
}

public static class ThemeExtensions
{
    /// <summary>
    /// Copies only these three colours. MaterialDesignThemes' SetBaseTheme also sets the base
    /// theme's other colours, such as paper and validation error, which this ITheme does not have.
    /// </summary>
    public static void SetBaseTheme(this ITheme theme, IBaseTheme baseTheme)
    {
        theme.Background = baseTheme.Background;
        theme.BodyLight = baseTheme.BodyLight;
        theme.Selection = baseTheme.Selection;
    }
}
