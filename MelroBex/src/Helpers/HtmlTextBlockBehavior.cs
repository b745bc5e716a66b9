/*
 * Adds an attachable Text property to TextBlock that takes HTML. Each time it changes, the value
 * is converted to XAML and parsed into a FlowDocument. Every Hyperlink in that document gets a
 * handler that opens its address through the shell. The TextBlock then shows the document's plain
 * text.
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
    public class HtmlTextBlockBehavior : DependencyObject
    {
        #region Html Properties

        /// <summary>
        /// Html Attached Dependency Property
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.RegisterAttached("Text", typeof(string), typeof(HtmlTextBlockBehavior),
                new UIPropertyMetadata(null, OnValueChanged));

        /// <summary>
        /// Gets the Text property.
        /// </summary>
        public static string GetText(TextBlock o)
        {
            return (string)o.GetValue(TextProperty);
        }

        /// <summary>
        /// Sets the Text property.
        /// </summary>
        public static void SetText(TextBlock o, string value)
        {
            o.SetValue(TextProperty, value);
        }

        /// <summary>
        /// Handles changes to the Text property.
        /// </summary>
        private static void OnValueChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            TextBlock textBlock = (TextBlock)dependencyObject;
               // Null becomes an empty string before conversion, so clearing the property still
               // runs the full convert-and-parse path.
               FlowDocument flowDocument = XamlReader.Parse(HtmlToXamlConverter.ConvertHtmlToXaml((e.NewValue ?? string.Empty).ToString()!, true)) as FlowDocument;
            HyperlinksSubscriptions(flowDocument);
            // A TextRange over the whole document flattens it to text, so formatting and link
            // elements are dropped from what the TextBlock displays.
            textBlock.Text = new TextRange(flowDocument.ContentStart, flowDocument.ContentEnd).Text;
        }

        private static void HyperlinksSubscriptions(FlowDocument flowDocument)
        {
           // A null document gets no subscriptions.
           if (flowDocument == null) return;

            // ToList gathers the whole tree first, so handlers are attached only after the walk is
            // done.
            GetVisualChildren(flowDocument).OfType<Hyperlink>().ToList().ForEach(i =>
            {
                i.RequestNavigate += Hyperlink_RequestNavigate;
            });
        }

        /// <summary>
        /// Despite its name, this walks the logical tree depth-first, yielding each child before
        /// all of that child's descendants.
        /// </summary>
        private static IEnumerable<DependencyObject> GetVisualChildren(DependencyObject root)
        {
            foreach (DependencyObject child in LogicalTreeHelper.GetChildren(root).OfType<DependencyObject>())
            {
                yield return child;

                foreach (DependencyObject grandChild in GetVisualChildren(child))
                    yield return grandChild;
            }
        }

        private static void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // UseShellExecute lets the operating system open the absolute URI with its default
            // handler. Marking the event handled stops it from routing further.
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
            e.Handled = true;
        }

        #endregion Html Properties
    }
}
