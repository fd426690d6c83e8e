using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Common.Enums;

/// <summary>
/// How a company presents multiple proposals.
/// </summary>
public enum MultipleProposalTypeEnum
{
    /// <summary>
    /// Numbered from 1, so an unset value of 0 matches neither.
    /// </summary>
    [Display(Name = "Separate")]
    Separate = 1,

    [Display(Name = "Combined")]
    Combined = 2
}
