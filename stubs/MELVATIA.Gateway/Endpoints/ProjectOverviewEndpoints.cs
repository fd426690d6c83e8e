// Stand-in for the MELVATIA backend gateway, which cannot be had here.
using System.Text.Json;

using MELVATIA.Infrastructure.Dtos;
using MELVATIA.Infrastructure.Dtos.ChangeLog;
using MELVATIA.Infrastructure.Dtos.Contacts;
using MELVATIA.Infrastructure.Dtos.Gateway;
using MELVATIA.Infrastructure.Dtos.Projects;

namespace MELVATIA.Gateway.Endpoints;

/// <summary>
/// The gateway calls of the project overview and project contacts pages. The overview is assembled from the stored project, its
/// proposals, contact cards and (when it has a contract) the financial totals of its change logs, which give its revised contract
/// amount; a contact card points at a contact company and person, which are read anew each time.
/// </summary>
public static class ProjectOverviewEndpoints
{
    private const string NoData = "No Data";

    /// <summary>
    /// Maps the calls.
    /// </summary>
    public static void MapProjectOverviewEndpoints(this WebApplication app)
    {
        app.MapGet("project/{projectId:int}/overview", (int projectId, GatewayData data) =>
        {
            lock (data)
            {
                if (data.Projects.FirstOrDefault(p => p.ProjectSetupDto.Id == projectId) is not { } project) return Results.NotFound();
                var setup = Clone<ProjectSetupOverviewDto>(project.ProjectSetupDto);
                setup.HasChildProjects = setup.ChildProjectIds?.Count > 0;
                setup.SubsidiaryName = data.Subsidiaries.FirstOrDefault(s => s.Id == setup.SubsidiaryId)?.Name;
                setup.DivisionName = data.Divisions.FirstOrDefault(d => d.Id == setup.DivisionId)?.Name;
                if (setup.ContractDto != null) setup.ContractDto.ContractName = data.ContractTypes.FirstOrDefault(t => t.Id == setup.ContractDto.ContractTypeId)?.Name;
                if (setup.ContractDto != null) setup.ContractDto.RevisedContractAmount = data.RevisedContractAmount(projectId);
                (setup.MarketSectorName, setup.MarketSegmentName, setup.MarketCategoryName, setup.MarketSubcategoryName) = (NoData, NoData, NoData, NoData);
                var team = Clone<ProjectTeamDto>(project.ProjectTeamDto ?? new());
                (team.ProjectManagers, team.Estimators, team.ProjectCoordinators) = (team.ProjectManagers ?? [], team.Estimators ?? [], team.ProjectCoordinators ?? []);
                var proposals = data.Proposals.Where(p => p.ProjectId == projectId).Select(Clone<Infrastructure.Dtos.ElraNix.Proposals.ProposalDto>).ToList();
                foreach (var proposal in proposals)
                {
                    proposal.CustomerName ??= setup.CustomerDto?.Name;
                    (proposal.CurrentVersion ??= new()).Version ??= proposal.RevisionName ?? proposal.ProposalVersions?.Count.ToString();
                }
                return Results.Ok(new ProjectOverviewPageDto
                {
                    ProjectSetupOverviewDto = setup,
                    ProjectTeamDto = team,
                    ContactCards = Cards(data, projectId),
                    Proposals = proposals,
                    UseProposalData = proposals.Count > 0,
                    UseContractData = setup.ContractDto != null,
                    ContractFinancials = setup.ContractDto == null ? null
                        : FinancialsDto.GetPostContractFinancials(data.ChangeLogs.Where(c => c.ProjectId == projectId).ToList()),
                });
            }
        });

        app.MapGet("project/{projectId:int}/contacts", (int projectId, GatewayData data) =>
        {
            lock (data)
            {
                return data.Projects.Any(p => p.ProjectSetupDto.Id == projectId)
                    ? Results.Ok(new ProjectContactsPageDto
                    {
                        ContactCards = Cards(data, projectId),
                        People = data.People.Where(p => p.IsActive).ToList(),
                        Customers = data.Customers.Where(c => c.IsActive).ToList(),
                        ContactTypes = GatewayData.ContactTypes(),
                    })
                    : Results.NotFound();
            }
        });

        app.MapPost("project/contactcard", (ContactCardDto dto, GatewayData data) =>
        {
            if (GatewayApp.Invalid(dto) is { } invalid) return invalid;
            lock (data)
            {
                dto.IsUpdated = false;
                // A contact card has no audit fields of its own.
                GatewayData.Store(data.ContactCards, dto, c => c.ContactCardId, (c, id) => c.ContactCardId = id, new(), null);
                return Results.Ok(Resolve(data, dto));
            }
        });

        app.MapDelete("project/contactcard/{contactCardId:int}", (int contactCardId, GatewayData data) =>
        {
            lock (data)
            {
                var card = data.ContactCards.FirstOrDefault(c => c.ContactCardId == contactCardId);
                if (card is null) return Results.NotFound();
                data.ContactCards.Remove(card);
                return Results.Ok(card);
            }
        });
    }

    private static List<ContactCardDto> Cards(GatewayData data, int projectId) =>
        data.ContactCards.Where(c => c.ProjectId == projectId).Select(c => Resolve(data, c)).ToList();

    /// <summary>
    /// The card with the contact company and person it points at as they are stored now.
    /// </summary>
    private static ContactCardDto Resolve(GatewayData data, ContactCardDto card) => new()
    {
        ContactCardId = card.ContactCardId,
        ProjectId = card.ProjectId,
        CustomerDto = data.Customers.FirstOrDefault(c => c.Id == card.CustomerDto.Id) ?? card.CustomerDto,
        PersonDto = card.PersonDto == null ? null : data.People.FirstOrDefault(p => p.Id == card.PersonDto.Id) ?? card.PersonDto,
    };

    private static T Clone<T>(object value) => JsonSerializer.Deserialize<T>(JsonSerializer.Serialize(value, value.GetType(), JsonSerializerOptions.Web), JsonSerializerOptions.Web);
}
