using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Common.Enums;

/// <summary>
/// Change log status types.
/// </summary>
public enum ChangeLogStatusTypeEnum
{
    /// <summary>
    /// None is 0, the default of an unset field, and has no display name.
    /// </summary>
    None = 0,

    [Display(Name = "Draft")]
    Draft = 1,

    [Display(Name = "Submitted")]
    Submitted = 2,

    [Display(Name = "Proposed")]
    Proposed = 3,

    [Display(Name = "Sent To Client")]
    SentToClient = 4,

    [Display(Name = "In Field CO Approval")]
    InFieldCoApproval = 5,

    [Display(Name = "Approved")]
    Approved = 6,

    [Display(Name = "Contract Approved")]
    ContractApproved = 7,

    // The same status type as Approved, under the name that the change log's contract checks use.
    [Display(Name = "Approved")]
    ApprovedAndPartOfContract = Approved,

    /// <summary>
    /// No member has the value 8; ApprovedAndPartOfContract shares 6 with Approved.
    /// </summary>
    [Display(Name = "Included")]
    Included = 9
}
