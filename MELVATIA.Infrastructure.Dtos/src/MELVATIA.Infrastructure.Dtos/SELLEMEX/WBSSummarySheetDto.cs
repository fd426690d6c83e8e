/*
 * Plain data shape adding task summaries, per-labor-code summaries and a project total row to
 * WBSUpdatePeriodRoot; only Tasks starts non-null.
 */
using MELVATIA.Model.SELLEMEX;
using System.Collections.Generic;

namespace MELVATIA.Infrastructure.Dtos.SELLEMEX
{
    public class WBSSummarySheetDto : WBSUpdatePeriodRoot
    {
        public List<WBSTaskSummaryDto> Tasks { get; set; } = new List<WBSTaskSummaryDto>();
        public List<LaborCodeSummaryDto> LaborCodes { get; set; }
        public LaborCodeSummaryDto ProjectTotals { get; set; }
    }


}
