/*
 * Builds a financial summary for a list of change logs as a set of column labels plus rows of
 * summed figures. CreateFinancials picks estimate or contract wording and starts an empty row
 * list. The Get...Financials methods split the logs by current status, sum each group through
 * GetAggregateForAllNumericProperties and append one FinancialLineItemDto per group.
 * GetFinancialLineItemChangeLogs holds the filter for each post-contract row type. GetTotals
 * instead replaces all rows with one sum over whatever logs it is given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELVATIA.Common.Enums;

namespace MELVATIA.Infrastructure.Dtos.ChangeLog
{
    public class FinancialsDto
    {
        public string LineItemNameLabel { get; set; }
        public string LaborHoursLabel { get; set; }
        public string LaborCostLabel { get; set; }
        public string CompositeRateLabel { get; set; }
        public string CostLabel { get; set; }
        public string ProfitMarginLabel { get; set; }
        public string TotalValueLabel { get; set; }
        public List<FinancialLineItemDto> FinancialLineItems { get; set; }

        /// <summary>
        /// Handed to every aggregation as the columns to skip, so CurrentStatus is not summed along
        /// with the money and hour fields.
        /// </summary>
        private static readonly string[] ignoreColumns = { "CurrentStatus" };

        /// <summary>
        ///     Create a new FinancialsDto
        /// </summary>
        /// <param name="isPostContract">bool</param>
        /// <param name="lineItemNameLabelOverride">string</param>
        /// <returns>FinancialsDto</returns>
        public static FinancialsDto CreateFinancials(bool isPostContract, string lineItemNameLabelOverride = null)
        {
            // CreateFinancials(false) yields "Est. Labor Hours", "Est. Total Cost" and so on,
            // while CreateFinancials(true) yields "Labor Hours" and "Total Cost".
            var labelEstimated = "Est. ";
            if (isPostContract)
            {
                labelEstimated = "";
            }

            return new FinancialsDto
            {
                LineItemNameLabel = lineItemNameLabelOverride ?? (isPostContract ? "Contract Value" : "Project Type"),
                LaborHoursLabel = $"{labelEstimated}Labor Hours",
                LaborCostLabel = $"{labelEstimated}Labor Cost",
                CompositeRateLabel = $"{labelEstimated}Composite Rate",
                CostLabel = $"{labelEstimated}Total Cost",
                ProfitMarginLabel = $"{labelEstimated}Profit Margin",
                TotalValueLabel = isPostContract ? "Total Contract Value" : "Bid Value",
                FinancialLineItems = new List<FinancialLineItemDto>()
            };
        }

        /// <summary>
        ///     Gets the Financial calculations for a PreContract Change Order log
        /// </summary>
        /// <param name="changelogs">List of ChangeLogDto</param>
        /// <returns>FinancialsDto Object</returns>
        public static FinancialsDto GetPreContractFinancials(List<ChangeLogDto> changelogs)
        {
            // Draft logs form the included total and Submitted logs the pending total; logs in any
            // other status, such as Approved, feed neither row, and a null list makes Where throw
            // ArgumentNullException.
            var totalIncluded =
                changelogs.Where(x => x.CurrentStatus == ChangeLogStatusTypeEnum.Draft)
                    .GetAggregateForAllNumericProperties(IEnumerableExtensions.AggregateFunction.Sum, ignoreColumns);

            var totalPending =
                changelogs.Where(x => x.CurrentStatus == ChangeLogStatusTypeEnum.Submitted)
                    .GetAggregateForAllNumericProperties(IEnumerableExtensions.AggregateFunction.Sum, ignoreColumns);

            var financialsDto = CreateFinancials(false);

            // Every row in this class maps the aggregate the same way: SubmittedPrice to
            // TotalValue, EstimatedCost to Cost, EstimatedLaborCost to LaborCost and
            // EstimatedLaborHours to LaborHours.
            financialsDto.FinancialLineItems.Add(new FinancialLineItemDto
            {
                LineItemName = "Total Included:",
                TotalValue = totalIncluded.SubmittedPrice,
                Cost = totalIncluded.EstimatedCost,
                LaborCost = totalIncluded.EstimatedLaborCost,
                LaborHours = totalIncluded.EstimatedLaborHours,
                LineItemType = FinancialsLineItemType.Contract
            });

            financialsDto.FinancialLineItems.Add(new FinancialLineItemDto
            {
                LineItemName = "Total Pending:",
                TotalValue = totalPending.SubmittedPrice,
                Cost = totalPending.EstimatedCost,
                LaborCost = totalPending.EstimatedLaborCost,
                LaborHours = totalPending.EstimatedLaborHours,
                LineItemType = FinancialsLineItemType.PendingCount
            });

            return financialsDto;
        }

        /// <summary>
        ///     Gets the Financial calculations for a PostContract Change Order log
        /// </summary>
        /// <param name="changelogs">List of ChangeLogDto</param>
        /// <returns>FinancialsDto Object</returns>
        public static FinancialsDto GetPostContractFinancials(List<ChangeLogDto> changelogs)
        {
            // The groups overlap: TotalProject is every Approved log, and Contract and
            // ApprovedCount split it by whether the selected change order number is "Contract".
            // Example: Approved logs priced 100 (number "Contract"), 20 (number "CO-1") and 5 (no
            // selected change order) give contract 100, approved change orders 20 and total
            // project 125, because the third log falls in neither sub-group.
            var totalProjectIncluded = GetFinancialLineItemChangeLogs(changelogs, FinancialsLineItemType.TotalProject)
                .GetAggregateForAllNumericProperties(IEnumerableExtensions.AggregateFunction.Sum, ignoreColumns);

            var totalContract = GetFinancialLineItemChangeLogs(changelogs, FinancialsLineItemType.Contract)
                .GetAggregateForAllNumericProperties(IEnumerableExtensions.AggregateFunction.Sum, ignoreColumns);

            var totalApprovedChangeOrders =
                GetFinancialLineItemChangeLogs(changelogs, FinancialsLineItemType.ApprovedCount)
                    .GetAggregateForAllNumericProperties(IEnumerableExtensions.AggregateFunction.Sum, ignoreColumns);

            var totalPendingChangeOrders =
                GetFinancialLineItemChangeLogs(changelogs, FinancialsLineItemType.PendingCount)
                    .GetAggregateForAllNumericProperties(IEnumerableExtensions.AggregateFunction.Sum, ignoreColumns);

            var financialsDto = CreateFinancials(true);

            // Rows are appended in display order (contract, approved change orders, total project,
            // pending), which differs from the order the sums are computed in.
            financialsDto.FinancialLineItems.Add(new FinancialLineItemDto
            {
                LineItemName = "Original Contract Amount (Contract):",
                TotalValue = totalContract.SubmittedPrice,
                Cost = totalContract.EstimatedCost,
                LaborCost = totalContract.EstimatedLaborCost,
                LaborHours = totalContract.EstimatedLaborHours,
                LineItemType = FinancialsLineItemType.Contract
            });

            financialsDto.FinancialLineItems.Add(new FinancialLineItemDto
            {
                LineItemName = "Total Approved Change Orders:",
                TotalValue = totalApprovedChangeOrders.SubmittedPrice,
                Cost = totalApprovedChangeOrders.EstimatedCost,
                LaborCost = totalApprovedChangeOrders.EstimatedLaborCost,
                LaborHours = totalApprovedChangeOrders.EstimatedLaborHours,
                LineItemType = FinancialsLineItemType.ApprovedCount
            });

            financialsDto.FinancialLineItems.Add(new FinancialLineItemDto
            {
                LineItemName = "Total Project Amount (Including CO):",
                TotalValue = totalProjectIncluded.SubmittedPrice,
                Cost = totalProjectIncluded.EstimatedCost,
                LaborCost = totalProjectIncluded.EstimatedLaborCost,
                LaborHours = totalProjectIncluded.EstimatedLaborHours,
                LineItemType = FinancialsLineItemType.TotalProject
            });

            financialsDto.FinancialLineItems.Add(new FinancialLineItemDto
            {
                LineItemName = "Total Pending Change Orders:",
                TotalValue = totalPendingChangeOrders.SubmittedPrice,
                Cost = totalPendingChangeOrders.EstimatedCost,
                LaborCost = totalPendingChangeOrders.EstimatedLaborCost,
                LaborHours = totalPendingChangeOrders.EstimatedLaborHours,
                LineItemType = FinancialsLineItemType.PendingCount
            });

            return financialsDto;
        }

        /// <summary>
        ///     Allows for the adding of a "totals" grid row to modify/adjust totals for financials
        /// </summary>
        /// <param name="dto">FinancialsDto</param>
        /// <param name="changelogs">List of ChangeLogDto</param>
        /// <returns>FinancialsDto Object</returns>
        public static FinancialsDto GetTotals(FinancialsDto dto, List<ChangeLogDto> changelogs)
        {
            // A null dto gets the pre-contract labels, so a caller wanting contract wording must
            // pass a dto from CreateFinancials(true).
            if (dto == null)
            {
                dto = CreateFinancials(false);
            }

            // No status filter is applied here, so the caller's own selection of logs decides what
            // is totalled.
            var totalProjectIncluded = changelogs.GetAggregateForAllNumericProperties(IEnumerableExtensions.AggregateFunction.Sum, ignoreColumns);
            
            // Clearing first leaves exactly one row whatever an earlier call added; the passed dto
            // is changed in place and the same instance is returned.
            dto.FinancialLineItems.Clear();

            // LineItemType is not set, so this row keeps that property's default value.
            dto.FinancialLineItems.Add(new FinancialLineItemDto
            {
                LineItemName = "Totals Filtered:",
                TotalValue = totalProjectIncluded.SubmittedPrice,
                Cost = totalProjectIncluded.EstimatedCost,
                LaborCost = totalProjectIncluded.EstimatedLaborCost,
                LaborHours = totalProjectIncluded.EstimatedLaborHours
            });

            return dto;
        }

        /// <summary>
        /// Returns a deferred Where query, so the filter runs each time the result is enumerated
        /// and sees the list's contents at that moment.
        /// </summary>
        public static IEnumerable<ChangeLogDto> GetFinancialLineItemChangeLogs(IEnumerable<ChangeLogDto> changelogs, FinancialsLineItemType type)
        {
            switch (type)
            {
                case FinancialsLineItemType.ApprovedCount:
                    // The comparisons with "Contract" are ordinal and case sensitive, and the null
                    // check keeps Approved logs with no selected change order out of this group
                    // and Contract while they still count in TotalProject.
                    return changelogs.Where(x => x.CurrentStatus == ChangeLogStatusTypeEnum.Approved && x.SelectedChangeOrder != null && x.SelectedChangeOrder.ExternalChangeOrderNumber != "Contract");
                case FinancialsLineItemType.TotalProject:
                    return changelogs.Where(x => x.CurrentStatus == ChangeLogStatusTypeEnum.Approved);

                case FinancialsLineItemType.PendingCount:
                    return changelogs.Where(x => x.CurrentStatus == ChangeLogStatusTypeEnum.Submitted);

                case FinancialsLineItemType.Contract:
                    return changelogs.Where(x => x.CurrentStatus == ChangeLogStatusTypeEnum.Approved && x.SelectedChangeOrder != null && x.SelectedChangeOrder.ExternalChangeOrderNumber == "Contract");

                default:
                    // Any other FinancialsLineItemType value has no filter and throws, so a new
                    // row type needs its own case here.
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }
    }
}
