// Stand-in for the MELVATIA backend gateway, which cannot be had here.
using MELVATIA.Common.Enums;
using MELVATIA.Infrastructure.Dtos;
using MELVATIA.Infrastructure.Dtos.ChangeLog;
using MELVATIA.Infrastructure.Dtos.Gateway;

namespace MELVATIA.Gateway.Endpoints;

/// <summary>
/// The gateway calls of the WorkTypes pages: work types and change order statuses (change log status types).
/// </summary>
public static class WorkTypesEndpoints
{
    /// <summary>
    /// Maps the calls.
    /// </summary>
    public static void MapWorkTypesEndpoints(this WebApplication app)
    {
        app.MapGet("worktypes/page", (GatewayData data) => new WorkTypesPageDto { List = data.WorkTypes });
        app.MapGet("worktype/page/{id:int}", (int id, GatewayData data) =>
            (id == 0 ? new WorkTypeLookupDto { CompanyId = data.CompanyId, IsActive = true, AuditFieldsDto = new() } : data.WorkTypes.FirstOrDefault(w => w.WorkTypeLookupId == id)) is { } dto
                ? Results.Ok(new WorkTypePageDto { Dto = dto, List = data.StandardWorkTypes })
                : Results.NotFound());
        app.MapPost("worktype", (WorkTypeLookupDto dto, GatewayData data, HttpContext context) =>
        {
            if (GatewayApp.Invalid(dto) is { } invalid) return invalid;
            lock (data)
            {
                dto.WorkTypeName = data.StandardWorkTypes.FirstOrDefault(w => w.WorkTypeId == dto.WorkTypeId)?.Name;
                dto.IsUpdated = false;
                GatewayData.Store(data.WorkTypes, dto, w => w.WorkTypeLookupId, (w, id) => w.WorkTypeLookupId = id, dto.AuditFieldsDto ??= new(), context.User.Identity.Name);
            }
            return Results.Ok(dto);
        });

        app.MapGet("changeorderstatuses/page", (GatewayData data) => new ChangeOrderStatusesPageDto { List = data.ChangeLogStatusTypes });
        app.MapGet("changeorderstatus/page/{id:int}", (int id, GatewayData data) =>
            (id == 0 ? new ChangeLogStatusTypeLookupDto { CompanyId = data.CompanyId, IsActive = true, AuditFieldsDto = new() } : data.ChangeLogStatusTypes.FirstOrDefault(s => s.ChangeLogStatusTypeLookupId == id)) is { } dto
                ? Results.Ok(new ChangeOrderStatusPageDto
                {
                    Dto = dto,
                    List = Enum.GetValues<ChangeLogStatusTypeEnum>().Distinct().Where(t => t != ChangeLogStatusTypeEnum.None)
                        .Select(t => new ChangeLogStatusTypeLookupDto { ChangeLogStatusTypeId = t, Name = t.GetDisplayName() }).ToList(),
                })
                : Results.NotFound());
        app.MapPost("changeorderstatus", (ChangeLogStatusTypeLookupDto dto, GatewayData data, HttpContext context) =>
        {
            if (GatewayApp.Invalid(dto) is { } invalid) return invalid;
            lock (data)
            {
                dto.ChangeLogStatusTypeName = dto.ChangeLogStatusTypeId.GetDisplayName();
                dto.IsUpdated = false;
                GatewayData.Store(data.ChangeLogStatusTypes, dto, s => s.ChangeLogStatusTypeLookupId, (s, id) => s.ChangeLogStatusTypeLookupId = id, dto.AuditFieldsDto ??= new(), context.User.Identity.Name);
            }
            return Results.Ok(dto);
        });
    }
}
