/*
 * Renders the client App at a project's change log page through a ClientHarness, works the page's
 * buttons, selects and inputs, and then checks both the page and the records held in harness.Data.
 * Each test builds and disposes its own harness. Open waits until the page has drawn the expected
 * number of entry rows, and the Rows, Last and Totals helpers read the table from there. Tests
 * that make several changes before a submit wrap them in one cut.InvokeAsync call.
 */
using AngleSharp.Dom;

using MELVATIA.Common.Enums;
using MELVATIA.Infrastructure.Dtos.ChangeLog;
using MELVATIA.Infrastructure.Dtos.Gateway;
using MELVATIA.Web.Client.Core.Services;

using Microsoft.Extensions.DependencyInjection;
using static MELVATIA.Tests.ClientHarness;

namespace MELVATIA.Tests;

/// <summary>
/// The project change log, through the page with the in-process gateway.
/// </summary>
public class ChangeLogTests
{
    /// <summary>
    /// Waits up to Wait for exactly `rows` entry rows and a single "nav .text-muted" element.
    /// Calling it again in the same harness reopens the page over the data stored so far.
    /// </summary>
    private static IRenderedComponent<MELVATIA.Web.Client.App> Open(ClientHarness harness, int projectId, int rows)
    {
        var cut = harness.Open($"/project/{projectId}/changelog");
        cut.WaitForAssertion(() => Assert.True(Rows(cut).Count == rows && cut.FindAll("nav .text-muted").Count == 1), Wait);
        return cut;
    }

    /// <summary>
    /// Rows of class changelog-details are left out, so index ^1 is always the last entry row,
    /// including a line just added with Add Line.
    /// </summary>
    private static IReadOnlyList<IElement> Rows(IRenderedComponent<MELVATIA.Web.Client.App> cut) => cut.FindAll("table.changelog-list tbody tr:not(.changelog-details)");

    /// <summary>
    /// Returns the first match of css in the last entry row, such as its first select or first text
    /// input.
    /// </summary>
    private static IElement Last(IRenderedComponent<MELVATIA.Web.Client.App> cut, string css) => Rows(cut)[^1].QuerySelectorAll(css)[0];

    private static string Totals(IRenderedComponent<MELVATIA.Web.Client.App> cut, string css) => cut.Find(css).TextContent;

    /// <summary>
    /// Project 5 starts with two entries, and its financial header shows 12,000. The new line
    /// should change the totals row to 17,000 before saving. After saving, it is stored as entry 7
    /// with status Draft, price 800 and one cost code (6, 500), and the header moves to 12,800.
    /// </summary>
    [Fact]
    public void NewEntryWithStatusCostCodeAndAmountChangesTheTotalsAndIsStored()
    {
        using var harness = new ClientHarness();
        var cut = Open(harness, 5, 2);
        Assert.Contains("12,000", Totals(cut, ".financials-sticky tbody tr"));
        cut.FindAll("button[title=Details]")[0].Click();
        cut.WaitForAssertion(() => Assert.Contains("Owner asked for two chargers.", cut.Find(".changelog-details").TextContent), Wait);

        cut.Find("button[title='Add Line']").Click();
        Last(cut, "select").Change("1");
        Last(cut, "input.form-control").Change("Bollards");
        // The second select and the last text input of the new row; the assertions below expect
        // status Draft and price 800 to come from them.
        Rows(cut)[^1].QuerySelectorAll("select")[1].Change("1");
        Rows(cut)[^1].QuerySelectorAll("input.form-control")[^1].Change("800");
        cut.FindAll("button[title=Details]")[^1].Click();
        cut.FindAll("button[title='Add Cost Code']")[^1].Click();
        cut.FindAll(".changelog-costcode")[^1].QuerySelector("select")!.Change("6");
        cut.FindAll(".changelog-costcode")[^1].QuerySelector("input")!.Change("500");
        cut.WaitForAssertion(() => Assert.Contains("17,000", Totals(cut, "tr.changelog-totals")), Wait);

        cut.Find("form").Submit();
        cut.WaitForAssertion(() => Assert.Contains(harness.Data.ChangeLogs, c => c.Description == "Bollards"), Wait);
        var stored = harness.Data.ChangeLogs.Single(c => c.Description == "Bollards");
        Assert.Equal((7, 5, ChangeLogStatusTypeEnum.Draft, 800m), (stored.ChangeLogId, stored.ProjectId, stored.CurrentStatus, stored.SubmittedPrice));
        Assert.Equal([(6, 500m)], stored.ChangeLogCostCodes.Select(c => (c.CostCodeLookupId, c.EstimatedCost!.Value)));
        cut.WaitForAssertion(() => Assert.Contains("12,800", Totals(cut, ".financials-sticky tbody tr")), Wait);

        // Reopening now expects three rows, so the saved line came back from the harness's data.
        cut = Open(harness, 5, 3);
        Assert.Equal("Bollards", Rows(cut)[^1].QuerySelector("input.form-control")!.GetAttribute("value"));
    }

    /// <summary>
    /// Removing and saving deletes entry 3 of project 2. Editing entry 4's description and adding a
    /// note stores the note under "Dana Builder", leaves NewNote null and keeps change order
    /// CO-001, which leaves five stored entries.
    /// </summary>
    [Fact]
    public async Task RemovedEntryIsDeletedAndAnEditedOneStored()
    {
        using var harness = new ClientHarness();
        var cut = Open(harness, 2, 2);
        cut.FindAll("button[title=Remove]")[0].Click();
        cut.WaitForAssertion(() => Assert.Single(Rows(cut)), Wait);
        cut.Find("form").Submit();
        cut.WaitForAssertion(() => Assert.Contains("Save Successful", cut.Markup), Wait);
        Assert.DoesNotContain(harness.Data.ChangeLogs, c => c.ChangeLogId == 3);

        // The edit, the note and the submit happen in one dispatcher call, so the submit carries
        // both changes.
        await cut.InvokeAsync(() =>
        {
            Rows(cut)[0].QuerySelector("input.form-control")!.Change("Card readers at lobby and garage");
            cut.FindAll("button[title=Details]")[0].Click();
            cut.Find(".changelog-details textarea").Change("Garage added");
            cut.Find("form").Submit();
        });
        cut.WaitForAssertion(() => Assert.Equal("Garage added", harness.Data.ChangeLogs.Single(c => c.ChangeLogId == 4).Notes.SingleOrDefault()?.Note), Wait);
        var edited = harness.Data.ChangeLogs.Single(c => c.ChangeLogId == 4);
        Assert.Equal(("Card readers at lobby and garage", null, "CO-001", "Dana Builder"),
            (edited.Description, edited.NewNote, edited.SelectedChangeOrder.ExternalChangeOrderNumber, edited.Notes.Single().AuditFieldsDto.CreatedByName));
        Assert.Equal(5, harness.Data.ChangeLogs.Count);
    }

    /// <summary>
    /// The new line has only a description, and the "Ramp" search narrows the list to a single row.
    /// Submitting fails validation and stores nothing, so the six stored entries stay as they are.
    /// </summary>
    [Fact]
    public async Task EntryBreakingAValidatorRuleShowsItsMessageAndNothingIsStored()
    {
        using var harness = new ClientHarness();
        var cut = Open(harness, 5, 2);
        await cut.InvokeAsync(() =>
        {
            cut.Find("button[title='Add Line']").Click();
            Last(cut, "input.form-control").Change("Paint lines");
            cut.Find("input[name=Search]").Input("Ramp");
        });
        cut.WaitForAssertion(() => Assert.Single(Rows(cut)), Wait);

        cut.Find("form").Submit();
        // After the failed submit all three rows show again, with the failing new line last and
        // its two required messages.
        cut.WaitForAssertion(() => Assert.Equal(3, Rows(cut).Count), Wait);
        Assert.Equal(["Work Type Lookup Id is required.", "Current Status Lookup Id is required."], Rows(cut)[^1].QuerySelectorAll(".validation-message").Select(m => m.TextContent));
        Assert.Equal(6, harness.Data.ChangeLogs.Count);
    }

    [Fact]
    public async Task CompleteProjectSavesAnApprovedContractLineAndListEditsShowTheUnsavedNotice()
    {
        using var harness = new ClientHarness();
        // Project 4 has no entries, so Open waits for zero rows and then for the Add Line button.
        var cut = Open(harness, 4, 0);
        cut.WaitForElement("button[title='Add Line']", Wait);
        await cut.InvokeAsync(() =>
        {
            cut.Find("button[title='Add Line']").Click();
            Last(cut, "select").Change("1");
            Last(cut, "input.form-control").Change("Punch list");
            Rows(cut)[^1].QuerySelectorAll("select")[1].Change("3");
            Last(cut, "input[name=ChangeOrder]").Change("Contract");
        });
        // Editing rows shows the unsaved notice, saving clears it, and removing a row brings it
        // back.
        cut.WaitForAssertion(() => Assert.Contains("Unsaved changes", cut.Markup), Wait);

        await cut.InvokeAsync(() => cut.Find("form").Submit());
        cut.WaitForAssertion(() => Assert.Contains(harness.Data.ChangeLogs, c => c.ProjectId == 4 && c.CurrentStatus == ChangeLogStatusTypeEnum.Approved && c.SelectedChangeOrder.ExternalChangeOrderNumber == "Contract"), Wait);
        cut.WaitForAssertion(() => Assert.DoesNotContain("Unsaved changes", cut.Markup), Wait);
        await cut.InvokeAsync(() => cut.Find("button[title=Remove]").Click());
        cut.WaitForAssertion(() => Assert.Contains("Unsaved changes", cut.Markup), Wait);
    }
}
