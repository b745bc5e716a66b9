/*
 * Same shape as ayah_lines_rectangle: a rectangle for one ayah on one masahef page, with string
 * coordinates that need parsing before arithmetic.
 */
namespace MelroBex.Sqlite.DataModel;

public class ayah_marker_rectangle
{
    public long ayah_marker_rectangle_id { get; set; }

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
