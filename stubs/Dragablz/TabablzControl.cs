// Stand-in for Dragablz's TabablzControl: a TabControl whose tab headers use HeaderItemTemplate and whose
// header panel is hidden while IsHeaderPanelVisible is false.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Dragablz;

/// <summary>
/// Unlike Dragablz's control, this stub's tabs cannot be dragged, reordered or torn out into new
/// windows.
/// </summary>
public class TabablzControl : TabControl
{
    public static readonly DependencyProperty HeaderItemTemplateProperty = DependencyProperty.Register(
        nameof(HeaderItemTemplate), typeof(DataTemplate), typeof(TabablzControl),
        new PropertyMetadata(null, (d, e) => ((TabablzControl)d).ItemTemplate = (DataTemplate)e.NewValue));
    public static readonly DependencyProperty IsHeaderPanelVisibleProperty = DependencyProperty.Register(
        nameof(IsHeaderPanelVisible), typeof(bool), typeof(TabablzControl),
        new PropertyMetadata(true, (d, e) => ((TabablzControl)d).ShowHeaderPanel()));

    public DataTemplate HeaderItemTemplate { get => (DataTemplate)GetValue(HeaderItemTemplateProperty); set => SetValue(HeaderItemTemplateProperty, value); }
    public bool IsHeaderPanelVisible { get => (bool)GetValue(IsHeaderPanelVisibleProperty); set => SetValue(IsHeaderPanelVisibleProperty, value); }

    public override void OnApplyTemplate()
    {
        base.OnApplyTemplate();
        ShowHeaderPanel();
    }

    void ShowHeaderPanel()
    {
        if (FindTabPanel(this) is { } panel)
            panel.Visibility = IsHeaderPanelVisible ? Visibility.Visible : Visibility.Collapsed;
    }

    static TabPanel FindTabPanel(DependencyObject parent)
    {
        for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
        {
            var child = VisualTreeHelper.GetChild(parent, i);
            if ((child as TabPanel ?? FindTabPanel(child)) is { } found)
                return found;
        }
        return null;
    }
}
