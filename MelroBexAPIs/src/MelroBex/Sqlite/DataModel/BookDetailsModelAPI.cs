/*
 * Maps a book-details JSON response: its "data" object fills Books, while status and code stay
 * plain strings.
 */
using Newtonsoft.Json;
namespace MelroBex.Sqlite.DataModel
{
    public class BookDetailsModelAPI
    {
        [JsonProperty("data")]
        public Books Books { get; set; }
        public string status { get; set; }
        public string code { get; set; }
    }
}
