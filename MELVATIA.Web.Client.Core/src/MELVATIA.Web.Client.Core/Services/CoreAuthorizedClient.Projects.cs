using MELVATIA.Infrastructure.Dtos.Projects;

namespace MELVATIA.Web.Client.Core.Services;

public partial class CoreAuthorizedClient
{
    /// <summary>
    /// Gets the header of a project (the project pages' layout shows it); whether the given user is on its team.
    /// </summary>
    public Task<ProjectHeaderDto> GetProjectHeader(int projectId, int userId) => Get<ProjectHeaderDto>($"project/{projectId}/header?userId={userId}");
}
