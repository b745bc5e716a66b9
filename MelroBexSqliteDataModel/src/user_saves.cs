/*
 * Holds a recording saved for an ayah, with the sura, page, mushaf and rawaya it belongs to.
 */
namespace MelroBex.Sqlite.DataModel;

/// <summary>
/// Recording saved for an ayah.
/// </summary>
public class user_saves
{
    public long Id { get; set; }

    public long save_sura_id { get; set; }

    public long save_ayah_id { get; set; }

    public long save_page_id { get; set; }

    public long save_mushaf_id { get; set; }

    public long Rawaya_id { get; set; }

    /// <summary>
    /// Only the name and URL of the recording are kept, both as text.
    /// </summary>
    public string save_record_name { get; set; }

    public string save_record_url { get; set; }
}
