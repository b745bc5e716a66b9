/*
 * Holds one user's first and last name, email and mobile, each as a plain string.
 */
namespace MelroBex.Sqlite.DataModel;

/// <summary>
/// User contact details.
/// </summary>
public class user_info
{
    public long user_info_id { get; set; }

    public string First_Name { get; set; }

    public string Last_Name { get; set; }

    public string Email { get; set; }

    public string Mobile { get; set; }
}
