/*
 * Builds one page of the Madina mushaf as a single centred flow-document paragraph, using per-page
 * glyph fonts and decorative images. It reads the page's ayah_madina rows in order and sorts them
 * by Type: surah title rows (0), centred text lines (4) and word runs (1). Runs are grouped into
 * lines by line_number. When the ayah_number changes, an ayah-number badge is inserted. The user's
 * favorites, notes and saves for the page are held back until their ayah has finished, then
 * attached after it. Afterwards the first ayah of each surah on the page goes to LoadPageInfo.
 */
using MelroBex.Helpers;
using MelroBex.Sqlite.DataModel;
using MelroBex.Sqlite.Engine;
using MelroBex.Sqlite.UserEngine;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Net;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace MelroBex.UserControls.Main
{
    public partial class QuranViewUC : UserControl, INotifyPropertyChanged
    {
        #region ==========> Region MadinaMoshaf

        /// <summary>
        /// Appends the built paragraph to flowDocumentScrollViewer.Document.Blocks rather than
        /// replacing its content, so the document must exist and any earlier page content stays
        /// unless it was removed before this call.
        /// </summary>
        private void LoadMadinaMoshafV3(long pageNumber, long moshafId)
        {
            // Page 0 returns before the viewer size, the mark checkbox or the document are
            // touched.
            if (pageNumber == 0)
            {
                return;
            }
            this.flowDocumentScrollViewer.Width = App.QuranSetting.Width;
            this.flowDocumentScrollViewer.Height = App.QuranSetting.Hight;
            // Pages 1 and 2 fit 19 lines into the height, other pages 15. For example, Hight 750
            // gives lineHeight 50 on ordinary pages and 39 (750/19 truncated) on pages 1 and 2.
            int lineHeight = ((pageNumber == 1 || pageNumber == 2 ? (int)App.QuranSetting.Hight / 19 : (int)App.QuranSetting.Hight / 15));
            // With Width 400 the word font is 20 on ordinary pages and 16 on pages 1 and 2.
            int FontSize = (int)(pageNumber == 1 || pageNumber == 2 ? (int)(App.QuranSetting.Width / 25) : (int)(App.QuranSetting.Width / 20));
            // The header texts use Width/20 minus 4 on every page, so Width 400 gives 16.
            txtSurah.FontSize = txtPart.FontSize = txtHizb.FontSize = this.txtPageNumber.FontSize = (int)(App.QuranSetting.Width / 20) - 4;
            //██████████ Get user favorit 
            List<user_favorites> user_favorites = new SqliteDContextServiceUser().user_favorites.Where(x => x.favorite_page_id == pageNumber && x.Rawaya_id == App.QuranSetting.RewayID).ToList();
            // These page-wide lists, filtered by the current rewaya, act as pools. Each record is
            // removed once it has been matched to an ayah below, so it cannot be matched again
            // later on the page.
            List<user_notes> user_note = new SqliteDContextServiceUser().user_notes.Where(x => x.notes_page_id == pageNumber && x.Rawaya_id == App.QuranSetting.RewayID).ToList();
            List<user_saves> user_record = new SqliteDContextServiceUser().user_saves.Where(x => x.save_page_id == pageNumber && x.Rawaya_id == App.QuranSetting.RewayID).ToList();


            // The checkbox follows whether any user_fasil row exists for this page under
            // App.QuranSetting.MoshafID, which is not the moshafId parameter.
            if (new SqliteDContextServiceUser().user_fasil.Where(x => x.page_id == pageNumber && x.mashaf_id == App.QuranSetting.MoshafID).FirstOrDefault() != null)
            {
                RdbtnMuMarkOnPage.IsChecked = true;
            }
            else
            {
                RdbtnMuMarkOnPage.IsChecked = false;
            }
            //Fell Pages

            var data = sqliteDContext.ayah_madina.Where(a => a.page_id == pageNumber && a.Masahef_id == moshafId).ToList();
            string Fontname = "";
            // The loop keeps overwriting Fontname, so the last row's fontName wins. With no rows
            // it stays empty.
            foreach (var item in data)
            {
                Fontname = item.fontName;
            }
            // Selects the font by its family name inside the v3 fonts folder of the application
            // package.
            var fontfamilyName = new FontFamily(new Uri("pack://application:,,,/MelroBex;component/Styles/Fonts/v3/"), ".#" + Fontname);
            Paragraph paragraph = new Paragraph();
            string testsrt = string.Empty;
            // pre_line_index is the line_number of the last Type 1 row and decides when a line
            // break is needed. newayah is the ayah_number of the previous row.
            long pre_line_index = 0;
            long newayah = 0;
            // These lists hold the annotations for the ayah being laid out. They are emitted only
            // when the next ayah begins, or after the loop for the last ayah.
            List<user_favorites> user_favorites1 = new List<user_favorites>();
            List<user_notes> user_note1 = new List<user_notes>();
            List<user_saves> user_record1 = new List<user_saves>();


            // One brush is shared by every ayah-number badge on the page.
            ImageBrush? imgBrush = new ImageBrush();

            Image? img = new Image();
            img.Source = new BitmapImage(new Uri("pack://application:,,,/MelroBex;component/assets/New/ayahNumber.png"));
            imgBrush.ImageSource = img.Source;

            foreach (var item in data)
            {
                // The block runs whenever ayah_number differs from the previous row's, so it fires
                // once per ayah only if each ayah's rows are consecutive in data.
                if (newayah != item.ayah_number)
                {
                    if (item.Type == 1)
                    {
                        // The last inline is the end of the previous ayah's text. Its first
                        // character is split off and replaced by a number badge. If it is not a
                        // non-empty Run, no badge is made.
                        Run firstRun = paragraph.Inlines.LastOrDefault() as Run;
                        if (firstRun != null && !string.IsNullOrEmpty(firstRun.Text))
                        {
                            object dataContext = firstRun.DataContext;
                            FontFamily fontFamily = firstRun.FontFamily;
                            double fontSize = firstRun.FontSize;
                            string str = "";
                            // Remove(1) keeps only index 0, so str is the first character whether
                            // the run is one character or longer.
                            if (firstRun.Text.Length == 1)
                            {
                                str = firstRun.Text;
                            }
                            else
                            {
                                str = firstRun.Text.Remove(1);
                            }
                            // An ayah number of 1 marks a new surah. The split character then goes
                            // back as a Run followed by a vertical tab instead of a badge.
                            if (item.ayah_number == 1)
                            {
                                str = str + "\v";
                            }
                            // Remove the first character from the first Run                    
                            firstRun.Text = firstRun.Text.Remove(0, 1);

                            if (item != null)
                            {
                                Grid grid = new Grid();
                                grid.Background = imgBrush;
                                if (item.page_id == 1 || item.page_id == 2)
                                {
                                    grid.Margin = new Thickness(0, 0, 4, -10);
                                }
                                else
                                {
                                    grid.Margin = new Thickness(0, 0, 4, -10);
                                }
                                grid.MinWidth = 25;
                                // Badge height is a fraction of lineHeight. For example, 50/1.4 ≈
                                // 35.7 on an ordinary page and 39/1.1 ≈ 35.5 on pages 1 and 2.
                                grid.Height = item.page_id == 1 || item.page_id == 2 ? lineHeight / 1.1 : lineHeight / 1.4;
                                grid.Tag = "number";
                                if (item.page_id == 1 || item.page_id == 2)
                                {
                                    // The badge shows item.ayah_number - 1, the ayah that just
                                    // ended. Moving from ayah 7 to ayah 8 shows 7.
                                    grid.Children.Add(new TextBlock() { Text = GetArabicNumber(((item.ayah_number) - 1).ToString()), FontFamily = GeneralSetting.KTraditionalNaskh, FlowDirection = FlowDirection.LeftToRight, FontSize = 10d, Margin = new Thickness(0, -lineHeight / 5.8, 0, 0), DataContext = dataContext, Tag = "number" });
                                }
                                else
                                {
                                    grid.Children.Add(new TextBlock() { Text = GetArabicNumber(((item.ayah_number) - 1).ToString()), FontFamily = GeneralSetting.KTraditionalNaskh, FlowDirection = FlowDirection.LeftToRight, FontSize = 10d, Margin = new Thickness(0, -lineHeight / 3.5, 0, 0), Padding = new Thickness(4, 0, 4, 0), DataContext = dataContext, Tag = "number" });
                                }

                                if (item.ayah_number != 1)
                                {
                                    paragraph.Inlines.Add(grid);
                                }
                                if (item.ayah_number == 1)
                                {
                                    string val = str;
                                    paragraph.Inlines.Add(new Run(val) { FontFamily = fontFamily, FlowDirection = FlowDirection.LeftToRight, FontSize = fontSize, DataContext = dataContext, Tag = "number" });
                                }
                            }
                        }
                    }

                    // The pending markers belong to the previous ayah but are built with the
                    // current row. Only the first record of each kind produces a marker, while
                    // every matched record is removed from the page pool.
                    if (user_favorites1 != null && user_favorites1.Count > 0)
                    {
                        paragraph.Inlines.Add(AddFavorit(item, user_favorites1[0]));
                        foreach (var itemfavorite in user_favorites1)
                        {
                            user_favorites.Remove(itemfavorite);
                        }
                        user_favorites1 = null;
                    }

                    if (user_note1 != null && user_note1.Count > 0)
                    {
                        paragraph.Inlines.Add(AddNote(item, user_note1[0]));
                        foreach (var itemfavorite in user_note1)
                        {
                            user_note.Remove(itemfavorite);
                        }
                        user_note1 = null;
                    }

                    if (user_record1 != null && user_record1.Count > 0)
                    {
                        paragraph.Inlines.Add(AddRecorder(item, user_record1[0]));
                        foreach (var itemfavorite in user_record1)
                        {
                            user_record.Remove(itemfavorite);
                        }
                        user_record1 = null;
                    }
                    // The match runs again for the ayah now starting. Its results wait until that
                    // ayah ends.
                    user_favorites1 = user_favorites.Where(x => x.favorite_ayah_id == item.ayah_number && x.favorite_sura_id == item.surah_id && x.Rawaya_id == App.QuranSetting.RewayID).ToList();
                    user_note1 = user_note.Where(x => x.notes_ayah_id == item.ayah_number && x.notes_sura_id == item.surah_id && x.Rawaya_id == App.QuranSetting.RewayID).ToList();
                    user_record1 = user_record.Where(x => x.save_ayah_id == item.ayah_number && x.save_sura_id == item.surah_id && x.Rawaya_id == App.QuranSetting.RewayID).ToList();
                    newayah = item.ayah_number;
                }

                // Row text is HTML-decoded in place before any of the branches below use it.
                item.Text = System.Net.WebUtility.HtmlDecode(item.Text);

                // A Type 0 row becomes a centred title strip with an image background.
                if (item.Type == 0)
                {
                    ImageBrush? imgBrushSurahTitle = new ImageBrush();
                    Image? imgSurahTitle = new Image();
                    imgSurahTitle.Source = new BitmapImage(new Uri("pack://application:,,,/MelroBex;component/assets/SurahTitle-Light.png"));
                    // Pages 1 and 2 get no title image, only the text.
                    if (pageNumber == 1 || pageNumber == 2)
                        imgSurahTitle.Source = null;

                    imgBrushSurahTitle.ImageSource = imgSurahTitle.Source;

                    Grid grid = new Grid();
                    grid.Background = imgBrushSurahTitle;
                    // Hight 750 makes the strip 30 high on ordinary pages and about 107 on pages 1
                    // and 2.
                    grid.Height = pageNumber == 1 || pageNumber == 2 ? App.QuranSetting.Hight / 7 : App.QuranSetting.Hight / 25;
                    grid.Width = App.QuranSetting.Width - 70;
                    grid.VerticalAlignment = VerticalAlignment.Top;
                    grid.HorizontalAlignment = HorizontalAlignment.Center;
                    grid.Children.Add(new TextBlock()
                    {
                        Text = item.Text,
                        Height=pageNumber == 1 || pageNumber == 2 ? App.QuranSetting.Hight/ 7 : App.QuranSetting.Hight/40,
                        LineStackingStrategy = LineStackingStrategy.MaxHeight,
                        HorizontalAlignment = HorizontalAlignment.Center,
                        VerticalAlignment = VerticalAlignment.Center,
                        FontFamily = GeneralSetting.NewMadina3HafsFont,
                        FontSize = pageNumber == 1 || pageNumber == 2 ? FontSize + 2 : FontSize -7
                    });
                    grid.Margin = new Thickness(0, 0, 0, 0);
                    paragraph.Inlines.Add(grid);
                    // Alignment and foreground are paragraph-wide, so the whole page text turns
                    // black here. Alignment is set again before the paragraph is added.
                    paragraph.TextAlignment = TextAlignment.Center;
                    paragraph.Foreground = new SolidColorBrush(Colors.Black);
                }
                if (item.Type == 4)
                {
                    // The vertical tab ends this centred line. testsrt is cleared so the next Type
                    // 1 row does not add another break.
                    paragraph.Inlines.Add(new Run(item.Text + "\v") { FontFamily = fontfamilyName, FontSize = pageNumber == 1 || pageNumber == 2 ? FontSize - 2 : FontSize }); ;
                    paragraph.TextAlignment = TextAlignment.Center;
                    testsrt = "";
                }

                if (item.Type == 1)
                {
                    // A row on the same line as the previous Type 1 row is appended with no break.
                    if (pre_line_index == item.line_number)
                    {
                        testsrt += item.Text;
                        paragraph.Inlines.Add(new Run(item.Text) { FontFamily = fontfamilyName, FlowDirection = FlowDirection.LeftToRight, FontSize = FontSize, DataContext = item });
                    }
                    else
                    {
                        // A near-invisible Run holding a vertical tab forces a line break between
                        // lines. It is skipped when testsrt is empty, as at the start of the page
                        // or after a Type 4 line.
                        if (!string.IsNullOrEmpty(testsrt))
                        {
                            paragraph.Inlines.Add(new Run("\v") { FontSize = 0.01d, DataContext = item });
                        }

                        paragraph.Inlines.Add(new Run(item.Text) { FontFamily = fontfamilyName, FlowDirection = FlowDirection.LeftToRight, FontSize = FontSize, DataContext = item });
                        testsrt = "";

                        pre_line_index = item.line_number;
                        testsrt += item.Text;
                    }

                    // The second OrderByDescending re-sorts by ayah_number and is stable, so
                    // line_number only breaks ties. The result is the highest ayah of this surah
                    // on the page, filtered by App.QuranSetting.MoshafID.
                    var aya = data.Where(a => a.surah_id == item.surah_id && a.Masahef_id == App.QuranSetting.MoshafID).OrderByDescending(a => a.line_number).ToList().OrderByDescending(a => a.ayah_number).FirstOrDefault();

                    var lastrun = paragraph.Inlines.LastOrDefault() as Run;
                    // The condition is true only for the last data row of that final ayah, when
                    // the run just added is non-empty and sits on that ayah's line. No later
                    // change of ayah_number would close this ayah, so its badge is placed here.
                    if ((lastrun.DataContext as ayah_madina).line_number == aya.line_number && !string.IsNullOrEmpty(lastrun.Text)
                        && item == data.LastOrDefault(a => a.surah_id == aya.surah_id && a.ayah_number == aya.ayah_number && a.Masahef_id == aya.Masahef_id))
                    {
                        object dataContext = lastrun.DataContext;
                        FontFamily fontFamily = lastrun.FontFamily;
                        double fontSize = lastrun.FontSize;
                        string str = "";
                        if (lastrun.Text.Length == 1)
                        {
                            str = lastrun.Text;
                        }
                        else
                        {
                            str = lastrun.Text.Remove(1);
                        }

                        // Remove the first character from the last Run                    
                        lastrun.Text = lastrun.Text.Remove(0, 1);


                        // Unlike the earlier badge, this one shows item.ayah_number itself,
                        // because the current ayah is the one ending. For example, a page ending
                        // at ayah 5 shows 5.
                        Grid grid = new Grid();
                        grid.Background = imgBrush;
                        if (item.page_id == 1 || item.page_id == 2)
                        {
                            grid.Margin = new Thickness(0, 0, 4, -10);
                        }
                        else
                        {
                            grid.Margin = new Thickness(0, 0, 4, -10);
                        }
                        grid.MinWidth = 25;
                        grid.Height = item.page_id == 1 || item.page_id == 2 ? lineHeight / 1.1 : lineHeight / 1.4;
                        grid.Tag = "number";
                        if (item.page_id == 1 || item.page_id == 2)
                        {
                            grid.Children.Add(new TextBlock() { Text = GetArabicNumber((item.ayah_number).ToString()), FontFamily = GeneralSetting.KTraditionalNaskh, FlowDirection = FlowDirection.LeftToRight, FontSize = 10d, Margin = new Thickness(0, -lineHeight / 5.8, 0, 0), DataContext = dataContext, Tag = "number" });
                        }
                        else
                        {
                            grid.Children.Add(new TextBlock() { Text = GetArabicNumber((item.ayah_number).ToString()), FontFamily = GeneralSetting.KTraditionalNaskh, FlowDirection = FlowDirection.LeftToRight, FontSize = 10d, Margin = new Thickness(0, -lineHeight / 3.5, 0, 0), Padding = new Thickness(4, 0, 4, 0), DataContext = dataContext, Tag = "number" });

                        }
                        // For ayah 1 the split character is put back as a Run instead of a badge,
                        // without the vertical tab used earlier.
                        if (item.ayah_number != 1)
                        {
                            paragraph.Inlines.Add(grid);
                        }
                        else
                        {
                            paragraph.Inlines.Add(new Run(str) { FontFamily = fontFamily, FlowDirection = FlowDirection.LeftToRight, FontSize = fontSize, DataContext = dataContext, Tag = "number" });
                        }
                    }
                }
            }

            // After the loop, the final ayah's pending annotations are placed using the last data
            // row. With no rows these lists are empty, so nothing is added.
            if (user_favorites1 != null && user_favorites1.Count > 0)
            {
                paragraph.Inlines.Add(AddFavorit(data.LastOrDefault(), user_favorites1[0]));
                foreach (var itemfavorite in user_favorites1)
                {
                    user_favorites.Remove(itemfavorite);
                }
                user_favorites1 = null;
            }

            if (user_note1 != null && user_note1.Count > 0)
            {
                paragraph.Inlines.Add(AddNote(data.LastOrDefault(), user_note1[0]));
                foreach (var itemfavorite in user_note1)
                {
                    user_note.Remove(itemfavorite);
                }
                user_note1 = null;
            }

            if (user_record1 != null && user_record1.Count > 0)
            {
                paragraph.Inlines.Add(AddRecorder(data.LastOrDefault(), user_record1[0]));
                foreach (var itemfavorite in user_record1)
                {
                    user_record.Remove(itemfavorite);
                }
                user_record1 = null;
            }

            // The paragraph is added to the document only when it holds at least one inline.
            if (paragraph.Inlines.Count > 0)
            {
                // BlockLineHeight makes every line exactly lineHeight high, whatever the font and
                // badge sizes inside it.
                paragraph.TextAlignment = TextAlignment.Center;
                paragraph.LineStackingStrategy = LineStackingStrategy.BlockLineHeight;
                paragraph.LineHeight = lineHeight;
                if (pageNumber == 1 || pageNumber == 2)
                {

                    imgBrush = new ImageBrush();
                    img = new Image();

                    img.Source = new BitmapImage(new Uri("pack://application:,,,/MelroBex;component/assets/Background/PageFram3xV2.png"));
                    imgBrush.ImageSource = img.Source;

                    // The frame image on pages 1 and 2 needs the text pushed inward. Hight 750
                    // gives about 187.5 top and 220.6 bottom padding.
                    paragraph.Padding = new Thickness(0, App.QuranSetting.Hight / 4, 0, App.QuranSetting.Hight / 3.4);
                    paragraph.Background = imgBrush;

                }
                else
                {
                    // Ordinary pages have no paragraph background.
                    paragraph.Background = null;
                }


                flowDocumentScrollViewer.Document.Blocks.Add(paragraph);
            }


            if (data.Count > 0)
            {
                // Collects one entry per surah on the page, taken from the first row of that surah
                // in data order.
                List<ayah> SurahNumber = new List<ayah>();
                foreach (var item in data)
                {

                    ayah ayah = new ayah()
                    {
                        ayah_number = item.ayah_number,
                        surah_id = item.surah_id,
                    };
                    if (SurahNumber.Where(x => x.surah_id == item.surah_id).ToList().Count == 0)
                    {
                        // A first row with ayah_number 0 is stored as ayah 1. Rows with surah_id 0
                        // or below are not listed.
                        if (ayah.ayah_number == 0) { ayah.ayah_number = 1; }
                        if (ayah.surah_id > 0)
                        {
                            SurahNumber.Add(ayah);
                        }
                    }
                }
                // The collected surah starts are passed on so the page header can be filled.
                LoadPageInfo(SurahNumber);

            }
        }

        #endregion <<<<<<< ═══════════════════ Region MadinaMoshaf ═══════════════════ 

    }
}
