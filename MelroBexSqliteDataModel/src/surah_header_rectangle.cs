namespace MelroBex.Sqlite.DataModel;

/// <summary>
/// Surah header area on a page; coordinates are optional strings.
/// </summary>
public class surah_header_rectangle
{
    public long surah_header_rectangle_id { get; set; }

    public string x1 { get; set; }

    public string x2 { get; set; }

    public string y1 { get; set; }

    public string y2 { get; set; }

    public string creation_date { get; set; }

    public string updated_date { get; set; }
}
