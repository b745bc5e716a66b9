/*
 * One verse with display text and a separate search_text, placed by sura, quarter, page and
 * rewaya; moshaf_id may be null.
 */
namespace MelroBex.Sqlite.DataModel;

public class aya
{
    public long id { get; set; }

    public long number { get; set; }

    public string text { get; set; }

    public string search_text { get; set; }

    public long sura_id { get; set; }

    public long quarter_id { get; set; }

    public long page_id { get; set; }

    public long rewaya_id { get; set; }

    public long? moshaf_id { get; set; }
}
