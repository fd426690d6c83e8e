namespace MELVATIA.Model;

/// <summary>
/// Base entity of a county.
/// </summary>
public class CountyBase
{
    /// <summary>
    /// Gets or sets the id.
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    public string Name { get; set; }
}
