using System.Text.RegularExpressions;
using MelroBex.Core.Models;
using MelroBex.Helpers;
using MelroBex.Services;
using MelroBex.Sqlite.DataModel;
using MelroBex.Sqlite.Engine;
using MelroBex.Sqlite.UserEngine;
using Newtonsoft.Json;
using Xunit;

namespace MelroBex.Tests;

/// <summary>
/// Jobs 24 and 26: the info pages and release notes 002's Services fetch from the sync API
/// (stubs/ApiServer) and cache as JSON under the base directory's data folder.
/// </summary>
[Collection("api")]
public class InfoPagesTests
{
    static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");

    static string Cache(string name)
    {
        Directory.CreateDirectory(Data);
        return Path.Combine(Data, name + ".json");
    }

    [Fact]
    public void HelpAndReleaseNotes_FetchedFromServer_AndCachedUnderData()
    {
        File.Delete(Cache("AppHelps"));
        File.Delete(Cache("AppUpgrade"));

        // Help keeps the first entry in the server's order (sort_field=order).
        Assert.Equal("القراءة", HelpApp.GetAppHelpsFromLocal()!.title);
        Assert.Equal(["الإصدار 2.1", "الإصدار 2.0"], UpgradeApp.GetAppUpgradeFromLocal()!.Select(u => u.title));

        Assert.Equal("Reading", JsonConvert.DeserializeObject<AppHelp>(File.ReadAllText(Cache("AppHelps")))!.translations.en.title);
        Assert.Equal("Version 2.1", JsonConvert.DeserializeObject<List<AppUpgrade>>(File.ReadAllText(Cache("AppUpgrade")))![0].translations.en.title);
    }

    [Fact]
    public void CacheYoungerThanThreeDays_IsReadWithoutFetching_OlderIsFetchedAgain()
    {
        // Privacy and terms read a fresh cache without asking the server (their fetchers can't run
        // here: they reach MessageBox).
        const string cached = "{\"title\":\"cached\",\"translations\":{\"ar\":{\"title\":\"cached\"},\"en\":{\"title\":\"cached\"}}}";
        File.WriteAllText(Cache("AppPrivacy"), cached);
        File.WriteAllText(Cache("AppTerms"), cached);
        Assert.Equal("cached", PrivacyApp.GetAppPrivacyFormLocal()!.title);
        Assert.Equal("cached", TermsApp.GetAppTermsFormLocal()!.title);
        File.Delete(Cache("AppPrivacy"));
        File.Delete(Cache("AppTerms"));

        var help = Cache("AppHelps");
        File.WriteAllText(help, cached);
        Assert.Equal("cached", HelpApp.GetAppHelpsFromLocal()!.title);
        File.SetLastWriteTimeUtc(help, DateTime.UtcNow.AddDays(-4));
        Assert.Equal("القراءة", HelpApp.GetAppHelpsFromLocal()!.title);
        Assert.True(File.GetLastWriteTimeUtc(help) > DateTime.UtcNow.AddMinutes(-1));
    }
}

/// <summary>
/// Jobs 27 and 28: the search's query over the main DB's ayahs, its history rows, and the user
/// lists' rows in the user DB. Rows added here are deleted again.
/// </summary>
[Collection("db")]
public class SearchAndListsTests
{
    /// <summary>SearchUC.SearchInQuran's query: TextHelper's pattern over edition 9's Uthmani text.</summary>
    static List<(long, long)> SearchInQuran(string text)
    {
        var search = TextHelper.AllowHamzatAndAlela(TextHelper.AddTashkeel(text, true), true, true);
        return new SqliteDContextService().ayah.Where(x => x.masahef_id == 9).AsEnumerable()
            .Where(b => Regex.IsMatch(b.uthmani_text, search, RegexOptions.RightToLeft))
            .Select(a => (a.surah_id, a.ayah_number)).ToList();
    }

    [Fact]
    public void QuranSearch_PlainLettersMatchVowelledUthmaniText()
    {
        Assert.Equal([(1, 1), (1, 3)], SearchInQuran("الرحمن الرحيم"));
        // Hamza forms: a bare alif finds إ.
        Assert.Equal([(1, 5)], SearchInQuran("اياك نعبد"));
        // ه finds ة, and alif finds the و written in ٱلصَّلَوٰةَ.
        Assert.Equal([(2, 3)], SearchInQuran("الصلاه"));
        Assert.Empty(SearchInQuran("زكريا"));
    }

    [Fact]
    public void SearchHistory_SavingATextAgainReplacesItsRow_ListedNewestFirst()
    {
        var db = new SqliteDContextServiceUser();
        // SearchUC.UpdateUserSearchText: the same text of type "1" is removed, then added with a new id.
        void Save(string text)
        {
            if (db.user_search_text.FirstOrDefault(x => x.text == text && x.type == "1") is { } old)
            {
                db.user_search_text.Remove(old);
                db.SaveChanges();
            }
            db.user_search_text.Add(new user_search_text { text = text, type = "1", user_search_text_id = DateTime.UtcNow.Ticks });
            db.SaveChanges();
        }
        try
        {
            Save("الرحمن");
            Save("الصلاه");
            Save("الرحمن");
            // HeaderUC's popup: ten rows of type "1", newest first.
            var list = new SqliteDContextServiceUser().user_search_text.Where(x => x.type == "1").OrderByDescending(x => x.user_search_text_id).Take(10).ToList();
            Assert.Equal(["الرحمن", "الصلاه"], list.Select(x => x.text).Take(2));
            Assert.Single(list, x => x.text == "الرحمن");
        }
        finally
        {
            db.user_search_text.RemoveRange(db.user_search_text.Where(x => x.text == "الرحمن" || x.text == "الصلاه"));
            db.SaveChanges();
        }
    }

    [Fact]
    public void UserLists_NoteAndPageMark_LeadToTheirAyah_AndAreDeleted()
    {
        var user = new SqliteDContextServiceUser();
        var main = new SqliteDContextService();
        // Rows as QuranViewUC writes them: a note on 1:5 and a mark on page 2 (its first ayah).
        var note = new user_notes { notes_sura_id = 1, notes_ayah_id = 5, notes_page_id = 1, notes_mushaf_id = 1, Rawaya_id = 10, IsInMushaf = 1, notes_text = "note" };
        var mark = new user_fasil { mashaf_id = 1, page_id = 2, surah_id = 2, ayah_number = 1 };
        user.user_notes.Add(note);
        user.user_fasil.Add(mark);
        user.SaveChanges();
        try
        {
            // UserNotesListUC.Comments: the rewaya's notes, their ayah and surah name.
            var listed = new SqliteDContextServiceUser().user_notes.OrderBy(o => o.notes_sura_id).ThenBy(x => x.notes_ayah_id).Where(c => c.Rawaya_id == 10).ToList().Single(n => n.Id == note.Id);
            var ayah = main.ayah.Where(s => s.surah_id == listed.notes_sura_id && s.ayah_number == listed.notes_ayah_id && s.rewaya_id == listed.Rawaya_id).FirstOrDefault();
            Assert.StartsWith("إِيَّاكَ", ayah!.uthmani_text);
            Assert.Equal("الفاتحة", main.sura_translations.First(s => s.sura_id == listed.notes_sura_id && s.language_id == 1).name);

            // UserFasailListUC.GrdFasil_MouseDown opens the first ayah of the marked page.
            var first = main.ayah.Where(s => s.page_id == mark.page_id).FirstOrDefault();
            Assert.Equal((2L, 1L), (first!.surah_id, first.ayah_number));
        }
        finally
        {
            user.user_notes.Remove(note);
            user.user_fasil.Remove(mark);
            user.SaveChanges();
        }
        Assert.False(new SqliteDContextServiceUser().user_notes.Any(n => n.Id == note.Id));
    }
}
