/*
 * Lists the building element codes that a record can carry. Each code is shown under a display
 * name that joins the code with its title.
 */
using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Common.Enums;

/// <summary>
/// ASTM UNIFORMAT II building element codes.
/// </summary>
public enum ASTM2CodeEnum
{
    /// <summary>
    /// Values run from 1 to 11 in list order and do not encode the code letters. The default value
    /// 0 matches no member.
    /// </summary>
    [Display(Name = "A10 Foundations")]
    A10 = 1,

    [Display(Name = "A20 Basement Construction")]
    A20 = 2,

    [Display(Name = "B10 Superstructure")]
    B10 = 3,

    [Display(Name = "B20 Exterior Enclosure")]
    B20 = 4,

    [Display(Name = "B30 Roofing")]
    B30 = 5,

    [Display(Name = "C10 Interior Construction")]
    C10 = 6,

    [Display(Name = "C30 Interior Finishes")]
    C30 = 7,

    [Display(Name = "D20 Plumbing")]
    D20 = 8,

    [Display(Name = "D30 HVAC")]
    D30 = 9,

    [Display(Name = "D50 Electrical")]
    D50 = 10,

    [Display(Name = "G20 Site Improvements")]
    G20 = 11
}
