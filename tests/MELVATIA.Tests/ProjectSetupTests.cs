/*
 * Drives the project setup page through ClientHarness. Each test opens a route, edits or clears
 * fields, submits the form or clicks dialog buttons, and then checks both the rendered markup and
 * the records in harness.Data that the page's saves change. Every test builds its own harness in a
 * using block, so edits made in one test never reach another. Opening the same route again on that
 * harness serves as the reload that shows a save was stored. OpenSetup is the shared entry point
 * and returns only once the form's submit button has rendered.
 */
using AngleSharp.Dom;

using MELVATIA.Common.Enums;
using MELVATIA.Web.Client;

using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using static MELVATIA.Tests.ClientHarness;

namespace MELVATIA.Tests;

/// <summary>
/// The project setup page (sections, save, delete) with the in-process gateway.
/// </summary>
public class ProjectSetupTests
{
    /// <summary>
    /// Waiting for the submit button is the readiness signal. Until it renders, the Field lookups
    /// and form submits that follow would find nothing. A second call with the same harness renders
    /// the route afresh, which the tests use as a reload.
    /// </summary>
    private static IRenderedComponent<App> OpenSetup(ClientHarness harness, string uri)
    {
        var cut = harness.Open(uri);
        cut.WaitForElement("form button[type=submit]", Wait);
        return cut;
    }

    [Fact]
    public void EditedSetupIsReviewedStoredAndShownAfterReload()
    {
        using var harness = new ClientHarness();
        var cut = OpenSetup(harness, "/project/2/setup");
        Assert.Equal("P-1002", Field(cut, "Project Number").GetAttribute("value"));
        // This baseline check keeps the later "Unsaved changes" assertion meaningful, since the
        // text must not already be on the page before any edit.
        Assert.DoesNotContain("Unsaved changes", cut.Markup);
        Field(cut, "Project Name").Change("Northline Tower");
        cut.WaitForAssertion(() => Assert.Contains("Unsaved changes", cut.Markup), Wait);
        cut.Find("select.form-select").Change(nameof(ProjectStatusTypeEnum.Contracted));
        Field(cut, "Field Leader").Change("1");
        Field(cut, "Project Number").Change("P-2002");
        Field(cut, "Retention %").Change("10");
        // The second typeahead holds the customer, as the stored CustomerDto checked below shows.
        // Its current value is cleared first so that typing starts a new search and a dropdown
        // item appears to click.
        cut.FindAll(".blazored-typeahead")[1].QuerySelector("button[aria-label=Clear]").Click();
        cut.FindAll(".blazored-typeahead")[1].QuerySelector("input").Input("Bayside Steel");
        cut.WaitForElement(".dropdown-item", Wait).Click();
        // Submitting does not store anything yet. It opens a modal form that must be submitted in
        // turn.
        cut.Find("form").Submit();

        // Submitting the modal with its checkbox unticked must be refused with the agreement
        // message. Only after the box is checked does the second submit go through.
        cut.WaitForElement(".modal-content form", Wait).Submit();
        cut.WaitForAssertion(() => Assert.Contains("You must review and agree", cut.Markup), Wait);
        cut.Find(".modal-content input[type=checkbox]").Change(true);
        cut.Find(".modal-content form").Submit();
        // Projects[1] is project 2. Waiting for its status to become Contracted is how the test
        // knows the save finished before it reads the other stored values.
        cut.WaitForAssertion(() => Assert.Equal(ProjectStatusTypeEnum.Contracted, harness.Data.Projects[1].ProjectSetupDto.ProjectStatusTypeId), Wait);
        var stored = harness.Data.Projects[1];
        // The status the project had before the edit, Awarded, is kept as the previous status, and
        // field leader option "1" is stored as user id 1.
        Assert.Equal(("Northline Tower", ProjectStatusTypeEnum.Awarded, 1), (stored.ProjectSetupDto.Name, stored.ProjectSetupDto.PreviousProjectStatusTypeId.Value, stored.ProjectTeamDto.FieldLeader.UserId));
        Assert.Equal(("P-2002", 10m), (stored.ProjectSetupDto.ContractDto.ProjectNumber, stored.ProjectSetupDto.ContractDto.RetentionPercent.Value));
        // The typed customer name must belong to a customer in harness.Data whose id is the one
        // now stored on the project.
        Assert.Contains(harness.Data.Customers, c => c.Id == stored.ProjectSetupDto.CustomerDto.Id && c.Name == "Bayside Steel");
        cut.WaitForAssertion(() => Assert.DoesNotContain("Unsaved changes", cut.Markup), Wait);

        cut = OpenSetup(harness, "/project/2/setup");
        Assert.Equal("Northline Tower", Field(cut, "Project Name").GetAttribute("value"));
        Assert.Equal("1", Field(cut, "Field Leader").GetAttribute("value"));
        Assert.Equal("Bayside Steel", cut.FindAll(".blazored-typeahead")[1].QuerySelector("div.form-control").TextContent.Trim());
        // The dashboard is a separate route, and it must list the project under its new name.
        var dashboard = harness.Open("/");
        dashboard.WaitForAssertion(() => Assert.Contains("Northline Tower", dashboard.Markup), Wait);
    }

    [Fact]
    public void DeleteAsksFirstThenRemovesTheProjectAndReturnsToTheDashboard()
    {
        using var harness = new ClientHarness();
        var cut = OpenSetup(harness, "/project/5/setup");
        cut.Find("button.btn-danger").Click();
        // The secondary button cancels. The dialog closes and project 5 must still be stored.
        cut.WaitForElement(".modal-footer .btn-secondary", Wait).Click();
        cut.WaitForAssertion(() => Assert.Empty(cut.FindAll(".modal-body")), Wait);
        Assert.Contains(harness.Data.Projects, p => p.ProjectSetupDto.Id == 5);

        cut.Find("button.btn-danger").Click();
        // The primary button confirms. The project leaves harness.Data, navigation lands on the
        // site root, and the dashboard there lists Valley School Gym but no longer Riverside
        // Parking Deck.
        cut.WaitForElement(".modal-footer .btn-primary", Wait).Click();
        cut.WaitForAssertion(() => Assert.DoesNotContain(harness.Data.Projects, p => p.ProjectSetupDto.Id == 5), Wait);
        cut.WaitForAssertion(() => Assert.Equal("http://localhost/", harness.Services.GetRequiredService<NavigationManager>().Uri), Wait);
        var dashboard = harness.Open("/");
        dashboard.WaitForAssertion(() => Assert.Contains("Valley School Gym", dashboard.Markup), Wait);
        Assert.DoesNotContain("Riverside Parking Deck", dashboard.Markup);
    }

    [Fact]
    public void EmptiedRequiredFieldsShowTheirMessagesAndStoreNothing()
    {
        using var harness = new ClientHarness();
        var cut = OpenSetup(harness, "/project/1/setup");
        // Both required fields are emptied before a single submit, so both messages must appear
        // together.
        Field(cut, "Project Name").Change("");
        Field(cut, "Lead Estimator").Change("");
        cut.Find("form").Submit();
        cut.WaitForAssertion(() => Assert.Contains("Name is required.", cut.Find(".validation-errors").TextContent), Wait);
        Assert.Contains("Lead Estimator is required.", cut.Find(".validation-errors").TextContent);
        // Project 1 sits at index 0. Its name, division 3 and lead estimator 2 are unchanged, so
        // the failed validation stored nothing.
        Assert.Equal(("Harbor Hospital East Wing", 3, 2), (harness.Data.Projects[0].ProjectSetupDto.Name, harness.Data.Projects[0].ProjectSetupDto.DivisionId, harness.Data.Projects[0].ProjectTeamDto.LeadEstimator.UserId));
    }

    [Fact]
    public void SectionAddressOpensOnlyThatSection()
    {
        using var harness = new ClientHarness();
        // The trailing Location segment narrows the page to one section. Address fields render,
        // while Project Name and Lead Estimator do not, and Type Of Work must still appear.
        var cut = OpenSetup(harness, "/project/1/setup/Location");
        Assert.Equal("100 Main Street", Field(cut, "Address 1").GetAttribute("value"));
        Assert.DoesNotContain("Project Name", cut.Markup);
        Assert.DoesNotContain("Lead Estimator", cut.Markup);
        Assert.Contains("Type Of Work", cut.Markup);
    }
}
