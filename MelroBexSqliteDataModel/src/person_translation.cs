namespace MelroBex.Sqlite.DataModel;

/// <summary>
/// Name of a person in one language.
/// </summary>
public class person_translation
{
    public long person_translation_id { get; set; }

    public long person_id { get; set; }

    public string name { get; set; }

    public string deleted_date { get; set; }

    public string creation_date { get; set; }

    public string updated_date { get; set; }

    public virtual person person_ { get; set; }
}
