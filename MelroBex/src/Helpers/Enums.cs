namespace MelroBex.Helpers
{
    /// <summary>
    /// What ShareDataService hands to the share UI.
    /// </summary>
    public enum ShareMode
    {
        Text,
        Weblink,
        StorageItem
    }

    /// <summary>
    /// Action of an ActionItem in the book and tafseer/translation tab menus.
    /// </summary>
    public enum EnumTag
    {
        Close,
        AuthorInfo,
        Share,
        SendMessage,
        AddToFavorit,
        AddToGroup,
        ShowFasilList,
        ShowIndexsList,
        ShowNotsList,
        Sign
    }

    /// <summary>
    /// Side panel of an open book.
    /// </summary>
    public enum LeftSide
    {
        IndexBook,
        CommentBook,
        BookMarkBook,
        BookInfo
    }

    /// <summary>
    /// Sort order of the Quran-sciences book list; the names are the Tags of the sort combo box in
    /// ListAlomQuranUC.xaml, parsed with Enum.TryParse.
    /// </summary>
    public enum BookOrder
    {
        Name,
        AuthorName,
        UpdatedBook,
        Downloaded,
        Order
    }

    /// <summary>
    /// Background colour of a thematic tafseer range: the value is tafseer_maudoi.color_id and the
    /// name, prefixed with '#', is the colour.
    /// </summary>
    public enum ColorTafseerMaudia
    {
        FFF3C4 = 1,
        DCEDC8 = 2,
        BBDEFB = 3,
        F8BBD0 = 4,
        E1BEE7 = 5,
        FFCCBC = 6
    }

    public enum BookType
    {
        BookType,
        ElectronicType,
        MagazineType,
        ManuScriptType,
        MessageType,
        VoiceType,
        OthersType
    }

    public enum SortByBookFiled
    {
        BookId
    }
}
