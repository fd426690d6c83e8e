/*
 * Exercises the contact companies and people pages end to end. Forms are found by label through
 * ClientHarness.Field and submitted, then the results are checked in the gateway's Customers and
 * People records and on the list pages. Each test opens several routes on one harness, so a record
 * stored by an earlier step is visible to later pages. The last test signs in a user who may only
 * view contacts and checks that both forms render read-only.
 */
using AngleSharp.Dom;

using MELVATIA.Model.Enums;
using MELVATIA.Web.Client;

using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using static MELVATIA.Tests.ClientHarness;

namespace MELVATIA.Tests;

/// <summary>
/// The contact companies and people pages with the gateway stand-in.
/// </summary>
public class ContactsTests
{
    [Fact]
    public void NewContactCompanyIsStoredAndListedAndACompanyShowsItsPeople()
    {
        using var harness = new ClientHarness();
        var cut = harness.OpenForm("/contacts/company");
        Field(cut, "Name").Change("Bayside Steel");
        // The select takes the enum member's name, which is the option value the form binds.
        Field(cut, "Contact Type").Change(nameof(ContactTypeEnum.Subcontractor));
        cut.Find("form").Submit();
        // The new customer gets Id 4, one past the three seeded customers, and must be stored
        // active.
        cut.WaitForAssertion(() => Assert.Contains(harness.Data.Customers,
            c => c.Id == 4 && c.Name == "Bayside Steel" && c.ContactTypeId == ContactTypeEnum.Subcontractor && c.IsActive), Wait);

        cut = harness.Open("/contacts/companies");
        // Four rows: the three seeded customers plus the one just stored.
        cut.WaitForAssertion(() => Assert.Equal(4, cut.FindAll("tbody tr").Count), Wait);
        Assert.Contains("Harbor City Hospital", cut.Markup);
        Assert.Contains("Bayside Steel", cut.Find("tbody").TextContent);

        cut = harness.Open("/contacts/company/1");
        cut.WaitForAssertion(() => Assert.Contains("Alex Morgan", cut.Markup), Wait);
        Assert.Contains("Jordan Price", cut.Markup);
        // Company 1's page lists only its own people, so a person of another company must be
        // absent.
        Assert.DoesNotContain("Riley Chen", cut.Markup);
        Assert.Equal("/contacts/person/1", cut.FindAll("tbody a").First(a => a.TextContent.Contains("Alex Morgan")).GetAttribute("href"));
    }

    [Fact]
    public void PersonIsEditedAndSavedAndANewOneJoinsItsCompany()
    {
        using var harness = new ClientHarness();
        var cut = harness.Open("/contacts/people");
        cut.WaitForAssertion(() => Assert.Contains("Riley Chen", cut.Markup), Wait);
        Assert.Equal(3, cut.FindAll("tbody tr").Count);

        cut = harness.OpenForm("/contacts/person/3");
        Field(cut, "Job Title").Change("Lead Architect");
        // Choosing company 1 by its option value must also change the stored CustomerName, which
        // the second assertion below checks.
        Field(cut, "Company").Change("1");
        cut.Find("form").Submit();
        cut.WaitForAssertion(() => Assert.Equal("Lead Architect", harness.Data.People.Single(p => p.Id == 3).JobTitle), Wait);
        Assert.Equal("Harbor City Hospital", harness.Data.People.Single(p => p.Id == 3).CustomerName);

        cut = harness.OpenForm("/contacts/person");
        Field(cut, "First Name").Change("Casey");
        Field(cut, "Last Name").Change("Ng");
        Field(cut, "Company").Change("2");
        cut.Find("form").Submit();
        // The new person takes Id 4, and its company name is filled from company 2.
        cut.WaitForAssertion(() => Assert.Contains(harness.Data.People, p => p.Id == 4 && p.FullName == "Casey Ng" && p.CustomerName == "Northline Architects"), Wait);
        cut = harness.Open("/contacts/company/2");
        cut.WaitForAssertion(() => Assert.Contains("Casey Ng", cut.Markup), Wait);
    }

    [Fact]
    public void EmptyRequiredFieldsShowTheirMessagesAndStoreNothing()
    {
        using var harness = new ClientHarness();
        var cut = harness.OpenForm("/contacts/person/1");
        Field(cut, "First Name").Change("");
        cut.Find("form").Submit();
        cut.WaitForAssertion(() => Assert.Contains("First Name is required.", cut.Markup), Wait);
        Assert.Equal("Alex", harness.Data.People.Single(p => p.Id == 1).FirstName);

        cut = harness.OpenForm("/contacts/person");
        // Submitting the blank new-person form shows several required messages at once; two of
        // them are checked here.
        cut.Find("form").Submit();
        cut.WaitForAssertion(() => Assert.Contains("Company is required.", cut.Markup), Wait);
        Assert.Contains("Last Name is required.", cut.Markup);

        cut = harness.OpenForm("/contacts/company/2");
        // A single space counts as empty, so whitespace-only names are rejected as well.
        Field(cut, "Name").Change(" ");
        cut.Find("form").Submit();
        cut.WaitForAssertion(() => Assert.Contains("Name is required.", cut.Markup), Wait);
        // None of the three rejected submits stored anything: there is no new person, and company
        // 2 keeps its name.
        Assert.Equal(3, harness.Data.People.Count);
        Assert.Equal("Northline Architects", harness.Data.Customers.Single(c => c.Id == 2).Name);
    }

    [Fact]
    public void UserWhoMayOnlyViewContactsSeesTheFormsReadOnly()
    {
        using var harness = new ClientHarness();
        // This IConfiguration is registered after the one the harness added, and a single-service
        // lookup resolves the last registration. It signs in user 2 with only the ContactView
        // permission.
        harness.Services.AddSingleton<IConfiguration>(new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string>
        {
            ["SignIn:UserId"] = "2", ["SignIn:Permissions:0"] = "ContactView",
        }).Build());
        foreach (var route in new[] { "/contacts/company/1", "/contacts/person/1" })
        {
            var cut = harness.Open(route);
            // The disabled fieldset makes every control inside it read-only, and the submit button
            // is not rendered at all.
            cut.WaitForAssertion(() => Assert.True(cut.Find("fieldset").HasAttribute("disabled")), Wait);
            Assert.Empty(cut.FindAll("button[type=submit]"));
        }
    }
}
