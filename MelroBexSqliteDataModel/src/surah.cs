using System.ComponentModel.DataAnnotations.Schema;

namespace MelroBex.Sqlite.DataModel;

/// <summary>
/// Surah of one mushaf; page_number and aya_number are not stored and only carry a position.
/// </summary>
public class surah
{
    public long surah_id { get; set; }

    public long moshaf_id { get; set; }

    public string title { get; set; }

    public string title_uthmani { get; set; }

    public string search_text { get; set; }

    public string creation_date { get; set; }

    public string updated_date { get; set; }

    [NotMapped]
    public long page_number { get; set; }

    [NotMapped]
    public long aya_number { get; set; }
}
