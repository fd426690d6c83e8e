using MELVATIA.Infrastructure.Dtos.Enums;
using MELVATIA.Infrastructure.Dtos.Gateway;
using MELVATIA.Model.Enums;

namespace MELVATIA.Web.Client.Core.Services;

public partial class CoreAuthorizedClient
{
    /// <summary>Gets the dashboard page: the current (or archived) projects, the users, and the report of the projects of the job type and user given, or only the parts named by <paramref name="loading"/>.</summary>
    public Task<CoreDashboardPageDto> GetDashboardPage(bool showArchive, JobTypeEnum? jobType, int? userId, DashboardLoadingEnum? loading) => Get<CoreDashboardPageDto>($"dashboard/page?showArchive={showArchive}"
        + (jobType == null ? "" : $"&jobType={(int)jobType}") + (userId == null ? "" : $"&userId={userId}") + (loading == null ? "" : $"&loading={(int)loading}"));
}
