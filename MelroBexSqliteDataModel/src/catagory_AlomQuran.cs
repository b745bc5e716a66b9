/*
 * Pairs a book with a category; the class has no key property of its own.
 */
namespace MelroBex.Sqlite.DataModel;

public class catagory_AlomQuran
{
    public long book_Id { get; set; }

    public long category_id { get; set; }
}
