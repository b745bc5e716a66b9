using MelroBex.Converters.HtmlConverter;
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
            "<Paragraph Foreground=\"#fff\"><Run Text=\"a \" /><Bold><Run Text=\"b \" /><Italic><Run Text=\"c\" /></Italic></Bold><LineBreak /><Run Text=\"d\" /></Paragraph>" +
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
}
