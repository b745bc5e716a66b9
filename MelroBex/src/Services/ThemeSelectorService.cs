/*
 * Switches the WPF app between light and dark themes through ControlzEx's ThemeManager, and builds
 * Material Design palettes. The chosen AppTheme name is stored in
 * Application.Current.Properties["Theme"]. SetTheme(AppTheme?) reads it when no theme is given,
 * and GetCurrentTheme reads it back. The constructor hooks Windows color and visual-style changes
 * so the theme is applied again. SetTheme(string, bool) picks a named swatch or the built-in gray
 * and gold one and maps its hues onto the palette. It then updates the stored light or dark theme,
 * and finally generates and applies a runtime ThemeManager theme from the swatch's exemplar color.
 */
using ControlzEx.Theming;
using MaterialDesignColors;
using MaterialDesignThemes.Wpf;
using System;
using System.Windows;
using System.Windows.Media;
using System.Collections.Generic;
using Microsoft.Win32;
using MelroBex.Contracts.Services;
using MelroBex.Models;
using System.Linq;
using System.Windows.Threading;

namespace MelroBex.Services
{
    // For more information on enabling Windows themes in your app see:
    // https://msdn.microsoft.com/en-us/library/windows/desktop/mt294304.aspx
    public class ThemeSelectorService : IThemeSelectorService
    {
        private bool IsHighContrastActive => SystemParameters.HighContrast;

        public ThemeSelectorService()
        {
            // SystemEvents is static, so this subscription keeps the service instance referenced
            // for as long as the handler stays attached.
            SystemEvents.UserPreferenceChanging += OnUserPreferenceChanging;
        }

        /// <summary>
        /// Returns true only when a theme was applied. It returns false when high contrast leaves
        /// no theme, or when the detected theme's name already equals the requested one.
        /// </summary>
        public bool SetTheme(AppTheme? theme = null)
        {
            // With high contrast on and no theme given, theme stays null and nothing is changed.
            if (!IsHighContrastActive && theme == null)
            {

                if (Application.Current.Properties.Contains("Theme"))
                {
                    string themeName = Application.Current.Properties["Theme"].ToString()!;
                    // Enum.Parse throws if the stored text is not an AppTheme member name.
                    theme = (AppTheme)Enum.Parse(typeof(AppTheme), themeName);

                }
                else
                {
                    theme = AppTheme.Light;
                }

            }
            if (theme == null)
            {
                return false;
            }

            var isTheme = ThemeManager.Current.DetectTheme(System.Windows.Application.Current);
            if (isTheme == null || isTheme.Name != theme.ToString())
            {
                // Applies the ControlzEx theme named "<theme>.Green", for example "Dark.Green",
                // and records the bare name so that later calls without an argument reuse it.
                ThemeManager.Current.ChangeTheme(Application.Current, $"{theme}.Green");
                Application.Current.Properties["Theme"] = theme.ToString();
                return true;
            }


            return false;
        }
        public AppTheme GetCurrentTheme()
        {
            AppTheme currentTheme;
            // A missing key gives null here, and TryParse then leaves the enum's zero value, which
            // is what gets returned when no theme was ever stored.
            System.Enum.TryParse(Application.Current.Properties["Theme"]?.ToString(), out currentTheme);
            return currentTheme;
        }
        private void OnUserPreferenceChanging(object sender, UserPreferenceChangingEventArgs e)
        {
            // Only color and visual-style changes trigger a reapply. No theme is passed, so the
            // stored theme, or Light, is used.
            if (e.Category == UserPreferenceCategory.Color || e.Category == UserPreferenceCategory.VisualStyle)
            {
                SetTheme();
            }
        }

        /// <summary>
        /// Builds a fixed swatch named "mekkahcolor" with ten gray primary hues from light to dark
        /// and four gold accent hues. The first four primary hues use black text and the rest use
        /// white. SetTheme indexes primary hues 0 to 9 and accent hues 0, 2 and 3, so these counts
        /// must be kept.
        /// </summary>
        MaterialDesignColors.Swatch MainTheam()
        {

            var listPrimaryHue = new List<Hue>()
            {
                 new Hue("Primary100",(Color)ColorConverter.ConvertFromString("#d1d0ca")!,(Color)ColorConverter.ConvertFromString("#000000")!),
                 new Hue("Primary200",(Color)ColorConverter.ConvertFromString("#bbbbbb"),(Color)ColorConverter.ConvertFromString("#000000")!),
                 new Hue("Primary300",(Color)ColorConverter.ConvertFromString("#aaaaaa"),(Color)ColorConverter.ConvertFromString("#000000")!),
                 new Hue("Primary400",(Color)ColorConverter.ConvertFromString("#999999"),(Color)ColorConverter.ConvertFromString("#000000")!),
                 new Hue("Primary50",(Color)ColorConverter.ConvertFromString("#888888"),(Color)ColorConverter.ConvertFromString("#ffffff")!),
                 new Hue("Primary500",(Color)ColorConverter.ConvertFromString("#666666"),(Color)ColorConverter.ConvertFromString("#ffffff")!),
                 new Hue("Primary600",(Color)ColorConverter.ConvertFromString("#555555"),(Color)ColorConverter.ConvertFromString("#ffffff")!),
                 new Hue("Primary700",(Color)ColorConverter.ConvertFromString("#505050"),(Color)ColorConverter.ConvertFromString("#ffffff")!),
                 new Hue("Primary800",(Color)ColorConverter.ConvertFromString("#444444"),(Color)ColorConverter.ConvertFromString("#ffffff")!),
                 new Hue("Primary900",(Color)ColorConverter.ConvertFromString("#333333"),(Color)ColorConverter.ConvertFromString("#ffffff")!)
            };


            // The swatch is built with an empty accent list, and the object initializer then adds
            // the four accent hues to that list.
            var swatch = new Swatch(
                "mekkahcolor",
            listPrimaryHue, new List<Hue>())
            {
                AccentHues =
                {
                    new Hue("Accent100",(Color)ColorConverter.ConvertFromString("#fff2cc"),(Color)ColorConverter.ConvertFromString("#000000")!),
                    new Hue("Accent200",(Color)ColorConverter.ConvertFromString("#ffe599"),(Color)ColorConverter.ConvertFromString("#000000")!),
                    new Hue("Accent400",(Color)ColorConverter.ConvertFromString("#bda43b"),(Color)ColorConverter.ConvertFromString("#ffffff")!),
                    new Hue("Accent700",(Color)ColorConverter.ConvertFromString("#bfa22a"),(Color)ColorConverter.ConvertFromString("#ffffff")!),
                }
            };

            return swatch;
        }
        public void SetTheme(string colorName, bool isDark)
        {
            var paletteHelper = new PaletteHelper();
            var swatchesProvider = new SwatchesProvider();

            // The name is matched exactly against Material Design's built-in swatches. Any unknown
            // name falls back to MainTheam.
            var color = swatchesProvider.Swatches.FirstOrDefault(a => a.Name == colorName);

            if (color == null)
            {
                color = MainTheam();
            }
            var theme = paletteHelper.GetTheme();
            if (isDark is false)
            {
                theme.SetBaseTheme(new MaterialDesignLightTheme());
            }
            else
            {
                theme.SetBaseTheme(new MaterialDesignDarkTheme());
            }

            // Indexes 0 and 9 assume the swatch has at least ten primary hues, as the fallback
            // swatch has.
            theme.PrimaryLight = new ColorPair(color.PrimaryHues[0].Color, color.PrimaryHues[0].Foreground);
            theme.PrimaryMid = new ColorPair(color.ExemplarHue.Color, color.ExemplarHue.Foreground);
            theme.PrimaryDark = new ColorPair(color.PrimaryHues[9].Color, color.PrimaryHues[9].Foreground);
            theme.SnackbarBackground = color.PrimaryHues[9].Color;
            theme.Background = color.ExemplarHue.Color;
            theme.BodyLight = color.PrimaryHues[0].Color;

            // The accented branch reads accent hues 0, 2 and 3, so it needs at least four of them.
            // Otherwise primary hues 1, 5 and 9 fill the secondary colors, and PrimaryLight moves
            // to primary hue 2.
            if (color.IsAccented)
            {
                theme.SecondaryLight = new ColorPair(color.AccentHues[0].Color, color.AccentHues[0].Foreground);
                theme.SecondaryMid = new ColorPair(color.AccentHues[2].Color, color.AccentHues[2].Foreground);
                theme.SecondaryDark = new ColorPair(color.AccentHues[3].Color, color.AccentHues[3].Foreground);
            }
            else
            {
                theme.SecondaryLight = new ColorPair(color.PrimaryHues[1].Color, color.PrimaryHues[1].Foreground);
                theme.SecondaryMid = new ColorPair(color.PrimaryHues[5].Color, color.PrimaryHues[5].Foreground);
                theme.SecondaryDark = new ColorPair(color.PrimaryHues[9].Color, color.PrimaryHues[9].Foreground);
                theme.PrimaryLight = new ColorPair(color.PrimaryHues[2].Color, color.PrimaryHues[2].Foreground);
            }
            // Runs only when the caller asked for this name; a fallback caused by an unknown name
            // does not enter this block. Selection copies SecondaryDark as it was set above,
            // before the secondary colors are reset to accent hues 0, 2 and 3 and PrimaryMid moves
            // to primary hue 7.
            if (colorName == "mekkahcolor")
            {
                theme.Selection = theme.SecondaryDark.Color;
                theme.SecondaryLight = new ColorPair(color.AccentHues[0].Color, color.AccentHues[0].Foreground);
                theme.SecondaryMid = new ColorPair(color.AccentHues[2].Color, color.AccentHues[2].Foreground);
                theme.SecondaryDark = new ColorPair(color.AccentHues[3].Color, color.AccentHues[3].Foreground);
                theme.PrimaryMid = new ColorPair(color.PrimaryHues[7].Color, color.PrimaryHues[7].Foreground);
            }
            // Stores the light or dark choice through the ThemeManager overload. That overload
            // changes nothing if the detected theme name already matches.
            if (isDark)
            {
                SetTheme(AppTheme.Dark);
            }
            else
            {
                SetTheme(AppTheme.Light);
            }

            // The Material Design palette is applied before detection, so the detected base color
            // scheme reflects the light or dark theme chosen above.
            paletteHelper.SetTheme(theme);
            var themeMah = ThemeManager.Current.DetectTheme(System.Windows.Application.Current);

           Application.Current.Dispatcher.Invoke(() => {
               
               // Invoke runs synchronously on the UI thread. It generates a runtime theme from the
               // detected base scheme and the swatch's exemplar color, registers it with AddTheme,
               // and then applies it.
               ThemeManager.Current.ChangeTheme(Application.Current, ThemeManager.Current.AddTheme(RuntimeThemeGenerator.Current.GenerateRuntimeTheme(themeMah.BaseColorScheme, color.ExemplarHue.Color)));

            }
                );
        }




    }
}
