/*
 * Carries author search settings as public fields, with paging defaults of page 0 and 30 items,
 * plus bool sort flags. The same class also serves as a sort token. Each sort property builds a
 * new instance through the private constructor, and that instance holds only Value, such as "Name"
 * or "DESC". Nothing in the class links the bool flags to those tokens, so callers must pair them
 * themselves.
 */
namespace MelroBex.APIs.Services
{
    public class AuthorCriteriaServiceAPI
    {
    #region Author Search Parameters

    public string id;
    public long pageIndex = 0;
    public string authors;
    public string sort_field;
    public string q;
    public string filter;
    public string last_update;

    public bool isTranslations;

    public bool isSortByName;
    public bool isSortByCreatedAt;
    public bool isSortByUpdatedAt;
    public bool isSortByDiedAt;
    public bool isSortByBooksCount;
    public bool isSortTypeASC;
    public bool isSortTypeDESC;

    /// <summary>
    /// Page size defaults to 30, so with pageIndex 2 the items would start after 60 others if the
    /// index counts from zero.
    /// </summary>
    public long limit = 30;

    #endregion

    #region Property Value
        public AuthorCriteriaServiceAPI()
        {
        }
        /// <summary>
        /// Only the sort getters call this, so an instance built here keeps every search field at
        /// its default.
        /// </summary>
        private AuthorCriteriaServiceAPI(string value)
        {
            Value = value;
        }
        public string Value { get; set; }
        /// <summary>
        /// Each read returns a new object, so two reads never give the same reference.
        /// </summary>
        public AuthorCriteriaServiceAPI SortByName
        {
            get
            {
                return new AuthorCriteriaServiceAPI("Name");
            }
        }
        public AuthorCriteriaServiceAPI SortByCreatedAt
        {
            get
            {
                return new AuthorCriteriaServiceAPI("Created_At");
            }
        }
        public AuthorCriteriaServiceAPI SortByUpdatedAt
        {
            get
            {
                return new AuthorCriteriaServiceAPI("Updated_At");
            }
        }
        public AuthorCriteriaServiceAPI SortByDiedAt
        {
            get
            {
                return new AuthorCriteriaServiceAPI("Died_At");
            }
        }
        /// <summary>
        /// Field tokens here are capitalised words joined by underscores, e.g. "Books_Count".
        /// </summary>
        public AuthorCriteriaServiceAPI SortByBooksCountAt
        {
            get
            {
                return new AuthorCriteriaServiceAPI("Books_Count");
            }
        }
        /// <summary>
        /// Direction tokens are upper case: "ASC" here and "DESC" below.
        /// </summary>
        public AuthorCriteriaServiceAPI SortTypeASC
        {
            get
            {
                return new AuthorCriteriaServiceAPI("ASC");
            }
        }
        public AuthorCriteriaServiceAPI SortTypeDESC
        {
            get
            {
                return new AuthorCriteriaServiceAPI("DESC");
            }
        }
        #endregion
    }
}
