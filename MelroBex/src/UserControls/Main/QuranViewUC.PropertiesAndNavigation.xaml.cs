/*
 * Part of the QuranViewUC control, covering its properties, popup actions and page navigation. It
 * registers three long dependency properties (PageID, AyaSelectNumber and TafseerMaudio), each
 * with a change callback. Shared drawing constants live in Diminsions. Copy as dictation reads the
 * current surah and ayah ids from App.QuranSetting, builds a quoted citation and puts it on the
 * clipboard. Back and Next pick the footer's BackPage or NextPage by page parity, then save the
 * page id on a background task. The translation and tafseer items check a header radio button and
 * then call the header's HeaderOptions.
 */
using Dragablz;
using MahApps.Metro.Controls;
using MaterialDesignThemes.Wpf;
using Microsoft.Win32;
using MelroBex.Sqlite.DataModel;
using MelroBex.Sqlite.Engine;
using MelroBex.Sqlite.UserEngine;
using MelroBex.Views.Home;
using Newtonsoft.Json;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using static MelroBex.App;


namespace MelroBex.UserControls.Main
{
    /// <summary>
    /// Interaction logic for QuranViewUC
    /// </summary>
    public partial class QuranViewUC : UserControl, INotifyPropertyChanged
    {
        #region  Hafs list

        /// <summary>
        /// Static, so one value is shared by every instance of the control.
        /// </summary>
        public static bool IsRightPage = true;

        /// <summary>
        /// PageID starts at 0, and OnTextPageChanged runs whenever the value differs from the old
        /// one. Its parity also decides the direction of the back and next buttons.
        /// </summary>
        public static readonly DependencyProperty PageIDProperty = DependencyProperty.Register(
             nameof(PageID),
             typeof(long),
             typeof(QuranViewUC),
             new PropertyMetadata(0L, OnTextPageChanged));


        public static readonly DependencyProperty AyaSelectNumberProperty = DependencyProperty.Register(
             "AyaSelectNumber",
             typeof(long),
             typeof(QuranViewUC),
             new PropertyMetadata(0L, OnAyaSelectNumberChanged));


        /// <summary>
        /// The default is -1, so setting 0 still counts as a change and fires
        /// OnTafseerMaudioChanged.
        /// </summary>
        public static readonly DependencyProperty TafseerMaudioProperty = DependencyProperty.Register(
             "TafseerMaudio",
             typeof(long),
             typeof(QuranViewUC),
             new PropertyMetadata(-1L, OnTafseerMaudioChanged));

        #endregion

        /// <summary>
        /// All members are static and mutable, so changing one value alters the layout for every
        /// view that reads them.
        /// </summary>
        public class Diminsions
        {
            public static double VerticalOuterMargin = 10;

            public static double HorizontalOuterMargin = 15;

            public static double HorizontalInnerMargin = 20;

            public static double VerticalInnerMargin = 10;

            public static double RadiusX = 150.0;
            public static double RadiusY = 20;
            public static double MoveNextWidth = 30;




        }

        #region popup

        private void MuCopyAsDictation_Click(object sender, RoutedEventArgs e)
        {
            if (popup.IsOpen)
                popup.IsOpen = false;

            // The ayah is matched on both its number and the surah id, because the query needs
            // both to single out one row.
            ayah ayhCopy = sqliteDContext.ayah.Where(x => x.ayah_number == App.QuranSetting.AyaID && x.surah_id == App.QuranSetting.SuraID).FirstOrDefault();
            surah surahD = sqliteDContext.surah.Where(x => x.surah_id == App.QuranSetting.SuraID).FirstOrDefault();
            string ayaah_num_arabic = GetArabicNumber(ayhCopy.ayah_number.ToString());

            // For ayah 5 of a surah titled T, the first line reads ﴿ dictation text, the converted
            // number ﴾ [T: 5], followed by an app name line and a web address line.
            var txtC = "﴿" + ayhCopy.ayah_dictation + ayaah_num_arabic + "﴾  [" + surahD.title + ": " + ayhCopy.ayah_number.ToString() + "]\r\n" +
                MelroBex.Properties.Resources.MelroBexApp + "\r\n" + "https://quran-app.example \r\n";

            // In right-to-left mode the whole text is rebuilt, and only the web address line
            // differs.
            if (Properties.Resources.FlowDirection == "RightToLeft")
                txtC = "﴿" + ayhCopy.ayah_dictation + ayaah_num_arabic + "﴾  [" + surahD.title + ": " + ayhCopy.ayah_number.ToString() + "]\r\n" +
                MelroBex.Properties.Resources.MelroBexApp + "\r\n" + "https://quran-app.example/index-ar.html \r\n";

            Clipboard.SetText(txtC);
            if (Properties.Resources.FlowDirection == "RightToLeft")
            {
                MessageBox.Show(MelroBex.Properties.Resources.Done + " " + MelroBex.Properties.Resources.CopyText, MelroBex.Properties.Resources.CopyText, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK, MessageBoxOptions.RtlReading);
            }
            else
            {
                MessageBox.Show(MelroBex.Properties.Resources.Done + " " + MelroBex.Properties.Resources.CopyText, MelroBex.Properties.Resources.CopyText, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);
            }
        }

        private void flowDocumentScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Each wheel event moves exactly one line whatever the size of Delta. A negative Delta
            // scrolls down and zero or a positive Delta scrolls up.
            var ScrollViewer = FindScrollViewer(sender as FlowDocumentScrollViewer);
            if (ScrollViewer is not null)
            {
                if (e.Delta < 0)
                {
                    ScrollViewer.LineDown();
                }
                else
                {
                    ScrollViewer.LineUp();
                }
            }
        }


        private void BtnBack_Click(object sender, RoutedEventArgs e)
        {
            if (popup.IsOpen)
                popup.IsOpen = false;

            // For example, PageID 3 calls BackPage and PageID 4 calls NextPage. BtnNext_Click
            // below uses the opposite mapping.
            if (PageID % 2 != 0)
                FooterUC.BackPage();
            else
                FooterUC.NextPage();

            // The save runs on a thread-pool task that is not awaited, so the click returns at
            // once.
            Task.Run(() => SaveMoshafPageID());
        }

        private void BtnNext_Click(object sender, RoutedEventArgs e)
        {
            if (popup.IsOpen)
                popup.IsOpen = false;

            if (PageID % 2 != 0)
                FooterUC.NextPage();
            else
                FooterUC.BackPage();

            Task.Run(() => SaveMoshafPageID());
        }

        private void AyahTarjama_Click(object sender, RoutedEventArgs e)
        {
            // The radio button is checked before HeaderOptions is called, so the header acts on
            // the new selection.
            HomePage.HeaderMainUCCode.rdbTarjama.IsChecked = true;

            HomePage.HeaderMainUCCode.HeaderOptions();
        }

        private void AyahTafseer_Click(object sender, RoutedEventArgs e)
        {
            HomePage.HeaderMainUCCode.rdbTafseer.IsChecked = true;

            HomePage.HeaderMainUCCode.HeaderOptions();
        }
        #endregion
    }
}
