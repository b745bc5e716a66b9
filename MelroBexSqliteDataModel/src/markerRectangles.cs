namespace MelroBex.Sqlite.DataModel;

/// <summary>
/// Ayah marker rectangle in page coordinates; page_width is the reference width, so scale by it.
/// </summary>
public class markerRectangles
{
    public long id { get; set; }

    public decimal markX1 { get; set; }

    public decimal markY1 { get; set; }

    public decimal markX2 { get; set; }

    public decimal markY2 { get; set; }

    public decimal page_width { get; set; }

    public long page_id { get; set; }

    public long type { get; set; }

    public long aya_id { get; set; }

    public long sura_id { get; set; }

    public long moshaf_id { get; set; }
}
