/*
 * Drives the company settings page and the companies list through ClientHarness, then checks both
 * the rendered markup and the in-process gateway's records in harness.Data. Each test builds its
 * own harness, so records changed by one test never reach another.
 */
namespace MELVATIA.Tests;

/// <summary>
/// Company settings and the companies list, through the pages with the in-process gateway.
/// </summary>
public class CompanyTests
{
    [Fact]
    public void EditedCompanyIsSaved()
    {
        using var harness = new ClientHarness();
        // The seeded update time is read before saving, so the later comparison proves that the
        // save stamped a newer time.
        var updated = harness.Data.Companies[0].AuditFieldsDto.UpdatedDateTime;
        var cut = harness.Open("/company/1");
        Assert.Equal("Lannonia Builders", cut.WaitForElement("input[name='Dto.Name']").GetAttribute("value"));
        Assert.Contains("Illinois", cut.Markup);

        cut.Find("input[name='Dto.Name']").Change("Lannonia Builders West");
        // The banner must appear before the submit, which shows the edit reached the form's model
        // and not just the input element.
        cut.WaitForAssertion(() => Assert.Contains("Unsaved changes", cut.Markup));
        cut.Find("form").Submit();

        cut.WaitForAssertion(() => Assert.Contains("Save Successful", cut.Markup));
        var stored = harness.Data.Companies.Single();
        Assert.Equal("Lannonia Builders West", stored.Name);
        Assert.True(stored.AuditFieldsDto.UpdatedDateTime > updated);
        // Once the save succeeds, the banner clears because the form now treats the stored values
        // as its baseline.
        cut.WaitForAssertion(() => Assert.DoesNotContain("Unsaved changes", cut.Markup));
    }

    [Fact]
    public void CompaniesListLinksToEachCompanyAndToANewOne()
    {
        using var harness = new ClientHarness();
        // The second company goes straight into the records before the page loads, so the list
        // must come from a fresh fetch; links are expected in record order, id 1 then id 2.
        harness.Data.Companies.Add(new() { Id = 2, Name = "Ralronex Partners", City = "Peoria", IsActive = true });
        var cut = harness.Open("/companies");
        cut.WaitForAssertion(() => Assert.Equal(2, cut.FindAll("tbody tr").Count));
        Assert.Equal(["/company/1", "/company/2"], cut.FindAll("tbody a").Select(a => a.GetAttribute("href")));
        Assert.Contains("Peoria", cut.Find("tbody").TextContent);
        Assert.NotNull(cut.Find("a[href='/company']"));
    }

    [Fact]
    public void EmptyNameShowsTheMessageAndStoresNothing()
    {
        using var harness = new ClientHarness();
        var cut = harness.Open("/company/1");
        cut.WaitForElement("input[name='Dto.Name']").Change("");
        cut.Find("form").Submit();

        cut.WaitForAssertion(() => Assert.Contains("Company Name is required.", cut.Find(".validation-errors").TextContent));
        // Validation stops the submit before any request is sent, so the stored name keeps its
        // seeded value.
        Assert.Equal("Lannonia Builders", harness.Data.Companies.Single().Name);
        Assert.DoesNotContain("Save Successful", cut.Markup);
    }
}
