
/*
 * List page of cost code lookups, adding no members of its own.
 */
namespace MELVATIA.Infrastructure.Dtos.Gateway;

public class CostCodesPageDto : ListPageDto<CostCodeLookupDto>
{
}
