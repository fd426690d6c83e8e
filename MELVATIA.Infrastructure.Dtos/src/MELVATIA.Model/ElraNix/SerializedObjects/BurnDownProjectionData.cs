namespace MELVATIA.Model.ElraNix.SerializedObjects;

/// <summary>
/// Serialized data of a burn down projection.
/// </summary>
public class BurnDownProjectionData
{
}
