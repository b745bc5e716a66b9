/*
 * One entry of a book's table of contents, which arrives from the API as a tree through Children
 * and is otherwise kept as flat rows with parent and title_level on each.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace MelroBex.Sqlite.DataModel
{
    public class Books_Index
    {
        public Books_Index()
        {
            this.Children = new List<Books_Index>();
        }

        public long id { get; set; }

        public long books_id { get; set; }

        public string title { get; set; }

        public long page_id { get; set; }

        public long page { get; set; }

        public long parent { get; set; }

        public long title_level { get; set; }

        [JsonProperty("part_name")]
        public string Part_Name { get; set; }

        /// <summary>
        /// Binds the JSON key "Page_Order" and keeps it as a string.
        /// </summary>
        [JsonProperty("Page_Order")]
        public string Sort_Order { get; set; }

        /* Temp varible to get API repsone */
        [NotMapped]
        [JsonProperty("children")]
        public virtual List<Books_Index> Children { get; set; }
    }
}
