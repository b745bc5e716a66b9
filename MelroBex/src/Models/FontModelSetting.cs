/*
 * Plain setting entry with a numeric id, a display name and a string value.
 */
using System;

namespace MelroBex.Models
{
    public class FontModelSetting
    {
        public int Id { get; set; }
        public String DisplayName { get; set; }
        public string Value { get; set; }
    }
}
