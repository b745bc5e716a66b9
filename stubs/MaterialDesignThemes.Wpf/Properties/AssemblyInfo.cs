// Stand-in for MaterialDesignThemes.Wpf's assembly attributes: the XAML namespace URI 002 uses, and the
// theme dictionary (Themes/Generic.xaml) holding the Card and DrawerHost templates.
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://materialdesigninxaml.net/winfx/xaml/themes", "MaterialDesignThemes.Wpf")]
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
