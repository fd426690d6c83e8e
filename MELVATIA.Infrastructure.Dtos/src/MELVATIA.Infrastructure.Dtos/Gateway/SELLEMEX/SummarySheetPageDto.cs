/*
 * Carries a WBS summary sheet together with the project's name and number, its first update date,
 * labor codes, implementation dates and selectable update periods for one summary page.
 */
using System;
using System.Collections.Generic;
using MELVATIA.Infrastructure.Dtos.SELLEMEX;

namespace MELVATIA.Infrastructure.Dtos.Gateway.SELLEMEX
{
    public class SummarySheetPageDto
    {
        public DateTime? FirstUpdateDate { get; set; }
        public WBSSummarySheetDto Dto { get; set; }
        public IList<CostCodeLookupDto> LaborCodes { get; set; }
        public List<DateTime> ImplementationDates { get; set; }
        public List<WBSUpdatePeriodSelectDto> WBSUpdatePeriods { get; set; }
        public string ProjectName { get; set; }
        public string ProjectNumber { get; set; }
    }
}
