using MELVATIA.Infrastructure.Dtos;
using MELVATIA.Infrastructure.Dtos.Gateway;

namespace MELVATIA.Web.Client.Core.Services;

public partial class CoreAuthorizedClient
{
    /// <summary>Gets the companies list page.</summary>
    public Task<CompaniesPageDto> GetCompaniesPage() => Get<CompaniesPageDto>("companies/page");

    /// <summary>Gets the company page: the company (a new one when no id is given) and the country and governing-district lookups.</summary>
    public Task<CompanyPageDto> GetCompanyPage(int? companyId) => Get<CompanyPageDto>($"company/page/{companyId ?? 0}");

    /// <summary>Saves the company and answers the saved one.</summary>
    public Task<CompanyDto> SaveCompanyPage(CompanyDto dto) => Post<CompanyDto>("company/page", dto);
}
