namespace MELVATIA.Model.ZENVIVIO.SerializedObjects;

/// <summary>
/// Serialized figures of one cost code in a single point of review.
/// </summary>
public class SinglePointOfReviewCostCode
{
    /// <summary>
    /// Gets or sets the cost code lookup id.
    /// </summary>
    public int CostCodeLookupId { get; set; }

    /// <summary>
    /// Gets or sets the cost code name.
    /// </summary>
    public string CostCodeName { get; set; }

    /// <summary>
    /// Gets or sets whether this is the labor cost code.
    /// </summary>
    public bool IsLaborCostCode { get; set; }

    /// <summary>
    /// Gets or sets the original estimated cost.
    /// </summary>
    public decimal OriginalEstimatedCost { get; set; }

    /// <summary>
    /// Gets or sets the estimated cost of the approved change orders.
    /// </summary>
    public decimal ApprovedChangeOrdersEstimatedCost { get; set; }

    /// <summary>
    /// Gets or sets the estimated cost of the pending change orders.
    /// </summary>
    public decimal PendingChangeOrdersEstimatedCost { get; set; }

    /// <summary>
    /// Gets or sets the revised estimated cost.
    /// </summary>
    public decimal RevisedEstimatedCost { get; set; }

    /// <summary>
    /// Gets or sets the cost incurred to date.
    /// </summary>
    public decimal? CostIncurredToDate { get; set; }

    /// <summary>
    /// Gets or sets the open committed costs.
    /// </summary>
    public decimal? OpenCommittedCosts { get; set; }

    /// <summary>
    /// Gets or sets whether the open committed costs are counted.
    /// </summary>
    public bool ShowOpenCommittedCosts { get; set; }

    /// <summary>
    /// Gets or sets the estimated projected remaining cost.
    /// </summary>
    public decimal? EstimatedProjectedRemainingCost { get; set; }

    /// <summary>
    /// Gets or sets whether the estimated projected remaining cost is used.
    /// </summary>
    public bool ShowEstimatedProjectedRemainingCost { get; set; }

    /// <summary>
    /// Gets or sets the percent remaining to spend.
    /// </summary>
    public decimal? PercentRemainingToSpend { get; set; }

    /// <summary>
    /// Gets or sets the projected cost at end of job from the percent remaining to spend.
    /// </summary>
    public decimal? PercentRemainingToSpendProjectedCostEndOfJob { get; set; }

    /// <summary>
    /// Gets or sets the cost-based projected cost at end of job.
    /// </summary>
    public decimal CostBasedProjectedCostEndOfJob { get; set; }

    /// <summary>
    /// Gets or sets the projected cost at end of job.
    /// </summary>
    public decimal ProjectedCostAtEndOfJob { get; set; }

    /// <summary>
    /// Gets or sets the flag text of the projected cost at end of job.
    /// </summary>
    public string ProjectedCostAtEndOfJobFlagText { get; set; }

    /// <summary>
    /// Gets or sets the projected remaining cost.
    /// </summary>
    public decimal ProjectedRemainingCost { get; set; }

    /// <summary>
    /// Gets or sets the cost-based percent complete.
    /// </summary>
    public decimal CostBased { get; set; }

    /// <summary>
    /// Gets or sets the gain/fade percent.
    /// </summary>
    public decimal GainFade { get; set; }
}
