using MelroBex.APIs.Services;
using MelroBex.Sqlite.DataModel;
using Xunit;

namespace MelroBex.Tests;

/// <summary>
/// Job 29: 001's public calls against stubs/ApiServer (data in stubs/ApiServer/data).
/// </summary>
[Collection("api")]
public class ApiTests
{
    [Fact]
    public async Task Pages_ParseWithTranslations()
    {
        Assert.Equal("عن البرنامج", (await new AppAboutServiceAPI().GetJsonAppAboutAsync<object>()).AppAbout.title);

        var privacy = (await new AppPrivacyServiceAPI().GetJsonAppPrivacyAsync<object>()).data;
        // Top-level fields hold the Arabic text, and other languages sit under translations.
        Assert.Equal("سياسة الخصوصية", privacy.title);
        Assert.Equal("Privacy policy", privacy.translations.en.title);

        var terms = (await new AppTermsServiceAPI().GetJsonAppTermsAsync<object>()).data;
        Assert.Equal("Terms and conditions", terms.translations.en.title);
        // The top-level content equals the Arabic translation's content, so the untranslated
        // fields carry the Arabic text.
        Assert.Equal(terms.translations.ar.content, terms.content);

        var staticPage = await new AppStaticPageServiceAPI().GetJsonAppStaticPageAsync<object>("UsageAgreement");
        // status is compared as the string "true", not as a bool.
        Assert.Equal("true", staticPage.status);
        Assert.Equal("اتفاقية الاستخدام", staticPage.AppStaticPage.title);
    }

    [Fact]
    public async Task FaqAndQuestionAnswers_ListItems()
    {
        var faq = (await new AppFQsServiceAPI().GetJsonAppFQSAsync<object>()).AppFQSList;
        // The server data holds exactly two FAQ entries, and faq[0] is the first in the order the
        // server sends them.
        Assert.Equal(2, faq.Count);
        Assert.Equal("How do I download a tafseer?", faq[0].translations.en.title);

        var answers = (await new AppQuestionAnswerServiceAPI().GetJsonAppQuestionAnswersAsync<object>()).AppQuestionAnswers;
        // Comparing whole sequences also checks the order in which the answers arrive.
        Assert.Equal(["ما المصحف الافتراضي؟", "كيف أغير القارئ؟"], answers.Select(a => a.title));
    }

    [Fact]
    public async Task Help_SortedByOrder_WithInstructionsAndThreeLanguages()
    {
        var help = (await new AppHelpServiceAPI().GetJsonAppHelpAsync<object>()).AppHelpList;
        // Reading comes before listening because the list is sorted by its order field.
        Assert.Equal(["القراءة", "الاستماع"], help.Select(h => h.title));
        // DateTime equality compares ticks and ignores Kind, so this checks the clock time as
        // parsed, whatever Kind the value gets.
        Assert.Equal(new DateTime(2024, 3, 1, 9, 0, 0), help[0].updated_at);
        Assert.Equal("image", help[0].instructionList[0].media.type);
        // EndsWith is used because the URL's host and port belong to this run's server, whose port
        // is picked when the assembly loads.
        Assert.EndsWith("/files/help/step.png", help[0].instructionList[0].media.url);
        Assert.Equal("Reading", help[0].translations.en.title);
        Assert.Equal("پڑھنا", help[0].translations.ur.title);
    }

    [Fact]
    public async Task NewsAndUpgrades_Parse()
    {
        var news = (await new AppNewsServiceAPI().GetJsonAppNewsAsync<object>()).MainData;
        // The news reply is paged, and current_page 1 is the first page.
        Assert.Equal(1, news.current_page);
        Assert.Equal("New release", news.data[0].translations.en.title);

        // Releases come newest first (published_at DESC). AppReleaseServiceAPI asks the same uri, and
        // HttpService's shared cache then fails to cast, so only the upgrades call (used by 002) is run.
        var upgrades = await new AppUpgradeServiceAPI().GetJsonAppUpgradesAsync<object>();
        // Here code comes back as the string "200", while the contact and book replies below
        // compare code to an int.
        Assert.Equal("200", upgrades.code);
        Assert.Equal(["الإصدار 2.1", "الإصدار 2.0"], upgrades.AppUpgrades.Select(r => r.title));
        Assert.Equal("Book downloads", upgrades.AppUpgrades[0].translations.en.features);
        // As with titles, the top-level features text is the Arabic one.
        Assert.Equal("تنزيل الكتب", upgrades.AppUpgrades[0].features);
    }

    [Fact]
    public async Task ContactMessage_StoredWhenComplete_RefusedWhenAFieldIsEmpty()
    {
        var contact = new AppContactUsServiceAPI();
        // The title and content hold '&' and '#', which would split or cut a query string. The
        // stored-message check below shows they arrive whole.
        var sent = await contact.PostSendMessageAsync<object>("Ali", "ali@example.com", "0500000000", "Tom & Jerry", "Thanks #1", null);
        Assert.Equal(("true", 200), (sent.status, sent.code));

        var refused = await contact.PostSendMessageAsync<object>("Ali", "", "0500000000", "Hello", "Thanks", null);
        // An empty email makes the server refuse: status "false", code 404 and one message in
        // errors.
        Assert.Equal(("false", 404), (refused.status, refused.code));
        Assert.Equal(["The email field is required."], refused.errors);

        var stored = (await contact.GetJsonAppContactUsAsync<object>()).MainData.data;
        // Contains, not a count, so messages stored by other calls do not fail the test.
        Assert.Contains(stored, m => m.title == "Tom & Jerry" && m.content == "Thanks #1");
    }

    [Fact]
    public async Task BookList_FilteredByCategory_Paged()
    {
        // Category 3 has four books; one has no files and one is inactive, so two remain.
        var page2 = await new BooksServiceAPI().GetBooksAsync<Books>(new BookCriteriaServiceAPI { categories = "3", limit = 1, pageIndex = 1 });
        // pageIndex counts from zero, so with limit 1 index 1 is page 2. Two books at one per page
        // give total 2, current page 2 and last page 2.
        Assert.Equal((2, 2, 2), (page2.Meta.Total, page2.Meta.CurrentPage, page2.Meta.LastPage));
        var book = Assert.Single(page2.Books);
        Assert.Equal(600002, book.books_id);
        Assert.Equal("#1b5e20", book.CaverColor1);
        // The book's PDF link carries its id in the query string.
        Assert.EndsWith("/files/pdf/part.pdf?book=600002", book.PDF_Url);

        // The incremental source sends lang=ar by default: of the two tafseer-category books only the Arabic one.
        var paged = await new BooksServiceAPI(new BookCriteriaServiceAPI { categories = "304" }).GetPagedItemsAsync(0, 10);
        // Asks for the first page of ten. Only book 500121 comes back.
        Assert.Equal([500121L], paged.Select(b => b.books_id));
    }

    [Fact]
    public async Task Book_ById_IndexAndPart_UnknownIdGivesNull()
    {
        var api = new BooksServiceAPI();
        // This overload takes a long id, and GetBookDetailsAsync below takes the same id as a
        // string and must give the same title.
        var book = await api.GetBooksAsync<Books>(600001L);
        Assert.Equal("مدخل إلى علوم القرآن", book.Title);
        Assert.Equal(5, book.Books_Pages.Count);
        Assert.Equal("علوم القرآن", book.Categories[0].Name);
        Assert.Contains("600001.data.zip?", book.DownloadBookFilesAPI.DownloadBookText.Url_Download_Text);
        Assert.Equal(book.Title, (await api.GetBookDetailsAsync<Books>("600001")).Title);

        // The index comes back as a root whose Children are the top-level entries, in server
        // order.
        Assert.Equal(["المقدمة", "نزول القرآن"], (await api.GetBookIndexsAsync<Books>("600001")).Children.Select(i => i.title));
        Assert.Equal("600001-1", (await api.GetBookPartByPartIDAsync<Books>("600001", "6000011")).Name);

        // An unknown id gives null from both lookups rather than an exception.
        Assert.Null(await api.GetBooksAsync<Books>(999L));
        Assert.Null(await api.GetBookDetailsAsync<Books>("999"));
    }

    [Fact]
    public async Task BookActions_Counted_ReportNeedsItsFields()
    {
        var api = new BooksServiceAPI();
        var first = await api.PostIncreaseViewBookAsync<string>(500201, null);
        var second = await api.PostIncreaseViewBookAsync<string>(500201, null);
        // Each call adds one to the book's view count and returns the new count as a string in
        // data, so the two calls give "1" then "2".
        Assert.Equal(("true", 200, "1", "2"), (first.status, first.code, first.data, second.data));

        var report = await api.PostSendBookReportAsync<string>("500201", "Ali", "ali@example.com", "1", "", null);
        // The empty text field makes the report fail with status "false" and code 404.
        Assert.Equal(("false", 404), (report.status, report.code));
        // A '#' in the text would otherwise end the query string and drop the text.
        report = await api.PostSendBookReportAsync<string>("500201", "Ali", "ali@example.com", "1", "#3 is wrong", null);
        Assert.Equal(("true", 200), (report.status, report.code));
    }
}
