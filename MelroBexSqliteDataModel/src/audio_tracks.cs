/*
 * One audio URL for a surah by one reciter, tied through surah_id and audio_reciters_id.
 */
namespace MelroBex.Sqlite.DataModel;

public class audio_tracks
{
    public long audio_tracks_id { get; set; }

    public long surah_id { get; set; }

    public long audio_reciters_id { get; set; }

    public string url { get; set; }

    public string updated_date { get; set; }

    public string creation_date { get; set; }
}
