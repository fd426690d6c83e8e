/*
 * Merges contract dates, change-log estimates and SELLEMEX progress data into a project's
 * single-point-of-review record, then derives projected costs, gain/fade, profit, billing and
 * margin figures from it. MergeAllData runs the three merges and then CalculateValues, all
 * mutating the same ProjectSinglePointOfReviewDto.Data object in place. The merge order matters
 * because the change-log merge creates the labor cost-code entry that the SELLEMEX merge and the
 * calculations write into. CalculateCostCodes must run before CalculateBaseValues, which reads the
 * end-of-job totals the first one builds.
 */
using MELVATIA.Common.Enums;
using MELVATIA.Common.SerializedObjects;
using MELVATIA.Infrastructure.Dtos.ChangeLog;
using MELVATIA.Infrastructure.Dtos.Gateway.ZENVIVIO;
using MELVATIA.Infrastructure.Dtos.Helpers;
using MELVATIA.Infrastructure.Dtos.ZENVIVIO;
using MELVATIA.Model.ZENVIVIO.SerializedObjects;

namespace MELVATIA.Infrastructure.Dtos.BusinessLogic;

/// <summary>
/// Stateless helpers; every method writes its results into the DTO it is given instead of returning
/// a new object.
/// </summary>
public static class SinglePointOfReviewCalculations
{
    /// <summary>
    /// A fraction, not a percentage: 0.05 means the two projections may differ by up to 5% before a
    /// cost code gets a mismatch flag.
    /// </summary>
    public const decimal FlagTolerancePercent = 0.05M;

    /// <summary>
    /// Runs the change-log merge before the SELLEMEX merge because MergeChangeLogLaborCostCode is
    /// what creates LaborCostCodeData if it is missing, and MergeSELLEMEXData writes into it.
    /// </summary>
    public static void MergeAllData(SinglePointOfReviewPageDto pageDto)
    {
        MergeMELVATIAData(pageDto, pageDto.ProjectSinglePointOfReview);
        MergeChangeLogData(pageDto, pageDto.ProjectSinglePointOfReview);
        MergeSELLEMEXData(pageDto, pageDto.ProjectSinglePointOfReview);

        CalculateValues(pageDto.ProjectSinglePointOfReview);
    }

    /// <summary>
    /// Requires pageDto.Contract with both StartDate and EndDate set; the null-forgiving operators
    /// and .Value mean a missing contract or date throws here.
    /// </summary>
    public static void MergeMELVATIAData(SinglePointOfReviewPageDto pageDto, ProjectSinglePointOfReviewDto dto)
    {
        dto.Data.StartDate = pageDto.Contract!.StartDate!.Value;
        dto.Data.EndDate = pageDto.Contract.EndDate!.Value;
        dto.Data.MELVATIADateTime = GetLatestMELVATIADateTime(pageDto);
    }

    public static void MergeChangeLogData(SinglePointOfReviewPageDto pageDto, ProjectSinglePointOfReviewDto dto)
    {
        // Replaces any previous contract financials with the current line items on each run.
        dto.Data.ContractFinancials = pageDto.ContractFinancials!.FinancialLineItems.Cast<FinancialLineItemData>().ToList();

        MergeChangeLogLaborCostCode(pageDto, dto);
        MergeChangeLogOtherCostCodes(pageDto, dto);

        dto.Data.ChangeLogDateTime = GetLatestChangeLogDateTime(pageDto);
    }

    public static void MergeChangeLogLaborCostCode(SinglePointOfReviewPageDto pageDto, ProjectSinglePointOfReviewDto dto)
    {
        // Created only when absent, so a saved labor entry keeps fields such as CostIncurredToDate
        // that this method does not recompute.
        dto.Data.LaborCostCodeData ??= new SinglePointOfReviewCostCode
        {
            IsLaborCostCode = true,
            CostCodeName = "Labor"
        };

        // Original estimate is the labor cost of approved change logs tied to the change order
        // numbered "Contract"; change logs with no selected change order count as non-contract.
        dto.Data.LaborCostCodeData.OriginalEstimatedCost = pageDto.ChangeLogs
            .Where(w => w.SelectedChangeOrder?.ExternalChangeOrderNumber == "Contract" && w.CurrentStatus == ChangeLogStatusTypeEnum.Approved && w.EstimatedLaborCost != null)
            .Sum(s => s.EstimatedLaborCost!.Value);

        dto.Data.LaborCostCodeData.ApprovedChangeOrdersEstimatedCost = pageDto.ChangeLogs
            .Where(w => w.SelectedChangeOrder?.ExternalChangeOrderNumber != "Contract" && w.CurrentStatus == ChangeLogStatusTypeEnum.Approved && w.EstimatedLaborCost != null)
            .Sum(s => s.EstimatedLaborCost!.Value);

        // Pending means in field change-order approval; it is tracked but not added into the
        // revised estimate below.
        dto.Data.LaborCostCodeData.PendingChangeOrdersEstimatedCost = pageDto.ChangeLogs
            .Where(w => w.SelectedChangeOrder?.ExternalChangeOrderNumber != "Contract" && w.CurrentStatus == ChangeLogStatusTypeEnum.InFieldCoApproval && w.EstimatedLaborCost != null)
            .Sum(s => s.EstimatedLaborCost!.Value);

        // Revised estimate is original plus approved change orders, e.g. 1000 + 250 = 1250. The
        // values are read through pageDto.ProjectSinglePointOfReview, which is dto itself when
        // called from MergeAllData.
        dto.Data.LaborCostCodeData.RevisedEstimatedCost = pageDto.ProjectSinglePointOfReview.Data.LaborCostCodeData.OriginalEstimatedCost
                                                        + pageDto.ProjectSinglePointOfReview.Data.LaborCostCodeData.ApprovedChangeOrdersEstimatedCost;
    }

    public static void MergeChangeLogOtherCostCodes(SinglePointOfReviewPageDto pageDto, ProjectSinglePointOfReviewDto dto)
    {
        dto.Data.CostCodeData ??= new List<SinglePointOfReviewCostCode>();

        // Change logs are split into contract, approved and pending groups by the same filters as
        // the labor totals, and their cost-code rows are flattened for per-code summing.
        var changeLogCostCodesFromContractCO = pageDto.ChangeLogs
            .Where(w => w.SelectedChangeOrder?.ExternalChangeOrderNumber == "Contract" && w.CurrentStatus == ChangeLogStatusTypeEnum.Approved && w.EstimatedLaborCost != null)
            .SelectMany(s => s.ChangeLogCostCodes).ToList();

        var changeLogCostCodesFromApprovedCOs = pageDto.ChangeLogs
            .Where(w => w.SelectedChangeOrder?.ExternalChangeOrderNumber != "Contract" && w.CurrentStatus == ChangeLogStatusTypeEnum.Approved && w.EstimatedLaborCost != null)
            .SelectMany(s => s.ChangeLogCostCodes).ToList();

        var changeLogCostCodesFromPendingCOs = pageDto.ChangeLogs
            .Where(w => w.SelectedChangeOrder?.ExternalChangeOrderNumber != "Contract" && w.CurrentStatus == ChangeLogStatusTypeEnum.InFieldCoApproval && w.EstimatedLaborCost != null)
            .SelectMany(s => s.ChangeLogCostCodes).ToList();

        // The previous entries are set aside and the list is rebuilt, so the final order follows
        // pageDto.CostCodes, with leftover entries appended after them.
        var costCodesToRemove = dto.Data.CostCodeData.ToList();
        dto.Data.CostCodeData.Clear();

        foreach (SelectOptionDto<int> costCode in pageDto.CostCodes)
        {
            // An existing entry is reused by lookup id so its stored actuals carry over; only the
            // estimate fields are recalculated.
            SinglePointOfReviewCostCode? dataCostCode = costCodesToRemove
                .FirstOrDefault(w => w.CostCodeLookupId == costCode.Value);

            if (dataCostCode is null)
            {
                dataCostCode = new SinglePointOfReviewCostCode
                {
                    CostCodeLookupId = costCode.Value,
                    CostCodeName = costCode.Text,
                };
            }
            else
            {
                // Removing the matched entry leaves only codes no longer in pageDto.CostCodes in
                // the leftover list.
                costCodesToRemove.Remove(dataCostCode);
            }

            // Rows with a null EstimatedCost are skipped, so a code with no matching rows gets 0.
            dataCostCode.OriginalEstimatedCost = changeLogCostCodesFromContractCO
                .Where(w => w.CostCodeLookupId == costCode.Value && w.EstimatedCost != null)
                .Sum(s => s.EstimatedCost!.Value);

            dataCostCode.ApprovedChangeOrdersEstimatedCost = changeLogCostCodesFromApprovedCOs
                .Where(w => w.CostCodeLookupId == costCode.Value && w.EstimatedCost != null)
                .Sum(s => s.EstimatedCost!.Value);

            dataCostCode.PendingChangeOrdersEstimatedCost = changeLogCostCodesFromPendingCOs
                .Where(w => w.CostCodeLookupId == costCode.Value && w.EstimatedCost != null)
                .Sum(s => s.EstimatedCost!.Value);

            dataCostCode.RevisedEstimatedCost = dataCostCode.OriginalEstimatedCost
                                              + dataCostCode.ApprovedChangeOrdersEstimatedCost;

            dto.Data.CostCodeData.Add(dataCostCode);
        }

        // Leftover codes are kept only if they still carry data: nonzero open committed or
        // incurred cost, or a shown estimated remaining cost that differs from the projected
        // remaining cost. Otherwise they are dropped.
        foreach (var costCode in costCodesToRemove)
        {
            if (costCode.OpenCommittedCosts is not (null or 0)
             || costCode.CostIncurredToDate is not (null or 0)
             || (costCode.ShowEstimatedProjectedRemainingCost &&
                 costCode.EstimatedProjectedRemainingCost != costCode.ProjectedRemainingCost))
            {
                dto.Data.CostCodeData.Add(costCode);
                // Kept leftover codes have their estimates zeroed because no current change log
                // supports them any more.
                costCode.OriginalEstimatedCost = 0M;
                costCode.ApprovedChangeOrdersEstimatedCost = 0M;
                costCode.PendingChangeOrdersEstimatedCost = 0M;
                costCode.RevisedEstimatedCost = 0M;
            }
        }
    }

    public static void MergeSELLEMEXData(SinglePointOfReviewPageDto pageDto, ProjectSinglePointOfReviewDto dto)
    {
        // Copies the SELLEMEX percent complete, gain/fade fraction and as-of date; a null as-of
        // date later sends the labor projection to the cost-based fallback.
        dto.Data.SellemexComplete = pageDto.SELLEMEXData.PercentComplete;
        dto.Data.SellemexEndOfJobProjectedLaborCostGainFadeFromOriginalEstimate = pageDto.SELLEMEXData.EndOfJobProjectedLaborCostGainFadeFromOriginalEstimate;
        dto.Data.SELLEMEXLastUpdatedDateTime = pageDto.SELLEMEXData.SellemexDataAsOfDate;

        if (dto.Data.SellemexComplete.HasValue)
        {
            // When a SELLEMEX percent is available, the labor entry's percent remaining to spend
            // is cleared.
            dto.Data.LaborCostCodeData.PercentRemainingToSpend = null;
        }
    }

    /// <summary>
    /// Takes the latest LastUpdated among "Project" and "Contract" entries; returns null when none
    /// match rather than taking a maximum over nothing.
    /// </summary>
    public static DateTimeOffset? GetLatestMELVATIADateTime(SinglePointOfReviewPageDto pageDto)
    {
        string[] entities = { "Project", "Contract" };
        var filteredProjectEntities = pageDto.ProjectLastUpdated.Where(w => entities.Contains(w.EntityName)).ToList();
        if (filteredProjectEntities.Count() == 0)
        {
            return null;
        }
        return filteredProjectEntities.Max(s => s.LastUpdated);
    }

    /// <summary>
    /// Same as GetLatestMELVATIADateTime but over "ChangeLog" and "ChangeLogCostCode" entries.
    /// </summary>
    public static DateTimeOffset? GetLatestChangeLogDateTime(SinglePointOfReviewPageDto pageDto)
    {
        string[] changeLogEntities = { "ChangeLog", "ChangeLogCostCode" };
        var filteredChangeLogEntities = pageDto.ProjectLastUpdated.Where(w => changeLogEntities.Contains(w.EntityName)).ToList();
        if (filteredChangeLogEntities.Count() == 0)
        {
            return null;
        }
        return filteredChangeLogEntities.Max(s => s.LastUpdated);
    }

    /// <summary>
    /// Cost codes are calculated first because CalculateBaseValues uses
    /// TotalProjectedCostAtEndOfJob.
    /// </summary>
    public static void CalculateValues(ProjectSinglePointOfReviewDto dto)
    {
        CalculateCostCodes(dto);
        CalculateBaseValues(dto);
    }

    public static void CalculateCostCodes(ProjectSinglePointOfReviewDto dto)
    {
        const int PercentRemainingToSpendPercent = 100;

        // Treats SELLEMEX as complete only when its value is within 0.01 of 100; a null value
        // becomes 0 and counts as not complete.
        bool isSellemexComplete = Math.Abs(dto.Data.SellemexComplete.GetValueOrDefault() - PercentRemainingToSpendPercent) < .01;
        bool usingAlternateCalc = dto.Data.SELLEMEXLastUpdatedDateTime is null;

        dto.Data.LaborCostCodeData.ProjectedCostAtEndOfJobFlagText = null;

        // Precedence for the labor projection: a project manager percent wins, then SELLEMEX data
        // if dated, else the cost-based fallback at the end.
        if (dto.Data.ProjectManagerPercentComplete != null)
        {
            usingAlternateCalc = false;

            if (dto.Data.ProjectManagerPercentComplete == 0)
            {
                usingAlternateCalc = true;
                dto.Data.LaborCostCodeData.ProjectedCostAtEndOfJobFlagText = "PM % at 0.  Using Cost-Based fallback calculation.";
            }
            else
            {
                // Extrapolates from cost so far, e.g. 400 incurred at 40% complete gives 400 / 40
                // * 100 = 1000.
                dto.Data.LaborCostCodeData.ProjectedCostAtEndOfJob =
                    dto.Data.LaborCostCodeData.CostIncurredToDate.GetValueOrDefault() / (decimal)dto.Data.ProjectManagerPercentComplete! * 100M;
            }
        }
        else if (dto.Data.SELLEMEXLastUpdatedDateTime is not null)
        {
            usingAlternateCalc = false;

            if (dto.Data.SellemexComplete is not null)
            {
                if (dto.Data.SellemexEndOfJobProjectedLaborCostGainFadeFromOriginalEstimate is not null)
                {
                    // Applies the SELLEMEX gain/fade as a fraction, e.g. revised 1000 with 0.1
                    // gives 1000 * (1 - 0.1) = 900.
                    dto.Data.LaborCostCodeData.ProjectedCostAtEndOfJob = dto.Data.LaborCostCodeData.RevisedEstimatedCost
                        * (1 - (decimal)dto.Data.SellemexEndOfJobProjectedLaborCostGainFadeFromOriginalEstimate!);

                    // The projection never falls below cost already incurred, and once SELLEMEX
                    // reads 100% the incurred cost is the final cost.
                    if (dto.Data.LaborCostCodeData.ProjectedCostAtEndOfJob <= dto.Data.LaborCostCodeData.CostIncurredToDate || isSellemexComplete)
                    {
                        dto.Data.LaborCostCodeData.ProjectedCostAtEndOfJob = dto.Data.LaborCostCodeData.CostIncurredToDate.GetValueOrDefault();
                    }
                }
                else if (dto.Data.SellemexComplete != 0)
                {
                    // Without the gain/fade value, the SELLEMEX percent is used like the PM
                    // percent to extrapolate, and the entry is flagged.
                    dto.Data.LaborCostCodeData.ProjectedCostAtEndOfJob = dto.Data.LaborCostCodeData.CostIncurredToDate.GetValueOrDefault() / (decimal)dto.Data.SellemexComplete! * 100M;
                    dto.Data.LaborCostCodeData.ProjectedCostAtEndOfJobFlagText = "SELLEMEX Green Line Data is missing.";
                }
                else
                {
                    // A SELLEMEX percent of 0 would divide by zero, so the cost-based fallback is
                    // used instead.
                    usingAlternateCalc = true;
                    dto.Data.LaborCostCodeData.ProjectedCostAtEndOfJobFlagText = "SELLEMEX % Complete is 0.  Using Cost-Based calculation.";
                }
            }
            else
            {
                usingAlternateCalc = true;
                dto.Data.LaborCostCodeData.ProjectedCostAtEndOfJobFlagText = "No SELLEMEX Data for project.  Using Cost-Based calculation.";
            }
        }

        if (usingAlternateCalc)
        {
            // Fallback takes the larger of incurred and revised estimate, e.g. incurred 800 and
            // revised 1000 gives 1000; incurred 1200 gives 1200.
            dto.Data.LaborCostCodeData.ProjectedCostAtEndOfJob = dto.Data.LaborCostCodeData.CostIncurredToDate.GetValueOrDefault() < dto.Data.LaborCostCodeData.RevisedEstimatedCost
                ? dto.Data.LaborCostCodeData.RevisedEstimatedCost
                : dto.Data.LaborCostCodeData.CostIncurredToDate.GetValueOrDefault();
        }

        // Remaining cost is zero only when there is no PM percent and SELLEMEX reads complete;
        // otherwise it is projected minus incurred.
        dto.Data.LaborCostCodeData.ProjectedRemainingCost = (dto.Data.ProjectManagerPercentComplete != null || !isSellemexComplete)
            ? dto.Data.LaborCostCodeData.ProjectedCostAtEndOfJob - dto.Data.LaborCostCodeData.CostIncurredToDate.GetValueOrDefault()
            : 0;

        dto.Data.LaborCostCodeData.CostBased = CalculateCostCodeCostBased(dto.Data.LaborCostCodeData.CostIncurredToDate, dto.Data.LaborCostCodeData.ProjectedCostAtEndOfJob);
        dto.Data.LaborCostCodeData.GainFade = CalculateCostCodeGainFade(dto.Data.LaborCostCodeData.ProjectedCostAtEndOfJob, dto.Data.LaborCostCodeData.RevisedEstimatedCost);

        // Totals start from the labor entry and the loop below adds each other cost code.
        dto.Data.TotalOriginalEstimatedCost = dto.Data.LaborCostCodeData.OriginalEstimatedCost;
        dto.Data.TotalProjectedCostAtEndOfJob = dto.Data.LaborCostCodeData.ProjectedCostAtEndOfJob;
        dto.Data.TotalApprovedChangeOrdersEstimatedCost = dto.Data.LaborCostCodeData.ApprovedChangeOrdersEstimatedCost;

        // Project completion within 0.01 of 100 counts as complete.
        bool isNotProjectComplete = Math.Abs(dto.Data.ProjectCompletion - PercentRemainingToSpendPercent) > .01;

        if (dto.Data.CostCodeData is not null)
        {
            foreach (var costCode in dto.Data.CostCodeData)
            {
                // Extrapolates from the share still to spend, e.g. 600 incurred with 40% remaining
                // gives 600 / 60 * 100 = 1000; at 100% remaining there is nothing to extrapolate
                // from, so it is null.
                costCode.PercentRemainingToSpendProjectedCostEndOfJob = costCode.PercentRemainingToSpend == PercentRemainingToSpendPercent ? null
                    : costCode.CostIncurredToDate.GetValueOrDefault() / (PercentRemainingToSpendPercent - costCode.PercentRemainingToSpend) * PercentRemainingToSpendPercent;
                // Cost-based projection is incurred cost plus open committed and estimated
                // remaining costs, each only when its Show flag is set.
                costCode.CostBasedProjectedCostEndOfJob = costCode.CostIncurredToDate.GetValueOrDefault()
                                                        + (costCode.ShowOpenCommittedCosts ? costCode.OpenCommittedCosts.GetValueOrDefault() : 0)
                                                        + (costCode.ShowEstimatedProjectedRemainingCost ? costCode.EstimatedProjectedRemainingCost.GetValueOrDefault() : 0);

                // While the project is not complete and no estimated remaining cost is shown, the
                // cost-based projection is raised to at least the revised estimate.
                if (!costCode.ShowEstimatedProjectedRemainingCost && isNotProjectComplete &&
                    costCode.CostBasedProjectedCostEndOfJob < costCode.RevisedEstimatedCost)
                {
                    costCode.CostBasedProjectedCostEndOfJob = costCode.RevisedEstimatedCost;
                }

                // A shown estimated remaining cost makes the cost-based figure authoritative; the
                // percent-based figure is used only when not shown and available.
                if (costCode.ShowEstimatedProjectedRemainingCost || costCode.PercentRemainingToSpendProjectedCostEndOfJob is null)
                {
                    costCode.ProjectedCostAtEndOfJob = costCode.CostBasedProjectedCostEndOfJob;
                }
                else
                {
                    costCode.ProjectedCostAtEndOfJob = costCode.PercentRemainingToSpendProjectedCostEndOfJob!.Value;
                }

                costCode.ProjectedCostAtEndOfJobFlagText = null;
                if (costCode.ShowEstimatedProjectedRemainingCost)
                {
                    if (costCode.PercentRemainingToSpendProjectedCostEndOfJob != null)
                    {
                        // Ratio minus one gives the relative gap, e.g. 1000 / 900 - 1 = 0.111,
                        // which exceeds 0.05 and raises the flag.
                        decimal flagPercent = (decimal)costCode.PercentRemainingToSpendProjectedCostEndOfJob! / costCode.CostBasedProjectedCostEndOfJob;
                        flagPercent--;
                        if (Math.Abs(flagPercent) > FlagTolerancePercent)
                        {
                            costCode.ProjectedCostAtEndOfJobFlagText = "Estimated Projected Remaining Cost and % Remaining to Spend do not match.";
                        }
                    }
                }

                // Open committed cost is subtracted only when shown, matching how it was added
                // into the cost-based projection.
                costCode.ProjectedRemainingCost = costCode.ProjectedCostAtEndOfJob - costCode.CostIncurredToDate.GetValueOrDefault()
                                                - (costCode.ShowOpenCommittedCosts ? costCode.OpenCommittedCosts.GetValueOrDefault() : 0);

                costCode.CostBased = CalculateCostCodeCostBased(costCode.CostIncurredToDate, costCode.ProjectedCostAtEndOfJob);
                costCode.GainFade = CalculateCostCodeGainFade(costCode.ProjectedCostAtEndOfJob, costCode.RevisedEstimatedCost);

                dto.Data.TotalOriginalEstimatedCost += costCode.OriginalEstimatedCost;
                dto.Data.TotalProjectedCostAtEndOfJob += costCode.ProjectedCostAtEndOfJob;
                dto.Data.TotalApprovedChangeOrdersEstimatedCost += costCode.ApprovedChangeOrdersEstimatedCost;
            }
        }

        // Missing contract line items count as 0 total value, so profit becomes the negative of
        // total cost.
        dto.Data.TotalOriginalEstimatedProfit = (dto.Data.OriginalContractLineItem?.TotalValue).GetValueOrDefault() - dto.Data.TotalOriginalEstimatedCost;
        dto.Data.TotalProjectedProfit = (dto.Data.RevisedContractLineItem?.TotalValue).GetValueOrDefault() - dto.Data.TotalProjectedCostAtEndOfJob;
    }

    /// <summary>
    /// Percent of projected cost already incurred, e.g. 250 / 1000 * 100 = 25; a zero projection
    /// returns 0 instead of dividing.
    /// </summary>
    public static decimal CalculateCostCodeCostBased(decimal? costIncurredToDate, decimal projectedCostAtEndOfJob)
    {
        if (projectedCostAtEndOfJob is 0)
        {
            return 0;
        }

        return costIncurredToDate.GetValueOrDefault() / projectedCostAtEndOfJob * 100;
    }

    /// <summary>
    /// Percent over or under the revised estimate, e.g. (1100 / 1000 - 1) * 100 = 10; a zero
    /// estimate returns 0.
    /// </summary>
    public static decimal CalculateCostCodeGainFade(decimal projectedCostAtEndOfJob, decimal revisedEstimatedCost)
    {
        if (revisedEstimatedCost is 0)
        {
            return 0;
        }

        return (projectedCostAtEndOfJob / revisedEstimatedCost - 1) * 100;
    }

    public static void CalculateBaseValues(ProjectSinglePointOfReviewDto dto)
    {
        decimal gross = dto.Data.GrossBilled.GetValueOrDefault();
        // Net billed subtracts retention given as a percentage, e.g. gross 1000 at 10 gives 1000 -
        // 10 * 1000 / 100 = 900.
        dto.Data.NetBilled = gross - dto.Data.RetentionPercent.GetValueOrDefault() * gross / 100;

        // Project cost incurred is the labor entry's cost plus every other cost code's; null costs
        // count as 0.
        dto.Data.CostIncurredToDate = dto.Data.LaborCostCodeData?.CostIncurredToDate.GetValueOrDefault() ?? 0;

        if (dto.Data.CostCodeData?.Count > 0)
        {
            dto.Data.CostIncurredToDate += dto.Data.CostCodeData.Sum(s => s.CostIncurredToDate.GetValueOrDefault());
        }

        bool isProjectComplete = Math.Abs(dto.Data.ProjectCompletion - 100) < .01;

        // A null or zero contract cost would leave nothing to divide by, so over/under billing is
        // set to 0.
        if (dto.Data.RevisedContractLineItem.Cost is null or 0)
        {
            dto.Data.OverUnderBillings = 0;
        }
        else if (isProjectComplete && gross == dto.Data.RevisedContractLineItem.TotalValue)
        {
            dto.Data.OverUnderBillings = 0;
        }
        else
        {
            // Compares billing with earned value, e.g. gross 500, incurred 300 of cost 600, total
            // value 1000 gives 500 - 0.5 * 1000 = 0.
            dto.Data.OverUnderBillings = gross - (dto.Data.CostIncurredToDate / dto.Data.RevisedContractLineItem.Cost!.Value) * dto.Data.RevisedContractLineItem.TotalValue.GetValueOrDefault();
        }

        if (dto.Data.RevisedContractLineItem.TotalValue is null || dto.Data.RevisedContractLineItem.TotalValue == 0)
        {
            dto.Data.ProjectedGrossMarginPercent = null;
        }
        else
        {
            // Margin on revised total value, e.g. (1000 - 800) / 1000 * 100 = 20; it is null when
            // there is no value to divide by.
            dto.Data.ProjectedGrossMarginPercent = (dto.Data.RevisedContractLineItem.TotalValue.Value - dto.Data.TotalProjectedCostAtEndOfJob) / dto.Data.RevisedContractLineItem.TotalValue.Value * 100;
        }
    }
}
