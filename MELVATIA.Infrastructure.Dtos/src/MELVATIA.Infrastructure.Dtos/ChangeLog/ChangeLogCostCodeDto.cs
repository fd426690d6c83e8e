/*
 * Holds one cost code line of a change log: a cost code lookup with an optional estimated cost and
 * sort position.
 */
namespace MELVATIA.Infrastructure.Dtos.ChangeLog
{
    public class ChangeLogCostCodeDto
    {
        public string Name { get; set; }
        public int ChangeLogCostCodeId { get; set; }
        public int ChangeLogId { get; set; }
        public int CostCodeLookupId { get; set; }
        public decimal? EstimatedCost { get; set; }

        public int? SortOrder { get; set; }
    }
}
