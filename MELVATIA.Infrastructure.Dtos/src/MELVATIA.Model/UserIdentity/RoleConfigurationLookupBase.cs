namespace MELVATIA.Model.UserIdentity;

/// <summary>
/// Base entity of a role configuration lookup.
/// </summary>
public class RoleConfigurationLookupBase
{
    public int RoleConfigurationLookupId { get; set; }

    public string Name { get; set; }

    public string Data { get; set; }
}
