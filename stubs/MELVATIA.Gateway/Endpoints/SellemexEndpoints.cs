// Stand-in for the MELVATIA backend gateway, which cannot be had here.
using MELVATIA.Infrastructure.Dtos.Contracts;
using MELVATIA.Infrastructure.Dtos.Gateway;
using MELVATIA.Infrastructure.Dtos.SELLEMEX;

namespace MELVATIA.Gateway.Endpoints;

/// <summary>
/// The gateway calls of the project's SELLEMEX page: the stored SELLEMEX projects, and each project's link to one of them.
/// </summary>
public static class SellemexEndpoints
{
    /// <summary>
    /// Maps the calls.
    /// </summary>
    public static void MapSellemexEndpoints(this WebApplication app)
    {
        app.MapGet("project/{projectId:int}/sellemex/page", (int projectId, bool includeSELLEMEXProjects, GatewayData data) =>
        {
            lock (data)
            {
                var project = data.Projects.FirstOrDefault(p => p.ProjectSetupDto.Id == projectId);
                if (project is null) return Results.NotFound();
                var linkedElsewhere = data.SellemexConnections.Where(c => c.ProjectId != projectId).Select(c => c.SellemexProjectID).ToHashSet();
                return Results.Ok(new SELLEMEXInterconnectionPageDto
                {
                    SELLEMEXDetails = Details(data, projectId),
                    SELLEMEXProjects = includeSELLEMEXProjects ? data.SellemexProjects.Where(s => !linkedElsewhere.Contains(s.IdProject)).ToList() : [],
                    Contract = project.ProjectSetupDto.ContractDto ?? new ContractDto(),
                });
            }
        });
        app.MapPost("project/sellemex/connection", (SELLEMEXDetailsDto dto, GatewayData data) =>
        {
            if (GatewayApp.Invalid(dto) is { } invalid) return invalid;
            lock (data)
            {
                if (data.Projects.All(p => p.ProjectSetupDto.Id != dto.ProjectId)
                    || dto.SellemexProjectID is { } id && data.SellemexProjects.All(s => s.IdProject != id)) return Results.NotFound();
                data.SellemexConnections.RemoveAll(c => c.ProjectId == dto.ProjectId);
                data.SellemexConnections.Add(new() { ProjectId = dto.ProjectId, SellemexProjectID = dto.SellemexProjectID, SellemexProjectNotInSELLEMEX = dto.SellemexProjectNotInSELLEMEX });
                return Results.Ok(Details(data, dto.ProjectId));
            }
        });
        app.MapDelete("project/{projectId:int}/sellemex/connection", (int projectId, GatewayData data) =>
        {
            lock (data) return data.SellemexConnections.RemoveAll(c => c.ProjectId == projectId) > 0;
        });
    }

    /// <summary>
    /// The project's stored link with the figures of the linked SELLEMEX project (no link: only the project id).
    /// </summary>
    private static SELLEMEXDetailsDto Details(GatewayData data, int projectId)
    {
        var link = data.SellemexConnections.FirstOrDefault(c => c.ProjectId == projectId);
        var sellemex = data.SellemexProjects.FirstOrDefault(s => s.IdProject == link?.SellemexProjectID);
        return new SELLEMEXDetailsDto
        {
            ProjectId = projectId,
            SellemexProjectNotInSELLEMEX = link?.SellemexProjectNotInSELLEMEX ?? false,
            SellemexProjectID = sellemex?.IdProject,
            SellemexProjectNumber = sellemex?.ProjectNumber,
            SellemexProjectName = sellemex?.ProjectName,
            SellemexDataAsOfDate = sellemex?.UpdateDate,
            PercentComplete = (double?)sellemex?.PercentComplete,
            WBSHours = (double?)sellemex?.newBLHB,
            CompositeRate = (double?)sellemex?.CompositeRate?.CompositeRate,
            ProductivityDifferential = (double?)sellemex?.ProductivityDifferential,
            EndOfJobProjectedLaborCostGainFadeFromOriginalEstimate = sellemex?.CompositeRate?.EndOfJobProjectedLaborCostGainFadeFromOriginalEstimate,
        };
    }
}
