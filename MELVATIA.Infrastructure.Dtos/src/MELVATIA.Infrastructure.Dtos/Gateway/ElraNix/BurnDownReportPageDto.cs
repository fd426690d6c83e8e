/*
 * Pairs a burn-down report with its filter lists, which start as a new instance so they are not
 * null on a newly built page.
 */
using MELVATIA.Infrastructure.Dtos.Contacts;
using MELVATIA.Infrastructure.Dtos.Contracts;
using MELVATIA.Infrastructure.Dtos.Reports;
using MELVATIA.Infrastructure.Dtos.Outputs;

namespace MELVATIA.Infrastructure.Dtos.Gateway.ElraNix
{
    public class BurnDownReportPageDto
    {
        public BurnDownReportDto Dto { get; set; }
        public OutputsFilterListsDto ListsDto { get; set; } = new OutputsFilterListsDto();
    }
}
