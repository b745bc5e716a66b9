// عرض صفحة قراءة المصحف

// القسم الخاص بالإضافات من خارج مكتبة برمجة دوت نت (الإسمبلي أو الخاص باللغة المستخدمة، سي شارب)
using MelroBex.Sqlite.DataModel;
using MelroBex.Sqlite.UserEngine;
using MelroBex.UserControls.Tafseer;
using MelroBex.Views;
using MelroBex.Views.Home;

// القسم الخاص بالإضافات من داخل مكتبة برمجة دوت نت (الإسمبلي أو الخاص باللغة المستخدمة، سي شارب)
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System;
using System.Windows.Interop;        
using System.Printing;
using System.IO;
using static System.Net.Mime.MediaTypeNames;


namespace MelroBex.UserControls.Main
{
    /// <summary>
    /// Interaction logic for QuranViewUC.xaml
    /// </summary>
    public partial class QuranViewUC : UserControl, INotifyPropertyChanged, IComponentConnector
    {
        // 2023-01-17 دالة تظليل الآية المختارة
        private void HighliteAyaText(ayah_madina selectAya)
        {
            // A null selection returns before any settings or highlights change.
            if (selectAya == null)
                return;
            // Only the page-side flag is set on the worker thread. All work on the flow document
            // is queued back to the UI thread through the Dispatcher, because WPF text elements
            // belong to that thread.
            Task.Run(() =>
            {
                // Odd pages count as the right-hand page: page 5 gives 5 % 2 = 1, so the flag is
                // true; page 6 gives false.
                App.QuranSetting.IsPageRightActive = selectAya.page_id % 2 == 0 ? false : true;
                Dispatcher.InvokeAsync((Action)(() =>
                {
                    // Only the first block of this control's document is searched, and it must be
                    // a Paragraph holding the verse runs.
                    if (!(flowDocumentScrollViewer.Document.Blocks.FirstBlock is Paragraph firstBlock))
                        return;
                    // Matching on the exact type name keeps plain Run elements only; other inline
                    // kinds, and any type derived from Run, are left out.
                    List<Inline> list1 = firstBlock.Inlines.Where<Inline>((Func<Inline, bool>)(x => x.GetType().Name == "Run")).ToList<Inline>();
                    if (list1.Count == 0)
                        return;
                    // Runs whose DataContext is a TafseerOpenUC are skipped before the cast to
                    // ayah_madina. What is left is every run of the chosen verse, matched by verse
                    // number and surah together.
                    List<Inline> list2 = list1.Where<Inline>((Func<Inline, bool>)(x => ((FrameworkContentElement)(x as Run)).DataContext != null)).Where<Inline>((Func<Inline, bool>)(a => !(((FrameworkContentElement)(a as Run)).DataContext is TafseerOpenUC))).Where<Inline>((Func<Inline, bool>)(a =>
                    {
                        var dataContext = ((FrameworkContentElement)(a as Run)).DataContext as ayah_madina;
                        return dataContext.ayah_number == selectAya.ayah_number && dataContext.surah_id == selectAya.surah_id;
                    })).ToList<Inline>();
                    // These are the other verses of the same surah, which lose any earlier
                    // highlight.
                    List<Inline> list3 = list1.Where<Inline>((Func<Inline, bool>)(x => ((FrameworkContentElement)(x as Run)).DataContext != null)).Where<Inline>((Func<Inline, bool>)(a => !(((FrameworkContentElement)(a as Run)).DataContext is TafseerOpenUC))).Where<Inline>((Func<Inline, bool>)(a =>
                    {
                        var dataContext = ((FrameworkContentElement)(a as Run)).DataContext as ayah_madina;
                        return dataContext.ayah_number != selectAya.ayah_number && dataContext.surah_id == selectAya.surah_id;
                    })).ToList<Inline>();
                    // These are runs on the same page from a different surah. The surah match in
                    // the two queries above would miss them, so they are cleared here.
                    List<Inline> list4 = list1.Where<Inline>((Func<Inline, bool>)(x => ((FrameworkContentElement)(x as Run)).DataContext != null)).Where<Inline>((Func<Inline, bool>)(a => !(((FrameworkContentElement)(a as Run)).DataContext is TafseerOpenUC))).Where<Inline>((Func<Inline, bool>)(a =>
                    {
                        var dataContext = ((FrameworkContentElement)(a as Run)).DataContext as ayah_madina;
                        return dataContext.page_id == selectAya.page_id && dataContext.surah_id != selectAya.surah_id;
                    })).ToList<Inline>();
                    // Other verses are cleared before the chosen one is toggled, so at most the
                    // chosen verse stays highlighted on this page.
                    foreach (Inline inline in list3)
                        inline.Background = (Brush)null;
                    foreach (Inline inline in list4)
                        inline.Background = (Brush)null;
                    // The highlight toggles: a run that already has a background loses it, so
                    // selecting the same verse twice removes its highlight.
                    foreach (Inline element in list2)
                    {
                        if (element.Background == null)
                        {
                            // The colour is parsed with full alpha, #FFBDA43B. The half
                            // transparency comes from the brush Opacity, not the colour, so the
                            // string checks below still match it.
                            element.Background = (Brush)((TypeConverter)new BrushConverter()).ConvertFrom((object)"#bda43b");
                            element.Background.Opacity = 0.5;
                        }
                        else
                            element.Background = (Brush)null;
                    }
                    // These values are written again once the queued UI work has run.
                    App.QuranSetting.AyahSelect = App.QuranSetting.AyaID = selectAya.ayah_number;
                    App.QuranSetting.SuraID = selectAya.surah_id;
                    QuranViewUC.PageIdHighLine = selectAya.page_id;
                }));
            });
            
            // The settings are set at once on the calling thread, without waiting for the queued
            // UI work, so code that runs right after this method already sees the new verse.
            App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = selectAya.ayah_number;
            App.QuranSetting.SuraID = selectAya.surah_id;
            QuranViewUC.PageIdHighLine = selectAya.page_id;
            // In these three modes the pages sit as QuranViewUC items in one ItemsControl. A
            // highlight left on any page other than the chosen verse's page is cleared.
            if (HomePage.ActivePage == HomePage.PageType.Tafseer || HomePage.ActivePage == HomePage.PageType.Tarjama || HomePage.ActivePage == HomePage.PageType.QuranListPage)
            {
                if (QuranView3.ItemsControlCodeQuranPage != null)
                {
                    foreach (QuranViewUC viewUc in (IEnumerable)QuranView3.ItemsControlCodeQuranPage.Items)
                    {
                        if (viewUc.PageID != selectAya.page_id && viewUc.flowDocumentScrollViewer.Document.Blocks.FirstBlock is Paragraph firstBlock)
                        {
                            List<Inline> list = firstBlock.Inlines.Where<Inline>((Func<Inline, bool>)(x => x.GetType().Name == "Run")).ToList<Inline>();
                            if (list.Count > 0)
                            {
                                // SolidColorBrush.ToString gives #AARRGGBB, so the brush parsed
                                // from "#bda43b" prints "#FFBDA43B" and matches after ToLower.
                                // Runs with other background colours are not touched.
                                foreach (Inline inline in list.Where<Inline>((Func<Inline, bool>)(x => (x as Run).Background != null)).Where<Inline>((Func<Inline, bool>)(x => x.Background.ToString().ToLower() == "#ffbda43b")).ToList<Inline>())
                                    inline.Background = (Brush)null;
                            }
                        }
                    }
                }
            }
            // This picks the other half of the two-page spread. In the loading code below, an even
            // page sits in the left control and the page before it in the right, so for page 4 the
            // highlight is cleared in the right control, which shows page 3.
            List<Inline> list1 = (selectAya.page_id % 2L == 0L ? (QuranView1.QuranViewUCCodeRight.flowDocumentScrollViewer.Document.Blocks.FirstBlock as Paragraph) : (QuranView1.QuranViewUCCodeLeft.flowDocumentScrollViewer.Document.Blocks.FirstBlock as Paragraph)).Inlines.Where<Inline>((Func<Inline, bool>)(x => x.GetType().Name == "Run")).ToList<Inline>();
            if (list1.Count > 0)
            {
                foreach (Inline inline in list1.Where<Inline>((Func<Inline, bool>)(x => (x as Run).Background != null)).Where<Inline>((Func<Inline, bool>)(x => x.Background.ToString().ToLower() == "#ffbda43b")).ToList<Inline>())
                    inline.Background = (Brush)null;
            }
            // After the highlight, the player panel is loaded and shown, and its toggle is checked
            // if needed. Play is shown and Pause hidden, so the panel opens ready to start rather
            // than playing.
            QuranView.PlayerUCCode.Load();
            QuranView.PlayerUCCode.Visibility = Visibility.Visible;
            if (QuranView.btnOpenPlayerPanalCode.IsChecked != true)
                QuranView.btnOpenPlayerPanalCode.IsChecked = new bool?(true);
            QuranView.PlayerUCCode.BtnPause.Visibility = Visibility.Collapsed;
            QuranView.PlayerUCCode.BtnPlayr.Visibility = Visibility.Visible;
        }

        // 2023-8-8
        private Task HighliteAyaImageAsyc(highlights selectAya, object FavOrNoteOrRec = null, bool isDeleteFavOrNoteOrRec = false, bool loadPage = false)
        {            
          // All the work is queued on the Dispatcher and Task.CompletedTask is returned at once,
          // so awaiting this method does not wait for the drawing to finish.
          Dispatcher.InvokeAsync((Action) (() =>
          {
            // Each stored highlights row is one rectangle of the verse on a page image, given by
            // hX1, hY1, hX2 and hY2. Rows are read for this surah, verse and the current MoshafID.
            List<highlights> list1 = System.Linq.Enumerable.ToList<highlights>((IEnumerable<highlights>) System.Linq.Queryable.Where<highlights>((IQueryable<highlights>) this.sqliteDContextUser.highlights, (Expression<System.Func<highlights, bool>>) (x => x.sura_id == selectAya.sura_id && x.aya_id == selectAya.aya_id && x.moshaf_id == App.QuranSetting.MoshafID)));
            List<highlights> ayaSelect = System.Linq.Enumerable.ToList<highlights>(System.Linq.Enumerable.Where<highlights>((IEnumerable<highlights>) list1, (System.Func<highlights, bool>) (x => x.aya_id == selectAya.aya_id)));
            // When the verse has no stored rectangles, nothing is drawn and no settings change.
            if (ayaSelect == null || ayaSelect.Count<highlights>() <= 0)
              return;
            // The selection takes its mushaf and verse ids from the first stored row.
            selectAya.moshaf_id = ayaSelect[0].moshaf_id;
            selectAya.aya_id = ayaSelect[0].aya_id;
            int num1 = ayaSelect.Count;
            if (num1 <= 0)
              return;
            BlockCollection blockCollection = flowDocumentScrollViewer.Document.Blocks;
            // A verse that runs over two pages has rows on both pages. Only the rows for the
            // selected page are drawn, because one page image is redrawn.
            List<highlights> list2 = System.Linq.Enumerable.ToList<highlights>(System.Linq.Enumerable.Where<highlights>((IEnumerable<highlights>) list1, (System.Func<highlights, bool>) (x => x.aya_id == ayaSelect[0].aya_id && x.sura_id == ayaSelect[0].sura_id && x.page_id == selectAya.page_id)));
            App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = selectAya.aya_id;
            App.QuranSetting.SuraID = selectAya.sura_id;
            App.QuranSetting.PageID = QuranViewUC.PageIdHighLine = selectAya.page_id;
            // blockCollection starts as this control's own document. In the list modes it is
            // replaced by the document of the item whose PageID equals the selected page, and when
            // loadPage is set every item reloads first.
            if (HomePage.ActivePage == HomePage.PageType.Tafseer || HomePage.ActivePage == HomePage.PageType.Tarjama || HomePage.ActivePage == HomePage.PageType.QuranListPage)
            {
              if (QuranView3.ItemsControlCodeQuranPage != null)
              {
                foreach (QuranViewUC viewUc in (IEnumerable) QuranView3.ItemsControlCodeQuranPage.Items)
                {
                  if (loadPage)
                    viewUc.LoadMoshaf(viewUc.PageID, App.QuranSetting.MoshafID);
                  if (viewUc.PageID == selectAya.page_id)
                  {
                    BlockCollection blocks = viewUc.flowDocumentScrollViewer.Document.Blocks;
                    blockCollection = blocks;
                  }
                }
              }
            }
            else
            {
              // The spread is rebuilt around the selected page. An even page goes to the left with
              // the page before it on the right. An odd page goes to the right with the next page
              // on the left, so page 7 loads 8 on the left and 7 on the right.
              if (loadPage)
              {
                if (selectAya.page_id % 2L == 0L)
                {
                  QuranView1.QuranViewUCCodeLeft.LoadMoshaf(selectAya.page_id, App.QuranSetting.MoshafID);
                  QuranView1.QuranViewUCCodeRight.LoadMoshaf(selectAya.page_id - 1L, App.QuranSetting.MoshafID);
                }
                else
                {
                  QuranView1.QuranViewUCCodeLeft.LoadMoshaf(selectAya.page_id + 1L, App.QuranSetting.MoshafID);
                  QuranView1.QuranViewUCCodeRight.LoadMoshaf(selectAya.page_id, App.QuranSetting.MoshafID);
                }
              }
              new BitmapImage();
              // This chooses whichever half of the spread shows the selected page, matching the
              // loading rule above.
              blockCollection = selectAya.page_id % 2L == 0L ? QuranView1.QuranViewUCCodeLeft.flowDocumentScrollViewer.Document.Blocks : QuranView1.QuranViewUCCodeRight.flowDocumentScrollViewer.Document.Blocks;
            }
            // image stays null unless a paragraph holding an Image is found, and then the method
            // ends without changes.
            RenderTargetBitmap image = (RenderTargetBitmap) null;
            InlineUIContainer inlineUi = new InlineUIContainer();
            // inlineUi is reassigned for each paragraph, so the container changed below is the one
            // from the last Paragraph in the collection. Each paragraph's first inline is read as
            // an InlineUIContainer.
            foreach (Block block in (TextElementCollection<Block>) blockCollection)
            {
              if (block is Paragraph)
              {
                inlineUi = System.Linq.Enumerable.FirstOrDefault<Inline>((IEnumerable<Inline>) (block as Paragraph).Inlines) as InlineUIContainer;
                if (inlineUi.Child is System.Windows.Controls.Image)
                {
                  System.Windows.Controls.Image child = new System.Windows.Controls.Image();
                  child = inlineUi.Child as System.Windows.Controls.Image;
                  // A page highlighted before keeps its plain image in Tag, and the boxes are
                  // drawn on that, so the earlier verse's boxes do not stay.
                  if (child.Tag is BitmapFrame plainPage)
                    child = new System.Windows.Controls.Image() { Source = plainPage };
                  // The page and its rectangles are drawn into one DrawingVisual, which is then
                  // flattened into a bitmap.
                  DrawingVisual drawingVisual = new DrawingVisual();
                  using (DrawingContext drawingContext = drawingVisual.RenderOpen())
                  {
                    // Scaling by 96/DPI lets the drawing use pixel units. A 1200-pixel-wide page
                    // at 300 DPI is drawn 1200 × 96 / 300 = 384 units wide, which is exactly the
                    // width of the 1200-pixel, 300-DPI target made below.
                    drawingContext.PushTransform(new ScaleTransform(96.0 / (child.Source as BitmapFrame).DpiX, 96.0 / (child.Source as BitmapFrame).DpiY));
                    drawingContext.DrawImage(child.Source, new Rect(0.0, 0.0, (double) (child.Source as BitmapFrame).PixelWidth, (double) (child.Source as BitmapFrame).PixelHeight));
                    // The opacity is pushed after the page image, so only the rectangles are drawn
                    // at 30 percent.
                    drawingContext.PushOpacity(0.3);
                    foreach (highlights current in list2)
                    {
                      // GetRect maps the stored coordinates into pixel space. It gets the image
                      // size less the padding returned by AddWeightPadding and AddHeightPadding
                      // for the selected page.
                      Rect rect = GetRect(current.page_id, (child.Source as BitmapFrame).PixelWidth - AddWeightPadding((child.Source as BitmapFrame).PixelWidth, selectAya.page_id), (child.Source as BitmapFrame).PixelHeight - AddHeightPadding((child.Source as BitmapFrame).PixelHeight, selectAya.page_id), (double) current.hX1, (double) current.hY1, (double) current.hX2, (double) current.hY2, "");
                      drawingContext.DrawRectangle((Brush) ((TypeConverter) new BrushConverter()).ConvertFrom((object) "#bda43b"), (Pen) null, rect);
                    }
                  }
                  // The target has the same pixel size and DPI as the source, so the highlighted
                  // page lines up one to one with the plain page.
                  image = new RenderTargetBitmap((child.Source as BitmapFrame).PixelWidth, (child.Source as BitmapFrame).PixelHeight, (child.Source as BitmapFrame).DpiX, (child.Source as BitmapFrame).DpiY, PixelFormats.Default);
                  image.Render((Visual) drawingVisual);
                }
              }
            }
            // Without a found container and a rendered bitmap, the page keeps its current image.
            if (inlineUi == null || image == null)
              return;
            // Height and Margin are copied to the new Image so the page keeps its place in the
            // layout.
            double height = (inlineUi.Child as System.Windows.Controls.Image).Height;
            Thickness margin = (inlineUi.Child as System.Windows.Controls.Image).Margin;
            // The new Image keeps a plain-page Tag: an existing Tag is carried over, and otherwise
            // the current, still-plain Source becomes the Tag.
            inlineUi.Child = (UIElement) new System.Windows.Controls.Image()
            {
              // BitmapFrame.Create keeps Source a BitmapFrame, the type the drawing code above
              // casts Source to for DPI and pixel size.
              Source = new ImageBrush((ImageSource) BitmapFrame.Create((BitmapSource) image)).ImageSource,
              Tag = (inlineUi.Child as System.Windows.Controls.Image).Tag ?? (inlineUi.Child as System.Windows.Controls.Image).Source
            };

            (inlineUi.Child as System.Windows.Controls.Image).Height = height;
            (inlineUi.Child as System.Windows.Controls.Image).Margin = margin;

                        (inlineUi.Parent as FrameworkContentElement)?.BringIntoView();
                    }));
            // The returned task is already complete before the queued drawing runs.
            return Task.CompletedTask;
        }

    }
}
