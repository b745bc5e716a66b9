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

    [Theory]
    [InlineData(0)]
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
