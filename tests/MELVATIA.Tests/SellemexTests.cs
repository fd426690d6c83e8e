/*
 * Covers the project SELLEMEX link page and the action flag report downloads. OpenSellemex waits
 * for the typeahead input. Pick opens the typeahead list, waits until an item with the given
 * number appears, clicks it and submits the form. Tests then confirm or cancel any dialog that
 * follows and check harness.Data.SellemexConnections. Downloads are observed through the JS
 * interop calls recorded under saveDataToFile, whose arguments are read as the bytes, the content
 * type and the file name.
 */
using MELVATIA.Web.Client;
using static MELVATIA.Tests.ClientHarness;

namespace MELVATIA.Tests;

/// <summary>
/// Jobs 18 and 19: the project's SELLEMEX link and the action-flag reports, through the pages with the in-process gateway.
/// </summary>
public class SellemexTests
{
    private static IRenderedComponent<App> OpenSellemex(ClientHarness harness, int projectId)
    {
        var cut = harness.Open($"/project/{projectId}/SELLEMEX");
        cut.WaitForElement(".blazored-typeahead input", Wait);
        return cut;
    }

    private static void Pick(IRenderedComponent<App> cut, string projectNumber)
    {
        cut.Find(".blazored-typeahead .dropdown-toggle").Click();
        // The list fills asynchronously, so this wait must see a matching item first; otherwise
        // First on the next line would throw on an empty sequence.
        cut.WaitForAssertion(() => Assert.Contains(cut.FindAll(".dropdown-item"), i => i.TextContent.Contains(projectNumber)), Wait);
        cut.FindAll(".dropdown-item").First(i => i.TextContent.Contains(projectNumber)).Click();
        cut.Find("form").Submit();
    }

    [Fact]
    public void LinkIsStoredShownAfterReloadAndRemoved()
    {
        using var harness = new ClientHarness();
        var cut = OpenSellemex(harness, 3);
        Assert.DoesNotContain("Remove Connection", cut.Markup);
        Pick(cut, "S-2044");
        // Confirming links project 3 to the SELLEMEX project numbered S-2044, which is stored as
        // SELLEMEX project id 102.
        cut.WaitForElement(".modal-footer .btn-primary", Wait).Click();
        cut.WaitForAssertion(() => Assert.Contains(harness.Data.SellemexConnections, c => c.ProjectId == 3 && c.SellemexProjectID == 102), Wait);

        // After the reload, the card header shows the linked number and name, and the linked
        // data's dollar figure appears in the markup.
        cut = harness.Open("/project/3/SELLEMEX");
        cut.WaitForAssertion(() => Assert.Contains("S-2044 - Valley School Gym Addition", cut.Find(".card-header").TextContent), Wait);
        Assert.Contains("$47.10", cut.Markup);
        cut.FindAll("button").First(b => b.TextContent.Contains("Remove Connection")).Click();
        cut.WaitForElement(".blazored-typeahead input", Wait);
        // Removing the connection brings back the picker and leaves no stored connection.
        Assert.Empty(harness.Data.SellemexConnections);
    }

    [Fact]
    public void OnlyOtherProjectNumbersAskAndCancelStoresNothing()
    {
        using var harness = new ClientHarness();
        var cut = OpenSellemex(harness, 3);
        Pick(cut, "S-2044");
        // Picking another project's number asks first. Cancelling closes the dialog and stores
        // nothing.
        cut.WaitForElement(".modal-footer .btn-secondary", Wait).Click();
        cut.WaitForAssertion(() => Assert.Empty(cut.FindAll(".modal-body")), Wait);
        Assert.Empty(harness.Data.SellemexConnections);

        cut = OpenSellemex(harness, 2);
        // P-1002 is project 2's own project number, as the setup tests read it. It is linked
        // without a dialog.
        Pick(cut, "P-1002");
        cut.WaitForAssertion(() => Assert.Contains(harness.Data.SellemexConnections, c => c.ProjectId == 2 && c.SellemexProjectID == 101), Wait);
        Assert.Empty(cut.FindAll(".modal-body"));

        cut = OpenSellemex(harness, 3);
        cut.Find(".blazored-typeahead .dropdown-toggle").Click();
        // With P-1002 now linked to project 2, it is left out of project 3's choices, leaving two
        // items.
        cut.WaitForAssertion(() => Assert.Equal(2, cut.FindAll(".dropdown-item").Count), Wait);
        Assert.DoesNotContain("P-1002", cut.Find(".dropdown-menu").TextContent);
    }

    [Fact]
    public void EachReportIsSavedAsAPdfFileAndAllAsAZipFile()
    {
        using var harness = new ClientHarness();
        var cut = harness.Open("/outputs/actionflags");
        cut.WaitForElement("button", Wait);
        // Clicks the first button whose own text, or whose enclosing card's text, contains the
        // label. It then waits until saveDataToFile has been called count times and returns that
        // call's arguments. The count is cumulative and starts at 1, so the second download passes
        // 2.
        IReadOnlyList<object> Download(string label, int count)
        {
            cut.FindAll("button").First(b => b.TextContent.Contains(label) || b.Closest(".card")?.TextContent.Contains(label) == true).Click();
            cut.WaitForAssertion(() => Assert.Equal(count, harness.JSInterop.Invocations["saveDataToFile"].Count), Wait);
            return harness.JSInterop.Invocations["saveDataToFile"][count - 1].Arguments;
        }

        var pdf = Download("Airline Claims", 1);
        Assert.NotEmpty((byte[])pdf[0]);
        Assert.Equal("application/pdf", pdf[1]);
        // Each file name is a fixed prefix, fourteen digits and the extension. The zip name
        // follows the same pattern.
        Assert.Matches(@"^AirlineClaims_\d{14}\.pdf$", (string)pdf[2]);
        var zip = Download("Download All", 2);
        Assert.NotEmpty((byte[])zip[0]);
        Assert.Equal("application/zip", zip[1]);
        Assert.Matches(@"^ActionFlags_\d{14}\.zip$", (string)zip[2]);
    }
}
