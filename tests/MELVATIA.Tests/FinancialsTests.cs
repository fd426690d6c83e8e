/*
 * Tests how FinancialsDto turns a shared list of six change logs into financial line items: which
 * logs each line type selects, and the price, cost, labor cost and hours totalled for the
 * pre-contract, post-contract and filtered views. Lines flattens each item to text so whole tables
 * can be compared at once.
 */
using MELVATIA.Common.Enums;
using MELVATIA.Infrastructure.Dtos.ChangeLog;
using MELVATIA.Infrastructure.Dtos.ChangeOrders;

namespace MELVATIA.Tests;

public class FinancialsTests
{
    /// <summary>
    /// A null change order number leaves SelectedChangeOrder null, which is how a log is marked as
    /// having no change order.
    /// </summary>
    internal static ChangeLogDto Log(ChangeLogStatusTypeEnum status, string changeOrder, decimal price, decimal cost, decimal laborCost, decimal hours) => new()
    {
        CurrentStatus = status, SubmittedPrice = price, EstimatedCost = cost, EstimatedLaborCost = laborCost, EstimatedLaborHours = hours,
        SelectedChangeOrder = changeOrder == null ? null : new ChangeOrderDto { ExternalChangeOrderNumber = changeOrder }
    };

    /// <summary>
    /// By index: 0 is approved on the "Contract" change order, 1 approved on another change order,
    /// 2 approved with none, 3 submitted, 4 draft, and 5 ContractApproved on "Contract", which no
    /// post-contract line picks up.
    /// </summary>
    private static readonly List<ChangeLogDto> Logs =
    [
        Log(ChangeLogStatusTypeEnum.Approved, "Contract", 1000, 600, 300, 10),
        Log(ChangeLogStatusTypeEnum.Approved, "CO-1", 200, 120, 60, 2),
        Log(ChangeLogStatusTypeEnum.Approved, null, 50, 30, 10, 1),
        Log(ChangeLogStatusTypeEnum.Submitted, "CO-2", 70, 40, 20, 3),
        Log(ChangeLogStatusTypeEnum.Draft, null, 5, 4, 3, 1),
        Log(ChangeLogStatusTypeEnum.ContractApproved, "Contract", 9, 9, 9, 9),
    ];

    private static string[] Lines(FinancialsDto dto) =>
        dto.FinancialLineItems.Select(l => $"{l.LineItemName} {l.LineItemType} {l.TotalValue}/{l.Cost}/{l.LaborCost}/{l.LaborHours}").ToArray();

    [Fact]
    public void GetFinancialLineItemChangeLogs_PicksTheLogsOfEachLineType()
    {
        // Approved logs: the "Contract" change order's, the other change orders', all; submitted logs pending.
        Assert.Equal([[0], [1], [0, 1, 2], [3]], new[] { FinancialsLineItemType.Contract, FinancialsLineItemType.ApprovedCount, FinancialsLineItemType.TotalProject, FinancialsLineItemType.PendingCount }
            .Select(t => FinancialsDto.GetFinancialLineItemChangeLogs(Logs, t).Select(l => Logs.IndexOf(l))));
        // Zero is not a line type, so the selector throws instead of returning an empty list.
        Assert.Throws<ArgumentOutOfRangeException>(() => FinancialsDto.GetFinancialLineItemChangeLogs(Logs, 0));
    }

    [Fact]
    public void GetPostContractFinancials_TotalsContractChangeOrdersProjectAndPending()
    {
        var dto = FinancialsDto.GetPostContractFinancials(Logs);

        // The total project line adds approved logs 0 to 2: 1000 + 200 + 50 = 1250, 600 + 120 + 30
        // = 750, 300 + 60 + 10 = 370 and 10 + 2 + 1 = 13.
        Assert.Equal(
        [
            "Original Contract Amount (Contract): Contract 1000/600/300/10",
            "Total Approved Change Orders: ApprovedCount 200/120/60/2",
            "Total Project Amount (Including CO): TotalProject 1250/750/370/13",
            "Total Pending Change Orders: PendingCount 70/40/20/3",
        ], Lines(dto));
    }

    [Fact]
    public void GetPreContractFinancials_TotalsIncludedAndPending()
    {
        var dto = FinancialsDto.GetPreContractFinancials(Logs);

        // Before a contract, the included line holds only the draft log 4, and pending is the
        // submitted log 3.
        Assert.Equal(["Total Included: Contract 5/4/3/1", "Total Pending: PendingCount 70/40/20/3"], Lines(dto));
    }

    [Fact]
    public void GetTotals_ReplacesTheLinesWithTheFilteredTotal()
    {
        var dto = FinancialsDto.GetPostContractFinancials(Logs);

        // GetTotals changes and returns the same instance. Logs 1 to 3 are summed whatever their
        // status: 200 + 50 + 70 = 320, 120 + 30 + 40 = 190, 60 + 10 + 20 = 90 and 2 + 1 + 3 = 6. A
        // null DTO yields a new one with zero totals.
        Assert.Same(dto, FinancialsDto.GetTotals(dto, Logs.Skip(1).Take(3).ToList()));
        Assert.Equal(["Totals Filtered: 0 320/190/90/6"], Lines(dto));
        Assert.Equal(["Totals Filtered: 0 0/0/0/0"], Lines(FinancialsDto.GetTotals(null, [])));
    }
}
