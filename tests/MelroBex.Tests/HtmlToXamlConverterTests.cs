using MelroBex.Converters.HtmlConverter;
using MelroBex.Models;
using Xunit;

namespace MelroBex.Tests;

public class HtmlToXamlConverterTests
{
    private const string Ns = "xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\"";

    [Fact]
    public void DivsAreFlattenedSoParagraphsAreTopLevelBlocks()
    {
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
        var xaml = HtmlToXamlConverter.ConvertHtmlToXaml("{x} &amp; \"q\" &lt;<a href=\"http://a.b/?c=1&d=2\">l</a>", false);

        Assert.Equal($"<Section {Ns}><Paragraph><Run Text=\"{{}}{{x}} &amp; &quot;q&quot; &lt;\" />" +
            "<Hyperlink NavigateUri=\"http://a.b/?c=1&amp;d=2\"><Run Text=\"l\" /></Hyperlink></Paragraph></Section>", xaml);
    }

    [Fact]
    public void ListsHoldOneListItemPerLiWithItsParagraph()
    {
        var xaml = HtmlToXamlConverter.ConvertHtmlToXaml("<ol> <li>one</li> <li><p>two</p></li> </ol>", true);

        Assert.Equal($"<FlowDocument {Ns}><List MarkerStyle=\"Decimal\"><ListItem><Paragraph><Run Text=\"one\" /></Paragraph></ListItem>" +
            "<ListItem><Paragraph><Run Text=\"two\" /></Paragraph></ListItem></List></FlowDocument>", xaml);
    }

    [Fact]
    public void PageWrapperStyleRulesGiveFontFamilyAndPixelSizes()
    {
        // The wrapper FlowDocumenPageText.OnValueChanged writes around a text page, with the font
        // chosen in FontSectionUC (its size is the combo value times 1.5).
        var FontTextPage = new FontModel { FontName = "Dubai Medium", FontSize = 21 };
        const string HafsFontSource = "./#KFGQPC Uthmanic Script Hafs Ex1 Regular";
        var str = @"<html>
                             <head>
                             <meta charset=""utf-8"">
							   <style>
		@font-face {
			font-family: """+ FontTextPage.FontName + @""";
			font-weight: 400;
				font-style: normal;
			}
		.page-content-wrapper {
				font-family: "+ FontTextPage.FontName + @";
				font-size: "+ FontTextPage.FontSize + @"px;
				text-align: left;
                color: #2E2E2E;
                direction: rtl;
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
                font-family: "+ FontTextPage.FontName + @";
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
            font-family: " + HafsFontSource + @";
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
                color: #a52a2a
			}

		.g-footnote-target {
				font-weight: bolder;
				font-size: 1em;
                color: #a52a2a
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
                background:#FFF7EE;
direction: rtl;
                /*overflow: hidden;  Hide scrollbars */
}
	</style>
</head>
<body>";
        str = str + @"<div class=""page-content-wrapper""><h1>t</h1><p class=""g-paragraph"">a <span class=""g-aya"">b</span></p><h3>s</h3></div>" + @"</body></html>";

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
