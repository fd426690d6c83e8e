/*
 * Holds an address as plain text fields. State, country and county are kept as nullable ids rather
 * than names, and there is an optional coordinate pair.
 */
using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Common.OwnedTypes;

/// <summary>
/// An owned address.
/// </summary>
public class AddressObjBase
{
    [Display(Name = "Address 1")]
    public string Address1 { get; set; }

    [Display(Name = "Address 2")]
    public string Address2 { get; set; }

    [Display(Name = "Address 3")]
    public string Address3 { get; set; }

    [Display(Name = "City")]
    public string City { get; set; }

    /// <summary>
    /// Labelled State on screen, although the property is named GoverningDistrictId.
    /// </summary>
    [Display(Name = "State")]
    public int? GoverningDistrictId { get; set; }

    [Display(Name = "Country")]
    public int? CountryId { get; set; }

    [Display(Name = "County")]
    public int? CountyId { get; set; }

    [Display(Name = "Postal Code")]
    public string PostalCode { get; set; }

    /// <summary>
    /// Latitude and Longitude are separate nullable values, and nothing here requires both to be
    /// set together.
    /// </summary>
    [Display(Name = "Latitude")]
    public decimal? Latitude { get; set; }

    [Display(Name = "Longitude")]
    public decimal? Longitude { get; set; }
}
