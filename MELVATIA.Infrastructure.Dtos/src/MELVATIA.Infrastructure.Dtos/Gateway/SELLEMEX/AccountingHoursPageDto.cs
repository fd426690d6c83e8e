/*
 * Holds one WBS update period for the accounting hours page, with a read-only flag, the first
 * update date, labor codes and the selectable update periods.
 */
using System;
using System.Collections.Generic;
using MELVATIA.Infrastructure.Dtos.SELLEMEX;

namespace MELVATIA.Infrastructure.Dtos.Gateway.SELLEMEX
{
    public class AccountingHoursPageDto
    {
        public bool IsReadOnly { get; set; }
        public DateTime? FirstUpdateDate { get; set; }
        public WBSUpdatePeriodDto Dto { get; set; }
        public IList<CostCodeLookupDto> LaborCodes { get; set; }
        public List<WBSUpdatePeriodSelectDto> WBSUpdatePeriods { get; set; }
    }
}
