// Stand-in for MaterialDesignColors' Hue: a named colour with the colour to draw on top of it.
using System.Windows.Media;

namespace MaterialDesignColors;

public class Hue
{
    public Hue(string name, Color color, Color foreground)
    {
        Name = name;
        Color = color;
        Foreground = foreground;
    }

    public string Name { get; }
    public Color Color { get; }
    public Color Foreground { get; }
}
