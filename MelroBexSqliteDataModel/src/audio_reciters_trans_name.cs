/*
 * A reciter's name and description in one language, keyed by reciter_id and languages_id.
 */
namespace MelroBex.Sqlite.DataModel;

public class audio_reciters_trans_name
{
    public long audio_reciters_trans_name_id { get; set; }

    public long languages_id { get; set; }

    public long reciter_id { get; set; }

    public string reciter_translated_name { get; set; }

    public string description { get; set; }

    public string creation_date { get; set; }

    public string updated_date { get; set; }
}
