/*
 * Response envelope whose JSON "data" array fills AppQuestionAnswers; status and code are read as
 * strings, unlike the integer code in ReturnAPIs.
 */
using MelroBex.Core.Models;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MelroBex.APIs.Models
{
    public class AppQuestionAnswerModelAPI
    {
        [JsonProperty("data")]
        public List<AppQuestionAnswer>? AppQuestionAnswers { get; set; }

        public string? status { get; set; }
        public string? code { get; set; }
    }
}
