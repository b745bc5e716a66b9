/*
 * Join row placing a book in a category.
 */
namespace MelroBex.Sqlite.DataModel;

public class books_category
{
    public long books_category_id { get; set; }

    public long books_id { get; set; }

    public long category_id { get; set; }
}
