/*
 * Renders one page of an image-based Quran edition into the control's FlowDocumentScrollViewer,
 * with per-ayah markers and surah titles drawn over the scanned page. LoadImageMoshaf finds the
 * edition's download row and builds the page image path. It draws the page, the marker images and
 * the text into a DrawingVisual, rasterizes that with RenderTargetBitmap, and makes the result the
 * single paragraph of the viewer's document. It then collects the first ayah of each surah on the
 * page and passes that list to LoadPageInfo. The private size helpers return font sizes and
 * coordinate factors keyed on App.QuranSetting.MoshafID, so that setting must name the edition
 * being drawn when the method runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using MelroBex.Sqlite.Engine;
using MelroBex.Sqlite.DataModel;
using MelroBex.Sqlite.UserEngine;
using MelroBex.Helpers;
using Image = System.Windows.Controls.Image;
using Point = System.Windows.Point;

namespace MelroBex.UserControls.Main
{
    /// <summary>
    /// Interaction logic for QuranViewUC.xaml
    /// </summary>
    public partial class QuranViewUC : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Draws page pageNumber of edition mushfeId and replaces the viewer's document with it. It
        /// returns early without replacing the document when the page is past MoshafLastPage, when
        /// the edition has no download row, or when the page image file is missing. The marker
        /// image for each ayah depends on the user's favourites, notes and the fasil row for the
        /// page. mushfeId picks the folder and the file suffix, but most other choices below read
        /// App.QuranSetting.MoshafID instead.
        /// </summary>
        [Obsolete]
        public void LoadImageMoshaf(long pageNumber, long mushfeId)
        {
            // A zero edition id means the currently selected edition.
            if (mushfeId == 0)
                mushfeId = App.QuranSetting.MoshafID;

            // Pages beyond the edition's last page are ignored, and the current display stays as
            // it is.
            if (pageNumber > App.QuranSetting.MoshafLastPage)
                return;

            // If no download row exists for the edition, `masahef_download` is null and nothing
            // is drawn.
            var masahef_download = sqliteDContextUser.masahef_download.Where(m => m.masahef_id == mushfeId).FirstOrDefault();
            if (masahef_download == null)
                return;
            // The viewer is resized and given its margin before the image file is checked, so
            // these changes remain even when the page file turns out to be missing.
            flowDocumentScrollViewer.Width = App.QuranSetting.Width;
            flowDocumentScrollViewer.Height = App.QuranSetting.Hight;

            // Odd pages get an 8-unit gap on the right and even pages on the left; for example,
            // page 3 gets Thickness(0, 0, 8, 0) and page 4 gets Thickness(8, 0, 0, 0).
            if (pageNumber % 2 != 0)
            {
                flowDocumentScrollViewer.Margin = new Thickness(0, 0, 8, 0);
            }
            else
            {
                flowDocumentScrollViewer.Margin = new Thickness(8, 0, 0, 0);
            }

            var highlights = sqliteDContextUser.highlights.Where(x => x.page_id == pageNumber && x.moshaf_id == App.QuranSetting.MoshafID).ToList();
            // Each marker row gives a type and the coordinates markX1, markY1, markX2 and markY2,
            // which GetRect and the title code below turn into drawing positions.
            var markerRectangles = sqliteDContextUser.markerRectangles.Where(x => x.page_id == pageNumber && x.moshaf_id == App.QuranSetting.MoshafID).ToList();

            // The file name is the page number padded to at least three digits, so page 7 becomes
            // "007" and page 604 stays "604", under data/masahef/<short_name>/ in the application
            // folder.
            var expectedImageMoshaf = AppDomain.CurrentDomain.BaseDirectory + @"data/masahef/" + masahef_download.short_name + "/" + pageNumber.ToString("D3");
            if (mushfeId == 18 || mushfeId == 15 || mushfeId == 16 || mushfeId == 17 || mushfeId == 13)
            {
                expectedImageMoshaf += "-mod.png";
            }
            else
            {
                expectedImageMoshaf += "-mod@3x.png";
            }

            // Debug.WriteLine is compiled only into DEBUG builds, so release builds do not log the
            // path.
            Debug.WriteLine(expectedImageMoshaf);

            // When the file is missing, nothing below runs: the document keeps its previous page
            // and LoadPageInfo is not called.
            if (File.Exists(expectedImageMoshaf))
            {
                // The page bitmap's pixel size sets both the drawing area and the base size of the
                // rendered bitmap.
                BitmapImage bitmapImage1 = new BitmapImage(new Uri(expectedImageMoshaf));
                ImageBrush imageBrush1 = new ImageBrush();
                DrawingVisual drawingVisual = new DrawingVisual();

                // Favourites, notes and saves are matched by page and RewayID, while the fasil row
                // is matched by page and MoshafID. Only the first fasil row for the page is kept,
                // so at most one ayah number on the page can get the fasil marker.
                List<user_favorites> listFavourite = new SqliteDContextServiceUser().user_favorites.Where(x => x.favorite_page_id == pageNumber && x.Rawaya_id == App.QuranSetting.RewayID).ToList();
                List<user_notes> listnotes = new SqliteDContextServiceUser().user_notes.Where(x => x.notes_page_id == pageNumber && x.Rawaya_id == App.QuranSetting.RewayID).ToList();
                List<user_saves> listsaves = new SqliteDContextServiceUser().user_saves.Where(x => x.save_page_id == pageNumber && x.Rawaya_id == App.QuranSetting.RewayID).ToList();
                user_fasil fasil = new SqliteDContextServiceUser().user_fasil.Where(x => x.page_id == pageNumber && x.mashaf_id == App.QuranSetting.MoshafID).FirstOrDefault();

                // A DrawingVisual's content is committed only when its DrawingContext is closed,
                // so the Render call further down must come after this using block ends.
                using (DrawingContext drawingContext1 = drawingVisual.RenderOpen())
                {
                    // The page is drawn first, at its pixel size from the origin, so every marker
                    // and title drawn afterwards lies on top of it.
                    drawingContext1.DrawImage(bitmapImage1, new Rect(0.0, 0.0, bitmapImage1.PixelWidth, bitmapImage1.PixelHeight));
                    // Marker rows of type 0 get an ayah-number marker and type 1 a surah title;
                    // rows with any other type draw nothing.
                    foreach (markerRectangles markerRectanglesDB in markerRectangles)
                    {
                        // The page-level lists are already limited to this page and reading; these
                        // filters narrow them to this marker's surah and ayah.
                        List<user_favorites> currentFavoriteAyah = listFavourite.Where(x => x.favorite_ayah_id == markerRectanglesDB.aya_id && x.favorite_sura_id == markerRectanglesDB.sura_id && x.Rawaya_id == App.QuranSetting.RewayID).ToList();

                        List<user_notes> currentNotesAyah = listnotes.Where(x => x.notes_ayah_id == markerRectanglesDB.aya_id && x.notes_sura_id == markerRectanglesDB.sura_id && x.Rawaya_id == App.QuranSetting.RewayID).ToList();

                        List<user_saves> currentSavesAyah = listsaves.Where(x => x.save_ayah_id == markerRectanglesDB.aya_id && x.save_sura_id == markerRectanglesDB.sura_id && x.Rawaya_id == App.QuranSetting.RewayID).ToList();

                        // GetRect is called twice with different mode strings: rect sizes the
                        // marker image, and rectText is used only for its Location as the text
                        // origin.
                        Rect rect = GetRect(markerRectanglesDB.page_id, bitmapImage1.PixelWidth, bitmapImage1.PixelHeight, markerRectanglesDB.markX1, markerRectanglesDB.markY1, markerRectanglesDB.markX2, markerRectanglesDB.markY2, "ayahNumber");
                        Rect rectText = GetRect(markerRectanglesDB.page_id, bitmapImage1.PixelWidth, bitmapImage1.PixelHeight, markerRectanglesDB.markX1, markerRectanglesDB.markY1, markerRectanglesDB.markX2, markerRectanglesDB.markY2, "ayahNumberDraw");

                        if (markerRectanglesDB.type == 0)
                        {
                            var count = currentFavoriteAyah.Count;
                            var countNotes = currentNotesAyah.Count;
                            var countSaves = currentSavesAyah.Count;
                            // The marker image is chosen in a fixed order, with each later match
                            // overwriting the earlier one: default, then favourite, then note,
                            // then fasil. An ayah that is both a favourite and has a note shows
                            // the notes marker, and the fasil ayah shows the fasil marker whatever
                            // else applies to it.
                            string ayahNumberPath = @"pack://application:,,,/MelroBex;component/assets/New/ayahNumber.png";

                            if (currentFavoriteAyah.Count != 0)
                            {
                                foreach (var favorit in currentFavoriteAyah)
                                {
                                    if (favorit.favorite_ayah_id == markerRectanglesDB.aya_id)
                                    {
                                        ayahNumberPath = @"pack://application:,,,/MelroBex;component/assets/New/ayaFavor.png";
                                    }
                                }
                            }

                            if (currentNotesAyah.Count != 0)
                            {
                                foreach (var notes in currentNotesAyah)
                                {
                                    if (notes.notes_ayah_id == markerRectanglesDB.aya_id)
                                    {
                                        ayahNumberPath = @"pack://application:,,,/MelroBex;component/assets/New/ayaNotes.png";
                                    }
                                }
                            }

                            // With no fasil row for the page, this check is skipped and the
                            // favourite or note choice stands.
                            if (fasil != null)
                            {
                                if (fasil.ayah_number == markerRectanglesDB.aya_id)
                                {
                                    ayahNumberPath = @"pack://application:,,,/MelroBex;component/assets/New/ayaFasil.png";
                                }
                            }

                            // A new BitmapImage is created from the chosen pack URI for each
                            // marker drawn.
                            var image12 = new BitmapImage(new Uri(ayahNumberPath));
                            drawingContext1.DrawImage(image12, rect);

                            // The number text is the ayah id passed through GetArabicNumber, sized
                            // by GetSizeAyaNumber for the current edition.
                            FormattedText formattedText = new FormattedText(
                            GetArabicNumber(markerRectanglesDB.aya_id.ToString()),
                            CultureInfo.CurrentCulture,
                            System.Windows.FlowDirection.LeftToRight,
                            new Typeface(GeneralSetting.QuranTitlesFont.Source),
                            GetSizeAyaNumber(),
                            Brushes.Black);
                            formattedText.SetFontWeight(FontWeights.Bold);
                            // With Center alignment and no MaxTextWidth, FormattedText centres
                            // each line on the origin's x, so rectText.Location.X is the centre of
                            // the number rather than its left edge.
                            formattedText.TextAlignment = TextAlignment.Center;
                            drawingContext1.DrawText(formattedText, rectText.Location);
                        }
                        if (markerRectanglesDB.type == 1)
                        {
                            // On pages 1 and 2 no title frame image is drawn; only the title text
                            // is placed, at the edition-specific positions below.
                            if (pageNumber != 1 && pageNumber != 2)
                            {
                                rect = GetRect(markerRectanglesDB.page_id, bitmapImage1.PixelWidth, bitmapImage1.PixelHeight, markerRectanglesDB.markX1, markerRectanglesDB.markY1, markerRectanglesDB.markX2, markerRectanglesDB.markY2, "SurahImage");
                                var image12 = new BitmapImage(new Uri(@"pack://application:,,,/MelroBex;component/assets/SurahTitle-Light.png"));
                                drawingContext1.DrawImage(image12, rect);
                            }

                            // The text is the surah's title_uthmani with one glyph removed, sized
                            // by GetSizeSurahNameSize.
                            FormattedText formattedText = new FormattedText(
                            sqliteDContext.surah.Where(x => x.surah_id == markerRectanglesDB.sura_id).FirstOrDefault().title_uthmani.Replace("ﮌ", ""),
                            CultureInfo.CurrentCulture,
                            System.Windows.FlowDirection.LeftToRight,
                            new Typeface(GeneralSetting.QuranTitlesFont.Source),
                            GetSizeSurahNameSize(),
                            Brushes.Black);
                            // The Typeface above is built from the font's Source string; this also
                            // applies the FontFamily object itself to the whole text.
                            formattedText.SetFontFamily(GeneralSetting.QuranTitlesFont);

                            // On pages 1 and 2, x is markX2 / 2 × GetSizeSurahNameMarkX2 plus an
                            // edition offset, and y is a fixed value per edition. For edition 12
                            // with markX2 = 800: 800 / 2 × 1.1 = 440, plus 30 gives 470, and y =
                            // 340. Editions not listed in this chain draw no title on these pages.
                            if (pageNumber == 1 || pageNumber == 2)
                            {
                                if (App.QuranSetting.MoshafID == 11)
                                {
                                    drawingContext1.DrawText(formattedText, new Point(((double)markerRectanglesDB.markX2 / 2 * GetSizeSurahNameMarkX2()), 415));
                                }
                                else if (App.QuranSetting.MoshafID == 12)
                                {
                                    drawingContext1.DrawText(formattedText, new Point(((double)markerRectanglesDB.markX2 / 2 * GetSizeSurahNameMarkX2()) + 30, -15 + 355));
                                }
                                else if (App.QuranSetting.MoshafID == 13)
                                {
                                    drawingContext1.DrawText(formattedText, new Point(((double)markerRectanglesDB.markX2 / 2 * GetSizeSurahNameMarkX2()) + 30, 0));
                                }
                                else if (App.QuranSetting.MoshafID == 14)
                                {
                                    drawingContext1.DrawText(formattedText, new Point(((double)markerRectanglesDB.markX2 / 2 * GetSizeSurahNameMarkX2()) + 30, 280));
                                }
                                else if (App.QuranSetting.MoshafID == 15)
                                {
                                    drawingContext1.DrawText(formattedText, new Point(((double)markerRectanglesDB.markX2 / 2 * GetSizeSurahNameMarkX2()) + 30, 220 + 160));
                                }
                                else if (App.QuranSetting.MoshafID == 16)
                                {
                                    drawingContext1.DrawText(formattedText, new Point(((double)markerRectanglesDB.markX2 / 2 * GetSizeSurahNameMarkX2()) + 30, 220 + 160));
                                }
                                else if (App.QuranSetting.MoshafID == 17)
                                {
                                    drawingContext1.DrawText(formattedText, new Point(((double)markerRectanglesDB.markX2 / 2 * GetSizeSurahNameMarkX2()) + 30, 0));
                                }
                                else if (App.QuranSetting.MoshafID == 18)
                                {
                                    // Edition 18 centres the text on x = markX2 / 2 without the X
                                    // factor, at 1.6 times its title size (48 × 1.6 = 76.8).
                                    formattedText.TextAlignment = TextAlignment.Center;
                                    formattedText.SetFontSize(GetSizeSurahNameSize() * 1.6);
                                    drawingContext1.DrawText(formattedText, new Point(((double)markerRectanglesDB.markX2 / 2), -10));
                                }
                                else if (App.QuranSetting.MoshafID == 19)
                                {
                                    drawingContext1.DrawText(formattedText, new Point(((double)markerRectanglesDB.markX2 / 2 * GetSizeSurahNameMarkX2()) + 30, 150));
                                }
                                else if (App.QuranSetting.MoshafID == 20)
                                {
                                    drawingContext1.DrawText(formattedText, new Point(((double)markerRectanglesDB.markX2 / 2 * GetSizeSurahNameMarkX2()) + 30, 350));
                                }
                                else if (App.QuranSetting.MoshafID == 21)
                                {
                                    drawingContext1.DrawText(formattedText, new Point(((double)markerRectanglesDB.markX2 / 2 * GetSizeSurahNameMarkX2()) + 40, 470));
                                }
                                else if (App.QuranSetting.MoshafID == 22)
                                {
                                    drawingContext1.DrawText(formattedText, new Point(((double)markerRectanglesDB.markX2 / 2 * GetSizeSurahNameMarkX2()), 230));
                                }

                            }
                            else
                            {
                                // On other pages, both axes scale the marker values. With the
                                // default factors and markX2 = 1000, markY1 = 200, the title
                                // starts at x = 500 × 1.1 = 550 and y = 200 × 1.5 = 300.
                                drawingContext1.DrawText(formattedText, new Point(((double)markerRectanglesDB.markX2 / 2 * GetSizeSurahNameMarkX2()), ((double)markerRectanglesDB.markY1 * this.GetSizeSurahNameMarkY1())));
                            }

                        }
                    }
                }

                // The render size is the page's pixel size plus what AddWeightPadding and
                // AddHeightPadding return for this page. Pages 1 and 2 render at 96 DPI. Other
                // pages use the image's own DPI, raised to 96 when it falls below each test's
                // threshold; a 72-DPI image, for example, renders at 96. RenderTargetBitmap scales
                // drawn coordinates by DPI / 96, so at 96 each unit of the page drawn above maps
                // to one pixel.
                var renderTargetBitmap = new RenderTargetBitmap(bitmapImage1.PixelWidth + AddWeightPadding(bitmapImage1.PixelWidth, pageNumber), bitmapImage1.PixelHeight + AddHeightPadding(bitmapImage1.PixelHeight, pageNumber), pageNumber == 1 || pageNumber == 2 ? 96 : bitmapImage1.DpiX < 90 ? 96 : bitmapImage1.DpiX, pageNumber == 1 || pageNumber == 2 ? 96 : bitmapImage1.DpiY < 96 ? 96 : bitmapImage1.DpiY, PixelFormats.Default);

                renderTargetBitmap.Render(drawingVisual);
                // BitmapFrame wraps the rendered bitmap so it can serve as the Image's source.
                imageBrush1.ImageSource = BitmapFrame.Create(renderTargetBitmap);
                Paragraph paragraph = new Paragraph();

                Image image = new Image();
                image.Source = imageBrush1.ImageSource;

                // The chained assignment gives the image and the paragraph's line the same height,
                // App.QuranSetting.Hight.
                image.Height = paragraph.LineHeight = App.QuranSetting.Hight;

                imageBrush1.Stretch = Stretch.Uniform;
                // Both the paragraph and the image carry the page number as their DataContext.
                paragraph.DataContext = image.DataContext = pageNumber;

                // Pages 1 and 2 get an edition-specific horizontal margin around the image and a
                // framed background. Edition 17 gets neither, so it keeps the image's default
                // margin and the new paragraph's default background. Editions not listed keep the
                // default margin but still get a frame.
                if (pageNumber == 1 || pageNumber == 2)
                {
                    if (App.QuranSetting.MoshafID != 17)
                    {
                        if (App.QuranSetting.MoshafID == 11)
                        {
                            image.Margin = new Thickness(20, -10, 20, 0);
                        }
                        else if (App.QuranSetting.MoshafID == 12)
                        {
                            image.Margin = new Thickness(15, 0, 0, 0);
                        }
                        else if (App.QuranSetting.MoshafID == 13)
                        {
                            image.Margin = new Thickness(-3 + 96, 0, 96, 0);
                        }
                        else if (App.QuranSetting.MoshafID == 14)
                        {
                            image.Margin = new Thickness(20, 0, 20, 0);
                        }
                        else if (App.QuranSetting.MoshafID == 15)
                        {
                            image.Margin = new Thickness(35, 0, 35, 0);
                        }
                        else if (App.QuranSetting.MoshafID == 16)
                        {
                            image.Margin = new Thickness(32, 0, 32, 0);
                        }
                        else if (App.QuranSetting.MoshafID == 18)
                        {
                            image.Margin = new Thickness(60, 0, 60, 0);
                        }
                        else if (App.QuranSetting.MoshafID == 19)
                        {
                            image.Margin = new Thickness(30, 0, 30, 0);
                        }
                        else if (App.QuranSetting.MoshafID == 20)
                        {
                            image.Margin = new Thickness(15, 0, 15, 0);
                        }
                        else if (App.QuranSetting.MoshafID == 21)
                        {
                            image.Margin = new Thickness(0, 0, 0, 0);
                        }
                        else if (App.QuranSetting.MoshafID == 22)
                        {
                            image.Margin = new Thickness(30, 0, 30, 0);
                        }

                        var imageBrush = new ImageBrush();
                        var img = new Image();
                        // The frame asset is PageFram3xV2 by default, PageFram3x for editions 11
                        // and 16, and PageFram3xV3 for 18, 19, 21 and 22.
                        string fram = "PageFram3xV2";
                        if (App.QuranSetting.MoshafID == 11 || App.QuranSetting.MoshafID == 16)
                        {
                            fram = "PageFram3x";
                        }
                        if (App.QuranSetting.MoshafID == 18 || App.QuranSetting.MoshafID == 19 || App.QuranSetting.MoshafID == 21 || App.QuranSetting.MoshafID == 22)
                        {
                            fram = "PageFram3xV3";
                        }
                        img.Source = new BitmapImage(new Uri(@"pack://application:,,,/MelroBex;component/assets/Background/" + fram + ".png"));
                        imageBrush.ImageSource = img.Source;
                        paragraph.Background = imageBrush;
                        paragraph.TextAlignment = TextAlignment.Center;
                    }
                }
                else
                {
                    // Ordinary pages have no paragraph background, so only the rendered page
                    // shows.
                    paragraph.Background = null;
                }

                flowDocumentScrollViewer.Document.TextAlignment = TextAlignment.Center;

                paragraph.Inlines.Add(image);
                flowDocumentScrollViewer.FlowDirection = System.Windows.FlowDirection.LeftToRight;
                // Clearing first leaves the document with exactly this one paragraph, so the
                // previous page is replaced rather than appended to.
                flowDocumentScrollViewer.Document.Blocks.Clear();
                flowDocumentScrollViewer.Document.Blocks.Add(paragraph);

                // Editions with an id of 4 or less take the page's ayahs from ayah_madina in the
                // content database. Others build the list from the user database's highlights rows
                // for this page and edition, copied into ayah_madina objects.
                List<ayah_madina> ayah_Madinas = new List<ayah_madina>();
                if (App.QuranSetting.MoshafID <= 4)
                {
                    ayah_Madinas = sqliteDContext.ayah_madina
                            .Where(a => a.page_id == pageNumber)
                            .ToList();
                }
                else
                {
                    foreach (var ayah in sqliteDContextUser.highlights.Where(a => a.page_id == pageNumber && a.moshaf_id == App.QuranSetting.MoshafID).ToList())
                    {
                        ayah_Madinas.Add(new ayah_madina()
                        {
                            ayah_number = ayah.aya_id,
                            page_id = ayah.page_id,
                            surah_id = ayah.sura_id,
                            Masahef_id = ayah.moshaf_id
                        });
                    }
                }

                if (ayah_Madinas.Count > 0)
                {
                    List<ayah> addayahpageMoShaf = new List<ayah>();
                    // Only the first row for each surah is kept, in list order; an ayah number of
                    // 0 becomes 1, and rows with a surah id of 0 or less are dropped. For example,
                    // (2,255), (2,256), (3,0) becomes (2,255), (3,1).
                    foreach (ayah_madina item in ayah_Madinas)
                    {
                        var ayahpageMoShaf = new ayah() { ayah_number = item.ayah_number, surah_id = item.surah_id, page_id = item.page_id };
                        if (addayahpageMoShaf.Where(x => x.surah_id == item.surah_id).ToList().Count == 0)
                        {
                            if (ayahpageMoShaf.ayah_number == 0) ayahpageMoShaf.ayah_number = 1;
                            if (ayahpageMoShaf.surah_id > 0)
                                addayahpageMoShaf.Add(ayahpageMoShaf);
                        }
                    }
                    // LoadPageInfo is called whenever the source list was non-empty, even if
                    // filtering leaves this list empty, for example when every row has a surah id
                    // of 0.
                    LoadPageInfo(addayahpageMoShaf);
                }
            }
        }
        /// <summary>
        /// Returns the ayah-number font size for App.QuranSetting.MoshafID: 45 for 13, 25 for 17,
        /// 30 for 18, 65 for 21 and 35 for unlisted editions. Edition 22 reads
        /// App.QuranSetting.PageID, not the page passed to LoadImageMoshaf, and gives 50 on pages 1
        /// and 2 and 45 elsewhere.
        /// </summary>
        private int GetSizeAyaNumber()
        {
            if (App.QuranSetting.MoshafID == 13)
            {
                return 45;
            }
            if (App.QuranSetting.MoshafID == 17)
            {
                return 25;
            }
            if (App.QuranSetting.MoshafID == 18)
            {
                return 30;
            }
            if (App.QuranSetting.MoshafID == 21)
            {
                return 65;
            }
            if (App.QuranSetting.MoshafID == 22)
            {

                if (App.QuranSetting.PageID == 1 || App.QuranSetting.PageID == 2)
                {
                    return 50;
                }
                return 45;
            }
            return 35;
        }

        /// <summary>
        /// Returns the surah title font size for the current edition; 11, 13 and 14 share 86.66,
        /// and 22 and any unlisted edition get 93. On pages 1 and 2, edition 18 multiplies its
        /// value of 48 by 1.6.
        /// </summary>
        private double GetSizeSurahNameSize()
        {
            if (App.QuranSetting.MoshafID == 11)
            {
                return 86.66;
            }
            if (App.QuranSetting.MoshafID == 12)
            {
                return 108.33;
            }
            if (App.QuranSetting.MoshafID == 13)
            {
                return 86.66;
            }
            if (App.QuranSetting.MoshafID == 14)
            {
                return 86.66;
            }
            if (App.QuranSetting.MoshafID == 15)
            {
                return 75;
            }
            if (App.QuranSetting.MoshafID == 16)
            {
                return 70;
            }
            if (App.QuranSetting.MoshafID == 17)
            {
                return 50;
            }
            if (App.QuranSetting.MoshafID == 18)
            {
                return 48;
            }

            if (App.QuranSetting.MoshafID == 19)
            {
                return 100;
            }
            if (App.QuranSetting.MoshafID == 20)
            {
                return 100;
            }
            if (App.QuranSetting.MoshafID == 21)
            {
                return 140;
            }
            return 93;
        }
        /// <summary>
        /// Returns the factor applied to half of markX2 to get a title's x position; unlisted
        /// editions get 1.1. For edition 13 with markX2 = 1200: 600 × 0.75 = 450.
        /// </summary>
        private double GetSizeSurahNameMarkX2()
        {
            if (App.QuranSetting.MoshafID == 11)
            {
                return 1.2;
            }
            if (App.QuranSetting.MoshafID == 12)
            {
                return 1.1;
            }
            if (App.QuranSetting.MoshafID == 13)
            {
                return 0.75;
            }
            if (App.QuranSetting.MoshafID == 14)
            {
                return 1.15;
            }
            if (App.QuranSetting.MoshafID == 15)
            {
                return 0.8;
            }
            if (App.QuranSetting.MoshafID == 16)
            {
                return 0.8;
            }
            if (App.QuranSetting.MoshafID == 17)
            {
                return 0.8;
            }
            if (App.QuranSetting.MoshafID == 18)
            {
                return 0.8;
            }
            if (App.QuranSetting.MoshafID == 19)
            {
                return 1.08;
            }
            if (App.QuranSetting.MoshafID == 20)
            {
                return 1.15;
            }
            if (App.QuranSetting.MoshafID == 21)
            {
                return 1.05;
            }
            if (App.QuranSetting.MoshafID == 22)
            {
                return 1.15;
            }
            return 1.1;
        }
        /// <summary>
        /// Returns the factor applied to markY1 for a title's y position on pages other than 1 and
        /// 2; unlisted editions get 1.5. Edition 21 reads App.QuranSetting.PageID and gives 1.7 for
        /// pages 1 and 2 and 1.55 otherwise. For edition 14 with markY1 = 300: 300 × 1.48 = 444.
        /// </summary>
        private double GetSizeSurahNameMarkY1()
        {
            if (App.QuranSetting.MoshafID == 11)
            {
                return 1.52;
            }
            if (App.QuranSetting.MoshafID == 12)
            {
                return 1.52;
            }
            if (App.QuranSetting.MoshafID == 13)
            {
                return 1;
            }
            if (App.QuranSetting.MoshafID == 14)
            {
                return 1.48;
            }
            if (App.QuranSetting.MoshafID == 15)
            {
                return 1;
            }
            if (App.QuranSetting.MoshafID == 16)
            {
                return 1;
            }
            if (App.QuranSetting.MoshafID == 17)
            {
                return 1;
            }
            if (App.QuranSetting.MoshafID == 18)
            {
                return 0.99;
            }
            if (App.QuranSetting.MoshafID == 19)
            {
                return 1.55;
            }
            if (App.QuranSetting.MoshafID == 20)
            {
                return 1.50;
            }
            if (App.QuranSetting.MoshafID == 21)
            {
                if (App.QuranSetting.PageID == 1 || App.QuranSetting.PageID == 2)
                {
                    return 1.7;
                }
                return 1.55;
            }
            if (App.QuranSetting.MoshafID == 22)
            {
                return 1.52;
            }
            return 1.5;
        }
    }
}
