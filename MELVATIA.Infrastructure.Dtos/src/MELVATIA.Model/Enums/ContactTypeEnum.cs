/*
 * Lists five contact company types, numbered 1 to 5, with Display names for the UI, so the default
 * 0 matches none of them.
 */
using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Model.Enums;

/// <summary>
/// Contact company types.
/// </summary>
public enum ContactTypeEnum
{
    [Display(Name = "Customer")]
    Customer = 1,

    [Display(Name = "Architect")]
    Architect = 2,

    [Display(Name = "General Contractor")]
    GeneralContractor = 3,

    [Display(Name = "Subcontractor")]
    Subcontractor = 4,

    [Display(Name = "Vendor")]
    Vendor = 5
}
