/*
 * Holds application-wide fonts, loaded from embedded pack resources, and the current user in
 * static properties, so every caller shares the same values without creating an instance.
 */
using MelroBex.Models;
using MelroBex.Sqlite.DataModel;
using System;
using System.Windows.Media;

namespace MelroBex.Helpers
{
    public class GeneralSetting
    {
        public GeneralSetting()
        {
        }

        /// <summary>
        /// خط أسماء السور
        /// </summary>
        public static FontFamily QuranTitlesFont { get; set; } = new FontFamily(new Uri("pack://application:,,,/MelroBex;component/Styles/Fonts/ar/"),
                  "./#QuranTitles");

        /// <summary>
        /// الخط العادي
        /// </summary>
        public static FontFamily FrutigerArabic { get; set; } = new FontFamily(new Uri("pack://application:,,,/MelroBex;component/Styles/Fonts/ar/"),
                  "./#Frutiger LT Arabic 45 Light");
        /// <summary>
        /// This font is loaded from the v3 font folder instead of the ar folder.
        /// </summary>
        public static FontFamily NewMadina3HafsFont { get; set; } = new FontFamily(new Uri("pack://application:,,,/MelroBex;component/Styles/Fonts/v3/"),
                  "./#QCF4_QBSML");
        /// <summary>
        /// Its Source is written into the .g-aya font-family in FlowDocumenPageText, so reassigning
        /// it changes verse text on the next page render.
        /// </summary>
        public static FontFamily HafsFont { get; set; } = new FontFamily(new Uri("pack://application:,,,/MelroBex;component/Styles/Fonts/ar/"),
                  "./#KFGQPC Uthmanic Script Hafs Ex1 Regular");
        /// <summary>
        /// This pack URI names no assembly, so it resolves against the application's own resources.
        /// </summary>
        public static FontFamily KTraditionalNaskh { get; set; } = new FontFamily(new Uri("pack://application:,,,/Styles/Fonts/ar/"),
                  "./#KTraditional Naskh");
        public static FontFamily CTraditionalArabic { get; set; } = new FontFamily(new Uri("pack://application:,,,/MelroBex;component/Styles/Fonts/ar/"),
                  "./#CTraditional Arabic");
        public static FontFamily DubaiFont { get; set; } = new FontFamily(new Uri("pack://application:,,,/MelroBex;component/Styles/Fonts/ar/"),
                  "./#Dubai Light");

        /// <summary>
        /// Starts as an empty user_info rather than null, so readers can use it before any login
        /// data is assigned.
        /// </summary>
        public static user_info User { get; set; } = new user_info();
    }
}
