using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace MelroBex.Converters.HtmlConverter;

/// <summary>
/// Turns the HTML of book pages into flow-document XAML for XamlReader.Parse. Block elements
/// (div, body, table rows and cells) are flattened, so the top-level blocks are the paragraphs,
/// headings and lists in document order. Inline styles (color, background-color, font-family,
/// font-size, font-weight, font-style, text-align, direction), font color, bgcolor and dir are kept,
/// and so are the rules of &lt;style&gt; elements whose selectors are one element name or one class;
/// head, style and script are dropped, and other tags pass their content through.
/// </summary>
public static class HtmlToXamlConverter
{
    private class Node
    {
        public string Tag;
        public string Text;
        public Node Parent;
        public Dictionary<string, string> Attrs = new();
        public List<Node> Children = new();
    }

    private static readonly HashSet<string> Void = new() { "br", "img", "hr", "meta", "link", "input", "col", "wbr" };
    private static readonly HashSet<string> Skipped = new() { "head", "style", "script", "title" };
    private static readonly HashSet<string> Flat = new() { "html", "body", "div", "section", "article", "header", "footer", "center", "blockquote", "table", "thead", "tbody", "tfoot", "tr", "td", "th", "pre", "form" };
    private static readonly HashSet<string> Blocks = new(Flat) { "p", "h1", "h2", "h3", "h4", "h5", "h6", "ul", "ol", "li" };

    public static string ConvertHtmlToXaml(string html, bool asFlowDocument)
    {
        var root = Parse(html);
        ApplyRules(root, Rules(root));
        var body = Find(root, "body") ?? root;
        var xaml = new StringBuilder();
        WriteBlocks(body.Children, new(), xaml);
        var tag = asFlowDocument ? "FlowDocument" : "Section";
        return $"<{tag} xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\"{Attributes(Styles(body), true)}>{xaml}</{tag}>";
    }

    /// <summary>
    /// Builds the element tree; a closing tag closes up to its open element and is ignored when
    /// none is open.
    /// </summary>
    private static Node Parse(string html)
    {
        var stack = new List<Node> { new Node { Tag = "" } };
        foreach (Match m in Regex.Matches(html, @"<!--.*?-->|<!.*?>|<(/?)\s*([a-zA-Z][a-zA-Z0-9]*)([^>]*)>|[^<]+|<", RegexOptions.Singleline))
        {
            var name = m.Groups[2].Value.ToLowerInvariant();
            if (!m.Groups[2].Success)
            {
                if (!m.Value.StartsWith("<!")) stack[^1].Children.Add(new Node { Text = WebUtility.HtmlDecode(m.Value) });
            }
            else if (m.Groups[1].Value == "/")
            {
                var i = stack.FindLastIndex(n => n.Tag == name);
                if (i > 0) stack.RemoveRange(i, stack.Count - i);
            }
            else
            {
                var node = new Node { Tag = name, Parent = stack[^1] };
                foreach (Match a in Regex.Matches(m.Groups[3].Value, @"([\w-]+)\s*=\s*(?:""([^""]*)""|'([^']*)'|([^\s""'>/]+))"))
                    node.Attrs[a.Groups[1].Value.ToLowerInvariant()] = WebUtility.HtmlDecode(a.Groups[2].Value + a.Groups[3].Value + a.Groups[4].Value);
                stack[^1].Children.Add(node);
                if (!Void.Contains(name) && !m.Groups[3].Value.EndsWith("/")) stack.Add(node);
            }
        }
        return stack[0];
    }

    private static Node Find(Node node, string tag) =>
        node.Tag == tag ? node : node.Children.Select(c => Find(c, tag)).FirstOrDefault(n => n != null);

    private static IEnumerable<Node> All(Node node) => node.Children.SelectMany(All).Prepend(node);

    /// <summary>
    /// Reads the rules of the &lt;style&gt; elements; only selectors that are one element name or one
    /// class are kept, so at-rules, compound selectors and pseudo-classes are left out.
    /// </summary>
    private static List<(string Selector, string Declarations)> Rules(Node root)
    {
        var css = Regex.Replace(string.Concat(All(root).Where(n => n.Tag == "style").SelectMany(n => n.Children).Select(n => n.Text)), @"/\*.*?\*/", "", RegexOptions.Singleline);
        return Regex.Matches(css, @"([^{}]+)\{([^{}]*)\}").SelectMany(m => m.Groups[1].Value.Split(',')
            .Select(s => s.Trim()).Where(s => Regex.IsMatch(s, @"^\.?[a-zA-Z][\w-]*$")).Select(s => (s, m.Groups[2].Value))).ToList();
    }

    /// <summary>
    /// Puts the declarations of the rules that select an element before its inline style, element
    /// rules before class rules, so that later declarations win as they do in CSS.
    /// </summary>
    private static void ApplyRules(Node node, List<(string Selector, string Declarations)> rules)
    {
        var classes = node.Attrs.GetValueOrDefault("class", "").Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var declarations = rules.Where(r => r.Selector == node.Tag || r.Selector[0] == '.' && classes.Contains(r.Selector[1..]))
            .OrderBy(r => r.Selector[0] == '.').Select(r => r.Declarations).ToList();
        if (declarations.Count > 0) node.Attrs["style"] = string.Join(";", declarations.Append(node.Attrs.GetValueOrDefault("style", "")));
        foreach (var child in node.Children.Where(c => c.Tag != null)) ApplyRules(child, rules);
    }

    /// <summary>
    /// Writes block content: runs of inline nodes become one Paragraph, flattened containers pass
    /// their own styles down to the paragraphs inside them.
    /// </summary>
    private static void WriteBlocks(List<Node> nodes, Dictionary<string, string> inherited, StringBuilder xaml)
    {
        var inline = new List<Node>();
        foreach (var node in nodes.Append(null))
        {
            if (node != null && (node.Tag == null || !Blocks.Contains(node.Tag)))
            {
                if (node.Tag == null || !Skipped.Contains(node.Tag)) inline.Add(node);
                continue;
            }
            if (inline.Any(n => !IsBlank(n)))
                WriteParagraph(inline, inherited, xaml);
            inline.Clear();
            if (node == null) continue;
            var styles = Merge(inherited, Styles(node));
            if (Flat.Contains(node.Tag) || node.Tag == "li")
            {
                WriteBlocks(node.Children, styles, xaml);
            }
            else if (node.Tag == "ul" || node.Tag == "ol")
            {
                xaml.Append($"<List MarkerStyle=\"{(node.Tag == "ol" ? "Decimal" : "Disc")}\"{Attributes(Styles(node), true)}>");
                foreach (var item in node.Children.Where(c => !IsBlank(c)))
                {
                    xaml.Append("<ListItem>");
                    WriteBlocks(item.Tag == "li" ? item.Children : new List<Node> { item }, item.Tag == "li" ? Styles(item) : new(), xaml);
                    xaml.Append("</ListItem>");
                }
                xaml.Append("</List>");
            }
            else
            {
                if (node.Tag[0] == 'h')
                {
                    styles["FontWeight"] = "Bold";
                    styles.TryAdd("FontSize", (26 - 2 * (node.Tag[1] - '0')).ToString());
                }
                WriteParagraph(node.Children, styles, xaml);
            }
        }
    }

    private static void WriteParagraph(List<Node> nodes, Dictionary<string, string> styles, StringBuilder xaml)
    {
        xaml.Append($"<Paragraph{Attributes(styles, true)}>");
        // Blank text at either end (the source's line breaks and indents) is left out.
        var first = nodes.FindIndex(n => !IsBlank(n));
        foreach (var node in nodes.Skip(first).Take(nodes.FindLastIndex(n => !IsBlank(n)) - first + 1)) WriteInline(node, xaml);
        xaml.Append("</Paragraph>");
    }

    private static void WriteInline(Node node, StringBuilder xaml)
    {
        if (node.Tag == null)
        {
            xaml.Append($"<Run Text=\"{Escape(Regex.Replace(node.Text, @"\s+", " "))}\" />");
            return;
        }
        if (node.Tag == "br")
        {
            xaml.Append("<LineBreak />");
            return;
        }
        if (Skipped.Contains(node.Tag) || Void.Contains(node.Tag)) return;
        node.Attrs.TryGetValue("href", out var href);
        var tag = node.Tag switch
        {
            "b" or "strong" => "Bold",
            "i" or "em" => "Italic",
            "u" => "Underline",
            "a" when Uri.TryCreate(href, UriKind.Absolute, out _) => "Hyperlink",
            _ => "Span"
        };
        xaml.Append($"<{tag}{(tag == "Hyperlink" ? $" NavigateUri=\"{Escape(href)}\"" : "")}{Attributes(Styles(node), false)}>");
        foreach (var child in node.Children) WriteInline(child, xaml);
        // A block element met inside inline content ends its line.
        xaml.Append(Blocks.Contains(node.Tag) ? $"</{tag}><LineBreak />" : $"</{tag}>");
    }

    private static bool IsBlank(Node node) =>
        node.Tag == null ? string.IsNullOrWhiteSpace(node.Text) : node.Tag != "br" && !Void.Contains(node.Tag) && node.Children.All(IsBlank) || Skipped.Contains(node.Tag);

    /// <summary>
    /// Maps the supported HTML attributes and CSS declarations to XAML property values. An em size
    /// is taken from the nearest ancestor's size, in its unit; values XamlReader could not parse
    /// (unknown colours, other relative sizes, em without a sized ancestor) are left out.
    /// </summary>
    private static Dictionary<string, string> Styles(Node node)
    {
        var styles = new Dictionary<string, string>();
        void Colour(string property, string value)
        {
            value = value.Trim();
            if (Regex.IsMatch(value, "^#([0-9a-fA-F]{3,4}|[0-9a-fA-F]{6}|[0-9a-fA-F]{8})$")
                || System.Drawing.Color.FromName(value) is { IsKnownColor: true, IsSystemColor: false })
                styles[property] = value;
        }
        if (node.Attrs.TryGetValue("color", out var color)) Colour("Foreground", color);
        if (node.Attrs.TryGetValue("bgcolor", out var bgcolor)) Colour("Background", bgcolor);
        if (node.Attrs.TryGetValue("dir", out var dir) && dir is "rtl" or "ltr")
            styles["FlowDirection"] = dir == "rtl" ? "RightToLeft" : "LeftToRight";
        if (!node.Attrs.TryGetValue("style", out var style)) return styles;
        foreach (var declaration in style.Split(';'))
        {
            var parts = declaration.Split(':', 2);
            if (parts.Length < 2) continue;
            var value = parts[1].Trim().ToLowerInvariant();
            var em = Regex.Match(value, @"^(\d+(?:\.\d+)?)em$");
            switch (parts[0].Trim().ToLowerInvariant())
            {
                case "font-family": styles["FontFamily"] = parts[1].Trim().Trim('"', '\''); break;
                case "color": Colour("Foreground", value); break;
                case "background-color": Colour("Background", value); break;
                case "font-size" when Regex.IsMatch(value, @"^\d+(\.\d+)?(px|pt)?$"): styles["FontSize"] = value; break;
                case "font-size" when em.Success && Ancestors(node).Select(a => Styles(a).GetValueOrDefault("FontSize")).FirstOrDefault(s => s != null) is { } size:
                    var number = Regex.Match(size, @"^[\d.]+").Value;
                    styles["FontSize"] = Math.Round(double.Parse(em.Groups[1].Value, CultureInfo.InvariantCulture) * double.Parse(number, CultureInfo.InvariantCulture), 2)
                        .ToString(CultureInfo.InvariantCulture) + size[number.Length..];
                    break;
                case "font-weight" when value is "bold" or "bolder" || int.TryParse(value, out var weight) && weight >= 600: styles["FontWeight"] = "Bold"; break;
                case "font-style" when value is "italic" or "oblique": styles["FontStyle"] = "Italic"; break;
                case "text-align" when value is "left" or "right" or "center" or "justify": styles["TextAlignment"] = char.ToUpper(value[0]) + value[1..]; break;
                case "direction" when value is "rtl" or "ltr": styles["FlowDirection"] = value == "rtl" ? "RightToLeft" : "LeftToRight"; break;
            }
        }
        return styles;
    }

    private static IEnumerable<Node> Ancestors(Node node)
    {
        for (var parent = node.Parent; parent != null; parent = parent.Parent) yield return parent;
    }

    private static Dictionary<string, string> Merge(Dictionary<string, string> inherited, Dictionary<string, string> own)
    {
        var merged = new Dictionary<string, string>(inherited);
        foreach (var style in own) merged[style.Key] = style.Value;
        return merged;
    }

    /// <summary>
    /// TextAlignment exists only on blocks, so inline elements leave it out.
    /// </summary>
    private static string Attributes(Dictionary<string, string> styles, bool block) =>
        string.Concat(styles.Where(s => block || s.Key != "TextAlignment").Select(s => $" {s.Key}=\"{Escape(s.Value)}\""));

    /// <summary>
    /// Escapes a value for an XML attribute; control characters XML cannot hold are dropped, and a
    /// leading '{' would be read as a markup extension, so it gets the "{}" escape.
    /// </summary>
    private static string Escape(string value) =>
        (value.StartsWith("{") ? "{}" : "") + Regex.Replace(value, @"[\x00-\x08\x0B\x0C\x0E-\x1F]", "")
            .Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
}
