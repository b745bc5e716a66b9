/*
 * A hizb's name in one language; languages_id may be null.
 */
namespace MelroBex.Sqlite.DataModel;

public class hizb_trans_name
{
    public long hizb_trans_name_id { get; set; }

    public long? languages_id { get; set; }

    public long hizb_id { get; set; }

    public string translation { get; set; }

    public string creation_date { get; set; }

    public string updated_date { get; set; }
}
