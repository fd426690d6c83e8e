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
                var stored = data.Companies.FirstOrDefault(c => c.Id == dto.Id);
                if (dto.Id != 0 && stored is null)
                {
                    return Results.NotFound();
                }

                dto.CompanySettingsData = dto.CompanySettingsDataObj?.SerializeJson();
                dto.AuditFieldsDto = stored?.AuditFieldsDto ?? new AuditFieldsDto { CreatedDateTime = DateTime.UtcNow, CreatedByName = context.User.Identity.Name };
                (dto.AuditFieldsDto.UpdatedDateTime, dto.AuditFieldsDto.UpdatedByName) = (DateTime.UtcNow, context.User.Identity.Name);
                if (stored is null)
                {
                    dto.Id = GatewayData.NextId(data.Companies.Select(c => c.Id));
                    data.Companies.Add(dto);
                }
                else
                {
                    data.Companies[data.Companies.IndexOf(stored)] = dto;
                }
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
