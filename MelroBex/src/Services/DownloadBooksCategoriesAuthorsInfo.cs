/*
 * Fetches books from the remote book service and mirrors them into the local SQLite book database.
 * FillElasticDataBooks gets either a list by criteria or a single book by id, then passes the
 * books to UpdateBooks and returns those same objects. UpdateBooks keeps only the books whose
 * categories match the requested type. For each kept book it updates, removes or inserts the row
 * together with its book-category links. For books that became inactive or deleted, it also
 * deletes their user comments and their local PDF folder. Changes are staged on a new book context
 * and on the shared user context, then saved together at the end.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using MelroBex.APIs.Models;
using MelroBex.APIs.Services;
using MelroBex.Sqlite.DataModel;
using MelroBex.Sqlite.Engine;
using MelroBex.Sqlite.UserEngine;

namespace MelroBex.Services;

public class DownloadBooksCategoriesAuthorsInfo
{
    private static SqliteDContextService dbBook = new();
    private static SqliteDContextService dbAuthor = new();
    private static SqliteDContextService dbCategory = new();
    private static SqliteDContextServiceUser dbUser = new();
    private static List<Books> BookList = new();
    private static List<author> AuthorList = new();
    private static List<category> CategoryList = new();

    /// <summary>
    /// With isList true, the criteria select a list of books. Otherwise bookCriteria.id is parsed
    /// as a number and the single book returned is wrapped in a one-item list. A null criteria, a
    /// null service result or any exception gives null, including a failed save rethrown by
    /// UpdateBooks.
    /// </summary>
    public static List<Books> FillElasticDataBooks(BookCriteriaServiceAPI bookCriteria, bool? isList = true, int type = 3)
    {
        try
        {
            if (bookCriteria != null)
            {
                BooksModelAPI bookModel = new BooksModelAPI();

                if (isList == true)
                {
                    // .Result blocks until the service call finishes.
                    bookModel = new BooksServiceAPI().GetBooksAsync<Books>(bookCriteria).Result;
                }
                else
                {
                    // long.Parse throws on a non-numeric id, and the catch below turns that into a
                    // null result.
                    var book = new BooksServiceAPI().GetBooksAsync<Books>(long.Parse(bookCriteria.id)).Result;
                    bookModel = new()
                    {
                        Books = new List<Books>() { book }
                    };
                }
                if(bookModel is null)
                {
                    return null;
                }
               
                // UpdateBooks changes these same objects, so each book that matched the type comes
                // back with its type set and its URLs encrypted.
                UpdateBooks(bookModel.Books, type);

                return bookModel.Books;

            }

            return null;
        }
        catch
        {

        }

        return null;
    }

    /// <summary>
    /// Stages changes for every API book that matches the type, then saves both contexts once after
    /// the loop.
    /// </summary>
    public static void UpdateBooks(List<Books> books, int type)
    {
        // A new context per call limits the change tracker to this call's entities; the user
        // context stays shared across calls.
        dbBook = new();
        DbSet<Books> Books = dbBook.Books;
        // The local category table is loaded once, so links are made only to categories that exist
        // here.
        var categories = dbBook.category.ToList();

        var categoriesDictionary = new List<books_category>();
        var booksDictionary = new List<Books>();

        foreach (var bookApi in books)
        {
            // Type 3 needs category 3, type 1 needs category 304 without 306, and type 2 needs
            // 306. For example, a book in 304 and 306 but not 3 is kept only for type 2. Books
            // that do not match are left untouched in the database.
            bool book_type_is_work = false;

            if (bookApi.Categories.Where(x => x.category_id == 3).Count() > 0 && type == 3)
            {
                book_type_is_work = true;
            }

            if (bookApi.Categories.Where(x => x.category_id == 304).Count() > 0)
            {
                if (bookApi.Categories.Where(x => x.category_id == 306).Count() == 0 && type == 1)
                {
                    book_type_is_work = true;
                }
            }

            if (bookApi.Categories.Where(x => x.category_id == 306).Count() > 0 && type == 2) // 2 is type hadith
            {
                book_type_is_work = true;
            }

            if (book_type_is_work)
            {
                if (bookApi == null) { return; }
                // The stored row is looked up by id. A hit is updated or purged, and a miss may be
                // inserted.
                Books books_data = Books.Where(x => x.books_id == bookApi.books_id).FirstOrDefault();

                if (bookApi.Services != null)
                {
                    var service = bookApi.Services.Where(x => x.ToLower() == "tafseer").ToList();
                    bookApi.IsLink_Moshaf = service.Count > 0 ? 1 : 0;
                }
                else
                {
                    bookApi.IsLink_Moshaf = 0;
                }

                if (books_data != null)
                {
                    books_data.IsLink_Moshaf = bookApi.IsLink_Moshaf;
                    books_data.Authors = bookApi.Authors;
                    books_data.Author_Id = bookApi.Author_Id;
                    books_data.Author_Name = bookApi.Author_Name;
                    books_data.BooksColors = bookApi.BooksColors;
                    books_data.Books_Meta = bookApi.Books_Meta;
                    books_data.Books_Pages = bookApi.Books_Pages;
                    books_data.Categories = bookApi.Categories;
                    books_data.Category_Id = bookApi.Category_Id;
                    books_data.Category_Name = bookApi.Category_Name;
                    books_data.CaverColor1 = bookApi.CaverColor1;
                    books_data.CaverColor2 = bookApi.CaverColor2;
                    books_data.Created_At = bookApi.Created_At;
                    books_data.Description = bookApi.Description;
                    books_data.DownloadBookFilesAPI = bookApi.DownloadBookFilesAPI;
                    books_data.Downloads = bookApi.Downloads;
                    books_data.Featured = bookApi.Featured;
                    books_data.Image_Url = bookApi.Image_Url;
                    books_data.Info = bookApi.Info;
                    books_data.Lang = bookApi.Lang;
                    books_data.Pages_Count = bookApi.Pages_Count;
                    books_data.PDF_Size = bookApi.PDF_Size;
                    // URLs are encrypted before storing, and the encrypted value is also written
                    // back onto bookApi.
                    books_data.PDF_Url = bookApi.PDF_Url = EncryptService.EncryptStringAES(bookApi.PDF_Url, EncryptService.PassEncrypt);
                    books_data.Print_Status = bookApi.Print_Status;
                    books_data.Parts_Count = bookApi.Parts_Count;
                    books_data.Published_At = bookApi.Published_At;
                    books_data.Readers_Choice = bookApi.Readers_Choice;
                    books_data.Reads = bookApi.Reads;
                    books_data.Source = bookApi.Source;
                    books_data.Text_Size = bookApi.Text_Size;
                    books_data.Text_Url = bookApi.Text_Url = EncryptService.EncryptStringAES(bookApi.Text_Url, EncryptService.PassEncrypt);
                    books_data.Title = bookApi.Title;
                    books_data.Type = bookApi.Type = type;
                    books_data.Updated_At = bookApi.Updated_At;
                    books_data.Views = bookApi.Views;
                    books_data.publisher = bookApi.publisher;
                    books_data.reviewer = bookApi.reviewer;
                    books_data.country = bookApi.country;
                    books_data.print = bookApi.print;

                    // An inactive or deleted book is purged: its user comments, its PDF folder
                    // under the base directory, its category links and the row itself.
                    if (bookApi.Is_Active == 0 || bookApi.Is_Deleted == 1)
                    {
                        // remove reviews
                        foreach (user_comments user_comment in dbUser.user_comments.Where(x => x.book_id == bookApi.books_id).ToList())
                        {
                            dbUser.user_comments.Remove(user_comment);
                        }

                        //remove pdf
                        if (System.IO.Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "/pdf/" + bookApi.books_id))
                        {
                            try
                            {
                                // The delete is recursive and any error is ignored, so the
                                // database purge still goes ahead.
                                System.IO.Directory.Delete(AppDomain.CurrentDomain.BaseDirectory + "/pdf/" + bookApi.books_id, true);
                            }
                            catch { }
                            
                        }
                        // remove categories and remove book
                        var b = dbBook.books_category.Where(x => x.books_id == books_data.books_id).ToList();
                        if(b.Count > 0)
                        {
                            dbBook.RemoveRange(b);
                        }                      
                        dbBook.Remove(books_data);
                    }
                    else
                    {
                        categoriesDictionary = new List<books_category>();
                        // These are the book's current links. The list also collects links added
                        // below, so a category listed twice in the API data is linked only once.
                        categoriesDictionary = dbBook.books_category.Where(x => x.books_id == books_data.books_id).ToList();

                        // add or update book category
                        foreach (var item in books_data.Categories)
                        {
                            var existingCategory = categoriesDictionary.Where(x => x.category_id == item.category_id).ToList();
                            var categoryExist = categories.Where(x => x.category_id == item.category_id).ToList();

                            // A link is added only when the book lacks it and the category exists
                            // locally; unknown categories are dropped.
                            if (existingCategory.Count == 0 && categoryExist.Count > 0)
                            {
                                dbBook.books_category.Add(new books_category()
                                {
                                    books_id = books_data.books_id,
                                    category_id = item.category_id,
                                });

                                categoriesDictionary.Add(new books_category()
                                {
                                    books_id = books_data.books_id,
                                    category_id = item.category_id,
                                });
                            }
                        }

                        //remove book category if not exists
                        foreach (var item in categoriesDictionary)
                        {
                            // Links that the API no longer lists are removed, except category
                            // 10001, which this loop never removes.
                            if (item.category_id != 10001 && books_data.Categories.Where(x => x.category_id == item.category_id).Count() == 0)
                            {
                                dbBook.books_category.Remove(item);
                            }
                        }

                        // add category not work
                        if (categoriesDictionary.Count == 0 && type == 1)
                        {
                            dbBook.books_category.Add(new books_category()
                            {
                                books_id = books_data.books_id,
                                category_id = 10001,
                            });
                        }

                        // Update marks the row as modified, so all the copied fields are written
                        // on save.
                        dbBook.Books.Update(books_data);
                    }
                }
                else
                {
                    // A book not yet stored is inserted only when it is active and not deleted;
                    // otherwise it is skipped.
                    if (bookApi.Is_Active == 1 && bookApi.Is_Deleted == 0)
                    {
                        // The API object itself is added and becomes tracked, so the caller's list
                        // sees the same type and encrypted URLs.
                        books_data = bookApi;
                        books_data.Type = bookApi.Type = type;
                        books_data.PDF_Url = EncryptService.EncryptStringAES(bookApi.PDF_Url, EncryptService.PassEncrypt);
                        books_data.Text_Url = EncryptService.EncryptStringAES(bookApi.Text_Url, EncryptService.PassEncrypt);
                        dbBook.Books.Add(books_data);

                        // add book category
                        foreach (var item in books_data.Categories)
                        {
                            // Only categories present locally get a link.
                            var existingCategory = categories.Where(x => x.category_id == item.category_id).ToList();

                            if (existingCategory.Count > 0)
                            {
                                dbBook.books_category.Add(new books_category()
                                {
                                    books_id = books_data.books_id,
                                    category_id = item.category_id,
                                });
                            }
                        }
                    }
                }
            }
        }

        try
        {
            // Both contexts are saved at the end. A failure in either save is passed on to the
            // caller, and the book changes may be saved while the comment removals are not.
            dbBook.SaveChanges();
            dbUser.SaveChanges();
        }
        catch
        {
            throw;
        }
    }
}
