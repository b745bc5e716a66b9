namespace MelroBex.Sqlite.DataModel;

/// <summary>
/// Surah name in one language; language_id 1 is Arabic and 4 English.
/// </summary>
public class sura_translations
{
    public long id { get; set; }

    public long sura_id { get; set; }

    public long language_id { get; set; }

    public string locale { get; set; }

    public string name { get; set; }
}
