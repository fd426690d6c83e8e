// Stand-in for the MELVATIA backend gateway, which cannot be had here.

using MELVATIA.Common.SerializedObjects;
using MELVATIA.Infrastructure.Dtos.ChangeLog;
using MELVATIA.Infrastructure.Dtos.Contacts;
using MELVATIA.Infrastructure.Dtos.Gateway;
using MELVATIA.Infrastructure.Dtos.Gateway.ChangeLogs;
using MELVATIA.Infrastructure.Dtos.Helpers;
using MELVATIA.Model.SELLEMEX.SerializedObjects;

namespace MELVATIA.Gateway.Endpoints;

/// <summary>
/// The gateway calls of the ProjectSetup page. A save stores the setup data (a customer with no id becomes a new contact company,
/// a status change keeps the status it came from); a delete removes the project with its proposals, change logs and contact cards.
/// </summary>
public static class ProjectSetupEndpoints
{
    /// <summary>
    /// Maps the calls.
    /// </summary>
    public static void MapProjectSetupEndpoints(this WebApplication app)
    {
        app.MapGet("project/{projectId:int}/setup/page", (int projectId, GatewayData data) =>
        {
            lock (data)
            {
                if (data.Projects.FirstOrDefault(p => p.ProjectSetupDto.Id == projectId) is not { } project) return Results.NotFound();
                var setup = project.ProjectSetupDto;
                setup.AddressObjDto ??= new();
                if (setup.ContractDto != null) setup.ContractDto.RevisedContractAmount = data.RevisedContractAmount(projectId);
                var team = project.ProjectTeamDto ??= new() { ProjectId = projectId };
                (team.ProjectManagers, team.Estimators, team.ProjectCoordinators) = (team.ProjectManagers ?? [], team.Estimators ?? [], team.ProjectCoordinators ?? []);
                project.ElraNixProjectDto ??= new() { SubsidiaryId = setup.SubsidiaryId, DivisionId = setup.DivisionId };
                project.ZENVIVIOProjectDto ??= new();
                project.SELLEMEXProjectDto ??= new() { SubsidiaryId = setup.SubsidiaryId, DivisionId = setup.DivisionId };
                project.SELLEMEXProjectDto.Data ??= new() { UpdateCycle = Enum.GetValues<DayOfWeek>().Select(_ => new Wrapper<bool>()).ToList() };
                setup.Data ??= new();
                setup.Data.ProjectTypes ??= [];
                // A project has all seven days from Sunday; the company's working days run Monday to Saturday.
                setup.Data.WorkingDays ??= [new WorkingDayData(), .. (data.Companies.FirstOrDefault()?.CompanySettingsDataObj?.WorkingDays ?? [])
                    .Select(d => new WorkingDayData { IsActive = d.IsActive })];
                return Results.Ok(new ProjectSetupPageDto
                {
                    ProjectSetupDataDto = project,
                    Subsidiaries = data.Subsidiaries.Where(s => s.IsActive || s.Id == setup.SubsidiaryId)
                        .Select(s => new SelectOptionDto<int> { Value = s.Id, Text = s.Name }).ToList(),
                    Divisions = data.Divisions.Where(d => d.IsActive || d.Id == setup.DivisionId).ToList(),
                    Customers = data.Customers,
                    TeamUsers = data.Users.Where(u => !u.IsDeleted).ToList(),
                    ContactTypes = GatewayData.ContactTypes(),
                    OtherProjects = data.Projects.Where(p => p.ProjectSetupDto.Id != projectId)
                        .Select(p => new SelectOptionDto<int> { Value = p.ProjectSetupDto.Id, Text = p.ProjectSetupDto.Name }).ToList(),
                    MarketSegments = [],
                    MarketCategories = [],
                    MarketSubcategories = [],
                    Countries = data.Countries,
                    GoverningDistricts = data.GoverningDistricts,
                    Counties = data.Counties,
                    ContractTypes = data.ContractTypes,
                    MinorityParticipationGoals = [],
                    ZENVIVIOProjectLists = new(),
                });
            }
        });

        app.MapPost("project/setup/page", (ProjectSetupDataDto dto, GatewayData data) =>
        {
            if (GatewayApp.Invalid(dto) is { } invalid) return invalid;
            var setup = dto.ProjectSetupDto;
            lock (data)
            {
                var index = data.Projects.FindIndex(p => p.ProjectSetupDto.Id == setup.Id);
                if (index < 0) return Results.NotFound();
                var stored = data.Projects[index].ProjectSetupDto;
                if (setup.CustomerDto.Id == 0)
                {
                    (setup.CustomerDto.Id, setup.CustomerDto.CompanyId, setup.CustomerDto.IsActive) = (GatewayData.NextId(data.Customers.Select(c => c.Id)), setup.CompanyId, true);
                    data.Customers.Add(setup.CustomerDto);
                }
                if (setup.ProjectStatusTypeId != stored.ProjectStatusTypeId) setup.PreviousProjectStatusTypeId = stored.ProjectStatusTypeId;
                var address = setup.AddressObjDto;
                address.CountryName = data.Countries.FirstOrDefault(c => c.CountryId == address.CountryId)?.Name;
                address.GoverningDistrictName = data.GoverningDistricts.FirstOrDefault(g => g.GoverningDistrictId == address.GoverningDistrictId)?.Name;
                address.CountyName = data.Counties.FirstOrDefault(c => c.Id == address.CountyId)?.Name;
                if (setup.ContractDto is { } contract)
                {
                    contract.ProjectId = setup.Id;
                    if (contract.ContractId == 0) contract.ContractId = GatewayData.NextId(data.Projects.Select(p => p.ProjectSetupDto.ContractDto?.ContractId ?? 0));
                }
                (dto.ProjectTeamDto.ProjectId, dto.ProjectTeamDto.ProjectStatusTypeId) = (setup.Id, setup.ProjectStatusTypeId);
                (dto.ElraNixProjectDto.SubsidiaryId, dto.ElraNixProjectDto.DivisionId, dto.ElraNixProjectDto.ProjectStatusTypeId) = (setup.SubsidiaryId, setup.DivisionId, setup.ProjectStatusTypeId);
                (dto.SELLEMEXProjectDto.SubsidiaryId, dto.SELLEMEXProjectDto.DivisionId) = (setup.SubsidiaryId, setup.DivisionId);
                data.Projects[index] = dto;
            }
            return Results.Ok(dto);
        });

        app.MapDelete("project/{projectId:int}", (int projectId, GatewayData data) =>
        {
            lock (data)
            {
                return data.Projects.RemoveAll(p => p.ProjectSetupDto.Id == projectId) == 0 ? 0
                    : 1 + data.Proposals.RemoveAll(p => p.ProjectId == projectId) + data.ChangeLogs.RemoveAll(c => c.ProjectId == projectId)
                        + data.ContactCards.RemoveAll(c => c.ProjectId == projectId);
            }
        });

        app.MapGet("project/{projectId:int}/contractreview/page", (int projectId, GatewayData data) =>
        {
            lock (data)
            {
                if (data.Projects.FirstOrDefault(p => p.ProjectSetupDto.Id == projectId) is not { } project) return Results.NotFound();
                var changeLogs = data.ChangeLogs.Where(c => c.ProjectId == projectId).ToList();
                return Results.Ok(new ContractReviewPageDto
                {
                    ProjectChangeLogsDto = new() { ChangeLogs = changeLogs, ProjectStatus = project.ProjectSetupDto.ProjectStatusTypeId },
                    ChangeLogListDataDto = new(),
                    ZENVIVIOProjectLists = new(),
                    ContractFinancials = FinancialsDto.GetPostContractFinancials(changeLogs),
                    ZENVIVIOProjectDto = project.ZENVIVIOProjectDto is { ProjectId: > 0 } zenvivio ? zenvivio : new() { ProjectId = projectId },
                });
            }
        });
    }
}
