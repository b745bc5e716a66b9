/*
 * Shows a string in a WebBrowser through an attached property: each new value is wrapped in a
 * small HTML page whose div takes its font size and family from FontTextPage and whose body
 * direction follows Resources.FlowDirection, then passed to NavigateToString. HideScriptErrors
 * separately reaches the control's underlying COM browser by reflection to set its Silent
 * property.
 */
using static MelroBex.Models.FontsApp;
using System.Reflection;
using Newtonsoft.Json;
using System.Windows;
using System.Windows.Controls;
using MelroBex.Properties;

namespace MelroBex.Helpers
{
    public class WebBrowserTextExtensions
    {
        /// <summary>
        /// The default is "" and the callback runs only on a change, so nothing is shown until a
        /// different value is set.
        /// </summary>
        public static readonly DependencyProperty SourceStringProperty =
            DependencyProperty.RegisterAttached("SourceString", typeof(string), typeof(WebBrowserTextExtensions), new PropertyMetadata("", OnSourceStringChanged));

        public static string GetSourceString(DependencyObject obj)
        {
            return obj.GetValue(SourceStringProperty).ToString();
        }

        public static void SetSourceString(DependencyObject obj, string value)
        {
            obj.SetValue(SourceStringProperty, value);
        }
        private static void OnSourceStringChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is WebBrowser webBrowser)
            {
                // The value is inserted without HTML encoding, so markup in it renders; font and
                // direction are read on each change, so a new font shows only with the next value.
                webBrowser.NavigateToString(@"<html>
                          <head>
                          <meta charset=""utf-8"">
<style>
bodyform {
bgcolor: gray;
}
div
{
   font-size: "+ FontTextPage.FontSize + @"px;
   font-family: "+ FontTextPage.FontName + @";
    box-shadow: 0 2px 4px 0 rgba(0, 0, 0, 0.1);
    background-color: #fcfcfc;
  margin-top: 16px;
  margin-right: 1px;
  margin-bottom: 1px;
  margin-left: 2px;
  padding-top: 2px;
  padding-right: 8px;
  padding-bottom: 8px;
  padding-left: 8px;
}
</style>
                          </head >
                          <body bgcolor=""#f0f0f0"" dir="+(Resources.FlowDirection == "RightToLeft"?"rtl":"ltr")+ $@">
<div class=""div"">{e.NewValue}</div></body></html>");
                
            }
        }
        public static void HideScriptErrors(WebBrowser wb, bool hide)
        {
            // If the private field is not found under this name, the method does nothing.
            var fiComWebBrowser = typeof(WebBrowser).GetField("_axIWebBrowser2", BindingFlags.Instance | BindingFlags.NonPublic);
            if (fiComWebBrowser == null)
            {
                return;
            }

            // The field stays null until the control has created its COM browser, which is why the
            // call is retried on Loaded.
            var objComWebBrowser = fiComWebBrowser.GetValue(wb);
            if (objComWebBrowser == null)
            {
                wb.Loaded += (o, s) => HideScriptErrors(wb, hide); //In case we are to early
                return;
            }

            objComWebBrowser.GetType().InvokeMember("Silent", BindingFlags.SetProperty, null, objComWebBrowser, new object[] { hide });
        }
    }
}
