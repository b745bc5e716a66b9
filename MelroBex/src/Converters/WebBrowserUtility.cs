/*
 * Makes a WebBrowser's address bindable: BindableSource is an attached string property whose
 * change callback turns the new text into a Uri and sets it as the browser's Source. On any
 * element other than a WebBrowser the value is stored but nothing happens.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace MelroBex.Converters
{
    public static class WebBrowserUtility
    {
        // using a DependencyProperty as the backing store for BindableSource.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty BindableSourceProperty =
            DependencyProperty.RegisterAttached("BindableSource", typeof(string), typeof(WebBrowserUtility), new UIPropertyMetadata(null, BindableSourcePropertyChanged));

        public static string GetBindableSource(DependencyObject obj)
        {
            return (string)obj.GetValue(BindableSourceProperty);
        }

        public static void SetBindableSource(DependencyObject obj, string value)
        {
            obj.SetValue(BindableSourceProperty, value);
        }

        public static void BindableSourcePropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var browser = o as WebBrowser;
            if (browser != null)
            {
                string uri = e.NewValue as string;
                // Null or empty clears Source; other text must be an absolute URI, since new Uri
                // throws for relative text.
                browser.Source = !String.IsNullOrEmpty(uri) ? new Uri(uri) : null;
            }
        }
    }
}
