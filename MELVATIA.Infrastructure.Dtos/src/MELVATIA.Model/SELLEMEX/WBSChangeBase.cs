using MELVATIA.Model.SELLEMEX.SerializedObjects;

namespace MELVATIA.Model.SELLEMEX;

/// <summary>
/// Base entity of a work breakdown structure change.
/// </summary>
public class WBSChangeBase
{
    /// <summary>
    /// Gets or sets the WBS change id.
    /// </summary>
    public int WBSChangeId { get; set; }

    /// <summary>
    /// Gets or sets the WBS id.
    /// </summary>
    public int WBSId { get; set; }

    /// <summary>
    /// Gets or sets the change order id.
    /// </summary>
    public int? ChangeOrderId { get; set; }

    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Gets or sets the implementation date.
    /// </summary>
    public DateTime? ImplementationDate { get; set; }

    /// <summary>
    /// Gets or sets the serialized data.
    /// </summary>
    public WBSChangeData Data { get; set; }
}
