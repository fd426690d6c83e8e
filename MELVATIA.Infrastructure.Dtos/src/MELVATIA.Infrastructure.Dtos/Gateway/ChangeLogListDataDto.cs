/*
 * Carries, in one object, the lookup lists that go with a list of change logs: work types,
 * reasons, impacts, cost codes, change orders, requesters and tags. Statuses come twice, once as
 * int-valued select options and once as full status records.
 */
using MELVATIA.Infrastructure.Dtos.ChangeLog;
using MELVATIA.Infrastructure.Dtos.ChangeOrders;
using MELVATIA.Infrastructure.Dtos.Helpers;
using MELVATIA.Infrastructure.Dtos.Projects;
using System.Collections.Generic;

namespace MELVATIA.Infrastructure.Dtos.Gateway
{
    public class ChangeLogListDataDto
    {
        public List<WorkTypeLookupDto> ProjectTypes { get; set; }
        public List<SelectOptionDto<int>> ChangeLogReasons { get; set; }
        public List<SelectOptionDto<int>> ChangeLogImpacts { get; set; }
        public List<SelectOptionDto<int>> ChangeLogStatusTypeLookupsForSelection{ get; set; }
        public List<ChangeLogStatusTypeLookupDto> ChangeLogStatusTypeLookups{ get; set; }
        public List<SelectOptionDto<int>> CostCodes { get; set; }
        public List<ChangeOrderDto> ChangeOrders { get; set; }
        public List<SelectOptionDto<int>> ChangeLogRequestedBys { get; set; }
        public List<ProjectTagDto> Tags { get; set; }
    }
}
