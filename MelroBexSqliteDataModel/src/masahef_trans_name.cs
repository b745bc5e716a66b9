namespace MelroBex.Sqlite.DataModel;

/// <summary>
/// Mushaf name in one language; languages_id may be null.
/// </summary>
public class masahef_trans_name
{
    public long masahef_trans_name_id { get; set; }

    public long masahef_id { get; set; }

    public long? languages_id { get; set; }

    public string translation { get; set; }
}
