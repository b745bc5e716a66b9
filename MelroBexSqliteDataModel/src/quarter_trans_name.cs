namespace MelroBex.Sqlite.DataModel;

/// <summary>
/// Quarter name in one language; languages_id may be null.
/// </summary>
public class quarter_trans_name
{
    public long quarter_trans_name_id { get; set; }

    public long quarter_id { get; set; }

    public long? languages_id { get; set; }

    public string translation { get; set; }

    public string creation_date { get; set; }

    public string updated_date { get; set; }
}
