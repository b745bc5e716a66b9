using System.Globalization;
using System.IO.Compression;
using MelroBex.Helpers;
using MelroBex.Sqlite.DataModel;
using MelroBex.Sqlite.Engine;
using MelroBex.Sqlite.UserEngine;
using Xunit;

namespace MelroBex.Tests;

/// <summary>
/// Jobs 6-12, reading the Quran. The page loaders, page turns, highlights and per-ayah handlers are
/// QuranViewUC/FooterUC/list members, and DownloadMoshafOperation cannot load here (its
/// DownloadModelMoshaf holds Visibility fields), so these tests run the queries and the parsing
/// those methods make, as written, on the shipped databases and the stand-in server.
/// </summary>
[Collection("db")]
public class QuranReadingTests
{
    private readonly SqliteDContextService main = new();

    // The saved edition and page, as MoshafsListUC's first selection reads them.
    private static (long moshaf, long page) Saved()
    {
        var s = new SqliteDContextServiceUser().Settings.First(d => d.setting_name == "defultMoshafIDPageID");
        return (long.Parse(s.setting_value), long.Parse(s.type));
    }

    [Fact]
    public void SavedSpread_BothPagesHaveRowsAndAHeader()
    {
        var (moshaf, page) = Saved();
        // QuranView1: an odd saved page goes right, the next one left.
        foreach (var pageId in new[] { page, page + 1 })
        {
            // LoadOldMadinaMoshaf: the page's rows of the edition, in table order.
            var rows = main.ayah_madina.Where(a => a.page_id == pageId && a.Masahef_id == moshaf).ToList();
            Assert.Equal(0L, rows[0].Type);
            Assert.Contains(rows, r => r.Type == 1);

            // LoadPageInfo: the last surah on the page → ayah → quarter → hizb → part, names in 1 and 4.
            var lastSurah = rows.Last(r => r.surah_id > 0).surah_id;
            var firstAyah = Math.Max(1, rows.First(r => r.surah_id == lastSurah).ayah_number);
            var item = main.ayah.First(s => s.surah_id == lastSurah && s.ayah_number == firstAyah);
            var hizbId = main.quarter.First(q => q.quarter_id == item.quarter_id).hizb_id;
            var partId = main.hizb.First(h => h.hizb_id == hizbId).part_id;
            foreach (var lang in new long[] { 1, 4 })
            {
                Assert.True(main.hizb_trans_name.Any(p => p.languages_id == lang && p.hizb_id == hizbId));
                Assert.True(main.part_trans_name.Any(p => p.languages_id == lang && p.part_id == partId));
            }
            Assert.False(string.IsNullOrEmpty(main.surah.First(x => x.surah_id == lastSurah).title_uthmani));
        }
    }

    [Fact]
    public void EditionList_IndexIsIdLess1ForTextAndIdLess7ForImages()
    {
        // MoshafsListUC.BindData lists the active editions; the first selection maps the saved id
        // to an index with these two rules, which must land on that edition.
        var listed = main.masahef.Where(x => x.is_active == 1).ToList();
        for (var i = 0; i < listed.Count; i++)
            Assert.Equal(i, (int)listed[i].masahef_id - (listed[i].masahef_id <= 4 ? 1 : 7));
        Assert.Contains(listed, m => m.masahef_id >= 11);
    }

    [Fact]
    public void SurahSearchAndPartJump_ReachTheirPlace()
    {
        var (moshaf, _) = Saved();
        // SurahListUC.txtSearchSurah_TextChanged: names of the list language, joined to the edition's surahs.
        var names = main.sura_translations.Where(x => x.language_id == 1 && x.name.ToLower().Contains("البقرة")).ToList();
        var master = main.surah.Where(x => x.moshaf_id == moshaf).ToList();
        var found = names.Join(master, t => t.sura_id, m => m.surah_id, (t, m) => m.surah_id).ToList();
        Assert.Equal(new long[] { 2 }, found);

        // lstPart_SelectionChanged: part → its first hizb → first quarter → first ayah → FillView's page.
        var hizb = main.hizb.First(h => h.part_id == 1);
        var quarter = main.quarter.First(q => q.hizb_id == hizb.hizb_id);
        Assert.Equal(1L, main.ayah.First(a => a.quarter_id == quarter.quarter_id).page_id);
    }

    [Fact]
    public void AyahActions_WriteRowsThePageAndVerseDetailsRead()
    {
        const long sura = 1, aya = 2, rewaya = 10;
        var (moshaf, _) = Saved();
        // MuAddToFavor_Click / RecordPupUpUC: ayah of the selection, page from ayah_madina of the edition.
        var ayah = main.ayah.First(x => x.ayah_number == aya && x.surah_id == sura);
        var page = main.ayah_madina.First(g => g.ayah_number == aya && g.surah_id == sura && g.Masahef_id == moshaf).page_id;
        var fav = new user_favorites { favorite_ayah_id = aya, favorite_sura_id = sura, favorite_mushaf_id = moshaf, favorite_page_id = page, Rawaya_id = rewaya };
        var save = new user_saves { save_ayah_id = aya, save_sura_id = sura, save_page_id = page, save_mushaf_id = moshaf, Rawaya_id = rewaya, save_record_name = "2024-01-01 00:00:00", save_record_url = "data/Recording/test.wav" };
        // RdbtnMuMarkOnPage_Click: the page's first ayah of the ayah table.
        var first = main.ayah.First(s => s.page_id == page);
        var fasil = new user_fasil { mashaf_id = moshaf, page_id = page, surah_id = first.surah_id, ayah_number = first.ayah_number };
        using (var db = new SqliteDContextServiceUser())
        {
            db.user_favorites.Update(fav);
            db.user_saves.Add(save);
            db.user_fasil.Add(fasil);
            db.SaveChanges();
        }
        try
        {
            var db = new SqliteDContextServiceUser();
            // The page loaders: marks by page and rewaya, the page mark by page and edition.
            Assert.Contains(db.user_favorites.Where(x => x.favorite_page_id == page && x.Rawaya_id == rewaya).ToList(), f => f.favorite_ayah_id == aya && f.favorite_sura_id == sura);
            Assert.Contains(db.user_saves.Where(x => x.save_page_id == page && x.Rawaya_id == rewaya).ToList(), s => s.save_ayah_id == aya);
            Assert.NotNull(db.user_fasil.FirstOrDefault(x => x.page_id == page && x.mashaf_id == moshaf));
            // A second favourite of the same ayah is refused by this check.
            Assert.NotNull(db.user_favorites.FirstOrDefault(a => a.favorite_ayah_id == ayah.ayah_number && a.favorite_sura_id == ayah.surah_id && a.Rawaya_id == rewaya));
            // VerseDetailsListUC.Record and the share/copy text read the same selection.
            Assert.Equal(save.save_record_name, db.user_saves.First(o => o.save_sura_id == sura && o.save_ayah_id == aya && o.Rawaya_id == rewaya).save_record_name);
            Assert.False(string.IsNullOrEmpty(ayah.uthmani_text) || string.IsNullOrEmpty(ayah.ayah_dictation));
        }
        finally
        {
            using var db = new SqliteDContextServiceUser();
            db.user_favorites.RemoveRange(db.user_favorites.Where(x => x.Id == fav.Id));
            db.user_saves.RemoveRange(db.user_saves.Where(x => x.Id == save.Id));
            db.user_fasil.RemoveRange(db.user_fasil.Where(x => x.Id == fasil.Id));
            db.SaveChanges();
        }
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void TopicColouring_ColoursEachAyahOfThePageOnce(long explanation)
    {
        // HighliteTafseerMaudioAsyc: entries for the page's surahs; "from|to" both inclusive; the
        // colour is "#" + the ColorTafseerMaudia name of color_id.
        var ayat = main.ayah_madina.Where(a => a.page_id == 1 && a.Masahef_id == 1 && a.Type == 1).ToList();
        var list = main.tafseer_maudoi.Where(x => x.Is_arabic_jazaeriExplanation == explanation && x.surah_id == 1).ToList();
        foreach (var aya in ayat.Select(a => a.ayah_number).Distinct())
        {
            var hits = list.Where(x => long.Parse(x.verse_range.Remove(x.verse_range.IndexOf("|"))) <= aya
                                    && long.Parse(x.verse_range.Remove(0, x.verse_range.IndexOf("|") + 1)) >= aya).ToList();
            Assert.Single(hits);
            Assert.Matches("^#[0-9A-F]{6}$", "#" + (ColorTafseerMaudia)hits[0].color_id);
        }
    }
}

[Collection("api")]
public class QuranEditionDownloadTests
{
    // HttpGetForLargeFile's CSV reading: header skipped, "\r" dropped, split on ','.
    private static List<string[]> Lines(ZipArchive zip, string name)
    {
        using var reader = new StreamReader(zip.GetEntry(name)!.Open());
        return reader.ReadToEnd().Split("\n").Skip(1).Where(l => !string.IsNullOrEmpty(l)).Select(l => l.Replace("\r", "").Split(',')).ToList();
    }

    [Fact]
    public async Task EditionZip_HoldsThePageImageAndCsvsThatParseInTheAppCulture()
    {
        var edition = new SqliteDContextService().masahef.First(m => m.masahef_id == 11);
        Assert.False(string.IsNullOrEmpty(edition.downloading_url));
        Assert.False(new SqliteDContextServiceUser().masahef_download.Any(m => m.masahef_id == 11));

        using var http = new HttpClient();
        using var zip = new ZipArchive(new MemoryStream(await http.GetByteArrayAsync($"{ApiServerFixture.Url}/files/masahef/{edition.short_name}.zip")));
        // LoadImageMoshaf: data/masahef/{short_name}/{page:D3}-mod@3x.png for edition 11.
        Assert.NotNull(zip.GetEntry(1.ToString("D3") + "-mod@3x.png"));

        // The download runs with the saved UI culture ("ar", whose decimal separator is not '.').
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("ar");
        try
        {
            var highlights = Lines(zip, "highlights.csv").Select(info => new highlights
            {
                hX1 = Convert.ToDecimal(info[0].Replace("-", "")), hY1 = Convert.ToDecimal(info[1].Replace("-", "")),
                hX2 = Convert.ToDecimal(info[2].Replace("-", "")), hY2 = Convert.ToDecimal(info[3].Replace("-", "")),
                page_id = Convert.ToInt64(info[4]), type = Convert.ToInt64(info[5]), aya_id = Convert.ToInt64(info[6]), sura_id = Convert.ToInt64(info[7]),
                page_width = info.Length > 8 ? Convert.ToDecimal(info[8]) : 0,
            }).ToList();
            static decimal Cut(string v) => Convert.ToDecimal(v.Contains(".") ? v.Remove(v.IndexOf(".")) : v);
            var markers = Lines(zip, "markerRectangles.csv").Select(info => new markerRectangles
            {
                markX1 = Cut(info[0]), markY1 = Cut(info[1]), markX2 = Cut(info[2]), markY2 = Cut(info[3]),
                page_id = Convert.ToInt64(info[4]), type = Convert.ToInt64(info[5]), aya_id = Convert.ToInt64(info[6]), sura_id = Convert.ToInt64(info[7]),
                page_width = info.Length > 8 ? Convert.ToDecimal(info[8].Replace("-", "")) : 0,
            }).ToList();

            // FooterUC.NextPage / changMoshaf: page 1's first type-0 highlight and the marker of ayah 1.
            Assert.Equal(1L, highlights.Where(x => x.page_id == 1 && x.type == 0).OrderBy(a => a.aya_id).First().aya_id);
            Assert.Equal(1L, markers.First(x => x.sura_id == 1 && x.type == 0 && x.aya_id == 1).page_id);
            Assert.All(highlights, h => Assert.True(h.hX2 > h.hX1 && h.hY2 > h.hY1 && h.page_width > 0));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }
}
