/*
 * Input for creating a proposal on a project, requiring a customer and an explicit answer about
 * copying from the primary proposal.
 */
using MELVATIA.Infrastructure.Dtos.Contacts;
using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Infrastructure.Dtos.ElraNix.Proposals;

public class CreateProposalDto
{
    [Display(Name = "Customer")]
    [Required(ErrorMessage = "{0} is required.")]
    public CustomerDto CustomerDto { get; set; }

    /// <summary>
    /// Nullable so that Required can reject a missing answer, since a plain bool would default to
    /// false.
    /// </summary>
    [Display(Name = "Would you like to copy values from the primary proposal?")]
    [Required(ErrorMessage = "{0} is required.")]
    public bool? CopyFromPrimary { get; set; }

    public int ProjectId { get; set; }
    public int? BiddingId { get; set; }
}
