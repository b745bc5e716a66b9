/*
 * Holds one author as received from the API and as kept locally, with Newtonsoft JsonProperty
 * attributes binding the snake_case JSON keys to the properties. GetInitials derives a short
 * two-letter label from Name, falling back to Long_Name. The NotMapped members TempTranslations
 * and Authors_Trans exist only in memory and carry per-language text beside the stored row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;
using Newtonsoft.Json;

namespace MelroBex.Sqlite.DataModel;

public class author
{
    [JsonProperty("id")]
    public long Id { get; set; }

    [JsonProperty("name")]
    public string? Name { get; set; }

    [JsonProperty("long_name")]
    public string? Long_Name { get; set; }

    [JsonProperty("died_at")]
    public string? Died_At { get; set; }

    [JsonProperty("died_at_string")]
    public string? Died_At_String { get; set; }

    [JsonProperty("books_count")]
    public long? Books_Count { get; set; }

    [JsonProperty("created_at")]
    public string? Created_At { get; set; }

    [JsonProperty("updated_at")]
    public string? Updated_At { get; set; }

    [JsonProperty("resume")]
    public string? Resume { get; set; }

    [JsonProperty("order")]
    public long Order { get; set; }

    [JsonProperty("is_followed")]
    public string Is_Followed { get; set; }

    [JsonProperty("books_updated_at")]
    public string Books_Updated_At { get; set; }

    [JsonProperty("is_active")]
    public long Is_Active { get; set; }

    [JsonProperty("is_deleted")]
    public long? Is_Deleted { get; set; }

    [JsonProperty("deleted_at")]
    public string? Deleted_At { get; set; }

    /// <summary>
    /// Splits the name on single spaces and joins the first characters of the first two pieces with
    /// a space, so "Ali Hasan Omar" gives "A H". The two Replace calls remove the space inside two
    /// compound forms so each counts as one word. If Name gives fewer than two pieces, Long_Name is
    /// tried, and if that also gives one piece, or both are null, the result is "". A doubled space
    /// leaves an empty piece that adds no letter, so "Ali  Hasan" gives "A ".
    /// </summary>
    public string GetInitials()
    {
        string authorName = (this.Name ?? "").Replace("عبد ", "عبد").Replace(" الدين", "الدين");
        string authorArName = this.Long_Name != null ? this.Long_Name.Replace("عبد ", "عبد").Replace(" الدين", "الدين") : "";
        string[] strings = authorName.Split(" ");

        if (strings.Length < 2)
        {
            strings = authorArName.Split(" ");
        }

        if (strings.Length > 1)
        {
            return (string.IsNullOrEmpty(strings[0]) ? "" : strings[0].Substring(0, 1)) + " " + (string.IsNullOrEmpty(strings[1]) ? "" : strings[1].Substring(0, 1));
        }

        return "";
    }

    /* Temp varible to get API repsone of author Translation */

    [JsonProperty("translations")]
    [NotMapped]
    public Translations TempTranslations { get; set; }

    /// <summary>
    /// Receives the "translations" object; only the ar, en and ur keys have properties, each
    /// holding a TempLang.
    /// </summary>
    public class Translations
    {
        [JsonProperty("ar")]
        public TempLang? ar { get; set; }

        [JsonProperty("en")]
        public TempLang? en { get; set; }

        [JsonProperty("ur")]
        public TempLang? ur { get; set; }
    }

    public class TempLang
    {
        [JsonProperty("name")]
        public string? name { get; set; }

        [JsonProperty("long_name")]
        public string? long_name { get; set; }

        [JsonProperty("resume")]
        public string? resume { get; set; }
    }


    [NotMapped]
    public List<author_translator> Authors_Trans = new List<author_translator>();
}
