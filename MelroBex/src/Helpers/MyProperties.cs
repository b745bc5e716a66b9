using System.Windows;
using System.Windows.Controls;

namespace MelroBex.Helpers
{
    internal class MyProperties
    {
        public static readonly DependencyProperty HtmlStringProperty =
          DependencyProperty.RegisterAttached(
            "HtmlString",
            typeof(string),
            typeof(MyProperties),
            new PropertyMetadata(string.Empty, OnHtmlStringChanged)
          );

        public static string GetHtmlString(DependencyObject obj)
        {
            return (string)obj.GetValue(HtmlStringProperty);
        }

        public static void SetHtmlString(DependencyObject obj, string value)
        {
            obj.SetValue(HtmlStringProperty, value);
        }

        /// <summary>
        /// Any new value is passed to NavigateToString, with null or empty text passed as a single
        /// space, so clearing the property shows a blank page.
        /// </summary>
        private static void OnHtmlStringChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is WebBrowser webBrowser)
            {
                string html = (string)e.NewValue;
                webBrowser.NavigateToString(string.IsNullOrEmpty(html) ? " " : html);
            }
        }
    }
}
