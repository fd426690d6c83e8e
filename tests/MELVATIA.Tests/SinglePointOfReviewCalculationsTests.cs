/*
 * Feeds hand-built DTOs into the static SinglePointOfReviewCalculations methods and checks every
 * derived figure against worked numbers. Change logs come from the Log helper imported from
 * FinancialsTests, with WithCode attaching one cost code line to each. The first test runs the
 * whole MergeAllData pipeline from change logs and cost codes to the totals. The others call
 * CalculateCostCodes or CalculateBaseValues alone, to pin down each way labor and other codes are
 * projected and the fallbacks for empty input.
 */
using MELVATIA.Common.Enums;
using MELVATIA.Infrastructure.Dtos.BusinessLogic;
using MELVATIA.Infrastructure.Dtos.ChangeLog;
using MELVATIA.Infrastructure.Dtos.Contracts;
using MELVATIA.Infrastructure.Dtos.Gateway.ZENVIVIO;
using MELVATIA.Infrastructure.Dtos.Projects;
using MELVATIA.Infrastructure.Dtos.SELLEMEX;
using MELVATIA.Infrastructure.Dtos.ZENVIVIO;
using MELVATIA.Model.ZENVIVIO.SerializedObjects;
using static MELVATIA.Tests.FinancialsTests;

namespace MELVATIA.Tests;

public class SinglePointOfReviewCalculationsTests
{
    /// <summary>
    /// A fixed instant at UTC midnight keeps the date and timestamp comparisons exact.
    /// </summary>
    private static readonly DateTimeOffset T = new(2024, 6, 1, 0, 0, 0, TimeSpan.Zero);

    /// <summary>
    /// Replaces the log's cost code list with one line for lookup id 7 and returns the same log, so
    /// it can be built inline in a collection.
    /// </summary>
    private static ChangeLogDto WithCode(ChangeLogDto log, decimal cost) { log.ChangeLogCostCodes = [new() { CostCodeLookupId = 7, EstimatedCost = cost }]; return log; }

    [Fact]
    public void MergeAllData_MergesContractChangeLogsAndSellemexThenCalculates()
    {
        // Approved logs count as approved, CO-2 counts as pending, and the Draft log adds nothing.
        // The fifth Log argument reads back as labor cost: 1000 original, 200 approved and 50
        // pending.
        List<ChangeLogDto> logs =
        [
            WithCode(Log(ChangeLogStatusTypeEnum.Approved, "Contract", 2000, 1400, 1000, 20), 400),
            WithCode(Log(ChangeLogStatusTypeEnum.Approved, "CO-1", 300, 300, 200, 4), 100),
            WithCode(Log(ChangeLogStatusTypeEnum.InFieldCoApproval, "CO-2", 90, 80, 50, 1), 30),
            WithCode(Log(ChangeLogStatusTypeEnum.Draft, "CO-3", 9, 9, 9, 9), 9),
        ];
        var page = new SinglePointOfReviewPageDto
        {
            Contract = new ContractDto { StartDate = T.Date, EndDate = T.Date.AddDays(90) },
            ProjectLastUpdated = [new() { EntityName = "Project", LastUpdated = T }, new() { EntityName = "Contract", LastUpdated = T.AddDays(2) },
                new() { EntityName = "ChangeLog", LastUpdated = T.AddDays(1) }, new() { EntityName = "Person", LastUpdated = T.AddDays(9) }],
            ChangeLogs = logs,
            ContractFinancials = FinancialsDto.GetPostContractFinancials(logs),
            SELLEMEXData = new SELLEMEXDetailsDto(),
            CostCodes = [new() { Value = 7, Text = "Material" }],
            ProjectSinglePointOfReview = new ProjectSinglePointOfReviewDto
            {
                Data = new SinglePointOfReviewData
                {
                    GrossBilled = 1000, RetentionPercent = 10,
                    LaborCostCodeData = new SinglePointOfReviewCostCode { CostIncurredToDate = 300 },
                    CostCodeData = [new() { CostCodeLookupId = 7, CostIncurredToDate = 100, PercentRemainingToSpend = 50 },
                        new() { CostCodeLookupId = 8, OriginalEstimatedCost = 5 }, new() { CostCodeLookupId = 9, CostIncurredToDate = 20, OriginalEstimatedCost = 5 }]
                }
            }
        };

        SinglePointOfReviewCalculations.MergeAllData(page);

        var data = page.ProjectSinglePointOfReview.Data;
        Assert.Equal((T.Date, T.Date.AddDays(90), T.AddDays(2), T.AddDays(1)), (data.StartDate, data.EndDate, data.MELVATIADateTime, data.ChangeLogDateTime));
        Assert.Equal(4, data.ContractFinancials.Count);
        // Labor worked through: revised 1200 = 1000 + 200, with pending left out. Remaining 1200 −
        // 300 = 900, and cost-based 300 / 1200 = 25 %.
        var labor = data.LaborCostCodeData;
        // No SELLEMEX data, no PM %: the larger of cost so far and revised estimate.
        Assert.Equal((1000m, 200m, 50m, 1200m, 1200m, 900m, 25m, 0m), (labor.OriginalEstimatedCost, labor.ApprovedChangeOrdersEstimatedCost,
            labor.PendingChangeOrdersEstimatedCost, labor.RevisedEstimatedCost, labor.ProjectedCostAtEndOfJob, labor.ProjectedRemainingCost, labor.CostBased, labor.GainFade));
        Assert.Equal([7, 9], data.CostCodeData.Select(c => c.CostCodeLookupId));
        // Code 7: revised 400 + 100 = 500. The percent-remaining projection of 200 is used rather
        // than the cost-based 500, and remaining is 200 − 100 = 100. Gain/fade −60 matches (200 −
        // 500) / 500 × 100.
        var code = data.CostCodeData[0];
        Assert.Equal((400m, 100m, 30m, 500m), (code.OriginalEstimatedCost, code.ApprovedChangeOrdersEstimatedCost, code.PendingChangeOrdersEstimatedCost, code.RevisedEstimatedCost));
        // 100 spent, 50 % left: 200; the cost-based figure is raised to the revised estimate.
        Assert.Equal((200m, 500m, 200m, 100m, 50m, -60m), (code.PercentRemainingToSpendProjectedCostEndOfJob, code.CostBasedProjectedCostEndOfJob,
            code.ProjectedCostAtEndOfJob, code.ProjectedRemainingCost, code.CostBased, code.GainFade));
        Assert.Equal((0m, 20m, 0m), (data.CostCodeData[1].RevisedEstimatedCost, data.CostCodeData[1].ProjectedCostAtEndOfJob, data.CostCodeData[1].OriginalEstimatedCost));
        // Totals: original 1000 + 400 = 1400, and projected 1200 + 200 + 20 = 1420. Original
        // profit is 2000 − 1400, taking 2000 from the Contract log's first argument.
        Assert.Equal((1400m, 1420m, 600m), (data.TotalOriginalEstimatedCost, data.TotalProjectedCostAtEndOfJob, data.TotalOriginalEstimatedProfit));
        // Approved change orders: 200 + 100 = 300. Projected profit: (2000 + 300) − 1420 = 880.
        Assert.Equal((300m, 880m), (data.TotalApprovedChangeOrdersEstimatedCost, data.TotalProjectedProfit));
        // Net billed is 1000 less 10 % retention. Cost to date is 300 + 100 + 20.
        Assert.Equal((900m, 420m), (data.NetBilled, data.CostIncurredToDate));
        // 1700 is the revised total cost (1400 + 300) and 2300 the revised contract value.
        Assert.Equal(1000m - 420m / 1700m * 2300m, data.OverUnderBillings);
        Assert.Equal((2300m - 1420m) / 2300m * 100, data.ProjectedGrossMarginPercent);
    }

    /// <summary>
    /// Spent 100, revised 1200. PM 40 % gives 100 / 0.4 = 250. SELLEMEX gain/fade 0.25 gives 1200 ×
    /// 0.75 = 900, while 0.95 would give 60 and is held at the 100 spent. SELLEMEX 100 % gives the
    /// 100 spent. SELLEMEX 50 % without gain/fade gives 100 / 0.5 = 200 with a flag. A zero or
    /// missing percent falls back to 1200.
    /// </summary>
    [Theory]
    [InlineData(40.0, false, null, null, 250.0, null)]
    [InlineData(0.0, false, null, null, 1200.0, "PM % at 0.  Using Cost-Based fallback calculation.")]
    [InlineData(null, true, 50.0, 0.25, 900.0, null)]
    [InlineData(null, true, 50.0, 0.95, 100.0, null)]
    [InlineData(null, true, 100.0, 0.25, 100.0, null)]
    [InlineData(null, true, 50.0, null, 200.0, "SELLEMEX Green Line Data is missing.")]
    [InlineData(null, true, 0.0, null, 1200.0, "SELLEMEX % Complete is 0.  Using Cost-Based calculation.")]
    [InlineData(null, true, null, null, 1200.0, "No SELLEMEX Data for project.  Using Cost-Based calculation.")]
    public void CalculateCostCodes_ProjectsLaborFromPmPercentSellemexOrCost(double? pmPercent, bool hasSellemex, double? sellemexPercent, double? gainFade, double projected, string flag)
    {
        var data = new SinglePointOfReviewData
        {
            ProjectManagerPercentComplete = (decimal?)pmPercent, SellemexComplete = sellemexPercent,
            SELLEMEXLastUpdatedDateTime = hasSellemex ? T.Date : null, SellemexEndOfJobProjectedLaborCostGainFadeFromOriginalEstimate = (decimal?)gainFade,
            LaborCostCodeData = new SinglePointOfReviewCostCode { CostIncurredToDate = 100, RevisedEstimatedCost = 1200 }
        };

        SinglePointOfReviewCalculations.CalculateCostCodes(new ProjectSinglePointOfReviewDto { Data = data });

        Assert.Equal(((decimal)projected, flag), (data.LaborCostCodeData.ProjectedCostAtEndOfJob, data.LaborCostCodeData.ProjectedCostAtEndOfJobFlagText));
        // In every row, remaining is the projection less the 100 already spent.
        Assert.Equal((decimal)projected - 100, data.LaborCostCodeData.ProjectedRemainingCost);
    }

    [Fact]
    public void CalculateCostCodes_FlagsEstimatesMoreThanTheToleranceFromPercentRemaining()
    {
        // 105 spent, 50 % left: 210; the estimate gives 105 + remaining; flagged when more than 5 % apart.
        string Flag(decimal remaining)
        {
            var code = new SinglePointOfReviewCostCode { CostIncurredToDate = 105, PercentRemainingToSpend = 50, ShowEstimatedProjectedRemainingCost = true, EstimatedProjectedRemainingCost = remaining };
            // An empty labor code is passed alongside, so only this one code is projected.
            SinglePointOfReviewCalculations.CalculateCostCodes(new ProjectSinglePointOfReviewDto { Data = new() { LaborCostCodeData = new(), CostCodeData = [code] } });
            Assert.Equal(105 + remaining, code.ProjectedCostAtEndOfJob);
            return code.ProjectedCostAtEndOfJobFlagText;
        }

        // 95 gives 200, which is 10 below the 210 from the remaining percentage and within
        // tolerance. 94 gives 199, which is 11 below and flagged.
        Assert.Null(Flag(95));
        Assert.Equal("Estimated Projected Remaining Cost and % Remaining to Spend do not match.", Flag(94));
    }

    [Fact]
    public void Calculations_FallBackWhenNothingIsSpentYetOrTheRevisedCostIsMissing()
    {
        // 100 % left to spend: the cost-based figure, raised to the revised estimate.
        var code = new SinglePointOfReviewCostCode { PercentRemainingToSpend = 100, RevisedEstimatedCost = 80 };
        SinglePointOfReviewCalculations.CalculateCostCodes(new ProjectSinglePointOfReviewDto { Data = new() { LaborCostCodeData = new(), CostCodeData = [code] } });
        // Nothing is spent, so there is no percent-remaining projection, and the result is raised
        // to the revised 80.
        Assert.Equal((null, 80m), (code.PercentRemainingToSpendProjectedCostEndOfJob, code.ProjectedCostAtEndOfJob));

        var data = new SinglePointOfReviewData { GrossBilled = 100, ContractFinancials = [new() { LineItemType = FinancialsLineItemType.TotalProject, TotalValue = 500 }] };
        SinglePointOfReviewCalculations.CalculateBaseValues(new ProjectSinglePointOfReviewDto { Data = data });
        // With no revised cost, the billing ratio has no divisor and over/under is 0, not the 100
        // billed. The margin is (500 − 0) / 500 × 100.
        Assert.Equal((0m, 100m), (data.OverUnderBillings, data.ProjectedGrossMarginPercent));
    }
}
