using System.IO;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using PDFtoImage;
using SkiaSharp;

namespace MelroBex.PdfWPF;

/// <summary>
/// Shows one page of a PDF file at a time: PDFtoImage renders the page to a bitmap, shown as an
/// Image in a ScrollViewer.
/// </summary>
public class WPFPdfViewer : UserControl
{
    private readonly Image image = new();
    private readonly ScrollViewer scrollViewer;
    private byte[] pdf;

    public WPFPdfViewer()
    {
        Content = scrollViewer = new ScrollViewer { Content = image };
    }

    /// <summary>
    /// The file is read into memory, so it is not kept open.
    /// </summary>
    public void LoadFile(string path) => pdf = File.ReadAllBytes(path);

    /// <summary>
    /// The page is zero-based; one outside the file throws ArgumentOutOfRangeException.
    /// </summary>
    public void GoToPage(int page)
    {
        using var bitmap = Conversion.ToImage(pdf, page, options: new(Dpi: 150));
        using var png = bitmap.Encode(SKEncodedImageFormat.Png, 100);
        var source = new BitmapImage();
        source.BeginInit();
        source.CacheOption = BitmapCacheOption.OnLoad;
        source.StreamSource = png.AsStream();
        source.EndInit();
        image.Source = source;
        scrollViewer.ScrollToTop();
    }

    /// <summary>
    /// true scales the whole page into the viewer; false shows it at its rendered size with scroll
    /// bars.
    /// </summary>
    public void FitPage(bool fit)
    {
        image.Stretch = fit ? Stretch.Uniform : Stretch.None;
        scrollViewer.HorizontalScrollBarVisibility = scrollViewer.VerticalScrollBarVisibility =
            fit ? ScrollBarVisibility.Disabled : ScrollBarVisibility.Auto;
    }

    public void ClosePdf()
    {
        pdf = null;
        image.Source = null;
    }
}
