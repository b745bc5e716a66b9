using MelroBex.Sqlite.DataModel;
using MelroBex.Sqlite.Engine;
using MelroBex.Sqlite.UserEngine;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace MelroBex.Tests;

/// <summary>
/// The shipped MelroBexV2.dll and MelroBexUser.dll (copied beside the tests), opened as the app
/// opens them: parameterless contexts reading the files in the base directory.
/// </summary>
public class DatabaseTests
{
    private static int Probe<T>(DbSet<T> set) where T : class => set.Take(1).ToList().Count;

    [Fact]
    public void EveryDbSet_QueriesAgainstTheShippedFiles()
    {
        foreach (DbContext db in new DbContext[] { new SqliteDContextService(), new SqliteDContextServiceUser() })
        {
            foreach (var prop in db.GetType().GetProperties().Where(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(DbSet<>)))
            {
                typeof(DatabaseTests).GetMethod(nameof(Probe), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)!
                    .MakeGenericMethod(prop.PropertyType.GetGenericArguments()[0]).Invoke(null, [prop.GetValue(db)]);
            }
        }
    }

    [Fact]
    public void StartSettings_PointAtShippedRows()
    {
        var settings = new SqliteDContextServiceUser().Settings.ToList().GroupBy(s => s.setting_name).ToDictionary(g => g.Key, g => g.First());
        var main = new SqliteDContextService();

        // App(): LangName/IsDark/ThemeName; FooterUC.SelectLang reads the language id from type.
        Assert.Equal("ar", settings["LangName"].setting_value);
        Assert.True(main.languages.Any(l => l.short_name == "ar" && l.languages_id == long.Parse(settings["LangName"].type) && l.isActive));
        Assert.Contains(settings["IsDark"].setting_value, new[] { "True", "False" });
        Assert.False(string.IsNullOrEmpty(settings["ThemeName"].setting_value));

        // defultMoshafIDPageID: edition in setting_value, odd page in type.
        var moshafId = long.Parse(settings["defultMoshafIDPageID"].setting_value);
        var page = long.Parse(settings["defultMoshafIDPageID"].type);
        Assert.Equal(1, page % 2);
        Assert.True(main.masahef.Any(m => m.masahef_id == moshafId && m.is_active == 1));
        Assert.True(new SqliteDContextServiceUser().masahef_download.Any(m => m.masahef_id == moshafId));
        Assert.True(main.ayah_madina.Any(a => a.page_id == page && a.Masahef_id == moshafId));

        // defultReciterIDRawyaId: reciter in setting_value, its rewaya in type, with a track for surah 1.
        var reciterId = long.Parse(settings["defultReciterIDRawyaId"].setting_value);
        var rewayaId = long.Parse(settings["defultReciterIDRawyaId"].type);
        Assert.True(main.audio_reciters.Any(r => r.audio_reciters_id == reciterId && r.rewaya_id == rewayaId));
        Assert.True(main.audio_tracks.Any(t => t.audio_reciters_id == reciterId && t.surah_id == 1));
        Assert.True(main.rewaya_trans_name.Any(r => r.rewaya_id == rewayaId));

        foreach (var name in new[] { "UpdatedDateBooksTafseer", "UpdatedDateBooksTarjama", "UpdatedDateBooksAloum", "IsAutoUpdateInfo" })
            Assert.True(settings.ContainsKey(name), name);
    }

    [Fact]
    public void SurahList_DefaultEdition_Lists114()
    {
        var moshafId = long.Parse(new SqliteDContextServiceUser().Settings.First(d => d.setting_name == "defultMoshafIDPageID").setting_value);
        var db = new SqliteDContextService();

        // SurahListUC.LoadSuraList for each sura-name language (Language_Defult is 1 or 4).
        foreach (var languageId in new[] { 1, 4 })
        {
            var surahs = (from suaTrans in db.sura_translations
                          join MainInfo in db.surah on suaTrans.sura_id equals MainInfo.surah_id
                          where suaTrans.language_id == languageId && MainInfo.moshaf_id == moshafId
                          select new { suaTrans, MainInfo }).ToList();
            Assert.Equal(114, surahs.Count);
            Assert.Equal(Enumerable.Range(1, 114).Select(i => (long)i), surahs.Select(s => s.suaTrans.sura_id));
        }
    }

    [Fact]
    public void UserContext_RoundTripsNoteAndSetting()
    {
        var note = new user_notes { notes_sura_id = 1, notes_ayah_id = 2, notes_page_id = 1, notes_mushaf_id = 1, Rawaya_id = 10, IsInMushaf = 1, notes_text = "ملاحظة" };
        var setting = new settings { setting_name = "FontTextPage", setting_value = "Dubai Medium", type = "font_test" };
        using (var db = new SqliteDContextServiceUser())
        {
            db.user_notes.Add(note);
            db.Settings.Add(setting);
            db.SaveChanges();
        }
        try
        {
            using var db = new SqliteDContextServiceUser();
            Assert.Equal("ملاحظة", db.user_notes.Single(n => n.Id == note.Id).notes_text);
            Assert.Equal("Dubai Medium", db.Settings.Single(s => s.type == "font_test").setting_value);
        }
        finally
        {
            using var db = new SqliteDContextServiceUser();
            db.user_notes.Remove(db.user_notes.Single(n => n.Id == note.Id));
            db.Settings.Remove(db.Settings.Single(s => s.setting_id == setting.setting_id));
            db.SaveChanges();
        }
        Assert.False(new SqliteDContextServiceUser().user_notes.Any());
    }
}
