/*
 * A Quran reciter with a base URL for audio tracks, an optional order number and optional active
 * and deleted flags.
 */
namespace MelroBex.Sqlite.DataModel;

public class audio_reciters
{
    /// <summary>
    /// The row has both ID and audio_reciters_id; audio_tracks rows carry a column named
    /// audio_reciters_id.
    /// </summary>
    public long ID { get; set; }

    public long audio_reciters_id { get; set; }

    public string name { get; set; }

    public long language_id { get; set; }

    public long rewaya_id { get; set; }

    public string rewaya_short_name { get; set; }

    public string short_name { get; set; }

    public string tracks_base_url { get; set; }

    public string image_url { get; set; }

    public long? order_number { get; set; }

    public long? is_active { get; set; }

    public string creation_date { get; set; }

    public string updated_date { get; set; }

    public long? is_deleted { get; set; }

    public string deleted_date { get; set; }
}
