/*
 * List page of division records, adding no members of its own.
 */
namespace MELVATIA.Infrastructure.Dtos.Gateway;

public class DivisionsPageDto : ListPageDto<DivisionDto>
{
}
