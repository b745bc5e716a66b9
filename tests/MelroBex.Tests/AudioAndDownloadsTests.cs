using MelroBex.Sqlite.Engine;
using MelroBex.Sqlite.UserEngine;
using Xunit;

namespace MelroBex.Tests;

/// <summary>
/// Jobs 19-23, recitation audio, recording and downloads. DownloadOperation cannot load here (it
/// holds DownloadModelSurah, whose Visibility fields need PresentationCore) and the rest are WPF
/// controls, so these tests run the queries those methods make and fetch the URLs they build, as
/// written, on the shipped databases and the stand-in server.
/// </summary>
[Collection("api")]
public class AudioAndDownloadsTests
{
    private static readonly string Base = AppDomain.CurrentDomain.BaseDirectory;
    private readonly SqliteDContextService main = new();

    // The shipped URLs name the stand-in server's usual port; this run's server has its own.
    private static string OnThisServer(string url) => ApiServerFixture.Url + new Uri(url).AbsolutePath;

    [Fact]
    public void TelawaSurahDownload_LandsUnderReciterAndRewaya_AsTheScreenLooksForIt()
    {
        // TelawaView.LoadReciters, for each list language (Language_Defult is 1 or 4): the
        // constructor reads index 0, so each language needs a Hafs reciter first.
        foreach (var lang in new[] { 1, 4 })
        {
            var reciters = main.reciters_without_timings.OrderBy(o => o.ID).OrderByDescending(d => d.rewaya_id == 10)
                .Where(r => r.langauge_id == lang && r.reciters_without_timings_id < 1000).ToList();
            Assert.Equal(10, reciters[0].rewaya_id);
        }
        var reciter = main.reciters_without_timings.First(r => r.langauge_id == 1);
        const long suraId = 1;

        // DownloadOperation.DoWork: HEAD of mushaf_base_url/NNN.mp3 gives the size; the file name is
        // the URL's last segment, the one LoadSuraList and Load look for (NNN.mp3).
        var url = OnThisServer(reciter.mushaf_base_url + "/" + suraId.ToString("D3") + ".mp3");
        var fileName = url.Remove(0, url.LastIndexOf("/") + 1);
        Assert.Equal(suraId.ToString("D3") + ".mp3", fileName);
        using var http = new HttpClient();
        using var head = http.Send(new HttpRequestMessage(HttpMethod.Head, url));
        var size = head.Content.Headers.ContentLength;
        Assert.True(size > 0);

        // HttpGetForLargeFile: the body goes to data/quran/talawa/{reciter}/{rewaya}/{file}.
        var target = Base + "data/quran/talawa/" + reciter.reciters_without_timings_id + "/" + reciter.rewaya_id + "/" + fileName;
        Directory.CreateDirectory(Path.GetDirectoryName(target)!);
        try
        {
            File.WriteAllBytes(target, http.GetByteArrayAsync(url).Result);
            var bytes = File.ReadAllBytes(target);
            Assert.Equal(size, bytes.Length);
            Assert.Equal(new byte[] { 0xFF, 0xFB }, bytes[..2]);
        }
        finally
        {
            Directory.Delete(Base + "data/quran", true);
        }
    }

    [Fact]
    public void TimedPlayer_EachTrackOfTheDefaultReciter_IsServedAndItsTimingsHighlightItsAyahs()
    {
        var user = new SqliteDContextServiceUser().Settings.ToList();
        var reciterId = long.Parse(user.First(s => s.setting_name == "defultReciterIDRawyaId").setting_value);
        var moshafId = long.Parse(user.First(s => s.setting_name == "defultMoshafIDPageID").setting_value);
        using var http = new HttpClient();

        // PlayerUC.GetTiming (whole surah, range "Surah"): the edition's ayahs of the surah, the
        // reciter's tracks, their timings by surah then ayah.
        foreach (var track in main.audio_tracks.Where(t => t.audio_reciters_id == reciterId).ToList())
        {
            var ayahs = main.ayah_madina.Where(a => a.surah_id == track.surah_id && a.Masahef_id == moshafId && a.ayah_number >= 1)
                .OrderBy(x => x.ayah_number).ToList();
            var timings = main.audio_timing.Where(a => a.audio_tracks_id == track.audio_tracks_id)
                .OrderBy(x => x.surah_id).ThenBy(x => x.ayah_id).ToList();
            Assert.NotEmpty(timings);

            // SetCurrentHighliteAya finds each timing's ayah in the list (ayah_id 0 is passed over),
            // and the range ends at the last ayah's timing, so time runs forward ayah by ayah.
            Assert.All(timings.Where(t => t.ayah_id != 0), t => Assert.Contains(ayahs, a => a.ayah_number == t.ayah_id));
            Assert.Equal(ayahs.Last().ayah_number, timings.Last().ayah_id);
            Assert.Equal(timings.Select(t => t.time_of_end).Order(), timings.Select(t => t.time_of_end));

            // Load plays the track's URL when no local copy exists.
            using var head = http.Send(new HttpRequestMessage(HttpMethod.Head, OnThisServer(track.url)));
            Assert.True(head.IsSuccessStatusCode, track.url);
        }
    }
}
