namespace MelroBex.Sqlite.DataModel;

/// <summary>
/// Maps a quarter to its hizb.
/// </summary>
public class quarter
{
    public long quarter_id { get; set; }

    public long hizb_id { get; set; }
}
