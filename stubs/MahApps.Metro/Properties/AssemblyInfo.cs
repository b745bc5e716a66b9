// Stand-in for MahApps.Metro's assembly attributes: the XAML namespace URI 002 uses, and the theme
// dictionary (Themes/Generic.xaml) holding the MetroWindow template.
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
