/*
 * Checks HtmlToXamlConverter.ConvertHtmlToXaml by comparing its whole XAML string output against
 * an exact expected string. Passing true yields a FlowDocument root and false a Section root. Each
 * test feeds one HTML snippet and checks one rule: flattened divs with inherited styles, escaping,
 * lists, and stylesheet rules from a page wrapper resolved into pixel sizes.
 */
using MelroBex.Converters.HtmlConverter;
using MelroBex.Models;
using Xunit;

namespace MelroBex.Tests;

public class HtmlToXamlConverterTests
{
    /// <summary>
    /// The WPF presentation namespace that every expected root carries, interpolated into each
    /// expected string.
    /// </summary>
    private const string Ns = "xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\"";

    [Fact]
    public void DivsAreFlattenedSoParagraphsAreTopLevelBlocks()
    {
        // The style block's p rule (red) beats the div's inline #fff on the paragraph, while the
        // h2 inherits #fff. The body's dir becomes the root FlowDirection, and the newline text
        // between blocks yields nothing.
        var xaml = HtmlToXamlConverter.ConvertHtmlToXaml(
            "<html><head><style>p { color: red; }</style></head><body dir=\"rtl\"><div style=\"color: #fff\">\n" +
            "<p>a <b>b <i>c</i></b><br/>d</p>\n<h2>t</h2></div></body></html>", true);

        Assert.Equal($"<FlowDocument {Ns} FlowDirection=\"RightToLeft\">" +
            "<Paragraph Foreground=\"red\"><Run Text=\"a \" /><Bold><Run Text=\"b \" /><Italic><Run Text=\"c\" /></Italic></Bold><LineBreak /><Run Text=\"d\" /></Paragraph>" +
            "<Paragraph Foreground=\"#fff\" FontWeight=\"Bold\" FontSize=\"22\"><Run Text=\"t\" /></Paragraph></FlowDocument>", xaml);
    }

    [Fact]
    public void TextIsEscapedForXmlAndMarkupExtensions()
    {
        // Text opening with '{' gets the "{}" prefix so XAML does not read it as a markup
        // extension. The interpolated {{}}{{x}} is literally {}{x}. Quotes become &quot;, and the
        // href's bare & becomes &amp;.
        var xaml = HtmlToXamlConverter.ConvertHtmlToXaml("{x} &amp; \"q\" &lt;<a href=\"http://a.b/?c=1&d=2\">l</a>", false);

        Assert.Equal($"<Section {Ns}><Paragraph><Run Text=\"{{}}{{x}} &amp; &quot;q&quot; &lt;\" />" +
            "<Hyperlink NavigateUri=\"http://a.b/?c=1&amp;d=2\"><Run Text=\"l\" /></Hyperlink></Paragraph></Section>", xaml);
    }

    [Fact]
    public void ListsHoldOneListItemPerLiWithItsParagraph()
    {
        // Whitespace between the li elements yields no output. A bare-text li is wrapped in one
        // Paragraph, and an li already holding a p keeps that single Paragraph rather than nesting
        // another.
        var xaml = HtmlToXamlConverter.ConvertHtmlToXaml("<ol> <li>one</li> <li><p>two</p></li> </ol>", true);

        Assert.Equal($"<FlowDocument {Ns}><List MarkerStyle=\"Decimal\"><ListItem><Paragraph><Run Text=\"one\" /></Paragraph></ListItem>" +
            "<ListItem><Paragraph><Run Text=\"two\" /></Paragraph></ListItem></List></FlowDocument>", xaml);
    }

    [Fact]
    public void PageWrapperStyleRulesGiveFontFamilyAndPixelSizes()
    {
        // The rules of the wrapper FlowDocumenPageText.OnValueChanged writes around a text page that
        // these elements meet, as it writes them, with the font chosen in FontSectionUC.
        var FontTextPage = new FontModel { FontName = "Dubai Medium", FontSize = 21 };
        // The "./#" prefix passes through unchanged as the Span's FontFamily value.
        const string HafsFontSource = "./#KFGQPC Uthmanic Script Hafs Ex1 Regular";
        var str = @"<html><head><style>
		@font-face {
			font-family: """ + FontTextPage.FontName + @""";
			font-weight: 400;
			}
		.page-content-wrapper {
				font-family: " + FontTextPage.FontName + @";
				font-size: " + FontTextPage.FontSize + @"px;
				text-align: left;
                color: #2E2E2E;
                direction: rtl;
			}
			h1 {
			    margin: 0;
				font-size: 1.6em;
			}
			h3 {
			    margin: 0;
				font-size: 1.4em;
			}
		.g-aya {
			color: #494179;
			font-size: 1.1em;
            font-family: " + HafsFontSource + @";
			}
		.g-paragraph {
			margin: 7px 0;
				text-align: justify;
				font-size: 1em;
			}
		.g-paragraph:hover {
			background: #f5f5f5;
		}
html, body { 
                background:#FFF7EE;
direction: rtl;
}
	</style></head><body>";
        str = str + @"<div class=""page-content-wrapper""><h1>t</h1><p class=""g-paragraph"">a <span class=""g-aya"">b</span></p><h3>s</h3></div>" + @"</body></html>";

        // Worked sizes: h1 gives 21 × 1.6 = 33.6px, h3 gives 21 × 1.4 = 29.4px, g-aya gives 21 ×
        // 1.1 = 23.1px, and g-paragraph's 1em stays 21px. The hover rule and the html/body
        // background add no attribute. Colors come out lowercased.
        var xaml = HtmlToXamlConverter.ConvertHtmlToXaml(str, true);

        // The wrapper's rules reach its content; em sizes (h1 1.6em, h3 1.4em, g-aya 1.1em) are
        // taken from its 21px, so every size keeps the px the caller rewrites.
        Assert.Equal($"<FlowDocument {Ns} FlowDirection=\"RightToLeft\">" +
            "<Paragraph FontFamily=\"Dubai Medium\" FontSize=\"33.6px\" TextAlignment=\"Left\" Foreground=\"#2e2e2e\" FlowDirection=\"RightToLeft\" FontWeight=\"Bold\"><Run Text=\"t\" /></Paragraph>" +
            "<Paragraph FontFamily=\"Dubai Medium\" FontSize=\"21px\" TextAlignment=\"Justify\" Foreground=\"#2e2e2e\" FlowDirection=\"RightToLeft\"><Run Text=\"a \" />" +
            "<Span Foreground=\"#494179\" FontSize=\"23.1px\" FontFamily=\"./#KFGQPC Uthmanic Script Hafs Ex1 Regular\"><Run Text=\"b\" /></Span></Paragraph>" +
            "<Paragraph FontFamily=\"Dubai Medium\" FontSize=\"29.4px\" TextAlignment=\"Left\" Foreground=\"#2e2e2e\" FlowDirection=\"RightToLeft\" FontWeight=\"Bold\"><Run Text=\"s\" /></Paragraph></FlowDocument>", xaml);
    }
}
