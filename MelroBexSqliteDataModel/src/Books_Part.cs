/*
 * One part of a book with the details of its PDF file, read from the "parts" list of Books or from
 * the "part" key of a page.
 */
using Newtonsoft.Json;
using System.Text.Json.Serialization;

namespace MelroBex.Sqlite.DataModel
{
    public class Books_Part
    {
        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("book_id")]
        public long Book_Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("page_id")]
        public long Page_Id { get; set; }

        [JsonProperty("pdf_url")]
        public string Pdf_Url { get; set; }

        [JsonProperty("creator")]
        public string creator { get; set; }

        /// <summary>
        /// is_encrypted, is_optimized, javascript and form bind as long numbers, not bool, so tests
        /// against them are numeric.
        /// </summary>
        [JsonProperty("is_encrypted")]
        public long is_encrypted { get; set; }

        [JsonProperty("author")]
        public string author { get; set; }

        [JsonProperty("is_optimized")]
        public long is_optimized { get; set; }


        [JsonProperty("title")]
        public string title { get; set; }

        [JsonProperty("javascript")]
        public long javascript { get; set; }

        /// <summary>
        /// pages and page bind two different JSON keys, both separate from Page_Id, which binds
        /// "page_id".
        /// </summary>
        [JsonProperty("pages")]
        public long pages { get; set; }

        [JsonProperty("page")]
        public long page { get; set; }

        [JsonProperty("form")]
        public long form { get; set; }

        [JsonProperty("size")]
        public long size { get; set; }

        [JsonProperty("producer")]
        public string producer { get; set; }

    }
}
