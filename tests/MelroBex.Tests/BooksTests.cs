using MelroBex.APIs.Services;
using MelroBex.Services;
using MelroBex.Sqlite.DataModel;
using MelroBex.Sqlite.Engine;
using MelroBex.Sqlite.UserEngine;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace MelroBex.Tests;

/// <summary>
/// Jobs 13-18: book download into the user DB, catalogue sync into the main DB, PDF parts, and the
/// user rows of comments and bookmarks. DownloadBookOperation/DownloadPartOperation fetch through
/// methods that touch WPF types, so these tests fetch the same URLs and hand the file on as they do.
/// </summary>
[Collection("api")]
public class BooksTests
{
    private static readonly string Base = AppDomain.CurrentDomain.BaseDirectory;

    // What HttpGetForLargeFile does before AddBook: Temp/{id}.data.zip from the book's data URL.
    private static void FetchDataZip(string url)
    {
        var name = url.Substring(url.LastIndexOf("/") + 1);
        Directory.CreateDirectory(Base + "/Temp");
        File.WriteAllBytes(Base + "/Temp/" + name.Remove(name.LastIndexOf("?")), new HttpClient().GetByteArrayAsync(url).Result);
    }

    private static void RemoveDownloadedBook(long id)
    {
        using var db = new SqliteDContextServiceUser();
        db.books_pages.RemoveRange(db.books_pages.Where(x => x.Books_Id == id));
        db.books_parts.RemoveRange(db.books_parts.Where(x => x.Book_Id == id));
        db.books_indexs.RemoveRange(db.books_indexs.Where(x => x.books_id == id));
        db.User_Books_Settings.RemoveRange(db.User_Books_Settings.Where(x => x.user_setting_name == "Download" && x.user_setting_id == id.ToString()));
        db.SaveChanges();
    }

    [Fact]
    public void TafseerDownload_FillsUserDb_AndTheAyahFindsItsPage()
    {
        var book = new SqliteDContextService().Books.AsNoTracking().Single(x => x.books_id == 500121);
        // The shipped Text_Url names the stand-in server's usual port (a sync rewrites it, see
        // below); this run's server has a port of its own, so the same path is asked of it.
        FetchDataZip(ApiServerFixture.Url + "/files/books/500121.data.zip?v=1");
        try
        {
            DownloadBookOperation.AddBook("500121", book).Wait();

            using var db = new SqliteDContextServiceUser();
            // TafseerOpenUC.GetPageList: the book's pages whose range starts at the current ayah.
            var page = db.books_pages.Single(x => x.Books_Id == 500121 && x.surah_id == 1 && x.ayah_from_id == 1);
            Assert.Equal(("تفسير الفاتحة ١-٣", "<p>تفسير الفاتحة ١-٣</p>", 3L, "True"), (page.Content, page.Content_Html, page.ayah_to_id, page.is_range));
            Assert.Equal(2, db.books_pages.Count(x => x.Books_Id == 500121));
            Assert.Equal("500121-1", db.books_parts.Single(x => x.Book_Id == 500121).Name);
            // Both index levels are stored flat; BookOpenUC rebuilds the tree from parent/title_level.
            Assert.Equal([(1L, 0L), (2L, 1L)], db.books_indexs.Where(x => x.books_id == 500121).OrderBy(x => x.id).Select(x => new { x.id, x.parent }).AsEnumerable().Select(x => (x.id, x.parent)));
            Assert.True(db.User_Books_Settings.Any(x => x.user_setting_name == "Download" && x.user_setting_id == "500121"));
            Assert.Equal(1, book.IsLink_Moshaf);
            // The temporary files are cleared once the pages are stored.
            Assert.False(File.Exists(Base + "/Temp/500121.data.zip") || File.Exists(Base + "/Temp/500121.data.json"));
        }
        finally
        {
            RemoveDownloadedBook(500121);
        }
    }

    [Fact]
    public void CatalogueSync_StoresSciencesBooks_WithEncryptedUrls_InTheirList()
    {
        var kept = new SqliteDContextService().Books.AsNoTracking().Single(x => x.books_id == 600001);
        try
        {
            // UpdateAppUC "Aloum": category 3, type 3, full update, books without documents too.
            var synced = DownloadBooksCategoriesAuthorsInfo.FillElasticDataBooks(new BookCriteriaServiceAPI
            {
                isSortTypeASC = true, limit = 100, pageIndex = 0, isSortByUpdatedAt = true, isSortTypeDESC = true,
                last_update = null, categories = "3", is_active = "1", with_books_having_docs = 0, lang = string.Empty
            }, true, 3);
            Assert.Equal([600001L, 600002L, 600003L], synced.Select(b => b.books_id).Order());

            using var db = new SqliteDContextService();
            var added = db.Books.Single(x => x.books_id == 600002);
            Assert.Equal((3, "أسباب النزول"), (added.Type, added.Title));
            // The URLs are stored encrypted, as EncryptService writes them, not as plain text.
            Assert.DoesNotContain("/files/", added.Text_Url);
            Assert.DoesNotContain("/files/", added.PDF_Url);
            // A book without files keeps no URL.
            Assert.Null(db.Books.Single(x => x.books_id == 600003).Text_Url);

            // ListAlomQuranUC.LoadBooksSqlite: type 3 books joined with their category links.
            var listed = db.Books.Join(db.catagory_AlomQuran, b => b.books_id, c => c.book_Id, (b, c) => new { b, c })
                .Where(x => x.b.Type == 3).Select(x => x.b.books_id).ToList();
            Assert.Equal([600001L, 600002L, 600003L], listed.Order());
        }
        finally
        {
            using var db = new SqliteDContextService();
            db.books_category.RemoveRange(db.books_category.Where(x => x.books_id == 600002 || x.books_id == 600003));
            db.Books.RemoveRange(db.Books.Where(x => x.books_id == 600002 || x.books_id == 600003));
            db.Books.Update(kept);
            db.SaveChanges();
        }
    }

    [Fact]
    public void Sync_StoresOnlyTheAskedType_AndDropsABookTurnedInactive_WithItsComments()
    {
        // A translation: tafseer category 304 with translation category 306.
        Books Api(long active) => new() { books_id = 700001, Title = "Translation", Is_Active = active, Categories = [new category { category_id = 304 }, new category { category_id = 306 }] };
        try
        {
            DownloadBooksCategoriesAuthorsInfo.UpdateBooks([Api(1)], 1);
            Assert.False(new SqliteDContextService().Books.Any(x => x.books_id == 700001));

            DownloadBooksCategoriesAuthorsInfo.UpdateBooks([Api(1)], 2);
            using (var db = new SqliteDContextService())
            {
                Assert.Equal(2, db.Books.Single(x => x.books_id == 700001).Type);
                Assert.Equal([304L, 306L], db.books_category.Where(x => x.books_id == 700001).Select(x => x.category_id).Order());
            }
            using (var user = new SqliteDContextServiceUser())
            {
                user.user_comments.Add(new user_comments { user_comments_id = 700001, book_id = 700001, comment = "x" });
                user.SaveChanges();
            }

            DownloadBooksCategoriesAuthorsInfo.UpdateBooks([Api(0)], 2);
            Assert.False(new SqliteDContextService().Books.Any(x => x.books_id == 700001));
            Assert.False(new SqliteDContextService().books_category.Any(x => x.books_id == 700001));
            Assert.False(new SqliteDContextServiceUser().user_comments.Any(x => x.book_id == 700001));

            // One book asked by an id the server does not know: the sync gives up quietly.
            Assert.Null(DownloadBooksCategoriesAuthorsInfo.FillElasticDataBooks(new BookCriteriaServiceAPI { id = "999" }, false, 3));
        }
        finally
        {
            using var db = new SqliteDContextService();
            db.books_category.RemoveRange(db.books_category.Where(x => x.books_id == 700001));
            db.Books.RemoveRange(db.Books.Where(x => x.books_id == 700001));
            db.SaveChanges();
            using var user = new SqliteDContextServiceUser();
            user.user_comments.RemoveRange(user.user_comments.Where(x => x.book_id == 700001));
            user.SaveChanges();
        }
    }

    [Fact]
    public void PdfPart_SavedUnderItsLinkName_IsFoundAsDownloaded()
    {
        var part = new BooksServiceAPI().GetBookPartByPartIDAsync<Books>("600001", "6000011").Result;
        var folder = Base + "pdf/600001";
        Assert.False(DownloadPartService.IsPdfFileDownload(600001, DownloadService.GetFileNameFromLink(part.Pdf_Url)));
        // DownloadPartOperation moves the fetched part to pdf/{book}/{file name of the link, no query}.
        Directory.CreateDirectory(folder);
        File.WriteAllBytes(folder + "/" + DownloadService.GetFileNameFromLink(part.Pdf_Url), new HttpClient().GetByteArrayAsync(part.Pdf_Url).Result);
        try
        {
            Assert.Equal("part.pdf", DownloadService.GetFileNameFromLink(part.Pdf_Url));
            Assert.True(DownloadPartService.IsPdfFileDownload(600001, "part.pdf"));
            Assert.True(DownloadService.IsPDFFileDownloaded(new Books { books_id = 600001 }));
            Assert.StartsWith("%PDF", File.ReadAllText(folder + "/part.pdf"));
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }
}
