namespace MelroBex.Sqlite.DataModel;

/// <summary>
/// Note on an ayah; IsInMushaf is 1 mushaf, 2 tafseer, 3 translation.
/// </summary>
public class user_notes
{
    public long Id { get; set; }

    public long notes_sura_id { get; set; }

    public long notes_ayah_id { get; set; }

    public long notes_page_id { get; set; }

    public long notes_mushaf_id { get; set; }

    public long Rawaya_id { get; set; }

    public long book_id { get; set; }

    public long IsInMushaf { get; set; }

    public string notes_text { get; set; }
}
