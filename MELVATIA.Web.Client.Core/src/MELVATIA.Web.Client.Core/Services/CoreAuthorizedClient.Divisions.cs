using MELVATIA.Infrastructure.Dtos;
using MELVATIA.Infrastructure.Dtos.Gateway;

namespace MELVATIA.Web.Client.Core.Services;

public partial class CoreAuthorizedClient
{
    /// <summary>Gets the divisions list page.</summary>
    public Task<DivisionsPageDto> GetDivisionsPage() => Get<DivisionsPageDto>("divisions/page");

    /// <summary>Gets the division page: the division (a new one when no id is given) and the subsidiary choices.</summary>
    public Task<DivisionPageDto> GetDivisionPage(int? divisionId) => Get<DivisionPageDto>($"division/page/{divisionId ?? 0}");

    /// <summary>Saves (or, when marked deleted, deletes) the division and answers the saved one.</summary>
    public Task<DivisionDto> SaveDivisionPage(DivisionDto dto) => Post<DivisionDto>("division/page", dto);

    /// <summary>Gets the subsidiaries list page.</summary>
    public Task<SubsidiariesPageDto> GetSubsidiariesPage() => Get<SubsidiariesPageDto>("subsidiaries/page");

    /// <summary>Gets the subsidiary page: the subsidiary (a new one, with its first division, when no id is given) and its divisions.</summary>
    public Task<SubsidiaryPageDto> GetSubsidiaryPage(int? subsidiaryId) => Get<SubsidiaryPageDto>($"subsidiary/page/{subsidiaryId ?? 0}");

    /// <summary>Saves (or, when marked deleted, deletes) the subsidiary, and a new one's first division, and answers the saved page.</summary>
    public Task<SubsidiaryPageDto> SaveSubsidiaryPage(SubsidiaryPageDto dto) => Post<SubsidiaryPageDto>("subsidiary/page", dto);
}
