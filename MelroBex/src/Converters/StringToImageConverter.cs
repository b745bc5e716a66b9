/*
 * Turns a stored image path into something an Image can show. Text containing "http" is returned
 * as it is, for the binding to convert; otherwise the text is appended directly to the application
 * base directory and loaded as a BitmapImage if that file exists. Null or a missing file yields
 * the default book image under Assets.
 */
using System;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using System.IO;

namespace MelroBex.Converters
{
    public class StringToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory+"/Assets/MelroBex/BookDefault.png"));


            if (value.ToString().Contains("http"))
                return value;

            
            else if (File.Exists(AppDomain.CurrentDomain.BaseDirectory+ value.ToString()))
                return new  BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + value.ToString()));
           
            else
                return new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "/Assets/MelroBex/BookDefault.png"));
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
