/*
 * Links a hizb to a part_id.
 */
namespace MelroBex.Sqlite.DataModel;

public class hizb
{
    public long hizb_id { get; set; }

    public long part_id { get; set; }
}
