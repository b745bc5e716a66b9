/*
 * Describes a book as it arrives in API JSON and as it is kept locally. JsonProperty attributes
 * bind JSON keys, JsonIgnore members are never read from or written to JSON and must be set by
 * code, and NotMapped members hold nested JSON data (pages, parts, index, authors, categories,
 * files) or user data that lives only in memory. The constructor creates five of the lists, while
 * Services, Books_Meta, Categories, Authors, BooksColors, UserBookMarkList and
 * DownloadBookFilesAPI stay null until assigned or deserialized. DownloadBookFilesAPI and its two
 * small classes model the nested "files" object, with one text download and one PDF download.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace MelroBex.Sqlite.DataModel
{
    public class Books
    {
        /// <summary>
        /// Starts these five collections empty so pages, parts, index entries, text colours and
        /// comments can be added without a null check.
        /// </summary>
        public Books()
        {
            this.Books_Pages = new List<Books_Pages>();
            Books_Parts = new List<Books_Part>();
            Books_Indexs = new List<Books_Index>();
            UserColorTextList = new List<user_text_colors>();
            UserCommentList = new List<user_comments>();
        }

        /// <summary>
        /// The JSON "id" key lands here, not in a property named Id.
        /// </summary>
        [JsonProperty("id")]
        public long books_id { get; set; }

        [JsonProperty("type")]
        public int Type { get; set; }

        [JsonProperty("lang")]
        public string Lang { get; set; }

        [JsonProperty("pages_count")]
        public long? Pages_Count { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("version")]
        public long? Version { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("info")]
        public string Info { get; set; }

        /// <summary>
        /// The two cover colours are excluded from JSON; the JSON "colors" list goes to the
        /// separate BooksColors property.
        /// </summary>
        [JsonIgnore]
        public string CaverColor1 { get; set; }

        [JsonIgnore]
        public string CaverColor2 { get; set; }

        [JsonProperty("reads")]
        public long? Reads { get; set; }

        [JsonProperty("readers_choice")]
        public long? Readers_Choice { get; set; }

        [JsonProperty("featured")]
        public long? Featured { get; set; }

        [JsonProperty("print_status")]
        public long? Print_Status { get; set; }

        [JsonProperty("views")]
        public long? Views { get; set; }

        [JsonProperty("is_favorited")]
        public string Is_Favorited { get; set; }

        [JsonIgnore]
        public long? Downloads { get; set; }

        [JsonProperty("image_url")]
        public string Image_Url { get; set; }

        /// <summary>
        /// Author and category ids and names are excluded from JSON, and a response carries that
        /// data in the nested Authors and Categories lists, so nothing in JSON fills these flat
        /// fields.
        /// </summary>
        [JsonIgnore]
        public long? Author_Id { get; set; }

        [JsonIgnore]
        public long is_free { get; set; }

        [JsonIgnore]
        public string Author_Name { get; set; }

        [JsonIgnore]
        public long? Category_Id { get; set; }

        [JsonIgnore]
        public string Category_Name { get; set; }

        /// <summary>
        /// Download URLs and sizes are kept as strings here, while DownloadBookFilesAPI receives
        /// them from JSON with Size as a long, so copying between the two needs a conversion.
        /// </summary>
        [JsonIgnore]
        public string Text_Url { get; set; }

        [JsonIgnore]
        public string Text_Size { get; set; }

        [JsonIgnore]
        public string PDF_Url { get; set; }

        [JsonIgnore]
        public string PDF_Size { get; set; }

        [JsonProperty("source")]
        public string Source { get; set; }

        [JsonIgnore]
        public long? Download_Status { get; set; }

        [JsonProperty("created_at")]
        public string Created_At { get; set; }

        [JsonProperty("updated_at")]
        public string Updated_At { get; set; }

        [JsonProperty("published_at")]
        public string Published_At { get; set; }

        [JsonIgnore]
        public long? Open_At { get; set; }

        [JsonIgnore]
        public long? Bookmark_Page_Id { get; set; }

        [JsonProperty("parts_count")]
        public int Parts_Count { get; set; }

        [JsonIgnore]
        public int IsLink_Moshaf { get; set; }

        /// <summary>
        /// Defaults to 1 when the JSON omits the key; because NotMapped keeps it out of storage, a
        /// record read back from storage starts at 1.
        /// </summary>
        [JsonProperty("is_active")]
        [NotMapped]
        public long Is_Active { get; set; } = 1;

        /// <summary>
        /// Defaults to 0 under the same rules as Is_Active.
        /// </summary>
        [JsonProperty("is_deleted")]
        [NotMapped]
        public long? Is_Deleted { get; set; } = 0;

        [NotMapped]
        [JsonProperty("services")]
        public virtual List<string> Services { get; set; }
        
        [NotMapped]
        [JsonProperty("pages")]
        public virtual List<Books_Pages> Books_Pages { get; set; }

        [NotMapped]
        [JsonProperty("parts")]
        public virtual List<Books_Part> Books_Parts { get; set; }

        [NotMapped]
        [JsonProperty("meta")]
        public virtual IList<Books_Meta> Books_Meta { get; set; }

        [NotMapped]
        [JsonProperty("categories")]
        public virtual List<category> Categories { get; set; }

        [NotMapped]
        [JsonProperty("authors")]
        public virtual List<author> Authors { get; set; }

        [NotMapped]
        [JsonProperty("index")]
        public virtual List<Books_Index> Books_Indexs { get; set; }

        [NotMapped]
        [JsonProperty("colors")]
        public virtual List<string> BooksColors { get; set; }

        /// <summary>
        /// Receives the nested "files" object; its "data" key holds the text download and its "pdf"
        /// key the PDF download.
        /// </summary>
        [NotMapped]
        [JsonProperty("files")]
        public virtual DownloadBookFilesAPI DownloadBookFilesAPI { get; set; }

        /// <summary>
        /// User comments, bookmarks and text colours are in neither JSON nor storage with the book;
        /// they are attached in memory.
        /// </summary>
        [JsonIgnore]
        [NotMapped]
        public virtual List<user_comments> UserCommentList { get; set; }

        [JsonIgnore]
        [NotMapped]
        public virtual List<User_BookMarks> UserBookMarkList { get; set; }

        [JsonIgnore]
        [NotMapped]
        public virtual List<user_text_colors> UserColorTextList { get; set; }

        /// <summary>
        /// These four have no JsonProperty, so Newtonsoft binds them to JSON keys of the same
        /// names; NotMapped keeps them out of storage.
        /// </summary>
        [NotMapped]
        public string publisher { get; set; }
        [NotMapped]
        public string reviewer { get; set; }
        [NotMapped]
        public string country { get; set; }
        [NotMapped]
        public string print { get; set; }
    }
    public class DownloadBookFilesAPI
    {
        [JsonProperty("data")]
        public Download_Book_Text DownloadBookText { get; set; }

        [JsonProperty("pdf")]
        public Download_Book_PDF DownloadBookPDF { get; set; }
    }

    public class Download_Book_Text
    {
        [JsonProperty("url")]
        public string Url_Download_Text { get; set; }

        [JsonProperty("size")]
        public long Size { get; set; }


    }
    public class Download_Book_PDF
    {
        [JsonProperty("url")]
        public string Url_Download_PDF { get; set; }

        [JsonProperty("size")]
        public long Size { get; set; }
    }
}
