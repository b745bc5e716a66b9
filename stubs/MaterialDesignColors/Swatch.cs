// Stand-in for MaterialDesignColors' Swatch: a named palette of primary hues (lightest first) and optional accent hues.
namespace MaterialDesignColors;

public class Swatch
{
    public Swatch(string name, IEnumerable<Hue> primaryHues, IEnumerable<Hue> accentHues)
    {
        Name = name;
        PrimaryHues = primaryHues.ToList();
        AccentHues = accentHues.ToList();
    }

    public string Name { get; }
    public IList<Hue> PrimaryHues { get; }
    public IList<Hue> AccentHues { get; }
    public Hue ExemplarHue => PrimaryHues[5];
    public bool IsAccented => AccentHues.Count > 0;
}
