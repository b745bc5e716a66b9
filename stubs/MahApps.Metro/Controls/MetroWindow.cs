// Stand-in for MahApps.Metro's MetroWindow: a window whose content sits under a title bar painted with
// WindowTitleBrush, showing Title through TitleTemplate in TitleForeground (template in Themes/Generic.xaml).
using System.Windows;
using System.Windows.Media;

namespace MahApps.Metro.Controls;

/// <summary>
/// Only these three title properties exist in this stub, while MahApps.Metro's MetroWindow has many
/// more, such as ShowTitleBar and Flyouts.
/// </summary>
public class MetroWindow : Window
{
    static MetroWindow() => DefaultStyleKeyProperty.OverrideMetadata(typeof(MetroWindow), new FrameworkPropertyMetadata(typeof(MetroWindow)));

    public static readonly DependencyProperty WindowTitleBrushProperty = DependencyProperty.Register(
        nameof(WindowTitleBrush), typeof(Brush), typeof(MetroWindow), new PropertyMetadata(Brushes.Transparent));
    public static readonly DependencyProperty TitleForegroundProperty = DependencyProperty.Register(
        nameof(TitleForeground), typeof(Brush), typeof(MetroWindow), new PropertyMetadata(Brushes.Black));
    public static readonly DependencyProperty TitleTemplateProperty = DependencyProperty.Register(
        nameof(TitleTemplate), typeof(DataTemplate), typeof(MetroWindow));

    public Brush WindowTitleBrush { get => (Brush)GetValue(WindowTitleBrushProperty); set => SetValue(WindowTitleBrushProperty, value); }
    public Brush TitleForeground { get => (Brush)GetValue(TitleForegroundProperty); set => SetValue(TitleForegroundProperty, value); }
    public DataTemplate TitleTemplate { get => (DataTemplate)GetValue(TitleTemplateProperty); set => SetValue(TitleTemplateProperty, value); }
}
