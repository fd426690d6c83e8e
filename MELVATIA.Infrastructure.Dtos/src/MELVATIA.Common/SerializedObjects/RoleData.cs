namespace MELVATIA.Common.SerializedObjects;

/// <summary>
/// Serialized data of a role.
/// </summary>
public class RoleData
{
}
