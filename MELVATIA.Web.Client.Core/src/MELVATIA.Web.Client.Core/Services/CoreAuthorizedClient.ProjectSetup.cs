using MELVATIA.Infrastructure.Dtos.Gateway;
using MELVATIA.Infrastructure.Dtos.Gateway.ChangeLogs;

namespace MELVATIA.Web.Client.Core.Services;

public partial class CoreAuthorizedClient
{
    /// <summary>Gets the project setup page: the project's setup data and the lists its sections choose from.</summary>
    public Task<ProjectSetupPageDto> GetProjectSetupPage(int projectId) => Get<ProjectSetupPageDto>($"project/{projectId}/setup/page");

    /// <summary>Saves the project setup data and answers the saved data.</summary>
    public Task<ProjectSetupDataDto> SaveProjectSetupPage(ProjectSetupDataDto dto) => Post<ProjectSetupDataDto>("project/setup/page", dto);

    /// <summary>Deletes the project and answers the number of rows removed.</summary>
    public Task<int?> DeleteProject(int projectId) => Delete<int?>($"project/{projectId}");

    /// <summary>Gets the contract review of a project that becomes contracted: its change logs, contract financials and ZENVIVIO data.</summary>
    public Task<ContractReviewPageDto> GetContractReviewPage(int projectId) => Get<ContractReviewPageDto>($"project/{projectId}/contractreview/page");
}
