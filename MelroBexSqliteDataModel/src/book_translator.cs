/*
 * Join row linking a book to a person as its translator.
 */
namespace MelroBex.Sqlite.DataModel;

public class book_translator
{
    public long book_translator_id { get; set; }

    public long books_id { get; set; }

    public long person_id { get; set; }
}
