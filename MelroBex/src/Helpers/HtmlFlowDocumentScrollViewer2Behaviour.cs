/*
 * Renders an HTML string attached to a FlowDocumentScrollViewer as a WPF FlowDocument styled for
 * reading pages. On each change it builds a stylesheet from the current text-page font name and
 * size, the Hafs font source and the resource flow direction. The content is wrapped in a
 * page-content-wrapper div unless it already starts with one, the markup is adjusted, converted to
 * XAML and parsed. Each Hyperlink in the result then gets a handler that opens its address through
 * the shell, and the new document replaces the viewer's current one.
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

namespace MelroBex.Helpers;

public class
    HtmlFlowDocumentScrollViewer2Behavior : DependencyObject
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
    /// OnValueChanged is the change callback, and it runs only when the new value differs from the
    /// old one. With a null default, nothing renders until a value is first assigned.
    /// </summary>
    public static readonly DependencyProperty DocumentProperty =
        DependencyProperty.RegisterAttached(
            "Document",
            typeof(string),
            typeof(HtmlFlowDocumentScrollViewer2Behavior),
            new UIPropertyMetadata(null, OnValueChanged));

    /// <summary>
    /// Clearing the value renders an empty page with the same header.
    /// </summary>
    private static void OnValueChanged(
        DependencyObject dependencyObject,
        DependencyPropertyChangedEventArgs e)
    {
        // The cast throws InvalidCastException if the property is set on any other element type;
        // the typed accessors accept only FlowDocumentScrollViewer.
        var scroll = (FlowDocumentScrollViewer)dependencyObject;

        // Font values are read here, at render time, so changes to FontTextPage or the Hafs font
        // take effect only when Document next changes. The .page-content-wrapper direction is rtl
        // only when Properties.Resources.FlowDirection is exactly "RightToLeft", otherwise ltr,
        // while the html and body rule sets rtl.
        string strHtmlHeader = @"<html>
                             <head>
                             <meta charset=""utf-8"">
							   <style>
		@font-face {
			font-family: """ + FontTextPage.FontName +
                               @""";
			font-weight: 400;
				font-style: normal;
			}
		.page-content-wrapper {
				font-family: " + FontTextPage.FontName + @";
				font-size: " + FontTextPage.FontSize +
                               @"px;
				text-align: left;
                color: #2E2E2E;
                direction: " + (Properties.Resources.FlowDirection == "RightToLeft" ? "rtl" : "ltr" )+ @";
			}
			h1 {
			    margin: 0;
				font-size: 1.6em;
			}
			h2 {
			    margin: 0;
				font-size: 1.5em;
			}
			h3 {
			    margin: 0;
				font-size: 1.4em;
			}

			h4 {
			    margin: 0;
				font-size: 1.3em;
			}

			h5 {
			    margin: 0;
				font-size: 1.2em;
			}

			h6 {
			    margin: 0;
				font-size: 1.1em;
			}

        .g-star-brackets {
                font-weight: bolder;
                color: #8b0000;
            }
		.g-parentheses {
			color: darkred;
				font-size: 1em;
                font-family: " + FontTextPage.FontName +
                               @";
			}

		.g-square-brackets {
			color: #3f51b5;
			padding: 5px;
				font-size: 1em;
			}

		.g-surah-name {
			color: gray;
				font-weight: bolder;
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
			text-align: left;
			background: #ffebd5;
			padding: 10px 0;
			margin-bottom: 5px;
			border-right: 3px solid #ccc;
			padding-right: 10px;
			font-size: 1.1em;
			font-weight: bolder;
			}

		.g-title.g-ltr {
				padding-right: none;
				padding-left: 10px;
				border-right: none;
				border-left: 3px solid #ccc;
		}

		.g-hadeeth {
			color: #79653c;
		}

		.g-aya {
			color: #494179;
			font-size: 1.1em;
            font-family: " + GeneralSetting.HafsFont.Source + @";
			}

		.g-quotes {
			color: #cf9784;
		}

		.g-table {
				font-size: 1em;
                width:100%;
			}

		.g-cell {
			display: inline;
				line-height: 1em;
			}
				.g-marginright {
				   padding: 0px 0px 0px 40px;
				   line-height: 1px;
                   direction: rtl;
				}

				.g-marginleft {
				   padding: 0px 0px 60px 40px;
				   line-height: 1px;
                   direction: ltr;
				}
		.g-border {
			margin: 0 10px;
			display: inline;
            text-align: center;
            border: 1px solid;
			}

		.g-footnote-link {
			color: green;
				text-decoration: underline;
				font-weight: bolder;
				font-size: 1em;
			}

		.g-footnote-target {
				font-weight: bolder;
				font-size: 1em;
			}

		.g-page-separator {
			border: 1px;
			border-color: #b8b9bd;
			margin: 32px 32px 16px 64px;
            font-size: 0.5px;
			}

		.g-page-footer {
			opacity: 0.6;
			}

		.g-list {
			color: #f50000;
			font-weight: bolder;
				text-align: center;
			padding: 0 3px;
				font-size: 1em;
			}

		.g-list:last-child {
				margin-bottom: 50px;
			}

		.g-paragraph {
			margin: 7px 0;
			padding: 5px 5px 5px 0;
				text-align: justify;
				line-height: 40px!important;
				font-size: 1em;
			}

		.g-paragraph:hover {
			background: #f5f5f5;
		}

		.g-bookmark {
			background: #fff0a8;
		}

		.comment-textarea {
			border: 1px solid #ccc;
			height: 100px;
			}

			blockquote {
			background: #f5f5f5;
			padding: 10px;
				border-right: 4px solid #ccc;
		}

		.g-ltr {
				text-align: left;
			direction: ltr;
			}

		.g-rtl {
				text-align: right;
			direction: rtl;
			}
		.g-center {
				text-align: center;
			}
		.g-justify {
				text-align: justify;
			}
html, body { 
direction: rtl;
                /*overflow: hidden;  Hide scrollbars */
}
	</style>
</head>
<body>";
        string content = e.NewValue?.ToString() ?? string.Empty;
        // IndexOf returning 0 means the content already starts with the wrapper, so it is not
        // wrapped twice. For example, "<p>a</p>" gives -1 and is wrapped. A string where the
        // wrapper appears only after leading text, say at index 5, is wrapped as well.
        if (content.IndexOf("<div class=\"page-content-wrapper\"") != 0)
        {
            content = "<div class=\"page-content-wrapper\">" + content + "</div>";
        }

        var html = strHtmlHeader + content + "</body></html>";

        // The "color: #fff" replacement acts on the HTML before conversion and turns that text
        // into #26672f wherever the substring occurs. The other two replacements act on the
        // produced XAML and strip empty BorderThickness and RowSpan attributes, so the parser
        // never receives empty values for them. A root that is not a FlowDocument yields null
        // through the as cast.
        var doc = XamlReader.Parse(HtmlToXamlConverter.ConvertHtmlToXaml(html.ToString().Replace("color: #fff", "color: #26672f"), true)
                .Replace("BorderThickness=\"\"",
            "").Replace("RowSpan=\"\"",
            "")) as FlowDocument;
        HyperlinksSubscriptions(doc);
        scroll.Document = doc;
    }

    /// <summary>
    /// A null document from the cast is skipped here, and the viewer then receives null as its
    /// Document.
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
    /// Recursive depth-first walk over the logical tree, parent before children, reaching
    /// hyperlinks nested inside blocks and inlines.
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
        // UseShellExecute lets the operating system open the absolute URI with its registered
        // handler, such as the default browser for http links. Setting Handled stops further
        // routing of the event.
        Process.Start(new ProcessStartInfo
        {
            FileName = e.Uri.AbsoluteUri,
            UseShellExecute = true
        });
        e.Handled = true;
    }
}
