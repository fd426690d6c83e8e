/*
 * Holds a company's record: its name, contact and address details, limits on divisions,
 * subsidiaries and users, an optional SELLEMEX company id, and its settings stored as serialized
 * text.
 */
using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Model;

/// <summary>
/// Base entity of a company.
/// </summary>
public class CompanyBase
{
    public int Id { get; set; }

    /// <summary>
    /// Name is required and limited to 200 characters. In both messages {0} becomes "Company Name".
    /// </summary>
    [Required(ErrorMessage = "{0} is required.")]
    [StringLength(200, ErrorMessage = "{0} must be < {1} characters.")]
    [Display(Name = "Company Name")]
    public string Name { get; set; }

    [Display(Name = "Address")]
    public string Address { get; set; }

    [Display(Name = "Address 2")]
    public string Address2 { get; set; }

    [Display(Name = "City")]
    public string City { get; set; }

    [Display(Name = "State")]
    public int? GoverningDistrictId { get; set; }

    [Display(Name = "Country")]
    public int? CountryId { get; set; }

    [Display(Name = "Zip Code")]
    public string ZipCode { get; set; }

    [Display(Name = "Phone")]
    public string Phone { get; set; }

    [Display(Name = "Website")]
    public string Website { get; set; }

    [Display(Name = "Logo")]
    public string Logo { get; set; }

    /// <summary>
    /// The three limits are plain ints that default to 0, and nothing in this class enforces them.
    /// </summary>
    [Display(Name = "Max Number Of Divisions")]
    public int MaxNumberOfDivisions { get; set; }

    [Display(Name = "Max Number Of Subsidiaries")]
    public int MaxNumberOfSubsidiaries { get; set; }

    [Display(Name = "Max Number Of Users")]
    public int MaxNumberOfUsers { get; set; }

    [Display(Name = "SELLEMEX Company Id")]
    public int? SellemexCompanyId { get; set; }

    /// <summary>
    /// If this text is read with TextJsonSerializer.DeserializeJson&lt;CompanySettingsData&gt;, an
    /// empty or whitespace value yields null, not default settings.
    /// </summary>
    public string CompanySettingsData { get; set; }
}
