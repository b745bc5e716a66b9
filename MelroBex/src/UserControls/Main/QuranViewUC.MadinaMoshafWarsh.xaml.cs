/*
 * Builds one page of the Madina mushaf view from the ayah_madina rows of a page and mushaf. It
 * sizes the viewer and reads the user's favorites, notes, saves and page mark. It then walks the
 * rows in line order and turns each into WPF inlines of a single Paragraph. Verse-number markers
 * are inserted where the verse number changes or where a surah's last verse on the page ends. Each
 * verse's user icons are emitted one verse late, when the next verse starts or after the loop. The
 * paragraph is appended to the viewer's document, and the surahs on the page are passed to
 * LoadPageInfo.
 */
using MelroBex.Helpers;
using MelroBex.Sqlite.Engine;
using MelroBex.Sqlite.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.ComponentModel;
using MelroBex.Sqlite.UserEngine;

namespace MelroBex.UserControls.Main
{
    /// <summary>
    /// Interaction logic for QuranViewUC.xaml
    /// </summary>
    public partial class QuranViewUC : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Renders page pageNumber of mushaf moshafId, and page 0 draws nothing. Pages 1 and 2 get
        /// a smaller line height, smaller text, a frame image and no title image. The user-data
        /// lookups filter by App.QuranSetting.RewayID, and the page-mark lookup uses
        /// App.QuranSetting.MoshafID rather than the moshafId argument.
        /// </summary>
        private void LoadMadinaMoshafWarsh(long pageNumber, long moshafId)
        {
            if (pageNumber == 0)
                return;

            flowDocumentScrollViewer.Width = App.QuranSetting.Width;
            flowDocumentScrollViewer.Height = App.QuranSetting.Hight;

            // Pages 1 and 2 use a smaller line height and font. For a height of 900 the line
            // height is 45 on those pages and 60 elsewhere. For a width of 600 the verse font size
            // is 24 there and 28 elsewhere (600 / 21 = 28.57, truncated).
            int lineHeight = ((pageNumber == 1 || pageNumber == 2) ? (int)(App.QuranSetting.Hight / 20) : (int)(App.QuranSetting.Hight / 15));
            int fontSize = (pageNumber == 1 || pageNumber == 2) ? (int)(App.QuranSetting.Width / 25) : (int)(App.QuranSetting.Width / 21);

            // All four header texts share one size: a width of 600 gives 600 / 20 - 4 = 26.
            txtPageNumber.FontSize = txtHizb.FontSize = (int)(App.QuranSetting.Width / 20) - 4;
            txtPart.FontSize = txtSurah.FontSize = txtHizb.FontSize;

            // The page's favorites, notes and saves for the current riwaya are read once. They act
            // as pools from which each verse's records are taken and then removed.
            List<user_favorites> lstPageFatoret = new SqliteDContextServiceUser().user_favorites.Where(x => x.favorite_page_id == pageNumber && x.Rawaya_id == App.QuranSetting.RewayID).ToList();
            List<user_notes> lstPageNotes = new SqliteDContextServiceUser().user_notes.Where(x => x.notes_page_id == pageNumber && x.Rawaya_id == App.QuranSetting.RewayID).ToList();
            List<user_saves> lstPagesavea = new SqliteDContextServiceUser().user_saves.Where(x => x.save_page_id == pageNumber && x.Rawaya_id == App.QuranSetting.RewayID).ToList();

            // The mark toggle shows whether any user_fasil row exists for this page and the
            // current mushaf setting.
            var IsMarked = new SqliteDContextServiceUser().user_fasil.Where(x => x.page_id == pageNumber && x.mashaf_id == App.QuranSetting.MoshafID)?.FirstOrDefault();
            if (IsMarked != null)
                RdbtnMuMarkOnPage.IsChecked = true;
            else
                RdbtnMuMarkOnPage.IsChecked = false;
            // Rows are sorted by verse number and then re-sorted by line. LINQ OrderBy is stable,
            // so rows sharing a line stay in verse order.
            var ayahWarkMadina = sqliteDContext.ayah_madina?.OrderBy(a => a.ayah_number).Where(a => a.page_id == pageNumber &&  a.Masahef_id == moshafId).ToList();
            ayahWarkMadina = ayahWarkMadina.OrderBy(a => a.line_number).ToList();
            string FontPath = "";

            // Only the last row's fontName survives this loop, so the whole page is drawn in one
            // font taken from the v3 font folder.
            foreach (var item in ayahWarkMadina)
            {
                FontPath = item.fontName;
            }
            FontFamily fontFamilyv3 = new FontFamily(new Uri("pack://application:,,,/MelroBex;component/Styles/Fonts/v3/"), ".#" + FontPath);
            Paragraph paragraph1 = new Paragraph();
            string LineNumberTemp = "";
            long tempLineNumber = 0;
            long tempAyahNumber =0;
            // These lists start empty rather than null, so the first verse change has no pending
            // icons to emit.
            List<user_favorites> lstUserfav = new List<user_favorites>();
            List<user_notes> lstUserNote = new List<user_notes>();
            List<user_saves> lstUserSave = new List<user_saves>();

            // One brush holding the verse-number image is shared by every marker grid on the page.
            ImageBrush image = new ImageBrush();
            Image img = new Image();
            img.Source = new BitmapImage(new Uri("pack://application:,,,/MelroBex;component/assets/New/ayahNumber.png"));
            image.ImageSource = img.Source;


            // tempAyahNumber detects the start of a new verse. tempLineNumber and LineNumberTemp
            // detect the start of a new text line.
            foreach (var item in ayahWarkMadina)
            {
                // A verse change closes the previous verse: its marker and its pending user icons
                // are added before any inline of the new verse.
                if (tempAyahNumber != item.ayah_number)
                {
                    if (item.Type == 1)
                    {
                        // When the last inline is a Run it holds the end of the previous verse's
                        // text. After a surah title grid it is not a Run, so no marker is made.
                        Run? r = paragraph1.Inlines.LastOrDefault() as Run;
                        if (r != null && !string.IsNullOrEmpty(r.Text))
                        {
                            string ss = "";
                            if (r.Text.Length == 1)
                            {
                                ss = r.Text;
                            }
                            else
                            {
                                // The first character of that run is cut off. For verses other
                                // than 1 it is dropped and the marker grid takes its place.
                                ss = r.Text.Remove(1);
                            }
                            if (item.ayah_number == 1)
                            {
                                // Before verse 1 the cut character is kept and followed by a
                                // vertical tab, which starts a new line in the paragraph.
                                ss = ss + "\v";
                            }
                            r.Text = r.Text.Remove(0, 1);
                            #region Ayah Number

                            Grid grid = new Grid()
                            {
                                Background = image,
                                Margin = (pageNumber == 1 || pageNumber == 2) ? new Thickness(0, 0, 3, -10) : new Thickness(0, 0, 4, -10),
                                MinWidth = 25,
                                Height = (pageNumber == 1 || pageNumber == 2) ? (lineHeight / 1.1) : (lineHeight / 1.4),
                                Tag = "number"
                            };
                            if (pageNumber == 1 || pageNumber == 2)
                            {
                                // The marker shows ayah_number - 1 because it closes the previous
                                // verse: when verse 5 begins, the marker reads 4. Its DataContext
                                // is the row of the cut run, so it is tied to that earlier verse's
                                // data.
                                grid.Children.Add(new TextBlock()
                                {
                                    Text = GetArabicNumber((item.ayah_number -1).ToString()),
                                    Margin = new Thickness(0, -lineHeight / 5, 0, 0),
                                    FontFamily = GeneralSetting.KTraditionalNaskh,
                                    FlowDirection = FlowDirection.LeftToRight,
                                    FontSize = 10,
                                    DataContext = r.DataContext,
                                    Tag = "number"
                                });
                            }
                            else
                            {
                                grid.Children.Add(new TextBlock()
                                {
                                    Text = GetArabicNumber((item.ayah_number -1).ToString()),
                                    Margin = new Thickness(0, -lineHeight / 3, 0, 0),
                                    FontFamily = GeneralSetting.KTraditionalNaskh,
                                    FlowDirection = FlowDirection.LeftToRight,
                                    FontSize = 10,
                                    Padding = new Thickness(4, 0, 4, 0),
                                    DataContext = r.DataContext,
                                    Tag = "number"
                                });
                            }
                            // For verse 1 the marker built above is not added to the paragraph.
                            // Only the run of the split-off character, added just below, takes its place.
                            if (item.ayah_number != 1)
                                paragraph1.Inlines.Add(grid);

                            #endregion
                            // The re-added character keeps the font, size and data row of the run
                            // it was cut from.
                            if (item.ayah_number == 1)
                                paragraph1.Inlines.Add(new Run(ss) { FontFamily = r.FontFamily, FlowDirection = FlowDirection.LeftToRight, FontSize = r.FontSize, DataContext = r.DataContext, Tag = "number" });
                        }
                    }

                    // Icons for the previous verse come from lists filled when that verse started.
                    // Only the first record of each kind is shown, and the current row is passed
                    // as the verse argument.
                    if (lstUserfav != null && lstUserfav.Count > 0)
                    {
                        paragraph1.Inlines.Add(AddFavorit(item, lstUserfav[0]));
                        // All matching records are removed from the page list, so a record never
                        // shows an icon for two verses. The per-verse list is then set to null, so
                        // this block is skipped until the list is refilled for the next verse.
                        foreach (var item2 in lstUserfav)
                        {
                            lstPageFatoret.Remove(item2);
                        }
                        lstUserfav = null;
                    }
                    if (lstUserNote != null && lstUserNote.Count > 0)
                    {
                        paragraph1.Inlines.Add(AddNote(item, lstUserNote[0]));
                        foreach (var item2 in lstUserNote)
                        {
                          lstPageNotes.Remove(item2);
                        }
                        lstUserNote = null;
                    }
                    if (lstUserSave != null && lstUserSave.Count > 0)
                    {
                        paragraph1.Inlines.Add(AddRecorder(item, lstUserSave[0]));
                        foreach (var item2 in lstUserSave)
                        {
                           lstPagesavea.Remove(item2);
                        }
                        lstUserSave = null;
                    }
                    // The lists for the verse now starting are filled from what remains in the
                    // page pools. They are emitted when the next verse begins or after the loop.
                    lstUserfav = lstPageFatoret.Where(x => x.favorite_ayah_id == item.ayah_number && x.favorite_sura_id == item.surah_id && x.Rawaya_id == App.QuranSetting.RewayID).ToList();
                    lstUserNote = lstPageNotes.Where(x => x.notes_ayah_id == item.ayah_number && x.notes_sura_id == item.surah_id && x.Rawaya_id == App.QuranSetting.RewayID).ToList();
                    lstUserSave = lstPagesavea.Where(x => x.save_ayah_id == item.ayah_number && x.save_sura_id == item.surah_id && x.Rawaya_id == App.QuranSetting.RewayID).ToList();
                    tempAyahNumber = item.ayah_number;
                }
                // Stored text is HTML-encoded and is decoded in place on the row before any
                // type-specific handling.
                item.Text = WebUtility.HtmlDecode(item.Text);
                // Type 0 rows are surah titles drawn as a centered grid. Pages 1 and 2 drop the
                // title image and use taller boxes: height / 7 instead of height / 22.
                if (item.Type == 0)
                {

                    ImageBrush image3 = new ImageBrush();
                    Image img33 = new Image();

                    img33.Source = new BitmapImage(new Uri("pack://application:,,,/MelroBex;component/assets/SurahTitle-Light.png"));
                    if (pageNumber == 1 || pageNumber == 2)
                    {
                        img33.Source = null;
                    }

                    image3.ImageSource = img33.Source;

                    Grid grid3 = new Grid()
                    {
                        Background = image3,
                        Height = (pageNumber == 1 || pageNumber == 2) ? (App.QuranSetting.Hight / 7) : (App.QuranSetting.Hight / 22),
                        Width = App.QuranSetting.Width - 70,
                        VerticalAlignment = VerticalAlignment.Top,
                        HorizontalAlignment = HorizontalAlignment.Center,
                    };

                    grid3.Children.Add(new TextBlock() { Text = item.Text, Height = (pageNumber == 1 || pageNumber == 2) ? (App.QuranSetting.Hight / 7) : (App.QuranSetting.Hight / 35), 
                        LineStackingStrategy = LineStackingStrategy.BlockLineHeight, 
                        HorizontalAlignment = HorizontalAlignment.Center, 
                        VerticalAlignment = VerticalAlignment.Center, 
                        FontFamily = GeneralSetting.NewMadina3HafsFont, 
                        FontSize = (pageNumber == 1 || pageNumber == 2) ? fontSize + 3 : fontSize - 6 
                    });

                    paragraph1.Inlines.Add(grid3);
                    // Alignment and foreground are paragraph-wide, so they also apply to inlines
                    // added before and after this title.
                    paragraph1.TextAlignment = TextAlignment.Center;
                    paragraph1.Foreground = new SolidColorBrush(Colors.Black);
                }
                if (item.Type == 4)
                {
                    // Type 4 rows form a centered line of their own that ends in a vertical tab.
                    // Clearing LineNumberTemp stops the next text row from adding a second break.
                    paragraph1.Inlines.Add(new Run(item.Text + "\v") { FontFamily = fontFamilyv3, FontSize = (pageNumber == 1 || pageNumber == 2) ? fontSize + 2 : fontSize });
                    paragraph1.TextAlignment = TextAlignment.Center;
                    LineNumberTemp = "";
                }
                // Type 1 rows are verse text, and rows sharing a line number are placed side by
                // side. The first row of a new line gets a near-invisible vertical-tab run in
                // front, but only once some line text has been seen, so the page does not open
                // with an empty line.
                if (item.Type == 1)
                {
                    if (tempLineNumber == item.line_number)
                    {
                        LineNumberTemp += item.Text;
                        paragraph1.Inlines.Add(new Run(item.Text) { FontFamily = fontFamilyv3, FlowDirection = FlowDirection.LeftToRight, FontSize = (int)fontSize, DataContext = item });
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(LineNumberTemp))
                            paragraph1.Inlines.Add(new Run("\v") { FontSize = 0.01, DataContext = item });
                        paragraph1.Inlines.Add(new Run(item.Text) { FontFamily = fontFamilyv3, FlowDirection = FlowDirection.LeftToRight, FontSize = (int)fontSize, DataContext = item });
                        LineNumberTemp = "";
                        tempLineNumber = item.line_number;
                        // LineNumberTemp only has to be non-empty to mean that a text line is
                        // open.
                        LineNumberTemp = item.Text;
                    }
                    // ayahTemp is the highest-numbered verse of this surah among the page's rows,
                    // with the later line winning a tie. It marks where the surah ends on this
                    // page.
                    var ayahTemp = ayahWarkMadina?.Where(a => a.surah_id == item.surah_id && a.Masahef_id == App.QuranSetting.MoshafID).OrderByDescending(x => x.line_number).ToList().OrderByDescending(x => x.ayah_number).FirstOrDefault();
                    Run? r = paragraph1.Inlines.LastOrDefault() as Run;
                    // A closing marker is added when the run just added is on that verse's line
                    // and the current row is that verse's last row on the page. No later verse
                    // change would mark it. Here the marker shows ayah_number itself, not
                    // ayah_number - 1.
                    if (((Sqlite.DataModel.ayah_madina)r.DataContext).line_number == ayahTemp.line_number && !string.IsNullOrEmpty(r.Text)
                        && item == ayahWarkMadina.LastOrDefault(a => a.surah_id == ayahTemp.surah_id && a.ayah_number == ayahTemp.ayah_number && a.Masahef_id == ayahTemp.Masahef_id))
                    {
                        string ss = "";
                        if (r.Text.Length == 1)
                        {
                            ss = r.Text;
                        }
                        else
                        {
                            ss = r.Text.Remove(1);
                        }
                        // The cut first character is dropped, and the marker grid stands in its
                        // place for any verse but 1.
                        r.Text = r.Text.Remove(0, 1);

                        Grid grid = new Grid()
                        {
                            Background = image,
                            Margin = (pageNumber == 1 || pageNumber == 2) ? new Thickness(0, 0, 4, -10) : new Thickness(0, 0, 4, -10),
                            MinWidth = 25,
                            Height = (pageNumber == 1 || pageNumber == 2) ? (lineHeight / 1.1) : (lineHeight / 1.4),
                            Tag = "number"
                        };
                        if (pageNumber == 1 || pageNumber == 2)
                        {
                            grid.Children.Add(new TextBlock()
                            {
                                Text = GetArabicNumber((item.ayah_number).ToString()),
                                Margin = new Thickness(0, -lineHeight / 5, 0, 0),
                                FontFamily = GeneralSetting.KTraditionalNaskh,
                                FlowDirection = FlowDirection.LeftToRight,
                                FontSize = 10,
                                DataContext = r.DataContext,
                                Tag = "number"
                            });
                        }
                        else
                        {
                            grid.Children.Add(new TextBlock()
                            {
                                Text = GetArabicNumber((item.ayah_number).ToString()),
                                Margin = new Thickness(0, -lineHeight / 3, 0, 0),
                                FontFamily = GeneralSetting.KTraditionalNaskh,
                                FlowDirection = FlowDirection.LeftToRight,
                                FontSize = 10,
                                Padding = new Thickness(4, 0, 4, 0),
                                DataContext = r.DataContext,
                                Tag = "number"
                            });
                        }
                        if (item.ayah_number != 1)
                            paragraph1.Inlines.Add(grid);
                    }
                }
            }

            // The last verse on the page has no following verse change, so its pending icons are
            // emitted here with the page's last row.
            if (lstUserfav != null && lstUserfav.Count > 0)
            {
                paragraph1.Inlines.Add(AddFavorit(ayahWarkMadina.LastOrDefault(), lstUserfav[0]));
                foreach (var item2 in lstUserfav)
                {
                    lstPageFatoret.Remove(item2);
                }
                lstUserfav = null;
            }
            if (lstUserNote != null && lstUserNote.Count > 0)
            {
                paragraph1.Inlines.Add(AddNote(ayahWarkMadina.LastOrDefault(), lstUserNote[0]));
                foreach (var item2 in lstUserNote)
                {
                    lstPageNotes.Remove(item2);
                }
                lstUserNote = null;
            }
            if (lstUserSave != null && lstUserSave.Count > 0)
            {
                paragraph1.Inlines.Add(AddRecorder(ayahWarkMadina.LastOrDefault(), lstUserSave[0]));
                foreach (var item2 in lstUserSave)
                {
                    lstPagesavea.Remove(item2);
                }
                lstUserSave = null;
            }

            // Last line for QCF Font
            if (ayahWarkMadina.Count > 0)
            {
                // Layout is set only when rows exist, and with no rows no paragraph is appended.
                // MaxHeight stacking makes each line at least lineHeight tall, or taller when an
                // inline needs more.
                paragraph1.TextAlignment = TextAlignment.Center;
                paragraph1.LineStackingStrategy= LineStackingStrategy.MaxHeight;
                paragraph1.LineHeight = lineHeight;
                if (pageNumber == 1 || pageNumber == 2)
                {
                    ImageBrush image23 = new ImageBrush();
                    Image imgFrame = new Image();
                    imgFrame.Source = new BitmapImage(new Uri("pack://application:,,,/MelroBex;component/assets/Background/PageFram3xV2.png"));
                    image23.ImageSource = imgFrame.Source;

                    // On pages 1 and 2 the padding pushes the text inside the frame image: for a
                    // height of 900, 225 at the top and about 265 at the bottom.
                    paragraph1.Padding = new Thickness(0, App.QuranSetting.Hight / 4, 0, App.QuranSetting.Hight / 3.4);
                    paragraph1.Background = image23;
                }
                else
                {
                    paragraph1.Background = null;
                }
                // The paragraph is appended after any blocks already in the document; nothing here
                // clears earlier content.
                flowDocumentScrollViewer.Document.Blocks.Add(paragraph1);
            }

            if (ayahWarkMadina.Count > 0)
            {
                // surahsList gets one entry per surah on the page, in row order, carrying the
                // verse number of that surah's first row.
                List<Sqlite.DataModel.ayah> surahsList = new List<Sqlite.DataModel.ayah>();
                foreach (var item in ayahWarkMadina)
                {

                    Sqlite.DataModel.ayah ayahTemp = new Sqlite.DataModel.ayah
                    {
                        ayah_number = item.ayah_number,
                        surah_id = item.surah_id,
                    };



                    if (surahsList.Where(x => x.surah_id == item.surah_id).ToList().Count == 0)
                    {
                        // A first row numbered 0 is listed as verse 1. Rows with a surah_id of 0
                        // or less are left out.
                        if (ayahTemp.ayah_number == 0)
                            ayahTemp.ayah_number = 1;

                        if (ayahTemp.surah_id > 0)
                            surahsList.Add(ayahTemp);
                    }

                }


                // LoadPageInfo receives the surahs in the order they appear on the page.
                LoadPageInfo(surahsList);


            }
        }
    }
}
