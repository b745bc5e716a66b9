/*
 * Fills a book-details popup from a Books object passed in as a plain object: title, description,
 * page count, dates, writer or language, cover gradient colors and cover image. The constructor
 * runs this fill once after InitializeComponent, so the named controls already exist. Any argument
 * that is not a Books leaves every control at its XAML default. Type 2 books also read the
 * languages table from the Sqlite context.
 */
using MelroBex.Sqlite.DataModel;
using MelroBex.Sqlite.Engine;
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace MelroBex.UserControls;

/// <summary>
/// Interaction logic for PopupBookDeatilsUC
/// </summary>
public partial class PopupBookDeatilsUC : UserControl
{
    #region PopupBookDeatilsUC
    public PopupBookDeatilsUC(object data)
    {
        InitializeComponent();
        // The `as` cast yields null for any other type, and GetBookInfo returns early on null.
        GetBookInfo(data as Books);
    }
    #endregion
    #region GetBookInfo
    public void GetBookInfo(Books bookInfo)
    {
        if (bookInfo == null)
        {
            return;
        }
        // Type 2 books show a language instead of an author. The label is swapped for a resource
        // string, and the short code is mapped to its local name, falling back to the raw code
        // when no row matches.
        if (bookInfo.Type == 2)
        {
            txtAuthorName.Text = Properties.Resources.Langauge;
            var lan = new SqliteDContextService().languages.Where(l => l.short_name == bookInfo.Lang).FirstOrDefault();
            if (lan != null)
            {
                txtBookWriterName.Text = lan.local_name;
            }
            else
            {
                txtBookWriterName.Text = bookInfo.Lang;
            }
        }
        else
        {
            txtBookWriterName.Text = bookInfo.Author_Name;
        }
        txtBookName.Text = bookInfo.Title;
        txtDescraption.Text = bookInfo.Description;
        txtPageCount.Text = " :  " + bookInfo.Pages_Count;
        txtUpdateDate.Text = " :  " + bookInfo.Updated_At.ToString();
        txtPublishDate.Text = " :  " + bookInfo.Created_At.ToString();


        // The title is drawn on the cover only when there is no image at all; an empty URL still
        // clears it.
        txtTitleOnImage.Text = bookInfo.Image_Url == null ? bookInfo.Title : "";

        if (!string.IsNullOrEmpty(bookInfo.CaverColor1))
        {
            // Each gradient stop keeps its XAML color when its string is null or empty.
            GrdCaverColor1.Color = (Color)new ColorConverter().ConvertFrom(bookInfo.CaverColor1);
        }
        if (!string.IsNullOrEmpty(bookInfo.CaverColor2))
        {
            GrdCaverColor2.Color = (Color)new ColorConverter().ConvertFrom(bookInfo.CaverColor2);
        }
        if (!string.IsNullOrEmpty(bookInfo.Image_Url))
        {
            // Any URL containing "http" anywhere loads as an absolute URI. Other values are
            // appended to the application base directory, with a default cover read from disk when
            // that file is missing.
            if (bookInfo.Image_Url.Contains("http"))
            {
                ImageBook.Source = new BitmapImage(new Uri(bookInfo.Image_Url));
            }
            else
            {
                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + bookInfo.Image_Url))
                    ImageBook.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + bookInfo.Image_Url));
                else
                    ImageBook.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "/Assets/Covers/BookDefault.png"));
            }

        }
        else
        {
            // With no URL at all, the default cover comes from the assembly's pack resource rather
            // than from disk.
            ImageBook.Source = new BitmapImage(new Uri("pack://application:,,,/MelroBex;component/Assets/Covers/BookDefault.png"));
        }
    }
    #endregion
}
