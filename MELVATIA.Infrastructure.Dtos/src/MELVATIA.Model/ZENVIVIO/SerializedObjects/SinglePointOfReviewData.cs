using MELVATIA.Common.Enums;
using MELVATIA.Common.SerializedObjects;

namespace MELVATIA.Model.ZENVIVIO.SerializedObjects;

/// <summary>
/// Serialized data of a single point of review.
/// </summary>
public class SinglePointOfReviewData
{
    /// <summary>
    /// Gets or sets the contract start date.
    /// </summary>
    public DateTime StartDate { get; set; }

    /// <summary>
    /// Gets or sets the contract end date.
    /// </summary>
    public DateTime EndDate { get; set; }

    /// <summary>
    /// Gets or sets when the MELVATIA data was last updated.
    /// </summary>
    public DateTimeOffset? MELVATIADateTime { get; set; }

    /// <summary>
    /// Gets or sets when the change log data was last updated.
    /// </summary>
    public DateTimeOffset? ChangeLogDateTime { get; set; }

    /// <summary>
    /// Gets or sets when the SELLEMEX data was last updated.
    /// </summary>
    public DateTime? SELLEMEXLastUpdatedDateTime { get; set; }

    /// <summary>
    /// Gets or sets the contract financial line items.
    /// </summary>
    public List<FinancialLineItemData> ContractFinancials { get; set; }

    /// <summary>
    /// Gets the original contract line item (the contract line of the contract financials).
    /// </summary>
    public FinancialLineItemData OriginalContractLineItem => ContractFinancials?.FirstOrDefault(f => f.LineItemType == FinancialsLineItemType.Contract);

    /// <summary>
    /// Gets the revised contract line item (the total project line, change orders included, of the contract financials).
    /// </summary>
    public FinancialLineItemData RevisedContractLineItem => ContractFinancials?.FirstOrDefault(f => f.LineItemType == FinancialsLineItemType.TotalProject);

    /// <summary>
    /// Gets or sets the labor cost code figures.
    /// </summary>
    public SinglePointOfReviewCostCode LaborCostCodeData { get; set; }

    /// <summary>
    /// Gets or sets the figures of the other cost codes.
    /// </summary>
    public List<SinglePointOfReviewCostCode> CostCodeData { get; set; }

    /// <summary>
    /// Gets or sets the SELLEMEX percent complete.
    /// </summary>
    public double? SellemexComplete { get; set; }

    /// <summary>
    /// Gets or sets the SELLEMEX end of job projected labor cost gain/fade from the original estimate.
    /// </summary>
    public decimal? SellemexEndOfJobProjectedLaborCostGainFadeFromOriginalEstimate { get; set; }

    /// <summary>
    /// Gets or sets the project manager's percent complete.
    /// </summary>
    public decimal? ProjectManagerPercentComplete { get; set; }

    /// <summary>
    /// Gets or sets the project completion percent.
    /// </summary>
    public double ProjectCompletion { get; set; }

    /// <summary>
    /// Gets or sets the total original estimated cost.
    /// </summary>
    public decimal TotalOriginalEstimatedCost { get; set; }

    /// <summary>
    /// Gets or sets the total projected cost at end of job.
    /// </summary>
    public decimal TotalProjectedCostAtEndOfJob { get; set; }

    /// <summary>
    /// Gets or sets the total original estimated profit.
    /// </summary>
    public decimal TotalOriginalEstimatedProfit { get; set; }

    /// <summary>
    /// Gets or sets the total approved change orders estimated cost.
    /// </summary>
    public decimal TotalApprovedChangeOrdersEstimatedCost { get; set; }

    /// <summary>
    /// Gets or sets the total projected profit.
    /// </summary>
    public decimal TotalProjectedProfit { get; set; }

    /// <summary>
    /// Gets or sets the gross billed amount.
    /// </summary>
    public decimal? GrossBilled { get; set; }

    /// <summary>
    /// Gets or sets the retention percent.
    /// </summary>
    public decimal? RetentionPercent { get; set; }

    /// <summary>
    /// Gets or sets the net billed amount.
    /// </summary>
    public decimal NetBilled { get; set; }

    /// <summary>
    /// Gets or sets the cost incurred to date.
    /// </summary>
    public decimal CostIncurredToDate { get; set; }

    /// <summary>
    /// Gets or sets the over/under billings.
    /// </summary>
    public decimal OverUnderBillings { get; set; }

    /// <summary>
    /// Gets or sets the projected gross margin percent.
    /// </summary>
    public decimal? ProjectedGrossMarginPercent { get; set; }
}
