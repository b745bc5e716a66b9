namespace MelroBex.Sqlite.DataModel;

/// <summary>
/// Bookmark in a book page; Page_Number is text.
/// </summary>
public class User_BookMarks
{
    public long Id { get; set; }

    public long Book_Id { get; set; }

    public long Book_Page_Id { get; set; }

    public long Index_Paragraph { get; set; }

    public long Start_Position { get; set; }

    public string Page_Number { get; set; }

    public string Select_Words { get; set; }
}
