namespace MelroBex.Sqlite.DataModel;

/// <summary>
/// Part name in one language; languages_id may be null.
/// </summary>
public class part_trans_name
{
    public long part_name_id { get; set; }

    public long part_id { get; set; }

    public long? languages_id { get; set; }

    public string translation { get; set; }

    public string creation_date { get; set; }

    public string updated_date { get; set; }
}
