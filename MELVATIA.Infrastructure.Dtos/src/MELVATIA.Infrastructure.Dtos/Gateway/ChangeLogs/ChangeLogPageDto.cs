/*
 * Bundles a project's change logs with the list data the change log page uses to show them.
 */
using MELVATIA.Infrastructure.Dtos.Contacts;
using MELVATIA.Infrastructure.Dtos.ChangeLog;
using MELVATIA.Infrastructure.Dtos.Contracts;
using MELVATIA.Infrastructure.Dtos.ElraNix.Proposals;
using MELVATIA.Infrastructure.Dtos.ZENVIVIO;

namespace MELVATIA.Infrastructure.Dtos.Gateway.ChangeLogs
{
    public class ChangeLogPageDto
    {
        public ProjectChangeLogsDto ProjectChangeLogsDto { get; set; }
        public ChangeLogListDataDto ChangeLogListDataDto { get; set; }
    }
}
