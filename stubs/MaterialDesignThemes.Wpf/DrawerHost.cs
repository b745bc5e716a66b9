// Stand-in for MaterialDesignThemes.Wpf's DrawerHost: its content, with a left, right and top drawer
// laid over it, each shown while its Is*DrawerOpen flag is true (template in Themes/Generic.xaml).
using System.Windows;
using System.Windows.Controls;

namespace MaterialDesignThemes.Wpf;

/// <summary>
/// Unlike MaterialDesignThemes' DrawerHost, this stub has no bottom drawer and no OpenDrawerCommand
/// or CloseDrawerCommand. Opening a drawer is only a matter of setting these flags.
/// </summary>
public class DrawerHost : ContentControl
{
    static DrawerHost() => DefaultStyleKeyProperty.OverrideMetadata(typeof(DrawerHost), new FrameworkPropertyMetadata(typeof(DrawerHost)));

    public static readonly DependencyProperty IsLeftDrawerOpenProperty = DependencyProperty.Register(
        nameof(IsLeftDrawerOpen), typeof(bool), typeof(DrawerHost), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
    public static readonly DependencyProperty IsRightDrawerOpenProperty = DependencyProperty.Register(
        nameof(IsRightDrawerOpen), typeof(bool), typeof(DrawerHost), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
    public static readonly DependencyProperty IsTopDrawerOpenProperty = DependencyProperty.Register(
        nameof(IsTopDrawerOpen), typeof(bool), typeof(DrawerHost), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
    public static readonly DependencyProperty LeftDrawerContentProperty = DependencyProperty.Register(
        nameof(LeftDrawerContent), typeof(object), typeof(DrawerHost));
    public static readonly DependencyProperty RightDrawerContentProperty = DependencyProperty.Register(
        nameof(RightDrawerContent), typeof(object), typeof(DrawerHost));
    public static readonly DependencyProperty TopDrawerContentProperty = DependencyProperty.Register(
        nameof(TopDrawerContent), typeof(object), typeof(DrawerHost));

    public bool IsLeftDrawerOpen { get => (bool)GetValue(IsLeftDrawerOpenProperty); set => SetValue(IsLeftDrawerOpenProperty, value); }
    public bool IsRightDrawerOpen { get => (bool)GetValue(IsRightDrawerOpenProperty); set => SetValue(IsRightDrawerOpenProperty, value); }
    public bool IsTopDrawerOpen { get => (bool)GetValue(IsTopDrawerOpenProperty); set => SetValue(IsTopDrawerOpenProperty, value); }
    public object LeftDrawerContent { get => GetValue(LeftDrawerContentProperty); set => SetValue(LeftDrawerContentProperty, value); }
    public object RightDrawerContent { get => GetValue(RightDrawerContentProperty); set => SetValue(RightDrawerContentProperty, value); }
    public object TopDrawerContent { get => GetValue(TopDrawerContentProperty); set => SetValue(TopDrawerContentProperty, value); }
}
