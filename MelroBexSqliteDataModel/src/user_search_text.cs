namespace MelroBex.Sqlite.DataModel;

/// <summary>
/// Recent search text; type is "1".
/// </summary>
public class user_search_text
{
    public long user_search_text_id { get; set; }

    public string text { get; set; }

    public string type { get; set; }
}
