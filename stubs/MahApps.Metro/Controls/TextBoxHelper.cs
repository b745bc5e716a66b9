// Stand-in for MahApps.Metro's TextBoxHelper: the attached ClearTextButton, TextButton and ButtonCommand
// settings of a TextBox.
using System.Windows;
using System.Windows.Input;

namespace MahApps.Metro.Controls;

public static class TextBoxHelper
{
    /// <summary>
    /// Only stores the flag: with no change callback and no template, setting it never clears text
    /// as MahApps' TextBoxHelper does.
    /// </summary>
    public static readonly DependencyProperty ClearTextButtonProperty =
        DependencyProperty.RegisterAttached("ClearTextButton", typeof(bool), typeof(TextBoxHelper), new PropertyMetadata(false));
    public static readonly DependencyProperty TextButtonProperty =
        DependencyProperty.RegisterAttached("TextButton", typeof(bool), typeof(TextBoxHelper), new PropertyMetadata(false));
    public static readonly DependencyProperty ButtonCommandProperty =
        DependencyProperty.RegisterAttached("ButtonCommand", typeof(ICommand), typeof(TextBoxHelper), new PropertyMetadata(null));

    public static bool GetClearTextButton(DependencyObject d) => (bool)d.GetValue(ClearTextButtonProperty);
    public static void SetClearTextButton(DependencyObject d, bool value) => d.SetValue(ClearTextButtonProperty, value);
    public static bool GetTextButton(DependencyObject d) => (bool)d.GetValue(TextButtonProperty);
    public static void SetTextButton(DependencyObject d, bool value) => d.SetValue(TextButtonProperty, value);
    public static ICommand GetButtonCommand(DependencyObject d) => (ICommand)d.GetValue(ButtonCommandProperty);
    public static void SetButtonCommand(DependencyObject d, ICommand value) => d.SetValue(ButtonCommandProperty, value);
}
