namespace MelroBex.Sqlite.DataModel;

/// <summary>
/// Reciter with a mushaf base url and no ayah timings; langauge_id keeps the column's spelling.
/// </summary>
public class reciters_without_timings
{
    public long reciters_without_timings_id { get; set; }

    public long ID { get; set; }

    public long langauge_id { get; set; }

    public long rewaya_id { get; set; }

    public string reciter_name { get; set; }

    public string rewaya_short_name { get; set; }

    public string mushaf_base_url { get; set; }
}
