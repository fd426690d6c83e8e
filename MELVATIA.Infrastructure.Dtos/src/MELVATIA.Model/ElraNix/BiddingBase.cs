using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Model.ElraNix;

/// <summary>
/// Base entity of a project's bidding.
/// </summary>
public class BiddingBase
{
    /// <summary>
    /// Gets or sets the revision (version) name.
    /// </summary>
    [Display(Name = "Version Name")]
    [StringLength(20, ErrorMessage = "{0} must be < {1} characters.")]
    public string RevisionName { get; set; }

    /// <summary>
    /// Gets or sets the bid due date.
    /// </summary>
    [Display(Name = "Bid Due Date")]
    public DateTime? BidDueDate { get; set; }

    /// <summary>
    /// Gets or sets the notes.
    /// </summary>
    [Display(Name = "Notes")]
    public string Notes { get; set; }

    /// <summary>
    /// Gets or sets the description.
    /// </summary>
    [Display(Name = "Description")]
    public string Description { get; set; }
}
