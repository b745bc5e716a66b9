namespace MelroBex.Sqlite.DataModel;

/// <summary>
/// One of the thirty parts.
/// </summary>
public class part
{
    public long part_id { get; set; }
}
