/*
 * Carries a WBS with its task list and gives it content equality rather than reference equality.
 * Equals treats two instances as equal when their selected cost code ids match as sets and their
 * tasks pair up by task number, with each pair equal under WBSTaskDto.Equals. GetHashCode uses
 * only the two list counts, which keeps it consistent with that comparison.
 */
using MELVATIA.Model.SELLEMEX;
using MELVATIA.Model.SELLEMEX.SerializedObjects;
using System.Collections.Generic;
using System.Linq;

namespace MELVATIA.Infrastructure.Dtos.SELLEMEX
{
    public class WBSDto : WBSBase
    {
        public List<WBSTaskDto> WBSTasks { get; set; } = new List<WBSTaskDto>();

        public List<int> WBSNumbers { get; set; }

        public bool IsForWBSChange { get; set; }

        public bool IsUpdated { get; set; } = false;
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            WBSDto other = obj as WBSDto;
            if (other != null)
            {
                if ((this.Data?.CostCodeLookupIds?.Count ?? 0) != (other.Data?.CostCodeLookupIds?.Count ?? 0))
                {
                    return false;
                }
                var Before = this.Data?.CostCodeLookupIds?.Select(s => s.Value)?.ToList() ?? new List<int>();
                var After = other.Data?.CostCodeLookupIds?.Select(s => s.Value)?.ToList() ?? new List<int>();
                var CostCodeIntersection = Before.Intersect(After).ToList();
                // Intersect drops duplicates, so with this [1,1] and other [1,2] both counts are 2
                // but the intersection holds one id and the result is false; order of ids does not
                // matter.
                if (CostCodeIntersection.Count != (this.Data?.CostCodeLookupIds?.Count ?? 0))
                {
                    return false;
                }
                else if ((this.WBSTasks?.Count ?? 0) != (other.WBSTasks?.Count ?? 0))
                {
                    return false;
                }
                else
                {
                    var beforeIds = this.WBSTasks.Select(s => s.WBSTaskNumber).ToList();
                    var afterIds = other.WBSTasks.Select(s => s.WBSTaskNumber).ToList();
                    var taskIntersection = beforeIds.Intersect(afterIds).ToList();
                    if (taskIntersection.Count != (this.WBSTasks?.Count ?? 0))
                    {
                        return false;
                    }
                    foreach (var task in this.WBSTasks)
                    {
                        // Tasks are paired by WBSTaskNumber rather than by position, so reordered
                        // task lists can still compare equal.
                        var otherTask = other.WBSTasks.FirstOrDefault(f => f.WBSTaskNumber == task.WBSTaskNumber);
                        if (!task.Equals(otherTask))
                            return false;

                    }

                    return true;
                }

            }
            return false;
        }

        public override int GetHashCode()
        {
            // Equal objects always have equal counts, so they share a hash.
            return HashCode.Combine(Data?.CostCodeLookupIds?.Count ?? 0, WBSTasks?.Count ?? 0);
        }
    }
}
