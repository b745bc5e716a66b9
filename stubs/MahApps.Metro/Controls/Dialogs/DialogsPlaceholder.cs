// Stand-in for the MahApps.Metro.Controls.Dialogs namespace: 002 only imports it, so it holds one empty type.
namespace MahApps.Metro.Controls.Dialogs;

public static class DialogsPlaceholder
{
}
