/*
 * List page of company records, adding no members of its own.
 */
namespace MELVATIA.Infrastructure.Dtos.Gateway;

public class CompaniesPageDto : ListPageDto<CompanyDto>
{
}
