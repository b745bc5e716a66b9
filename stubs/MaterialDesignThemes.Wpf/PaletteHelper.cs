// Stand-in for MaterialDesignThemes.Wpf's PaletteHelper: the theme's colours are the application's
// brushes (keys as in Themes/MaterialDesignTheme.Defaults.xaml); GetTheme reads them (a missing one gives
// a plain default colour), SetTheme replaces them, so DynamicResource users follow.
using System.Windows;
using System.Windows.Media;

namespace MaterialDesignThemes.Wpf;

public class PaletteHelper
{
    public ITheme GetTheme() => new Theme
    {
        PrimaryLight = ReadPair("PrimaryHueLight"),
        PrimaryMid = ReadPair("PrimaryHueMid"),
        PrimaryDark = ReadPair("PrimaryHueDark"),
        SecondaryLight = ReadPair("SecondaryHueLight"),
        SecondaryMid = ReadPair("SecondaryHueMid"),
        SecondaryDark = ReadPair("SecondaryHueDark"),
        SnackbarBackground = Read("MaterialDesignSnackbarBackground", Colors.DimGray),
        Background = Read("MaterialDesignPaper", Colors.White),
        BodyLight = Read("MaterialDesignBodyLight", Colors.Gray),
        Selection = Read("MaterialDesignSelection", Colors.LightGray),
    };

    public void SetTheme(ITheme theme)
    {
        WritePair("PrimaryHueLight", theme.PrimaryLight);
        WritePair("PrimaryHueMid", theme.PrimaryMid);
        WritePair("PrimaryHueDark", theme.PrimaryDark);
        WritePair("SecondaryHueLight", theme.SecondaryLight);
        WritePair("SecondaryHueMid", theme.SecondaryMid);
        WritePair("SecondaryHueDark", theme.SecondaryDark);
        Write("MaterialDesignSnackbarBackground", theme.SnackbarBackground);
        Write("MaterialDesignPaper", theme.Background);
        Write("MaterialDesignBodyLight", theme.BodyLight);
        Write("MaterialDesignSelection", theme.Selection);
    }

    static ColorPair ReadPair(string key) =>
        new(Read(key + "Brush", Colors.Gray), Read(key + "ForegroundBrush", Colors.White));

    static Color Read(string key, Color fallback) =>
        (Application.Current?.TryFindResource(key) as SolidColorBrush)?.Color ?? fallback;

    static void WritePair(string key, ColorPair pair)
    {
        Write(key + "Brush", pair.Color);
        Write(key + "ForegroundBrush", pair.ForegroundColor);
    }

    static void Write(string key, Color color)
    {
        // With no Application.Current this stub writes nothing, and GetTheme gives the fallback
        // colours. MaterialDesignThemes' PaletteHelper throws InvalidOperationException in both
        // cases.
        if (Application.Current != null)
            Application.Current.Resources[key] = new SolidColorBrush(color);
    }
}
