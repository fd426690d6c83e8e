// Stand-in for the MELVATIA backend gateway, which cannot be had here.
using MELVATIA.Common;
using MELVATIA.Common.Enums;
using MELVATIA.Common.SerializedObjects;
using MELVATIA.Infrastructure.Dtos;
using MELVATIA.Infrastructure.Dtos.Gateway;

namespace MELVATIA.Gateway.Endpoints;

/// <summary>
/// The gateway calls of the Company pages.
/// </summary>
public static class CompanyEndpoints
{
    /// <summary>
    /// Maps the calls.
    /// </summary>
    public static void MapCompanyEndpoints(this WebApplication app)
    {
        app.MapGet("companies/page", (GatewayData data) => new CompaniesPageDto { List = data.Companies });

        app.MapGet("company/page/{id:int}", (int id, GatewayData data) =>
        {
            var company = id == 0 ? NewCompany() : data.Companies.FirstOrDefault(c => c.Id == id);
            return company is null ? Results.NotFound() : Results.Ok(new CompanyPageDto { CompanyDto = company, Countries = data.Countries, GoverningDistricts = data.GoverningDistricts });
        });

        app.MapPost("company/page", (CompanyDto dto, GatewayData data, HttpContext context) =>
        {
            if (GatewayApp.Invalid(dto) is { } invalid)
            {
                return invalid;
            }

            lock (data)
            {
                if (dto.Id != 0 && data.Companies.All(c => c.Id != dto.Id))
                {
                    return Results.NotFound();
                }

                dto.CompanySettingsData = dto.CompanySettingsDataObj?.SerializeJson();
                GatewayData.Store(data.Companies, dto, c => c.Id, (c, id) => c.Id = id, dto.AuditFieldsDto ??= new(), context.User.Identity.Name);
            }

            return Results.Ok(dto);
        });
    }

    private static CompanyDto NewCompany() => new()
    {
        IsActive = true,
        AuditFieldsDto = new AuditFieldsDto(),
        CompanySettingsDataObj = new CompanySettingsData
        {
            MultipleProposalTypeId = MultipleProposalTypeEnum.Separate,
            ChangeLogCalculationType = ChangeLogCalculationTypeEnum.CalculateTotalPrice,
            Modules = Enum.GetValues<ModulesEnum>().ToDictionary(m => m, _ => new ModuleData()),
            WorkingDays = Enum.GetValues<DayOfWeek>().Where(d => d != DayOfWeek.Sunday).Select(_ => new WorkingDayData()).ToList()
        }
    };
}
