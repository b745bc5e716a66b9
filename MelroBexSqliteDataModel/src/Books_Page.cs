/*
 * One page of a book's text, with an optional Quran ayah range, read from the "pages" list of
 * Books.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations.Schema;

namespace MelroBex.Sqlite.DataModel
{
    public class Books_Pages
    {
        [JsonProperty("id")]
        public long Id { get; set; }

        /// <summary>
        /// Excluded from JSON, so the owning book's id has to be set in code.
        /// </summary>
        [JsonIgnore]
        public long Books_Id { get; set; }

        [JsonProperty("part_name")]
        public string part_name { get; set; }

        [JsonProperty("part")]
        [NotMapped]
        public Books_Part Book_Part { get; set; }

        [JsonProperty("page")]
        public long Page { get; set; }

        [JsonProperty("content")]
        public string Content { get; set; }

        [JsonProperty("content_html")]
        public string Content_Html { get; set; }

        /// <summary>
        /// surah_id through is_range are kept on the page, while the JSON "quran" object lands in
        /// Book_Page_Quran_API with int ids and a bool is_range, so copying it here needs
        /// conversion, including bool to string.
        /// </summary>
        public long? surah_id { get; set; }

        public long? ayah_from_id { get; set; }

        public long? ayah_to_id { get; set; }

        public string is_range { get; set; }

        /* Temp varible to get API repsone */
        [JsonProperty("quran")]
        [NotMapped]
        public Book_Page_Quran_API Book_Page_Quran_API { get; set; }

        [JsonIgnore]
        public bool IsBookMark { get; set; }
    }
    public class Book_Page_Quran_API
    {
        public int to_aya_id { get; set; }
        public int sura_id { get; set; }
        public int from_aya_id { get; set; }
        public bool is_range { get; set; }
        public long Id { get; set; }
    }
}
