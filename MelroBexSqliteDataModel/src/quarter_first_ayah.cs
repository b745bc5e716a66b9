namespace MelroBex.Sqlite.DataModel;

/// <summary>
/// First ayah of a quarter.
/// </summary>
public class quarter_first_ayah
{
    public long quarter_first_ayah_id { get; set; }

    public long quarter_id { get; set; }

    public long ayah_id { get; set; }

    public string creation_date { get; set; }

    public string updated_date { get; set; }
}
