/*
 * A language row; the translation tables in this model carry a matching languages_id column.
 */
namespace MelroBex.Sqlite.DataModel;

public class languages
{
    public long languages_id { get; set; }

    public string short_name { get; set; }

    public string local_name { get; set; }

    public string latin_name { get; set; }

    public bool isActive { get; set; }

    public long? direction { get; set; }

    public string creation_date { get; set; }

    public string updated_date { get; set; }

    public long sort { get; set; }
}
