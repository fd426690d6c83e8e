/*
 * Flat per-project row for reports. After the identity and access fields, the Export region holds
 * address, customer, team member, market, dates, and bid and revised figures. The Burn-Down
 * Projection region links the project to saved projections. BurnDownReportUnprocessedDto carries a
 * list of these rows alongside the saved BurnDownProjection records.
 */
using System;
using MELVATIA.Common.Enums;

namespace MELVATIA.Infrastructure.Dtos.Reports
{
    /// <summary>
    /// Data Transfer Object
    /// </summary>
    public class ReportProjectDto
    {
        public int ProjectId { get; set; }

        public string Name { get; set; }

        public ProjectStatusTypeEnum ProjectStatusTypeId { get; set; }

        public bool HasAccess { get; set; }

        #region Export

        public AddressObjDto Address { get; set; }

        public string CustomerName { get; set; }

        public int? CustomerId { get; set; }

        public string TeamMemberUserName { get; set; }

        public int? TeamMemberUserId { get; set; }

        public int? MarketSegmentId { get; set; }

        public string MarketSegmentName { get; set; }

        public int? MarketCategoryId { get; set; }

        public string MarketCategoryName { get; set; }

        public DateTime? ExpectedStartDate { get; set; }

        public DateTime? ExpectedEndDate { get; set; }

        public string ProposalNumber { get; set; }

        public decimal? BidValue { get; set; }

        public decimal? EstimatedLaborHours { get; set; }

        public decimal? EstimatedCost { get; set; }

        public DateTime? StartDate { get; set; }

        public DateTime? EndDate { get; set; }

        public decimal? RevisedContractAmount { get; set; }

        public decimal? RevisedEstimatedLaborHours { get; set; }

        public decimal? RevisedEstimatedTotalCost { get; set; }

        public double? SellemexWBSHours { get; set; }

        #endregion

        #region Burn-Down Projection

        /// <summary>
        /// One projection id for each option of BurnDownReportOutputValue in the report filters:
        /// contract/bid value, labor hours and total cost.
        /// </summary>
        public int? ContractBidValueBurnDownProjectionId { get; set; }

        public int? LaborHoursBurnDownProjectionId { get; set; }

        public int? TotalCostBurnDownProjectionId { get; set; }

        public double? SellemexComplete { get; set; }

        #endregion
    }
}
