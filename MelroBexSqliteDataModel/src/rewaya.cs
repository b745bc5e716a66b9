/*
 * Holds one rewaya row with its short name, while rewaya_trans_name rows give its names per
 * language.
 */
namespace MelroBex.Sqlite.DataModel;

/// <summary>
/// Recitation narration (rewaya).
/// </summary>
public class rewaya
{
    public long rewaya_id { get; set; }

    public string short_name { get; set; }

    public string creation_date { get; set; }

    public string updated_date { get; set; }
}
