/*
 * Renders search-result HTML attached to a FlowDocumentScrollViewer as a WPF FlowDocument. A new
 * value is placed in a page whose stylesheet takes font name and size from the search-result font
 * settings, with a right-to-left body. Line-break tags are stripped, the HTML is converted to XAML
 * and empty attributes are removed. The parsed document gets shell-opening handlers on its
 * hyperlinks before it replaces the viewer's document, and a null value leaves the viewer
 * untouched.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using MelroBex.Converters.HtmlConverter;
using static MelroBex.Models.FontsApp;

namespace MelroBex.Helpers
{
    public class HtmlFlowDocumentScrollViewerBehavior : DependencyObject
    {
        public static string GetDocument(FlowDocumentScrollViewer o)
        {
            return (string)o.GetValue(DocumentProperty);
        }

        public static void SetDocument(FlowDocumentScrollViewer o, string value)
        {
            o.SetValue(DocumentProperty, value);
        }

        /// <summary>
        /// The callback runs only when the value differs from the previous one. Assigning the same
        /// string twice does not re-render, even if font settings changed in between.
        /// </summary>
        public static readonly DependencyProperty DocumentProperty =
          DependencyProperty.RegisterAttached(
            "Document",
            typeof(string),
            typeof(HtmlFlowDocumentScrollViewerBehavior),
            new UIPropertyMetadata(null, OnValueChanged));

        private static void OnValueChanged(
          DependencyObject dependencyObject,
          DependencyPropertyChangedEventArgs e)
        {
            // Clearing the property returns here, so the previously rendered document stays on
            // screen instead of being replaced by an empty page.
            if (e.NewValue == null)
                return;
            var scroll = (FlowDocumentScrollViewer)dependencyObject;
            // FontSearchResult is read on every render and its size is written in px, so a
            // FontSize of 14 yields "font-size: 14px" inside each class that uses it.
            var html = (@"<html>
                          <head>
                          <style>
.g-parentheses {
   color: darkred;
  font-weight: normal;
   font-size: " + FontSearchResult.FontSize + @"px;
   font-family: " + FontSearchResult.FontName + @";
}

.g-square-brackets {
   color: #3F51B5;
   font-size: " + FontSearchResult.FontSize + @"px;
   font-family: " + FontSearchResult.FontName + @";
}

.g-surah-name {
   color: gray;
   font-size: " + FontSearchResult.FontSize + @"px;
   font-family: " + FontSearchResult.FontName + @";
}

.g-link {
   color: #b54234;
   font-size: " + FontSearchResult.FontSize + @"px;
   font-family: " + FontSearchResult.FontName + @";
}

.g-block-quote {
   color: #055511;
   font-size: " + FontSearchResult.FontSize + @"px;
   font-family: " + FontSearchResult.FontName + @";
}

.g-holy-word {
   color: #797979;
   font-style: italic;
   font-size: " + FontSearchResult.FontSize + @"px;
   font-family: " + FontSearchResult.FontName + @";
}

.g-basmla {
   color: #000000;
   font-size: " + FontSearchResult.FontSize + @"px;
   font-family: " + FontSearchResult.FontName + @";
}

.g-title {
   color: #505050;
   background: #f7f7f7;
  font-weight: normal;
   font-size: " + FontSearchResult.FontSize + @"px;
   font-family: " + FontSearchResult.FontName + @";

}

.g-hadeeth {
   color: #79653c;
   font-size: " + FontSearchResult.FontSize + @"px;
   font-family: " + FontSearchResult.FontName + @";
}

.g-aya {
   color: #494179;
   font-size: " + FontSearchResult.FontSize + @"px;
   font-family: " + FontSearchResult.FontName + @";
}

.g-quotes {
   color: #cf9784;
}

.g-table {
   color: #6c4e92;
   text-align: center;
   display: flex;
   flex-direction: row;
   justify-content: center;
   font-size: " + FontSearchResult.FontSize + @"px;
   font-family: " + FontSearchResult.FontName + @";
}

.g-cell {
}

.g-cell:first-child {
   flex: 2;
   text-align: right;
}

.g-cell:last-child {
   flex: 2;
   text-align: left;
}

.g-cell {
   align-self: flex-start;
   flex: 1;
}

.g-border {
}

.g-footnote-link {
   color: green;
   text-decoration: underline;
   font-size: " + FontSearchResult.FontSize + @"px;
   font-family: " + FontSearchResult.FontName + @";
}

.g-footnote-target {
}

.g-page-separator {
   border: 1px solid;
   color: #e8e9ed;
   font-size: " + FontSearchResult.FontSize + @"px;
   font-family: " + FontSearchResult.FontName + @";
}

.g-page-footer {
   opacity : 0.6
   font-size: " + FontSearchResult.FontSize + @"px;
   font-family: " + FontSearchResult.FontName + @";
}

.g-list {
   color: #f50000;
   text-align: center;
   font-size: " + FontSearchResult.FontSize + @"px;
   font-family: " + FontSearchResult.FontName + @";
}

.g-list:last-child {
}

.g-paragraph {
  font-weight: light;
  line-height: 1px;
   font -size: " + FontSearchResult.FontSize + @"px;
   font-family: " + FontSearchResult.FontName + @";
}

.bodyform {
bgcolor: gray;
  font-weight: normal;
   font-size: " + FontSearchResult.FontSize + @"px;
   font-family: " + FontSearchResult.FontName + @";
}
.div-main
{
    background-color: #fcfcfc;
  font-weight: normal;
}</style>
                          </head >
                          <body bgcolor=""#f0f0f0"" class=""bodyform"" dir=""rtl"">"
                  
                  + e.NewValue +

                          "</body>" +
                          "</html>");
            // Only the exact spellings "<br/>" and "<br />" are removed from the HTML, so search
            // results render without those breaks, while "<br>" is left as is. After conversion,
            // empty BorderThickness and RowSpan attributes are stripped so the parser does not
            // receive empty values for them.
            var doc = XamlReader.Parse(HtmlToXamlConverter.ConvertHtmlToXaml(html.ToString().Replace("<br/>","").Replace("<br />", ""), true).Replace("BorderThickness=\"\"",
                "").Replace("RowSpan=\"\"", "")) as FlowDocument;
            HyperlinksSubscriptions(doc);
            scroll.Document = doc;
        }

        /// <summary>
        /// Null comes from the as cast when the root is not a FlowDocument. In that case nothing is
        /// subscribed and the viewer's Document becomes null.
        /// </summary>
        private static void HyperlinksSubscriptions(FlowDocument flowDocument)
        {
            if (flowDocument == null)
                return;
            GetVisualChildren(flowDocument).OfType<Hyperlink>().ToList().ForEach(i =>
            {
                i.RequestNavigate += HyperlinkNavigate;
            });
        }

        /// <summary>
        /// Yields logical descendants in depth-first pre-order through LogicalTreeHelper, so
        /// hyperlinks inside nested paragraphs, tables and spans are reached.
        /// </summary>
        private static IEnumerable<DependencyObject> GetVisualChildren(DependencyObject root)
        {
            foreach (DependencyObject child in LogicalTreeHelper.GetChildren(root).OfType<DependencyObject>())
            {
                yield return child;

                foreach (DependencyObject c in GetVisualChildren(child))
                {
                    yield return c;
                }
            }
        }

        private static void HyperlinkNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            // Opens the absolute URI through the shell's registered handler and marks the routed
            // event handled so it stops routing there.
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
            e.Handled = true;
        }
    }
}
