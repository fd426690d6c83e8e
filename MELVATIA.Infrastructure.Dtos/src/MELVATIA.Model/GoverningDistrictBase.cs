namespace MELVATIA.Model;

/// <summary>
/// Base entity of a governing district (state).
/// </summary>
public class GoverningDistrictBase
{
    /// <summary>
    /// Gets or sets the governing district id.
    /// </summary>
    public int GoverningDistrictId { get; set; }

    /// <summary>
    /// Gets or sets the country id.
    /// </summary>
    public int CountryId { get; set; }

    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    public string Name { get; set; }
}
