// Stand-in for the MaterialDesignThemes.Wpf.Transitions namespace: 002 only imports it, so it holds one empty type.
namespace MaterialDesignThemes.Wpf.Transitions;

public static class TransitionsPlaceholder
{
}
