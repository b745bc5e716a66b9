/*
 * A node of a page tree, linked by parent_id and level and identified by slug, whose title and
 * content live in fixed_pages_translation rows.
 */
namespace MelroBex.Sqlite.DataModel;

public class fixed_pages
{
    public long fixed_pages_id { get; set; }

    public long? parent_id { get; set; }

    public long level { get; set; }

    public long system { get; set; }

    public long is_active { get; set; }

    public string slug { get; set; }

    public string creation_date { get; set; }

    public string updated_date { get; set; }

    public string deleted_date { get; set; }

    public long? is_deleted { get; set; }
}
