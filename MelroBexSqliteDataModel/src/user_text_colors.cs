namespace MelroBex.Sqlite.DataModel;

/// <summary>
/// Coloured text in a book page; index_paragraph may be null.
/// </summary>
public class user_text_colors
{
    public long user_text_colors_id { get; set; }

    public long book_id { get; set; }

    public long page_id { get; set; }

    public long sura_id { get; set; }

    public long ayah_number { get; set; }

    public long? index_paragraph { get; set; }

    public string color { get; set; }

    public string select_words { get; set; }
}
