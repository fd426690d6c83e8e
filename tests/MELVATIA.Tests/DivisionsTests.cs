using System.Net.Http.Json;

using MELVATIA.Infrastructure.Dtos;
using MELVATIA.Web.Client.Core.Services;

using Microsoft.Extensions.DependencyInjection;

namespace MELVATIA.Tests;

/// <summary>
/// Jobs 6 and 7: divisions and subsidiaries, through the pages with the in-process gateway.
/// </summary>
public class DivisionsTests
{
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

    [Fact]
    public void NewAndEditedDivisionIsStoredAndListed()
    {
        using var harness = new ClientHarness();
        var cut = harness.Open("/division");
        cut.WaitForElement("form", Wait);
        cut.FindAll("input.form-control")[0].Change("Roofing");
        cut.Find("select.form-select").Change("2");
        cut.Find("form").Submit();
        cut.WaitForAssertion(() => Assert.Contains(harness.Data.Divisions, d => d.Id == 4 && d.Name == "Roofing" && d.SubsidiaryName == "Lannonia Healthcare"), Wait);

        cut = harness.Open("/division/1");
        cut.WaitForElement("form", Wait);
        cut.FindAll("input.form-control")[0].Change("Interior Finishes");
        cut.Find("form").Submit();
        cut.WaitForAssertion(() => Assert.Equal("Interior Finishes", harness.Data.Divisions.Single(d => d.Id == 1).Name), Wait);

        var list = harness.Open("/divisions");
        list.WaitForAssertion(() => Assert.Contains("Roofing", list.Markup), Wait);
        Assert.Contains("Interior Finishes", list.Markup);
    }

    [Fact]
    public async Task SaveIsStampedWithTheCallersStoredName_AndACallWithoutATokenWithNoName()
    {
        using var harness = new ClientHarness();
        harness.Data.Users.Single(u => u.UserId == 1).FirstName = "Danielle";
        var saved = await harness.Services.GetRequiredService<CoreAuthorizedClient>().SaveDivisionPage(new DivisionDto { CompanyId = 1, Name = "Roofing", SubsidiaryId = 1, IsActive = true });
        Assert.Equal(("Danielle Builder", "Danielle Builder"), (saved.AuditFieldsDto.CreatedByName, saved.AuditFieldsDto.UpdatedByName));

        saved.Name = "Roofs";
        using var response = await harness.GatewayWithoutToken.PostAsJsonAsync("division/page", saved);
        var stored = harness.Data.Divisions.Single(d => d.Id == saved.Id);
        Assert.Equal(("Roofs", "Danielle Builder", null), (stored.Name, stored.AuditFieldsDto.CreatedByName, stored.AuditFieldsDto.UpdatedByName));
    }

    [Fact]
    public void NewSubsidiaryIsStoredWithItsFirstDivisionAndListed()
    {
        using var harness = new ClientHarness();
        var cut = harness.Open("/subsidiary");
        // A form filled in before the page's load has finished is reset by it: the step is redone until it holds.
        cut.WaitForAssertion(() =>
        {
            if (cut.FindAll("input.form-control")[0].GetAttribute("value") != "Lannonia Energy")
            {
                cut.FindAll("input.form-control")[0].Change("Lannonia Energy");
                cut.FindAll("input.form-control")[2].Change("Solar");
                cut.Find("form").Submit();
            }

            Assert.Contains(harness.Data.Divisions, d => d.Name == "Solar" && d.SubsidiaryId == 3 && d.SubsidiaryName == "Lannonia Energy");
        }, Wait);
        Assert.Equal("Lannonia Energy", harness.Data.Subsidiaries.Single(s => s.Id == 3).Name);
        cut.WaitForAssertion(() => Assert.Contains("/division/4", cut.Markup), Wait);

        var list = harness.Open("/subsidiaries");
        list.WaitForAssertion(() => Assert.Contains("Lannonia Energy", list.Markup), Wait);
        Assert.Contains("3 of 5", list.Find("strong").TextContent);
    }

    [Fact]
    public void DeleteAsksFirstAndCancelKeepsTheRecord()
    {
        using var harness = new ClientHarness();
        var cut = harness.Open("/division/2");
        cut.WaitForElement("form", Wait);
        cut.FindAll("input.form-check-input")[1].Change(true);
        cut.Find("form").Submit();
        cut.WaitForElement(".modal-footer .btn-secondary", Wait).Click();
        cut.WaitForAssertion(() => Assert.Empty(cut.FindAll(".modal-body")), Wait);
        Assert.Contains(harness.Data.Divisions, d => d.Id == 2);
        cut.Find("form").Submit();
        cut.WaitForElement(".modal-footer .btn-primary", Wait).Click();
        cut.WaitForAssertion(() => Assert.DoesNotContain(harness.Data.Divisions, d => d.Id == 2), Wait);

        cut = harness.Open("/subsidiary/1");
        cut.WaitForElement("form", Wait);
        cut.FindAll("input.form-check-input")[1].Change(true);
        cut.Find("form").Submit();
        cut.WaitForElement(".modal-footer .btn-primary", Wait).Click();
        cut.WaitForAssertion(() => Assert.DoesNotContain(harness.Data.Subsidiaries, s => s.Id == 1), Wait);
        Assert.DoesNotContain(harness.Data.Divisions, d => d.SubsidiaryId == 1);
    }

    [Fact]
    public void EmptyNameShowsItsMessageAndStoresNothing()
    {
        using var harness = new ClientHarness();
        var cut = harness.Open("/division");
        cut.WaitForElement("form", Wait).Submit();
        cut.WaitForAssertion(() => Assert.Contains("Name is required.", cut.Markup), Wait);
        Assert.DoesNotContain("Created Date/Time", cut.Markup); // a new record has no audit times yet
        Assert.Contains("Subsidiary is required.", cut.Markup);

        cut = harness.Open("/subsidiary");
        cut.WaitForElement("form", Wait);
        cut.FindAll("input.form-control")[2].Change("Solar");
        cut.Find("form").Submit();
        cut.WaitForAssertion(() => Assert.Contains("Name is required.", cut.Find(".validation-message").TextContent), Wait);
        Assert.Equal(3, harness.Data.Divisions.Count);
        Assert.Equal(2, harness.Data.Subsidiaries.Count);
    }

    [Fact]
    public void ListFiltersNarrowTheRows()
    {
        using var harness = new ClientHarness();
        var cut = harness.Open("/divisions");
        cut.WaitForAssertion(() => Assert.Equal(2, cut.FindAll("tbody tr").Count), Wait);
        Assert.DoesNotContain("Medical Fit-Out", cut.Markup);
        var active = cut.FindAll("thead select").Last();
        active.Change(active.QuerySelector("option").GetAttribute("value"));
        cut.WaitForAssertion(() => Assert.Contains("Medical Fit-Out", cut.Markup), Wait);
        cut.Find("thead input[name=Search]").Input("site");
        cut.WaitForAssertion(() => Assert.Equal("Site Work", cut.Find("tbody tr a").TextContent.Trim()), Wait);
        Assert.Single(cut.FindAll("tbody tr"));

        harness.Data.Subsidiaries[1].IsActive = false;
        cut = harness.Open("/subsidiaries");
        cut.WaitForAssertion(() => Assert.Single(cut.FindAll("tbody tr")), Wait);
        active = cut.FindAll("thead select").Last();
        active.Change(active.QuerySelector("option").GetAttribute("value"));
        cut.WaitForAssertion(() => Assert.Equal(2, cut.FindAll("tbody tr").Count), Wait);
        cut.Find("thead input[name=Search]").Input("Lannonia H");
        cut.WaitForAssertion(() => Assert.Equal("Lannonia Healthcare", cut.Find("tbody tr a").TextContent.Trim()), Wait);
    }
}
