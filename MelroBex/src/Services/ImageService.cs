/*
 * Downloads an image from a URL into a temporary file under the application's base directory, then
 * stores it under a new unique name, rendering SVG sources to a bitmap first. The returned string
 * is the new file name relative to the base directory. It is null when the URL is empty or the
 * target path would lie outside that directory.
 */
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using Svg;

namespace MelroBex.Services;

public class ImageService
{
    public static string? DownloadImage(string imageUrl, string filename, ImageFormat format)
    {
        if (string.IsNullOrEmpty(imageUrl))
        {
            return null;
        }

        var newUrl = imageUrl;

        // Keeps the extension of the last path segment, ignoring any query string or fragment.
        // With no dot in that segment, the extension is empty.
        string extension = Path.GetExtension(imageUrl.Split('?', '#')[0]).TrimStart('.');
        // Trailing separators are trimmed and exactly one is added. The prefix test below then
        // cannot match a sibling folder whose name merely starts with the base folder's name, such
        // as apps next to app.
        string baseDirectory = Path.TrimEndingDirectorySeparator(Path.GetFullPath(System.AppDomain.CurrentDomain.BaseDirectory)) + Path.DirectorySeparatorChar;
        string tempPath = Path.GetFullPath(System.AppDomain.CurrentDomain.BaseDirectory + filename + "temp." + extension);
        // GetFullPath collapses any .. segments in filename. A name that climbs out of the base
        // folder returns null before anything is downloaded.
        if (!tempPath.StartsWith(baseDirectory, System.StringComparison.OrdinalIgnoreCase))
        {
            return null;
        }

        using (WebClient webclient = new WebClient())
        {
            webclient.DownloadFile(imageUrl, System.AppDomain.CurrentDomain.BaseDirectory + filename + "temp." + extension);
        }

        // The comparison is case-sensitive, so only a lowercase svg extension is rendered. Any
        // other extension goes to the copy branch.
        if (extension == "svg")
        {
            var svgDocument = SvgDocument.Open(System.AppDomain.CurrentDomain.BaseDirectory + filename + "temp." + extension);
            var bitmap = svgDocument.Draw();
            // The GUID keeps each saved copy distinct. For filename img/logo and format Png the
            // result is img/logo followed by a GUID and .png.
            string newFilename = filename + System.Guid.NewGuid().ToString() + "." + format.ToString().ToLower();
            newUrl = newFilename;
            bitmap.Save(System.AppDomain.CurrentDomain.BaseDirectory + newFilename);
        }
        else
        {
            // Non-SVG bytes are copied unchanged, and only the extension follows format. A
            // downloaded JPEG saved with Png keeps its JPEG content.
            string newFilename = filename + System.Guid.NewGuid().ToString() + "." + format.ToString().ToLower();
            File.Copy(System.AppDomain.CurrentDomain.BaseDirectory + filename + "temp." + extension, System.AppDomain.CurrentDomain.BaseDirectory + newFilename);
            newUrl = newFilename;
        }

        return newUrl;
    }
}
