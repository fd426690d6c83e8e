/*
 * List page of change log status records, adding no members of its own.
 */
using MELVATIA.Infrastructure.Dtos.ChangeLog;

namespace MELVATIA.Infrastructure.Dtos.Gateway;

public class ChangeOrderStatusesPageDto : ListPageDto<ChangeLogStatusTypeLookupDto>
{
}
