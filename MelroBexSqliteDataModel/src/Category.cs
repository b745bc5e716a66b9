/*
 * A book category from the API and local storage; #nullable disable turns off nullability warnings
 * for its reference properties.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;
using Newtonsoft.Json;
#nullable disable

namespace MelroBex.Sqlite.DataModel
{
    public class category
    {
        [JsonProperty("id")]
        public long category_id { get; set; }

        /// <summary>
        /// Name comes only from JSON, and NotMapped keeps it out of storage; category_translation
        /// rows hold a category text per languages_id.
        /// </summary>
        [NotMapped]
        [JsonProperty("name")]
        public string Name { get; set; }

        public long? parent_id { get; set; }

        public long sort_order { get; set; }

        /// <summary>
        /// The num_ counters are stored values, and nothing here recomputes them when books or
        /// children change.
        /// </summary>
        public long num_direct_children { get; set; }

        public long num_all_children { get; set; }

        public long num_direct_books { get; set; }

        public long num_direct_active_books { get; set; }

        public long num_all_books { get; set; }

        public long num_all_active_books { get; set; }

        public long level { get; set; }

        public string photo { get; set; }

        public long active { get; set; }

        public string creation_date { get; set; }

        public string updated_date { get; set; }

        public long? is_deleted { get; set; }

        public string deleted_date { get; set; }

    }
}
