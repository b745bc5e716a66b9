/*
 * One language's name, long name and resume for an author; author.Authors_Trans holds these in
 * memory.
 */
namespace MelroBex.Sqlite.DataModel;

public class author_translator
{
    public long Id { get; set; }

    public long Author_Id { get; set; }

    public string? lang { get; set; }

    public string? name { get; set; }

    public string? long_name { get; set; }

    public string? resume { get; set; }
}
