/*
 * Holds the state of an authorized Blazor page component: current and prior selections for job
 * type, user and archive display, the edit context and dashboard model, the project rows and their
 * SmartishTable instance with its filter operator maps, donut chart data, and a storage key format
 * with settings objects. The job type list is the only field filled at construction; the others
 * keep their default (null) until assigned.
 */
using System.Linq.Expressions;
using System.Security.Claims;

using Blazored.LocalStorage;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;

using SmartishTable;

using MELVATIA.Common.Constants;
using MELVATIA.Common.Enums;
using MELVATIA.Infrastructure.Dtos.Gateway;
using MELVATIA.Infrastructure.Dtos.Projects;
using MELVATIA.Model.Enums;
using MELVATIA.Web.Client.Common;
using MELVATIA.Web.Client.Common.LocalStorage;
using MELVATIA.Web.Common;
using MELVATIA.Web.Common.UserIdentity;

namespace MELVATIA.Web.Client.Core.Pages
{
  [Authorize]
  public partial class Index : ComponentBase
  {
    private JobTypeEnum? oldSelectedJobType;
    private JobTypeEnum? selectedJobType;

    private int? oldSelectedUserId;
    private int? selectedUserId;

    private EditContext editContext;

    #region Model
    private CoreDashboardPageDto dto;

    private List<JobTypeEnum> jobTypes = EnumExtensions.GetList<JobTypeEnum>();

    private List<ProjectDashboardDto> projects;
    #endregion

    #region table

    // The SmartishTable instance.
    private Root<ProjectDashboardDto> projectsTable;

    // Pre-created operator lists to pass to the filter options.
    private Dictionary<string, SmartishTable.Filters.StringOperators> stringOperators;
    private Dictionary<string, SmartishTable.Filters.DateTimeOperators> dateTimeOperators;
    private Dictionary<string, SmartishTable.Filters.NumericOperators> numericOperators;

    private List<Infrastructure.Dtos.Charts.DonutChartDto> chartData;

    #endregion

    /// <summary>
    /// With arguments 5 and 3, string.Format turns this into "DashboardSettingsu5c3", so each
    /// distinct pair of values yields its own key.
    /// </summary>
    private const string DashboardSettingsFormat = "DashboardSettingsu{0}c{1}";

    private string dashboardSettingsKey;

    private DashboardSettings dashboardSettings;

    private SmartishTableSettings initialSettings;

    private ProjectStatusTypeEnum[] statuses;

    private UserClaimBuilder userInfo;

    /// <summary>
    /// Being a nullable bool, this starts as null, which differs from both true and false until a
    /// value is first stored.
    /// </summary>
    private bool? oldShowArchive;
  }
}
