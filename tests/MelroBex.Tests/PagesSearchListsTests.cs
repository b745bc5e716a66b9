using System.Text.RegularExpressions;
using MelroBex.Core.Models;
using MelroBex.Helpers;
using MelroBex.Services;
using MelroBex.Sqlite.Engine;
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
        // Contact details keep the list the service gave in data/AppContactUs.json (relative).
        Directory.CreateDirectory("data");
        File.WriteAllText("data/AppContactUs.json", "[" + cached + "]");
        Assert.Equal("cached", ContactUsApp.GetAppContactUsFromLocal()![0].title);
        File.Delete("data/AppContactUs.json");

        var help = Cache("AppHelps");
        File.WriteAllText(help, cached);
        Assert.Equal("cached", HelpApp.GetAppHelpsFromLocal()!.title);
        File.SetLastWriteTimeUtc(help, DateTime.UtcNow.AddDays(-4));
        Assert.Equal("القراءة", HelpApp.GetAppHelpsFromLocal()!.title);
        Assert.True(File.GetLastWriteTimeUtc(help) > DateTime.UtcNow.AddMinutes(-1));
    }
}

/// <summary>
/// Job 27: the search's pattern (TextHelper) over the main DB's ayahs.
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
        // Nine words: each space closes a group that AddTashkeel opened.
        Assert.Equal([(1, 7)], SearchInQuran("صراط الذين انعمت عليهم غير المغضوب عليهم ولا الضالين"));
        // BookPagesUC's highlight of a book search: the typed '(' is a plain character.
        Assert.Contains(">(كتب</span>", TextHelper.HighlightText("(كتب) الفقه", "(كتب", false, true, false));
    }
}
