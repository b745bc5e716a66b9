// Stand-in for the MahApps.Metro.IconPacks namespace: 002 only imports it, so it holds one empty type.
namespace MahApps.Metro.IconPacks;

public static class IconPacksPlaceholder
{
}
