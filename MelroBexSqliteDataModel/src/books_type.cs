/*
 * A book type with its base name and the deletion fields is_deleted and deleted_date.
 */
namespace MelroBex.Sqlite.DataModel;

public class books_type
{
    public long books_type_id { get; set; }

    public string book_type { get; set; }

    public string creation_date { get; set; }

    public string updated_date { get; set; }

    public long? is_deleted { get; set; }

    public string deleted_date { get; set; }
}
