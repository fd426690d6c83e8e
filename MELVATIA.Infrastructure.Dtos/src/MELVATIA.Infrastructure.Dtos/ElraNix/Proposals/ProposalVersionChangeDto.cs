/*
 * Input for moving a project to a new proposal version: the previous and new bid ids, the version
 * name, the bid due date, and whether the new version is primary.
 */
using MELVATIA.Common.Enums;
using MELVATIA.Infrastructure.Dtos.Gateway;
using System;
using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Infrastructure.Dtos.ElraNix.Proposals;

public class ProposalVersionChangeDto
{
    public int ProjectId { get; set; }
    [Display(Name = "Version Name")]
    [StringLength(20, ErrorMessage = "{0} must be < {1} characters.")]
    public string RevisionName { get; set; }
    [Display(Name = "Bid Due Date")]
    public DateTime? BidDueDate { get; set; }
    public int LatestBiddingId { get; set; }
    public int NewBiddingId { get; set; }

    public bool IsPrimary { get; set; }
}
