using System;
using System.Globalization;
using System.Windows.Data;

namespace MelroBex.Converters
{
    //https://msdn.microsoft.com/en-us/library/ee230579.aspx#Anchor_4
    public class EnumToBooleanConverter : IValueConverter
    {
        public Type EnumType { get; set; }

        /// <summary>
        /// The ConverterParameter names the enum member; the result is true only when the bound
        /// value equals it, so a missing parameter always gives false.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var enumValue = parameter as string;

            return enumValue != null && Enum.IsDefined(EnumType, value) && Enum.Parse(EnumType, enumValue).Equals(value);
        }

        /// <summary>
        /// Returns the named member when checked. An unchecked button writes nothing back, so the
        /// member another button of the group just set stays.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var enumValue = parameter as string;

            return enumValue == null ? null : value is true ? Enum.Parse(EnumType, enumValue) : Binding.DoNothing;
        }
    }
}
