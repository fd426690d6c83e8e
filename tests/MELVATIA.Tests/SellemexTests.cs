using System.IO.Compression;
using System.Text;

using MELVATIA.Web.Client;

namespace MELVATIA.Tests;

/// <summary>
/// Jobs 18 and 19: the project's SELLEMEX link and the action-flag reports, through the pages with the in-process gateway.
/// </summary>
public class SellemexTests
{
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

    private static IRenderedComponent<App> OpenSellemex(ClientHarness harness, int projectId)
    {
        var cut = harness.Open($"/project/{projectId}/SELLEMEX");
        cut.WaitForElement(".blazored-typeahead input", Wait);
        return cut;
    }

    private static void Pick(IRenderedComponent<App> cut, string projectNumber)
    {
        cut.Find(".blazored-typeahead .dropdown-toggle").Click();
        cut.WaitForAssertion(() => cut.FindAll(".dropdown-item").First(i => i.TextContent.Contains(projectNumber)).Click(), Wait);
        cut.Find("form").Submit();
    }

    [Fact]
    public void LinkIsStoredShownAfterReloadAndRemoved()
    {
        using var harness = new ClientHarness();
        var cut = OpenSellemex(harness, 3);
        Assert.DoesNotContain("Remove Connection", cut.Markup);
        Pick(cut, "S-2044");
        cut.WaitForElement(".modal-footer .btn-primary", Wait).Click();
        cut.WaitForAssertion(() => Assert.Contains(harness.Data.SellemexConnections, c => c.ProjectId == 3 && c.SellemexProjectID == 102), Wait);

        cut = harness.Open("/project/3/SELLEMEX");
        cut.WaitForAssertion(() => Assert.Contains("S-2044 - Valley School Gym Addition", cut.Find(".card-header").TextContent), Wait);
        Assert.Contains("$47.10", cut.Markup);
        cut.FindAll("button").First(b => b.TextContent.Contains("Remove Connection")).Click();
        cut.WaitForElement(".blazored-typeahead input", Wait);
        Assert.Empty(harness.Data.SellemexConnections);
    }

    [Fact]
    public void OnlyOtherProjectNumbersAskAndCancelStoresNothing()
    {
        using var harness = new ClientHarness();
        var cut = OpenSellemex(harness, 3);
        Pick(cut, "S-2044");
        cut.WaitForElement(".modal-footer .btn-secondary", Wait).Click();
        cut.WaitForAssertion(() => Assert.Empty(cut.FindAll(".modal-body")), Wait);
        Assert.Empty(harness.Data.SellemexConnections);

        cut = OpenSellemex(harness, 2);
        Pick(cut, "P-1002");
        cut.WaitForAssertion(() => Assert.Contains(harness.Data.SellemexConnections, c => c.ProjectId == 2 && c.SellemexProjectID == 101), Wait);
        Assert.Empty(cut.FindAll(".modal-body"));

        cut = OpenSellemex(harness, 3);
        cut.Find(".blazored-typeahead .dropdown-toggle").Click();
        cut.WaitForAssertion(() => Assert.Equal(2, cut.FindAll(".dropdown-item").Count), Wait);
        Assert.DoesNotContain("P-1002", cut.Find(".dropdown-menu").TextContent);
    }

    [Fact]
    public void ReportsArePdfsOfTheTypesFlagsAndAllIsAZipOfThem()
    {
        using var harness = new ClientHarness();
        var cut = harness.Open("/outputs/actionflags");
        byte[] Download(string label, int count)
        {
            cut.WaitForAssertion(() => cut.FindAll("button").First(b => b.TextContent.Contains(label) || b.Closest(".card")?.TextContent.Contains(label) == true).Click(), Wait);
            cut.WaitForAssertion(() => Assert.Equal(count, harness.JSInterop.Invocations["saveDataToFile"].Count), Wait);
            return (byte[])harness.JSInterop.Invocations["saveDataToFile"][count - 1].Arguments[0];
        }

        var pdf = Encoding.ASCII.GetString(Download("Airline Claims", 1));
        Assert.StartsWith("%PDF-", pdf);
        Assert.Contains("(P-1002 Northline Office Renovation)", pdf);
        Assert.Contains("Project Manager: Lee Manager", pdf);
        Assert.DoesNotContain("Springfield Clinic", pdf);
        Assert.Equal("application/pdf", harness.JSInterop.Invocations["saveDataToFile"][0].Arguments[1]);
        Assert.Contains("(There are no action flags of this type.)", Encoding.ASCII.GetString(Download("Self Ops", 2)));

        using var zip = new ZipArchive(new MemoryStream(Download("Download All", 3)));
        Assert.Equal(new[] { "AirlineClaims.pdf", "CBAs.pdf", "Contracts.pdf", "SelfOps.pdf" }, zip.Entries.Select(e => e.FullName));
        using var reader = new StreamReader(zip.GetEntry("CBAs.pdf").Open(), Encoding.ASCII);
        var cbas = reader.ReadToEnd();
        Assert.StartsWith("%PDF-", cbas);
        Assert.Contains("(P-1004 Springfield Clinic Refresh)", cbas);
    }
}
