/*
 * Title and content of a fixed page in one language, with the language held both as languages_id
 * and as a separate locale string.
 */
namespace MelroBex.Sqlite.DataModel;

public class fixed_pages_translation
{
    public long fixed_pages_translation_id { get; set; }

    public long? fixed_pages_id { get; set; }

    public string title { get; set; }

    public string content { get; set; }

    public long languages_id { get; set; }

    public string creation_date { get; set; }

    public string updated_date { get; set; }

    public long? is_deleted { get; set; }

    public string deleted_date { get; set; }

    public string locale { get; set; }
}
