namespace MelroBex.Sqlite.DataModel;

/// <summary>
/// Introduction text of a surah.
/// </summary>
public class surah_intro
{
    public long surah_intro_id { get; set; }

    public string intro_text { get; set; }

    public string creation_date { get; set; }

    public string updated_date { get; set; }
}
