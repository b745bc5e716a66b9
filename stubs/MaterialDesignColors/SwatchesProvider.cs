// Stand-in for MaterialDesignColors' SwatchesProvider: a few palettes, each spread from one base colour
// (and one accent colour) into ten primary hues (50..900) and four accent hues.
using System.Windows.Media;

namespace MaterialDesignColors;

public class SwatchesProvider
{
    public IEnumerable<Swatch> Swatches { get; } = new[]
    {
        Make("red", "#F44336", "#FF5252"),
        Make("blue", "#2196F3", "#448AFF"),
        Make("teal", "#009688", "#64FFDA"),
        Make("green", "#4CAF50", "#69F0AE"),
        Make("amber", "#FFC107", "#FFD740"),
        Make("brown", "#795548", null),
        Make("grey", "#9E9E9E", null),
    };

    static Swatch Make(string name, string primary, string accent) => new(name,
        new[] { "50", "100", "200", "300", "400", "500", "600", "700", "800", "900" }
            .Select((n, i) => MakeHue("Primary" + n, primary, (5 - i) * 0.16)),
        accent == null ? [] : new[] { ("100", 0.4), ("200", 0.2), ("400", 0.0), ("700", -0.2) }
            .Select(a => MakeHue("Accent" + a.Item1, accent, a.Item2)));

    // shift > 0 mixes the colour towards white, shift < 0 towards black.
    static Hue MakeHue(string name, string hex, double shift)
    {
        var c = (Color)ColorConverter.ConvertFromString(hex);
        byte target = shift > 0 ? (byte)255 : (byte)0;
        byte Mix(byte v) => (byte)(v + (target - v) * Math.Abs(shift));
        var color = Color.FromRgb(Mix(c.R), Mix(c.G), Mix(c.B));
        var light = 0.299 * color.R + 0.587 * color.G + 0.114 * color.B > 150;
        return new Hue(name, color, light ? Colors.Black : Colors.White);
    }
}
