namespace MelroBex.ViewModels;

/// <summary>
/// Its full name is the navigation key of HomePage.
/// </summary>
public class HomeViewModel
{
}
