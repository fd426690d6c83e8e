namespace MELVATIA.Model;

/// <summary>
/// Base entity of a project.
/// </summary>
public class ProjectBase
{
}
