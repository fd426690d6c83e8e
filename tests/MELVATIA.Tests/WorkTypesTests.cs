/*
 * Exercises the work type and change order status pages through ClientHarness against the seeded
 * rows in harness.Data: three work types and six statuses. Tests add or edit a row, wait until
 * harness.Data shows it, and then compare the list's row names, switching the last header filter
 * to IsFalse to see the inactive rows. A configuration permission is cleared in one test before a
 * page opens, and two tests check the locked or failing paths.
 */
using AngleSharp.Dom;

using MELVATIA.Common.Enums;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using static MELVATIA.Tests.ClientHarness;

namespace MELVATIA.Tests;

/// <summary>
/// Jobs 10 and 11: work types and change order statuses, through the pages with the in-process gateway.
/// </summary>
public class WorkTypesTests
{
    /// <summary>
    /// Reads the text of the first link in each tbody row with class align-middle. Each such row
    /// must hold a link, or the null-forgiving access throws.
    /// </summary>
    private static string[] Names(IRenderedComponent<MELVATIA.Web.Client.App> cut) =>
        cut.FindAll("tbody tr.align-middle").Select(r => r.QuerySelector("a")!.TextContent.Trim()).ToArray();

    [Fact]
    public void NewAndEditedWorkTypeIsStoredAndListed()
    {
        using var harness = new ClientHarness();
        var cut = harness.OpenForm("/worktype");
        Field(cut, "Name").Change("Design Revision");
        Field(cut, "Work Type Mapped To").Change("2");
        cut.Find("form").Submit();
        // The new work type gets id 4, after the three seeded. Mapping option "2" is stored with
        // WorkTypeName "Design Error", and the row is active by default.
        cut.WaitForAssertion(() => Assert.Contains(harness.Data.WorkTypes, w => w.WorkTypeLookupId == 4 && w.Name == "Design Revision" && w.WorkTypeName == "Design Error" && w.IsActive), Wait);

        cut = harness.OpenForm("/worktype/1");
        Field(cut, "Name").Change("Owner Directive");
        cut.Find("form").Submit();
        cut.WaitForAssertion(() => Assert.Equal("Owner Directive", harness.Data.WorkTypes.Single(w => w.WorkTypeLookupId == 1).Name), Wait);

        cut = harness.Open("/worktypes");
        // The active rows are listed in name order. Legacy Allowance is the only inactive one and
        // shows under the IsFalse filter.
        cut.WaitForAssertion(() => Assert.Equal(["Design Revision", "Field Condition", "Owner Directive"], Names(cut)), Wait);
        cut.FindAll("thead select").Last().Change("IsFalse");
        cut.WaitForAssertion(() => Assert.Equal(["Legacy Allowance"], Names(cut)), Wait);
    }

    [Fact]
    public void NewChangeOrderStatusIsStoredAndListed()
    {
        using var harness = new ClientHarness();
        // A user who may edit change order statuses but not work types
        harness.Services.GetRequiredService<IConfiguration>().GetSection("SignIn:Permissions").GetChildren().Single(p => p.Value == "WorkTypeAddEditDelete").Value = "";
        var cut = harness.OpenForm("/changeorderstatus");
        // With that permission cleared, the form renders a single submit button.
        Assert.Single(cut.FindAll("button[type=submit]"));
        Field(cut, "Name").Change("Owner Review");
        Field(cut, "Change Order Status Mapped To").Change(nameof(ChangeLogStatusTypeEnum.Submitted));
        cut.Find("form").Submit();
        // The new status gets id 7, after the six seeded, and keeps both its own name and the name
        // of the status it maps to.
        cut.WaitForAssertion(() => Assert.Contains(harness.Data.ChangeLogStatusTypes, s => s.ChangeLogStatusTypeLookupId == 7 && s.Name == "Owner Review"
            && s.ChangeLogStatusTypeId == ChangeLogStatusTypeEnum.Submitted && s.ChangeLogStatusTypeName == "Submitted"), Wait);

        cut = harness.Open("/changeorderstatuses");
        // On Hold is the only inactive status, so it is missing here and alone under the IsFalse
        // filter.
        cut.WaitForAssertion(() => Assert.Equal(["Approved - Contract", "Included In Bid", "Owner Review", "Pending", "Sent To Client", "Submitted To Owner"], Names(cut)), Wait);
        cut.FindAll("thead select").Last().Change("IsFalse");
        cut.WaitForAssertion(() => Assert.Equal(["On Hold"], Names(cut)), Wait);
    }

    [Fact]
    public void ReservedAndInUseStatusesLockTheirFields()
    {
        using var harness = new ClientHarness();
        var cut = harness.OpenForm("/changeorderstatus/3");
        Assert.Contains("reserved by the system", cut.Markup);
        // Status 3 is reserved, so every fieldset is disabled.
        Assert.All(cut.FindAll("fieldset"), f => Assert.True(f.HasAttribute("disabled")));

        cut = harness.OpenForm("/changeorderstatus/2");
        Assert.Contains("already assigned to a change order", cut.Markup);
        // Status 2 is already in use, so only the second fieldset is disabled.
        Assert.Equal([false, true], cut.FindAll("fieldset").Select(f => f.HasAttribute("disabled")));
    }

    [Fact]
    public void InvalidEntriesShowTheirMessagesAndStoreNothing()
    {
        using var harness = new ClientHarness();
        var cut = harness.OpenForm("/changeorderstatus");
        Field(cut, "Change Order Status Mapped To").Change(nameof(ChangeLogStatusTypeEnum.Draft));
        cut.Find("form").Submit();
        cut.WaitForAssertion(() => Assert.Contains("Name is required.", cut.Markup), Wait);
        // A mapping without a name is refused, and the seeded six statuses remain.
        Assert.Equal(6, harness.Data.ChangeLogStatusTypes.Count);

        cut = harness.OpenForm("/worktype");
        Field(cut, "Is Active").Change(false);
        cut.Find("form").Submit();
        cut.WaitForAssertion(() => Assert.Contains("Name or Work Type Mapping is required.", cut.Markup), Wait);
        // An inactive work type with neither name nor mapping is refused, and the seeded three
        // remain.
        Assert.Equal(3, harness.Data.WorkTypes.Count);
    }
}
