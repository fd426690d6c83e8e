using MELVATIA.Model.SELLEMEX.SerializedObjects;

namespace MELVATIA.Model.SELLEMEX;

/// <summary>
/// Base entity of a work breakdown structure.
/// </summary>
public class WBSBase
{
    /// <summary>
    /// Gets or sets the serialized data.
    /// </summary>
    public WBSData Data { get; set; }
}
