// Stand-in for the MELVATIA backend gateway, which cannot be had here.

using MELVATIA.Common.Constants;
using MELVATIA.Infrastructure.Dtos;
using MELVATIA.Infrastructure.Dtos.Enums;
using MELVATIA.Infrastructure.Dtos.Gateway;
using MELVATIA.Infrastructure.Dtos.ProjectActions;
using MELVATIA.Infrastructure.Dtos.Projects;
using MELVATIA.Infrastructure.Dtos.Reports;
using MELVATIA.Infrastructure.Dtos.Users;
using MELVATIA.Model.Enums;

namespace MELVATIA.Gateway.Endpoints;

/// <summary>
/// The gateway calls of the dashboard page. A project's bid figures come from its primary proposal, its contract figures from its contract
/// and its change logs (the contract value is the revised contract amount).
/// A pipeline project without a bid value is missing financials; a backlog project whose end date has passed is expired and left out of the
/// backlog; each of them gets a project action.
/// </summary>
public static class DashboardEndpoints
{
    /// <summary>
    /// Maps the calls.
    /// </summary>
    public static void MapDashboardEndpoints(this WebApplication app)
    {
        app.MapGet("dashboard/page", (bool showArchive, JobTypeEnum? jobType, int? userId, DashboardLoadingEnum? loading, GatewayData data) =>
        {
            lock (data)
            {
                var projects = data.Projects.Select(p => Project(p, data)).ToList();
                return new CoreDashboardPageDto
                {
                    Projects = loading?.HasFlag(DashboardLoadingEnum.Projects) == false ? null
                        : projects.Where(p => (showArchive ? Statuses.ArchivedStatuses : Statuses.CurrentStatuses).Contains(p.ProjectStatusTypeId)).ToList(),
                    DashboardReport = loading?.HasFlag(DashboardLoadingEnum.Report) == false ? null
                        : Report(projects.Where(p => (userId == null && jobType == null) || p.AllActiveTeamMembers.Any(m => (userId == null || m.UserId == userId) && (jobType == null || m.TeamRoleJobTypeId == jobType))).ToList()),
                    Users = data.Users.Select(u => Member(u, u.TeamRoleJobTypeId, projects.SelectMany(p => p.AllActiveTeamMembers).Where(m => m.UserId == u.UserId)
                        .Select(m => m.TeamRoleJobTypeId.Value).Distinct().Order().ToList())).ToList(),
                };
            }
        });
    }

    internal static ProjectDashboardDto Project(ProjectSetupDataDto project, GatewayData data)
    {
        var setup = project.ProjectSetupDto;
        var contract = setup.ContractDto;
        var proposal = data.Proposals.FirstOrDefault(p => p.ProjectId == setup.Id && p.IsPrimaryProposal);
        var team = project.ProjectTeamDto;
        (JobTypeEnum Role, IEnumerable<UserDto> Users)[] roles =
        [
            (JobTypeEnum.LeadProjectManager, [team?.LeadProjectManager]), (JobTypeEnum.LeadEstimator, [team?.LeadEstimator]),
            (JobTypeEnum.ProjectManager, team?.ProjectManagers), (JobTypeEnum.Estimator, team?.Estimators),
            (JobTypeEnum.ProjectCoordinator, team?.ProjectCoordinators), (JobTypeEnum.FieldLeader, [team?.FieldLeader]),
        ];
        var dto = new ProjectDashboardDto
        {
            Id = setup.Id,
            Name = setup.Name,
            Description = setup.Description,
            CustomerName = setup.CustomerDto?.Name,
            ProjectStatusTypeId = setup.ProjectStatusTypeId,
            ProjectStatusTypeName = setup.ProjectStatusTypeId.GetDisplayName(),
            ProposalNumber = proposal?.ProposalNumber,
            BidDueDateTime = proposal?.BidDueDate,
            BidValue = proposal?.CurrentVersion?.TotalValue,
            EstimatedCost = proposal?.CurrentVersion?.Cost,
            EstimatedLaborCost = proposal?.CurrentVersion?.LaborCost,
            EstimatedLaborHours = proposal?.CurrentVersion?.LaborHours,
            ExpectedStartDateTime = project.ElraNixProjectDto?.ExpectedStartDate,
            ExpectedEndDateTime = project.ElraNixProjectDto?.ExpectedEndDate,
            AwardedDateTime = contract?.AwardedDate,
            StartDateTime = contract?.StartDate,
            EndDateTime = contract?.EndDate,
            ProjectNumber = contract?.ProjectNumber,
            ContractValue = contract == null ? null : data.RevisedContractAmount(setup.Id),
            AllActiveTeamMembers = roles.SelectMany(r => (r.Users ?? []).OfType<UserDto>().Select(u => Member(u, r.Role, null))).ToList(),
        };
        dto.ProjectActions = [];
        if (MissingFinancials(dto)) dto.ProjectActions.Add(new ProjectActionDto { ActionDescription = "Enter the bid financials." });
        if (Expired(dto)) dto.ProjectActions.Add(new ProjectActionDto { ActionDescription = "The end date has passed: update it or complete the project.", ProjectSection = Common.Enums.ProjectSectionEnum.ContractInformation });
        return dto;
    }

    private static UserDto Member(UserDto user, JobTypeEnum? role, List<JobTypeEnum> jobTypes) => new()
    {
        UserId = user.UserId, CompanyId = user.CompanyId, FirstName = user.FirstName, LastName = user.LastName, Email = user.Email,
        TeamRoleJobTypeId = role, JobTypeIds = jobTypes ?? [],
    };

    private static bool MissingFinancials(ProjectDashboardDto p) => Statuses.PipelineStatuses.Contains(p.ProjectStatusTypeId) && p.BidValue == null;

    private static bool Expired(ProjectDashboardDto p) => Statuses.BacklogStatuses.Contains(p.ProjectStatusTypeId) && (p.EndDateTime ?? p.ExpectedEndDateTime) < DateTime.Today;

    private static DashboardReportDto Report(List<ProjectDashboardDto> projects)
    {
        var pipeline = projects.Where(p => Statuses.PipelineStatuses.Contains(p.ProjectStatusTypeId)).ToList();
        var backlog = projects.Where(p => Statuses.BacklogStatuses.Contains(p.ProjectStatusTypeId) && !Expired(p)).ToList();
        return new DashboardReportDto
        {
            PipelineProjects = pipeline.Count,
            TotalPipeline = pipeline.Sum(p => p.BidValue ?? 0),
            MissingFinancialPipelinesProjects = pipeline.Where(MissingFinancials).Select(Listing).ToList(),
            BacklogProjects = backlog.Count,
            TotalBacklog = backlog.Sum(p => (p.ContractValue ?? 0) - (p.TotalCostToDate ?? 0)),
            ExpiredBacklogProjects = projects.Where(Expired).Select(Listing).ToList(),
        };
    }

    private static ProjectListingDto Listing(ProjectDashboardDto p) => new()
    {
        ProjectId = p.Id, ProjectStatusId = p.ProjectStatusTypeId, ProposalNumber = p.ProposalNumber, Name = p.Name,
        Pipeline = Statuses.PipelineStatuses.Contains(p.ProjectStatusTypeId) ? p.BidValue ?? 0 : 0,
        Backlog = Statuses.BacklogStatuses.Contains(p.ProjectStatusTypeId) ? (p.ContractValue ?? 0) - (p.TotalCostToDate ?? 0) : 0,
    };
}
