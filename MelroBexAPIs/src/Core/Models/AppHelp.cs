/*
 * Describes a help page with a title, a description, an update time and a list of instruction
 * steps, each step paired with one media item. Translations repeats the title, description and
 * step list for Arabic, English and Urdu. This lets each language carry its own steps.
 */
using System;
using System.Collections.Generic;

namespace MelroBex.Core.Models
{
    public class AppHelp
    {
        public string title { get; set; }
        public string description { get; set; }
        public DateTime updated_at { get; set; }
        public List<instructions> instructionList { get; set; }
        /// <summary>
        /// Each language entry holds its own instructionList, separate from the top-level one.
        /// </summary>
        public Translations translations { get; set; }

        public class Translations
        {
            public Translation ar { get; set; }
            public Translation en { get; set; }
            public Translation ur { get; set; }
        }

        public class Translation
        {
            public string title { get; set; }
            public string description { get; set; }
            public List<instructions> instructionList { get; set; }
        }

        /// <summary>
        /// One help step; description is HTML.
        /// </summary>
        public class instructions
        {
            public string title { get; set; }
            public string description { get; set; }
            public Media media { get; set; }
        }

        /// <summary>
        /// type is "image" or "video".
        /// </summary>
        public class Media
        {
            public string type { get; set; }
            public string url { get; set; }
        }
    }
}
