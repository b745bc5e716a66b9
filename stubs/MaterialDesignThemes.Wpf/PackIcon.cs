// Stand-in for MaterialDesignThemes.Wpf's PackIcon: a control with no template that draws its Kind
// itself, as a circle holding the initials of the kind's name (or its number when it has no name).
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MaterialDesignThemes.Wpf;

public class PackIcon : Control
{
    public static readonly DependencyProperty KindProperty = DependencyProperty.Register(
        nameof(Kind), typeof(PackIconKind), typeof(PackIcon),
        new FrameworkPropertyMetadata(default(PackIconKind), FrameworkPropertyMetadataOptions.AffectsRender));

    public PackIconKind Kind
    {
        get => (PackIconKind)GetValue(KindProperty);
        set => SetValue(KindProperty, value);
    }

    protected override Size MeasureOverride(Size constraint) =>
        new(Math.Min(16, constraint.Width), Math.Min(16, constraint.Height));

    protected override void OnRender(DrawingContext dc)
    {
        var size = Math.Min(ActualWidth, ActualHeight);
        if (size <= 0) return;
        var center = new Point(ActualWidth / 2, ActualHeight / 2);
        dc.DrawEllipse(null, new Pen(Foreground, size / 12), center, size / 2 - size / 24, size / 2 - size / 24);

        var name = Kind.ToString();
        // Takes the first two capitals, so a name like AccountCircle gives "AC". The real PackIcon
        // draws the icon's path instead.
        var initials = new string(name.Where(char.IsUpper).Take(2).ToArray());
        var text = new FormattedText(initials.Length > 0 ? initials : name, CultureInfo.InvariantCulture,
            FlowDirection.LeftToRight, new Typeface("Segoe UI"), size / 2,
            Foreground ?? Brushes.Black, VisualTreeHelper.GetDpi(this).PixelsPerDip);
        var scale = Math.Min(1, size * 0.8 / Math.Max(1, text.Width));
        dc.PushTransform(new ScaleTransform(scale, scale, center.X, center.Y));
        dc.DrawText(text, new Point(center.X - text.Width / 2, center.Y - text.Height / 2));
        dc.Pop();
    }
}
