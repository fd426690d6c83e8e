using MELVATIA.Infrastructure.Dtos.Gateway;
using MELVATIA.Infrastructure.Dtos.SELLEMEX;

namespace MELVATIA.Web.Client.Core.Services;

public partial class CoreAuthorizedClient
{
    /// <summary>Gets the project's SELLEMEX page: its link and, when asked, the SELLEMEX projects that can be linked.</summary>
    public Task<SELLEMEXInterconnectionPageDto> GetSELLEMEXInterconnectionPage(int projectId, bool includeSELLEMEXProjects) => Get<SELLEMEXInterconnectionPageDto>($"project/{projectId}/sellemex/page?includeSELLEMEXProjects={includeSELLEMEXProjects}");

    /// <summary>Stores the project's link to a SELLEMEX project (or that it is not in SELLEMEX) and answers the linked details.</summary>
    public Task<SELLEMEXDetailsDto> AddSELLEMEXProjectConnection(SELLEMEXDetailsDto dto) => Post<SELLEMEXDetailsDto>("project/sellemex/connection", dto);

    /// <summary>Removes the project's SELLEMEX link; whether it was removed.</summary>
    public Task<bool> RemoveSELLEMEXProjectConnection(int projectId) => Delete<bool>($"project/{projectId}/sellemex/connection");
}
