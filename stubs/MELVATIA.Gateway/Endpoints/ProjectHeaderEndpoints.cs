// Stand-in for the MELVATIA backend gateway, which cannot be had here.
using MELVATIA.Infrastructure.Dtos.Projects;

namespace MELVATIA.Gateway.Endpoints;

/// <summary>
/// The project header that the project pages' layout shows and reads.
/// </summary>
public static class ProjectHeaderEndpoints
{
    /// <summary>
    /// Maps the calls.
    /// </summary>
    public static void MapProjectHeaderEndpoints(this WebApplication app)
    {
        app.MapGet("project/{projectId:int}/header", (int projectId, int userId, GatewayData data) =>
        {
            lock (data)
            {
                var project = data.Projects.FirstOrDefault(p => p.ProjectSetupDto.Id == projectId);
                if (project is null)
                {
                    return Results.NotFound();
                }

                var setup = project.ProjectSetupDto;
                var team = project.ProjectTeamDto;
                var proposal = data.Proposals.FirstOrDefault(p => p.ProjectId == projectId && p.IsPrimaryProposal);
                return Results.Ok(new ProjectHeaderDto
                {
                    ProjectId = projectId,
                    ProjectNumber = setup.ContractDto?.ProjectNumber,
                    Name = setup.Name,
                    ProjectStatusTypeId = setup.ProjectStatusTypeId,
                    PrimaryProposalId = proposal?.ProposalId,
                    PrimaryProposalNumber = proposal?.ProposalNumber,
                    SELLEMEXProjectId = data.SellemexConnections.FirstOrDefault(c => c.ProjectId == projectId)?.SellemexProjectID,
                    Customer = setup.CustomerDto,
                    StartDate = setup.ContractDto?.StartDate,
                    EndDate = setup.ContractDto?.EndDate,
                    ExpectedStartDate = project.ElraNixProjectDto?.ExpectedStartDate,
                    ExpectedEndDate = project.ElraNixProjectDto?.ExpectedEndDate,
                    ProjectActions = DashboardEndpoints.Project(project, data).ProjectActions,
                    RecommendedFieldsComplete = setup.RecommendedFieldsComplete,
                    IsAssigned = new[] { team?.LeadProjectManager, team?.LeadEstimator, team?.FieldLeader }
                        .Concat(team?.ProjectManagers ?? []).Concat(team?.Estimators ?? []).Concat(team?.ProjectCoordinators ?? [])
                        .Any(u => u?.UserId == userId),
                });
            }
        });
    }
}
