/*
 * Shows the reciter list for the current rewaya and UI language, and applies the chosen reciter to
 * the Quran view. LoadDateList queries audio_reciters, binds the result and shows its count. The
 * radio buttons and filter box rerun that query. Picking an item loads the Quran view for that
 * reciter, closes the left drawer, saves the current reciter and rewaya to user settings, then
 * reloads the player, in that order.
 */
using MelroBex.Properties;
using MelroBex.Sqlite.DataModel;
using MelroBex.Sqlite.Engine;
using MelroBex.Sqlite.UserEngine;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace MelroBex.UserControls.Lists
{

    public partial class RecitersListUC : UserControl
    {
        SqliteDContextService sqliteDContext = new SqliteDContextService();
        SqliteDContextServiceUser sqliteDContextUser = new SqliteDContextServiceUser();
        public RecitersListUC()
        {
            InitializeComponent();
            LoadDateList();
        }


        public void LoadDateList()
        {

            // The language ID follows the resource flow direction: right-to-left gives 1, anything
            // else gives 4.
            int IntegerLangID;
            if (Properties.Resources.FlowDirection == "RightToLeft")
            {
                IntegerLangID = 1;
            }
            else
            {
                IntegerLangID = 4;
            }
            List<audio_reciters> reciters ;
            // Rdo_Reciter picks rows with audio_reciters_id below 1000, otherwise rows above 1000,
            // so an ID of exactly 1000 appears in neither list.
            if (Rdo_Reciter.IsChecked == true)
            {
                // The name match lower-cases both sides; an empty filter box matches every row,
                // since Contains("") is true.
                reciters = sqliteDContext.audio_reciters
                .OrderBy(s => s.ID)
                .Where(q => q.language_id == IntegerLangID && q.rewaya_id == App.QuranSetting.RewayID && q.audio_reciters_id < 1000 && (q.name.ToLower().Contains(txtFilter.Text.ToLower())))
                .ToList();
            }
            else
            {
                reciters = sqliteDContext.audio_reciters
                .OrderBy(s => s.ID)
                .Where(q => q.language_id == IntegerLangID && q.rewaya_id == App.QuranSetting.RewayID && q.audio_reciters_id > 1000 && (q.name.ToLower().Contains(txtFilter.Text.ToLower())))
                .ToList();
            }


            this.Lst_QuranReciters.ItemsSource = reciters;
            // The count is read right after binding, so it is the number of rows the query
            // returned.
            txtTotalReciter.Text = Lst_QuranReciters.Items.Count.ToString() ;
            System.ComponentModel.ICollectionView view = System.Windows.Data.CollectionViewSource.GetDefaultView(Lst_QuranReciters.ItemsSource);
            // Setting Filter makes the default view run ReciterFilter on each bound item.
            view.Filter = ReciterFilter;
        }

        private bool ReciterFilter(object item)
        {
            // An empty filter box lets every item through.
            if (string.IsNullOrEmpty(txtFilter.Text)) return true;
            return (item as audio_reciters).name.IndexOf(txtFilter.Text,
                 System.StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Each text change reruns the full database query.
        /// </summary>
        private void txtFilter_Change(object sender, TextChangedEventArgs e)
        {
            LoadDateList();
        }

        private void Lst_QuranReciters_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            if (Lst_QuranReciters.SelectedItem is audio_reciters item)
            {
                Views.QuranView.LoadData(item.audio_reciters_id);

                if (Views.Home.HomePage.DrawerHostBodyCode.IsLeftDrawerOpen)
                    Views.Home.HomePage.DrawerHostBodyCode.IsLeftDrawerOpen = false;
                SaveMoshafPageID();
                Views.QuranView.PlayerUCCode.Load();
            }


        }

        public void SaveMoshafPageID()
        {
            // One settings row holds both values: the reciter ID goes in setting_value and the
            // rewaya ID in type.
            var defaultReciterSetting = sqliteDContextUser.Settings.Where(d => d.setting_name == "defultReciterIDRawyaId").FirstOrDefault();
            defaultReciterSetting.setting_value = App.QuranSetting.ReciterID.ToString(); ;
            defaultReciterSetting.type = App.QuranSetting.RewayID.ToString();
            sqliteDContextUser.Update(defaultReciterSetting);
            sqliteDContextUser.SaveChanges();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            if (Views.Home.HomePage.DrawerHostBodyCode.IsLeftDrawerOpen)
                Views.Home.HomePage.DrawerHostBodyCode.IsLeftDrawerOpen = false;
        }

        /// <summary>
        /// Both list buttons only rerun the query, which reads the Rdo_Reciter state at that
        /// moment.
        /// </summary>
        private void btnRecitersList_Click(object sender, RoutedEventArgs e)
        {
            LoadDateList();
        }

        private void btnVoiceTranslations_Click(object sender, RoutedEventArgs e)
        {
            LoadDateList();
        }
    }
}
