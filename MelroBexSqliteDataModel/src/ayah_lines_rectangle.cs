/*
 * A rectangle for one ayah on a page of one masahef; x1, y1, x2 and y2 are strings, so they must
 * be parsed before any arithmetic.
 */
namespace MelroBex.Sqlite.DataModel;

public class ayah_lines_rectangle
{
    public long ayah_lines_rectangle_id { get; set; }

    public long ayah_id { get; set; }

    public long masahef_id { get; set; }

    public long page_id { get; set; }

    public string y1 { get; set; }

    public string x1 { get; set; }

    public string x2 { get; set; }

    public string y2 { get; set; }

    public string creation_date { get; set; }

    public string updated_date { get; set; }
}
