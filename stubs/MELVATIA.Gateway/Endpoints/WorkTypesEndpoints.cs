// Stand-in for the MELVATIA backend gateway, which cannot be had here.
using System.ComponentModel.DataAnnotations;
using System.Reflection;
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
            (id == 0 ? new WorkTypeLookupDto { CompanyId = CompanyId(data), IsActive = true, AuditFieldsDto = new() } : data.WorkTypes.FirstOrDefault(w => w.WorkTypeLookupId == id)) is { } dto
                ? Results.Ok(new WorkTypePageDto { Dto = dto, List = data.StandardWorkTypes })
                : Results.NotFound());
        app.MapPost("worktype", (WorkTypeLookupDto dto, GatewayData data) =>
        {
            if (GatewayApp.Invalid(dto) is { } invalid) return invalid;
            lock (data)
            {
                if (Stamp(dto.AuditFieldsDto ??= new(), dto.WorkTypeLookupId == 0)) dto.WorkTypeLookupId = GatewayData.NextId(data.WorkTypes.Select(w => w.WorkTypeLookupId));
                dto.WorkTypeName = data.StandardWorkTypes.FirstOrDefault(w => w.WorkTypeId == dto.WorkTypeId)?.Name;
                dto.IsUpdated = false;
                data.WorkTypes.RemoveAll(w => w.WorkTypeLookupId == dto.WorkTypeLookupId);
                data.WorkTypes.Add(dto);
            }
            return Results.Ok(dto);
        });

        app.MapGet("changeorderstatuses/page", (GatewayData data) => new ChangeOrderStatusesPageDto { List = data.ChangeLogStatusTypes });
        app.MapGet("changeorderstatus/page/{id:int}", (int id, GatewayData data) =>
            (id == 0 ? new ChangeLogStatusTypeLookupDto { CompanyId = CompanyId(data), IsActive = true, AuditFieldsDto = new() } : data.ChangeLogStatusTypes.FirstOrDefault(s => s.ChangeLogStatusTypeLookupId == id)) is { } dto
                ? Results.Ok(new ChangeOrderStatusPageDto
                {
                    Dto = dto,
                    List = Enum.GetValues<ChangeLogStatusTypeEnum>().Where(t => t != ChangeLogStatusTypeEnum.None)
                        .Select(t => new ChangeLogStatusTypeLookupDto { ChangeLogStatusTypeId = t, Name = StatusTypeName(t) }).ToList(),
                })
                : Results.NotFound());
        app.MapPost("changeorderstatus", (ChangeLogStatusTypeLookupDto dto, GatewayData data) =>
        {
            if (GatewayApp.Invalid(dto) is { } invalid) return invalid;
            lock (data)
            {
                if (Stamp(dto.AuditFieldsDto ??= new(), dto.ChangeLogStatusTypeLookupId == 0)) dto.ChangeLogStatusTypeLookupId = GatewayData.NextId(data.ChangeLogStatusTypes.Select(s => s.ChangeLogStatusTypeLookupId));
                dto.ChangeLogStatusTypeName = StatusTypeName(dto.ChangeLogStatusTypeId);
                dto.IsUpdated = false;
                data.ChangeLogStatusTypes.RemoveAll(s => s.ChangeLogStatusTypeLookupId == dto.ChangeLogStatusTypeLookupId);
                data.ChangeLogStatusTypes.Add(dto);
            }
            return Results.Ok(dto);
        });
    }

    private static int CompanyId(GatewayData data) => data.Companies.FirstOrDefault()?.Id ?? 0;

    private static string StatusTypeName(ChangeLogStatusTypeEnum type) =>
        typeof(ChangeLogStatusTypeEnum).GetField(type.ToString())?.GetCustomAttribute<DisplayAttribute>()?.Name;

    /// <summary>
    /// Stamps the audit times; answers whether the record is new.
    /// </summary>
    private static bool Stamp(AuditFieldsDto audit, bool isNew)
    {
        audit.UpdatedDateTime = DateTime.UtcNow;
        if (isNew) audit.CreatedDateTime = audit.UpdatedDateTime;
        return isNew;
    }
}
