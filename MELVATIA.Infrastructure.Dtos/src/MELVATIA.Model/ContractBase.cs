/*
 * Holds a project's contract: the award, start and end dates, the contract type id, the tax
 * exemption flag, the retention percent, the original labor estimates and the revised amount.
 */
using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Model;

/// <summary>
/// Base entity of a project contract.
/// </summary>
public class ContractBase
{
    public int ContractId { get; set; }

    public int ProjectId { get; set; }

    [Display(Name = "Awarded Date")]
    public DateTime? AwardedDate { get; set; }

    [Display(Name = "Contract Type")]
    public int? ContractTypeId { get; set; }

    [Display(Name = "Start Date")]
    public DateTime? StartDate { get; set; }

    /// <summary>
    /// Nothing here ties EndDate to StartDate, and either date may be null on its own.
    /// </summary>
    [Display(Name = "End Date")]
    public DateTime? EndDate { get; set; }

    [Display(Name = "Tax Exempt")]
    public bool IsTaxExempt { get; set; }

    /// <summary>
    /// Nullable, so an unset retention stays distinct from 0.
    /// </summary>
    [Display(Name = "Retention %")]
    public decimal? RetentionPercent { get; set; }

    [Display(Name = "Original Estimated Labor Cost")]
    public decimal? OriginalEstimatedLaborCost { get; set; }

    [Display(Name = "Original Estimated Labor Hours")]
    public decimal? OriginalEstimatedLaborHours { get; set; }

    [Display(Name = "Revised Contract Amount")]
    public decimal? RevisedContractAmount { get; set; }
}
