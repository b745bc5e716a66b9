/*
 * Holds one translated name of a rewaya.
 */
namespace MelroBex.Sqlite.DataModel;

/// <summary>
/// Rewaya name in one language.
/// </summary>
public class rewaya_trans_name
{
    public long rewaya_trans_name_id { get; set; }

    public long rewaya_id { get; set; }

    /// <summary>
    /// Not nullable here, unlike languages_id in the other trans_name classes, so a row always
    /// carries a language id.
    /// </summary>
    public long languages_id { get; set; }

    public string translation { get; set; }

    public string creation_date { get; set; }

    public string updated_date { get; set; }
}
