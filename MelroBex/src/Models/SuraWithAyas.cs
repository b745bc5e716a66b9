/*
 * Groups a surah's translation record and info with an observable list of its ayahs, each paired
 * with the user saves, favorites and notes records.
 */
using MelroBex.Sqlite.DataModel;
using System.Collections.ObjectModel;

namespace MelroBex.Models
{
    public class SuraWithAyas
    {
        public ObservableCollection<AyaWithData> AyahList { get; set; } = new();
        public sura_translations Surah {  get; set; }
        public surah SurahInfo { get; set; }
    }

    public class AyaWithData
    {
        public ayah Ayah { get; set; }
        public user_saves UserSaves { get; set; }
        public user_favorites UserFavorites { get; set; }
        public user_notes user_Notes { get; set; }
    }
}
