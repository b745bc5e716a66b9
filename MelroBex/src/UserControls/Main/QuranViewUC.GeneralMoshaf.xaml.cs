/*
 * Builds one page of a Quran edition into the flow document viewer, then passes a per-surah
 * summary of that page to LoadPageInfo. The edition's rewaya_id picks which ayah rows belong to
 * the page. Ayahs are collected into a text buffer while the surah stays the same. A change of
 * surah flushes the buffer into a centred paragraph. An ayah numbered 1 adds a title paragraph,
 * and for most surahs a basmala line, before its text.
 */
using MelroBex.Helpers;
using MelroBex.Sqlite.DataModel;
using MelroBex.Sqlite.Engine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Effects;
namespace MelroBex.UserControls.Main
{
    public partial class QuranViewUC : UserControl
    {
        public void LoadGeneralMoshaf(long pageNumber, long mushfeId)
        {

            if (pageNumber == 0) { return; }
            // With a base of 10, each line is 32 units high, body text is size 20 and surah titles
            // are size 24.
            int HeadfolenHight = 10;
            int HeadfolenHightLineSpacing = 22 + HeadfolenHight;
            int HeadfolenSize = 10 + HeadfolenHight;
            // An unknown edition returns before the document is replaced, so the previously
            // shown page stays visible.
            var masahefObj = sqliteDContext.masahef.Where(x => x.masahef_id == mushfeId).FirstOrDefault();
            if (masahefObj == null) { return; }

            // Rows are taken in the order the query returns them, and the grouping below depends
            // on that order.
            List<ayah> ayahsPage = sqliteDContext.ayah.Where(x => x.page_id == pageNumber && x.rewaya_id == masahefObj.rewaya_id).ToList();

            Paragraph paragraph = new();
            Paragraph p = new();
            // The old page is discarded here, so every block below goes into a new document.
            flowDocumentScrollViewer.Document = new FlowDocument();

            long startSora = 0;

            string ayahTexture = "";
            foreach (ayah aya in ayahsPage)
            {
                if (startSora == 0) { startSora = aya.surah_id; }
                // The first ayah seeds startSora, so it always takes this branch and never flushes
                // an empty buffer.
                if (startSora == aya.surah_id)
                {
                    ayahTexture += aya.uthmani_text;
                    ayahTexture += GetArabicNumber(aya.ayah_number.ToString());
                }
                else
                {
                    // The buffer still holds only the previous surah's text, so that text is
                    // written before any title for the new surah.
                    paragraph = new Paragraph();
                    paragraph.LineStackingStrategy = LineStackingStrategy.BlockLineHeight;
                    paragraph.LineHeight = HeadfolenHightLineSpacing;
                    paragraph.TextAlignment = TextAlignment.Center;
                    paragraph.Inlines.Add(new Run(ayahTexture) { FontFamily = GeneralSetting.HafsFont, FontSize = HeadfolenSize });
                    flowDocumentScrollViewer.Document.Blocks.Add(paragraph);
                    ayahTexture = "";
                    startSora = aya.surah_id;

                }
                if (aya.ayah_number == 1)
                {

                    // Assigning rather than appending resets the buffer, so the new surah's text
                    // starts after its title and basmala blocks.
                    ayahTexture = aya.uthmani_text;
                    ayahTexture += GetArabicNumber(aya.ayah_number.ToString());

                    ImageBrush brush = new ImageBrush();


                    Image image = new Image();
                    image.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/MelroBex;component/assets/SurahTitle-Light.png"));

                    image.Width = 320;
                    image.Height = 36;
                    // On pages 1 and 2 the title keeps its text but gets no image background.
                    if (pageNumber == 1 || pageNumber == 2)
                    {
                        image.Source = null;
                    }
                    brush.ImageSource = image.Source;
                    p = new Paragraph();
                    p.Background = brush;

                    // The title lookup result is used without a null check, so every surah_id on
                    // the page needs a surah row.
                    surah surahTitle = sqliteDContext.surah.Where(x => x.surah_id == aya.surah_id).FirstOrDefault();
                    p.Inlines.Add(new Run(surahTitle.title_uthmani.Replace("ﮌ", "")) { FontFamily = GeneralSetting.QuranTitlesFont, FontSize = HeadfolenSize + 4, FontWeight = FontWeights.ExtraBold });

                    p.LineStackingStrategy = LineStackingStrategy.BlockLineHeight;
                    p.LineHeight = HeadfolenHightLineSpacing;
                    p.TextAlignment = TextAlignment.Center;
                    p.Foreground = new SolidColorBrush(Colors.Black);
                    flowDocumentScrollViewer.Document.Blocks.Add(p);

                    // Surah ids 1 and 9 get a title but no separate basmala line.
                    if (surahTitle.surah_id != 9 && surahTitle.surah_id != 1)
                    {
                        p = new Paragraph();
                        p.LineStackingStrategy = LineStackingStrategy.BlockLineHeight;
                        p.LineHeight = HeadfolenHightLineSpacing;
                        p.TextAlignment = TextAlignment.Center;
                        p.Inlines.Add(new Run("بِسْمِ اللَّهِ الرَّحْمَنِ الرَّحِيمِ") { FontFamily = GeneralSetting.HafsFont, FontSize = HeadfolenSize });
                        flowDocumentScrollViewer.Document.Blocks.Add(p);
                    }
                }
            }

            paragraph.LineStackingStrategy = LineStackingStrategy.BlockLineHeight;
            paragraph.LineHeight = HeadfolenHightLineSpacing;
            paragraph.TextAlignment = TextAlignment.Center;
            // The text still buffered for the last surah is written here, because only a change of
            // surah flushes inside the loop.
            paragraph = new Paragraph();
            paragraph.Inlines.Add(new Run(ayahTexture) { FontFamily = GeneralSetting.HafsFont, FontSize = HeadfolenSize });
            flowDocumentScrollViewer.Document.Blocks.Add(paragraph);
            ayahTexture = "";

            paragraph.LineStackingStrategy = LineStackingStrategy.BlockLineHeight;
            paragraph.LineHeight = HeadfolenHightLineSpacing;
            paragraph.TextAlignment = TextAlignment.Center;
            paragraph.Inlines.Add(new Run(ayahTexture) { FontFamily = GeneralSetting.HafsFont, FontSize = HeadfolenSize });
            // The paragraph was already added just above, so this check keeps it from being added
            // a second time.
            if (!flowDocumentScrollViewer.Document.Blocks.Contains(paragraph))
            {
                flowDocumentScrollViewer.Document.Blocks.Add(paragraph);
            }

            if (ayahsPage.Count > 0)
            {
                // Holds one entry per surah, copied from the first ayah of that surah on the page.
                // For example, ayahs 2:280–286 followed by 3:1–3 give (2, 280) and (3, 1).
                List<ayah> ayahsPagesSummera = new();
                foreach (var ayaahh in ayahsPage)
                {
                    ayah temp = new()
                    {
                        ayah_number = ayaahh.ayah_number,
                        surah_id = ayaahh.surah_id
                    };

                    if (ayahsPagesSummera.Where(x => x.surah_id == ayaahh.surah_id).ToList().Count == 0)
                    {
                        // An ayah number of 0 is reported as 1, and entries with a surah_id of 0
                        // or less are skipped.
                        if (temp.ayah_number == 0) { temp.ayah_number = 1; }
                        if (temp.surah_id > 0)
                        {
                            ayahsPagesSummera.Add(temp);
                        }
                    }
                }
                LoadPageInfo(ayahsPagesSummera);
            }
        }
    }
}
