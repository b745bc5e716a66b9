/*
 * Builds a TextBlock from two bound strings, the first highlighted in yellow and the second
 * following it unhighlighted.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;

namespace MelroBex.Converters
{
    public class ConvertToFormatedRuns : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var textBlock = new TextBlock();
            // The casts fail unless both of the first two values are strings or null.
            textBlock.Inlines.Add(new Run((string)values[0]) { Background = Brushes.Yellow });
            textBlock.Inlines.Add(new Run((string)values[1]));
            return textBlock;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
