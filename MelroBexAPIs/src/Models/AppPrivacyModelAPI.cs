/*
 * Response envelope whose data property binds to JSON "data" by name, without an attribute.
 */
using MelroBex.Core.Models;
using Newtonsoft.Json;

namespace MelroBex.APIs.Models
{
    public class AppPrivacyModelAPI
    {
        public string? status { get; set; }
        public string? code { get; set; }
        public AppPrivacy? data { get; set; }
    }
}
