namespace MELVATIA.Model.SELLEMEX.SerializedObjects;

/// <summary>
/// Serialized data of a work breakdown structure.
/// </summary>
public class WBSData
{
    /// <summary>
    /// Gets or sets the ids of the labor codes selected on the WBS.
    /// </summary>
    public List<Wrapper<int>> CostCodeLookupIds { get; set; }
}
