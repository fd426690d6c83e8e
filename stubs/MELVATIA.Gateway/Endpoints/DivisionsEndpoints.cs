// Stand-in for the MELVATIA backend gateway, which cannot be had here.
using MELVATIA.Infrastructure.Dtos;
using MELVATIA.Infrastructure.Dtos.Gateway;
using MELVATIA.Infrastructure.Dtos.Helpers;

namespace MELVATIA.Gateway.Endpoints;

/// <summary>
/// The gateway calls of the Divisions and Subsidiaries pages. A save of a record marked deleted removes it
/// (a subsidiary with its divisions).
/// </summary>
public static class DivisionsEndpoints
{
    /// <summary>
    /// Maps the calls.
    /// </summary>
    public static void MapDivisionsEndpoints(this WebApplication app)
    {
        app.MapGet("divisions/page", (GatewayData data) => new DivisionsPageDto { List = data.Divisions });
        app.MapGet("division/page/{id:int}", (int id, GatewayData data) =>
            (id == 0 ? new DivisionDto { CompanyId = data.CompanyId, IsActive = true, AuditFieldsDto = new() } : data.Divisions.FirstOrDefault(d => d.Id == id)) is { } division
                ? Results.Ok(new DivisionPageDto
                {
                    DivisionDto = division,
                    Subsidiaries = data.Subsidiaries.Where(s => s.IsActive || s.Id == division.SubsidiaryId)
                        .Select(s => new SelectOptionDto<int> { Value = s.Id, Text = s.Name }).ToList(),
                })
                : Results.NotFound());
        app.MapPost("division/page", (DivisionDto dto, GatewayData data, HttpContext context) =>
        {
            if (GatewayApp.Invalid(dto) is { } invalid) return invalid;
            lock (data)
            {
                if (dto.IsDeleted) data.Divisions.RemoveAll(d => d.Id == dto.Id);
                else StoreDivision(data, dto, context.User.Identity.Name);
            }
            return Results.Ok(dto);
        });

        app.MapGet("subsidiaries/page", (GatewayData data) =>
        {
            lock (data)
            {
                foreach (var subsidiary in data.Subsidiaries) subsidiary.DivisionCount = data.Divisions.Count(d => d.SubsidiaryId == subsidiary.Id);
                return new SubsidiariesPageDto { List = data.Subsidiaries, MaxSubsidiaries = data.Companies.FirstOrDefault()?.MaxNumberOfSubsidiaries ?? 0 };
            }
        });
        app.MapGet("subsidiary/page/{id:int}", (int id, GatewayData data) => id == 0
            ? Results.Ok(new SubsidiaryPageDto
            {
                SubsidiaryDto = new() { CompanyId = data.CompanyId, IsActive = true, AuditFieldsDto = new() },
                DivisionDto = new() { CompanyId = data.CompanyId, IsActive = true, AuditFieldsDto = new() },
            })
            : data.Subsidiaries.Any(s => s.Id == id) ? Results.Ok(SubsidiaryPage(data, id)) : Results.NotFound());
        app.MapPost("subsidiary/page", (SubsidiaryPageDto page, GatewayData data, HttpContext context) =>
        {
            if (GatewayApp.Invalid(page) is { } invalid) return invalid;
            var dto = page.SubsidiaryDto;
            lock (data)
            {
                if (dto.IsDeleted)
                {
                    data.Subsidiaries.RemoveAll(s => s.Id == dto.Id);
                    data.Divisions.RemoveAll(d => d.SubsidiaryId == dto.Id);
                    return Results.Ok(new SubsidiaryPageDto { SubsidiaryDto = dto, Divisions = [] });
                }
                var isNew = dto.Id == 0;
                GatewayData.Store(data.Subsidiaries, dto, s => s.Id, (s, id) => s.Id = id, dto.AuditFieldsDto ??= new(), context.User.Identity.Name);
                foreach (var division in data.Divisions.Where(d => d.SubsidiaryId == dto.Id)) division.SubsidiaryName = dto.Name;
                if (isNew && page.DivisionDto is { } first)
                {
                    first.SubsidiaryId = dto.Id;
                    StoreDivision(data, first, context.User.Identity.Name);
                }
                return Results.Ok(SubsidiaryPage(data, dto.Id));
            }
        });
    }

    private static SubsidiaryPageDto SubsidiaryPage(GatewayData data, int id)
    {
        var divisions = data.Divisions.Where(d => d.SubsidiaryId == id).ToList();
        var subsidiary = data.Subsidiaries.First(s => s.Id == id);
        subsidiary.DivisionCount = divisions.Count;
        return new SubsidiaryPageDto { SubsidiaryDto = subsidiary, Divisions = divisions };
    }

    /// <summary>
    /// Names the division's subsidiary, stamps the audit times and the user's name, gives a new division its id and replaces the stored one of that id (or adds it).
    /// </summary>
    private static void StoreDivision(GatewayData data, DivisionDto dto, string userName)
    {
        dto.SubsidiaryName = data.Subsidiaries.FirstOrDefault(s => s.Id == dto.SubsidiaryId)?.Name;
        GatewayData.Store(data.Divisions, dto, d => d.Id, (d, id) => d.Id = id, dto.AuditFieldsDto ??= new(), userName);
    }
}
