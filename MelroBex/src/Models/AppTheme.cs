namespace MelroBex.Models
{
    /// <summary>
    /// The names are ControlzEx base colour names: ThemeSelectorService builds "{theme}.Green" from them.
    /// </summary>
    public enum AppTheme
    {
        Light,
        Dark
    }
}
