/*
 * Builds one page of the New Madina mushaf as a single WPF Paragraph and appends it to the page's
 * FlowDocument viewer. LoadNewMadinaMoshaf sizes the viewer and text from App.QuranSetting and
 * picks the glyph font for the page. It then walks the page's ayah_madina rows: type 1 rows become
 * one Run per word, type 0 rows become surah title grids, and type 4 rows add a fixed filler line.
 * Ayah-end markers and the user's favorite, note and recording icons are inserted as the walk
 * crosses from one ayah to the next, using loop state that carries the previous ayah's matches.
 * The page's ayah and surah pairs are finally handed to LoadPageInfo.
 */
using MelroBex.Sqlite.DataModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using GalaSoft.MvvmLight.CommandWpf;
using System.Windows.Threading;
using System.ComponentModel;
using static System.Net.Mime.MediaTypeNames;
using System.Security.Policy;
using Svg;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using MelroBex.Sqlite.UserEngine;
using Svg.Pathing;
using MelroBex.UserControls.Main;
using MelroBex.Helpers;

namespace MelroBex.UserControls.Main
{
    /// <summary>
    /// Interaction logic for QuranViewUC.xaml
    /// </summary>
    public partial class QuranViewUC : UserControl, INotifyPropertyChanged
    {



        /// <summary>
        /// Renders the given page for the given moshaf id; page 0 returns at once. Pages 1 and 2
        /// get their own sizes, a framed background, padding and no title image. The rows are read
        /// in the order the query returns them, with no explicit sort, so line grouping and
        /// ayah-change detection depend on that order.
        /// </summary>
        public void LoadNewMadinaMoshaf(long pageNumber, long moshafId)
        {
            if (pageNumber == 0) return;
            flowDocumentScrollViewer.Width = App.QuranSetting.Width;
            flowDocumentScrollViewer.Height = App.QuranSetting.Hight;
            // With a height of 900 the line height is 900/15 = 60 on ordinary pages and 900/18.5 =
            // 48.6, truncated to 48, on pages 1 and 2. Because the result is an int, the marker
            // margins derived from it below use integer division.
            int LineHeight = (pageNumber == 1|| pageNumber == 2 ? (int)(App.QuranSetting.Hight / 18.5) : (int)(App.QuranSetting.Hight / 15f));
            // With a width of 600 the word font size is 30 on ordinary pages, or 26 on pages 1 and
            // 2, since 600/23 ≈ 26.1 truncates to 26.
            int FontHeight = (pageNumber == 1 || pageNumber == 2 ? (int)(App.QuranSetting.Width / 23) : (int)(App.QuranSetting.Width / 20));


            // The header texts are 4 points smaller than the words, e.g. 26 for a word size of 30.
            this.txtPageNumber.FontSize = this.txtHizb.FontSize = this.txtPart.FontSize = this.txtSurah.FontSize = FontHeight - 4;

            // The favorite, note and recording lists are filtered by page only, not by moshaf.
            // They are new lists from ToList that the loop shrinks as icons are placed, so what is
            // left at the end is handled after the loop.
            var user_favPage = new SqliteDContextServiceUser().user_favorites.Where(x => x.favorite_page_id == pageNumber).ToList();

            var user_notesPage = new SqliteDContextServiceUser().user_notes.Where(x => x.notes_page_id == pageNumber).ToList();

            var user_savesPage = new SqliteDContextServiceUser().user_saves.Where(x => x.save_page_id == pageNumber).ToList();

            // The bookmark lookup uses App.QuranSetting.MoshafID rather than the moshafId
            // parameter; only whether a match exists matters.
            var ListBookMark = new SqliteDContextServiceUser().user_fasil.Where(x => x.page_id == pageNumber
            && x.mashaf_id == App.QuranSetting.MoshafID).FirstOrDefault();


            // Each page has its own glyph font, named .#QCF2 plus the page number padded to three
            // digits: page 7 gives .#QCF2007, page 45 gives .#QCF2045 and page 207 gives
            // .#QCF2207. The initial value is replaced on every path.
            var font = ".#QCF2001";

            if (pageNumber < 10)
            {
                font = ".#QCF200" + pageNumber.ToString();
            }
            else
            {
                if (pageNumber < 100)
                {
                    font = ".#QCF20" + pageNumber.ToString();
                }
                else
                    font = ".#QCF2" + pageNumber.ToString();
            }

            // The family is resolved from the NewMadina fonts folder in the application resources.
            // The same object is stored in NewMadinaFont and used for every word Run below.
            FontFamily fontFamilyNewMadina = new FontFamily(new Uri("pack://application:,,,/MelroBex;component/Styles/Fonts/ar/NewMadina/"), font);

            NewMadinaFont = fontFamilyNewMadina;

            if (ListBookMark != null)
            {
                RdbtnMuMarkOnPage.IsChecked = true;
            }
            else
            {
                RdbtnMuMarkOnPage.IsChecked = false;
            }

            //كل لصفحة هي فقرة
            Paragraph paragraphPage = new Paragraph();

            var list_Ayahs = sqliteDContext.ayah_madina.Where(a => a.page_id == pageNumber && a.Masahef_id == moshafId).ToList();
            
            // strLine_ayah holds the text of the line being built and line holds its line number.
            // ayahNumber is the ayah last seen; because it starts at 0, the first row counts as a
            // new ayah unless it is itself ayah 0.
            string strLine_ayah = "";
            var line = 0L;
            var ayahNumber = 0L;

            // These hold the user entries that match the ayah being emitted. Their icons are
            // written only when the next ayah begins or after the loop, so they follow that ayah's
            // text and marker.
            List<user_favorites> ayahFavLast = new List<user_favorites>();
            List<user_notes> ayahNoteLast = new List<user_notes>();
            List<user_saves> ayahStatLast = new List<user_saves>();


            // One marker image brush is shared by every ayah-end Grid on the page.
            ImageBrush iBrusEubReceiv = new ImageBrush();

            System.Windows.Controls.Image AyahEndAyahNumberIMGTestLine = new System.Windows.Controls.Image();

            AyahEndAyahNumberIMGTestLine.Source = new BitmapImage(new Uri("pack://application:,,,/MelroBex;component/assets/New/ayahNumber.png"));

            iBrusEubReceiv.ImageSource = AyahEndAyahNumberIMGTestLine.Source;

            foreach (var item in list_Ayahs)
            {
                //حالة التغيير من اية الى اية
                if (ayahNumber != item.ayah_number)
                {

                    #region ايقونة اية
                    // Before the new ayah starts, the previous ayah may still end in the font's
                    // own end glyph. The inline before last is the last word Run, because each
                    // word is followed by a 0.1-size space Run. If the previous ayah already got a
                    // marker Grid, that inline is the space Run, whose trimmed text is empty, so
                    // nothing happens; this path acts only after an ayah that got no marker, such
                    // as ayah 1.
                    if (item.Type == 1)
                    {
                        var LastInline = paragraphPage.Inlines.SkipLast(1).LastOrDefault();
                        if (LastInline is Run runLast && !string.IsNullOrEmpty(runLast.Text.Trim()))
                        {
                            var runLastData = LastInline.DataContext;
                            var runLastFontFamily = LastInline.FontFamily;
                            var runLastFontSize = LastInline.FontSize;
                            //مكان الخط من رقم الاية
                            //استخراج رقم الاية من نهاية السطر بعد إزالة الفارغة
                            string LastTextRemove = "";

                            // The last character of the word is split off. For text of length 1 it
                            // is the whole text; otherwise Remove(0, Length - 1) keeps only the
                            // final character, e.g. a four-character word keeps its fourth.
                            if (runLast.Text.Length == 1)
                            {
                                LastTextRemove = runLast.Text;
                            }
                            else
                            {
                                LastTextRemove = runLast.Text.Remove(0, runLast.Text.Length - 1);
                            }

                            //إزالة رقم الاية من نهاية السطر
                            runLast.Text = runLast.Text.Remove(runLast.Text.Length - 1);
                            //ايقونة رقم الاية

                            var AyahEndGrid = new Grid
                            {
                                Background = iBrusEubReceiv,

                                Margin = pageNumber == 1 || pageNumber == 2 ? new Thickness(0, 0, 4, -10) : new Thickness(0, 0, 4, -10)
                                ,
                                MinWidth = 25,
                                Height = pageNumber == 1 || pageNumber == 2 ? LineHeight / 1.1 : LineHeight / 1.4
                                ,
                                Tag = "number"
                            };

                            // The number shown is item.ayah_number - 1, the ayah that just ended,
                            // which assumes ayahs arrive in sequence. On pages 1 and 2 the number
                            // is shifted up less: with LineHeight 48 the top margin is -48/5 = -9
                            // in integer arithmetic. A normal page with LineHeight 60 gets -60/3 =
                            // -20 plus horizontal padding.
                            if (pageNumber == 1 || pageNumber == 2)
                            {
                                AyahEndGrid.Children.Add(new TextBlock()
                                {
                                    Text = GetArabicNumber((item.ayah_number - 1).ToString()),
                                    FontFamily = MelroBex.Helpers.GeneralSetting.KTraditionalNaskh,
                                    FlowDirection = FlowDirection.LeftToRight,
                                    FontSize = 10,
                                    Margin = new Thickness(0, -LineHeight / 5, 0, 0),
                                    DataContext = runLastData
                                    ,
                                    Tag = "number"
                                });
                            }
                            else
                            {
                                AyahEndGrid.Children.Add(new TextBlock()
                                {
                                    Text = GetArabicNumber((item.ayah_number - 1).ToString()),
                                    FontFamily = MelroBex.Helpers.GeneralSetting.KTraditionalNaskh,
                                    FlowDirection = FlowDirection.LeftToRight,
                                    FontSize = 10,
                                    Margin = new Thickness(0, -LineHeight / 3, 0, 0),
                                    Padding = new Thickness(4, 0, 4, 0),
                                    DataContext = runLastData
                                    ,
                                    Tag = "number"
                                });
                            }

                            //إذا كان يجب ان يكون رقم الاية بجانب الاية
                            if (item.ayah_number != 1)
                            {
                                // When the new ayah is not ayah 1, the drawn marker replaces the
                                // removed glyph. When it is ayah 1, the grid is dropped and the
                                // removed character is put back in its own Run with the old font,
                                // size and data.
                                paragraphPage.Inlines.Add(AyahEndGrid);
                            }
                            //إذا كان يجب ان يكون رقم الاية أسفل الاية
                            if (item.ayah_number == 1)
                            {
                                paragraphPage.Inlines.Add(new Run(LastTextRemove)
                                {
                                    FontFamily = runLastFontFamily,
                                    FlowDirection = FlowDirection.LeftToRight,
                                    FontSize = runLastFontSize,
                                    DataContext = runLastData
                                    ,
                                    Tag = "number"
                                });
                            }

                        }
                    }

                    #endregion ايقونة اية

                    #region  (ايقونة المفضل،ملاحظة،تسجيل ) الايقونات

                    {
                        //إضافة ايقونات المفضل 
                        if (ayahFavLast != null && ayahFavLast.Count > 0)
                        {
                            // Only the first matching entry of each kind gets an icon, but all
                            // matches are removed from the page list so the pass after the loop
                            // does not draw them again. The icon is passed the page's last row,
                            // not the current row. Setting the list to null has no effect here,
                            // because it is reassigned a few lines below.
                            paragraphPage.Inlines.Add(AddFavorit(list_Ayahs.LastOrDefault(), ayahFavLast[0]));
                            //مسح المفضلات من قائمة ايقونات المفضلات المضافة 
                            foreach (var CaFav in ayahFavLast)
                            {
                                user_favPage.Remove(CaFav);
                            }
                            //استرجاع قيمة المفضل الافتراضية 
                            ayahFavLast = null;
                        }
                        //إضافة ايقونة الملاحظة
                        if (ayahNoteLast != null && ayahNoteLast.Count > 0)
                        {
                            paragraphPage.Inlines.Add(AddNote(list_Ayahs.LastOrDefault(), ayahNoteLast[0]));
                            //مسح الملاحظات من قائمة ايقونات الملاحظات المضافة
                            foreach (var CaNot in ayahNoteLast)
                            {
                                user_notesPage.Remove(CaNot);
                            }
                        }
                        //إضافة ايقونة التسجيل 
                        if (ayahStatLast != null && ayahStatLast.Count > 0)
                        {
                            paragraphPage.Inlines.Add(AddRecorder(list_Ayahs.LastOrDefault(), ayahStatLast[0]));
                            //مسح التسجيلات من قائمة ايقونات التسجيلات المضافة
                            foreach (var CaSts in ayahStatLast)
                            {
                                user_savesPage.Remove(CaSts);
                            }
                            //استرجاع قيمة التسجيلات الافتراضية 
                            ayahStatLast = null;
                        }
                        //حالة هناك اية من الايات ذات الايقونة 
                        ayahFavLast = user_favPage.Where(x => x.favorite_ayah_id == item.ayah_number && x.favorite_sura_id == item.surah_id).ToList();
                        // Matches for the new ayah are found by ayah and surah number among what
                        // remains in each page list.
                        ayahNoteLast = user_notesPage.Where(x => x.notes_ayah_id == item.ayah_number && x.notes_sura_id == item.surah_id).ToList();
                        ayahStatLast = user_savesPage.Where(x => x.save_ayah_id == item.ayah_number && x.save_sura_id == item.surah_id).ToList();

                        // Because ayahNumber is updated here, this whole block runs once per ayah,
                        // for the first row of any type that carries a new number.
                        ayahNumber = item.ayah_number;
                    }

                    #endregion  (ايقونة المفضل،ملاحظة،تسجيل ) الايقونات



                }
                //إضافة الايات
                if (item.Type == 1)
                {

                    var ayahInfoLastAll = list_Ayahs.Where(x => x.ayah_number == item.ayah_number && x.surah_id == item.surah_id).OrderByDescending(x => x.line_number).ToList();
                    var ayahInfoLast = ayahInfoLastAll.OrderByDescending(x => x.page_id).FirstOrDefault();

                    // A row whose text ends in a carriage return has that character cut from the
                    // entity itself, so the split below sees no trailing control character.
                    foreach (var itemON in ayahInfoLastAll.Where(x => x.Text.EndsWith("\r")).ToList())
                    {
                        if (itemON.ID == item.ID)
                        {
                            item.Text = item.Text.Remove(item.Text.Length - 1, 1);
                        }
                    }

                    // A row on the line already open is appended to it. A row with a new line
                    // number first closes the previous line.
                    if (line == item.line_number)
                    {
                        strLine_ayah += item.Text;


                        // Each word becomes its own Run in the page font, carrying the row as
                        // DataContext, followed by a 0.1-size space Run that adds almost no width.
                        // This pattern is why later code looks at the inline before last to find
                        // the last word.
                        var t = item.Text.Split(' ', StringSplitOptions.RemoveEmptyEntries);

                        foreach (var itemtOut in t)
                        {
                            if (itemtOut.ToString() != " ")
                            {
                                // One specific glyph on the page that uses .#QCF2207 gets an extra
                                // visible space Run of size 18.1 before it.
                                if (itemtOut == "ﱓ" && font == ".#QCF2207")
                                {
                                    paragraphPage.Inlines.Add(new Run(" ")
                                    {
                                        FontSize = 18.1 ,
                                        DataContext = item
                                    });
                                }
                                paragraphPage.Inlines.Add(new Run(itemtOut)
                                {
                                    FontFamily = fontFamilyNewMadina,
                                    FontSize = FontHeight,
                                    DataContext = item
                                }
                                );
                                paragraphPage.Inlines.Add(new Run(" ")
                                {
                                    FontSize = 0.1,
                                    DataContext = item
                                }
                                );
                            }
                        }


                    }

                    else
                    {
                        
                        // The very first text row finds strLine_ayah empty, so no separator comes
                        // before the page's first line. Otherwise a 0.1-size carriage-return Run
                        // divides the previous line from this one.
                        if (!string.IsNullOrEmpty(strLine_ayah))
                        {
                            paragraphPage.Inlines.Add(new Run("\r")
                            {
                                FontSize = 0.1,
                                DataContext = item
                            }
                               );
                        }


                        var tIn = item.Text.Split(' ', StringSplitOptions.RemoveEmptyEntries);

                        foreach (var itemtIn in tIn)
                        {
                            if (itemtIn.ToString() != " ")
                            {
                                paragraphPage.Inlines.Add(new Run(itemtIn)
                                {
                                    FontFamily = fontFamilyNewMadina,
                                    FontSize = FontHeight,
                                    DataContext = item
                                });
                                paragraphPage.Inlines.Add(new Run(" ")
                                {
                                    FontSize = 0.1,
                                    DataContext = item
                                }
                                );
                            }
                        }


                        // The open line now becomes this row's line, seeded with its text.
                        strLine_ayah = "";
                        line = item.line_number;

                        strLine_ayah = item.Text;
                    }
                   


                    // After the row's words are added, the inline before last is again the last
                    // word Run. If this row lies on the ayah's last line, a marker with the
                    // current ayah number follows it. Ayah 1 gets no marker here, so the
                    // ayah-change path later handles the glyph it leaves behind.
                    var LastInlineSky1 = paragraphPage.Inlines.SkipLast(1).LastOrDefault() as Run;

                    if (item.line_number == ayahInfoLast.line_number && !string.IsNullOrEmpty(LastInlineSky1.Text))
                    {
                        var runLastData = LastInlineSky1.DataContext;
                        var AyahEndGrid = new Grid
                        {
                            Background = iBrusEubReceiv,

                            Margin = pageNumber == 1 || pageNumber == 2 ? new Thickness(0, 0, 3, -10) : new Thickness(0, 0, 4, -10),
                            MinWidth = 25,
                            Height = pageNumber == 1 || pageNumber == 2 ? LineHeight / 1.1 : LineHeight / 1.4
                            ,
                            Tag = "number"
                        };

                        // Uses the same sizing split as the marker placed at an ayah change,
                        // except that pages 1 and 2 get a right margin of 3 here.
                        if (pageNumber == 1 || pageNumber == 2)
                        {
                            AyahEndGrid.Children.Add(new TextBlock()
                            {
                                Text = GetArabicNumber((item.ayah_number).ToString()),
                                FontFamily = MelroBex.Helpers.GeneralSetting.KTraditionalNaskh,
                                FlowDirection = FlowDirection.LeftToRight,
                                FontSize = 10,
                                Margin = new Thickness(0, -LineHeight / 5, 0, 0),
                                DataContext = runLastData
                                ,
                                Tag = "number"
                            });
                        }
                        else
                        {
                            AyahEndGrid.Children.Add(new TextBlock()
                            {
                                Text = GetArabicNumber((item.ayah_number).ToString()),
                                FontFamily = MelroBex.Helpers.GeneralSetting.KTraditionalNaskh,
                                FlowDirection = FlowDirection.LeftToRight,
                                FontSize = 10,
                                Margin = new Thickness(0, -LineHeight / 3, 0, 0),
                                Padding = new Thickness(4, 0, 4, 0),
                                DataContext = runLastData
                                ,
                                Tag = "number"
                            });
                        }
                        //إذا كان يجب ان يكون رقم الاية بجانب الاية
                        if (item.ayah_number != 1)
                        {
                            paragraphPage.Inlines.Add(AyahEndGrid);
                        }
                    }


                }
                #region اسماء السور
                // A surah title row becomes a Grid holding the title image and the title text in
                // the titles font. On pages 1 and 2 the image source is cleared, so the brush is
                // empty and only text shows. There the grid is Hight/6.2 tall, e.g. 145 for a
                // height of 900, against Hight/22, about 41, on other pages.
                if (item.Type == 0)
                {
                    ImageBrush iBrusEubReceivSuraTitle = new ImageBrush();

                    System.Windows.Controls.Image AyahEndAyahNumberIMGTestLineYouness = new System.Windows.Controls.Image();

                    AyahEndAyahNumberIMGTestLineYouness.Source = new BitmapImage(new Uri("pack://application:,,,/MelroBex;component/assets/SurahTitle-Light.png"));
                    if (pageNumber == 1 || pageNumber == 2)
                    {
                        AyahEndAyahNumberIMGTestLineYouness.Source = null;
                    }
                    iBrusEubReceivSuraTitle.ImageSource = AyahEndAyahNumberIMGTestLineYouness.Source;



                    //الحاوية التي تتكون من: 1-صورة العنوان
                    var grid = new Grid
                    {
                        Background = iBrusEubReceivSuraTitle,
                        Height = (pageNumber == 1 || pageNumber == 2 ? App.QuranSetting.Hight / 6.2 : App.QuranSetting.Hight / 22),
                        Width = App.QuranSetting.Width - 25,
                        VerticalAlignment = VerticalAlignment.Bottom,
                        HorizontalAlignment = HorizontalAlignment.Stretch,

                    };

                    //                      2-نص العنوان
                    grid.Children.Add(new TextBlock()
                    {
                        Text = item.Text.Replace("ﮌ", ""),
                        Height = (pageNumber == 1 || pageNumber == 2 ? App.QuranSetting.Hight / 6 : App.QuranSetting.Hight / 20),
                        LineStackingStrategy = LineStackingStrategy.BlockLineHeight,
                        HorizontalAlignment = HorizontalAlignment.Stretch,
                        VerticalAlignment = VerticalAlignment.Center,
                        FontFamily = MelroBex.Helpers.GeneralSetting.QuranTitlesFont,
                        FontSize = (pageNumber == 1 || pageNumber == 2 ? FontHeight + 3 : FontHeight - 5),
                    });
                    // The Grid is added to the page paragraph as an inline element. The alignment
                    // and black foreground set here apply to the whole paragraph, not only the
                    // title.
                    paragraphPage.Inlines.Add(grid);
                    paragraphPage.TextAlignment = TextAlignment.Center;
                    paragraphPage.Foreground = new SolidColorBrush(Colors.Black);

                    paragraphPage.TextAlignment = TextAlignment.Center;

                }
                #endregion اسماء السور

                #region نهاية الصفحة
                //لتمكين جعل الصفحة السفلى فارغة
                if (item.Type == 4)
                {
                    // A type 4 row adds a fixed glyph line in the font for page 210, followed by a
                    // vertical tab, and centres the paragraph.
                    var fonttest = new FontFamily(new Uri("pack://application:,,,/MelroBex;component/Styles/Fonts/ar/NewMadina/"), ".#QCF2210");
                    paragraphPage.Inlines.Add(new Run("ﱁ ﱂ ﱃ ﱄ\v")
                    {
                        FontFamily = fonttest,
                        FontSize = FontHeight
                    }
                        );
                    paragraphPage.TextAlignment = TextAlignment.Center;
                    // Clearing strLine_ayah means the next text row opens its line with no
                    // separator Run. If no text row follows, the check after the loop finds an
                    // empty line.
                    strLine_ayah = "";
                }
                #endregion نهاية الصفحة  
            }

            //إذا كان في السطر الأخير من الصفحة نص
            if (!string.IsNullOrEmpty(strLine_ayah))
            {
                //حالة أن يكون للسطر الاول في الصفحة ايقونة 
                if (ayahFavLast.Count == 0 && ayahNoteLast.Count == 0 && ayahStatLast.Count == 0)
                {
                    // When no ayah kept matches at the end, every entry still left in the page
                    // lists refers to no ayah the loop met. Each such entry gets its own icon and
                    // is passed the page's first row.
                    if (user_favPage != null && user_favPage.Count > 0)
                    {
                        foreach (var CaFav in user_favPage)
                        {
                            paragraphPage.Inlines.Add(AddFavorit(list_Ayahs.FirstOrDefault(), CaFav));
                        }
                    }

                    if (user_notesPage != null && user_notesPage.Count > 0)
                    {
                        foreach (var CaNot in user_notesPage)
                        {
                            paragraphPage.Inlines.Add(AddNote(list_Ayahs.FirstOrDefault(), CaNot));
                        }
                    }
                    if (user_savesPage != null && user_savesPage.Count > 0)
                    {
                        foreach (var CaSts in user_savesPage)
                        {
                            paragraphPage.Inlines.Add(AddRecorder(list_Ayahs.FirstOrDefault(), CaSts));
                        }
                    }
                }
                else //حالة أن يكون هناك ايقونة في السطر الاخير لذلك يجب إدراجها الان
                {
                    //إضافة ايقونات المفضل 
                    if (ayahFavLast != null && ayahFavLast.Count > 0)
                    {
                        // Otherwise only the last ayah's pending icons are drawn, one per kind,
                        // and passed the page's last row. Entries left over for other ayahs are
                        // not drawn on this path.
                        paragraphPage.Inlines.Add(AddFavorit(list_Ayahs.LastOrDefault(), ayahFavLast[0]));
                        //مسح المفضلات من قائمة ايقونات المفضلات المضافة 
                        foreach (var CaFav in ayahFavLast)
                        {
                            user_favPage.Remove(CaFav);
                        }
                    }
                    //إضافة ايقونة الملاحظة
                    if (ayahNoteLast != null && ayahNoteLast.Count > 0)
                    {
                        paragraphPage.Inlines.Add(AddNote(list_Ayahs.LastOrDefault(), ayahNoteLast[0]));
                        //مسح الملاحظات من قائمة ايقونات الملاحظات المضافة
                        foreach (var CaNot in ayahNoteLast)
                        {
                            user_notesPage.Remove(CaNot);
                        }
                    }
                    //إضافة ايقونة التسجيل 
                    if (ayahStatLast != null && ayahStatLast.Count > 0)
                    {
                        paragraphPage.Inlines.Add(AddRecorder(list_Ayahs.LastOrDefault(), ayahStatLast[0]));
                        //مسح التسجيلات من قائمة ايقونات التسجيلات المضافة
                        foreach (var CaSts in ayahStatLast)
                        {
                            user_savesPage.Remove(CaSts);
                        }
                    }
                }
                // BlockLineHeight with the computed height gives every line the same pitch, e.g.
                // 60 units on an ordinary page of height 900, whatever glyph sizes and marker
                // grids the line holds.
                paragraphPage.TextAlignment = TextAlignment.Center;
                paragraphPage.LineStackingStrategy = LineStackingStrategy.BlockLineHeight;
                paragraphPage.LineHeight = LineHeight;

                if (pageNumber == 1 || pageNumber == 2)
                {
                    ImageBrush iBrusEubReceiv1 = new ImageBrush();

                    System.Windows.Controls.Image AyahEndAyahNumberIMGPage = new System.Windows.Controls.Image();

                    AyahEndAyahNumberIMGPage.Source = new BitmapImage(new Uri("pack://application:,,,/MelroBex;component/assets/Background/PageFram3xV2.png"));
                    AyahEndAyahNumberIMGPage.Height = App.QuranSetting.Hight;
                    // Pages 1 and 2 draw a framed background image behind the paragraph and push
                    // the text inside the frame. With a height of 900 the padding is 225 above and
                    // about 265 below.
                    paragraphPage.Padding = new Thickness(0, App.QuranSetting.Hight / 4, 0, App.QuranSetting.Hight / 3.4);

                    iBrusEubReceiv1.ImageSource = AyahEndAyahNumberIMGPage.Source;
                    paragraphPage.Background = iBrusEubReceiv1;

                }
                else
                {
                    paragraphPage.Background = null;
                }

                // The paragraph is appended to the existing document blocks; nothing here removes
                // earlier ones. This line runs only when the last open line holds text.
                flowDocumentScrollViewer.Document.Blocks.Add(paragraphPage);
            }

            // Builds the pairs sent to LoadPageInfo. Ayah 0 is reported as ayah 1, rows with a
            // surah id of 0 or below are dropped, and a row is skipped if its own ayah and surah
            // are already listed. Because the check uses the row's original number, an ayah 0
            // entry stored as 1 also absorbs the following ayah 1 row.
            if (list_Ayahs.Count > 0)
            {
                List<ayah> ListSoraAnyah = new List<ayah>();

                foreach (var item in list_Ayahs.ToList())
                {
                    ayah info = new ayah { ayah_number = item.ayah_number, surah_id = item.surah_id };
                    if (ListSoraAnyah.Where(x => x.ayah_number == item.ayah_number && x.surah_id == item.surah_id).ToList().Count == 0)
                    {
                        if (info.ayah_number == 0)
                        {
                            info.ayah_number = 1;
                        }
                        if (info.surah_id <= 0)
                        {
                            continue;
                        }
                        ListSoraAnyah.Add(info);
                    }
                }
                LoadPageInfo(ListSoraAnyah);
            }



        }

    }
}
