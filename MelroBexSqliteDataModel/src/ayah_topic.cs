/*
 * A topic text for an ayah, found by its Hafs number and linked to a book; both links are
 * nullable.
 */
namespace MelroBex.Sqlite.DataModel;

public class ayah_topic
{
    public long ayah_topic_id { get; set; }

    public long? books_id { get; set; }

    public long? ayah_number_hafs { get; set; }

    public string ayah_topic1 { get; set; }

    public string creation_date { get; set; }

    public string updated_date { get; set; }
}
