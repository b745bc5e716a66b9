/*
 * Shows one Quran page in a FlowDocumentScrollViewer and highlights ayahs on it. Setting PageID
 * loads the page through LoadMoshaf, which picks a text or an image loader by edition id once a
 * download record exists. It also places the navigation buttons according to whether the page
 * number is odd or even. Image editions map a click point through GetRect onto stored highlight
 * rectangles, while text editions shade the Runs whose ayah_madina DataContext matches the ayah.
 * Page, ayah, surah and edition are kept in App.QuranSetting and in static fields, so every
 * instance, such as both sides of a spread or the items of a list, shares that state.
 */
using MaterialDesignColors.ColorManipulation;
using MaterialDesignThemes.Wpf;
using MelroBex.Sqlite.DataModel;
using MelroBex.Sqlite.Engine;
using MelroBex.Sqlite.UserEngine;
using MelroBex.Views;
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Color = System.Drawing.Color;
using FontFamily = System.Windows.Media.FontFamily;
using Label = System.Windows.Controls.Label;
using MessageBox = System.Windows.MessageBox;
using TextBox = System.Windows.Controls.TextBox;
using ToggleButton = System.Windows.Controls.Primitives.ToggleButton;
using Popup = System.Windows.Controls.Primitives.Popup;
using Paragraph = System.Windows.Documents.Paragraph;
using TextRange = System.Windows.Documents.TextRange;
using MelroBex.Properties;
using static MelroBex.Views.QuranView;
using MelroBex.PdfWPF;
using Svg;

namespace MelroBex.UserControls.Main
{
    /// <summary>
    /// Interaction logic for QuranViewUC.xaml
    /// </summary>
    public partial class QuranViewUC : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Static, so one value is shared by every instance of this control.
        /// </summary>
        public static TextBlock txtSuraName;
        private long culomnPostion;
        private long culomnPostionLeft;
        private double wightQuran;
        private double heightQuran;

        /// <summary>
        /// The user-side context below supplies the download records and the highlight and marker
        /// rectangles read in this file.
        /// </summary>
        SqliteDContextService sqliteDContext = new SqliteDContextService();
        SqliteDContextServiceUser sqliteDContextUser = new SqliteDContextServiceUser();

        public static FontFamily NewMadinaFont;

        /// <summary>
        /// Static and set by HighliteAyaTextAsyc to the page of the last highlighted ayah, so it is
        /// shared across all instances.
        /// </summary>
        public static long PageIdHighLine;

        public static string fileNameReplay;

        /// <summary>
        /// Closed whenever a new page is loaded, and its MouseDown is marked handled in the
        /// constructor.
        /// </summary>
        private Popup popup = new Popup();

        public long PageID
        {
            get { return (long)GetValue(PageIDProperty); }
            set
            {
                // Page ids of zero or less skip loading and layout, and only store the value.
                if (PageID > 0)
                {
                    if (popup.IsOpen == true)
                    {
                        popup.IsOpen = false;
                    }
                    LoadMoshaf(PageID, App.QuranSetting.MoshafID);
                    // Odd pages put the right action grid in column 1 and the left one in column
                    // 3, with left-to-right arrows; even pages swap the columns, flip the arrows
                    // and swap the Next and Back tooltips, so the same buttons still point the
                    // right way on either side of the spread.
                    if (PageID % 2 != 0)
                    {
                        CulomnPostion = 1;
                        CulomnPostionLeft = 3;
                        GridRightAction.SetValue(Grid.ColumnProperty, 1);
                        GridLeftAction.SetValue(Grid.ColumnProperty, 3);
                        ICoNext.FlowDirection = FlowDirection.LeftToRight;
                        ICoBack.FlowDirection = FlowDirection.LeftToRight;
                        BtnNext.ToolTip = Properties.Resources.NextPage;
                        BtnBack.ToolTip = Properties.Resources.BeforePage;
                    }
                    else
                    {
                        CulomnPostion = 3;
                        CulomnPostionLeft = 1;
                        GridRightAction.SetValue(Grid.ColumnProperty, 3);
                        GridLeftAction.SetValue(Grid.ColumnProperty, 1);
                        ICoNext.FlowDirection = FlowDirection.RightToLeft;
                        ICoBack.FlowDirection = FlowDirection.RightToLeft;
                        BtnNext.ToolTip = Properties.Resources.BeforePage;
                        BtnBack.ToolTip = Properties.Resources.NextPage;
                    }
                    // Assigning the field back through the property raises PropertyChanged, so
                    // bindings read the width again after the new page is loaded.
                    WightQuran = wightQuran;
                }

                SetValue(PageIDProperty, value);
            }
        }

        /// <summary>
        /// Property-changed callbacks are static, so this one forwards to the instance; a sender
        /// that is not a QuranViewUC is ignored.
        /// </summary>
        private static void OnTextPageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as QuranViewUC)?.OnTextPageChanged(e);
        }
        private void OnTextPageChanged(DependencyPropertyChangedEventArgs e)
        {
            // long.Parse throws if the new value's text is not a whole number.
            PageID = long.Parse(e.NewValue.ToString());
        }

        public long CulomnPostion
        {
            get
            {
                return culomnPostion;
            }
            set
            {
                culomnPostion = value;
                OnPropertyChanged();
            }
        }
        public long CulomnPostionLeft
        {
            get
            {
                return culomnPostionLeft;
            }
            set
            {
                culomnPostionLeft = value;
                OnPropertyChanged();
            }
        }

        public double WightQuran
        {
            get
            {
                return wightQuran;
            }
            set
            {
                wightQuran = value;
                OnPropertyChanged();
            }
        }
        public double HeightQuran
        {
            get
            {
                return heightQuran;
            }
            set
            {
                heightQuran = value;
                OnPropertyChanged();
            }
        }

        public long AyaSelectNumber
        {
            get { return (long)GetValue(AyaSelectNumberProperty); }
            set
            {
                // AyahSelect and AyaID are updated only while the current value is positive; the
                // highlight call below runs either way, using the surah and ayah held in
                // App.QuranSetting.
                if (AyaSelectNumber > 0)
                {
                    App.QuranSetting.AyahSelect = App.QuranSetting.AyaID = AyaSelectNumber;
                }
                HighliteAya(new ayah
                {
                    ayah_number = App.QuranSetting.AyaID,
                    surah_id = App.QuranSetting.SuraID
                }, null, false, false);
                SetValue(AyaSelectNumberProperty, value);
            }
        }
        private static void OnAyaSelectNumberChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as QuranViewUC)?.OnAyaSelectNumberChanged(e);
        }
        private void OnAyaSelectNumberChanged(DependencyPropertyChangedEventArgs e)
        {
            AyaSelectNumber = long.Parse(e.NewValue.ToString());
        }
        private static void OnTafseerMaudioChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as QuranViewUC)?.OnTafseerMaudioChanged(e);
        }
        private void OnTafseerMaudioChanged(DependencyPropertyChangedEventArgs e)
        {
            TafseerMaudio = long.Parse(e.NewValue.ToString());
        }

        public QuranViewUC()
        {
            InitializeComponent();
            // short.Parse throws if LanguageId is not a number in the range of a short.
            QuranView.Language_Defult = short.Parse(App.AppSettings.LanguageId);
            // Marking MouseDown as handled keeps clicks inside the popup from bubbling on to the
            // controls behind it.
            popup.MouseDown += (s, e) => e.Handled = true;
        }
        public void ChangeBackground(string colorValue)
        {
            // The range covers the user's current selection in the viewer; an empty selection
            // falls to the warning branch instead of colouring anything.
            TextPointer userStart = flowDocumentScrollViewer.Selection.Start;
            TextPointer userEnd = flowDocumentScrollViewer.Selection.End;
            TextRange selectedTextRange = new TextRange(userStart, userEnd);
            if (selectedTextRange.Text != "")
            {
                selectedTextRange.GetPropertyValue(TextElement.BackgroundProperty);
                // BrushConverter turns the hex string into a Brush, and it is applied as the
                // background of just the selected text.
                selectedTextRange.ApplyPropertyValue(TextElement.BackgroundProperty, (Brush)new BrushConverter().ConvertFrom(colorValue));

            }
            else
            {
                // The warning uses right-to-left reading and right alignment only when the
                // resource FlowDirection is exactly "RightToLeft".
                if (Properties.Resources.FlowDirection == "RightToLeft")
                    System.Windows.MessageBox.Show(Properties.Resources.HighlighText, Properties.Resources.MsgTitleClear, System.Windows.MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.None, MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign);
                else System.Windows.MessageBox.Show(Properties.Resources.HighlighText, Properties.Resources.MsgTitleClear, System.Windows.MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
        /// <summary>
        /// Each of the seven colour buttons passes one fixed hex colour to ChangeBackground.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            ChangeBackground("#ef5d5d");
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            ChangeBackground("#89e351");
        }

        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            ChangeBackground("#7ccbd4");
        }

        private void Button_Click_3(object sender, RoutedEventArgs e)
        {
            ChangeBackground("#949494");
        }

        private void Button_Click_4(object sender, RoutedEventArgs e)
        {
            ChangeBackground("#955def");
        }

        private void Button_Click_5(object sender, RoutedEventArgs e)
        {
            ChangeBackground("#2500ff");
        }

        private void Button_Click_6(object sender, RoutedEventArgs e)
        {
            ChangeBackground("#ff6b00");
        }

        private void Pop_QuranTafseerSideMenuShare_Closed(object sender, EventArgs e)
        {
            // Closing the popup by any means unchecks its toggle, so the button stays in step with
            // the popup.
            btn_QuranTafseerSideMenuShare.IsChecked = false;
        }

        private void popubSidePage_Closed(object sender, EventArgs e)
        {
            btnOpenSidePage.IsChecked = false;
        }

        [Obsolete]
        private void LoadMoshaf(long pageID, long moshafID)
        {
            // Without a download record for the edition, nothing is loaded and the zoom is left
            // unchanged.
            var masahefDownlaod = sqliteDContextUser.masahef_download.Where(m => m.masahef_id == moshafID).FirstOrDefault();
            if (masahefDownlaod != null)
            {
                // Editions 1 to 4 each have their own text loader, and 11 to 22 all use the image
                // loader. Any other id loads nothing, but the zoom below is still applied.
                switch (moshafID)
                {
                    case 1:
                        LoadOldMadinaMoshaf(pageID, moshafID);
                        break;
                    case 2:
                        LoadNewMadinaMoshaf(pageID, moshafID);
                        break;
                    case 3:
                        LoadMadinaMoshafV3(pageID, moshafID);
                        break;
                    case 4:
                        LoadMadinaMoshafWarsh(pageID, moshafID);
                        break;
                    case 11:
                        // For edition 11, pages above 559 return at once, which also skips the
                        // zoom step.
                        if (pageID > 559)
                            return;
                        LoadImageMoshaf(pageID, moshafID);
                        break;
                    case 12:
                        LoadImageMoshaf(pageID, moshafID);
                        break;
                    case 13:
                        LoadImageMoshaf(pageID, moshafID);
                        break;
                    case 14:
                        LoadImageMoshaf(pageID, moshafID);
                        break;
                    case 15:
                        LoadImageMoshaf(pageID, moshafID);
                        break;
                    case 16:
                        LoadImageMoshaf(pageID, moshafID);
                        break;
                    case 17:
                        LoadImageMoshaf(pageID, moshafID);
                        break;
                    case 18:
                        LoadImageMoshaf(pageID, moshafID);
                        break;
                    case 19:
                        LoadImageMoshaf(pageID, moshafID);
                        break;
                    case 20:
                        LoadImageMoshaf(pageID, moshafID);
                        break;
                    case 21:
                        LoadImageMoshaf(pageID, moshafID);
                        break;
                    case 22:
                        LoadImageMoshaf(pageID, moshafID);
                        break;
                    default:
                        break;
                }
                // Each slider step adds 10 to the zoom percentage and 25 to the width: with
                // SliderZoom 2 the zoom becomes 120 and the width becomes QuranSetting.Width + 50.
                // A slider at zero or below leaves both values as they were.
                if (App.QuranSetting.SliderZoom > 0)
                {
                    flowDocumentScrollViewer.Zoom = (100 + (10 * App.QuranSetting.SliderZoom));
                    flowDocumentScrollViewer.Width = (App.QuranSetting.Width + (25 * App.QuranSetting.SliderZoom));
                }
            }

        }

        /// <summary>
        /// Scales a rectangle stored for the page (markerRectangles for the marker kinds, highlights
        /// for "") from the page_width it was taken on to a page image w pixels wide; a page_width of
        /// 0 means the values are already pixels. "ayahNumberDraw" gives the point where the centred
        /// ayah number text starts: the middle of the marker, raised by about half a text line.
        /// </summary>
        public Rect GetRect(long pageId, double w, double h, double x1, double y1, double x2, double y2, string kind)
        {
            // The empty kind reads page_width from highlights, and any other kind reads it from
            // markerRectangles. If no row matches the page and edition, FirstOrDefault gives 0.
            var pageWidth = kind == ""
                ? sqliteDContextUser.highlights.Where(x => x.page_id == pageId && x.moshaf_id == App.QuranSetting.MoshafID).Select(x => x.page_width).FirstOrDefault()
                : sqliteDContextUser.markerRectangles.Where(x => x.page_id == pageId && x.moshaf_id == App.QuranSetting.MoshafID).Select(x => x.page_width).FirstOrDefault();
            // Worked example: with page_width 1000 and w 500 the scale is 0.5, so
            // (200,100)-(400,300) becomes (100,50)-(200,150). For "ayahNumberDraw" the point is
            // then X 150 and Y 100 minus 0.65 of the ayah number size.
            var scale = pageWidth > 0 ? w / (double)pageWidth : 1;
            var rect = new Rect(new Point(x1 * scale, y1 * scale), new Point(x2 * scale, y2 * scale));
            return kind == "ayahNumberDraw" ? new Rect(rect.X + rect.Width / 2, rect.Y + rect.Height / 2 - GetSizeAyaNumber() * 0.65, 0, 0) : rect;
        }

        /// <summary>
        /// Converts the decimal corners to double and uses the same scaling as the double overload.
        /// </summary>
        public Rect GetRect(long pageId, double w, double h, decimal x1, decimal y1, decimal x2, decimal y2, string kind) =>
            GetRect(pageId, w, h, (double)x1, (double)y1, (double)x2, (double)y2, kind);

        /// <summary>
        /// Room added right of and below a page image when it is drawn (LoadImageMoshaf), taken off
        /// again before highlights are scaled onto it. The page is drawn at its own pixel size and
        /// its rectangles lie on it, so no page gets any.
        /// </summary>
        public int AddWeightPadding(int width, long pageId) => 0;

        /// <summary>
        /// Height counterpart of AddWeightPadding, also zero for every page.
        /// </summary>
        public int AddHeightPadding(int height, long pageId) => 0;

        /// <summary>
        /// Image editions: the point (in viewer coordinates) is taken into the page image's pixels,
        /// and the ayah of the page's highlight rectangle under it is highlighted.
        /// </summary>
        public void HighliteAyaImage(Point position, long pageId)
        {
            // Only a page whose first block is a Paragraph starting with an InlineUIContainer that
            // holds an Image with a BitmapSource is handled. Text editions and empty documents
            // return here.
            if ((flowDocumentScrollViewer.Document.Blocks.FirstBlock as Paragraph)?.Inlines.FirstInline is not InlineUIContainer { Child: Image { Source: System.Windows.Media.Imaging.BitmapSource source } image })
                return;
            // The point is first moved from viewer coordinates into the image's own coordinates.
            var point = flowDocumentScrollViewer.TranslatePoint(position, image);
            // Then it is scaled from display units to source pixels: an image shown 600 wide with
            // a 1200 pixel source turns X 150 into 300.
            point = new Point(point.X * source.PixelWidth / image.ActualWidth, point.Y * source.PixelHeight / image.ActualHeight);
            var width = source.PixelWidth - AddWeightPadding(source.PixelWidth, pageId);
            var height = source.PixelHeight - AddHeightPadding(source.PixelHeight, pageId);
            // The rows are loaded with ToList and tested in memory, because GetRect cannot be
            // translated into a query. Each test calls GetRect, which looks up page_width again.
            // Where rectangles overlap, the first stored row that contains the point wins.
            var hit = sqliteDContextUser.highlights.Where(x => x.page_id == pageId && x.moshaf_id == App.QuranSetting.MoshafID).ToList()
                .FirstOrDefault(x => GetRect(pageId, width, height, x.hX1, x.hY1, x.hX2, x.hY2, "").Contains(point));
            if (hit != null)
                HighliteAyaImageAsyc(hit);
        }

        /// <summary>
        /// Text editions, like HighliteAyaImageAsyc: on the page control showing the ayah's page,
        /// the ayah's runs get the gold shade and all other runs lose theirs. A favourite, note or
        /// recording passed here is already added or deleted in the database, so the page is
        /// reloaded first and its icons follow either way. Queued on the dispatcher.
        /// </summary>
        public Task HighliteAyaTextAsyc(ayah selectAya, object FavOrNoteOrRec = null, bool isDeleteFavOrNoteOrRec = false)
        {
            // The work is queued on the dispatcher, and the returned task is already complete, so
            // awaiting it does not wait for the highlight to be drawn.
            Dispatcher.InvokeAsync(() =>
            {
                // The selection, surah and page are stored before a view is found, so they are
                // updated even when no matching view exists.
                App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = selectAya.ayah_number;
                App.QuranSetting.SuraID = selectAya.surah_id;
                App.QuranSetting.PageID = PageIdHighLine = selectAya.page_id;
                // In the Tafseer, Tarjama and list pages, the target is the list item whose PageID
                // equals the ayah's page. Everywhere else it is one side of the two-page spread.
                var view = MelroBex.Views.Home.HomePage.ActivePage is MelroBex.Views.Home.HomePage.PageType.Tafseer or MelroBex.Views.Home.HomePage.PageType.Tarjama or MelroBex.Views.Home.HomePage.PageType.QuranListPage
                    ? QuranView3.ItemsControlCodeQuranPage?.Items.OfType<QuranViewUC>().FirstOrDefault(v => v.PageID == selectAya.page_id)
                    // The spread page holding the ayah's runs; callers that give no page get the
                    // spread's first page, so the parity choice is only the fallback.
                    : new[] { QuranView1.QuranViewUCCodeRight, QuranView1.QuranViewUCCodeLeft }.FirstOrDefault(v => (v.flowDocumentScrollViewer.Document.Blocks.FirstBlock as Paragraph)?.Inlines.OfType<Run>()
                          .Any(r => r.DataContext is ayah_madina a && a.ayah_number == selectAya.ayah_number && a.surah_id == selectAya.surah_id) == true)
                      ?? (selectAya.page_id % 2 == 0 ? QuranView1.QuranViewUCCodeLeft : QuranView1.QuranViewUCCodeRight);
                // No view is shown for that page, for example because the list has not made it
                // yet, so nothing is shaded.
                if (view == null)
                    return;
                // The text loaders add their paragraph to the document, so it is emptied first.
                if (FavOrNoteOrRec != null)
                {
                    view.flowDocumentScrollViewer.Document.Blocks.Clear();
                    view.LoadMoshaf(view.PageID, App.QuranSetting.MoshafID);
                }
                // Image pages have no Paragraph first block, so they stop here after any reload.
                if (view.flowDocumentScrollViewer.Document.Blocks.FirstBlock is not Paragraph paragraph)
                    return;
                foreach (var run in paragraph.Inlines.OfType<Run>().Where(r => r.DataContext is ayah_madina))
                {
                    var aya = (ayah_madina)run.DataContext;
                    // A run is shaded only when both the ayah number and the surah match, so ayah
                    // 5 of another surah on the same page stays plain. Every other run's
                    // background is set to null, which clears an earlier gold shade.
                    run.Background = aya.ayah_number == selectAya.ayah_number && aya.surah_id == selectAya.surah_id
                        ? new SolidColorBrush(System.Windows.Media.Color.FromRgb(0xbd, 0xa4, 0x3b)) { Opacity = 0.5 }
                        : null;
                }
            });
            return Task.CompletedTask;
        }

        /// <summary>
        /// The first ScrollViewer in the visual tree below parent, depth first, or null.
        /// </summary>
        private static ScrollViewer FindScrollViewer(DependencyObject parent)
        {
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                // Each child is tested before its descendants, and the search stops at the first
                // match. Once a ScrollViewer is found, neither the ScrollViewers inside it nor its
                // later siblings are reached.
                if ((child as ScrollViewer ?? FindScrollViewer(child)) is { } found)
                    return found;
            }
            // Also reached when parent has no visual children, for example before its template is
            // applied.
            return null;
        }

    }
}
