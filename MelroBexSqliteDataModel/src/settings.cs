namespace MelroBex.Sqlite.DataModel;

/// <summary>
/// User setting as a name/value pair; type groups or qualifies it.
/// </summary>
public class settings
{
    public long setting_id { get; set; }

    public string setting_name { get; set; }

    public string setting_value { get; set; }

    public string type { get; set; }
}
