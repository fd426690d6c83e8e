using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Model;

/// <summary>
/// Base entity of a country.
/// </summary>
public class CountryBase
{
    public int CountryId { get; set; }

    [Display(Name = "Country")]
    public string Name { get; set; }

    public string GoverningDistrictName { get; set; }

    /// <summary>
    /// A plain string; no mask format is enforced here.
    /// </summary>
    public string PostalCodeMask { get; set; }
}
