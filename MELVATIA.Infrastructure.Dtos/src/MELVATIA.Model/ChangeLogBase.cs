/*
 * Holds one change log entry of a project. It covers the description, the estimated cost and labor
 * figures, the markup as dollars and as a percent, the submitted price, and lookup ids for the
 * impact, reason and requester.
 */
using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Model;

/// <summary>
/// Base entity of a project change log entry.
/// </summary>
public class ChangeLogBase
{
    public int ChangeLogId { get; set; }

    public int ProjectId { get; set; }

    /// <summary>
    /// Labelled Project Type, but it holds a work type lookup id.
    /// </summary>
    [Display(Name = "Project Type")]
    public int WorkTypeLookupId { get; set; }

    [Display(Name = "Description")]
    public string Description { get; set; }

    [Display(Name = "Estimated Cost")]
    public decimal? EstimatedCost { get; set; }

    [Display(Name = "Estimated Labor Cost")]
    public decimal? EstimatedLaborCost { get; set; }

    [Display(Name = "Estimated Labor Hours")]
    public decimal? EstimatedLaborHours { get; set; }

    /// <summary>
    /// Both markup forms are stored side by side. Nothing in this class derives one from the other,
    /// or from EstimatedCost and SubmittedPrice.
    /// </summary>
    [Display(Name = "Markup $")]
    public decimal? MarkupDollars { get; set; }

    [Display(Name = "Markup %")]
    public decimal? MarkupPercent { get; set; }

    [Display(Name = "Show Markup By Percent")]
    public bool ShowMarkupByPercent { get; set; }

    [Display(Name = "Submitted Price")]
    public decimal? SubmittedPrice { get; set; }

    [Display(Name = "Impact")]
    public int? ChangeLogImpactLookupId { get; set; }

    [Display(Name = "Reason Type")]
    public int? ChangeLogReasonLookupId { get; set; }

    [Display(Name = "Requested By")]
    public int? ChangeLogRequestedByLookupId { get; set; }

    [Display(Name = "Use Estimated Cost Breakdown")]
    public bool UseEstimatedCostBreakdown { get; set; }

    /// <summary>
    /// Kept as text, so letters or leading zeros in the number stay exactly as entered.
    /// </summary>
    [Display(Name = "Proposed Change Order Number")]
    public string ProposedChangeOrderNumber { get; set; }
}
