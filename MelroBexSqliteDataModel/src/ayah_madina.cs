/*
 * One line of text on a page, with its line number, surah, ayah number, Hafs number as a string, a
 * Type code, a masahef id and a font name.
 */
using System;

namespace MelroBex.Sqlite.DataModel;

public class ayah_madina
{
    public long ID { get; set; }

    public long line_number { get; set; }

    public long page_id { get; set; }

    public long surah_id { get; set; }

    public long Type { get; set; }

    public long ayah_number { get; set; }

    public string ayaNumberInHafs { get; set; }

    public string Text { get; set; }

    public long Masahef_id { get; set; }

    public string fontName { get; set; }
}
