/*
 * Checks the dashboard: the projects table with its pipeline and backlog totals, the search box,
 * the Current/Archive toggle, the user pick, and settings kept in localStorage. Rows reads the
 * second cell of each data row, and Search and Button find controls by placeholder and by text.
 * The storage test renders on two separate harnesses and feeds the JSON saved by the first into
 * the second through JSInterop setups.
 */
using AngleSharp.Dom;

using MELVATIA.Web.Client;
using static MELVATIA.Tests.ClientHarness;

namespace MELVATIA.Tests;

/// <summary>
/// The dashboard (/): the projects table, its totals, search, archive toggle, user pick and the settings kept in local storage.
/// </summary>
public class DashboardTests
{
    /// <summary>
    /// The localStorage key that settings are written under in the first harness and read back from
    /// in the second.
    /// </summary>
    private const string SettingsKey = "DashboardSettingsu1c1";
    private static string[] Rows(IRenderedComponent<App> cut) => [.. cut.FindAll("tbody tr.align-middle").Select(r => r.Children[1].TextContent.Trim())];

    private static IElement Search(IRenderedComponent<App> cut) => cut.Find("input[placeholder='Search...']");

    private static IElement Button(IRenderedComponent<App> cut, string text) => cut.FindAll("button").First(b => b.TextContent.Contains(text));

    [Fact]
    public void ShowsTheCurrentProjectsWithTheirTotals_AndTheSearchNarrowsThem()
    {
        using var harness = new ClientHarness();
        var cut = harness.Open("/");

        // Rows are sorted before the comparison, so the check does not depend on the table's own
        // order.
        cut.WaitForAssertion(() => Assert.Equal(
            ["Harbor Hospital East Wing", "Northline Office Renovation", "Riverside Parking Deck", "Valley School Gym"], Rows(cut).Order()), Wait);
        // Pipeline: the bidding project's bid; backlog: the awarded project's approved contract line, the contracted one's end date having passed.
        Assert.Contains(850000m.ToString("c0"), cut.Markup);
        Assert.Contains(1150000m.ToString("c0"), cut.Markup);
        Assert.Contains(2000000m.ToString("c0"), cut.Markup);
        // The project whose end date has passed is left out of backlog, and the page reports how
        // many were excluded.
        Assert.Contains("(1 are excluded due to expired end dates)", cut.Markup);
        Assert.Equal(3, cut.FindAll("svg circle").Count);

        Search(cut).Input("valley");
        cut.WaitForAssertion(() => Assert.Equal(["Valley School Gym"], Rows(cut)), Wait);
        // Search matches team members' names too, so a person's name brings up that person's two
        // projects.
        Search(cut).Input("Kim Field");
        cut.WaitForAssertion(() => Assert.Equal(["Northline Office Renovation", "Valley School Gym"], Rows(cut).Order()), Wait);
        Search(cut).Input("no such project");
        cut.WaitForAssertion(() => Assert.Empty(Rows(cut)), Wait);
        // With no match, the body shows one placeholder cell spanning all 27 columns.
        Assert.Single(cut.FindAll("td[colspan='27']"));
    }

    [Fact]
    public void ArchiveToggleAndUserPick_ReloadFromTheGateway()
    {
        using var harness = new ClientHarness();
        var cut = harness.Open("/");
        cut.WaitForAssertion(() => Assert.Equal(4, Rows(cut).Length), Wait);

        // The record is changed behind the page. The new number shows up only after the toggles,
        // which proves each toggle fetches again from the gateway.
        harness.Data.Proposals.Single(p => p.ProjectId == 2).ProposalNumber = "B-CHANGED";
        Button(cut, "Archive").Click();
        cut.WaitForAssertion(() => Assert.Equal(["Springfield Clinic Refresh"], Rows(cut)), Wait);
        Button(cut, "Current").Click();
        cut.WaitForAssertion(() => Assert.Contains("B-CHANGED", cut.Markup), Wait);

        // Kim Field leads the field on the awarded and the (expired) contracted project: no pipeline, the awarded contract as backlog.
        cut.FindAll("select")[1].Change("4");
        cut.WaitForAssertion(() => Assert.Equal(["Northline Office Renovation", "Valley School Gym"], Rows(cut).Order()), Wait);
        // The zero pipeline total is rendered as zero currency followed directly by a closing tag.
        cut.WaitForAssertion(() => Assert.Contains(0m.ToString("c0") + "<", cut.Markup), Wait);
        Assert.Contains("Your totals and project list below are filtered", cut.Markup);
        // The full two-million backlog figure disappears once the totals are filtered to the
        // chosen user.
        Assert.DoesNotContain(2000000m.ToString("c0"), cut.Markup);
    }

    [Fact]
    public void SearchAndArchiveToggle_ComeBackFromLocalStorage()
    {
        string saved;
        using (var harness = new ClientHarness())
        {
            var cut = harness.Open("/");
            cut.WaitForAssertion(() => Assert.Equal(4, Rows(cut).Length), Wait);
            Button(cut, "Archive").Click();
            cut.WaitForAssertion(() => Assert.Single(Rows(cut)), Wait);
            Search(cut).Input("spring");
            // Each search input saves the settings, so the test waits until a saved value contains
            // the search text.
            cut.WaitForAssertion(() => Assert.Contains(harness.JSInterop.Invocations["localStorage.setItem"], i => ((string)i.Arguments[1]).Contains("spring")), Wait);
            // The last write under the settings key holds the fully updated JSON that the second
            // harness replays.
            saved = (string)harness.JSInterop.Invocations["localStorage.setItem"].Last(i => (string)i.Arguments[0] == SettingsKey).Arguments[1];
        }

        using var reloaded = new ClientHarness();
        // The page checks that the key exists before reading it, so both calls need a setup for
        // the saved settings to take effect.
        reloaded.JSInterop.Setup<bool>("localStorage.hasOwnProperty", SettingsKey).SetResult(true);
        reloaded.JSInterop.Setup<string>("localStorage.getItem", SettingsKey).SetResult(saved);
        var page = reloaded.Open("/");
        page.WaitForAssertion(() => Assert.Equal(["Springfield Clinic Refresh"], Rows(page)), Wait);
        Assert.Equal("spring", Search(page).GetAttribute("value"));
        // A disabled Archive button shows that the archive view is the current one.
        Assert.True(Button(page, "Archive").HasAttribute("disabled"));
    }
}
