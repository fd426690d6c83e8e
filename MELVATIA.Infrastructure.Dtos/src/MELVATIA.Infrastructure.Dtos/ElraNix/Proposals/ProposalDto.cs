/*
 * Holds proposal view data with customer details, bid versions, and current and new financial
 * snapshots. FinancialsHaveChanged compares the two snapshots, GetChanges subtracts them field by
 * field, and ChangesReviewed records the approval that ProposalDtoValidator requires when they
 * differ while bidding.
 */
using MELVATIA.Common.Enums;
using MELVATIA.Infrastructure.Dtos.ChangeLog;
using MELVATIA.Model.ElraNix;
using FluentValidation;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Infrastructure.Dtos.ElraNix.Proposals;

public class ProposalDto : ProposalBase
{
    public string CustomerName { get; set; }

    public bool CustomerIsActive { get; set; }

    public string ContactTypeName { get; set; }

    public ProjectStatusTypeEnum ProjectStatusId { get; set; }

    public List<BiddingDto> ProposalVersions { get; set; }
    public int LatestBiddingId { get; set; }

    [Display(Name = "Version Name")]
    [StringLength(20, ErrorMessage = "{0} must be < {1} characters.")]
    public string RevisionName { get; set; }
    [Display(Name = "Bid Due Date")]
    public DateTime? BidDueDate { get; set; }
    public FinancialLineItemDto CurrentVersion { get; set; }
    public FinancialLineItemDto NewVersion { get; set; }

    /// <summary>
    /// False when either snapshot is missing, so an absent side never counts as a change; otherwise
    /// the result depends on FinancialLineItemDto.Equals.
    /// </summary>
    public bool FinancialsHaveChanged
    {
        get
        {
            if (CurrentVersion == null || NewVersion == null) return false;

            return !CurrentVersion.Equals(NewVersion);
        }
    }

    [Display(Name = "I have reviewed and approve the changes outlined above.  The project will revert back to an estimating status and the current version will no longer be active.")]
    public bool ChangesReviewed { get; set; }

    /// <summary>
    /// Each field is new minus current; for example, a total value of 12000 against 10000 gives
    /// 2000. Both snapshots must be non-null, and fields other than these four stay at their
    /// defaults.
    /// </summary>
    public FinancialLineItemDto GetChanges()
    {
        FinancialLineItemDto fliDto = new();

        fliDto.TotalValue = NewVersion.TotalValue - CurrentVersion.TotalValue;
        fliDto.Cost = NewVersion.Cost - CurrentVersion.Cost;
        fliDto.LaborCost = NewVersion.LaborCost - CurrentVersion.LaborCost;
        fliDto.LaborHours = NewVersion.LaborHours - CurrentVersion.LaborHours;

        return fliDto;
    }

    public FinancialsDto FinancialsDto { get; set; }
}
