namespace MelroBex.Sqlite.DataModel;

/// <summary>
/// Downloaded mushaf edition.
/// </summary>
public class masahef_download
{
    public long masahef_id { get; set; }

    public long? rewaya_id { get; set; }

    public string short_name { get; set; }
}
