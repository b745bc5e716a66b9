/*
 * Exposes the app's display texts as static read-only string properties, each of whose getters
 * passes a fixed key to LocalizedStrings.GetString, which reads that key from one shared
 * ResourceLoader. Nothing is stored here, so every read is a new lookup and returns whatever the
 * loader resolves at that moment. In each getter the key literal matches the property name
 * character for character, but the literal alone decides which resource entry is read. The class
 * holds no state of its own. LocalizedStrings keeps one instance of it and raises a change
 * notification for that instance, so bound views read these properties again.
 */
namespace MelroBex.Strings
{
    /// <summary>
    /// The class has only static getters and no fields, so an instance carries nothing. The one
    /// instance, created by LocalizedStrings through the default parameterless constructor the
    /// language supplies, exists only to be handed out through LocalizedResources.
    /// </summary>
    public class AppResources
    {
        /// <summary>
        /// Reading any property here first triggers type initialization of LocalizedStrings, which
        /// builds the static ResourceLoader and an AppResources instance before GetString runs. If
        /// that initializer throws, this read and every later read on that type throw
        /// TypeInitializationException.
        /// </summary>
        public static string AppDisplayName
        {
            // The property has a getter and no setter, so code cannot assign a text. Changing what
            // a property returns means editing the resource entry under its key.
            get
            {
                // This literal is the resource key. Renaming the property leaves the key as it is.
                // Editing the literal without adding a matching resource entry still compiles, but
                // the lookup then fails to find the intended text.
                return LocalizedStrings.GetString("AppDisplayName");
            }
        }
        /// <summary>
        /// No backing field caches the result. Two reads of this property are two separate calls to
        /// GetString, so nothing here keeps a value that was resolved earlier.
        /// </summary>
        public static string MsgBodyLoadBooks
        {
            get
            {
                return LocalizedStrings.GetString("MsgBodyLoadBooks");
            }
        }
        /// <summary>
        /// Like every getter in this class, this one is static. Callers need no instance, and
        /// reading it through the instance in LocalizedStrings gives the same lookup.
        /// </summary>
        public static string MsgBodyOpenBook
        {
            get
            {
                return LocalizedStrings.GetString("MsgBodyOpenBook");
            }
        }
        /// <summary>
        /// The Remove and Add variants of this key are two separate resource entries. Choosing
        /// which one to show is up to the caller; nothing here switches between them.
        /// </summary>
        public static string ActionTitleRemoveBookFav
        {
            get
            {
                return LocalizedStrings.GetString("ActionTitleRemoveBookFav");
            }
        }
        public static string ActionTitleAddBookFav
        {
            get
            {
                return LocalizedStrings.GetString("ActionTitleAddBookFav");
            }
        }
        /// <summary>
        /// ActionTitle keys share only a prefix. The prefix is plain text inside the key string and
        /// gives the lookup no grouping or fallback.
        /// </summary>
        public static string ActionTitleCloseBook
        {
            get
            {
                return LocalizedStrings.GetString("ActionTitleCloseBook");
            }
        }
        public static string ActionTitleAddBookGroup
        {
            get
            {
                return LocalizedStrings.GetString("ActionTitleAddBookGroup");
            }
        }
        public static string ActionTitleAuthorInfo
        {
            get
            {
                return LocalizedStrings.GetString("ActionTitleAuthorInfo");
            }
        }
        /// <summary>
        /// The Msg fragment inside this key is part of its literal name. Shortening it in the
        /// resources while leaving this literal as it is breaks the lookup.
        /// </summary>
        public static string ActionTitleSendErrorMsg
        {
            get
            {
                return LocalizedStrings.GetString("ActionTitleSendErrorMsg");
            }
        }
        /// <summary>
        /// This key differs from ActionTitleAuthorInfo even though the two share a suffix. Each
        /// resolves its own entry, so editing one text leaves the other unchanged.
        /// </summary>
        public static string AuthorInfo
        {
            get
            {
                return LocalizedStrings.GetString("AuthorInfo");
            }
        }
        public static string DisplayAll
        {
            get
            {
                return LocalizedStrings.GetString("DisplayAll");
            }
        }
        /// <summary>
        /// This key and MoreThanDownloaded further down are distinct entries. Their names overlap,
        /// but the lookup matches the whole literal.
        /// </summary>
        public static string MoreThanDownloadAuthors
        {
            get
            {
                return LocalizedStrings.GetString("MoreThanDownloadAuthors");
            }
        }
        /// <summary>
        /// The key is looked up as written. Neither plural nor singular forms are derived from it;
        /// text for any other form has to sit under its own key.
        /// </summary>
        public static string ChooseBooks
        {
            get
            {
                return LocalizedStrings.GetString("ChooseBooks");
            }
        }
        public static string NewBooks
        {
            get
            {
                return LocalizedStrings.GetString("NewBooks");
            }
        }
        /// <summary>
        /// This key is separate from MoreThanDownloadAuthors above. Changing one of these resource
        /// texts never affects the other.
        /// </summary>
        public static string MoreThanDownloaded
        {
            get
            {
                return LocalizedStrings.GetString("MoreThanDownloaded");
            }
        }
        public static string BookStore
        {
            get
            {
                return LocalizedStrings.GetString("BookStore");
            }
        }
        public static string MyLibrary
        {
            get
            {
                return LocalizedStrings.GetString("MyLibrary");
            }
        }
        public static string Read
        {
            get
            {
                return LocalizedStrings.GetString("Read");
            }
        }
        public static string GeneralSearch
        {
            get
            {
                return LocalizedStrings.GetString("GeneralSearch");
            }
        }
        /// <summary>
        /// Title and body texts sit under separate keys, such as MsgTitleWaiting here and the
        /// MsgBody keys. Each is a separate lookup, and nothing ties a title to a body.
        /// </summary>
        public static string MsgTitleWaiting
        {
            get
            {
                return LocalizedStrings.GetString("MsgTitleWaiting");
            }
        }
        /// <summary>
        /// The MsgBodyConfigure keys differ only in their suffix. Each suffix must appear exactly
        /// as written in the resources for its lookup to match.
        /// </summary>
        public static string MsgBodyConfigureApp
        {
            get
            {
                return LocalizedStrings.GetString("MsgBodyConfigureApp");
            }
        }
        /// <summary>
        /// A single-word key resolves exactly like the longer keys. How long a key is has no effect
        /// on GetString.
        /// </summary>
        public static string Done
        {
            get
            {
                return LocalizedStrings.GetString("Done");
            }
        }
        /// <summary>
        /// This is another MsgBodyConfigure key, and it is independent of the others. Adding or
        /// removing one of them does not change what the rest return.
        /// </summary>
        public static string MsgBodyConfigureResearch
        {
            get
            {
                return LocalizedStrings.GetString("MsgBodyConfigureResearch");
            }
        }
        public static string MsgBodyConfigureJava
        {
            get
            {
                return LocalizedStrings.GetString("MsgBodyConfigureJava");
            }
        }
        public static string MsgBodyConfigureBookInfo
        {
            get
            {
                return LocalizedStrings.GetString("MsgBodyConfigureBookInfo");
            }
        }
        /// <summary>
        /// Login, SignIn and LoginScreen further down are three distinct keys. Each returns its own
        /// entry, even if their texts are alike.
        /// </summary>
        public static string Login
        {
            get
            {
                return LocalizedStrings.GetString("Login");
            }
        }
        public static string Exit
        {
            get
            {
                return LocalizedStrings.GetString("Exit");
            }
        }
        /// <summary>
        /// Setting here and the ToolTipBtnOpenSetting key further down are unrelated lookups. The
        /// shared word in their names does not link them.
        /// </summary>
        public static string Setting
        {
            get
            {
                return LocalizedStrings.GetString("Setting");
            }
        }
        /// <summary>
        /// SignIn resolves independently of Login. Callers pick whichever key they read.
        /// </summary>
        public static string SignIn
        {
            get
            {
                return LocalizedStrings.GetString("SignIn");
            }
        }
        public static string UpdateUserAccount
        {
            get
            {
                return LocalizedStrings.GetString("UpdateUserAccount");
            }
        }
        /// <summary>
        /// This key is looked up on demand like every other key. Reading it performs no save or
        /// other side effect beyond the resource lookup.
        /// </summary>
        public static string SaveResult
        {
            get
            {
                return LocalizedStrings.GetString("SaveResult");
            }
        }
        public static string Select
        {
            get
            {
                return LocalizedStrings.GetString("Select");
            }
        }
        public static string LibraryManagement
        {
            get
            {
                return LocalizedStrings.GetString("LibraryManagement");
            }
        }
        /// <summary>
        /// SelectChooses and Select above are separate keys. The longer name is not built from the
        /// shorter one.
        /// </summary>
        public static string SelectChooses
        {
            get
            {
                return LocalizedStrings.GetString("SelectChooses");
            }
        }
        public static string BookTitle
        {
            get
            {
                return LocalizedStrings.GetString("BookTitle");
            }
        }
        public static string AuthorName
        {
            get
            {
                return LocalizedStrings.GetString("AuthorName");
            }
        }
        /// <summary>
        /// This key and ToolTipCategoryList, SearchByCategories and UpdateCategories further down
        /// are all separate entries. Each needs its own resource text.
        /// </summary>
        public static string CategoryName
        {
            get
            {
                return LocalizedStrings.GetString("CategoryName");
            }
        }        
        /// <summary>
        /// SearchResult, SearchResultKeep and the SearcResult keys below are distinct literals. The
        /// lookup compares whole key strings, so these are four different entries.
        /// </summary>
        public static string SearchResult
        {
            get
            {
                return LocalizedStrings.GetString("SearchResult");
            }
        }
        /// <summary>
        /// DownloadAll, ReDownloadAll and StopDownloadAll near the end of the class are three
        /// independent keys. The shared suffix has no meaning to the lookup.
        /// </summary>
        public static string DownloadAll
        {
            get
            {
                return LocalizedStrings.GetString("DownloadAll");
            }
        }
        public static string PrintStatus
        {
            get
            {
                return LocalizedStrings.GetString("PrintStatus");
            }
        }
        /// <summary>
        /// PdfFile and PDFFile further down are both declared, each with its own literal. A caller
        /// gets whichever key it reads, and editing the resource text for one key leaves the other
        /// unchanged.
        /// </summary>
        public static string PdfFile
        {
            get
            {
                return LocalizedStrings.GetString("PdfFile");
            }
        }
        /// <summary>
        /// AutoNumber and Numbering are separate lookups. Nothing here derives one text from the
        /// other.
        /// </summary>
        public static string AutoNumber
        {
            get
            {
                return LocalizedStrings.GetString("AutoNumber");
            }
        }
        public static string UsersBook
        {
            get
            {
                return LocalizedStrings.GetString("UsersBook");
            }
        }
        public static string BookInfo
        {
            get
            {
                return LocalizedStrings.GetString("BookInfo");
            }
        }
        /// <summary>
        /// The book action keys that follow are each a separate entry. Adding a new action needs
        /// both a new property here and a matching resource entry.
        /// </summary>
        public static string ActionTitleReadBooks
        {
            get
            {
                return LocalizedStrings.GetString("ActionTitleReadBooks");
            }
        }
        public static string ActionTitleDeleteBook
        {
            get
            {
                return LocalizedStrings.GetString("ActionTitleDeleteBook");
            }
        }
        public static string ActionTitleDownloadBook
        {
            get
            {
                return LocalizedStrings.GetString("ActionTitleDownloadBook");
            }
        }
        public static string UpdateBookInfo
        {
            get
            {
                return LocalizedStrings.GetString("UpdateBookInfo");
            }
        }
        /// <summary>
        /// MsgTitleDownloadBooks and the two numbered MsgBodyDownloadBooks keys below are three
        /// separate lookups. The class does not join them into one text.
        /// </summary>
        public static string MsgTitleDownloadBooks
        {
            get
            {
                return LocalizedStrings.GetString("MsgTitleDownloadBooks");
            }
        }
        /// <summary>
        /// This property is declared before MsgBodyDownloadBooks1. Declaration order has no effect
        /// on lookups, and the trailing digit is part of the key, so a key for 2 never falls back
        /// to one for 1.
        /// </summary>
        public static string MsgBodyDownloadBooks2
        {
            get
            {
                return LocalizedStrings.GetString("MsgBodyDownloadBooks2");
            }
        }
        /// <summary>
        /// The digit 1 is part of the literal. Resources need an entry named exactly
        /// MsgBodyDownloadBooks1 for this lookup to match.
        /// </summary>
        public static string MsgBodyDownloadBooks1
        {
            get
            {
                return LocalizedStrings.GetString("MsgBodyDownloadBooks1");
            }
        }
        /// <summary>
        /// The returned text is used as it is. No number is combined with it here, so any joining
        /// with a size value happens in the calling code.
        /// </summary>
        public static string Megabyte
        {
            get
            {
                return LocalizedStrings.GetString("Megabyte");
            }
        }
        public static string AuthorBooks
        {
            get
            {
                return LocalizedStrings.GetString("AuthorBooks");
            }
        }
        /// <summary>
        /// This key extends SearchResult with a suffix, but it is still looked up as a separate
        /// name with no relation to the shorter key.
        /// </summary>
        public static string SearchResultKeep
        {
            get
            {
                return LocalizedStrings.GetString("SearchResultKeep");
            }
        }
        /// <summary>
        /// The literal matches the property spelling exactly. Changing the spelling in only one of
        /// the property, the literal or the resource entry either breaks callers at compile time or
        /// breaks the lookup at run time.
        /// </summary>
        public static string SearcResultChooses
        {
            get
            {
                return LocalizedStrings.GetString("SearcResultChooses");
            }
        }
        /// <summary>
        /// This key shares its spelling pattern with the one above. Both literals and their
        /// resource entries have to stay identical for the lookups to succeed.
        /// </summary>
        public static string SearcResultFilter
        {
            get
            {
                return LocalizedStrings.GetString("SearcResultFilter");
            }
        }
        public static string FilterByBookTypes
        {
            get
            {
                return LocalizedStrings.GetString("FilterByBookTypes");
            }
        }
        /// <summary>
        /// SortBy here and the SortBy-prefixed keys further down are separate entries. The prefix
        /// is not a namespace the loader understands.
        /// </summary>
        public static string SortBy
        {
            get
            {
                return LocalizedStrings.GetString("SortBy");
            }
        }
        /// <summary>
        /// Each single-word type key from here to NonCategory resolves its own entry. No list of
        /// types is built in this class; callers read the keys one at a time.
        /// </summary>
        public static string Magazine
        {
            get
            {
                return LocalizedStrings.GetString("Magazine");
            }
        }
        public static string Script
        {
            get
            {
                return LocalizedStrings.GetString("Script");
            }
        }
        public static string Research
        {
            get
            {
                return LocalizedStrings.GetString("Research");
            }
        }
        public static string ElectronicResearch
        {
            get
            {
                return LocalizedStrings.GetString("ElectronicResearch");
            }
        }
        public static string Voice
        {
            get
            {
                return LocalizedStrings.GetString("Voice");
            }
        }
        /// <summary>
        /// NonCategory is an independent key. It is not derived from the other type keys and is not
        /// a default for them.
        /// </summary>
        public static string NonCategory
        {
            get
            {
                return LocalizedStrings.GetString("NonCategory");
            }
        }
        /// <summary>
        /// DefaultSort and SortByDefualt further down are two different literals, so they point at
        /// two different entries.
        /// </summary>
        public static string DefaultSort
        {
            get
            {
                return LocalizedStrings.GetString("DefaultSort");
            }
        }
        public static string CollectResult
        {
            get
            {
                return LocalizedStrings.GetString("CollectResult");
            }
        }
        /// <summary>
        /// Short generic keys such as Close, Search and Delete resolve exactly like the longer
        /// ones. Their entries must exist under these exact names.
        /// </summary>
        public static string Close
        {
            get
            {
                return LocalizedStrings.GetString("Close");
            }
        }
        public static string Search
        {
            get
            {
                return LocalizedStrings.GetString("Search");
            }
        }
        public static string ActionTitleShareBook
        {
            get
            {
                return LocalizedStrings.GetString("ActionTitleShareBook");
            }
        }
        public static string Author
        {
            get
            {
                return LocalizedStrings.GetString("Author");
            }
        }
        public static string BookParts
        {
            get
            {
                return LocalizedStrings.GetString("BookParts");
            }
        }
        /// <summary>
        /// Numbering and AutoNumber above resolve separately. Changing the text for one never shows
        /// up in the other.
        /// </summary>
        public static string Numbering
        {
            get
            {
                return LocalizedStrings.GetString("Numbering");
            }
        }
        /// <summary>
        /// Available and NonAvailable are two independent keys. This class computes no availability
        /// state and only returns the text stored under each key.
        /// </summary>
        public static string Available
        {
            get
            {
                return LocalizedStrings.GetString("Available");
            }
        }
        public static string NonAvailable
        {
            get
            {
                return LocalizedStrings.GetString("NonAvailable");
            }
        }

        /// <summary>
        /// PDFFile differs from PdfFile only in letter case. Each has its own literal and property,
        /// so callers choose which lookup to perform by choosing the property.
        /// </summary>
        public static string PDFFile
        {
            get
            {
                return LocalizedStrings.GetString("PDFFile");
            }
        }

        /// <summary>
        /// The underscore is part of the key, so the resource entry must be named Died_At exactly.
        /// The similar SortByDiedAt key below is a different entry.
        /// </summary>
        public static string Died_At
        {
            get
            {
                return LocalizedStrings.GetString("Died_At");
            }
        }

        public static string Downloads
        {
            get
            {
                return LocalizedStrings.GetString("Downloads");
            }
        }

        public static string Pages
        {
            get
            {
                return LocalizedStrings.GetString("Pages");
            }
        }

        public static string PublishingDate
        {
            get
            {
                return LocalizedStrings.GetString("PublishingDate");
            }
        }

        /// <summary>
        /// TotalBooks, BookCount and PageTotal further down are separate keys. None of them carries
        /// a number; any count is supplied by the caller.
        /// </summary>
        public static string TotalBooks
        {
            get
            {
                return LocalizedStrings.GetString("TotalBooks");
            }
        }
        public static string TranslatedBy
        {
            get
            {
                return LocalizedStrings.GetString("TranslatedBy");
            }
        }
        public static string UpdatingDate
        {
            get
            {
                return LocalizedStrings.GetString("UpdatingDate");
            }
        }
        public static string Views
        {
            get
            {
                return LocalizedStrings.GetString("Views");
            }
        }
        /// <summary>
        /// SearchInBook, GeneralSearch and AdvansedSearch are separate lookups that share only the
        /// word Search.
        /// </summary>
        public static string SearchInBook
        {
            get
            {
                return LocalizedStrings.GetString("SearchInBook");
            }
        }
        /// <summary>
        /// This key is an ordinary lookup. No search history is kept or read in this class.
        /// </summary>
        public static string PreviousSearch
        {
            get
            {
                return LocalizedStrings.GetString("PreviousSearch");
            }
        }
        public static string Delete
        {
            get
            {
                return LocalizedStrings.GetString("Delete");
            }
        }

        /// <summary>
        /// This key is independent of the BookParts and Part keys. The whole literal has to match
        /// its resource entry.
        /// </summary>
        public static string OtherCopiesBook
        {
            get
            {
                return LocalizedStrings.GetString("OtherCopiesBook");
            }
        }

        public static string TypeView
        {
            get
            {
                return LocalizedStrings.GetString("TypeView");
            }
        }        
        /// <summary>
        /// MsgTitleClear has no MsgBody counterpart declared here. Pairing between titles and
        /// bodies is not enforced, so each key stands alone.
        /// </summary>
        public static string MsgTitleClear
        {
            get
            {
                return LocalizedStrings.GetString("MsgTitleClear");
            }
        }
        /// <summary>
        /// The key literal is kept exactly as spelled. Renaming it in the resources alone breaks
        /// this lookup while the code still compiles.
        /// </summary>
        public static string MsgBodySearchLenth
        {
            get
            {
                return LocalizedStrings.GetString("MsgBodySearchLenth");
            }
        }
        /// <summary>
        /// The MsgTitle and MsgBody pairs for Save, Add, Reguerd and Edit that follow are each two
        /// independent lookups. A missing entry affects only the key it belongs to.
        /// </summary>
        public static string MsgTitleSave
        {
            get
            {
                return LocalizedStrings.GetString("MsgTitleSave");
            }
        }
        public static string MsgBodySave
        {
            get
            {
                return LocalizedStrings.GetString("MsgBodySave");
            }
        }
        public static string MsgTitleAdd
        {
            get
            {
                return LocalizedStrings.GetString("MsgTitleAdd");
            }
        }
        public static string MsgBodyAdd
        {
            get
            {
                return LocalizedStrings.GetString("MsgBodyAdd");
            }
        }
        /// <summary>
        /// The literal matches the property character for character. A resource entry spelled any
        /// other way is not found by this lookup.
        /// </summary>
        public static string MsgTitleReguerd
        {
            get
            {
                return LocalizedStrings.GetString("MsgTitleReguerd");
            }
        }
        public static string MsgBodyReguerd
        {
            get
            {
                return LocalizedStrings.GetString("MsgBodyReguerd");
            }
        }
        public static string MsgTitleEdit
        {
            get
            {
                return LocalizedStrings.GetString("MsgTitleEdit");
            }
        }
        public static string MsgBodyEdit
        {
            get
            {
                return LocalizedStrings.GetString("MsgBodyEdit");
            }
        }
        public static string PageTotal
        {
            get
            {
                return LocalizedStrings.GetString("PageTotal");
            }
        }
        public static string Part
        {
            get
            {
                return LocalizedStrings.GetString("Part");
            }
        }
        /// <summary>
        /// TitleBanar1 to TitleBanar3 are three separate keys whose digit is part of the name. An
        /// extra numbered text would need both a new property here and a new resource entry.
        /// </summary>
        public static string TitleBanar1
        {
            get
            {
                return LocalizedStrings.GetString("TitleBanar1");
            }
        }
        public static string TitleBanar2
        {
            get
            {
                return LocalizedStrings.GetString("TitleBanar2");
            }
        }
        public static string TitleBanar3
        {
            get
            {
                return LocalizedStrings.GetString("TitleBanar3");
            }
        }
        /// <summary>
        /// BookCount and AuthorCount return only stored text. Any count that belongs with them has
        /// to be combined by the code that reads them.
        /// </summary>
        public static string BookCount
        {
            get
            {
                return LocalizedStrings.GetString("BookCount");
            }
        }
        public static string AuthorCount
        {
            get
            {
                return LocalizedStrings.GetString("AuthorCount");
            }
        }
        public static string MainCategories
        {
            get
            {
                return LocalizedStrings.GetString("MainCategories");
            }
        }
        /// <summary>
        /// Comment, CommentText and Comments further down are three distinct entries, even though
        /// their names overlap.
        /// </summary>
        public static string Comment
        {
            get
            {
                return LocalizedStrings.GetString("Comment");
            }
        }
        public static string CommentText
        {
            get
            {
                return LocalizedStrings.GetString("CommentText");
            }
        }
        /// <summary>
        /// Add, Cancel, Save and Edit are general keys separate from the MsgTitle and MsgBody
        /// variants above. Reading one never touches another.
        /// </summary>
        public static string Add
        {
            get
            {
                return LocalizedStrings.GetString("Add");
            }
        }
        public static string Cancel
        {
            get
            {
                return LocalizedStrings.GetString("Cancel");
            }
        }
        /// <summary>
        /// GroupName, AddNewGroup and MyGroups are separate keys from the ToolTip group keys
        /// further down. Each is its own lookup.
        /// </summary>
        public static string GroupName
        {
            get
            {
                return LocalizedStrings.GetString("GroupName");
            }
        }
        public static string Save
        {
            get
            {
                return LocalizedStrings.GetString("Save");
            }
        }
        public static string AddNewGroup
        {
            get
            {
                return LocalizedStrings.GetString("AddNewGroup");
            }
        }
        public static string MyGroups
        {
            get
            {
                return LocalizedStrings.GetString("MyGroups");
            }
        }
        public static string Edit
        {
            get
            {
                return LocalizedStrings.GetString("Edit");
            }
        }        
        /// <summary>
        /// FontsApp and the FontOf keys further down are unrelated entries. The getters apply no
        /// font and only return text.
        /// </summary>
        public static string FontsApp
        {
            get
            {
                return LocalizedStrings.GetString("FontsApp");
            }
        }
        public static string ThemeApp
        {
            get
            {
                return LocalizedStrings.GetString("ThemeApp");
            }
        }
        public static string LanguageApp
        {
            get
            {
                return LocalizedStrings.GetString("LanguageApp");
            }
        }
        /// <summary>
        /// ManageDownload and ToolTipManageDownload are two separate entries. The ToolTip prefix
        /// makes them different keys.
        /// </summary>
        public static string ManageDownload
        {
            get
            {
                return LocalizedStrings.GetString("ManageDownload");
            }
        }
        public static string UpdateApp
        {
            get
            {
                return LocalizedStrings.GetString("UpdateApp");
            }
        }
        public static string ShareApp
        {
            get
            {
                return LocalizedStrings.GetString("ShareApp");
            }
        }       
        /// <summary>
        /// DarkMode and NightMode further down are distinct keys, so each needs its own resource
        /// entry. Reading either switches no theme.
        /// </summary>
        public static string DarkMode
        {
            get
            {
                return LocalizedStrings.GetString("DarkMode");
            }
        }
        public static string UpgradeApp
        {
            get
            {
                return LocalizedStrings.GetString("UpgradeApp");
            }
        }
        public static string AboutApp
        {
            get
            {
                return LocalizedStrings.GetString("AboutApp");
            }
        }
        public static string ContactUs
        {
            get
            {
                return LocalizedStrings.GetString("ContactUs");
            }
        }
        /// <summary>
        /// From here most keys carry a ToolTip prefix. To GetString the prefix is only part of the
        /// key string and is treated like any other name.
        /// </summary>
        public static string ToolTipMainMenu
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipMainMenu");
            }
        }
        public static string ToolTipTabBookStore
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipTabBookStore");
            }
        }
        public static string ToolTipTabMyLibrary
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipTabMyLibrary");
            }
        }
        public static string ToolTipTabRead
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipTabRead");
            }
        }
        public static string ToolTipTabGeneralSearch
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipTabGeneralSearch");
            }
        }
        public static string ToolTipBtnOpenLogin
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipBtnOpenLogin");
            }
        }
        /// <summary>
        /// This key and ToolTipBtnOpenDownloading below differ in one word. Each must exist under
        /// its exact name for its lookup to match.
        /// </summary>
        public static string ToolTipBadgedOpenDownloading
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipBadgedOpenDownloading");
            }
        }
        public static string ToolTipBtnOpenDownloading
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipBtnOpenDownloading");
            }
        }
        public static string ToolTipBtnOpenSetting
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipBtnOpenSetting");
            }
        }       
        /// <summary>
        /// ToolTipResultCancel and ToolTipResultSave are independent keys. Neither is a variant of
        /// the plain Cancel or Save keys.
        /// </summary>
        public static string ToolTipResultCancel
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipResultCancel");
            }
        }
        public static string ToolTipResultSave
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipResultSave");
            }
        }     
        public static string ToolTipBookRange
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipBookRange");
            }
        }
        /// <summary>
        /// The Previous and Next keys are a pair only by name. Each is looked up on its own, and
        /// nothing here enforces that both exist.
        /// </summary>
        public static string ToolTipPreviousBooks
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipPreviousBooks");
            }
        }
        public static string ToolTipNextBooks
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipNextBooks");
            }
        }
        public static string ToolTipActivateSelection
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipActivateSelection");
            }
        }
        public static string ToolTipManageDownload
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipManageDownload");
            }
        }
        public static string ToolTipManageSelection
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipManageSelection");
            }
        }
        /// <summary>
        /// ToolTipDownloadBook is distinct from ActionTitleDownloadBook. Both share a suffix, but
        /// they are different literals.
        /// </summary>
        public static string ToolTipDownloadBook
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipDownloadBook");
            }
        }
        public static string ToolTipBookSize
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipBookSize");
            }
        }
        public static string ToolTipAddRemoveBookFav
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipAddRemoveBookFav");
            }
        }
        public static string ToolTipBookInfo
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipBookInfo");
            }
        }       
        public static string ToolTipBookIndex
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipBookIndex");
            }
        }        
        /// <summary>
        /// The Mushaf-related keys here and near the end of the class are separate lookups. The
        /// shared word does not group them.
        /// </summary>
        public static string ToolTipMushafSura
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipMushafSura");
            }
        }       
        public static string ToolTipUserComment
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipUserComment");
            }
        }        
        public static string ToolTipBookmark
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipBookmark");
            }
        }        
        public static string ToolTipSearchWordStored
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipSearchWordStored");
            }
        }
        public static string ToolTipMushafOpen
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipMushafOpen");
            }
        }
        /// <summary>
        /// The Download and Open variants for PDF tooltips are two keys. Callers pick between them,
        /// and this class holds no file state.
        /// </summary>
        public static string ToolTipPdfDownload
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipPdfDownload");
            }
        }
        public static string ToolTipPdfOpen
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipPdfOpen");
            }
        }
        /// <summary>
        /// The Open and Close full-screen keys are separate entries. Reading either changes no
        /// window state.
        /// </summary>
        public static string ToolTipOpenFullScreen
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipOpenFullScreen");
            }
        }
        public static string ToolTipCloseFullScreen
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipCloseFullScreen");
            }
        }
        public static string ToolTipCloseWindow
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipCloseWindow");
            }
        }
        /// <summary>
        /// ToolTipAddGroup, ToolTipIgnoreAdd and ToolTipAddBookGroup resolve separately, so each
        /// needs its own resource entry.
        /// </summary>
        public static string ToolTipAddGroup
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipAddGroup");
            }
        }
        public static string ToolTipIgnoreAdd
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipIgnoreAdd");
            }
        }
        public static string ToolTipAddBookGroup
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipAddBookGroup");
            }
        }        
        /// <summary>
        /// The ToolTip list keys from here on are independent lookups. None of them builds or reads
        /// a list; each returns only text.
        /// </summary>
        public static string ToolTipLibraryCategories
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipLibraryCategories");
            }
        }
        public static string ToolTipAuthorList
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipAuthorList");
            }
        }
        public static string ToolTipCategoryList
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipCategoryList");
            }
        }
        public static string ToolTipGroupList
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipGroupList");
            }
        }
        public static string ToolTipFavoritList
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipFavoritList");
            }
        }
        public static string ToolTipSearchTitleBooks
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipSearchTitleBooks");
            }
        }
        public static string ToolTipViewBookList
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipViewBookList");
            }
        }
        /// <summary>
        /// The literal is kept exactly as the property is spelled. Changing the spelling in only
        /// one place breaks either callers or the lookup.
        /// </summary>
        public static string ToolTipViewBookThumnail
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipViewBookThumnail");
            }
        }
        public static string ToolTipOpenBook
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipOpenBook");
            }
        }
        /// <summary>
        /// This key is separate from ToolTipAddRemoveBookFav, even though both carry AddRemove in
        /// their names.
        /// </summary>
        public static string ToolTipAddRemoveBookGroup
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipAddRemoveBookGroup");
            }
        }
        public static string ToolTipUpdateBookInfo
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipUpdateBookInfo");
            }
        }
        public static string ToolTipSimilarBooks
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipSimilarBooks");
            }
        }
        public static string ToolTipBookParts
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipBookParts");
            }
        }
        /// <summary>
        /// GroupResultView is looked up like any other key. Grouping of results is not done in this
        /// class.
        /// </summary>
        public static string GroupResultView
        {
            get
            {
                return LocalizedStrings.GetString("GroupResultView");
            }
        }
        /// <summary>
        /// The five SearchHit keys are separate entries. A caller that labels a hit picks the key
        /// itself, because nothing here maps a hit type to a key.
        /// </summary>
        public static string SearchHitCategory
        {
            get
            {
                return LocalizedStrings.GetString("SearchHitCategory");
            }
        }
        public static string SearchHitAuthor
        {
            get
            {
                return LocalizedStrings.GetString("SearchHitAuthor");
            }
        }
        public static string SearchHitBook
        {
            get
            {
                return LocalizedStrings.GetString("SearchHitBook");
            }
        }
        public static string SearchHitGroup
        {
            get
            {
                return LocalizedStrings.GetString("SearchHitGroup");
            }
        }
        public static string SearchHitComment
        {
            get
            {
                return LocalizedStrings.GetString("SearchHitComment");
            }
        }
        /// <summary>
        /// Each selection target has three keys: ActivateSelect, ToolTipActivateSelect and
        /// DeActivateSelect. All three must exist in the resources, because no one of them is
        /// derived from another.
        /// </summary>
        public static string ActivateSelectCategory
        {
            get
            {
                return LocalizedStrings.GetString("ActivateSelectCategory");
            }
        }
        public static string ActivateSelectAuthor
        {
            get
            {
                return LocalizedStrings.GetString("ActivateSelectAuthor");
            }
        }
        public static string ToolTipActivateSelectCategory
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipActivateSelectCategory");
            }
        }
        public static string ToolTipActivateSelectAuthor
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipActivateSelectAuthor");
            }
        }
        /// <summary>
        /// The DeActivate prefix is spelled as shown. The lookup matches that exact case and
        /// spelling in the key string.
        /// </summary>
        public static string DeActivateSelectCategory
        {
            get
            {
                return LocalizedStrings.GetString("DeActivateSelectCategory");
            }
        }
        public static string DeActivateSelectAuthor
        {
            get
            {
                return LocalizedStrings.GetString("DeActivateSelectAuthor");
            }
        }
        /// <summary>
        /// This key starts with TootTip rather than ToolTip. A search for tooltip keys by the
        /// ToolTip prefix misses it, and so does one for TooltTipShowHideAyas below.
        /// </summary>
        public static string TootTipSelectUnSelect
        {
            get
            {
                return LocalizedStrings.GetString("TootTipSelectUnSelect");
            }
        }
        /// <summary>
        /// ToolTipBookSortList, ToolTipCategorySortList and ToolTipAuthorSortList are separate
        /// entries, one per list.
        /// </summary>
        public static string ToolTipBookSortList
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipBookSortList");
            }
        }
        /// <summary>
        /// The SortBy keys from here through SortByDiedAt are independent. Adding a sort option
        /// needs a new property and resource entry; no list of options is kept here.
        /// </summary>
        public static string SortByDefualt
        {
            get
            {
                return LocalizedStrings.GetString("SortByDefualt");
            }
        }
        public static string SortByAlphabetic
        {
            get
            {
                return LocalizedStrings.GetString("SortByAlphabetic");
            }
        }
        public static string SortByCountBook
        {
            get
            {
                return LocalizedStrings.GetString("SortByCountBook");
            }
        }
        public static string SortByUpdateBook
        {
            get
            {
                return LocalizedStrings.GetString("SortByUpdateBook");
            }
        }        
        public static string ToolTipCategorySortList
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipCategorySortList");
            }
        }
        public static string ToolTipAuthorSortList
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipAuthorSortList");
            }
        }
        /// <summary>
        /// SortByDiedAt is a different key from Died_At above. The underscore and the prefix both
        /// make the two literals differ.
        /// </summary>
        public static string SortByDiedAt
        {
            get
            {
                return LocalizedStrings.GetString("SortByDiedAt");
            }
        }
        /// <summary>
        /// ToolTipBookAuthor and ToolTipWindowBookAuthor are two lookups. The Window variant is not
        /// built from the other.
        /// </summary>
        public static string ToolTipBookAuthor
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipBookAuthor");
            }
        }
        public static string ToolTipWindowBookAuthor
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipWindowBookAuthor");
            }
        }
        public static string Book
        {
            get
            {
                return LocalizedStrings.GetString("Book");
            }
        }
        /// <summary>
        /// The literal is spelled as shown and must match its resource entry exactly.
        /// AdvansedSearch is independent of the other search keys.
        /// </summary>
        public static string AdvansedSearch
        {
            get
            {
                return LocalizedStrings.GetString("AdvansedSearch");
            }
        }        
        /// <summary>
        /// BookTitles, BookContents and Comments name separate entries. This class performs no
        /// search of its own.
        /// </summary>
        public static string BookTitles
        {
            get
            {
                return LocalizedStrings.GetString("BookTitles");
            }
        }
        public static string BookContents
        {
            get
            {
                return LocalizedStrings.GetString("BookContents");
            }
        }
        public static string Comments
        {
            get
            {
                return LocalizedStrings.GetString("Comments");
            }
        }
        public static string SearchScope
        {
            get
            {
                return LocalizedStrings.GetString("SearchScope");
            }
        }
        public static string SearchByCategories
        {
            get
            {
                return LocalizedStrings.GetString("SearchByCategories");
            }
        }
        public static string SearchByAuthors
        {
            get
            {
                return LocalizedStrings.GetString("SearchByAuthors");
            }
        }
        public static string SearchByBookTitles
        {
            get
            {
                return LocalizedStrings.GetString("SearchByBookTitles");
            }
        }
        /// <summary>
        /// SearchByAntotherWords and the numbered-word keys after it are separate entries. Their
        /// ordinal words are part of each key.
        /// </summary>
        public static string SearchByAntotherWords
        {
            get
            {
                return LocalizedStrings.GetString("SearchByAntotherWords");
            }
        }
        /// <summary>
        /// The ordinal in SearchBySecondWord through SearchByFifthWord is spelled out inside the
        /// key. A key built from a number such as 2 would not match any of them.
        /// </summary>
        public static string SearchBySecondWord
        {
            get
            {
                return LocalizedStrings.GetString("SearchBySecondWord");
            }
        }
        public static string SearchByThirdWord
        {
            get
            {
                return LocalizedStrings.GetString("SearchByThirdWord");
            }
        }
        public static string SearchByFourthWord
        {
            get
            {
                return LocalizedStrings.GetString("SearchByFourthWord");
            }
        }
        public static string SearchByFifthWord
        {
            get
            {
                return LocalizedStrings.GetString("SearchByFifthWord");
            }
        }
        public static string Reset
        {
            get
            {
                return LocalizedStrings.GetString("Reset");
            }
        }

        /// <summary>
        /// ToolTipMoreItemByScroll is looked up on demand. This class does no scrolling or paging.
        /// </summary>
        public static string ToolTipMoreItemByScroll
        {
            get
            {
                return LocalizedStrings.GetString("ToolTipMoreItemByScroll");
            }
        }
         
        public static string Page
        {
            get
            {
                return LocalizedStrings.GetString("Page");
            }
        }
         
        /// <summary>
        /// This key starts with TooltTip and so falls outside a plain ToolTip prefix search. Its
        /// literal must match its resource entry exactly.
        /// </summary>
        public static string TooltTipShowHideAyas
        {
            get
            {
                return LocalizedStrings.GetString("TooltTipShowHideAyas");
            }
        }
         
        /// <summary>
        /// Aya, Sura and Mushaf are separate short keys, each resolving its own entry.
        /// </summary>
        public static string Aya
        {
            get
            {
                return LocalizedStrings.GetString("Aya");
            }
        }
         
        public static string Sura
        {
            get
            {
                return LocalizedStrings.GetString("Sura");
            }
        }
         
        public static string Mushaf
        {
            get
            {
                return LocalizedStrings.GetString("Mushaf");
            }
        }

        /// <summary>
        /// The login and account keys from here to PhoneNumber are independent lookups. The getters
        /// handle no credentials and return only display text.
        /// </summary>
        public static string LoginScreen
        {
            get
            {
                return LocalizedStrings.GetString("LoginScreen");
            }
        }
         
        public static string HaveNotAccount
        {
            get
            {
                return LocalizedStrings.GetString("HaveNotAccount");
            }
        }
         
        public static string Email
        {
            get
            {
                return LocalizedStrings.GetString("Email");
            }
        }
         
        public static string Password
        {
            get
            {
                return LocalizedStrings.GetString("Password");
            }
        }
         
        /// <summary>
        /// The two LoginBy keys differ only in their suffix. Each needs its own resource entry.
        /// </summary>
        public static string LoginByGoogle
        {
            get
            {
                return LocalizedStrings.GetString("LoginByGoogle");
            }
        }
         
        public static string LoginByFacebook
        {
            get
            {
                return LocalizedStrings.GetString("LoginByFacebook");
            }
        }
         
        public static string ForgetPassword
        {
            get
            {
                return LocalizedStrings.GetString("ForgetPassword");
            }
        }
         
        /// <summary>
        /// ChangePassword, NewPassword, Password and ReEnterPassword are four distinct keys with no
        /// relation between them in this class.
        /// </summary>
        public static string ChangePassword
        {
            get
            {
                return LocalizedStrings.GetString("ChangePassword");
            }
        }
         
        public static string VerificationCode
        {
            get
            {
                return LocalizedStrings.GetString("VerificationCode");
            }
        }
         
        public static string NewPassword
        {
            get
            {
                return LocalizedStrings.GetString("NewPassword");
            }
        }
         
        public static string Send
        {
            get
            {
                return LocalizedStrings.GetString("Send");
            }
        }
         
        public static string CreateNewUser
        {
            get
            {
                return LocalizedStrings.GetString("CreateNewUser");
            }
        }

        public static string HaveAccount
        {
            get
            {
                return LocalizedStrings.GetString("HaveAccount");
            }
        }

        public static string FirstName
        {
            get
            {
                return LocalizedStrings.GetString("FirstName");
            }
        }

        public static string LastName
        {
            get
            {
                return LocalizedStrings.GetString("LastName");
            }
        }

        /// <summary>
        /// ReEnterPassword is independent of Password. Any comparison of the entered values happens
        /// elsewhere, not in these getters.
        /// </summary>
        public static string ReEnterPassword
        {
            get
            {
                return LocalizedStrings.GetString("ReEnterPassword");
            }
        }

        public static string PhoneNumber
        {
            get
            {
                return LocalizedStrings.GetString("PhoneNumber");
            }
        }
        /// <summary>
        /// DefaultTheme and NightMode are separate entries. Reading them applies no theme.
        /// </summary>
        public static string DefaultTheme
        {
            get
            {
                return LocalizedStrings.GetString("DefaultTheme");
            }
        }
        public static string NightMode
        {
            get
            {
                return LocalizedStrings.GetString("NightMode");
            }
        }
        /// <summary>
        /// The FontOfText keys are looked up one by one. Each suffix is part of the key and must
        /// appear in the resources exactly as written here.
        /// </summary>
        public static string FontOfTextPage
        {
            get
            {
                return LocalizedStrings.GetString("FontOfTextPage");
            }
        }
        public static string FontOfTextFootnots
        {
            get
            {
                return LocalizedStrings.GetString("FontOfTextFootnots");
            }
        }
        public static string FontOfTextComments
        {
            get
            {
                return LocalizedStrings.GetString("FontOfTextComments");
            }
        }
        public static string FontOfTextTree
        {
            get
            {
                return LocalizedStrings.GetString("FontOfTextTree");
            }
        }
        public static string FontOfTextResultSearch
        {
            get
            {
                return LocalizedStrings.GetString("FontOfTextResultSearch");
            }
        }
        public static string FontOfTextDefault
        {
            get
            {
                return LocalizedStrings.GetString("FontOfTextDefault");
            }
        }
        public static string FontOfAppDefault
        {
            get
            {
                return LocalizedStrings.GetString("FontOfAppDefault");
            }
        }
        /// <summary>
        /// The update-related keys from here to UpdateCategories return text only. No update runs
        /// when they are read.
        /// </summary>
        public static string AutoUpdateForBasicInfo
        {
            get
            {
                return LocalizedStrings.GetString("AutoUpdateForBasicInfo");
            }
        }
        public static string UpdateNewOnly
        {
            get
            {
                return LocalizedStrings.GetString("UpdateNewOnly");
            }
        }
        public static string UpdateFromAZ
        {
            get
            {
                return LocalizedStrings.GetString("UpdateFromAZ");
            }
        }
        public static string UpdateAuthorInfo
        {
            get
            {
                return LocalizedStrings.GetString("UpdateAuthorInfo");
            }
        }
        public static string UpdateCategories
        {
            get
            {
                return LocalizedStrings.GetString("UpdateCategories");
            }
        }
        /// <summary>
        /// From and To are very short keys. They still have to exist under exactly these names to
        /// resolve.
        /// </summary>
        public static string From
        {
            get
            {
                return LocalizedStrings.GetString("From");
            }
        }
        public static string To
        {
            get
            {
                return LocalizedStrings.GetString("To");
            }
        }
        /// <summary>
        /// ReDownloadAll and StopDownloadAll are separate from DownloadAll above. Each key is its
        /// own lookup.
        /// </summary>
        public static string ReDownloadAll
        {
            get
            {
                return LocalizedStrings.GetString("ReDownloadAll");
            }
        }
        public static string StopDownloadAll
        {
            get
            {
                return LocalizedStrings.GetString("StopDownloadAll");
            }
        }
        /// <summary>
        /// More is a plain lookup like the rest. Adding a text after it means adding a property
        /// with a matching literal and a resource entry under that name.
        /// </summary>
        public static string More
        {
            get
            {
                return LocalizedStrings.GetString("More");
            }
        }
    }
}
