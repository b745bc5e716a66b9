/*
 * Keeps the application-wide font choices for text pages, footnotes, comments, the tree view,
 * search results and general UI, and fills them with per-language defaults. DefaultFonts picks a
 * default method from the resource flow direction and App.AppSettings.LanguageId. Each default
 * method sets a font's name and size only when that font is installed, and it links several slots
 * to one shared FontModel. Every default method ends with AddFont, which upserts names and sizes
 * into the Settings table and saves once per setting.
 */
using MelroBex.Sqlite.DataModel;
using MelroBex.Sqlite.UserEngine;
using System.Windows.Media;

namespace MelroBex.Models
{
    public static class FontsApp
    {
        /// <summary>
        /// The default methods reassign several of these properties to the same FontModel instance,
        /// so afterwards a change to one slot's name or size shows in every slot sharing it.
        /// </summary>
        public static FontModel FontTextPage { get; set; } = new();
        public static FontModel FontFootNote { get; set; } = new();
        public static FontModel FontComment { get; set; } = new();
        public static FontModel FontTreeview { get; set; } = new();
        public static FontModel FontSearchResult { get; set; } = new();
        public static FontModel FontGeneral { get; set; } = new();


        /// <summary>
        /// A single context instance serves every AddSetting call for the life of the class.
        /// </summary>
        static readonly SqliteDContextServiceUser db = new SqliteDContextServiceUser();
        public static void DefaultFonts()
        {
            // The resource string is compared with the enum's name "RightToLeft"; any other value,
            // including a missing one, takes the English branch.
            if (MelroBex.Properties.Resources.FlowDirection == System.Windows.FlowDirection.RightToLeft.ToString())
            {
                // Ids "11", "2" and "15" choose the matching methods below; every other
                // right-to-left language id falls back to the Arabic defaults.
                if (App.AppSettings.LanguageId == "11")
                    FontTextPageDefaultUrdo();
                else if (App.AppSettings.LanguageId == "2")
                    FontTextPageDefaultPersion();
                else if (App.AppSettings.LanguageId == "15")
                    FontTextPageDefaultPashto();
                else
                    FontTextPageDefaultArabic();
            }
            else
            {
                FontTextPageDefaultEnglish();
            }
        }

        private static void FontTextPageDefaultArabic()
        {
            // When the font is not installed, the text page keeps its previous name and size, and
            // AddFont then stores those unchanged.
            var traditionalArabic = System.Windows.Media.Fonts.SystemFontFamilies.Where(x => x.Source == "Dubai Medium").FirstOrDefault();
            if (traditionalArabic != null)
            {
                FontTextPage.FontName = "Dubai Medium";
                FontTextPage.FontSize = 14;
            }
            // Footnote and search result slots become the same object as the text page font, not
            // copies.
            FontFootNote = FontSearchResult = FontTextPage;


            var geSSTwo = System.Windows.Media.Fonts.SystemFontFamilies.Where(x => x.Source == "GE SS Two").FirstOrDefault();
            if (geSSTwo is not null)
            {
                FontComment.FontName = "GE SS Two";
                FontComment.FontSize = 10;
            }
            FontGeneral = FontTreeview = FontComment;
            MelroBex.Models.FontsApp.AddFont();
        }

        private static void FontTextPageDefaultEnglish()
        {
            // These left-to-right defaults differ from the Arabic ones only in the text page font.
            var traditionalArabic = System.Windows.Media.Fonts.SystemFontFamilies.Where(x => x.Source == "Traditional Arabic").FirstOrDefault();
            if (traditionalArabic != null)
            {
                FontTextPage.FontName = "Traditional Arabic";
                FontTextPage.FontSize = 14;
            }
            FontFootNote = FontSearchResult = FontTextPage;


            var geSSTwo = System.Windows.Media.Fonts.SystemFontFamilies.Where(x => x.Source == "GE SS Two").FirstOrDefault();
            if (geSSTwo is not null)
            {
                FontComment.FontName = "GE SS Two";
                FontComment.FontSize = 10;
            }
            FontGeneral = FontTreeview = FontComment;
            MelroBex.Models.FontsApp.AddFont();
        }

        private static void FontTextPageDefaultPersion()
        {
            var iranSans = System.Windows.Media.Fonts.SystemFontFamilies.Where(x => x.Source == "IRANSansX").FirstOrDefault();
            if (iranSans != null)
            {
                FontTextPage.FontName = "IRANSansX";
                FontTextPage.FontSize = 14;
            }
            FontFootNote = FontSearchResult = FontTextPage;

            // The comment slot repeats the same installed-font check and, unlike the Arabic
            // defaults, uses size 14.
            var font = System.Windows.Media.Fonts.SystemFontFamilies.Where(x => x.Source == "IRANSansX").FirstOrDefault();
            if (font is not null)
            {
                FontComment.FontName = "IRANSansX";
                FontComment.FontSize = 14;
            }
            FontGeneral = FontTreeview = FontComment;
            MelroBex.Models.FontsApp.AddFont();
        }
        private static void FontTextPageDefaultPashto()
        {
            var Nazanin = System.Windows.Media.Fonts.SystemFontFamilies.Where(x => x.Source == "Bahij Nazanin").FirstOrDefault();
            if (Nazanin != null)
            {
                FontTextPage.FontName = "Bahij Nazanin";
                FontTextPage.FontSize = 14;
            }
            FontFootNote = FontSearchResult = FontTextPage;

            var font = System.Windows.Media.Fonts.SystemFontFamilies.Where(x => x.Source == "Bahij Nazanin").FirstOrDefault();
            if (font is not null)
            {
                FontComment.FontName = "Bahij Nazanin";
                FontComment.FontSize = 14;
            }

            FontGeneral = FontTreeview = FontComment;
            MelroBex.Models.FontsApp.AddFont();
        }
        private static void FontTextPageDefaultUrdo()
        {
            // This method looks fonts up by their GDI+ family names through System.Drawing rather
            // than WPF's SystemFontFamilies, and it also sets FontFamily objects, which the other
            // defaults leave alone.
            var nafeesQuranFontFamily = System.Drawing.FontFamily.Families
                .Where(x => x.Name == "Mehr Nastaliq Web").FirstOrDefault();

            if (nafeesQuranFontFamily != null)
            {
                FontTextPage.FontName = "Mehr Nastaliq Web";
                FontTextPage.FontSize = 18;
                FontTextPage.FontFamily = new FontFamily(nafeesQuranFontFamily.Name);
            }
            else
                FontTextPage.FontSize = 18;

            // These assignments change whatever objects the slots currently hold, so if an earlier
            // default call made the slots share one object, that shared object changes.
            FontSearchResult.FontSize = FontFootNote.FontSize = 18;

            FontSearchResult.FontName = FontFootNote.FontName = FontTextPage.FontName;
            // A null font name falls back to the system message font family, because a FontFamily
            // cannot be built from null.
            FontSearchResult.FontFamily = FontFootNote.FontFamily = FontTextPage.FontName is null ? System.Windows.SystemFonts.MessageFontFamily : new FontFamily(FontTextPage.FontName);


            nafeesQuranFontFamily = System.Drawing.FontFamily.Families
            .Where(x => x.Name == "Nafees_Quran").FirstOrDefault();

            if (nafeesQuranFontFamily != null)
            {
                FontGeneral.FontName = "Nafees_Quran";
                FontGeneral.FontSize = 14;
                FontGeneral.FontFamily = new FontFamily(nafeesQuranFontFamily.Name);
            }
            else
                FontComment.FontSize = 14;

            // Whichever branch ran above, the tree view, general and comment slots end with size
            // 14 and the text page's font name and family.
            FontTreeview.FontSize = FontGeneral.FontSize = FontComment.FontSize = 14;
            FontTreeview.FontName = FontGeneral.FontName = FontComment.FontName = FontTextPage.FontName;
            FontTreeview.FontFamily = FontGeneral.FontFamily = FontComment.FontFamily = FontTextPage.FontName is null ? System.Windows.SystemFonts.MessageFontFamily : new FontFamily(FontTextPage.FontName);
            FontsApp.AddFont();
        }
        private static void AddFont()
        {
            // All six entries are stored under one type per language name, such as "font_ar", so
            // each language keeps its own saved fonts; footnote, tree view and search result fonts
            // are not written.
            MelroBex.Models.FontsApp.AddSetting("FontTextPage", FontTextPage.FontName, $"font_{App.AppSettings.LanguageName}");
            MelroBex.Models.FontsApp.AddSetting("FontSizeTextPage", FontTextPage.FontSize.ToString(), $"font_{App.AppSettings.LanguageName}");

            MelroBex.Models.FontsApp.AddSetting("FontComment", FontComment.FontName, $"font_{App.AppSettings.LanguageName}");
            MelroBex.Models.FontsApp.AddSetting("FontSizeComment", FontComment.FontSize.ToString(), $"font_{App.AppSettings.LanguageName}");

            MelroBex.Models.FontsApp.AddSetting("FontGeneral", FontGeneral.FontName, $"font_{App.AppSettings.LanguageName}");
            MelroBex.Models.FontsApp.AddSetting("FontSizeGeneral", FontGeneral.FontSize.ToString(), $"font_{App.AppSettings.LanguageName}");
        }
        private static void AddSetting(string name, string value, string type)
        {
            // Looks up a row by setting name and type; a match is updated in place, otherwise a
            // new row is added, and each call saves at once.
            var dbSetting = db.Settings.Where(x => x.setting_name == name && x.type == type).FirstOrDefault();
            if (dbSetting is null)
                db.Settings.Add(new settings() { setting_name = name, setting_value = value, type = type });
            else
            {
                dbSetting.setting_value = value;
                db.Settings.Update(dbSetting);
            }
            db.SaveChanges();
        }

    }
}
