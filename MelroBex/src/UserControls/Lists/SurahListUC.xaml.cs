/*
 * Shows the surah, part (juz) and hizb lists in a drawer and turns a selection in any of them into
 * new reading-position state in App.QuranSetting. A selection becomes a starting ayah, with its
 * page, quarter, hizb and part looked up in the content database and, when RewayID isn't 10,
 * adjusted by the user database's highlights table. The handler then syncs the other two lists and
 * calls FillView, which redraws whichever view HomePage.ActivePage names. The integer flags
 * PartCheck, HizbCheck and SurahCheck gate the three SelectionChanged handlers, so index changes
 * made by code don't start a navigation of their own. The tab buttons and load methods set these
 * flags before any selected index is changed.
 */
using MelroBex.Core.Helpers;
using MelroBex.Sqlite.DataModel;
using MelroBex.Sqlite.Engine;
using MelroBex.Sqlite.UserEngine;
using MelroBex.UserControls.Main;
using MelroBex.Views;
using MelroBex.Views.Home;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace MelroBex.UserControls.Lists
{
    /// <summary>
    /// Interaction logic for SurahListUC.xaml
    /// </summary>
    public partial class SurahListUC : UserControl
    {
        /// <summary>
        /// Gate for lstPart_SelectionChanged: 1 makes the handler return at once, 0 lets a part
        /// selection navigate. btnPart_Click is the only shown place that sets it to 0.
        /// </summary>
        public int PartCheck;
        /// <summary>
        /// Same gate for the hizb and surah lists. SurahCheck also takes a third value: 2 means the
        /// surah handler updates settings and the other lists but skips FillView, then resets the
        /// flag to 0.
        /// </summary>
        public long HizbCheck, SurahCheck;
        
        /// <summary>
        /// Content database context, read by every lookup here. The part and hizb selection
        /// handlers replace it with a new instance before querying, and later calls reuse that
        /// instance.
        /// </summary>
        SqliteDContextService sqliteDContext = new SqliteDContextService();
        /// <summary>
        /// User database context holding Settings, highlights and markerRectangles.
        /// SaveMoshafPageID and FillView replace it with a fresh instance each time they run.
        /// </summary>
        SqliteDContextServiceUser sqliteDContextUser = new SqliteDContextServiceUser();


        public SurahListUC()
        {
            InitializeComponent();
        }

        /// <summary>
        /// One surah list row: the translated name row paired with the surah row of the current
        /// moshaf. Because of the pairing, the list template and the selection handler can read
        /// both name and ids from a single item.
        /// </summary>
        public class SurahInfo
        {
            public sura_translations suaTrans { get; set; }
            public surah MainInfo { get; set; }
        }
        /// <summary>
        /// Fills the surah list without moving the selection. With SurahCheck at 0, a later user
        /// selection runs the full navigation path, while part and hizb index syncs stay inert
        /// because their flags are 1.
        /// </summary>
        public void LoadSuraList()
        {
            PartCheck = 1;
            HizbCheck = 1;
            SurahCheck = 0; 

            // Inner join on sura_id, so a surah appears only if it has both a translation in the
            // default language and a surah row for the active MoshafID.
            var Surahs = (from suaTrans in sqliteDContext.sura_translations
                          join MainInfo in sqliteDContext.surah on suaTrans.sura_id equals MainInfo.surah_id
                          where suaTrans.language_id == QuranView.Language_Defult && MainInfo.moshaf_id == App.QuranSetting.MoshafID
                          select new SurahInfo() { suaTrans = suaTrans, MainInfo = MainInfo }).ToList();
               


            // If the default language has no names, fall back to language 1 when the resource flow
            // direction is RightToLeft, and to language 4 otherwise. An empty fallback still
            // leaves the list empty.
            if (Surahs.Count == 0)
            {
                if (Properties.Resources.FlowDirection == "RightToLeft")
                {
                    Surahs = (from suaTrans in sqliteDContext.sura_translations
                              join MainInfo in sqliteDContext.surah on suaTrans.sura_id equals MainInfo.surah_id
                              where suaTrans.language_id == 1 && MainInfo.moshaf_id == App.QuranSetting.MoshafID
                              select new SurahInfo() { suaTrans = suaTrans, MainInfo = MainInfo }).ToList();
                }
                else
                {
                    Surahs = (from suaTrans in sqliteDContext.sura_translations
                              join MainInfo in sqliteDContext.surah on suaTrans.sura_id equals MainInfo.surah_id
                              where suaTrans.language_id == 4 && MainInfo.moshaf_id == App.QuranSetting.MoshafID
                              select new SurahInfo() { suaTrans = suaTrans, MainInfo = MainInfo }).ToList();
                }
            }

            // Replacing ItemsSource clears the selection, which raises SelectionChanged with a
            // null SelectedItem. The handler returns early on that.
            lstSurah.ItemsSource = Surahs;
        }


        /// <summary>
        /// Variant used when the Quran view opens. It fills the list and then selects the current
        /// surah only to sync state: with SurahCheck at 2, the handler skips FillView.
        /// </summary>
        public void LoadSuraListQuranView()
        {
            PartCheck = 1;
            HizbCheck = 1;
            // SurahCheck stays 2 until a selection change reaches lstSurah_SelectionChanged, which
            // resets it to 0.
            SurahCheck = 2;
         
            var Surahs = (from suaTrans in sqliteDContext.sura_translations
                          join MainInfo in sqliteDContext.surah on suaTrans.sura_id equals MainInfo.surah_id
                          where suaTrans.language_id == QuranView.Language_Defult && MainInfo.moshaf_id == App.QuranSetting.MoshafID
                          select new SurahInfo() { suaTrans=suaTrans, MainInfo=MainInfo }).ToList();


            if (Surahs.Count == 0)
            {
                if (Properties.Resources.FlowDirection == "RightToLeft")
                {
                    Surahs = (from suaTrans in sqliteDContext.sura_translations
                              join MainInfo in sqliteDContext.surah on suaTrans.sura_id equals MainInfo.surah_id
                              where suaTrans.language_id == 1 && MainInfo.moshaf_id == App.QuranSetting.MoshafID
                              select new SurahInfo() { suaTrans = suaTrans, MainInfo = MainInfo }).ToList();
                }
                else
                {
                    Surahs = (from suaTrans in sqliteDContext.sura_translations
                              join MainInfo in sqliteDContext.surah on suaTrans.sura_id equals MainInfo.surah_id
                              where suaTrans.language_id == 4 && MainInfo.moshaf_id == App.QuranSetting.MoshafID
                              select new SurahInfo() { suaTrans = suaTrans, MainInfo = MainInfo }).ToList();
                }
            }

            lstSurah.ItemsSource = Surahs;

            // SuraID is 1-based and the list is assumed to be in sura order, so SuraID 2 selects
            // index 1. If the index is already the one selected, SelectionChanged doesn't fire.
            lstSurah.SelectedIndex = (int)(App.QuranSetting.SuraID - 1);

        }

        /// <summary>
        /// Turns a surah pick into a full reading position. It takes the sura's first ayah,
        /// optionally moves to its first highlights row, derives quarter, hizb and part from it,
        /// stores all of these in App.QuranSetting, syncs the hizb and part lists and, unless
        /// SurahCheck is 2, redraws the view and saves the page.
        /// </summary>
        private void lstSurah_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (lstSurah.SelectedItem is null)
            {
                return;
            }

            // SurahCheck is 1 while the part or hizb tab drives navigation, so SurahListFill can
            // move this list without navigating again.
            if (SurahCheck == 1)
            {
                return;
            }
            else 
            {
                lstSurah.ScrollIntoView(lstSurah.SelectedItem);

                // The items come from LoadSuraList, LoadSuraListQuranView or the search box, and
                // all of them bind SurahInfo rows.
                SurahInfo suraSelect = lstSurah.SelectedItem as SurahInfo;

                ayah ayah = new ayah();

                // Orders by ayah_id so the first ayah of the surah is taken as the starting point.
                ayah = sqliteDContext.ayah.Where(s => s.surah_id == suraSelect.MainInfo.surah_id).OrderBy(s => s.ayah_id).FirstOrDefault();

                // When RewayID isn't 10, the first highlights row of this sura and moshaf, lowest
                // aya_id first, replaces the ayah's number, sura, page and moshaf. Its quarter_id
                // is kept from the content row.
                if (App.QuranSetting.RewayID != 10)
                {
                    highlights highlightList = new SqliteDContextServiceUser().highlights.OrderBy(a => a.aya_id).Where(x => x.sura_id == suraSelect.MainInfo.surah_id && x.moshaf_id == App.QuranSetting.MoshafID).FirstOrDefault();

                    if(highlightList!=null)
                    {
                        App.QuranSetting.AyahSelect = ayah.ayah_number = highlightList.aya_id;
                        ayah.surah_id = highlightList.sura_id;
                        ayah.page_id = highlightList.page_id;
                        ayah.masahef_id = highlightList.moshaf_id;
                    }

                }

                // Quarter, hizb and part are chained from the ayah's quarter_id: quarter gives
                // hizb_id, and hizb gives part_id.
                quarter quarterList = sqliteDContext.quarter.Where(q => q.quarter_id == ayah.quarter_id).FirstOrDefault();

                hizb hizbList = sqliteDContext.hizb.Where(h => h.hizb_id == quarterList.hizb_id).FirstOrDefault();

                part partList = sqliteDContext.part.Where(q => q.part_id == hizbList.part_id).FirstOrDefault();

                // SuraID comes from the translation row. AyahSelect and AyaID are both set to 1
                // here, after any value the highlight row gave AyahSelect above.
                App.QuranSetting.SuraID = suraSelect.suaTrans.sura_id;
                App.QuranSetting.AyahSelect = App.QuranSetting.AyaID = 1;
                App.QuranSetting.QuarterID = quarterList.quarter_id;
                App.QuranSetting.PageID = ayah.page_id;
                App.QuranSetting.PartID = partList.part_id;
                App.QuranSetting.HizbID = hizbList.hizb_id;

                // Shows the surah panel and hides the other two, as btnSurah_Click does.
                GridSurah.Visibility = Visibility.Visible;
                GridPart.Visibility = Visibility.Collapsed;
                GridHizb.Visibility = Visibility.Collapsed;

                // These set the hizb and part list indexes from the new HizbID and PartID. The
                // shown code sets SurahCheck to 0 or 2 only together with PartCheck and HizbCheck
                // of 1, so those index changes don't navigate.
                hizbListFill();
                PartListFill();

                // The sync-only pass from LoadSuraListQuranView ends here, and the flag returns to
                // 0 so the next user pick navigates.
                if (SurahCheck == 2)
                {
                    SurahCheck = 0;
                }
                else
                {
                    // FillView redraws the active view from this ayah. SaveMoshafPageID then
                    // writes the moshaf, reciter and page to the user settings.
                    FillView(ayah);

                    SaveMoshafPageID();
                    // Header text takes the form "name / <Page resource> ( n ) ", built from
                    // App.QuranSetting.PageID at this point.
                    HeaderUC.txtSuraname.Text = suraSelect.suaTrans.name + " / " + Properties.Resources.Page + " ( " + App.QuranSetting.PageID + " ) ";

                }
            }

        }

        /// <summary>
        /// Persists the reading position into two user Settings rows. Both rows must already exist,
        /// because the lookups aren't null-checked.
        /// </summary>
        public void SaveMoshafPageID()
        {
            sqliteDContextUser = new SqliteDContextServiceUser();
           
            var UpdateSettingPageID = sqliteDContextUser.Settings.Where(d => d.setting_name == "defultMoshafIDPageID").FirstOrDefault();

            var UpdateSettingRecterMashafID = sqliteDContextUser.Settings.Where(d => d.setting_name == "defultReciterIDRawyaId").FirstOrDefault();

            // The page row keeps MoshafID in setting_value and the page in its type column.
            UpdateSettingPageID.setting_value = App.QuranSetting.MoshafID.ToString();

            // The reciter row keeps ReciterID in setting_value and RewayID in its type column.
            UpdateSettingRecterMashafID.setting_value = App.QuranSetting.ReciterID.ToString();
            UpdateSettingRecterMashafID.type= App.QuranSetting.RewayID.ToString();

            var pageID = App.QuranSetting.PageID;

            // The stored page is rounded down to the odd page that starts a two-page spread: 6
            // becomes 5, and 7 stays 7.
            if (pageID % 2 == 0)
            {
                pageID--;
            }

            UpdateSettingPageID.type = pageID.ToString();
            // Both rows are marked as updated, and a single SaveChanges writes them together.
            sqliteDContextUser.Update(UpdateSettingPageID);
            sqliteDContextUser.Update(UpdateSettingRecterMashafID);
            
            sqliteDContextUser.SaveChanges();

            
        }

        /// <summary>
        /// Redraws the view named by HomePage.ActivePage so it shows the given ayah. It sets
        /// PageID, picks the spread side, navigates the frame, highlights the ayah, updates the
        /// footer and reloads the player. It then refreshes the header through showSuraPage.
        /// </summary>
        public async Task FillView(ayah ayah)
        {
            // Gives the markerRectangles and highlights lookups below a fresh user context.
            sqliteDContextUser = new SqliteDContextServiceUser();

            // Task.Run only queues the block on the dispatcher. The returned operation isn't
            // awaited, so the awaited task ends once the block is queued, and the block itself
            // runs later on the UI thread.
            await Task.Run(() =>
            {
                Dispatcher.InvokeAsync(() =>
                {
                    if (ayah != null)
                    {
                        App.QuranSetting.PageID = ayah.page_id;

                        // Page parity picks the side of the spread: an odd page is the right page
                        // and an even page the left. Page 7 sets IsPageRightActive true, and page
                        // 8 sets it false.
                        if (ayah.page_id % 2 == 0)
                        {
                            App.QuranSetting.IsPageRightActive = false;
                        }
                        else
                        {
                            App.QuranSetting.PageID = ayah.page_id;
                            App.QuranSetting.IsPageRightActive = true;
                        }

                        // Two-page view. When MoshafID is 4 or less, the ayah is highlighted by
                        // ayah number and sura. For any other moshaf, highlights and marker rows
                        // are used to highlight an image.
                        if (Views.Home.HomePage.ActivePage == Views.Home.HomePage.PageType.QuranPage)
                        {
                            if (App.QuranSetting.MoshafID <= 4)
                            {

                                // Example: page 6 makes PageID 5 and highlights on the left
                                // control, giving footer pages 5 and 6. Page 7 keeps PageID 7 and
                                // uses the right control, giving footer pages 7 and 8.
                                if (ayah.page_id % 2 == 0)
                                {
                                    App.QuranSetting.PageID = ayah.page_id - 1;
                                    QuranView.frameBodyCode.Navigate(new QuranView1());
                                    QuranView1.QuranViewUCCodeLeft.HighliteAya(
                                         new ayah { ayah_number = ayah.ayah_number, surah_id = ayah.surah_id }, null, false);
                                }
                                else
                                {
                                    QuranView.frameBodyCode.Navigate(new QuranView1());
                                    QuranView1.QuranViewUCCodeRight.HighliteAya(
                                          new ayah { ayah_number = ayah.ayah_number, surah_id = ayah.surah_id }, null, false);
                                }
                               
                                FooterUC.DisplayForTwoPages(App.QuranSetting.PageID, App.QuranSetting.PageID + 1);
                            }
                            else
                            {
                                // An AyahSelect of 0 is treated as the first aya, so the marker
                                // lookup below always has an aya number to match.
                                if (App.QuranSetting.AyahSelect == 0)
                                {
                                    App.QuranSetting.AyahSelect = App.QuranSetting.AyaID = 1;
                                }

                                // Takes the type-0 marker rectangle for the current sura, aya and
                                // moshaf. The highlights row of the same aya then gives the page
                                // to show.
                                var ayahtInfo = sqliteDContextUser.markerRectangles.OrderBy(a => a.aya_id).Where(x => x.sura_id == App.QuranSetting.SuraID && x.type == 0 && x.aya_id == App.QuranSetting.AyahSelect
                                    && x.moshaf_id == App.QuranSetting.MoshafID).FirstOrDefault();

                                var ayaIS = sqliteDContextUser.highlights.OrderBy(a => a.aya_id).Where(x => x.sura_id == App.QuranSetting.SuraID && x.moshaf_id == App.QuranSetting.MoshafID 
                                && x.aya_id == ayahtInfo.aya_id).FirstOrDefault();

                                App.QuranSetting.PageID = ayaIS.page_id;

                                if (App.QuranSetting.MoshafID != 11 && App.QuranSetting.MoshafID != 12 && App.QuranSetting.MoshafID != 19 && App.QuranSetting.MoshafID != 21)
                                {
                                    App.QuranSetting.AyahSelect = App.QuranSetting.AyaID = ayaIS.aya_id;
                                }
                                else
                                {
                                    App.QuranSetting.AyahSelect = App.QuranSetting.AyaID = ayaIS.aya_id;
                                }


                                QuranView.frameBodyCode.Navigate(new QuranView1());
                                // The highlight is drawn on the right control whatever the page
                                // parity. Only PageID is adjusted below.
                                QuranView1.QuranViewUCCodeRight.HighliteAyaImag(ayaIS, null, false);

                                // Example: highlight page 12 gives PageID 11 and footer pages 11
                                // and 12. Page 11 stays 11.
                                if (ayaIS.page_id % 2 == 0)
                                {
                                    App.QuranSetting.PageID -= 1;
                                }

                                FooterUC.DisplayForTwoPages(App.QuranSetting.PageID, App.QuranSetting.PageID + 1);

                            }
                            
                            // The player reloads after PageID and the aya settings have their
                            // final values for this view.
                            QuranView.PlayerUCCode.Load();

                        }
                        // Single-page list view. This branch uses the marker only for its page,
                        // and then takes the lowest aya_id highlights row of this sura on that
                        // page.
                        if (Views.Home.HomePage.ActivePage == Views.Home.HomePage.PageType.QuranListPage)
                        {
                            if (App.QuranSetting.MoshafID <= 4)
                            {
                                App.QuranSetting.PageID = ayah.page_id;
                            }
                            else
                            {

                                var ayahtInfo = sqliteDContextUser.markerRectangles.OrderBy(a => a.aya_id).Where(x => x.sura_id == App.QuranSetting.SuraID && x.type == 0 && x.aya_id == App.QuranSetting.AyahSelect && x.moshaf_id == App.QuranSetting.MoshafID).FirstOrDefault();

                                var ayaIS = sqliteDContextUser.highlights.OrderBy(a => a.aya_id).Where(x => x.sura_id == App.QuranSetting.SuraID && x.page_id == ayahtInfo.page_id && x.moshaf_id == App.QuranSetting.MoshafID).FirstOrDefault();

                                App.QuranSetting.PageID = ayaIS.page_id;

                                if (App.QuranSetting.MoshafID != 11 && App.QuranSetting.MoshafID != 12 && App.QuranSetting.MoshafID != 19 && App.QuranSetting.MoshafID != 21)
                                {
                                    App.QuranSetting.AyahSelect = App.QuranSetting.AyaID = ayaIS.aya_id;
                                }
                                else
                                {
                                    App.QuranSetting.AyahSelect = App.QuranSetting.AyaID = ayaIS.aya_id;
                                }
                            }


                            // Navigates to a new QuranView3 and then walks the page controls
                            // exposed through its static ItemsControlCodeQuranPage, asking each
                            // one to highlight the ayah.
                            QuranView.frameBodyCode.Navigate(new QuranView3());

                            foreach (QuranViewUC item in (QuranView3.ItemsControlCodeQuranPage.Items))
                            {
                                if (App.QuranSetting.MoshafID <= 4)
                                {
                                    // The highlight uses the ayah passed in, not AyahSelect: the
                                    // ayah number and sura, wrapped in an ayah or a highlights
                                    // object depending on the moshaf branch.
                                    item.HighliteAya(new ayah { ayah_number = ayah.ayah_number, surah_id = ayah.surah_id }, null, false);
                                }
                                else
                                { 
                                     item.HighliteAyaImag(new highlights { aya_id = ayah.ayah_number, sura_id = ayah.surah_id }, null, false);
                                }
                            }

                             // The footer shows one page, the PageID chosen above.
                             FooterUC.DisplayForOnePage(App.QuranSetting.PageID);

                            QuranView.PlayerUCCode.Load();
                        }
                        // Tafseer view. PageID and AyahSelect are updated from highlights as in
                        // the list view, but the embedded page and the tafseer are driven from the
                        // passed ayah's own page_id and ayah_number.
                        if (Views.Home.HomePage.ActivePage == Views.Home.HomePage.PageType.Tafseer)
                        {
                            var ayahtInfo = sqliteDContextUser.markerRectangles.OrderBy(a => a.aya_id).Where(x => x.sura_id == App.QuranSetting.SuraID && x.type == 0 && x.aya_id == App.QuranSetting.AyahSelect && x.moshaf_id == App.QuranSetting.MoshafID).FirstOrDefault();

                            var ayaIS = sqliteDContextUser.highlights.OrderBy(a => a.aya_id).Where(x => x.sura_id == App.QuranSetting.SuraID && x.page_id == ayahtInfo.page_id && x.moshaf_id == App.QuranSetting.MoshafID).FirstOrDefault();

                            App.QuranSetting.PageID = ayaIS.page_id;

                            if (App.QuranSetting.MoshafID != 11 && App.QuranSetting.MoshafID != 12 && App.QuranSetting.MoshafID != 19 && App.QuranSetting.MoshafID != 21)
                            {
                                App.QuranSetting.AyahSelect = App.QuranSetting.AyaID = ayaIS.aya_id;
                            }
                            else
                            {
                                App.QuranSetting.AyahSelect = App.QuranSetting.AyaID = ayaIS.aya_id;
                            }
                            // The embedded QuranView3 is told the page and ayah (the trailing 2 is
                            // passed as-is) and is then shown in the tafseer frame.
                            TafseerView.TafseerOpenUCCode.QuranView3.CallPageNumer(ayah.page_id, ayah.ayah_number, 2);
                            TafseerView.TafseerOpenUCCode.FrameQuranView3Code.Navigate(TafseerView.TafseerOpenUCCode.QuranView3);

                            // A surah object is built only to carry surah_id, moshaf_id and
                            // page_number from the ayah into DisplayTafseerPageBySuraAndAya.
                            TafseerView.TafseerOpenUCCode.DisplayTafseerPageBySuraAndAya(new surah { surah_id = ayah.surah_id, moshaf_id = ayah.masahef_id, page_number = ayah.page_id },
                               ayah, null, false, true);

                            FooterUC.DisplayForOnePage(ayah.page_id);

                            foreach (QuranViewUC item in (QuranView3.ItemsControlCodeQuranPage.Items))
                            {
                                if (App.QuranSetting.MoshafID <= 4)
                                {
                                    item.HighliteAya(new ayah { ayah_number = ayah.ayah_number, surah_id = ayah.surah_id }, null, false);
                                }
                                else
                                {
                                    item.HighliteAyaImag(new highlights { aya_id = ayah.ayah_number, sura_id = ayah.surah_id }, null, false);
                                }
                            }

                        }
                        // Redirect into the tafseer view chosen from the notes list. The Tafseer
                        // branch has already been checked in this pass, so setting ActivePage here
                        // doesn't run it. LoadData receives the page instead.
                        if (UserNotesListUC.ViewChackTelwTarjama == 2)
                        {
                            HomePage.ActivePage = HomePage.PageType.Tafseer;
                            TafseerView TafseerView = Singleton<TafseerView>.Instance;
                            HomePage.frameBodyCode.Navigate(TafseerView);

                            TafseerView.LoadData(ayah.page_id);
                        }


                        // Tarjama view, with the same steps as the Tafseer branch but on the
                        // TarjamaView controls.
                        if (Views.Home.HomePage.ActivePage == Views.Home.HomePage.PageType.Tarjama)
                        {
                            var ayahtInfo = sqliteDContextUser.markerRectangles.OrderBy(a => a.aya_id).Where(x => x.sura_id == App.QuranSetting.SuraID && x.type == 0 && x.aya_id == App.QuranSetting.AyahSelect && x.moshaf_id == App.QuranSetting.MoshafID).FirstOrDefault();

                            var ayaIS = sqliteDContextUser.highlights.OrderBy(a => a.aya_id).Where(x => x.sura_id == App.QuranSetting.SuraID && x.page_id == ayahtInfo.page_id && x.moshaf_id == App.QuranSetting.MoshafID).FirstOrDefault();

                            App.QuranSetting.PageID = ayaIS.page_id;

                            if (App.QuranSetting.MoshafID != 11 && App.QuranSetting.MoshafID != 12 && App.QuranSetting.MoshafID != 19 && App.QuranSetting.MoshafID != 21)
                            {
                                App.QuranSetting.AyahSelect = App.QuranSetting.AyaID = ayaIS.aya_id;
                            }
                            else
                            {
                                App.QuranSetting.AyahSelect = App.QuranSetting.AyaID = ayaIS.aya_id;
                            }
                            TarjamaView.TarjamaOpenUCCode.QuranView3.CallPageNumer(ayah.page_id, ayah.ayah_number, 2);
                            TarjamaView.TarjamaOpenUCCode.FrameQuranView3Code.Navigate(TarjamaView.TarjamaOpenUCCode.QuranView3);

                            TarjamaView.TarjamaOpenUCCode.DisplayTarjamaPageBySuraAndAya(new surah { surah_id = ayah.surah_id, moshaf_id = ayah.masahef_id, page_number = ayah.page_id }, ayah,
                               null, false, true);

                            FooterUC.DisplayForOnePage(ayah.page_id);


                            foreach (QuranViewUC item in (QuranView3.ItemsControlCodeQuranPage.Items))
                            {
                                if (App.QuranSetting.MoshafID <= 4)
                                {
                                    item.HighliteAya(new ayah { ayah_number = ayah.ayah_number, surah_id = ayah.surah_id }, null, false);
                                }
                                else
                                {
                                    item.HighliteAyaImag(new highlights { aya_id = ayah.ayah_number, sura_id = ayah.surah_id }, null, false);
                                }
                            }

                        }
                        // Redirect into the tarjama view from the notes list, with the same
                        // pattern as the tafseer redirect above.
                        if (UserNotesListUC.ViewChackTelwTarjama == 3)
                        {
                            HomePage.ActivePage = HomePage.PageType.Tarjama;
                            TarjamaView TarjamaView = Singleton<TarjamaView>.Instance;
                            HomePage.frameBodyCode.Navigate(TarjamaView);

                            TarjamaView.LoadData(ayah.page_id);
                        }

                        

                        // The header's sura-list button and search border are shown again once a
                        // position has been applied.
                        HomePage.HeaderMainUCCode.RdbtnSuraList.Visibility = Visibility.Visible;

                        HomePage.HeaderMainUCCode.BorderMainSearchXAML.Visibility = Visibility.Visible;



                    }
                });
            });

            // Runs on the UI thread when the await resumes. It may run before the dispatched
            // block, so it reads whatever SuraID and PageID are current then.
            showSuraPage();
        }
        /// <summary>
        /// Writes the current sura name and page into the header, reading SuraID and PageID from
        /// App.QuranSetting.
        /// </summary>
        private void showSuraPage()
        {
            //Load_and_view_the_number_of_the_current_page_of_SuraName
            var suraInfo = sqliteDContext.sura_translations.Where(s => s.sura_id == App.QuranSetting.SuraID && s.language_id == QuranView.Language_Defult).FirstOrDefault();

            // Same language fallback as the list loaders: 1 for RightToLeft and 4 otherwise. A
            // missing row in both languages leaves suraInfo null.
            if (suraInfo is null)
            {
                if (Properties.Resources.FlowDirection == "RightToLeft")
                {
                    suraInfo = sqliteDContext.sura_translations.Where(s => s.sura_id == App.QuranSetting.SuraID && s.language_id == 1).FirstOrDefault();
                }
                else
                {
                    suraInfo = sqliteDContext.sura_translations.Where(s => s.sura_id == App.QuranSetting.SuraID && s.language_id == 4).FirstOrDefault();
                }
            }

            // The lazy pattern removes each parenthesized part, so "Name (note)" becomes "Name ".
            // The change is made to the tracked entity instance.
            if (string.IsNullOrEmpty(suraInfo.name))
            {
                suraInfo.name = Regex.Replace(suraInfo.name, @"\(.*?\)", string.Empty);
            }
            else
            {
                suraInfo.name = Regex.Replace(suraInfo.name, @"\(.*?\)", string.Empty);
            }


            // Same header format as the one set in the surah selection handler: "name / <Page
            // resource> ( n ) ".
            HeaderUC.txtSuraname.Text = suraInfo.name + " / " + Properties.Resources.Page + " ( " + App.QuranSetting.PageID + " ) ";

           
        }

        /// <summary>
        /// Surah tab. It puts the gates back so that only user picks in the surah list navigate.
        /// </summary>
        private void btnSurah_Click(object sender, RoutedEventArgs e)
        {
            PartCheck = 1;
            HizbCheck = 1;
            SurahCheck = 0;
            // The list is loaded only the first time. A search result left in ItemsSource
            // therefore stays until the search text changes.
            if (lstSurah.ItemsSource == null)
            {
                LoadSuraList();
            }

            lstSurah.ScrollIntoView(lstSurah.SelectedItem);

            GridSurah.Visibility = Visibility.Visible;
            GridPart.Visibility = Visibility.Collapsed;
            GridHizb.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Part tab. Opening the part gate and closing the surah and hizb gates means only a part
        /// pick navigates, and the part handler's sync of the other lists stays inert.
        /// </summary>
        private void btnPart_Click(object sender, RoutedEventArgs e)
        {
            PartCheck = 0;
            HizbCheck = 1;
            SurahCheck = 1;


            if (lstPart.ItemsSource == null)
            {
                // Part rows are always read in language 1. For other languages, each name is
                // replaced with the Part resource text and the number, for example "<Part
                // resource> 3".
                var parts = sqliteDContext.part_trans_name.Where(x => x.languages_id == 1).ToList();

                if (QuranView.Language_Defult == 1)
                {
                    lstPart.ItemsSource = parts;
                }
                else
                {
                    foreach (var item in parts)
                    {
                        item.translation = Properties.Resources.Part + " " + item.part_id;
                    }

                    lstPart.ItemsSource = parts;
                }

            }

            // Selects the current part. PartID 3 selects index 2, and page 1 always selects index
            // 0. With PartCheck at 0, a changed index raises the part handler, which navigates.
            if (App.QuranSetting.PageID == 1)
            {
                lstPart.SelectedIndex = 0;
            }
            else
            {
                lstPart.SelectedIndex = (int)App.QuranSetting.PartID - 1;
            }

            lstPart.ScrollIntoView(lstPart.SelectedItem);

            GridPart.Visibility = Visibility.Visible;
            GridSurah.Visibility = Visibility.Collapsed;
            GridHizb.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Sync helper called after a surah or hizb pick. It lazily loads the part list the same
        /// way btnPart_Click does and moves the selection to the current part.
        /// </summary>
        private void PartListFill()
        {
            if (lstPart.ItemsSource == null)
            {
                var parts = sqliteDContext.part_trans_name.Where(x => x.languages_id == 1).ToList();

                if (QuranView.Language_Defult == 1)
                {
                    lstPart.ItemsSource = parts;
                }
                else
                {
                    foreach (var item in parts)
                    {
                        item.translation = Properties.Resources.Part + " " + item.part_id;
                    }

                    lstPart.ItemsSource = parts;
                }
            }
            if (App.QuranSetting.PageID == 1)
            {
                lstPart.SelectedIndex = 0;

            }
            else
            {
                // The gate is closed before the index changes, so this sync doesn't navigate. The
                // page-1 branch relies on the gate the caller has already set.
                PartCheck = 1;
                lstPart.SelectedIndex = (int)App.QuranSetting.PartID - 1;
            }
        }

        /// <summary>
        /// Hizb tab, the mirror of the part tab. The hizb names are queried on each click, but they
        /// are used only when the list has no ItemsSource yet.
        /// </summary>
        private void btnHizb_Click(object sender, RoutedEventArgs e)
        {
            PartCheck = 1;
            HizbCheck = 0;
            SurahCheck = 1;

            var hizbs = sqliteDContext.hizb_trans_name.Where(x => x.languages_id == 1).ToList();

            if (lstHizb.ItemsSource == null)
            {
                if (QuranView.Language_Defult == 1)
                {
                    lstHizb.ItemsSource = hizbs;
                }
                else
                {
                    foreach (var item in hizbs)
                    {
                        item.translation = Properties.Resources.Hizb + " " + item.hizb_id;
                    }

                    lstHizb.ItemsSource = hizbs;
                }
            }

            // HizbID is 1-based, so HizbID 5 selects index 4. On page 1 the first hizb is
            // selected. With HizbCheck at 0, a changed index runs the hizb handler.
            if (App.QuranSetting.PageID == 1)
            {
                lstHizb.SelectedIndex = 0;

            }
            else
            {
                lstHizb.SelectedIndex = (int)App.QuranSetting.HizbID - 1;
            }            
            lstHizb.ScrollIntoView(lstHizb.SelectedItem);

            GridHizb.Visibility = Visibility.Visible;
            GridSurah.Visibility = Visibility.Collapsed;
            GridPart.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Sync helper called after a surah or part pick. It doesn't touch HizbCheck, so it depends
        /// on the caller having left it at 1.
        /// </summary>
        private void hizbListFill()
        {
            var hizbs = sqliteDContext.hizb_trans_name.Where(x => x.languages_id == 1).ToList();

            if (lstHizb.ItemsSource == null)
            {
                if (QuranView.Language_Defult == 1)
                {
                    lstHizb.ItemsSource = hizbs;
                }
                else
                {
                    foreach (var item in hizbs)
                    {
                        item.translation = Properties.Resources.Hizb + " " + item.hizb_id;
                    }

                    lstHizb.ItemsSource = hizbs;
                }
            }

            if (App.QuranSetting.PageID == 1)
            {
                lstHizb.SelectedIndex = 0;

            }
            else
            {
                lstHizb.SelectedIndex = (int)App.QuranSetting.HizbID - 1;
            }
        }

        /// <summary>
        /// Moves the surah selection to the current SuraID, or to the first surah on page 1.
        /// SurahCheck is 1 on the part and hizb paths that call this, so no navigation follows.
        /// </summary>
        private void SurahListFill()
        {
            if (App.QuranSetting.PageID == 1)
            {
                lstSurah.SelectedIndex = 0;

            }
            else
            {
                lstSurah.SelectedIndex = (int)App.QuranSetting.SuraID - 1;
            }
        }

        /// <summary>
        /// Turns a part pick into a reading position: the part's first hizb, that hizb's first
        /// quarter and that quarter's first ayah. A matching highlights row may adjust the ayah. It
        /// then stores settings, syncs the other lists and calls FillView.
        /// </summary>
        private void lstPart_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (lstPart.SelectedItem is null)
            {
                return;
            }
            if (PartCheck == 1)
            {
                return;
            }
            else
            {
                lstPart.ScrollIntoView(lstPart.SelectedItem);
                // A fresh content context is used for this pick and stays in the field for later
                // lookups.
                sqliteDContext = new SqliteDContextService();
                part_trans_name partName = (lstPart.SelectedItem as part_trans_name);

                // Each FirstOrDefault here takes whatever row the query returns first, since none
                // of these queries has an OrderBy.
                hizb hizb = sqliteDContext.hizb.Where(h => h.part_id == partName.part_id).FirstOrDefault();

                quarter quarter = sqliteDContext.quarter.Where(q => q.hizb_id == hizb.hizb_id).FirstOrDefault();

                ayah ayah = sqliteDContext.ayah.Where(a => a.quarter_id == quarter.quarter_id).FirstOrDefault();

               
                // Unlike the surah handler, the highlight must match this exact aya number. It
                // then supplies the page and moshaf for the redraw.
                if (App.QuranSetting.RewayID != 10)
                {
                    highlights highlightList = new SqliteDContextServiceUser().highlights.OrderBy(a => a.aya_id).Where(x => x.sura_id == ayah.surah_id && x.moshaf_id == App.QuranSetting.MoshafID && x.aya_id == ayah.ayah_number).FirstOrDefault();

                    if (highlightList != null)
                    {
                        App.QuranSetting.AyahSelect = ayah.ayah_number = highlightList.aya_id;
                        ayah.surah_id = highlightList.sura_id;
                        
                        // Here the page is set to the highlight's page, and FillView then
                        // picks the spread side from that value.
                        ayah.page_id = highlightList.page_id;
                        
                        ayah.masahef_id = highlightList.moshaf_id;
                    }
                }

                // AyahSelect changes only if a highlight matched. SuraID, quarter, hizb and part
                // always take the values derived here.
                App.QuranSetting.SuraID = ayah.surah_id;
                App.QuranSetting.QuarterID = quarter.quarter_id;
                App.QuranSetting.HizbID = hizb.hizb_id;
                App.QuranSetting.PartID = partName.part_id;

                // The surah and hizb lists follow the new SuraID and HizbID while their gates are
                // closed by btnPart_Click.
                SurahListFill();
                hizbListFill();


                FillView(ayah);

            }

        }

        /// <summary>
        /// Hizb pick, parallel to the part handler. The quarter comes from the hizb id, the ayah
        /// from the quarter, and the part from the hizb row.
        /// </summary>
        private void lstHizb_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (lstHizb.SelectedItem is null)
            {
                return;
            }
            if (HizbCheck == 1)
            {
                return;
            }
            else
            {
                lstHizb.ScrollIntoView(lstHizb.SelectedItem);

                sqliteDContext = new SqliteDContextService();

                hizb_trans_name hizbName = (lstHizb.SelectedItem as hizb_trans_name);

                // The first quarter row with this hizb_id is taken as the start of the hizb.
                quarter quarter = sqliteDContext.quarter.Where(q => q.hizb_id == hizbName.hizb_id).FirstOrDefault();

                hizb hizbl = sqliteDContext.hizb.Where(h => h.hizb_id == hizbName.hizb_id).FirstOrDefault();

                ayah ayah = sqliteDContext.ayah.Where(a => a.quarter_id == quarter.quarter_id).FirstOrDefault();
               

                if (App.QuranSetting.RewayID != 10)
                {
                    highlights highlightList = new SqliteDContextServiceUser().highlights.OrderBy(a => a.aya_id).Where(x => x.sura_id == ayah.surah_id && x.moshaf_id == App.QuranSetting.MoshafID && x.aya_id == ayah.ayah_number).FirstOrDefault();

                    if (highlightList != null)
                    {
                        App.QuranSetting.AyahSelect = ayah.ayah_number = highlightList.aya_id;
                        ayah.surah_id = highlightList.sura_id;
                        ayah.page_id = highlightList.page_id;
                        ayah.masahef_id = highlightList.moshaf_id;
                    }
                }

                // The part is found after the highlight step, but it depends only on the hizb row,
                // so the highlight doesn't affect it.
                part partName = sqliteDContext.part.Where(q => q.part_id == hizbl.part_id).FirstOrDefault();

                App.QuranSetting.SuraID = ayah.surah_id;
                App.QuranSetting.QuarterID = quarter.quarter_id;
                App.QuranSetting.HizbID = hizbName.hizb_id;
                App.QuranSetting.PartID = partName.part_id;

                SurahListFill();
                PartListFill();

                FillView(ayah);

                
            }
        }

        /// <summary>
        /// Filters surah names as the user types. The match is a case-insensitive Contains in the
        /// default language, falling back to language 1 or 4. Empty text matches every name.
        /// </summary>
        private void txtSearchSurah_TextChanged(object sender, TextChangedEventArgs e)
        {
            var suraInfo = sqliteDContext.sura_translations.Where(x => x.language_id == QuranView.Language_Defult && x.name.ToLower().Contains(txtSearchSurah.Text.ToLower())).ToList();

            if (suraInfo.Count == 0)
            {
                if (Properties.Resources.FlowDirection == "RightToLeft")
                {
                    suraInfo = sqliteDContext.sura_translations.Where(x => x.language_id ==1 && x.name.ToLower().Contains(txtSearchSurah.Text.ToLower())).ToList();
                }
                else
                {
                    suraInfo = sqliteDContext.sura_translations.Where(x => x.language_id == 4 && x.name.ToLower().Contains(txtSearchSurah.Text.ToLower())).ToList();
                }


            }

            // All surah rows of the active moshaf are loaded, so the join below runs in memory
            // against the already-filtered names.
            var suraMaster= sqliteDContext.surah.Where(x => x.moshaf_id==App.QuranSetting.MoshafID).ToList();



            // The anonymous pair is projected into SurahInfo so the list binds the same row type
            // as LoadSuraList.
            var Surahs = (from suaTrans in suraInfo
                          join MainInfo in suraMaster on suaTrans.sura_id equals MainInfo.surah_id
                          where (MainInfo.moshaf_id == App.QuranSetting.MoshafID)
                          select new { suaTrans, MainInfo }).Select(a => new SurahInfo() { suaTrans = a.suaTrans, MainInfo = a.MainInfo }).ToList();


            // When nothing matches, even after the fallback, the full list in the fallback
            // language is shown instead of an empty one.
            if (Surahs.Count == 0)
            {
                if (Properties.Resources.FlowDirection == "RightToLeft")
                {
                    Surahs = (from suaTrans in sqliteDContext.sura_translations
                              join MainInfo in sqliteDContext.surah on suaTrans.sura_id equals MainInfo.surah_id
                              where suaTrans.language_id == 1 && MainInfo.moshaf_id == App.QuranSetting.MoshafID
                              select new SurahInfo() { suaTrans = suaTrans, MainInfo = MainInfo }).ToList();
                }
                else
                {
                    Surahs = (from suaTrans in sqliteDContext.sura_translations
                              join MainInfo in sqliteDContext.surah on suaTrans.sura_id equals MainInfo.surah_id
                              where suaTrans.language_id == 4 && MainInfo.moshaf_id == App.QuranSetting.MoshafID
                              select new SurahInfo() { suaTrans = suaTrans, MainInfo = MainInfo }).ToList();
                }
            }

            lstSurah.ItemsSource = Surahs;
        }

        /// <summary>
        /// Filters part names. It uses AppSettings.LanguageId rather than
        /// QuranView.Language_Defult: 1 stays 1, and every other id becomes 4.
        /// </summary>
        private void txtSearchPart_TextChanged(object sender, TextChangedEventArgs e)
        {
            var langID = App.AppSettings.LanguageId;

            // short.Parse throws if LanguageId isn't a whole number within the range of short.
            short IntegerLangID = short.Parse(langID);

            if (IntegerLangID != 1)
            {
                IntegerLangID = 4;
            }
            // The filtered list replaces ItemsSource, and btnPart_Click won't reload it afterwards
            // because ItemsSource is no longer null.
            var partInfo = sqliteDContext.part_trans_name.Where(x => x.languages_id == IntegerLangID && x.translation.ToLower().Contains(txtSearchPart.Text.ToLower())).ToList();

            lstPart.ItemsSource = partInfo;

        }

        /// <summary>
        /// Filters hizb names. The language follows the resource flow direction, 1 for RightToLeft
        /// and 4 otherwise, and the result replaces the hizb list's items.
        /// </summary>
        private void txtSearchHizb_TextChanged(object sender, TextChangedEventArgs e)
        {
            int IntegerLangID;
            if (Properties.Resources.FlowDirection=="RightToLeft")
            {
                IntegerLangID = 1;           
            }
            else
            {
                IntegerLangID = 4;
            }

            var hizbInfo = sqliteDContext.hizb_trans_name.Where(x => x.languages_id == IntegerLangID && x.translation.ToLower().Contains(txtSearchHizb.Text.ToLower())).ToList();

            lstHizb.ItemsSource = hizbInfo;
        }

        /// <summary>
        /// Closes the host drawer if its left side is open. It doesn't touch selection or settings.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            if (HomePage.DrawerHostBodyCode.IsLeftDrawerOpen)
            {
                HomePage.DrawerHostBodyCode.IsLeftDrawerOpen = false;
            }
        }
    }
}
