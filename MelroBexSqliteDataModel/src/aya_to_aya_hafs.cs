/*
 * Maps a verse in a rewaya to its Hafs numbering, which is kept as a string.
 */
namespace MelroBex.Sqlite.DataModel;

public class aya_to_aya_hafs
{
    public long suraId { get; set; }

    public long ayaId { get; set; }

    public string ayaIdHAFS { get; set; }

    public long rewaya_id { get; set; }
}
