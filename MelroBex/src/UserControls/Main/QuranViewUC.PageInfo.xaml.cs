/*
 * Partial class code for a WPF Quran page control. It fills the page header (surah names, part,
 * hizb and page number) from the SQLite context, builds small icon buttons for favorites, notes
 * and recordings, and sizes the control against the main window. It also turns mouse capture on
 * the flow document into an ayah selection, matched either by image position or by text run
 * depending on App.QuranSetting.MoshafID. A selection is written into App.QuranSetting, which the
 * tafseer and translation views then load from. The highlight entry points fill zero fields from
 * App.QuranSetting before passing the ayah on to the text or image highlighter.
 */
using MaterialDesignThemes.Wpf;
using MelroBex.Core.Helpers;
using MelroBex.Helpers;
using MelroBex.Sqlite.Engine;
using MelroBex.Sqlite.DataModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Application = System.Windows.Application;
using Button = System.Windows.Controls.Button;
using Image = System.Drawing.Image;
using MelroBex.Views;
using MelroBex.Views.Home;
using WPFLocalizeExtension.Engine;

namespace MelroBex.UserControls.Main;

/// <summary>
///     Interaction logic for QuranViewUC.xaml
/// </summary>
public partial class QuranViewUC : UserControl, INotifyPropertyChanged
{
    /// <summary>
    /// Fills the header for the ayahs on the page. Only the last ayah in AyahList drives the
    /// quarter, then hizb, then part lookup chain. Every ayah in the list contributes a surah name
    /// to txtSurah.
    /// </summary>
    private void LoadPageInfo(List<ayah> AyahList)
    {
        // Language id 1 is used when the resources are right-to-left, otherwise 4; it selects
        // which translated hizb and part rows are read.
        var IntegerLangID = Properties.Resources.FlowDirection == "RightToLeft" ? 1 : 4;
        var item =
            sqliteDContext.ayah.Where(s =>
                s.surah_id == AyahList.LastOrDefault().surah_id &&
                s.ayah_number == AyahList.LastOrDefault().ayah_number).FirstOrDefault();

        // If the last ayah is not in the table, the method leaves every header field unchanged.
        if (item == null)
        {
            return;
        }

        // Each step keys on the previous row: the ayah's quarter_id gives the quarter, its hizb_id
        // gives the hizb, and the hizb's part_id gives the part.
        var quarters = sqliteDContext.quarter.Where(q => q.quarter_id == item.quarter_id).FirstOrDefault();
        var hizbname =
            sqliteDContext.hizb_trans_name.Where(p => p.languages_id == IntegerLangID && p.hizb_id == quarters.hizb_id)
                .FirstOrDefault();
        var Hizb = sqliteDContext.hizb.Where(h => h.hizb_id == quarters.hizb_id).FirstOrDefault();
        var partname = sqliteDContext.part_trans_name
            .Where(h => h.languages_id == IntegerLangID && h.part_id == Hizb.part_id).FirstOrDefault();

        // Cleared first so the empty-text test below can tell the first name from later ones,
        // which get a leading space.
        txtSurah.Text = "";
        foreach (var aya in AyahList)
        {
            if (Properties.Resources.FlowDirection == "LeftToRight")
            {
                // In left-to-right mode the name is matched on the current culture name. If no row
                // matches, it falls back to the row with language_id 4.
                var surah = sqliteDContext.sura_translations
                    .Where(s => s.sura_id == aya.surah_id && s.locale == LocalizeDictionary.CurrentCulture.Name)
                    .FirstOrDefault();

                if (surah == null)
                {
                    surah = sqliteDContext.sura_translations
                        .Where(s => s.sura_id == aya.surah_id && s.language_id == 4).FirstOrDefault();
                }

                if (string.IsNullOrEmpty(txtSurah.Text))
                {
                    // Removes every parenthesised segment, so "Name (Meaning)" becomes "Name "
                    // with the space before the bracket kept.
                    txtSurah.Text = Regex.Replace(surah.name, @"\(.*?\)", string.Empty);
                }
                else
                {
                    txtSurah.Text = txtSurah.Text + " " + Regex.Replace(surah.name, @"\(.*?\)", string.Empty);
                }
            }
            else
            {
                var NameSura = sqliteDContext.surah.Where(x => x.surah_id == aya.surah_id).FirstOrDefault();
                if (string.IsNullOrEmpty(txtSurah.Text))
                {
                    // Right-to-left mode shows the Uthmani title with every occurrence of that one
                    // character removed.
                    txtSurah.Text = NameSura.title_uthmani.Replace("ﮌ", "");
                }
                else
                {
                    txtSurah.Text = txtSurah.Text + " " + NameSura.title_uthmani.Replace("ﮌ", "");
                }

                // The titles font is only set in this branch, so left-to-right names keep the
                // existing font.
                txtSurah.FontFamily = GeneralSetting.QuranTitlesFont;
            }
        }

        // Part and hizb are shown as plain numeric ids taken from the translated rows, not as
        // their names.
        txtPart.Text = partname.part_id.ToString();
        txtHizb.Text = hizbname.hizb_id.ToString();
        txtPageNumber.Text = PageID.ToString();
    }

    /// <summary>
    /// Replaces each ASCII digit with its Arabic-Indic digit one at a time and leaves other
    /// characters as they are, e.g. "604" becomes "٦٠٤".
    /// </summary>
    private string GetArabicNumber(string englishNumber)
    {
        englishNumber = englishNumber.Replace("0", "٠");
        englishNumber = englishNumber.Replace("1", "١");
        englishNumber = englishNumber.Replace("2", "٢");
        englishNumber = englishNumber.Replace("3", "٣");
        englishNumber = englishNumber.Replace("4", "٤");
        englishNumber = englishNumber.Replace("5", "٥");
        englishNumber = englishNumber.Replace("6", "٦");
        englishNumber = englishNumber.Replace("7", "٧");
        englishNumber = englishNumber.Replace("8", "٨");
        englishNumber = englishNumber.Replace("9", "٩");
        return englishNumber;
    }

    /// <summary>
    /// Builds a heart icon button for a favorite. The button's DataContext is the favorite record
    /// and the icon's DataContext is the ayah, so BtnFavort_Click can reach either one. An open
    /// popup is closed first.
    /// </summary>
    private Button AddFavorit(ayah_madina ayah, user_favorites favorite)
    {
        if (popup.IsOpen)
        {
            popup.IsOpen = false;
        }

        var Btn = new Button
        {
            Content = new PackIcon
            {
                Kind = PackIconKind.Heart,
                Height = 12,
                Width = 12,
                Foreground = Brushes.OrangeRed,
                DataContext = ayah,
                ToolTip = Properties.Resources.Favor
            },
            Padding = new Thickness(0),
            Background = Brushes.Transparent,
            Height = 20,
            DataContext = favorite
        };
        Btn.Click += BtnFavort_Click;
        Btn.Height = 20;
        return Btn;
    }

    /// <summary>
    /// Builds a comment icon button. Its tooltip is a panel with a bold heading and the wrapped
    /// note text, capped at 400 wide, and it follows the resource flow direction. The note record
    /// is the button's DataContext and is passed to BtnComment_Click.
    /// </summary>
    private Button AddNote(ayah_madina ayah, user_notes note)
    {
        if (popup.IsOpen)
        {
            popup.IsOpen = false;
        }

        var StackComment = new StackPanel
        {
            Orientation = Orientation.Vertical,
            FlowDirection = Properties.Resources.FlowDirection == "RightToLeft"
                ? FlowDirection.RightToLeft
                : FlowDirection.LeftToRight,
            MaxWidth = 400
        };
        StackComment.Children.Add(new TextBlock { Text = Properties.Resources.Comments, FontWeight = FontWeights.Bold });
        StackComment.Children.Add(new TextBlock
        {
            Text = note.notes_text,
            FontWeight = FontWeights.Normal,
            TextWrapping = TextWrapping.Wrap,
            LineHeight = 20
        });
        var Btn = new Button
        {
            Content = new PackIcon
            {
                Kind =PackIconKind.CommentTextMultiple,
                Height = 16,
                Width = 12,
                Foreground = Brushes.LimeGreen,
                DataContext = ayah,
                ToolTip = StackComment
            },
            Padding = new Thickness(0),
            Background = Brushes.Transparent,
            Height = 20,
            DataContext = note
        };
        Btn.Click += BtnComment_Click;
        Btn.Height = 20;
        return Btn;
    }

    /// <summary>
    /// Builds a microphone button whose tooltip joins the resource text and the record name with a
    /// space. The click is handled by BtnPlayRec_Click, with the record as the button's
    /// DataContext.
    /// </summary>
    private Button AddRecorder(ayah_madina ayah, user_saves record)
    {
        if (popup.IsOpen)
        {
            popup.IsOpen = false;
        }

        var Btn = new Button
        {
            Content = new PackIcon
            {
                Kind =PackIconKind.MicrophoneOutline,
                Height = 16,
                Width = 12,
                Foreground = Brushes.Red,
                DataContext = ayah,
                ToolTip = Properties.Resources.HaveRecordDate + " " + record.save_record_name
            },
            Padding = new Thickness(0),
            Background = Brushes.Transparent,
            Height = 20,
            DataContext = record
        };
        Btn.Click += BtnPlayRec_Click;
        Btn.Height = 20;
        return Btn;
    }
    /// <summary>
    /// Keeps a 1.45 width-to-height ratio for the page, using the main window's restore bounds
    /// minus twice the outer and inner vertical margins. Example: a height of 800 gives a width of
    /// 1160. On a 1000-wide window that is capped at 980, so the height becomes about 675.9 and the
    /// control is set to 490 wide, half the page width.
    /// </summary>
    public void UpdateSize()
    {
        var columnsHeight = Application.Current.MainWindow.RestoreBounds.Height - Diminsions.VerticalOuterMargin * 2 - Diminsions.VerticalInnerMargin * 2;
        var pageWidth = columnsHeight * 1.45;
        var ScreenWidht = Application.Current.MainWindow.RestoreBounds.Width;

        if (pageWidth >= ScreenWidht - 20)
        {
            pageWidth = ScreenWidht - 20;
            columnsHeight = pageWidth / 1.45;
        }

        Width = pageWidth / 2;
        Height = columnsHeight;
        UpdateLayout();
    }


    /// <summary>
    /// Can also be called with a null event, in which case the current mouse position is used.
    /// Captures on a Border are ignored. Moshaf ids of 11 and above are matched by image position,
    /// and ids of 4 and below by text run. Ids 5 to 10 select nothing but still refresh the tafseer
    /// or translation view.
    /// </summary>
    private void flowDocumentScrollViewer_GotMouseCapture(object sender, MouseEventArgs e)
    {
        if (popup.IsOpen)
        {
            popup.IsOpen = false;
        }

        if (e != null && e.MouseDevice.Target is Border)
        {
            return;
        }

        var flow = flowDocumentScrollViewer.Document;
        if (App.QuranSetting.MoshafID >= 11)
        {
            // The first block may carry its page id as a boxed long; otherwise the page stored in
            // the settings is used.
            var pageid = flow.Blocks.FirstBlock.DataContext == null
                ? App.QuranSetting.PageID
                : (long)flow.Blocks.FirstBlock.DataContext;

            var position = e == null
                ? Mouse.GetPosition(flowDocumentScrollViewer)
                : e.GetPosition(flowDocumentScrollViewer);
            // Image highlighting only happens below zoom level 3.
            if (App.QuranSetting.SliderZoom < 3)
            {
                HighliteAyaImage(position, pageid);
            }
        }
        else if (App.QuranSetting.MoshafID <= 4)
        {
            // With no event, the mouse point is converted to screen coordinates and hit-tested
            // into the document. A parent of Paragraph, FlowDocument or InlineUIContainer means no
            // ayah run was hit.
            if (e == null)
            {
                var point = PointToScreen(e == null ? Mouse.GetPosition(this) : e.GetPosition(this));
                var txtPoint = flow.ScreenPointToTextPointer(point);
                var Parent = txtPoint.Parent;
                if (Parent is Paragraph)
                {
                    return;
                }

                if (Parent is FlowDocument)
                {
                    return;
                }

                if (Parent is InlineUIContainer)
                {
                    return;
                }

                // An ayah run carries its ayah_madina as DataContext. Its ayah, surah, page and
                // moshaf ids become the global selection before the text is highlighted.
                var run = Parent as Run;
                var selectAya = run.DataContext as ayah_madina;
                App.QuranSetting.AyahSelect = selectAya.ayah_number;
                App.QuranSetting.SuraID = selectAya.surah_id;
                App.QuranSetting.PageID = selectAya.page_id;
                App.QuranSetting.MoshafID = selectAya.Masahef_id;
                HighliteAyaText(selectAya);
            }
            else
            {
                // With an event, only a Run target whose DataContext is an ayah_madina selects an
                // ayah; any other target changes nothing.
                if (e.MouseDevice.Target is Run run)
                {
                    if (run.DataContext is ayah_madina)
                    {
                        var selectAya = run.DataContext as ayah_madina;
                        App.QuranSetting.AyahSelect = selectAya.ayah_number;
                        App.QuranSetting.SuraID = selectAya.surah_id;
                        App.QuranSetting.PageID = selectAya.page_id;
                        App.QuranSetting.MoshafID = selectAya.Masahef_id;
                        HighliteAyaText(selectAya);
                    }
                }
            }
        }

        // This runs after any branch above, so the active tafseer or translation view is reloaded
        // for the current PageID even when no ayah was selected.
        if (HomePage.ActivePage == HomePage.PageType.Tafseer)
        {
            var TafseerPage = Singleton<TafseerView>.Instance;
            HomePage.frameBodyCode.Navigate(TafseerPage);
            TafseerPage.LoadData(App.QuranSetting.PageID);
        }
        else if (HomePage.ActivePage == HomePage.PageType.Tarjama)
        {
            var TarjamaPage = Singleton<TarjamaView>.Instance;
            HomePage.frameBodyCode.Navigate(TarjamaPage);
            TarjamaPage.LoadData(App.QuranSetting.PageID);
        }
    }

    /// <summary>
    /// Backed by a dependency property. Only assignments through this CLR setter start the
    /// highlight, because WPF bindings call SetValue directly. Negative values are stored but do
    /// not highlight.
    /// </summary>
    public long TafseerMaudio
    {
        get => (long)GetValue(TafseerMaudioProperty);
        set
        {
            SetValue(TafseerMaudioProperty, value);

            if (value >= 0)
            {
                HighliteTafseerMaudioAsyc();
            }
        }
    }

    /// <summary>
    /// Colors the runs of the first paragraph by tafseer topic. Topics are those whose
    /// Is_arabic_jazaeriExplanation equals TafseerMaudio, with surah ids between the first and last
    /// surah on the page. The UI work is queued on the dispatcher without being awaited, so the
    /// returned task is already complete before any coloring happens.
    /// </summary>
    public Task HighliteTafseerMaudioAsyc()
    {
        var AyahIdByPageNum = sqliteDContext.ayah.Where(a => a.page_id == PageID).ToList();
        var ayaMaudioList = sqliteDContext.tafseer_maudoi.Where(x => x.Is_arabic_jazaeriExplanation == TafseerMaudio
                                                                     && x.surah_id >= AyahIdByPageNum.FirstOrDefault()
                                                                         .surah_id
                                                                     && x.surah_id <= AyahIdByPageNum.LastOrDefault()
                                                                         .surah_id).ToList();
        _ = Dispatcher.InvokeAsync(() =>
        {
            if (flowDocumentScrollViewer.Document.Blocks.FirstBlock is not Paragraph paragFirst)
            {
                return;
            }

            // Runs are picked by their type name. Runs without a DataContext are only cleared,
            // never colored.
            var FirstBlockInline = paragFirst.Inlines.Where(x => x.GetType().Name == "Run").ToList();
            if (FirstBlockInline.Count == 0)
            {
                return;
            }

            var inlines = FirstBlockInline.Where(x => (x as Run).DataContext != null)
                .ToList();

            foreach (var item in FirstBlockInline)
            {
                item.Background = null;
            }

            foreach (var item in inlines)
            {
                if (item.Background != null)
                {
                    continue;
                }

                // verse_range holds "start|end". For example, "5|12" matches ayahs 5 through 12 of
                // the same surah, and the first matching topic wins.
                var ayamadina = (item as Run).DataContext as ayah_madina;
                var itemmaudio = ayaMaudioList.Where(x =>
                        long.Parse(x.verse_range.Remove(x.verse_range.IndexOf("|"))) <= ayamadina.ayah_number
                        && long.Parse(x.verse_range.Remove(0, x.verse_range.IndexOf("|") + 1)) >=
                        ayamadina.ayah_number
                        && x.surah_id == ayamadina.surah_id)
                    .FirstOrDefault();

                if (itemmaudio == null)
                {
                    continue;
                }

                // The name of color_id in ColorTafseerMaudia is prefixed with "#" and parsed as a
                // hex color, so those names must be valid hex digits.
                item.Background =
                    (SolidColorBrush)new BrushConverter().ConvertFrom("#" + ((ColorTafseerMaudia)itemmaudio.color_id));
            }
        });
        return Task.CompletedTask;
    }

    /// <summary>
    /// Fills defaults from App.QuranSetting by changing the passed ayah in place: an ayah_number
    /// below 1 takes AyaID, and a zero page, surah or moshaf id takes the stored value. The text
    /// highlight is started without waiting for it.
    /// </summary>
    public Task HighliteAya(ayah selectAya, object FavOrNoteOrRec = null, bool isDelete = false, bool loadPage = false)
    {
        selectAya.ayah_number = selectAya.ayah_number < 1 ? App.QuranSetting.AyaID : selectAya.ayah_number;
        selectAya.page_id = selectAya.page_id == 0 ? App.QuranSetting.PageID : selectAya.page_id;
        selectAya.surah_id = selectAya.surah_id == 0 ? App.QuranSetting.SuraID : selectAya.surah_id;
        selectAya.masahef_id = selectAya.masahef_id == 0 ? App.QuranSetting.MoshafID : selectAya.masahef_id;
        HighliteAyaTextAsyc(selectAya, FavOrNoteOrRec, isDelete);
        return Task.CompletedTask;
    }
    /// <summary>
    /// Fills each zero id from App.QuranSetting by changing the passed highlight in place, then
    /// starts the image highlight with loadPage without waiting for it.
    /// </summary>
    public Task HighliteAyaImag(highlights selectAya, object FavOrNoteOrRec = null, bool isDeleteFavOrNoteOrRec = false, bool loadPage = false)
    {
        selectAya.aya_id = selectAya.aya_id == 0 ? App.QuranSetting.AyaID : selectAya.aya_id;
        selectAya.page_id =
            selectAya.page_id == 0 ? App.QuranSetting.PageID : selectAya.page_id;
        selectAya.sura_id = selectAya.sura_id == 0 ? App.QuranSetting.SuraID : selectAya.sura_id;
        selectAya.moshaf_id =
            selectAya.moshaf_id == 0 ? App.QuranSetting.MoshafID : selectAya.moshaf_id;
        HighliteAyaImageAsyc(selectAya, FavOrNoteOrRec, isDeleteFavOrNoteOrRec, loadPage);

        return Task.CompletedTask;
    }
}
