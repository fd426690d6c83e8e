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

    public decimal? LaborHours { get; set; }

    public FinancialsLineItemType LineItemType { get; set; }
}
