using MELVATIA.Common.Enums;

namespace MELVATIA.Common.SerializedObjects;

/// <summary>
/// Serialized data of a financial line item.
/// </summary>
public class FinancialLineItemData
{
    public string LineItemName { get; set; }

    public decimal? TotalValue { get; set; }

    public decimal? Cost { get; set; }

    public decimal? LaborCost { get; set; }

    /// <summary>
    /// Labor hours drive CompositeRate: a labor cost of 500 over 20 hours gives 25, and null or
    /// zero hours give 0.
    /// </summary>
    public decimal? LaborHours { get; set; }

    public FinancialsLineItemType LineItemType { get; set; }

    /// <summary>
    /// The version (of a proposal) that the figures are of.
    /// </summary>
    public string Version { get; set; }

    /// <summary>
    /// Labor cost per labor hour; 0 without labor hours.
    /// </summary>
    public decimal CompositeRate => LaborHours > 0 ? (LaborCost ?? 0) / LaborHours.Value : 0;
}
