/*
 * Shows pages as a vertical list of QuranViewUC controls inside a scroll viewer, and loads more
 * pages when the user reaches either end. CallPageNumer builds one to four page controls from a
 * start page, then either replaces the list or joins the new pages before or after the current
 * ones. The wheel and scroll-bar handlers move the shared App.QuranSetting.PageID, call
 * CallPageNumer and keep the footer showing the current page. Wheel scrolling is skipped while the
 * translation or tafseer panels set their static scroll flags, which each constructor resets to 0.
 */
using MelroBex.UserControls.Main;
using System;
using System.Windows;
using System.Windows.Controls;
using Window = System.Windows.Window;
using System.Windows.Documents;
using System.Windows.Input;
using Page = System.Windows.Controls.Page;
using MelroBex.Properties;
using MelroBex.Views.Home;
using MelroBex.UserControls;
using System.Net.Http;
using MelroBex.Sqlite.DataModel;
using System.Linq;
using System.Media;
using NAudio.Wave;
using MelroBex.Models;
using System.Collections.ObjectModel;
using MelroBex.UserControls.Tafseer;
using MelroBex.UserControls.Tarjama;
using static MelroBex.Views.Home.HomePage;
using System.Windows.Automation.Peers;

namespace MelroBex.Views
{
    /// <summary>
    /// Interaction logic for QuranView3.xaml
    /// </summary>
    public partial class QuranView3 : Page
    {
        /// <summary>
        /// Copied into every page control that CallPageNumer creates.
        /// </summary>
        public long TafseerMaudio = -1;

        /// <summary>
        /// Static reference to this page's list, so other code can reach the pages currently shown.
        /// </summary>
        public static ItemsControl? ItemsControlCodeQuranPage;

        /// <summary>
        /// Taken from the shared PageID when the view is built. The wheel handler uses it to update
        /// the footer separately from PageID.
        /// </summary>
        long pageNumber = App.QuranSetting.PageID;


        /// <summary>
        /// The first page control gets selectAyaID as its selected verse. Later pages continue from
        /// pageID, for example pageID 10 with pageCount 3 gives 10, 11 and 12.
        /// </summary>
        public QuranView3(long pageID, long selectAyaID = 1, long pageCount = 2)
        {
            InitializeComponent();
            CallPageNumer(pageID, selectAyaID, pageCount);
            ItemsControlCodeQuranPage = LstBox;
            TarjamaOpenUC.ScrollIsTarjama = 0;
            TafseerOpenUC.ScrollIsTafsser= 0;

        }

        public QuranView3()
        {
            InitializeComponent();
            CallPageNumer(App.QuranSetting.PageID, 1);
            ItemsControlCodeQuranPage = LstBox;
            TarjamaOpenUC.ScrollIsTarjama = 0;
            TafseerOpenUC.ScrollIsTafsser = 0;
        }

        /// <summary>
        /// A pageCount outside 1 to 4 builds an empty list, and that empty list replaces the items
        /// when the current list is not kept.
        /// </summary>
        public void CallPageNumer(long pageID, long selectAyaID = 1, long pageCount = 2)
        {

            List<QuranViewUC> l = new();


            if (pageCount == 1)
            {
                l.Add(new QuranViewUC() { PageID = pageID, AyaSelectNumber = selectAyaID, TafseerMaudio = TafseerMaudio, Margin= new Thickness(0,8,0,8) });
            }
            else if (pageCount == 2)
            {

                l.Add(new QuranViewUC() { PageID = pageID, AyaSelectNumber = selectAyaID, TafseerMaudio = TafseerMaudio , Margin = new Thickness(0, 8, 0, 8) });
                l.Add(new QuranViewUC() { PageID = pageID + 1, TafseerMaudio = TafseerMaudio , Margin = new Thickness(0, 8, 0, 8) });

            }
            else if (pageCount == 3)
            {
                l.Add(new QuranViewUC() { PageID = pageID, AyaSelectNumber = selectAyaID, TafseerMaudio = TafseerMaudio, Margin = new Thickness(0, 8, 0, 8) });
                l.Add(new QuranViewUC() { PageID = pageID + 1, TafseerMaudio = TafseerMaudio, Margin = new Thickness(0, 8, 0, 8) });
                l.Add(new QuranViewUC() { PageID = pageID + 2, TafseerMaudio = TafseerMaudio, Margin = new Thickness(0, 8, 0, 8) });
            }

            else if (pageCount == 4)
            {

                l.Add(new QuranViewUC() { PageID = pageID, AyaSelectNumber = selectAyaID, TafseerMaudio = TafseerMaudio});
                l.Add(new QuranViewUC() { PageID = pageID + 1, TafseerMaudio = TafseerMaudio, Margin = new Thickness(0, 8, 0, 8) });
                l.Add(new QuranViewUC() { PageID = pageID + 2, TafseerMaudio = TafseerMaudio, Margin = new Thickness(0, 8, 0, 8) });
                l.Add(new QuranViewUC() { PageID = pageID + 3, TafseerMaudio = TafseerMaudio, Margin = new Thickness(0, 8, 0, 8) });
            }




            ObservableCollection<QuranViewUC> qurans = new ObservableCollection<QuranViewUC>();


            // Existing items are kept only on the list-page view. On any other view, qurans stays
            // empty and the new pages replace the list.
            if (HomePage.ActivePage == HomePage.PageType.QuranListPage)
            {
                foreach (var item in LstBox.Items)
                {
                    QuranViewUC itemUserControl = (QuranViewUC)item;
                    itemUserControl.BtnBackNext.Visibility = Visibility.Collapsed;
                    itemUserControl.BtnBack.Visibility = Visibility.Visible;
                    itemUserControl.BtnNext.Visibility = Visibility.Visible;

                    qurans.Add(itemUserControl);
                }
            }


            foreach (var item in l)
            {
                item.BtnBackNext.Visibility = Visibility.Collapsed;
                item.BtnBack.Visibility = Visibility.Visible;
                item.BtnNext.Visibility = Visibility.Visible;
            }

            if (l.Count > 0 && qurans.Count > 0)
            {
                // New pages are appended when their first page is past the current first and last
                // pages, and prepended when it is before the current first page. In any other
                // case, such as a first new page of 11 against current pages 10 and 11, the list
                // is left unchanged.
                if (l[0].PageID > qurans[0].PageID && l[0].PageID > qurans.LastOrDefault().PageID)
                {
                    var mergedList = qurans.Concat(l).ToList();

                    LstBox.ItemsSource = mergedList;

                }
                else if (l[0].PageID < qurans[0].PageID)
                {
                    var mergedList = l.Concat(qurans).ToList();

                    LstBox.ItemsSource = mergedList;

                    // Moves the view down 300 units for each prepended page, 600 for two, so it is
                    // no longer at the top edge that triggered the load.
                    ScrollViewerQuranPages.ScrollToVerticalOffset(300 * l.Count);

                }
            }
            else
            {
                LstBox.ItemsSource = l;
            }


            // Set again here because ItemsSource was replaced.
            ItemsControlCodeQuranPage = LstBox;

        }


        /// <summary>
        /// Every wheel notch moves two lines in either direction.
        /// </summary>
        private void ScrollViewerQuranPages_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (TarjamaOpenUC.ScrollIsTarjama == 1)
            {
                return;
            }
            if (TafseerOpenUC.ScrollIsTafsser == 1)
            {
                return;
            }

            var scrollViewer = sender as ScrollViewer;

            if (e.Delta < 0)
            {
                scrollViewer.LineDown();
                scrollViewer.LineDown();


                // Within 5 units of the bottom counts as the end and triggers loading the next
                // page.
                if (scrollViewer.ContentVerticalOffset >= scrollViewer.ScrollableHeight - 5) // User has scrolled to the bottom
                {
                    // The two pages loaded are PageID and PageID + 1, so with a last page of 100
                    // loading stops once PageID reaches 99, the call that shows 99 and 100.
                    if (App.QuranSetting.PageID < App.QuranSetting.MoshafLastPage - 1)
                    {
                        App.QuranSetting.PageID += 1;
                        CallPageNumer(App.QuranSetting.PageID);
                    }
                    FooterUC.DisplayForOnePage(App.QuranSetting.PageID);
                }

                // This separate counter follows PageID and updates the footer only when the page
                // has changed.
                if (pageNumber != App.QuranSetting.PageID)
                {
                    // Assigns and displays in one step, so the footer is rewritten only when the
                    // page has changed.
                    FooterUC.DisplayForOnePage(pageNumber = App.QuranSetting.PageID);
                }
            }
            else
            {
                scrollViewer.LineUp();
                scrollViewer.LineUp();

                // Any offset up to 100 counts as the top.
                if (scrollViewer.ContentVerticalOffset <= 100) // User has scrolled to the top
                {
                    // Steps back two pages, for example from 10 to 8, so the pages loaded are 8
                    // and 9. The guard keeps PageID at 1 or higher.
                    if (App.QuranSetting.PageID > 2)
                    {
                        App.QuranSetting.PageID -= 2;
                        CallPageNumer(App.QuranSetting.PageID);
                    }
                    FooterUC.DisplayForOnePage(App.QuranSetting.PageID);
                }

                // On every upward notch the footer counter drops by one, stopping at 1, whether or
                // not a page boundary was crossed.
                if (pageNumber > 1)
                {
                    FooterUC.DisplayForOnePage(--pageNumber);
                }

            }


        }

        /// <summary>
        /// Handles dragging the scroll bar and ignores horizontal bars. A bar at its maximum loads
        /// forward and a bar at its minimum loads back, using the same page limits as the wheel
        /// handler.
        /// </summary>
        private void ScrollViewerQuranPages_Scroll(object sender, System.Windows.Controls.Primitives.ScrollEventArgs e)
        {
            var scrollBar = e.OriginalSource as System.Windows.Controls.Primitives.ScrollBar;

            // Check if the scrollbar is vertical
            if (scrollBar.Orientation == Orientation.Horizontal)
            {
                return; // Handle only vertical scrolling
            }

            if (scrollBar.Value == scrollBar.Maximum && App.QuranSetting.PageID < App.QuranSetting.MoshafLastPage - 1)
            {
                App.QuranSetting.PageID += 1;
                CallPageNumer(App.QuranSetting.PageID);

            }
            if (scrollBar.Value == scrollBar.Minimum && App.QuranSetting.PageID > 2)
            {
                App.QuranSetting.PageID -= 2;
                CallPageNumer(App.QuranSetting.PageID);

            }


        }


        /// <summary>
        /// Walks the items until the first one that is on screen, then stops.
        /// </summary>
        private void ScrollViewerQuranPages_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            foreach (FrameworkElement element in LstBox.Items)
            {
                if (element != null && IsUserVisible(element, ScrollViewerQuranPages))
                {
                    return;
                }
            }
        }


        /// <summary>
        /// An element counts as visible when its top-left or bottom-right corner lies inside the
        /// container. Elements not currently shown are rejected before any transform.
        /// </summary>
        bool IsUserVisible(FrameworkElement element, FrameworkElement container)
        {
            if (!element.IsVisible)
                return false;

            Rect bounds = element.TransformToAncestor(container)
                                 .TransformBounds(new Rect(0.0, 0.0, element.ActualWidth, element.ActualHeight));
            Rect rect = new Rect(0.0, 0.0, container.ActualWidth, container.ActualHeight);
            // An element taller than the container whose two corners both lie outside it counts as
            // not visible.
            return rect.Contains(bounds.TopLeft) || rect.Contains(bounds.BottomRight);
        }


    }
}
