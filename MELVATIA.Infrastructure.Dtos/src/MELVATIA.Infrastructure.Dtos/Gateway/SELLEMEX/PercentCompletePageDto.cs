/*
 * Holds one WBS update period for the percent complete page with its read-only flag, labor codes
 * and selectable update periods.
 */
using MELVATIA.Infrastructure.Dtos.SELLEMEX;
using System.Collections.Generic;

namespace MELVATIA.Infrastructure.Dtos.Gateway.SELLEMEX
{
    public class PercentCompletePageDto
    {
        public bool IsReadOnly { get; set; }
        public WBSUpdatePeriodDto Dto { get; set; }
        public IList<CostCodeLookupDto> LaborCodes { get; set; }
        public List<WBSUpdatePeriodSelectDto> WBSUpdatePeriods { get; set; }
    }
}
