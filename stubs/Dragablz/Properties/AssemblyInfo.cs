// Stand-in for Dragablz's assembly attributes: the XAML namespace URI 002 uses.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://dragablz.net/winfx/xaml/dragablz", "Dragablz")]
