/*
 * Newtonsoft.Json shape for a list of PDF entries, each mapping id, name, page id, PDF URL and PDF
 * file to snake_case JSON keys.
 */
using Newtonsoft.Json;

namespace MelroBex.Models
{
    public class JSON
    {
        public JSON()
        {
        }

        [JsonProperty("")]
        public List<PDFModel> PDFModelList { get; set; }

        public class PDFModel
        {
            [JsonProperty("id")]
            public int id { get; set; }
            [JsonProperty("name")]
            public string name { get; set; }
            [JsonProperty("page_id")]
            public int page_id { get; set; }
            [JsonProperty("pdf_url")]
            public string pdf_url { get; set; }
            [JsonProperty("pdf_file")]
            public string pdf_file { get; set; }
        }
    }
}
