using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Common.Enums;

/// <summary>
/// Modules of the product that a company can use.
/// </summary>
public enum ModulesEnum
{
    /// <summary>
    /// These are the keys of the company settings' Modules dictionary.
    /// </summary>
    [Display(Name = "ElraNix")]
    ElraNix = 1,

    [Display(Name = "SELLEMEX")]
    SELLEMEX = 2,

    [Display(Name = "ZENVIVIO")]
    ZENVIVIO = 3
}
