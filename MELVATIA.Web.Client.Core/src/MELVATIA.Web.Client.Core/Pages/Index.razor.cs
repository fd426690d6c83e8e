/*
 * Backs the dashboard page: it reads the signed-in user's claims, stops unless the user has a
 * company and can view either the dashboard charts or projects, restores that user's dashboard
 * settings from browser local storage and loads the dashboard from the server. The filter
 * properties route changes through their setters: search text and the actions-only flag re-filter
 * locally through Search, while user and job type changes go through ReloadFromServer.
 * ReloadFromServer compares the current filters with the old* fields saved on its previous run to
 * fetch only the report or projects section. Search then narrows dto.Projects into projects.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Blazored.LocalStorage;
using Blazored.Modal.Services;
using MELVATIA.Common;
using MELVATIA.Common.Constants;
using MELVATIA.Common.Enums;
using MELVATIA.Common.Resources;
using MELVATIA.Model.Enums;
using MELVATIA.Infrastructure.Dtos.Charts;
using MELVATIA.Infrastructure.Dtos.Enums;
using MELVATIA.Infrastructure.Dtos.Gateway;
using MELVATIA.Infrastructure.Dtos.Users;
using MELVATIA.Web.Common.UserIdentity;
using MELVATIA.Web.Client.Common.LocalStorage;
using MELVATIA.Web.Client.Common.SmartishTableHelpers;
using SmartishTable;
using SmartishTable.Filters;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using MELVATIA.Web.Common;
using System;
using Microsoft.Extensions.Localization;
using System.Reflection;
using MELVATIA.Web.Client.Core.Services;

namespace MELVATIA.Web.Client.Core.Pages
{
    public partial class Index : ComponentBase
    {
        #region Local Storage
        /// <summary>
        /// Kept inside dashboardSettings so the value is persisted with the rest of the settings;
        /// setting it re-filters at once.
        /// </summary>
        private string GlobalSearch
        {
            get => dashboardSettings.GlobalSearch;
            set
            {
                dashboardSettings.GlobalSearch = value;
                Search();
            }
        }

        private bool ShowProjectActionsOnly
        {
            get => dashboardSettings.ShowProjectActionsOnly;
            set
            {
                dashboardSettings.ShowProjectActionsOnly = value;
                Search();
            }
        }
        #endregion

        /// <summary>
        /// Without a selected user no reload runs here, and the job type only narrows UserList
        /// locally. oldSelectedJobType still differs, so the next reload fetches the report.
        /// </summary>
        private JobTypeEnum? SelectedJobType
        {
            get => selectedJobType;
            set
            {
                selectedJobType = value;
                if (SelectedUserId != null)
                {
                    ReloadFromServer(true);
                }
            }
        }

        /// <summary>
        /// The reload task is not awaited, so the setter returns before the data arrives; passing
        /// true makes the reload call StateHasChanged itself when it finishes.
        /// </summary>
        private int? SelectedUserId
        {
            get => selectedUserId;
            set
            {
                selectedUserId = value;
                ReloadFromServer(true);
            }
        }
        /// <summary>
        /// Returns an empty list rather than null when no users are loaded. Reading it has side
        /// effects: if the selected user lacks the chosen job type (e.g. user 5 has job types {2}
        /// and job type 3 is selected), SelectedUserId is cleared and reloads are started.
        /// </summary>
        private List<UserDto> UserList
        {
            get
            {
                if (dto?.Users == null)
                {
                    return new List<UserDto>();
                }
                var queryable = dto.Users.AsQueryable();
                if (SelectedJobType != null)
                {
                    queryable = queryable.Where(w => w.JobTypeIds.Contains(SelectedJobType.Value));
                }
                var users = queryable.ToList();
                if (SelectedUserId != null && !users.Any(w => w.UserId == SelectedUserId))
                {
                    SelectedUserId = null;
                    ReloadFromServer(true);
                }
                return users;
            }
        }

        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }

        protected override async Task OnInitializedAsync()
        {
            // Created before any early return so the form always has an edit context.
            editContext = new EditContext(this);

            var authState = await authenticationStateTask;
            userInfo = new UserClaimBuilder(authState.User);
            if (userInfo.CompanyId < 1)
            {
                return;
            }

            // Only load the data if they can view the elranix charts or the projects
            if (!userInfo.UserPolicies.ElraNixDashboardChartsAny && !userInfo.UserPolicies.ProjectView)
            {
                return;
            }

            // The key combines user id and company id, so each user keeps separate settings per
            // company.
            dashboardSettingsKey = string.Format(DashboardSettingsFormat, userInfo.UserId, userInfo.CompanyId);

            if (await localStorage.ContainKeyAsync(dashboardSettingsKey))
            {
                dashboardSettings = await localStorage.GetItemAsync<DashboardSettings>(dashboardSettingsKey);
                // Deep copy through JSON serialization
                initialSettings = dashboardSettings.SmartishTableSettings.SerializeJson().DeserializeJson<SmartishTableSettings>();
            }
            else
            {
                dashboardSettings = new DashboardSettings();
            }

            SetStatuses();
            // Builds per-property filter operator maps for the table from the project DTO
            // properties, with Contains, Between and Between as the defaults.
            stringOperators = SmartishTableHelpers.GetStringOperatorsForTypeProperties(dtoProperties, StringOperators.Contains);
            dateTimeOperators = SmartishTableHelpers.GetDateTimeOperatorsForTypeProperties(dtoProperties, DateTimeOperators.Between);
            numericOperators = SmartishTableHelpers.GetNumericOperatorsForTypeProperties(dtoProperties, NumericOperators.Between);

            // When no filter has changed since the previous reload, loadingEnum stays null and the
            // full response becomes dto.
            await ReloadFromServer();

            if (dto != null && dto.DashboardReport != null)
            {
                // Totals are rounded to whole numbers for the donut chart, e.g. a pipeline of
                // 1234.6 becomes 1235.
                chartData = new List<DonutChartDto>
                {
                    new() { Category = "Pipeline", Value = (long)Math.Round(dto.DashboardReport.TotalPipeline) },
                    new() { Category = "Backlog", Value = (long)Math.Round(dto.DashboardReport.TotalBacklog) }
                };
            }
        }

        /// <summary>
        /// Ignores incomplete updates. The passed settings object is stored by reference and its
        /// Page is cleared, so sorts and page size are restored on the next visit but the page
        /// number is not.
        /// </summary>
        private async Task projectsTable_OnDataUpdated(SmartishTableSettings settings)
        {
            if (settings?.ColumnSorts == null || settings.Page == null || settings.PageSize == null)
            {
                return;
            }
            dashboardSettings.SmartishTableSettings = settings;
            dashboardSettings.SmartishTableSettings.Page = null;
            await SaveDashboardSettings();
        }

        private async ValueTask SaveDashboardSettings()
        {
            await localStorage.SetItemAsync(dashboardSettingsKey, dashboardSettings);
        }

        /// <summary>
        /// Chooses what to fetch by comparing filters with the values from the previous call: a
        /// user or job type change sets Report, and an archive toggle adds Projects. For example,
        /// both changing gives Report | Projects, and both sections are nulled and then replaced
        /// from the response.
        /// </summary>
        private async Task ReloadFromServer(bool triggerStateHasChanged = false)
        {
            DashboardLoadingEnum? loadingEnum = null;
            // If they updated the user or jobtype filter we need to reload the report
            if (oldSelectedUserId != SelectedUserId
                || oldSelectedJobType != SelectedJobType)
            {
                loadingEnum = DashboardLoadingEnum.Report;
                // Setting to null shows loading indicator
                dto.DashboardReport = null;
            }
            // oldShowArchive is null until the first reload completes, so an archive toggle before
            // then is not treated as a partial load.
            if (oldShowArchive != null
                && oldShowArchive.Value != dashboardSettings.ShowArchive)
            {
                // GetValueOrDefault yields zero when Report was not set, so the result is Projects
                // alone.
                loadingEnum = loadingEnum.GetValueOrDefault() | DashboardLoadingEnum.Projects;
                // Setting to null shows loading indicator
                dto.Projects = null;
            }
            var response = await coreAuthorizedClient.GetDashboardPage(dashboardSettings.ShowArchive, SelectedJobType, SelectedUserId, loadingEnum);
            // On a null response the old* fields keep their values, so the next call requests the
            // same partial load again and the nulled sections stay in their loading state.
            if (response == null)
            {
                return;
            }

            // No loading specified just default load
            if (loadingEnum == null)
            {
                dto = response;
                if (dto.Users != null)
                {
                    // Distinct sorted job types across all users, e.g. users with {3,1} and {1,2}
                    // give [1,2,3].
                    jobTypes = dto.Users.SelectMany(s => s.JobTypeIds).Distinct().OrderBy(o => o).ToList();
                }
            }

            if (loadingEnum != null && ((DashboardLoadingEnum)loadingEnum).HasFlag(DashboardLoadingEnum.Projects))
            {
                dto.Projects = response.Projects;
            }

            if (loadingEnum != null && ((DashboardLoadingEnum)loadingEnum).HasFlag(DashboardLoadingEnum.Report))
            {
                dto.DashboardReport = response.DashboardReport;
            }
            Search();

            // Recorded only after a successful response, to be diffed on the next call.
            oldShowArchive = dashboardSettings.ShowArchive;
            oldSelectedUserId = SelectedUserId;
            oldSelectedJobType = SelectedJobType;
            if (triggerStateHasChanged)
            {
                StateHasChanged();
            }
        }

        private void ResetFilters()
        {
            // Each setter starts its own unawaited reload, so clearing both can issue two
            // requests.
            SelectedJobType = null;
            SelectedUserId = null;
        }

        private void Search()
        {
            if (dto?.Projects == null)
            {
                projects = null;
                return;
            }
            // The Where lambdas read SelectedUserId and SelectedJobType when ToList runs, not when
            // each filter is added.
            var queryable = dto.Projects.AsQueryable();
            // Evaluating UserList here can clear SelectedUserId as a side effect when the user no
            // longer matches the job type.
            if (SelectedUserId != null && UserList != null)
            {
                if (SelectedJobType != null)
                {
                    // With a job type chosen, the user must be an active team member in a role of
                    // that job type, not just on the team.
                    queryable = queryable.Where(w => w.AllActiveTeamMembers != null && w.AllActiveTeamMembers.Any(ww => ww.UserId == SelectedUserId && ww.TeamRoleJobTypeId == SelectedJobType));
                }
                else
                {
                    queryable = queryable.Where(w => w.AllActiveTeamMembers != null && w.AllActiveTeamMembers.Any(ww => ww.UserId == SelectedUserId));
                }
            }

            if (!string.IsNullOrWhiteSpace(dashboardSettings.GlobalSearch))
            {
                // Matching ignores case by lowering both sides, so "acme" matches "ACME Corp" in
                // any of the listed fields.
                var search = dashboardSettings.GlobalSearch.ToLower();
                queryable = queryable.Where(w =>
                w.Name.ToLower().Contains(search)
                || (w.ProposalNumber != null && w.ProposalNumber.ToLower().Contains(search))
                || w.CustomerName.ToLower().Contains(search)
                || (w.ProjectNumber != null && w.ProjectNumber.ToLower().Contains(search))
                || (w.AllActiveTeamMemberNames != null && w.AllActiveTeamMemberNames.Any(tm => tm.ToLower().Contains(search))));
            }

            if (dashboardSettings.ShowProjectActionsOnly)
            {
                queryable = queryable.Where(x => x.ProjectActions.Any());
            }

            projects = queryable.ToList();

            // Settings are saved here only in card view, and the save is started without being
            // awaited.
            if (!dashboardSettings.ShowListView)
            {
                _ = SaveDashboardSettings();
            }
        }

        private async Task toggleCardListView()
        {
            dashboardSettings.ShowListView = !dashboardSettings.ShowListView;
            await SaveDashboardSettings();
            // Copies the current table settings into initialSettings so the table shown after the
            // switch starts with them.
            UpdateSmartishTableInitialSettings();
        }

        private async Task toggleCurrentArchive()
        {
            dashboardSettings.ShowArchive = !dashboardSettings.ShowArchive;
            // Statuses are switched before the reload so the new project list is shown with the
            // matching status set.
            SetStatuses();
            UpdateSmartishTableInitialSettings();
            // ShowArchive now differs from oldShowArchive, so this reload fetches only the
            // projects section.
            await ReloadFromServer();
        }

        private void UpdateSmartishTableInitialSettings()
        {
            if (dashboardSettings?.SmartishTableSettings == null)
            {
                return;
            }
            // Only sorts, page and page size are copied; the ColumnSorts list is shared by
            // reference, not copied.
            initialSettings ??= new SmartishTableSettings();
            initialSettings.ColumnSorts = dashboardSettings.SmartishTableSettings.ColumnSorts;
            initialSettings.Page = dashboardSettings.SmartishTableSettings.Page;
            initialSettings.PageSize = dashboardSettings.SmartishTableSettings.PageSize;
        }

        private void SetStatuses()
        {
            if (dashboardSettings.ShowArchive)
            {
                statuses = Statuses.ArchivedStatuses;
                return;
            }
            statuses = Statuses.CurrentStatuses;
        }

        #region Service Injection
        [Inject]
        private ILocalStorageService localStorage { get; set; }
        [Inject]
        private IModalService modalService { get; set; }
        [Inject]
        private NavigationManager navigationManager { get; set; }
        [Inject]
        private CoreAuthorizedClient coreAuthorizedClient { get; set; }
        [Inject]
        private IStringLocalizer<SharedResource> SharedLocalizer { get; set; }
        #endregion

        /// <summary>
        /// Property list of the project dashboard DTO, used to build the table's filter operator
        /// maps.
        /// </summary>
        private List<PropertyInfo> dtoProperties = PropertyReflections.ProjectDashboardDtoProperties;
    }
}
