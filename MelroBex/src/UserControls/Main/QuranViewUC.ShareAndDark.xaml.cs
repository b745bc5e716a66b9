/*
 * Handles the actions in a Quran page view's popup. It can share or copy the selected ayah as
 * formatted text, hide one ayah or a whole page, undo that hiding, step to another page and save
 * the current mushaf page to user settings. The hide and undo actions first look for text runs in
 * the first paragraph of this view's FlowDocument. When there are none, they work on paragraphs
 * that have an image background instead. For those, they either paint stored highlight rectangles
 * over the page bitmap or reload the pages through LoadMoshaf. App.QuranSetting supplies the
 * shared sura, ayah, page and mushaf selection that these actions read.
 */
using MelroBex.Helpers;
using MelroBex.Models;
using MelroBex.Services;
using MelroBex.Sqlite.DataModel;
using MelroBex.Sqlite.UserEngine;
using MelroBex.UserControls.Lists;
using MelroBex.UserControls.Tafseer;
using MelroBex.UserControls.Tarjama;
using MelroBex.Views;
using MelroBex.Views.Home;
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;

namespace MelroBex.UserControls.Main;

public partial class QuranViewUC : UserControl, INotifyPropertyChanged
{
    /// <summary>
    /// CallerMemberName fills in the calling property's name, so a setter can call this with no
    /// argument.
    /// </summary>
    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        // The null-conditional call makes this a no-op when nothing has subscribed.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Builds a share text from the ayah's uthmani_text and hands it to the system share UI through
    /// ShareDataService.
    /// </summary>
    private void MuShareAsHafs_Click(object sender, RoutedEventArgs e)
    {
        if (popup.IsOpen)
        {
            popup.IsOpen = false;
        }

        // The ayah is looked up by App.QuranSetting.AyaID and the current SuraID. The hide actions
        // use AyahSelect instead.
        var selectAyah = sqliteDContext.ayah.Where(x => x.ayah_number == App.QuranSetting.AyaID && x.surah_id == App.QuranSetting.SuraID).FirstOrDefault();
        var selectSurah = sqliteDContext.surah.Where(x => x.surah_id == App.QuranSetting.SuraID).FirstOrDefault();

        // The ayah number is converted by GetArabicNumber and appended right after the ayah text,
        // inside the ornate brackets.
        string tashkeel = GetArabicNumber(selectAyah.ayah_number.ToString());
        // The format is the ayah text with its number in brackets, then "[surah title: number]",
        // then a resource string and an address line, each ending in CRLF.
        string MuText= "﴿" + selectAyah.uthmani_text + tashkeel + "﴾  [" + selectSurah.title + ": " + selectAyah.ayah_number.ToString() + "]\r\n" + Properties.Resources.MelroBexApp + "\r\nhttps://holy-reader.example \r\n";
        // Under a right-to-left resource culture the same text is rebuilt with a different address
        // line. Only that last line differs.
        if (Properties.Resources.FlowDirection == "RightToLeft")
        {
            MuText = "﴿" + selectAyah.uthmani_text + tashkeel + "﴾  [" + selectSurah.title + ": " + selectAyah.ayah_number.ToString() + "]\r\n" + Properties.Resources.MelroBexApp + "\r\nhttps://holy-reader.example/index-ar.html \r\n";
        }
        ShareDataService ShareAyah = new ShareDataService(Properties.Resources.MushafWindows, MuText, ShareMode.Text);
        // The share service is tied to the main window before Show is called.
        ShareAyah.EnsureDataTransferManager(Application.Current.MainWindow);
        ShareAyah.Show();
    }
    /// <summary>
    /// Same as the uthmani share above, except the text comes from the ayah_dictation column.
    /// </summary>
    private void MuShareAsDictation_Click(object sender, RoutedEventArgs e)
    {
        if (popup.IsOpen)
        {
            popup.IsOpen = false;
        }

        var selectAyah = sqliteDContext.ayah.Where(x => x.ayah_number == App.QuranSetting.AyaID && x.surah_id == App.QuranSetting.SuraID).FirstOrDefault();
        var selectSurah = sqliteDContext.surah.Where(x => x.surah_id == App.QuranSetting.SuraID).FirstOrDefault();

        string tashkeel = GetArabicNumber(selectAyah.ayah_number.ToString());
        string MuText= "﴿" + selectAyah.ayah_dictation + tashkeel + "﴾  [" + selectSurah.title + ": " + selectAyah.ayah_number.ToString() + "]\r\n" + Properties.Resources.MelroBexApp + "\r\nhttps://holy-reader.example \r\n";
        if (Properties.Resources.FlowDirection == "RightToLeft")
        {
            MuText = "﴿" + selectAyah.ayah_dictation + tashkeel + "﴾  [" + selectSurah.title + ": " + selectAyah.ayah_number.ToString() + "]\r\n" + Properties.Resources.MelroBexApp + "\r\nhttps://holy-reader.example/index-ar.html \r\n";
        }
        ShareDataService ShareAyah = new ShareDataService(Properties.Resources.MushafWindows, MuText, ShareMode.Text);
        ShareAyah.EnsureDataTransferManager(Application.Current.MainWindow);
        ShareAyah.Show();
    }
    private void MUOneAyahDark_Click(object sender, RoutedEventArgs e)
    {
        // The click handler only forwards to the public ayahDark, so other code can trigger the
        // same hiding without an event.
        this.ayahDark();
    }
    /// <summary>
    /// Hides the selected ayah. If the first paragraph holds text runs, those runs are recoloured.
    /// If it holds none, the work falls back to painting over the page image.
    /// </summary>
    public void ayahDark()
    {
        if (popup.IsOpen)
        {
            popup.IsOpen = false;
        }

        // Visibility.Visible is 0 and Hidden is 1, so this stores false for an even PageIdHighLine
        // and true for an odd one. For example, page 4 gives false and page 5 gives true.
        App.QuranSetting.IsPageRightActive = PageIdHighLine % 2 == 0 ? Visibility.Hidden == 0 : Visibility.Visible == 0;

        // The document is changed inside a dispatcher callback, so this method returns before any
        // run is recoloured.
        base.Dispatcher.InvokeAsync(() =>
        {
            var paragph = flowDocumentScrollViewer.Document.Blocks.FirstBlock as Paragraph;

            if (paragph == null) return;

            RecordPupUpUC.ParagraphAyahHide = paragph; //used to restore aya highlights

            // Runs are picked by their exact type name, so inline elements of other types are
            // ignored.
            var AyahInlines =
               paragph.Inlines
               .Where(x => x.GetType().Name == "Run").ToList();

            // An empty run list means the page is shown as an image rather than text, so the image
            // path is used instead.
            if (AyahInlines.Count() != 0)
            {
                // Keeps runs that have a DataContext which is not a TafseerOpenUC, and whose
                // ayah_madina matches AyahSelect and the current SuraID.
                var OldAyahselect =
                   AyahInlines.Where(x => (x as Run).DataContext != null)
                   .Where(a => (a as Run).DataContext as TafseerOpenUC == null)
                   .Where(a => ((a as Run).DataContext as ayah_madina).ayah_number == App.QuranSetting.AyahSelect
                      && ((a as Run).DataContext as ayah_madina).surah_id == App.QuranSetting.SuraID
                     ).ToList();

                foreach (var run in OldAyahselect)
                {
                    // A run whose foreground is already the Transparent brush is skipped, so
                    // repeating the action does not recolour it again.
                    if (run.Foreground != Brushes.Transparent)
                    {
                        if (run.Tag != null)
                        {
                            // Runs tagged "number" keep their look. Untagged runs and runs with
                            // any other tag are hidden.
                            if (run.Tag.ToString() != "number")
                            {
                                run.Foreground = Brushes.Transparent;
                                // A new brush is converted for each run, so setting its Opacity to
                                // 0.5 on the next line changes only that run's background.
                                run.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#bda43b");
                                run.Background.Opacity = 0.5;
                            }
                        }
                        else
                        {
                            run.Foreground = Brushes.Transparent;
                            run.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#bda43b"); ;
                            run.Background.Opacity = 0.5;
                        }
                    }

                }
            }
            else
            {
                HidenHighliteAyaImageAsyc();
            }
        });
    }
    /// <summary>
    /// Paints filled rectangles over the selected ayah's stored highlight areas on every
    /// image-backed paragraph of the chosen page. The work is only queued on the dispatcher and
    /// Task.CompletedTask is returned at once, so awaiting the result does not wait for the
    /// drawing.
    /// </summary>
    public Task HidenHighliteAyaImageAsyc()
    {
        this.Dispatcher.InvokeAsync(() =>
        {
            BlockCollection np = flowDocumentScrollViewer.Document.Blocks;
            // Highlights are filtered by selected ayah, sura and mushaf. An ayah with no stored
            // highlights leaves each bitmap redrawn without any rectangles.
            var Mhighlights = sqliteDContextUser.highlights.Where(x => x.aya_id == App.QuranSetting.AyahSelect && x.sura_id == App.QuranSetting.SuraID && x.moshaf_id == App.QuranSetting.MoshafID).ToList();

            // In the Tafseer, Tarjama and list modes every page item is reloaded. The blocks drawn
            // on are those of the item whose PageID equals the current page, taken after that
            // item's LoadMoshaf call.
            if (HomePage.ActivePage == HomePage.PageType.Tafseer || HomePage.ActivePage == HomePage.PageType.Tarjama || HomePage.ActivePage == HomePage.PageType.QuranListPage)
            {
                if (QuranView3.ItemsControlCodeQuranPage != null)
                {
                    foreach (QuranViewUC Item in QuranView3.ItemsControlCodeQuranPage.Items)
                    {
                        Item.LoadMoshaf(Item.PageID, App.QuranSetting.MoshafID);
                        if (Item.PageID == App.QuranSetting.PageID)
                        {
                            np = Item.flowDocumentScrollViewer.Document.Blocks;
                        }
                    }
                }
            }
            else
            {
                // In the two-page view an even PageID selects the left view and an odd one the
                // right. For example, page 12 goes to the left view and page 13 to the right.
                np = App.QuranSetting.PageID % 2 == 0 ?
                    QuranView1.QuranViewUCCodeLeft.flowDocumentScrollViewer.Document.Blocks :
                    QuranView1.QuranViewUCCodeRight.flowDocumentScrollViewer.Document.Blocks;
            }

            foreach (var block in np)
            {
                // Only paragraphs whose background is an ImageBrush are drawn on. Other blocks are
                // left as they are.
                if (block is Paragraph && (block.Background as System.Windows.Media.ImageBrush) != null)
                {
                    System.Windows.Media.ImageBrush imgBrushFinal = block.Background as System.Windows.Media.ImageBrush;
                    // The Image control only holds the source so that its pixel size and DPI can
                    // be read below. It is never shown.
                    Image image_ayah = new();
                    image_ayah.Source = imgBrushFinal.ImageSource;

                    System.Windows.Media.DrawingVisual drawingVisual = new System.Windows.Media.DrawingVisual();
                    using (System.Windows.Media.DrawingContext context = drawingVisual.RenderOpen())
                    {
                        //Needs to be drawn first or the rectangle colors will be replaced with the image pixels                
                        context.DrawImage(imgBrushFinal.ImageSource, new System.Windows.Rect(0, 0, (imgBrushFinal.ImageSource as System.Windows.Media.Imaging.BitmapFrame).PixelWidth, (imgBrushFinal.ImageSource as System.Windows.Media.Imaging.BitmapFrame).PixelHeight));
                        foreach (var item in Mhighlights)
                        {
                            // Each highlight's page_id, corner values hX1 to hY2 and the bitmap's
                            // pixel size go to GetRect, and the rectangle it returns is filled.
                            Rect rectangle = GetRect(item.page_id,
                                (image_ayah.Source as System.Windows.Media.Imaging.BitmapFrame).PixelWidth, (image_ayah.Source as System.Windows.Media.Imaging.BitmapFrame).PixelHeight,
                                item.hX1, item.hY1, item.hX2, item.hY2, "");
                            // The rectangle brush keeps its default full opacity, so it fully
                            // covers the pixels beneath it. The text path instead uses 0.5
                            // opacity.
                            context.DrawRectangle((SolidColorBrush)new BrushConverter().ConvertFrom("#bda43b"), null, rectangle);
                        }
                    }
                    // The target bitmap copies the source's pixel size and DPI, so the rectangles
                    // line up with the page image when it is rendered back.
                    var bitmapRender = new System.Windows.Media.Imaging.RenderTargetBitmap((image_ayah.Source as System.Windows.Media.Imaging.BitmapFrame).PixelWidth, (image_ayah.Source as System.Windows.Media.Imaging.BitmapFrame).PixelHeight,
                        (image_ayah.Source as System.Windows.Media.Imaging.BitmapFrame).DpiX, (image_ayah.Source as System.Windows.Media.Imaging.BitmapFrame).DpiY, System.Windows.Media.PixelFormats.Default);
                    bitmapRender.Render(drawingVisual);
                    // The paragraph background is replaced by a new brush over the rendered frame.
                    // Painting again stacks onto the already painted image.
                    block.Background = new System.Windows.Media.ImageBrush(System.Windows.Media.Imaging.BitmapFrame.Create(bitmapRender));
                }
            }
        });

        return Task.CompletedTask;
    }

    /// <summary>
    /// Hides a whole page. It works like ayahDark, but on the text path every run is recoloured,
    /// not only those of the selected ayah.
    /// </summary>
    private void MuOnePageDark_Click(object sender, RoutedEventArgs e)
    {
        if (popup.IsOpen)
        {
            popup.IsOpen = false;
        }

        // Same parity rule as in ayahDark: an even PageIdHighLine stores false and an odd one
        // stores true.
        App.QuranSetting.IsPageRightActive = PageIdHighLine % 2 == 0 ? Visibility.Hidden == 0 : Visibility.Visible == 0;

        base.Dispatcher.InvokeAsync(() =>
        {
            var paragph = flowDocumentScrollViewer.Document.Blocks.FirstBlock as Paragraph;

            if (paragph == null) return;

            var AyahInlines =
               paragph.Inlines
               .Where(x => x.GetType().Name == "Run").ToList();

            if (AyahInlines.Count() != 0)
            {
                // Every run in the paragraph goes through the same Transparent and "number" tag
                // checks as in ayahDark, with no ayah filter.
                foreach (Run run in AyahInlines)
                {
                    if (run.Foreground != Brushes.Transparent)
                    {
                        if (run.Tag != null)
                        {
                            if (run.Tag.ToString() != "number")
                            {
                                run.Foreground = Brushes.Transparent;
                                run.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#bda43b");
                                run.Background.Opacity = 0.5;
                            }
                        }
                        else
                        {
                            run.Foreground = Brushes.Transparent;
                            run.Background = (SolidColorBrush)new BrushConverter().ConvertFrom("#bda43b"); ;
                            run.Background.Opacity = 0.5;
                        }
                    }

                }
            }
            else
            {
                // The paragraph has no runs, so the image-painting path runs instead.
                HidenHighliteOnePageImageAsyc();
            }
        });
    }
    /// <summary>
    /// Image-path counterpart of HidenHighliteAyaImageAsyc. It paints every highlight stored for
    /// the current page, sura and mushaf rather than for the selected ayah, and it also returns
    /// before any drawing runs.
    /// </summary>
    public Task HidenHighliteOnePageImageAsyc()
    {
        this.Dispatcher.InvokeAsync(() =>
        {
            BlockCollection np = flowDocumentScrollViewer.Document.Blocks;
            // Highlights are filtered by page_id instead of ayah, so all highlight rectangles on
            // the page in the current sura are painted.
            var Mhighlights = sqliteDContextUser.highlights.Where(x => x.page_id== App.QuranSetting.PageID && x.sura_id == App.QuranSetting.SuraID && x.moshaf_id == App.QuranSetting.MoshafID).ToList();

            if (HomePage.ActivePage == HomePage.PageType.Tafseer || HomePage.ActivePage == HomePage.PageType.Tarjama || HomePage.ActivePage == HomePage.PageType.QuranListPage)
            {
                if (QuranView3.ItemsControlCodeQuranPage != null)
                {
                    foreach (QuranViewUC Item in QuranView3.ItemsControlCodeQuranPage.Items)
                    {
                        // Each item is reloaded before its blocks are taken, as in the ayah
                        // variant.
                        Item.LoadMoshaf(Item.PageID, App.QuranSetting.MoshafID);
                        if (Item.PageID == App.QuranSetting.PageID)
                        {
                            np = Item.flowDocumentScrollViewer.Document.Blocks;
                        }
                    }
                }
            }
            else
            {
                np = App.QuranSetting.PageID % 2 == 0 ?
                    QuranView1.QuranViewUCCodeLeft.flowDocumentScrollViewer.Document.Blocks :
                    QuranView1.QuranViewUCCodeRight.flowDocumentScrollViewer.Document.Blocks;
            }

            // Drawing, rendering and swapping the background follow the same steps as the ayah
            // variant.
            foreach (var block in np)
            {
                if (block is Paragraph && (block.Background as System.Windows.Media.ImageBrush) != null)
                {
                    System.Windows.Media.ImageBrush imgBrushFinal = block.Background as System.Windows.Media.ImageBrush;

                    Image image_ayah = new();
                    image_ayah.Source = imgBrushFinal.ImageSource;

                    System.Windows.Media.DrawingVisual drawingVisual = new System.Windows.Media.DrawingVisual();
                    using (System.Windows.Media.DrawingContext context = drawingVisual.RenderOpen())
                    {
                        //Needs to be drawn first or the rectangle colors will be replaced with the image pixels

                        context.DrawImage(imgBrushFinal.ImageSource, new System.Windows.Rect(0, 0, (imgBrushFinal.ImageSource as System.Windows.Media.Imaging.BitmapFrame).PixelWidth, (imgBrushFinal.ImageSource as System.Windows.Media.Imaging.BitmapFrame).PixelHeight));

                        foreach (var item in Mhighlights)
                        {
                            Rect rectangle = GetRect(item.page_id,
                                (image_ayah.Source as System.Windows.Media.Imaging.BitmapFrame).PixelWidth, (image_ayah.Source as System.Windows.Media.Imaging.BitmapFrame).PixelHeight,
                                item.hX1, item.hY1, item.hX2, item.hY2, "");
                            context.DrawRectangle((SolidColorBrush)new BrushConverter().ConvertFrom("#bda43b"), null, rectangle);
                        }
                    }
                    var bitmapRender = new System.Windows.Media.Imaging.RenderTargetBitmap((image_ayah.Source as System.Windows.Media.Imaging.BitmapFrame).PixelWidth, (image_ayah.Source as System.Windows.Media.Imaging.BitmapFrame).PixelHeight,
                        (image_ayah.Source as System.Windows.Media.Imaging.BitmapFrame).DpiX, (image_ayah.Source as System.Windows.Media.Imaging.BitmapFrame).DpiY, System.Windows.Media.PixelFormats.Default);
                    bitmapRender.Render(drawingVisual);
                    block.Background = new System.Windows.Media.ImageBrush(System.Windows.Media.Imaging.BitmapFrame.Create(bitmapRender));
                }
            }
        });
        return Task.CompletedTask;
    }

    /// <summary>
    /// When the eye popup closes, the toggle that opened it is unchecked so the two stay in step.
    /// </summary>
    private void Pop_QuranEye_Closed(object sender, EventArgs e)
    {
        if (popup.IsOpen)
        {
            popup.IsOpen = false;
        }
        btnPageEye.IsChecked = false;
    }

    /// <summary>
    /// Opens the drawer and loads the verse-details list into the side frame at a width of 350.
    /// </summary>
    private void AyahSetting_Click(object sender, RoutedEventArgs e)
    {
        if (popup.IsOpen)
        {
            popup.IsOpen = false;
        }
        btnOpenSidePage.IsChecked = false;

        HomePage.DrawerHostBodyCode.IsLeftDrawerOpen = true;
        HomePage.frameRightSideCode.Navigate(new VerseDetailsListUC());
        HomePage.frameRightSideCode.Width= 350;
    }
    private void MuUndoDark_Click(object sender, RoutedEventArgs e)
    {
        this.MuUndoDark();
    }
    /// <summary>
    /// Reverses the hiding. On the text path, Transparent runs get a black foreground while their
    /// background stays as the hiding left it. On the image path, the pages are reloaded from
    /// LoadMoshaf.
    /// </summary>
    public void MuUndoDark()
    {
        if (popup.IsOpen)
        {
            popup.IsOpen = false;
        }

        App.QuranSetting.IsPageRightActive = PageIdHighLine % 2 == 0 ? Visibility.Hidden == 0 : Visibility.Visible == 0;

        base.Dispatcher.InvokeAsync(() =>
        {
            var paragph = flowDocumentScrollViewer.Document.Blocks.FirstBlock as Paragraph;

            if (paragph == null) return;

            var AyahInlines =
               paragph.Inlines
               .Where(x => x.GetType().Name == "Run").ToList();

            if (AyahInlines.Count() != 0)
            {
                foreach (Run run in AyahInlines)
                {
                    // Only runs whose foreground is exactly the Transparent brush are reset, so
                    // runs that kept their own colour are untouched.
                    if (run.Foreground == Brushes.Transparent)
                    {
                        run.Foreground = Brushes.Black;
                    }
                }
            }
            else
            {
                // In the Tafseer, Tarjama and list modes every page item is reloaded at its own
                // PageID, which replaces any painted backgrounds.
                if (HomePage.ActivePage == HomePage.PageType.Tafseer || HomePage.ActivePage == HomePage.PageType.Tarjama || HomePage.ActivePage == HomePage.PageType.QuranListPage)
                {
                    if (QuranView3.ItemsControlCodeQuranPage != null)
                    {
                        foreach(QuranViewUC item in QuranView3.ItemsControlCodeQuranPage.Items)
                        {
                            item.LoadMoshaf(item.PageID, App.QuranSetting.MoshafID);
                        }
                    }
                }
                else
                {
                    // The two-page view reloads both halves of the spread. For example, PageID 10
                    // loads 10 on the left and 9 on the right, and PageID 7 loads 8 on the left
                    // and 7 on the right.
                    if (App.QuranSetting.PageID % 2 == 0)
                    {
                        QuranView1.QuranViewUCCodeLeft.LoadMoshaf(App.QuranSetting.PageID, App.QuranSetting.MoshafID);
                        QuranView1.QuranViewUCCodeRight.LoadMoshaf(App.QuranSetting.PageID - 1, App.QuranSetting.MoshafID);
                    }
                    else
                    {
                        QuranView1.QuranViewUCCodeLeft.LoadMoshaf(App.QuranSetting.PageID + 1, App.QuranSetting.MoshafID);
                        QuranView1.QuranViewUCCodeRight.LoadMoshaf(App.QuranSetting.PageID, App.QuranSetting.MoshafID);
                    }
                }
            }
        });
    }

    private void BtnBackNext_Click(object sender, RoutedEventArgs e)
    {
        if (popup.IsOpen)
        {
            popup.IsOpen = false;
        }

        // The arrow's flow direction decides the direction: RightToLeft moves to the next page and
        // any other direction moves back.
        if (ICoBackNext.FlowDirection == System.Windows.FlowDirection.RightToLeft)
        {
            FooterUC.NextPage();
        }
        else
        {
            FooterUC.BackPage();
        }

        // The setting is saved on a thread-pool task after the navigation call, so the click does
        // not wait on the database write.
        Task.Run(() =>
        {
            SaveMoshafPageID();
        });
    }

    /// <summary>
    /// Saves the current mushaf and page into the "defultMoshafIDPageID" settings row. It opens its
    /// own user context rather than the field, because it runs on a background thread.
    /// </summary>
    public void SaveMoshafPageID()
    {
        var sqliteDContextUser = new SqliteDContextServiceUser();

        var selectSettingSurah = sqliteDContextUser.Settings.Where(d => d.setting_name == "defultMoshafIDPageID").FirstOrDefault();
        // The mushaf id goes into setting_value, and the page goes into the row's type column.
        selectSettingSurah.setting_value = App.QuranSetting.MoshafID.ToString();
        long PageId= App.QuranSetting.PageID;
        // Even pages are stored as the odd page before them. For example, page 10 is saved as 9,
        // while page 7 stays 7.
        if(PageId % 2 == 0)
        {
            PageId = PageId - 1;
        }
        selectSettingSurah.type = (PageId).ToString();

        // Update marks the row as modified, and SaveChanges writes it in this context's single
        // save.
        sqliteDContextUser.Update(selectSettingSurah);
        sqliteDContextUser.SaveChanges();
    }
    /// <summary>
    /// Builds the same text as the uthmani share action but puts it on the clipboard instead.
    /// </summary>
    private void MuCopyAsHafs_Click(object sender, RoutedEventArgs e)
    {
        if (popup.IsOpen)
        {
            popup.IsOpen = false;
        }

        var selectAyah = sqliteDContext.ayah.Where(x => x.ayah_number == App.QuranSetting.AyaID && x.surah_id == App.QuranSetting.SuraID).FirstOrDefault();
        var selectSurah = sqliteDContext.surah.Where(x => x.surah_id == App.QuranSetting.SuraID).FirstOrDefault();

        string tashkeel = GetArabicNumber(selectAyah.ayah_number.ToString());
        string MuText= "﴿" + selectAyah.uthmani_text + tashkeel + "﴾  [" + selectSurah.title + ": " + selectAyah.ayah_number.ToString() + "]\r\n" + Properties.Resources.MelroBexApp + "\r\nhttps://holy-reader.example \r\n";
        if (Properties.Resources.FlowDirection == "RightToLeft")
        {
            MuText= "﴿" + selectAyah.uthmani_text + tashkeel + "﴾  [" + selectSurah.title + ": " + selectAyah.ayah_number.ToString() + "]\r\n" + Properties.Resources.MelroBexApp + "\r\nhttps://holy-reader.example/index-ar.html \r\n";
        }
        Clipboard.SetText(MuText);
        // Under a right-to-left culture the confirmation box uses right-to-left reading and right
        // alignment. Otherwise it uses the default layout.
        if (Properties.Resources.FlowDirection == "RightToLeft")
        {
            MessageBox.Show(Properties.Resources.Done + " " + Properties.Resources.CopyText, Properties.Resources.CopyText, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.None, System.Windows.MessageBoxOptions.RtlReading | System.Windows.MessageBoxOptions.RightAlign);
        }
        else
        {
            MessageBox.Show(Properties.Resources.Done + " " + Properties.Resources.CopyText, Properties.Resources.CopyText, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.None);
        }
    }
}
