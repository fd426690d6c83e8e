/*
 * Holds a project's update period with its task summaries and labor code summaries, flags for
 * which kinds of update are switched on, and whether previous values are carried over. Equals
 * matches tasks and labor codes by key, then compares the transfer flags and statuses.
 */
using MELVATIA.Model.SELLEMEX;
using MELVATIA.Model.SELLEMEX.Enums;
using System.Collections.Generic;
using System.Linq;

namespace MELVATIA.Infrastructure.Dtos.SELLEMEX;

public class WBSUpdatePeriodDto : WBSUpdatePeriodRoot
{
    public int ProjectId { get; set; }
    public List<WBSTaskSummaryDto> Tasks { get; set; } = new();
    public bool IsUpdated { get; set; }

    public bool IsPercentComplete { get; set; }
    public bool IsAccountingHours { get; set; }
    public bool TransferPreviousPercentCompleteValues { get; set; }
    public bool TransferPreviousAccountingHourValues { get; set; }
    public List<LaborCodeSummaryDto> LaborCodes { get; set; }

    public override bool Equals(object obj)
    {
        if (obj is not WBSUpdatePeriodDto other)
        {
            return false;
        }

        // Lists of different lengths make the periods unequal. A null list counts as empty here,
        // so null and an empty list match.
        if ((this.Tasks?.Count ?? 0) != (other.Tasks?.Count ?? 0) ||
            (this.LaborCodes?.Count ?? 0) != (other.LaborCodes?.Count ?? 0))
        {
            return false;
        }

        foreach (var task in this.Tasks)
        {
            // Each task is matched by WBSTaskNumber, taking the first hit in other. A task with no
            // match is compared with null, which WBSTaskSummaryDto.Equals rejects. If other holds
            // duplicate numbers, only the first of them is compared.
            var taskToCompare = other.Tasks.FirstOrDefault(f => f.WBSTaskNumber == task.WBSTaskNumber);

            if (!task.Equals(taskToCompare))
            {
                return false;
            }
        }
        foreach (var laborCode in this.LaborCodes ?? new())
        {
            // Labor codes are matched the same way, by CostCodeLookupId.
            var laborCodeToCompare = other.LaborCodes.FirstOrDefault(f => f.CostCodeLookupId == laborCode.CostCodeLookupId);

            if (!laborCode.Equals(laborCodeToCompare))
            {
                return false;
            }
        }

        // ProjectId, IsUpdated and the IsPercentComplete and IsAccountingHours switches play no
        // part in equality.
        return TransferPreviousPercentCompleteValues == other.TransferPreviousPercentCompleteValues
               && TransferPreviousAccountingHourValues == other.TransferPreviousAccountingHourValues
               && AccountingHoursStatus == other.AccountingHoursStatus
               && PercentCompleteStatus == other.PercentCompleteStatus;
    }
}
