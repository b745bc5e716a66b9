/*
 * One verse in a given masahef and rewaya with its Uthmani text and dictation, carrying three
 * numbers: ayah_number, ayah_number_hafs and ayah_number_cont.
 */
using Microsoft.EntityFrameworkCore;

namespace MelroBex.Sqlite.DataModel;

public class ayah
{
    public long ayah_id { get; set; }

    public long ayah_number_cont { get; set; }

    public long surah_id { get; set; }

    public long quarter_id { get; set; }

    public long masahef_id { get; set; }

    public long rewaya_id { get; set; }

    public long ayah_number { get; set; }

    public long ayah_number_hafs { get; set; }

    public long page_id { get; set; }

    public string uthmani_text { get; set; }

    public string creation_date { get; set; }

    public string updated_date { get; set; }

    public string ayah_dictation { get; set; }
}
