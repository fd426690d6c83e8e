
/*
 * List page of cost code lookups that also carries one lookup in Dto.
 */
namespace MELVATIA.Infrastructure.Dtos.Gateway;

public class CostCodePageDto : ListPageDto<CostCodeLookupDto>
{
    public CostCodeLookupDto Dto { get; set; }
}
