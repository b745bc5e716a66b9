/*
 * Gives the position of an item container within the ItemsControl that generated it, read from
 * that control's generator; the binding only flows one way, as ConvertBack leaves the source
 * untouched.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace MelroBex.Converters
{
    //https://learn.microsoft.com/en-us/dotnet/api/system.windows.data.ivalueconverter.convert?view=windowsdesktop-7.0
    public class RowIndexConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
                              CultureInfo culture)
        {
            DependencyObject item = (DependencyObject)value;
            ItemsControl ic = ItemsControl.ItemsControlFromItemContainer(item);
            // IndexFromContainer returns -1 when item is not one of ic's containers.
            return ic.ItemContainerGenerator.IndexFromContainer(item);
        }

        public object ConvertBack(object value, Type targetType, object parameter,
                              CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
