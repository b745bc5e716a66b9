/*
 * Renders one page of the old Madina mushaf into the control's flow document viewer, as part of
 * the partial QuranViewUC class. LoadOldMadinaMoshaf walks the page's ayah_madina rows in the
 * order the query returns them and builds a single Paragraph from them. Type 0 rows become surah
 * title banners, type 4 rows become a fixed glyph line, and type 1 rows become verse text in a
 * per-page glyph font, split at each change of line_number. Ayah-number markers, and the user's
 * favorites, notes and saves, are placed as each ayah ends. The first ayah of each surah on the
 * page is then passed to LoadPageInfo.
 */
using MahApps.Metro.Controls;
using MelroBex.Helpers;
using MelroBex.Sqlite.DataModel;
using MelroBex.Sqlite.Engine;
using MelroBex.Sqlite.UserEngine;
using MelroBex.Views;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Runtime;
using System.Runtime.Serialization.Json;
using System.Security.Policy;
using System.Windows;
using System.Windows.Annotations;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Xps.Packaging;
using System.Xml.Linq;

namespace MelroBex.UserControls.Main;

/// <summary>
/// Interaction logic for QuranViewUC.xaml
/// </summary>
public partial class QuranViewUC : UserControl, INotifyPropertyChanged
{
   
    /// <summary>
    /// pageNumber selects both the rows and the glyph font, and moshafId filters only the
    /// ayah_madina query. The other filters read App.QuranSetting.MoshafID and RewayID instead.
    /// </summary>
    private void LoadOldMadinaMoshaf(long pageNumber, long moshafId)
    {
        // Page 0 returns before any size or content changes. Any other value still resizes the
        // viewer and runs every query, even if it has no rows.
        if (pageNumber == 0) return;
        flowDocumentScrollViewer.Width = App.QuranSetting.Width;
        flowDocumentScrollViewer.Height = App.QuranSetting.Hight;

        // Pages 1 and 2 use tighter lines. With Hight 900, pages 1 and 2 give (int)(900/18.5) =
        // 48, and other pages give (int)(900/15.5) = 58.
        int lineHeight = pageNumber == 1 || pageNumber == 2 ? (int)(App.QuranSetting.Hight / 18.5) : (int)(App.QuranSetting.Hight / 15.5);
        // With Width 600, pages 1 and 2 get (int)(600/17.5) = 34, and other pages get
        // (int)(600/18) = 33.
        int fontSize = pageNumber == 1 || pageNumber == 2 ? (int)(App.QuranSetting.Width / 17.5) : (int)(App.QuranSetting.Width / 18);
        // All four header texts share one size. With Width 600 it is (int)(600/20) - 4 = 26.
        txtPageNumber.FontSize = txtHizb.FontSize = (int)(App.QuranSetting.Width / 20) - 4;
        txtPart.FontSize = txtSurah.FontSize = txtPageNumber.FontSize;

        #region tafsir_type
        // Marks are read once per page for the current reading. These lists shrink as marks are
        // emitted, so each row can be placed at most once.
        var favLst = new SqliteDContextServiceUser().user_favorites.Where(x => x.favorite_page_id == pageNumber && x.Rawaya_id == App.QuranSetting.RewayID).ToList();
        var notesLnt = new SqliteDContextServiceUser().user_notes.Where(x => x.notes_page_id == pageNumber && x.Rawaya_id == App.QuranSetting.RewayID).ToList();
        var savesLst = new SqliteDContextServiceUser().user_saves.Where(x => x.save_page_id == pageNumber && x.Rawaya_id == App.QuranSetting.RewayID).ToList();
        // Any user_fasil row for this page under the configured moshaf checks the button. The
        // reading is not part of this filter.
        if (new SqliteDContextServiceUser().user_fasil.Where(x => x.page_id == pageNumber && x.mashaf_id == App.QuranSetting.MoshafID).FirstOrDefault() != null)
        {
            RdbtnMuMarkOnPage.IsChecked = true;
        }
        else
        {
            RdbtnMuMarkOnPage.IsChecked = false;
        }
        #endregion

        #region TextStyle
        // The page number is zero-padded to three digits to pick one font per page. Page 7 gives
        // .#QCF_P007, 45 gives .#QCF_P045, and 312 gives .#QCF_P312.
        var fonte = ".#QCF_P001";
        if (pageNumber < 10)
        {
            fonte = ".#QCF_P00" + pageNumber;
        }
        else if (pageNumber < 100)
        {
            fonte = ".#QCF_P0" + pageNumber;
        }
        else
            fonte = ".#QCF_P" + pageNumber;

        FontFamily tafsirFontFamily = new FontFamily(new Uri("pack://application:,,,/MelroBex;component/Styles/Fonts/ar/OldMadina/"), fonte);
        #endregion

        Paragraph paragraphAyah = new Paragraph();
        var ayahDataLst = sqliteDContext.ayah_madina.Where(a => a.page_id == pageNumber && a.Masahef_id == moshafId).ToList();

        // Holds the text on the current output line. Non-empty means a separator is needed before
        // the next line, and after the loop it decides whether the paragraph is added at all.
        string line = "";
        // Both start at 0. The first row whose ayah_number is not 0 therefore enters the
        // ayah-change branch while the mark lists are still empty.
        long lineNumber = 0;
        long ayahNumber = 0;
        // Marks matched to the ayah now being laid out. Each list is set to null once emitted and
        // rebuilt at the next ayah change.
        List<user_favorites> favDatas = new List<user_favorites>();
        List<user_notes> noteDatas = new List<user_notes>();
        List<user_saves> saveDatas = new List<user_saves>();

        // One brush, backed by the marker image, is shared by every ayah-number grid on the page.
        ImageBrush ayahNoBgBrush = new ImageBrush();
        Image ayahNoBgImg = new Image();
        ayahNoBgImg.Source = new BitmapImage(new Uri("pack://application:,,,/MelroBex;component/assets/New/ayahNumber.png"));
        ayahNoBgBrush.ImageSource = ayahNoBgImg.Source;

        foreach (var item in ayahDataLst)
        {
            // Runs once per new ayah_number, before the row's own content is added. It closes the
            // previous ayah.
            if (ayahNumber != item.ayah_number)
            {

                #region ayah number
                // A marker is placed here only when the new ayah starts with a verse-text row. A
                // title row starting a surah skips this part.
                if (item.Type == 1)
                {
                    // If the last inline is a Grid or the paragraph is empty, the cast yields null
                    // and no marker is added.
                    Run lastran = paragraphAyah.Inlines.LastOrDefault() as Run;
                    if (lastran != null)
                    {
                        if (!String.IsNullOrEmpty(lastran.Text))
                        {
                            var dc = lastran.DataContext;
                            var ft = lastran.FontFamily;
                            var fSize = lastran.FontSize;
                            var tx = "";
                            // tx always ends up as the last character of the previous run, for
                            // example "c" from "abc".
                            if (lastran.Text.Length == 1)
                            {
                                tx = lastran.Text;
                            }
                            else
                                tx = lastran.Text.Remove(0, lastran.Text.Length - 1);
                            // The previous ayah's text loses its final character. The marker grid
                            // below takes its place.
                            lastran.Text = lastran.Text.Remove(lastran.Text.Length - 1);

                            #region  ayah number
                            Grid grid = new Grid();
                            grid.Background = ayahNoBgBrush;
                            if (item.page_id == 1 || item.page_id == 2) grid.Margin = new Thickness(0, 0, 4, -10);
                            else grid.Margin = new Thickness(0, 0, 4, -10);

                            grid.MinWidth = 25;
                            // With the example sizes this is 48/1.1 ≈ 43.6 on pages 1 and 2, and
                            // 58/1.4 ≈ 41.4 on other pages.
                            grid.Height = item.page_id == 1 || item.page_id == 2 ? lineHeight / 1.1 : lineHeight / 1.4;
                            grid.Tag = "number";

                            if (item.page_id == 1 || item.page_id == 2)
                            {
                                // The label is item.ayah_number - 1, the ayah that just ended, so
                                // entering ayah 5 labels 4. -lineHeight / 5 is integer division:
                                // 48 gives -9.
                                grid.Children.Add(new TextBlock()
                                {
                                    Text = GetArabicNumber((item.ayah_number - 1).ToString()),
                                    FontFamily = GeneralSetting.KTraditionalNaskh,
                                    FlowDirection = FlowDirection.LeftToRight,
                                    FontSize = 10,
                                    Margin = new Thickness(0, -lineHeight / 5, 0, 0),
                                    DataContext = dc,
                                    Tag = "number"
                                });
                            }
                            else
                            {
                                // On ordinary pages the offset is -lineHeight / 3 in integer
                                // division, so 58 gives -19. Horizontal padding widens the label.
                                grid.Children.Add(new TextBlock()
                                {
                                    Text = GetArabicNumber((item.ayah_number - 1).ToString()),
                                    FontFamily = GeneralSetting.KTraditionalNaskh,
                                    FlowDirection = FlowDirection.LeftToRight,
                                    FontSize = 10,
                                    Margin = new Thickness(0, -lineHeight / 3, 0, 0),
                                    Padding =new Thickness(4,0,4,0),
                                    DataContext = dc,
                                    Tag = "number"
                                });
                            }
                            // When the new ayah is 1, a new surah has begun, so no marker grid is
                            // placed. Only the split-off character is put back, just below.
                            if (item.ayah_number != 1) paragraphAyah.Inlines.Add(grid);
                            #endregion
                            // At ayah 1 no marker is added, and the removed character is restored
                            // as its own run with the old font, size and DataContext.
                            if (item.ayah_number == 1) paragraphAyah.Inlines.Add(new Run(tx) { FontFamily = ft, FlowDirection = FlowDirection.LeftToRight, FontSize = fSize, DataContext = dc, Tag = "number" });
                        }

                    }
                }
                #endregion
                // Marks collected for the previous ayah are emitted here, once, using the first
                // entry of each kind. The list is then set to null until it is rebuilt for the new ayah.
                if (favDatas != null && favDatas.Count > 0)
                {
                    // Only the first entry of each kind is rendered, with the new ayah's row
                    // passed in. Every collected entry is still removed from the page list.
                    paragraphAyah.Inlines.Add(AddFavorit(item, favDatas[0]));
                    foreach (var f in favDatas) { favLst.Remove(f); }
                    favDatas = null;
                }
                if (noteDatas != null && noteDatas.Count > 0)
                {
                    paragraphAyah.Inlines.Add(AddNote(item, noteDatas[0]));
                    foreach (var n in noteDatas) { notesLnt.Remove(n); }
                    noteDatas = null;
                }
                if (saveDatas != null && saveDatas.Count > 0)
                {
                    paragraphAyah.Inlines.Add(AddRecorder(item, saveDatas[0]));
                    foreach (var s in saveDatas) { savesLst.Remove(s); }
                    saveDatas = null;
                }

                #region 
                // Marks are matched by both ayah and surah, so ayah 1 of two surahs on the same
                // page stay apart.
                favDatas = favLst.Where(x => x.favorite_ayah_id == item.ayah_number && x.favorite_sura_id == item.surah_id && x.Rawaya_id == App.QuranSetting.RewayID).ToList();
                noteDatas = notesLnt.Where(x => x.notes_ayah_id == item.ayah_number && x.notes_sura_id == item.surah_id && x.Rawaya_id == App.QuranSetting.RewayID).ToList();
                saveDatas = savesLst.Where(x => x.save_ayah_id == item.ayah_number && x.save_sura_id == item.surah_id && x.Rawaya_id == App.QuranSetting.RewayID).ToList();
                #endregion
                
                ayahNumber = item.ayah_number;

            }

            // Decodes the row object in place. The same object later becomes the DataContext of
            // its runs.
            item.Text = WebUtility.HtmlDecode(item.Text);

            
            #region surah name
            // A surah title row becomes a fixed-size banner grid holding the title text.
            if (item.Type == 0)
            {
                ImageBrush surahNameBrush = new ImageBrush();
                Image surahNameImg = new Image();
                surahNameImg.Source = new BitmapImage(new Uri("pack://application:,,,/MelroBex;component/assets/SurahTitle-Light.png"));
                if (pageNumber == 1 || pageNumber == 2)
                {
                    // Pages 1 and 2 get no banner image. They use the frame background set after
                    // the loop.
                    surahNameImg.Source = null;
                }
                surahNameBrush.ImageSource = surahNameImg.Source;
                Grid grid = new Grid();
                grid.Background = surahNameBrush;
                // With Hight 900 the banner is 900/22 ≈ 40.9 tall, or 900/5.7 ≈ 157.9 on pages 1
                // and 2.
                grid.Height = pageNumber == 1 || pageNumber == 2 ? App.QuranSetting.Hight / 5.7 : App.QuranSetting.Hight / 22;
                grid.Width = App.QuranSetting.Width - 25;
                grid.VerticalAlignment = VerticalAlignment.Top;
                grid.HorizontalAlignment = HorizontalAlignment.Center;

                // One specific glyph is stripped from the title text. Off pages 1 and 2 the size
                // is 0.6 × fontSize, for example 33 × 0.6 = 19.8.
                TextBlock textBlock = new TextBlock()
                {
                    Text = item.Text.Replace("ﮌ", ""),
                    Height = pageNumber == 1 || pageNumber == 2 ? App.QuranSetting.Hight / 5.7 : App.QuranSetting.Hight / 22,
                    LineStackingStrategy = LineStackingStrategy.BlockLineHeight,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Center,
                    FontFamily = GeneralSetting.QuranTitlesFont,
                    FontSize =pageNumber == 1 || pageNumber == 2? fontSize: fontSize*0.6
                };
                grid.Children.Add(textBlock);
                paragraphAyah.Inlines.Add(grid);
                // Alignment and colour are set on the whole paragraph, not just the banner, so
                // they affect all of the page's inlines.
                paragraphAyah.TextAlignment = TextAlignment.Center;
                paragraphAyah.Foreground = new SolidColorBrush(Colors.Black);
            }
            #endregion

            #region  Harkah

            if (item.Type == 4)
            {
               
                // This row uses a fixed family from the NewMadina font folder, not the page's own
                // font.
                FontFamily tafsirFontFamily2 = new FontFamily(new Uri("pack://application:,,,/MelroBex;component/Styles/Fonts/ar/NewMadina/"), ".#QCF2001");

                paragraphAyah.Inlines.Add(new Run("ﱁ ﱂ ﱃ ﱄ\u000B") { FontFamily = tafsirFontFamily2, FontSize = pageNumber == 1 || pageNumber == 2 ? fontSize - 5 : fontSize });
                paragraphAyah.TextAlignment = TextAlignment.Center;
                line = "";
            }
            #endregion

            #region tafsir_type 0
            if (item.Type == 1)
            {
                // Rows sharing a line_number are appended to the current line as separate runs.
                if (lineNumber == item.line_number)
                {
                    line += item.Text;
                    paragraphAyah.Inlines.Add(new Run(item.Text) {FontFamily = tafsirFontFamily, FontSize = fontSize, DataContext = item });
                }
                else
                {
                    if (!String.IsNullOrEmpty(line))
                    {
                        // The separator run is added only after a line that had text. Its size of
                        // 0.01 keeps it from taking visible room.
                        paragraphAyah.Inlines.Add( new Run("\u000B") { FontSize = 0.01, DataContext = item });
                    }
                    paragraphAyah.Inlines.Add(new Run(item.Text) {FontFamily= tafsirFontFamily, FontSize = fontSize, DataContext = item });
                    line = "";
                    lineNumber = item.line_number;
                    line = item.Text;
                }
                // The second OrderByDescending becomes the primary sort, and because it is stable,
                // line_number descending breaks ties. currentAyah is therefore the highest ayah of
                // this surah on the page, on its highest line.
                var currentAyah = ayahDataLst.OrderByDescending(a => a.line_number).ToList().
                    OrderByDescending(a => a.ayah_number)
                    .Where(a => a.surah_id == item.surah_id && a.Masahef_id == App.QuranSetting.MoshafID)
                    .FirstOrDefault();
                // The last inline is the run just added for item, so the test means item is on
                // currentAyah's line and is that ayah's last row in the list. This closes the
                // final ayah of each surah on the page, which the ayah-change branch never
                // reaches.
                var lastTextElement = paragraphAyah.Inlines.LastOrDefault() as Run;
                if ((lastTextElement.DataContext as ayah_madina).line_number == currentAyah.line_number
                    && item == ayahDataLst.LastOrDefault(a => a.surah_id == currentAyah.surah_id && a.ayah_number == currentAyah.ayah_number && a.Masahef_id == currentAyah.Masahef_id))
                {
                    var lastran = lastTextElement;
                    if (lastran != null)
                    {
                        if (!String.IsNullOrEmpty(lastran.Text))
                        {
                            var dc = lastran.DataContext;
                            var ft = lastran.FontFamily;
                            var fSize = lastran.FontSize;
                            var tx = "";
                            if (lastran.Text.Length == 1)
                            {
                                tx = lastran.Text;
                            }
                            else
                                tx = lastran.Text.Remove(0, lastran.Text.Length - 1);
                            // As above, the final character is removed so the marker grid stands
                            // in its place.
                            lastran.Text = lastran.Text.Remove(lastran.Text.Length - 1);

                            #region  ayah number
                            Grid grid = new Grid();
                            grid.Background = ayahNoBgBrush;
                            if (item.page_id == 1 || item.page_id == 2) grid.Margin = new Thickness(0, -5, 4, -10);
                            else grid.Margin = new Thickness(0, 0, 4, -10);

                            grid.MinWidth = 25;
                            grid.Height = item.page_id == 1 || item.page_id == 2 ? lineHeight / 1.1 : lineHeight / 1.4;
                            grid.Tag = "number";

                            if (item.page_id == 1 || item.page_id == 2)
                            {
                                // The label is item.ayah_number itself, because this ayah is being
                                // closed from its own last row.
                                grid.Children.Add(new TextBlock()
                                {
                                    Text = GetArabicNumber(item.ayah_number.ToString()),
                                    FontFamily = GeneralSetting.KTraditionalNaskh,
                                    FlowDirection = FlowDirection.LeftToRight,
                                    FontSize = 10,
                                    Margin = new Thickness(0, -lineHeight / 5, 0, 0),
                                    DataContext = dc,
                                    Tag = "number"
                                });
                            }
                            else
                            {
                                grid.Children.Add(new TextBlock()
                                {
                                    Text = GetArabicNumber(item.ayah_number.ToString()),
                                    FontFamily = GeneralSetting.KTraditionalNaskh,
                                    FlowDirection = FlowDirection.LeftToRight,
                                    FontSize = 10,
                                    Margin = new Thickness(0, -lineHeight / 3, 0, 0),
                                    Padding = new Thickness(4, 0, 4, 0),
                                    DataContext = dc,
                                    Tag = "number"
                                });
                            }
                            // For ayah 1 no grid is added here, and the removed character is not
                            // put back in this branch.
                            if ((dc as ayah_madina).ayah_number != 1) paragraphAyah.Inlines.Add(grid);
                            #endregion

                        }

                    }
                } 
            }
            #endregion
        }
        // The last ayah's marks are emitted after the loop and tied to the list's last row.
        // LastOrDefault is null only when there were no rows, and the lists are then empty.
        if (favDatas != null && favDatas.Count > 0)
        {
            paragraphAyah.Inlines.Add(AddFavorit(ayahDataLst.LastOrDefault(), favDatas[0]));
            foreach (var f in favDatas) { favLst.Remove(f); }
            favDatas = null;
        }
        if (noteDatas != null && noteDatas.Count > 0)
        {
            paragraphAyah.Inlines.Add(AddNote(ayahDataLst.LastOrDefault(), noteDatas[0]));
            foreach (var n in noteDatas) { notesLnt.Remove(n); }
            noteDatas = null;
        }
        if (saveDatas != null && saveDatas.Count > 0)
        {
            paragraphAyah.Inlines.Add(AddRecorder(ayahDataLst.LastOrDefault(), saveDatas[0]));
            foreach (var s in saveDatas) { savesLst.Remove(s); }
            saveDatas = null;
        }
        // The paragraph is added only if the current line holds text. A page with no verse rows,
        // or whose rows end with a type 4 row, adds nothing.
        if (!String.IsNullOrEmpty(line))
        {
            paragraphAyah.TextAlignment = TextAlignment.Center;
            paragraphAyah.LineStackingStrategy = LineStackingStrategy.MaxHeight;
            // MaxHeight with a fixed LineHeight spaces the lines evenly, for example at 58 units
            // with Hight 900.
            paragraphAyah.LineHeight = lineHeight;

            if (pageNumber == 1 || pageNumber == 2)
            {
                ImageBrush signBrush = new ImageBrush();
                Image sign = new Image();
                sign.Source = new BitmapImage(new Uri("pack://application:,,,/MelroBex;component/assets/Background/PageFram3xV2.png"));
                signBrush.ImageSource = sign.Source;

                // The frame page's text is padded inward. With Hight 900 that is 900/4 = 225 at
                // the top and 900/3.4 ≈ 264.7 at the bottom.
                paragraphAyah.Padding = new Thickness(0, App.QuranSetting.Hight / 4  , 0, App.QuranSetting.Hight / 3.4 );

                paragraphAyah.Background = signBrush;
            }
            else paragraphAyah.Background = null;
            // The paragraph is appended to the viewer's document. Existing blocks are not removed
            // here.
            flowDocumentScrollViewer.Document.Blocks.Add(paragraphAyah);
        }
       
        if (ayahDataLst.Count > 0)
        {
            // Collects the first row of each surah on the page. A page with surah 2 from ayah 283,
            // then surah 3 from its title row numbered 0, yields (2, 283) and (3, 1).
            List<ayah> mushafAyah = new List<ayah>();
            foreach (var item in ayahDataLst)
            {
                ayah ayahMushaf = new ayah() { ayah_number = item.ayah_number, surah_id = item.surah_id };
                // The first row seen for a surah wins, and later rows of the same surah are
                // ignored.
                if (mushafAyah.Where(x => x.surah_id == item.surah_id).ToList().Count == 0)
                {
                    // Ayah 0 is raised to 1, so a surah starting with a title row reports ayah 1.
                    if (ayahMushaf.ayah_number == 0)
                    {
                        ayahMushaf.ayah_number = 1;
                    }
                    // Rows with surah_id 0 or less are skipped. A later row of the same surah can
                    // still be added in that case.
                    if (ayahMushaf.surah_id > 0)
                    {
                        mushafAyah.Add(ayahMushaf);
                    }
                }
            }
            // Runs only when the page had rows, even if no paragraph was added above.
            LoadPageInfo( mushafAyah);
        }

    }
}
