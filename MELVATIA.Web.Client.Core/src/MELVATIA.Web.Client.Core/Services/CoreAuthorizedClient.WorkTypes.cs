using MELVATIA.Infrastructure.Dtos;
using MELVATIA.Infrastructure.Dtos.ChangeLog;
using MELVATIA.Infrastructure.Dtos.Gateway;

namespace MELVATIA.Web.Client.Core.Services;

public partial class CoreAuthorizedClient
{
    /// <summary>Gets the work types list page.</summary>
    public Task<WorkTypesPageDto> GetWorkTypesPage() => Get<WorkTypesPageDto>("worktypes/page");

    /// <summary>Gets the work type page: the work type (a new one when no id is given) and the work types it can be mapped to.</summary>
    public Task<WorkTypePageDto> GetWorkTypePage(int? workTypeLookupId) => Get<WorkTypePageDto>($"worktype/page/{workTypeLookupId ?? 0}");

    /// <summary>Saves the work type and answers the saved one.</summary>
    public Task<WorkTypeLookupDto> SaveWorkType(WorkTypeLookupDto dto) => Post<WorkTypeLookupDto>("worktype", dto);

    /// <summary>Gets the change order statuses list page.</summary>
    public Task<ChangeOrderStatusesPageDto> GetChangeOrderStatusesPage() => Get<ChangeOrderStatusesPageDto>("changeorderstatuses/page");

    /// <summary>Gets the change order status page: the status (a new one when no id is given) and the status types it can be mapped to.</summary>
    public Task<ChangeOrderStatusPageDto> GetChangeOrderStatusPage(int? changeLogStatusTypeLookupId) => Get<ChangeOrderStatusPageDto>($"changeorderstatus/page/{changeLogStatusTypeLookupId ?? 0}");

    /// <summary>Saves the change order status and answers the saved one.</summary>
    public Task<ChangeLogStatusTypeLookupDto> SaveChangeLogStatusType(ChangeLogStatusTypeLookupDto dto) => Post<ChangeLogStatusTypeLookupDto>("changeorderstatus", dto);
}
