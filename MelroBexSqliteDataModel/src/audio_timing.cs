/*
 * The end time of one ayah of a surah within one audio track.
 */
namespace MelroBex.Sqlite.DataModel;

public class audio_timing
{
    public long audio_timing_id { get; set; }

    public long surah_id { get; set; }

    public long time_of_end { get; set; }

    public long ayah_id { get; set; }

    public long audio_tracks_id { get; set; }
}
