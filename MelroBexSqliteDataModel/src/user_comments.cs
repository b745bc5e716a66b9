/// <summary>
/// Row for a user's comment, tied either to a book page (book, page, part, paragraph) or to sura,
/// ayah and mushaf ids, with user_comments_id generated by the database on insert.
/// </summary>
public class user_comments
{
    public long user_comments_id { get; set; }

    public long? book_id { get; set; }

    public long? book_page_id { get; set; }

    public string page_number { get; set; }

    public long part_number { get; set; }

    public string select_words { get; set; }

    public string comment { get; set; }

    public long comment_sura_id { get; set; }

    public long comment_ayah_id { get; set; }

    public long comment_mushaf_id { get; set; }

    public long rawaya_id { get; set; }

    public long book_type { get; set; }

    public long index_paragraph { get; set; }
}
