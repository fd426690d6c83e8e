/*
 * List page of change log statuses that also carries one status in Dto.
 */
using MELVATIA.Infrastructure.Dtos.ChangeLog;

namespace MELVATIA.Infrastructure.Dtos.Gateway;

public class ChangeOrderStatusPageDto : ListPageDto<ChangeLogStatusTypeLookupDto>
{
	public ChangeLogStatusTypeLookupDto Dto { get; set; }
}
