/*
 * Fetches books and their parts, index and details from a remote book service, and posts reader
 * actions such as downloads, views, reads, favorites, reports, comments and bookmarks. Almost
 * every request goes through the shared HttpServiceQuranwindosBooks singleton, with paths built by
 * concatenating the constant fragments below. List and detail responses pass through FillBook,
 * which copies nested API data into the flat fields of Books. Paged loading reads its filters from
 * a BookCriteriaServiceAPI held by the instance, so changing that object changes every later page
 * request. The POST helpers share one pattern: a missing response or body gives null, otherwise
 * the JSON body becomes a ReturnAPIs.
 */
using System.Net.Http.Headers;
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using CommunityToolkit.Common.Collections;
using MelroBex.Core.Helpers;
using MelroBex.APIs.Models;
using MelroBex.Sqlite.DataModel;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Threading;

namespace MelroBex.APIs.Services
{
    public class BooksServiceAPI : IIncrementalSource<Books>
    {
        private Dictionary<string, object> responseCache;
        /// <summary>
        /// Path and query fragments joined into request URLs; each query key already carries its
        /// trailing "=", so the value is appended directly after it.
        /// </summary>
        private const string _apiBooksService = "books/";
        private const string _apiStoreService = "store/";
        private const string _apiPagesService = "/pages/";
        private const string _apiIndexService = "/index/";
        private const string _apiPartService = "/part/";
        private const string _apiAnd = "&";
        private const string _apiQMark = "?";
        private const string _apiPage = "page=";
        private const string _apiLimit = "limit=";
        private const string _apiWithBooksHavingDocs = "with_books_having_docs=";
        private const string _apiSortField = "sort_field=";
        private const string _apiSortDirection = "sort_direction=";
        private const string _apiNotIDs = "not_ids=";
        private const string _apiCategories = "categories=";
        private const string _apiAuthors = "authors=";
        private const string _apiQ = "q=";
        private const string _apiType = "type=";
        private const string _apiLang = "lang=";
        private const string _apiIsActive = "is_active=";
        private const string _apiLastUpdate = "last_update=";
        private const string _apiTitle = "title=";

        /// <summary>
        /// Each access returns the same process-wide instance, so all BooksServiceAPI objects share
        /// one HTTP service for their GET and POST calls.
        /// </summary>
        public HttpServiceQuranwindosBooks HttpService
        {
            get { return Singleton<HttpServiceQuranwindosBooks>.Instance; }
        }
        /// <summary>
        /// Used only by the constructor that sets BaseAddress and by GetBooksAuthorsAsync; the
        /// other requests go through HttpService.
        /// </summary>
        HttpClient client = new HttpClient();
        /// <summary>
        /// Default criteria read by GetPagedItemsAsync on every page request; replace it through
        /// the constructor that takes a BookCriteriaServiceAPI.
        /// </summary>
        BookCriteriaServiceAPI _BookCriteriaServiceAPI = new BookCriteriaServiceAPI();

        public BooksServiceAPI(string defaultBaseUrl = "")
        {
            if (!string.IsNullOrEmpty(defaultBaseUrl))
            {
                client.BaseAddress = new Uri(defaultBaseUrl + "/");
            }
            responseCache = new Dictionary<string, object>();
        }

        public BooksServiceAPI()
        {
        }

        public BooksServiceAPI(BookCriteriaServiceAPI bookCriteriaServiceAPI)
        {
            // Lets a caller share a criteria object so that later edits to its filters apply to
            // the pages loaded afterwards.
            _BookCriteriaServiceAPI = bookCriteriaServiceAPI;
        }

        /*IIncrementalSource Implementation*/

        public async Task<IEnumerable<Books>> GetPagedItemsAsync(
         int pageIndex, int pageSize, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The incremental loader supplies a zero-based pageIndex, and the server takes
            // one-based pages, so index 0 with size 20 requests "books/?page=1&limit=20". In the
            // sort-field chain the first true flag wins, in the order created, title, updated,
            // published. A filter that is null or empty adds no parameter at all.
            BooksModelAPI bookList = null;
            var list = await HttpService.GetAsync<BooksModelAPI>(
              $"{_apiBooksService}{_apiQMark}{_apiPage}{pageIndex + 1}{_apiAnd}{_apiLimit}{pageSize}"
              + (_BookCriteriaServiceAPI.isSortByCreatedAt ? "&sort_field=" + _BookCriteriaServiceAPI.SortByCreatedAt.Value
              : _BookCriteriaServiceAPI.isSortByTitle ? "&sort_field=" + _BookCriteriaServiceAPI.SortByTitle.Value
              : _BookCriteriaServiceAPI.isSortByUpdatedAt ? "&sort_field=" + _BookCriteriaServiceAPI.SortByUpdatedAt.Value
              : _BookCriteriaServiceAPI.isSortByPublishedAt ? "&sort_field=" + _BookCriteriaServiceAPI.SortByPublishedAt.Value : "")
              + (_BookCriteriaServiceAPI.isSortTypeASC ? "&sort_direction=" + _BookCriteriaServiceAPI.SortTypeASC.Value
              : _BookCriteriaServiceAPI.isSortTypeDESC ? "&sort_direction=" + _BookCriteriaServiceAPI.SortTypeDESC.Value : "")
              + (!string.IsNullOrEmpty(_BookCriteriaServiceAPI.not_ids) ? "&not_ids=" + _BookCriteriaServiceAPI.not_ids : "")
              + (!string.IsNullOrEmpty(_BookCriteriaServiceAPI.categories) ? "&categories=" + _BookCriteriaServiceAPI.categories : "")
              + (!string.IsNullOrEmpty(_BookCriteriaServiceAPI.authors) ? "&authors=" + _BookCriteriaServiceAPI.authors : "")
              + (!string.IsNullOrEmpty(_BookCriteriaServiceAPI.title) ? "&title=" + _BookCriteriaServiceAPI.title : "")
              + (!string.IsNullOrEmpty(_BookCriteriaServiceAPI.type) ? "&type=" + _BookCriteriaServiceAPI.type : "")
              + (_BookCriteriaServiceAPI.isSortTypeASC ? "&sort_direction=" + _BookCriteriaServiceAPI.SortTypeASC.Value
                : _BookCriteriaServiceAPI.isSortTypeDESC ? "&sort_direction=" + _BookCriteriaServiceAPI.SortTypeDESC.Value : "")
              + (!string.IsNullOrEmpty(_BookCriteriaServiceAPI.q) ? "&q=" + _BookCriteriaServiceAPI.q : "")
              + (!(string.IsNullOrEmpty(_BookCriteriaServiceAPI.last_update)) ? "&last_update=" + _BookCriteriaServiceAPI.last_update : "")
              + (!string.IsNullOrEmpty(_BookCriteriaServiceAPI.lang) ? "&lang=" + _BookCriteriaServiceAPI.lang : ""), false);

            // Each book is normalized by FillBook before it reaches the collection, so bound views
            // see the flat author, category, color and URL fields.
            if (list != null)
            {
                for (var i = 0; i < list.Books.Count; i++)
                {
                    FillBook(list.Books[i]);
                }
                bookList = list;
            }
            // A failed fetch gives an empty sequence rather than null, which the incremental
            // collection can consume directly.
            if (bookList == null)
            {
                return Enumerable.Empty<Books>();
            }
            return bookList.Books;
        }

        /// <summary>
        /// Unlike the paged source, this takes its criteria as an argument and always sends
        /// with_books_having_docs and is_active. The same zero-to-one page shift applies: pageIndex
        /// 2 with limit 10 gives "page=3&amp;limit=10". It returns null, not an empty model, when
        /// the request yields nothing.
        /// </summary>
        public async Task<BooksModelAPI> GetBooksAsync<T>(BookCriteriaServiceAPI _bookCriteriaServiceAPI)
        {
            BooksModelAPI bookList = null;
            var list = await HttpService.GetAsync<BooksModelAPI>(
                $"{_apiBooksService}{_apiQMark}{_apiPage}{_bookCriteriaServiceAPI.pageIndex + 1}{_apiAnd}{_apiLimit}{_bookCriteriaServiceAPI.limit}{_apiAnd}{_apiWithBooksHavingDocs}{_bookCriteriaServiceAPI.with_books_having_docs}{_apiAnd}{_apiIsActive}{_bookCriteriaServiceAPI.is_active}"
                 + (_bookCriteriaServiceAPI.isSortByCreatedAt ? "&sort_field=" + _bookCriteriaServiceAPI.SortByCreatedAt.Value
              : _bookCriteriaServiceAPI.isSortByTitle ? "&sort_field=" + _bookCriteriaServiceAPI.SortByTitle.Value
              : _bookCriteriaServiceAPI.isSortByUpdatedAt ? "&sort_field=" + _bookCriteriaServiceAPI.SortByUpdatedAt.Value
              : _bookCriteriaServiceAPI.isSortByPublishedAt ? "&sort_field=" + _bookCriteriaServiceAPI.SortByPublishedAt.Value : "")
              + (_bookCriteriaServiceAPI.isSortTypeASC ? "&sort_direction=" + _bookCriteriaServiceAPI.SortTypeASC.Value
              : _bookCriteriaServiceAPI.isSortTypeDESC ? "&sort_direction=" + _bookCriteriaServiceAPI.SortTypeDESC.Value : "")
              + (!string.IsNullOrEmpty(_bookCriteriaServiceAPI.not_ids) ? "&not_ids=" + _bookCriteriaServiceAPI.not_ids : "")
              + (!string.IsNullOrEmpty(_bookCriteriaServiceAPI.categories) ? "&categories=" + _bookCriteriaServiceAPI.categories : "")
              + (!string.IsNullOrEmpty(_bookCriteriaServiceAPI.authors) ? "&authors=" + _bookCriteriaServiceAPI.authors : "")
              + (!string.IsNullOrEmpty(_bookCriteriaServiceAPI.title) ? "&title=" + _bookCriteriaServiceAPI.title : "")
              + (!string.IsNullOrEmpty(_bookCriteriaServiceAPI.type) ? "&type=" + _bookCriteriaServiceAPI.type : "")
              + (!string.IsNullOrEmpty(_bookCriteriaServiceAPI.q) ? "&q=" + _bookCriteriaServiceAPI.q : "")
              + (!(string.IsNullOrEmpty(_bookCriteriaServiceAPI.last_update)) ? "&last_update=" + _bookCriteriaServiceAPI.last_update : "")
              + (!string.IsNullOrEmpty(_bookCriteriaServiceAPI.lang) ? "&lang=" + _bookCriteriaServiceAPI.lang : ""), false);

            if (list != null)
            {
                for (var i = 0; i < list.Books.Count; i++)
                {
                    FillBook(list.Books[i]);
                }
                bookList = list;
            }
            return bookList;
        }
        /// <summary>
        /// Requests "books/{id}?with_books_having_docs=1"; the detail response wraps the single
        /// book in its Books property, which is filled and returned, or null when nothing came
        /// back.
        /// </summary>
        public async Task<Books> GetBooksAsync<T>(long id)
        {
            Books bookList = null;
            var list = await HttpService.GetAsync<BookDetailsModelAPI>(
                $"books/{id}{_apiQMark}{_apiWithBooksHavingDocs}{1}", false);

            if (list != null)
            {
                FillBook(list.Books);
                bookList = list.Books;
            }
            return bookList;
        }
        /// <summary>
        /// The body is read and deserialized only when a response object exists; a null response or
        /// a null body both give null to the caller.
        /// </summary>
        public async Task<ReturnAPIs> PostIncreaseDownloadBookAsync<T>(long id, string access_token)
        {
            var list = await HttpService.PostAsync<T>($"books/{id}/download?source=app", access_token);

            if (list == null)
            {
                return null;
            }

            // The body is read by blocking on the task result rather than by awaiting it.
            var content = list.Content.ReadAsStringAsync().Result;

            if (content == null)
            {
                return null;
            }
            else
            {
                return Newtonsoft.Json.JsonConvert.DeserializeObject<ReturnAPIs>(content);
            }
        }
        /// <summary>
        /// Same response handling as PostIncreaseDownloadBookAsync, but the request is sent without
        /// a token.
        /// </summary>
        public async Task<ReturnAPIs> PostDecreaseDownloadBookAsync<T>(long id)
        {
            var list = await HttpService.PostAsync<T>($"books/{id}/undownload?source=app");

            if (list == null)
            {
                return null;
            }

            var content = list.Content.ReadAsStringAsync().Result;

            if (content == null)
            {
                return null;
            }
            else
            {
                return Newtonsoft.Json.JsonConvert.DeserializeObject<ReturnAPIs>(content);
            }
        }
        /// <summary>
        /// Posts a view to "books/{id}/view?source=app" with the token, and handles the response
        /// like the other POST helpers.
        /// </summary>
        public async Task<ReturnAPIs> PostIncreaseViewBookAsync<T>(long id, string token)
        {
            var list = await HttpService.PostAsync<T>($"books/{id}/view?source=app", token);

            if (list == null)
            {
                return null;
            }

            var content = list.Content.ReadAsStringAsync().Result;

            if (content == null)
            {
                return null;
            }
            else
            {
                return Newtonsoft.Json.JsonConvert.DeserializeObject<ReturnAPIs>(content);
            }
        }
        /// <summary>
        /// Marks the book as read for the token's user; the result is null when there is no
        /// response or no body.
        /// </summary>
        public async Task<ReturnAPIs> PostReadBookAsync<T>(long book_id, string token)
        {
            var list = await HttpService.PostAsync<T>($"books/{book_id}/read?source=app", token);

            if (list == null)
            {
                return null;
            }

            var content = list.Content.ReadAsStringAsync().Result;

            if (content == null)
            {
                return null;
            }
            else
            {
                return Newtonsoft.Json.JsonConvert.DeserializeObject<ReturnAPIs>(content);
            }
        }
        /// <summary>
        /// Reverses PostReadBookAsync with a POST to "books/{id}/unread"; the result handling is
        /// the same.
        /// </summary>
        public async Task<ReturnAPIs> PostUnReadBookAsync<T>(long book_id, string token)
        {
            var list = await HttpService.PostAsync<T>($"books/{book_id}/unread", token);

            if (list == null)
            {
                return null;
            }

            var content = list.Content.ReadAsStringAsync().Result;

            if (content == null)
            {
                return null;
            }
            else
            {
                return Newtonsoft.Json.JsonConvert.DeserializeObject<ReturnAPIs>(content);
            }
        }
        /// <summary>
        /// Gets "books/{id}" with the flag set to true and runs FillBook on the result, so details
        /// carry the same derived fields as list entries.
        /// </summary>
        public async Task<Books> GetBookDetailsAsync<T>(string bookID)
        {
            Books bookDetails = null;
            var bookResult = await HttpService.GetAsync<Books>(_apiBooksService + bookID, true);
            if (bookResult != null)
            {
                FillBook(bookResult);
                bookDetails = bookResult;
            }
            return bookDetails;
        }

        /// <summary>
        /// Sends the same "books/{id}/index/" request as GetBookIndexsAsync and returns the result
        /// unchanged, or null.
        /// </summary>
        public async Task<Books_Index> GetBookTitlesAsync<T>(string bookID)
        {
            Books_Index bookTitles = null;
            var booktitlesResult = await HttpService.GetAsync<Books_Index>(_apiBooksService + bookID + _apiIndexService, true);
            if (booktitlesResult != null)
            {
                bookTitles = booktitlesResult;
            }
            return bookTitles;
        }

        /// <summary>
        /// Gets every part of a book from "books/{id}/part/"; no FillBook step applies to parts.
        /// </summary>
        public async Task<Books_Part> GetBookPartsAsync<T>(string bookID)
        {
            Books_Part bookParts = null;
            var bookPartsResult = await HttpService.GetAsync<Books_Part>(_apiBooksService + bookID + _apiPartService, true);
            if (bookPartsResult != null)
            {
                bookParts = bookPartsResult;
            }
            return bookParts;
        }

        /// <summary>
        /// Appends partID straight after "/part/", giving "books/{id}/part/{partID}".
        /// </summary>
        public async Task<Books_Part> GetBookPartByPartIDAsync<T>(string bookID, string partID)
        {
            Books_Part bookParts = null;
            var bookPartsResult = await HttpService.GetAsync<Books_Part>(_apiBooksService + bookID + _apiPartService + partID, true);
            if (bookPartsResult != null)
            {
                bookParts = bookPartsResult;
            }
            return bookParts;
        }

        /// <summary>
        /// Index entries are returned as received, with null when the request yields nothing.
        /// </summary>
        public async Task<Books_Index> GetBookIndexsAsync<T>(string bookID)
        {
            Books_Index bookTitle = null;
            var bookTitleResult = await HttpService.GetAsync<Books_Index>(_apiBooksService + bookID + _apiIndexService, true);
            if (bookTitleResult != null)
            {
                bookTitle = bookTitleResult;
            }
            return bookTitle;
        }

        /// <summary>
        /// Returns the raw HttpResponseMessage, so the caller must read the status and body itself.
        /// </summary>
        public async Task<HttpResponseMessage> PostBookFavoriteAsync<T>(string bookID, string AccessToken)
        {
            var favoriteResult = await HttpService.PostAsync<string>(_apiBooksService + bookID + "/favorite", AccessToken);
            if (favoriteResult == null)
            {
                return null;
            }
            else
            {
                return favoriteResult;
            }
        }


        /// <summary>
        /// Bypasses HttpService and uses this instance's own client with an absolute URL, which
        /// makes BaseAddress irrelevant here. The body is deserialized into whatever T the caller
        /// names.
        /// </summary>
        public async Task<T> GetBooksAuthorsAsync<T>()
        {
            // DefaultRequestHeaders persist on the client between calls, and Add would append a
            // second value to an existing header, so the header is added only on the first call.
            if (!client.DefaultRequestHeaders.Contains("API-KEY"))
                client.DefaultRequestHeaders.Add("API-KEY", "YOUR_API_KEY");
            var usernamePassword = "YOUR_USERNAME:YOUR_PASSWORD";
            // Basic authentication sends the UTF-8 bytes of "username:password" as Base64, and the
            // Authorization header is replaced on every call.
            var base64EncodedCredential = Convert.ToBase64String(Encoding.UTF8.GetBytes(usernamePassword));

            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", base64EncodedCredential);
            var Result = client.GetStringAsync("https://backend.library-service.example/api/v2/downloads").Result;

            if (Result == null)
            {
                return default(T);
            }
            else
            {
                return JsonConvert.DeserializeObject<T>(Result);
            }
        }


        /// <summary>
        /// Each text field is escaped with Uri.EscapeDataString, and null becomes an empty string,
        /// so a parameter such as "&amp;email=" is always present even without a value.
        /// </summary>
        public async Task<ReturnAPIs> PostSendBookReportAsync<T>(string bookId, string name, string email, string type, string text, string token)
        {
            var list = await HttpService.PostAsync<T>(
            $"{_apiBooksService}{bookId}{"/report"}{"?name="}{Uri.EscapeDataString(name ?? "")}{"&email="}{Uri.EscapeDataString(email ?? "")}{"&type="}{Uri.EscapeDataString(type ?? "")}{"&text="}{Uri.EscapeDataString(text ?? "")}");

            if (list == null)
            {
                return null;
            }

            var content = list.Content.ReadAsStringAsync().Result;

            if (content == null)
            {
                return null;
            }
            else
            {
                return Newtonsoft.Json.JsonConvert.DeserializeObject<ReturnAPIs>(content);
            }

        }
        /// <summary>
        /// Numeric ids are written as they are, while text, comment and color are escaped. Null
        /// strings become empty values, so the query always carries every key.
        /// </summary>
        public async Task<ReturnAPIs> PostCommentAsync<T>(long bookId, long comment_id, long pageId, string text, string comment, string color, long similarity_index, string token)
        {
            var list = await HttpService.PostAsync<string>($"{_apiBooksService}{bookId}{"/comment?page_id="}{pageId}{"&comment_id="}{comment_id}{"&text="}{Uri.EscapeDataString(text ?? "")}{"&comment="}{Uri.EscapeDataString(comment ?? "")}{"&color="}{Uri.EscapeDataString(color ?? "")}{"&similarity_index="}{similarity_index}", token);

            if (list == null)
            {
                return null;
            }

            var content = list.Content.ReadAsStringAsync().Result;

            if (content == null)
            {
                return null;
            }
            else
            {
                return Newtonsoft.Json.JsonConvert.DeserializeObject<ReturnAPIs>(content);
            }
        }
        /// <summary>
        /// Builds
        /// "books/{id}/bookmark?page_id=...&amp;bookmark_id=...&amp;text=...&amp;similarity_index=..."
        /// with only the text escaped, and posts it with the token.
        /// </summary>
        public async Task<ReturnAPIs> PostBookMarkAsync<T>(long bookId, long bookmark_id, long pageId, string text, long similarity_index, string token)
        {
            var list = await HttpService.PostAsync<string>($"{_apiBooksService}{bookId}{"/bookmark?page_id="}{pageId}{"&bookmark_id="}{bookmark_id}{"&text="}{Uri.EscapeDataString(text ?? "")}{"&similarity_index="}{similarity_index}", token);

            if (list == null)
            {
                return null;
            }

            var content = list.Content.ReadAsStringAsync().Result;

            if (content == null)
            {
                return null;
            }
            else
            {
                return Newtonsoft.Json.JsonConvert.DeserializeObject<ReturnAPIs>(content);
            }
        }

        /// <summary>
        /// Mutates the given book in place and returns nothing; every list and detail fetch above
        /// calls it before returning books.
        /// </summary>
        public static void FillBook(Books book)
        {
            // Every freshly fetched book starts with download status 0, whatever value came from
            // the server.
            book.Download_Status = 0;
            // Requires BooksColors to hold at least two entries that are not null; an entry that
            // converts to an empty string falls back to the fixed color.
            book.CaverColor1 = !string.IsNullOrEmpty(book.BooksColors[0].ToString()) ? book.BooksColors[0].ToString() : "#aabbcc";
            book.CaverColor2 = !string.IsNullOrEmpty(book.BooksColors[1].ToString()) ? book.BooksColors[1].ToString() : "#113344";

            if (book.DownloadBookFilesAPI != null)
            {
                if (book.DownloadBookFilesAPI.DownloadBookText != null)
                {
                    book.Text_Url = book.DownloadBookFilesAPI.DownloadBookText.Url_Download_Text;
                    book.Text_Size = book.DownloadBookFilesAPI.DownloadBookText.Size.ToString();

                    // When a text download exists, the PDF link and size come from the first part
                    // only, even when a book has several parts.
                    if (book.Books_Parts != null && book.Books_Parts.Count > 0)
                    {

                        book.PDF_Url = book.Books_Parts[0].Pdf_Url;
                        book.PDF_Size = book.Books_Parts[0].size.ToString();
                    }
                }

                // Fills the PDF fields from the first part when the text block was missing or did
                // not set them, so books without a text download still get a PDF link.
                if (string.IsNullOrEmpty(book.PDF_Url) && book.Books_Parts != null && book.Books_Parts.Count > 0)
                {
                    book.PDF_Url = book.Books_Parts[0].Pdf_Url;
                    book.PDF_Size = book.Books_Parts[0].size.ToString();
                }

                // Books_Meta must not be null here. Entries become "Name:Value" lines joined by
                // CRLF, so meta entries (Year, 2001) and (Pages, 300) give
                // "Year:2001\r\nPages:300".
                if (string.IsNullOrEmpty(book.Description) && book.Books_Meta.Count > 0)
                {
                    foreach (var l in book.Books_Meta)
                    {
                        book.Description = book.Description + (string.IsNullOrEmpty(book.Description) ? "" : "\r\n") + l.Name + ":" + l.Value;
                    }

                }

            }

            // Each pass overwrites the previous one, so only the last author is kept: with authors
            // [A, B], Author_Id and Author_Name come from B.
            if (book.Authors != null)
                for (int i = 0; i < book.Authors.Count; i++)
                {
                    book.Author_Id = book.Authors[i].Id;
                    book.Author_Name = book.Authors[i].Name;
                }

            // As with authors, the last category in the list sets Category_Id and Category_Name.
            if (book.Categories != null)
                for (int i = 0; i < book.Categories.Count; i++)
                {
                    book.Category_Id = book.Categories[i].category_id;
                    book.Category_Name = book.Categories[i].Name;
                }
        }

    }
}
