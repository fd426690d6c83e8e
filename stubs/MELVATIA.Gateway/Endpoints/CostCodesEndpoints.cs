// Stand-in for the MELVATIA backend gateway, which cannot be had here.
using MELVATIA.Infrastructure.Dtos;
using MELVATIA.Infrastructure.Dtos.Gateway;
using MELVATIA.Model.Enums;

namespace MELVATIA.Gateway.Endpoints;

/// <summary>
/// The gateway calls of the CostCodes pages: cost codes and labor codes (code type NACS) are both cost code lookups.
/// </summary>
public static class CostCodesEndpoints
{
    /// <summary>
    /// Maps the calls.
    /// </summary>
    public static void MapCostCodesEndpoints(this WebApplication app)
    {
        app.MapGet("laborcodes/page", (GatewayData data) => new CostCodesPageDto { List = Codes(data, CodeTypeEnum.NACS) });
        app.MapGet("costcodes/page", (GatewayData data) => new CostCodesPageDto { List = Codes(data, CodeTypeEnum.NOT_ASSIGNED) });
        app.MapGet("laborcode/page/{id:int}", (int id, GatewayData data) => Page(data, id, CodeTypeEnum.NACS));
        app.MapGet("costcode/page/{id:int}", (int id, GatewayData data) => Page(data, id, CodeTypeEnum.NOT_ASSIGNED));
        app.MapPost("costcode", (CostCodeLookupDto dto, GatewayData data, HttpContext context) =>
        {
            if (GatewayApp.Invalid(dto) is { } invalid) return invalid;
            lock (data)
            {
                if (dto.CostCodeLookupId == 0)
                {
                    dto.SortOrder ??= Codes(data, dto.CodeType).Max(c => c.SortOrder).GetValueOrDefault() + 1;
                }
                dto.CostCodeName = data.StandardCostCodes.FirstOrDefault(c => c.CostCodeId == dto.CostCodeId)?.Name;
                dto.IsUpdated = false;
                GatewayData.Store(data.CostCodes, dto, c => c.CostCodeLookupId, (c, id) => c.CostCodeLookupId = id, dto.AuditFieldsDto ??= new(), context.User.Identity.Name);
            }
            return Results.Ok(dto);
        });
        app.MapPost("costcodes/sortorder", (List<CostCodeLookupDto> list, GatewayData data) =>
        {
            lock (data)
            {
                foreach (var item in list)
                    if (data.CostCodes.FirstOrDefault(c => c.CostCodeLookupId == item.CostCodeLookupId) is { } stored) stored.SortOrder = item.SortOrder;
                return Codes(data, list.FirstOrDefault()?.CodeType ?? CodeTypeEnum.NOT_ASSIGNED);
            }
        });
    }

    /// <summary>
    /// The stored codes of the kind, in sort order.
    /// </summary>
    private static List<CostCodeLookupDto> Codes(GatewayData data, CodeTypeEnum codeType) =>
        data.CostCodes.Where(c => c.CodeType == codeType).OrderBy(c => c.SortOrder ?? int.MaxValue).ThenBy(c => c.Name).ToList();

    private static IResult Page(GatewayData data, int id, CodeTypeEnum codeType) =>
        (id == 0
            ? new CostCodeLookupDto { CompanyId = data.CompanyId, CodeType = codeType, IsActive = true, ChartSettings = new(), AuditFieldsDto = new() }
            : data.CostCodes.FirstOrDefault(c => c.CostCodeLookupId == id && c.CodeType == codeType)) is { } dto
            ? Results.Ok(new CostCodePageDto { Dto = dto, List = data.StandardCostCodes })
            : Results.NotFound();
}
