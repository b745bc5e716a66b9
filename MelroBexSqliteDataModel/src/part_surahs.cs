namespace MelroBex.Sqlite.DataModel;

/// <summary>
/// Links a part to a surah it contains.
/// </summary>
public class part_surahs
{
    public long part_surahs_id { get; set; }

    public long part_id { get; set; }

    public long surah_id { get; set; }

    public string creation_date { get; set; }

    public string updated_date { get; set; }
}
