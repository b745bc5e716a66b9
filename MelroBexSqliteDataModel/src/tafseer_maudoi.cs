namespace MelroBex.Sqlite.DataModel;

/// <summary>
/// Thematic tafseer of an ayah range; verse_range is "from|to" and color_id a ColorTafseerMaudia value.
/// </summary>
public class tafseer_maudoi
{
    public long tafseer_maudoi_Id { get; set; }

    public long Is_arabic_jazaeriExplanation { get; set; }

    public long surah_id { get; set; }

    public string verse_range { get; set; }

    public long color_id { get; set; }

    public string text { get; set; }
}
