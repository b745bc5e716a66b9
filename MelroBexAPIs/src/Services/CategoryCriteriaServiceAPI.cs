/*
 * Holds query settings for category requests, which default to 100 items per page starting at page
 * index 0. Its sort properties each return a new instance whose Value holds the string sent to the
 * server.
 */
namespace MelroBex.APIs.Services
{
    public class CategoryCriteriaServiceAPI
    {

        public string id;
        public long limit = 100;
        public long pageIndex = 0;

        public string name;

        public string last_update;
        public string q;

        public string filter;

        public bool isSortByName = false;

        public bool isTranslations = false;

        public bool isSortByBooksCount = false;

        public bool isSortTypeASC = false;
        public bool isSortTypeDESC = false;


        /// <summary>
        /// Private, so instances that carry a Value come only from the sort properties below.
        /// </summary>
        private CategoryCriteriaServiceAPI(string value) { Value = value; }

        public CategoryCriteriaServiceAPI()
        {
        }

        /// <summary>
        /// For the sort instances this is the literal token sent to the server, such as
        /// "books_count" or "DESC".
        /// </summary>
        public string Value { get; set; }

        public CategoryCriteriaServiceAPI SortByName
        {
            // Each read creates a new object, so two reads are never the same reference; compare
            // Value instead.
            get { return new CategoryCriteriaServiceAPI("name"); }
        }
        public CategoryCriteriaServiceAPI SortByBooksCountAt
        {
            get { return new CategoryCriteriaServiceAPI("books_count"); }
        }
        public CategoryCriteriaServiceAPI SortTypeASC
        {
            get { return new CategoryCriteriaServiceAPI("ASC"); }
        }
        public CategoryCriteriaServiceAPI SortTypeDESC
        {
            get { return new CategoryCriteriaServiceAPI("DESC"); }
        }

    }
}
