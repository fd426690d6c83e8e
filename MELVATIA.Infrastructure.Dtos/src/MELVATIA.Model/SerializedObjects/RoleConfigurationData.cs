namespace MELVATIA.Model.SerializedObjects;

/// <summary>
/// Serialized data of a role configuration.
/// </summary>
public class RoleConfigurationData
{
}
