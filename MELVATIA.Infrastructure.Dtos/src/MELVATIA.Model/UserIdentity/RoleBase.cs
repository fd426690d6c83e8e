namespace MELVATIA.Model.UserIdentity;

/// <summary>
/// Base entity of a role.
/// </summary>
public class RoleBase
{
    public int RoleId { get; set; }

    public string Name { get; set; }
}
