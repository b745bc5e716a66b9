/*
 * Holds one favorite ayah with the sura, page, mushaf and rawaya it was marked under.
 */
namespace MelroBex.Sqlite.DataModel;

/// <summary>
/// Favorite ayah.
/// </summary>
public class user_favorites
{
    public long Id { get; set; }

    public long favorite_sura_id { get; set; }

    public long favorite_ayah_id { get; set; }

    public long favorite_page_id { get; set; }

    public long favorite_mushaf_id { get; set; }

    public long Rawaya_id { get; set; }
}
