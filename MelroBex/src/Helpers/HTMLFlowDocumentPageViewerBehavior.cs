/*
 * Renders an HTML string, set as the attached Document property on a FlowDocumentPageViewer, as a
 * paged FlowDocument. OnValueChanged wraps the value in a fixed stylesheet and a right-to-left
 * body, converts it to XAML with HtmlToXamlConverter, and parses the result. It then hooks every
 * hyperlink to open in the shell before assigning the document. Unlike the scroll-viewer version,
 * it has no null check and no font or annotation handling.
 */
using MelroBex.Converters.HtmlConverter;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Navigation;

namespace MelroBex.Helpers
{
    public class HtmlFlowDocumentPageViewerBehavior : DependencyObject
    {
        public static string GetDocument(FlowDocumentPageViewer o)
        {
            return (string)o.GetValue(DocumentProperty);
        }

        public static void SetDocument(FlowDocumentPageViewer o, string value)
        {
            o.SetValue(DocumentProperty, value);
        }
        /// <summary>
        /// Attached string property with a null default. Each change rebuilds the whole document in
        /// OnValueChanged.
        /// </summary>
        public static readonly DependencyProperty DocumentProperty =
            DependencyProperty.RegisterAttached("Document", typeof(string),
            typeof(HtmlFlowDocumentPageViewerBehavior), new UIPropertyMetadata(null, OnValueChanged));
        private static void OnValueChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            // The owner must be a FlowDocumentPageViewer, or the cast throws.
            var textViewer = (FlowDocumentPageViewer)dependencyObject;

            // A null value concatenates as an empty string, so clearing the property renders an
            // empty styled page instead of returning early.
            string xaml = @"<html>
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

.g-paragraph {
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
<div class=""div-main"">"+ e.NewValue + @"</div></body></html>";

            // The converter's output is expected to be FlowDocument XAML.
            var xamlDocument = HtmlToXamlConverter.ConvertHtmlToXaml(xaml, true);
            
            
            // The "as" cast gives null when the root element is not a FlowDocument;
            // HyperlinksSubscriptions then returns without doing anything.
            FlowDocument document = XamlReader.Parse(xamlDocument) as FlowDocument;

            HyperlinksSubscriptions(document);
            // Assign the produced FlowDocument
            textViewer.Document = document;
        }


        private static void HyperlinksSubscriptions(FlowDocument flowDocument)
        {
            if (flowDocument is null)
                return;
            // Every Hyperlink in the logical tree gets the handler; ToList is needed because
            // ForEach is a List method.
            GetVisualChildren(flowDocument).OfType<Hyperlink>().ToList()
                .ForEach(i => i.RequestNavigate += HyperlinkNavigate);
        }

        /// <summary>
        /// Gets all visuals
        /// </summary>
        private static IEnumerable<DependencyObject> GetVisualChildren(DependencyObject root)
        {
            // A lazy, depth-first walk of the logical tree that yields each node before its
            // descendants.
            foreach (var child in LogicalTreeHelper.GetChildren(root).OfType<DependencyObject>())
            {
                yield return child;
                foreach (var c in GetVisualChildren(child))
                    yield return c;
            }
        }
        private static void HyperlinkNavigate(object sender,
            System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            // Opens the absolute URI with the shell's default handler; Handled stops the viewer
            // from navigating as well.
            var psi = new ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true };
            Process.Start(psi);
            e.Handled = true;
        }
    }
}
