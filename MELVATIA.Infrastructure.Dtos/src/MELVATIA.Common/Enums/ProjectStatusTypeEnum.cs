/*
 * Numbers the project statuses from 1 to 7. Statuses.GetAvailableStatuses sorts its result by
 * these numbers, so Lost always comes last in that list.
 */
using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Common.Enums;

/// <summary>
/// Project statuses.
/// </summary>
public enum ProjectStatusTypeEnum
{
    [Display(Name = "Requested")]
    Requested = 1,

    [Display(Name = "Bidding")]
    Bidding = 2,

    [Display(Name = "Issued")]
    Issued = 3,

    [Display(Name = "Awarded")]
    Awarded = 4,

    [Display(Name = "Contracted")]
    Contracted = 5,

    [Display(Name = "Complete")]
    Complete = 6,

    [Display(Name = "Lost")]
    Lost = 7
}
