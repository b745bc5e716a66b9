// Stand-in for the MaterialDesignColors.ColorManipulation namespace: 002 only imports it, so it holds one empty type.
namespace MaterialDesignColors.ColorManipulation;

public static class ColorManipulationPlaceholder
{
}
