using MELVATIA.Infrastructure.Dtos.Contacts;
using MELVATIA.Infrastructure.Dtos.Gateway;

namespace MELVATIA.Web.Client.Core.Services;

public partial class CoreAuthorizedClient
{
    /// <summary>Gets the project overview page.</summary>
    public Task<ProjectOverviewPageDto> GetProjectOverviewPage(int projectId) => Get<ProjectOverviewPageDto>($"project/{projectId}/overview");

    /// <summary>Gets the project contacts page: the project's contact cards and the companies and people to pick from.</summary>
    public Task<ProjectContactsPageDto> GetProjectContactsPage(int projectId) => Get<ProjectContactsPageDto>($"project/{projectId}/contacts");

    /// <summary>Saves the contact card on its project and answers it as stored.</summary>
    public Task<ContactCardDto> SaveContactCard(ContactCardDto dto) => Post<ContactCardDto>("project/contactcard", dto);

    /// <summary>Removes the contact card and answers it as it was.</summary>
    public Task<ContactCardDto> RemoveContactCard(int contactCardId) => Delete<ContactCardDto>($"project/contactcard/{contactCardId}");
}
