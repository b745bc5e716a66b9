/*
 * Renders an HTML string, attached to a FlowDocumentReader, as a WPF FlowDocument. Each change of
 * the property wraps the text in a fixed page with an embedded stylesheet and a right-to-left
 * body. That HTML is converted to XAML and parsed, and each Hyperlink found in the result's
 * logical tree gets a handler that opens its address through the shell. The document is rebuilt
 * from scratch on every change, and nothing is kept between calls.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text.Encodings.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using MelroBex.Converters.HtmlConverter;

namespace MelroBex.Helpers
{
    public class HtmlFlowDocumentReaderBehavior : DependencyObject
    {
        public static string GetDocument(FlowDocumentReader o)
        {
            return (string)o.GetValue(DocumentProperty);
        }

        public static void SetDocument(FlowDocumentReader o, string value)
        {
            o.SetValue(DocumentProperty, value);
        }

        /// <summary>
        /// OnValueChanged is registered as the change callback, so setting this string from XAML or
        /// a binding triggers the rebuild. With a null default, nothing renders until a value is
        /// first assigned.
        /// </summary>
        public static readonly DependencyProperty DocumentProperty =
          DependencyProperty.RegisterAttached(
            "Document",
            typeof(string),
            typeof(HtmlFlowDocumentReaderBehavior),
            new UIPropertyMetadata(null, OnValueChanged));

        private static void OnValueChanged(
          DependencyObject dependencyObject,
          DependencyPropertyChangedEventArgs e)
        {
            var scroll = (FlowDocumentReader)dependencyObject;
          
            // Concatenating a null NewValue yields an empty string, so clearing the property shows
            // an empty styled page rather than throwing.
            var html = (@"<html>
                          <head>
                          <style>
.g-parentheses {
   color: darkred;
}

.g-square-brackets {
   color: #3F51B5;
}

.g-surah-name {
   color: gray;
}

.g-link {
   color: #b54234;
}

.g-block-quote {
   color: #055511;
}

.g-holy-word {
   color: #797979;
   font-style: italic;
}

.g-basmla {
   color: #000000;
}

.g-title {
   color: #505050;
   text-align: right;
   background: #f7f7f7;

}

.g-hadeeth {
   color: #79653c;
}

.g-aya {
   color: #494179;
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
   font-family: traditional;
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
}

.g-footnote-target {
}

.g-page-separator {
   border: 1px solid;
   color: #e8e9ed;
}

.g-page-footer {
   opacity : 0.6
}

.g-list {
   color: #f50000;
   text-align: center;
}

.g-list:last-child {
}

.g-
{
}

bodyform {
bgcolor: gray;
}
div-main
{
    background-color: #fcfcfc;
}</style>
                          </head >
                          <body bgcolor=""#f0f0f0""  dir=""rtl"">
<div class=""div-main"">" + e.NewValue + "</div></body></html>");
            // The as cast gives null if the parsed root is not a FlowDocument. That null passes
            // through the hyperlink step unchanged and becomes the reader's Document.
            var doc = ((XamlReader.Parse(HtmlToXamlConverter.ConvertHtmlToXaml(html.ToString(), true)) as FlowDocument));
            HyperlinksSubscriptions(doc);
            scroll.Document = doc;
        }

        private static void HyperlinksSubscriptions(FlowDocument flowDocument)
        {
            if (flowDocument == null)
                return;
            // ToList finishes the tree walk before any handler is attached. Only the newly parsed
            // document is subscribed, with one handler per hyperlink.
            GetVisualChildren(flowDocument).OfType<Hyperlink>().ToList().ForEach(i =>
            {
                i.RequestNavigate += HyperlinkNavigate;
            });
        }

        /// <summary>
        /// Walks the logical tree through LogicalTreeHelper, depth-first, yielding each node before
        /// its descendants, so hyperlinks nested inside paragraphs and spans are reached.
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
            // Launches the absolute URI with the shell's registered handler, then marks the routed
            // event handled so it stops routing here.
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
            e.Handled = true;
        }
    }
}
