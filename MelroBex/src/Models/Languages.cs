namespace MelroBex.Models
{
    /// <summary>
    /// Names are languages.short_name and values are languages.languages_id; App parses the saved
    /// LangName with it.
    /// </summary>
    public enum Languages
    {
        ar = 1,
        fa = 2,
        en = 4,
        ur = 11,
        ps = 15
    }
}
