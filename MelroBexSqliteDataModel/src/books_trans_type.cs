/*
 * The name of a book type in one language, keyed by books_type_id and languages_id.
 */
namespace MelroBex.Sqlite.DataModel;

public class books_trans_type
{
    public long books_trans_type_id { get; set; }

    public long? books_type_id { get; set; }

    public long languages_id { get; set; }

    public string book_type { get; set; }

    public string creation_date { get; set; }

    public string updated_date { get; set; }
}
