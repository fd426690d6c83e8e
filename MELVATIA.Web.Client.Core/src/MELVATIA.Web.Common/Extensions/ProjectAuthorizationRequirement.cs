namespace MELVATIA.Web.Common.Extensions;

/// <summary>
/// The policy names that the project pages authorize with (each is also a <see cref="PolicyCode"/> name).
/// </summary>
public static class ProjectAuthorizationRequirement
{
    /// <summary>
    /// May view the project.
    /// </summary>
    public const string ProjectView = PolicyCode.ProjectView;
}
