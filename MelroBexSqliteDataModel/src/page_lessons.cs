namespace MelroBex.Sqlite.DataModel;

/// <summary>
/// Lesson text of a page; page_lessons1 maps to the page_lessons column.
/// </summary>
public class page_lessons
{
    public long page_lessons_id { get; set; }

    public string page_lessons1 { get; set; }

    public long page_id { get; set; }

    public string creation_date { get; set; }

    public string updated_date { get; set; }
}
