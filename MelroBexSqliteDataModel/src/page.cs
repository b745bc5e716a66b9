/*
 * Holds one mushaf page row, keeping only its id and two date strings.
 */
namespace MelroBex.Sqlite.DataModel;

/// <summary>
/// Mushaf page.
/// </summary>
public class page
{
    public long page_id { get; set; }

    public string creation_date { get; set; }

    public string updated_date { get; set; }
}
