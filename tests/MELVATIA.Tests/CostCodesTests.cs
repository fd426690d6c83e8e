using AngleSharp.Dom;

using MELVATIA.Common.Enums;
using MELVATIA.Model.Enums;

namespace MELVATIA.Tests;

/// <summary>
/// Labor codes and cost codes: lists, edit pages and the sort-order modal, through the app and the gateway stand-in.
/// </summary>
public class CostCodesTests
{
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

    private static IRenderedComponent<MELVATIA.Web.Client.App> OpenList(ClientHarness harness, string route)
    {
        var cut = harness.Open(route);
        cut.WaitForAssertion(() => Assert.NotEmpty(cut.FindAll("tbody tr.align-middle")), Wait);
        return cut;
    }

    private static string[] FirstColumn(IRenderedComponent<MELVATIA.Web.Client.App> cut) =>
        cut.FindAll("tbody tr.align-middle").Select(r => r.QuerySelector("td")!.TextContent.Trim()).ToArray();

    private static IElement Field(IRenderedComponent<MELVATIA.Web.Client.App> cut, string label) =>
        cut.Find("#" + cut.FindAll("label").First(l => l.TextContent.StartsWith(label)).GetAttribute("for"));

    private static IRenderedComponent<MELVATIA.Web.Client.App> OpenForm(ClientHarness harness, string route)
    {
        var cut = harness.Open(route);
        cut.WaitForElement("form", Wait);
        return cut;
    }

    [Fact]
    public void LaborCodesListInSortOrderAndANewCodeIsStoredAndListed()
    {
        using var harness = new ClientHarness();
        Assert.Equal(["CARP", "ELEC", "PLMB"], FirstColumn(OpenList(harness, "/laborcodes")));

        var cut = OpenForm(harness, "/laborcode");
        Field(cut, "Labor Code").Change("MASN");
        Field(cut, "Name").Change("Masonry");
        cut.Find("input[placeholder='Search...']").Focus();
        cut.WaitForAssertion(() => Assert.NotEmpty(cut.FindAll(".dropdown-item")), Wait);
        cut.FindAll(".dropdown-item").First(b => b.TextContent.Contains("B20")).Click();
        Field(cut, "Chart Color").Change("#123456");
        cut.Find("form").Submit();

        cut.WaitForAssertion(() => Assert.Contains(harness.Data.CostCodes, c => c.Name == "Masonry"), Wait);
        var stored = harness.Data.CostCodes.Single(c => c.Name == "Masonry");
        Assert.Equal((CodeTypeEnum.NACS, "MASN", "#123456", 4), (stored.CodeType, stored.Code, stored.ChartSettings.Color, stored.SortOrder));
        Assert.Equal([ASTM2CodeEnum.B20], stored.Data.ASTM2Codes.Select(w => w.Value));
        Assert.Equal(["CARP", "ELEC", "PLMB", "MASN"], FirstColumn(OpenList(harness, "/laborcodes")));
    }

    [Fact]
    public void CostCodeEditKeepsNameMappingFlagAndColorAndTheListShowsIt()
    {
        using var harness = new ClientHarness();
        var cut = OpenForm(harness, "/costcode/6");
        Field(cut, "Name").Change("Subcontractors");
        Field(cut, "Cost Code Mapped To").Change("3");
        Field(cut, "Chart Color").Change("#00ff00");
        cut.Find("input[type=checkbox]").Change(false);
        cut.Find("form").Submit();

        cut.WaitForAssertion(() => Assert.Equal("Subcontractors", harness.Data.CostCodes.Single(c => c.CostCodeLookupId == 6).Name), Wait);
        var stored = harness.Data.CostCodes.Single(c => c.CostCodeLookupId == 6);
        Assert.Equal((3, "Subcontract", "#00ff00", false), (stored.CostCodeId, stored.CostCodeName, stored.ChartSettings.Color, stored.IsActive));

        cut = OpenList(harness, "/costcodes");
        Assert.Equal(["Labor", "Material"], FirstColumn(cut));
        cut.FindAll("thead select").Last().Change("IsFalse");
        cut.WaitForAssertion(() => Assert.Equal(["Equipment", "Subcontractors"], FirstColumn(cut)), Wait);
    }

    [Fact]
    public void SortOrderModalStoresTheNewOrderAndTheListFollowsIt()
    {
        using var harness = new ClientHarness();
        var cut = OpenList(harness, "/costcodes");
        cut.FindAll("button").First(b => b.TextContent.Contains("Set Sort Order")).Click();
        cut.WaitForElement(".modal-body", Wait);

        cut.Find(".modal-body li .fa-arrow-down").ParentElement!.Click();
        Assert.Contains("Unsaved changes", cut.Find(".modal-body").TextContent);
        cut.Find(".modal form").Submit();

        cut.WaitForAssertion(() => Assert.Equal(["Material", "Labor", "Subcontract"], FirstColumn(cut)), Wait);
        Assert.Empty(cut.FindAll(".modal-body"));
        Assert.Equal([2, 1, 3], new[] { 4, 5, 6 }.Select(id => harness.Data.CostCodes.Single(c => c.CostCodeLookupId == id).SortOrder!.Value));
        Assert.Equal(["Material", "Labor", "Subcontract"], FirstColumn(OpenList(harness, "/costcodes")));
    }

    [Theory]
    [InlineData("/laborcode", "Name is required.")]
    [InlineData("/costcode", "Name or Cost Code Mapping is required.")]
    public void ACodeWithoutItsRequiredNameShowsTheMessageAndStoresNothing(string route, string message)
    {
        using var harness = new ClientHarness();
        var count = harness.Data.CostCodes.Count;
        var cut = OpenForm(harness, route);
        Field(cut, route == "/laborcode" ? "Labor Code" : "Code").Change("NEW");
        cut.Find("form").Submit();

        cut.WaitForAssertion(() => Assert.Contains(message, cut.Find(".validation-errors").TextContent), Wait);
        Assert.Equal(count, harness.Data.CostCodes.Count);
    }
}
