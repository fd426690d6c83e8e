using MELVATIA.Common.Enums;

namespace MELVATIA.Model;

/// <summary>
/// Base entity of a project action.
/// </summary>
public class ProjectActionBase
{
    /// <summary>
    /// The project setup section the action is about (null: none).
    /// </summary>
    public ProjectSectionEnum? ProjectSection { get; set; }
}
