/*
 * Holds book search settings as public fields and also supplies sort tokens. Defaults are page 0,
 * 30 items, lang "ar", is_active "1" and with_books_having_docs 1. Each sort property returns a
 * new instance from the private constructor with only Value set, such as "title" or "ASC". The
 * bool flags are not tied to those tokens within this class.
 */
namespace MelroBex.APIs.Services
{
    public class BookCriteriaServiceAPI
    {
        #region Book Search Parameters

        public string id;
        public long pageIndex = 0;
        public string not_ids;
        public string categories;
        public string authors;
        public string q;
        public string title;
        public string last_update;
        public string lang = "ar";
        public string type;
        /// <summary>
        /// The defaults differ in type: is_active holds the string "1", while the next field holds
        /// the number 1.
        /// </summary>
        public string is_active = "1";
        public long with_books_having_docs = 1;

        public bool isSortByTitle;
        public bool isSortByCreatedAt;
        public bool isSortByUpdatedAt;
        public bool isSortByPublishedAt;
        public bool isSortTypeASC;
        public bool isSortTypeDESC;
        public long limit = 30;
        #endregion
        #region Property Value

        public BookCriteriaServiceAPI()
        {
        }
        /// <summary>
        /// Only the sort getters call this, so the resulting instance also carries the default
        /// search fields above.
        /// </summary>
        private BookCriteriaServiceAPI(string value)
        {
            Value = value;
        }
        public string Value { get; set; }
        /// <summary>
        /// Field tokens are lower case with underscores, e.g. "created_at", unlike the capitalised
        /// ones in AuthorCriteriaServiceAPI.
        /// </summary>
        public BookCriteriaServiceAPI SortByTitle
        {
            get
            {
                return new BookCriteriaServiceAPI("title");
            }
        }
        public BookCriteriaServiceAPI SortByCreatedAt
        {
            get
            {
                return new BookCriteriaServiceAPI("created_at");
            }
        }
        public BookCriteriaServiceAPI SortByUpdatedAt
        {
            get
            {
                return new BookCriteriaServiceAPI("updated_at");
            }
        }
        public BookCriteriaServiceAPI SortByPublishedAt
        {
            get
            {
                return new BookCriteriaServiceAPI("published_at");
            }
        }
        /// <summary>
        /// Each read builds a new instance, so tokens are compared by Value, not by reference.
        /// </summary>
        public BookCriteriaServiceAPI SortTypeASC
        {
            get
            {
                return new BookCriteriaServiceAPI("ASC");
            }
        }
        public BookCriteriaServiceAPI SortTypeDESC
        {
            get
            {
                return new BookCriteriaServiceAPI("DESC");
            }
        }
        #endregion
    }
}
