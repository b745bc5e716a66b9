/*
 * A highlight box on a moshaf page for one aya, with decimal corners, the page width stored beside
 * them and a type code.
 */
namespace MelroBex.Sqlite.DataModel;

public class highlights
{
    public long id { get; set; }

    public decimal hX1 { get; set; }

    public decimal hY1 { get; set; }

    public decimal hX2 { get; set; }

    public decimal hY2 { get; set; }

    public long page_id { get; set; }

    public long type { get; set; }

    public long aya_id { get; set; }

    public long sura_id { get; set; }

    public decimal page_width { get; set; }

    public long moshaf_id { get; set; }
}
