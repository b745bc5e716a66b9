namespace MelroBex.Sqlite.DataModel;

/// <summary>
/// Other names of a surah with transliteration and footnote.
/// </summary>
public class surah_aliases
{
    public long surah_aliases_id { get; set; }

    public string alias_name { get; set; }

    public string transliteration_name { get; set; }

    public string footnote { get; set; }

    public string creation_date { get; set; }

    public string updated_date { get; set; }
}
