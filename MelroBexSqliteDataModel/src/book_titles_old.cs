/*
 * A book title in a tree through parent_title_id, pointing at a page, ordered by sort_order and
 * holding stored counts of direct and all children.
 */
namespace MelroBex.Sqlite.DataModel;

public class book_titles_old
{
    public long book_titles_id { get; set; }

    public long books_id { get; set; }

    public long? parent_title_id { get; set; }

    public string title { get; set; }

    public long book_pages_id { get; set; }

    public long sort_order { get; set; }

    public long num_direct_children { get; set; }

    public long num_all_children { get; set; }

    public string updated_date { get; set; }

    public string creation_date { get; set; }
}
