using System.ComponentModel.DataAnnotations.Schema;

namespace MelroBex.Sqlite.DataModel;

/// <summary>
/// Mushaf edition; downloading_url is stored encrypted and Title is set from resources.
/// </summary>
public class masahef
{
    public long masahef_id { get; set; }

    public string short_name { get; set; }

    public string downloading_url { get; set; }

    public string image_url { get; set; }

    public long size { get; set; }

    public long? rewaya_id { get; set; }

    public long is_active { get; set; }

    public string creation_date { get; set; }

    public string updated_date { get; set; }

    [NotMapped]
    public string Title { get; set; }
}
