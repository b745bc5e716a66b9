/*
 * Links a book page to a surah ayah range; is_range and both dates are raw byte arrays, unlike the
 * string columns elsewhere.
 */
namespace MelroBex.Sqlite.DataModel;

public class books_tafseer
{
    public long book_tafseer_id { get; set; }

    public long? book_id { get; set; }

    public long? book_page_id { get; set; }

    public long? surah_id { get; set; }

    public long? ayah_from_id { get; set; }

    public long? ayah_to_id { get; set; }

    public byte[] is_range { get; set; }

    public byte[] creation_date { get; set; }

    public byte[] updated_date { get; set; }
}
