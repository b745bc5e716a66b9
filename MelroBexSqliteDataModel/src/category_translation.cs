/*
 * A category's name in one language, with a parent_id stored beside category_id.
 */
namespace MelroBex.Sqlite.DataModel;

public class category_translation
{
    public long category_translation_id { get; set; }

    public long? category_id { get; set; }

    public long languages_id { get; set; }

    public string category { get; set; }

    public long? parent_id { get; set; }

    public string creation_date { get; set; }

    public string updated_date { get; set; }
}
