namespace MELVATIA.Model;

/// <summary>
/// Base entity of a project action.
/// </summary>
public class ProjectActionBase
{
}
