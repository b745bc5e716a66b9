namespace MelroBex.Sqlite.DataModel;

/// <summary>
/// Book setting; user_setting_id holds the book id as text.
/// </summary>
public class user_books_settings
{
    public long id { get; set; }

    public string user_setting_id { get; set; }

    public string user_setting_name { get; set; }

    public string user_setting_type { get; set; }
}
