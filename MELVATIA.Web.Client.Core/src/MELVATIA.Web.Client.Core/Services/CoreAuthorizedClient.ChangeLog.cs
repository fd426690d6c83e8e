using MELVATIA.Infrastructure.Dtos.Gateway;
using MELVATIA.Infrastructure.Dtos.Gateway.ChangeLogs;

namespace MELVATIA.Web.Client.Core.Services;

public partial class CoreAuthorizedClient
{
    /// <summary>Gets the change log page of a project: its change logs and proposals, and the list choices.</summary>
    public Task<ChangeLogPageDto> GetProjectChangeLogPage(int projectId) => Get<ChangeLogPageDto>($"project/{projectId}/changelog/page");

    /// <summary>Saves the project's change logs (those left out are removed) and answers the saved ones.</summary>
    public Task<ProjectChangeLogsDto> SaveProjectChangeLogs(ProjectChangeLogsDto dto) => Post<ProjectChangeLogsDto>("project/changelogs", dto);
}
