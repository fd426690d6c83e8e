/*
 * Renders the client App through ClientHarness at project routes, seeding or reading the in-memory
 * harness.Data and asserting on the rendered markup. Page loads are asynchronous, so every check
 * waits with WaitForAssertion and the shared Wait. The contact tests start through OpenContacts
 * and then fill, submit, edit or remove forms, checking both the stored cards and the names shown.
 */
using MELVATIA.Common.Enums;
using MELVATIA.Infrastructure.Dtos.ChangeLog;
using MELVATIA.Infrastructure.Dtos.ChangeOrders;
using MELVATIA.Infrastructure.Dtos.Contacts;
using MELVATIA.Web.Client;

using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using static MELVATIA.Tests.ClientHarness;

namespace MELVATIA.Tests;

/// <summary>
/// Jobs 14 and 17: the project overview and the project contacts, through the pages with the in-process gateway.
/// </summary>
public class ProjectOverviewTests
{
    /// <summary>
    /// Only price and status are set, so the cost and hours totals of these logs are zero.
    /// </summary>
    private static ChangeLogDto Log(string changeOrder, ChangeLogStatusTypeEnum status, decimal price) => new()
    {
        ProjectId = 2, CurrentStatus = status, SubmittedPrice = price, SelectedChangeOrder = new ChangeOrderDto { ExternalChangeOrderNumber = changeOrder },
    };

    /// <summary>
    /// Opens the contacts page from the project's overview, as the side bar does (the project header is loaded by then).
    /// </summary>
    private static IRenderedComponent<App> OpenContacts(ClientHarness harness)
    {
        // Waiting for the project name in the nav makes sure the header has loaded before the
        // in-app navigation.
        var cut = harness.Open("/project/1");
        cut.WaitForAssertion(() => Assert.Contains("Harbor Hospital East Wing", cut.Find("nav").TextContent), Wait);
        harness.Services.GetRequiredService<NavigationManager>().NavigateTo("/project/1/contacts");
        // Three selects, for type, company and person, show that the contact form has rendered.
        cut.WaitForAssertion(() => Assert.Equal(3, cut.FindAll("form select").Count), Wait);
        return cut;
    }

    /// <summary>
    /// Names are read in page order, which lists each card's company followed by its person.
    /// </summary>
    private static IEnumerable<string> Names(IRenderedComponent<App> cut) => cut.FindAll(".contactnames").Select(e => e.TextContent.Trim());

    [Fact]
    public void OverviewShowsTheStoredProjectItsCardsAndTotalsFromItsChangeLogs()
    {
        using var harness = new ClientHarness();
        // Seeded logs for project 2 are removed so the totals come only from the three logs added
        // here.
        harness.Data.ChangeLogs.RemoveAll(c => c.ProjectId == 2);
        harness.Data.ChangeLogs.AddRange([Log("Contract", ChangeLogStatusTypeEnum.Approved, 1200000), Log("CO-1", ChangeLogStatusTypeEnum.Approved, 50000),
            Log("CO-2", ChangeLogStatusTypeEnum.Submitted, 7000)]);
        harness.Data.ContactCards.Add(new ContactCardDto { ContactCardId = 1, ProjectId = 2, CustomerDto = new() { Id = 2 }, PersonDto = new() { Id = 3 } });
        var cut = harness.Open("/project/2");
        cut.WaitForAssertion(() => Assert.Contains("Lannonia Commercial", cut.Markup), Wait);
        cut.WaitForAssertion(() => Assert.Contains("Northline Office Renovation", cut.Find("nav").TextContent), Wait);
        // 1,200,000 + 50,000 = 1,250,000, divided by 24,000 gives 52.083..., which is shown as
        // $52.08.
        var text = cut.Find("main").TextContent;
        // Total cost per sq ft: the total project amount over the 24,000 sq ft.
        foreach (var shown in new[] { "$52.08", "Interiors", "200 Main Street", "04/15/2026", "Lump Sum", "Lee Manager", "Kim", "Architect", "Northline Architects  / Riley Chen", "B-2602" })
        {
            Assert.Contains(shown, text);
        }
        var totals = cut.FindAll("tbody tr").Select(r => r.TextContent).ToList();
        // Formatting with "c0" keeps the expected amounts in the current culture's currency
        // format.
        Assert.Contains(totals, r => r.Contains("Total Approved Change Orders") && r.Contains(50000m.ToString("c0")));
        Assert.Contains(totals, r => r.Contains("Total Project Amount") && r.Contains(1250000m.ToString("c0")));
        Assert.Contains(totals, r => r.Contains("Total Pending") && r.Contains(7000m.ToString("c0")));
        Assert.Equal("/project/2/contacts", cut.FindAll("a.overview-title").Single(a => a.TextContent == "Contacts").GetAttribute("href"));

        // The page for project 1 has no contract information section and no financial totals.
        cut = harness.Open("/project/1");
        cut.WaitForAssertion(() => Assert.Contains("B-2601", cut.Markup), Wait);
        Assert.DoesNotContain("Contract Information", cut.Markup);
        Assert.DoesNotContain("Total Project Amount", cut.Markup);

        // Leaving for the project list must clear the project header.
        harness.Services.GetRequiredService<NavigationManager>().NavigateTo("/project");
        cut.WaitForAssertion(() => Assert.DoesNotContain("B-2601", cut.Markup), Wait);
    }

    [Fact]
    public async Task ContactCardIsAddedEditedAndRemoved()
    {
        using var harness = new ClientHarness();
        var cut = OpenContacts(harness);
        // Each form is filled in on the renderer's dispatcher, so that no render comes between finding a field and changing it.
        await cut.InvokeAsync(() =>
        {
            // Picking Architect narrows the company list to one company; the values passed to
            // Change are ids.
            cut.FindAll("form select")[0].Change(((int)Model.Enums.ContactTypeEnum.Architect).ToString());
            Assert.Equal(["Select...", "Northline Architects"], cut.FindAll("form select")[1].Children.Select(o => o.TextContent));
            cut.FindAll("form select")[1].Change("2");
            cut.FindAll("form select")[2].Change("3");
            cut.Find("form").Submit();
        });
        // The new card is stored for project 1 with the chosen company 2 and person 3, and gets
        // ContactCardId 1.
        cut.WaitForAssertion(() => Assert.Contains(harness.Data.ContactCards, c => c.ContactCardId == 1 && c.ProjectId == 1 && c.CustomerDto.Id == 2 && c.PersonDto.Id == 3), Wait);
        cut.WaitForAssertion(() => Assert.Contains("Riley Chen", cut.Find(".contactcard .contactnames").ParentElement.TextContent), Wait);

        // Editing adds a form ahead of the add form, so index 0 addresses the edit form.
        cut.Find(".actionedit").Click();
        cut.WaitForAssertion(() => Assert.Equal(2, cut.FindAll("form").Count), Wait);
        await cut.InvokeAsync(() =>
        {
            cut.FindAll("form")[0].QuerySelectorAll("select")[0].Change("0");
            cut.FindAll("form")[0].QuerySelectorAll("select")[1].Change("1");
            cut.FindAll("form")[0].QuerySelectorAll("select")[2].Change("2");
            cut.FindAll("form")[0].Submit();
        });
        cut.WaitForAssertion(() => Assert.Equal(2, harness.Data.ContactCards.Single().PersonDto.Id), Wait);
        cut.WaitForAssertion(() => Assert.Equal(["Harbor City Hospital", "Jordan Price"], Names(cut)), Wait);

        // With the edit form closed, a single form is left again for adding a second card.
        await cut.InvokeAsync(() =>
        {
            cut.FindAll("form select")[1].Change("1");
            cut.FindAll("form select")[2].Change("1");
            cut.Find("form").Submit();
        });
        cut.WaitForAssertion(() => Assert.Equal(["Harbor City Hospital", "Jordan Price", "Harbor City Hospital", "Alex Morgan"], Names(cut)), Wait);

        // Removing the first card leaves only card 2 in the store and on the page.
        cut.Find(".actionremove").Click();
        cut.WaitForAssertion(() => Assert.Equal(2, harness.Data.ContactCards.Single().ContactCardId), Wait);
        cut.WaitForAssertion(() => Assert.Equal(["Harbor City Hospital", "Alex Morgan"], Names(cut)), Wait);
    }

    [Fact]
    public void LinkToAnotherProjectsContactsLoadsItsCardsAndHeader()
    {
        using var harness = new ClientHarness();
        // The card belongs to project 2 only, so project 1's contacts page starts empty.
        harness.Data.ContactCards.Add(new ContactCardDto { ContactCardId = 1, ProjectId = 2, CustomerDto = new() { Id = 2 }, PersonDto = new() { Id = 3 } });
        var cut = OpenContacts(harness);
        Assert.Empty(Names(cut));
        // The same rendered App follows the link, and the page must load the other project's cards
        // and header without being reopened.
        harness.Services.GetRequiredService<NavigationManager>().NavigateTo("/project/2/contacts");
        cut.WaitForAssertion(() =>
        {
            Assert.Equal(["Northline Architects", "Riley Chen"], Names(cut));
            Assert.Contains("Northline Office Renovation", cut.Find("nav").TextContent);
            Assert.Equal(3, cut.FindAll("form select").Count);
        }, Wait);
    }

    [Fact]
    public void CardWithoutACompanyShowsTheMessageAndStoresNothing()
    {
        using var harness = new ClientHarness();
        var cut = OpenContacts(harness);
        // Submitting the empty form must show the customer message and store no card.
        cut.Find("form").Submit();
        cut.WaitForAssertion(() => Assert.Contains("Customer is required.", cut.Find(".validation-message").TextContent), Wait);
        Assert.Empty(harness.Data.ContactCards);
    }
}
