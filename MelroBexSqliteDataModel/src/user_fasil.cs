namespace MelroBex.Sqlite.DataModel;

/// <summary>
/// Page marked as the reading separator of a mushaf.
/// </summary>
public class user_fasil
{
    public long Id { get; set; }

    public long mashaf_id { get; set; }

    public long page_id { get; set; }

    public long surah_id { get; set; }

    public long ayah_number { get; set; }
}
