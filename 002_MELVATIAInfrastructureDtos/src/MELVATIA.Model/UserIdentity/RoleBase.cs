namespace MELVATIA.Model.UserIdentity;

/// <summary>
/// Base entity of a role.
/// </summary>
public class RoleBase
{
}
