// Stand-in for the Dragablz.Themes namespace: 002 only imports it, so it holds one empty type.
namespace Dragablz.Themes;

public static class ThemesPlaceholder
{
}
