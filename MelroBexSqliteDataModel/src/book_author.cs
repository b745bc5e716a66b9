/*
 * Join row linking a book to a person as its author.
 */
namespace MelroBex.Sqlite.DataModel;

public class book_author
{
    public long book_author_id { get; set; }

    public long books_id { get; set; }

    public long person_id { get; set; }
}
