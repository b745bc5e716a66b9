/*
 * Holds a person row and, through person_translation, that person's name in each language.
 */
using System.Collections.Generic;

namespace MelroBex.Sqlite.DataModel;

/// <summary>
/// Person with one translated name per language.
/// </summary>
public class person
{
    public long person_id { get; set; }

    public string slug { get; set; }

    public string date_of_dead { get; set; }

    public string deleted_date { get; set; }

    public string creation_date { get; set; }

    public string updated_date { get; set; }

    /// <summary>
    /// Each person_translation in this collection points back to this person through its person_
    /// property.
    /// </summary>
    public virtual ICollection<person_translation> person_translation { get; set; }
}
