/*
 * Unit tests of rules kept on the DTOs themselves, with no page or gateway involved: change-log
 * tracking text, the burn-down report filter's drill levels and summary, and the Equals overrides
 * that forms use to notice unsaved changes. Track builds an EntityChangeTrackerDto from a JSON
 * propertyChanges array and renders each change as "Name: From -> To", with Lists supplying the
 * lookup names. AssertTracksChanges gives each change its own fresh object, so one change cannot
 * mask another. Several builders come from DtoValidatorTests.
 */
using MELVATIA.Common.Enums;
using MELVATIA.Common.OwnedTypes;
using MELVATIA.Common.SerializedObjects;
using MELVATIA.Infrastructure.Dtos;
using MELVATIA.Infrastructure.Dtos.ChangeLog;
using MELVATIA.Infrastructure.Dtos.ChangeOrders;
using MELVATIA.Infrastructure.Dtos.Contacts;
using MELVATIA.Infrastructure.Dtos.Gateway;
using MELVATIA.Infrastructure.Dtos.Projects;
using MELVATIA.Infrastructure.Dtos.ElraNix.Proposals;
using MELVATIA.Infrastructure.Dtos.Reports;
using MELVATIA.Infrastructure.Dtos.SELLEMEX;
using MELVATIA.Infrastructure.Dtos.Users;
using MELVATIA.Model.Enums;
using MELVATIA.Model.SELLEMEX.Enums;
using MELVATIA.Model.SELLEMEX.SerializedObjects;
using Sellemex = MELVATIA.Infrastructure.Dtos.SELLEMEX;
using Zenvivio = MELVATIA.Infrastructure.Dtos.ZENVIVIO;

namespace MELVATIA.Tests;

public class DtoRulesTests
{
    /// <summary>
    /// Lookup lists that SetupChangeLogChangeTracking resolves ids against. Ids with no entry here,
    /// such as change order 6 or tag 9, show how unknown ids are printed.
    /// </summary>
    private static readonly ChangeLogListDataDto Lists = new()
    {
        ProjectTypes = [new() { WorkTypeLookupId = 1, Name = "Electrical" }, new() { WorkTypeLookupId = 2, Name = "Plumbing" }],
        ChangeLogImpacts = [new() { Value = 3, Text = "Schedule" }],
        ChangeOrders = [new() { ChangeOrderId = 5, ExternalChangeOrderNumber = "CO-5" }],
        CostCodes = [new() { Value = 7, Text = "Material" }],
        ChangeLogStatusTypeLookupsForSelection = [new() { Value = 4, Text = "Won" }],
        Tags = [new() { TagId = 8, Name = "Urgent" }],
    };

    private static List<string> Track(string entity, string changes, EntityChangeTrackerTypeEnum type = EntityChangeTrackerTypeEnum.Modified)
    {
        // The changes are wrapped in an object with a propertyChanges array, which is the shape
        // DataObj reads back.
        var dto = new EntityChangeTrackerDto { EntityName = entity, EntityChangeTrackerTypeId = type, Data = $"{{\"propertyChanges\":[{changes}]}}" };
        dto.SetupChangeLogChangeTracking(Lists);
        // Returns null when DataObj is null; the ChangeLogNote case relies on this.
        return dto.DataObj?.PropertyChanges.Select(c => $"{c.Name}: {c.From} -> {c.To}").ToList();
    }

    [Fact]
    public void SetupChangeLogChangeTracking_NamesLookupsAndDropsIds()
    {
        // Lookup ids become names under readable labels, ProjectId is dropped, an id with no
        // lookup entry stays a number (change order 6), and a missing from value prints as empty.
        Assert.Equal(["Project Type: Electrical -> Plumbing", "Impact:  -> Schedule", "Change Order: 6 -> CO-5", "Description: a -> b"],
            Track("ChangeLog", """{"name":"WorkTypeLookupId","from":1,"to":2},{"name":"ChangeLogImpactLookupId","to":3},{"name":"ChangeOrderId","from":6,"to":5},{"name":"ProjectId","from":1,"to":2},{"name":"Description","from":"a","to":"b"}"""));
        // Cost-code rows are labelled by the code's name and the CostCodeLookupId change is not
        // listed. EstimatedCost takes the bare prefix, while other properties append their own
        // name after it.
        Assert.Equal(["Cost Code - Material: 1 -> 2", "Cost Code - Material - IsActive: True -> False"],
            Track("ChangeLogCostCode", """{"name":"CostCodeLookupId","to":7},{"name":"EstimatedCost","from":1,"to":2},{"name":"IsActive","from":true,"to":false}"""));
        // Status type ids 2 and 6 print as enum names without any list, while the status lookup id
        // is resolved through Lists.
        Assert.Equal(["Status: Submitted -> Approved", "Status Lookup:  -> Won"],
            Track("ChangeLogStatus", """{"name":"ChangeLogStatusTypeId","from":2,"to":6},{"name":"ChangeLogStatusTypeLookupId","to":4}"""));
        // An added tag shows its name as the to value under "Tag - Added".
        Assert.Equal(["Tag - Added:  -> Urgent"], Track("ProjectTag", """{"name":"TagId","to":8}""", EntityChangeTrackerTypeEnum.Added));
        // A deleted tag with no lookup entry prints (N/A) as its from value and nothing as its to
        // value.
        Assert.Equal(["Tag - Deleted: (N/A) -> "], Track("ProjectTag", """{"name":"TagId","from":9}""", EntityChangeTrackerTypeEnum.Deleted));
        // An entity the method does not handle leaves DataObj null.
        Assert.Null(Track("ChangeLogNote", """{"name":"Note","to":"x"}"""));
    }

    [Fact]
    public void BurnDownReportFilters_DrillDownAndUpThroughTheGroupLevels()
    {
        // One filter object is reused by every call, so each Drill starts from the state the
        // previous one left behind.
        var f = new BurnDownReportFiltersDto();
        // segments, categories, states, counties, people, customers; "up" when the drill-up button shows
        string Drill(BurnDownReportTypeEnum type, int level, int drillDown, int? id)
        {
            f.BurnDownReportType = type;
            f.SetFilter(level, drillDown, id);
            return string.Join(" ", new[] { f.MarketSegmentIds, f.MarketCategoryIds, f.GoverningDistrictIds, f.CountyIds, f.AssigneeIds, f.CustomerIds }
                .Select(l => $"[{string.Join(",", l)}]")) + (f.ShowDrillUpButton() ? " up" : "");
        }

        // Drilling down (1) at level 0 of the market-segment report records segment 3, and the top
        // level has no drill-up button.
        Assert.Equal("[3] [] [] [] [] []", Drill(BurnDownReportTypeEnum.MarketSegment, 0, 1, 3));
        // Level 1 adds category 4 and turns on drill-up.
        Assert.Equal("[3] [4] [] [] [] [] up", Drill(BurnDownReportTypeEnum.MarketSegment, 1, 1, 4));
        // Drilling up (-1) at level 1 clears the categories and goes back to segments only.
        Assert.Equal("[3] [] [] [] [] []", Drill(BurnDownReportTypeEnum.MarketSegment, 1, -1, 4));
        Drill(BurnDownReportTypeEnum.MarketSegment, 1, 1, 4);
        // drillDown 0 with a null id empties every list.
        Assert.Equal("[] [] [] [] [] []", Drill(BurnDownReportTypeEnum.MarketSegment, 0, 0, null));
        Assert.Equal("[] [] [6] [] [] []", Drill(BurnDownReportTypeEnum.Location, 0, 1, 6));
        Assert.Equal("[] [] [6] [7] [] [] up", Drill(BurnDownReportTypeEnum.Location, 2, 1, 7));
        // Drilling up at level 0 removes state 6 but keeps county 7 and the drill-up button.
        Assert.Equal("[] [] [] [7] [] [] up", Drill(BurnDownReportTypeEnum.Location, 0, -1, 6));
        Assert.Equal("[] [] [] [] [] []", Drill(BurnDownReportTypeEnum.Location, 0, 0, null));
        // The team and customer reports show drill-up after a single step down.
        Assert.Equal("[] [] [] [] [9] [] up", Drill(BurnDownReportTypeEnum.ProjectTeam, 0, 1, 9));
        Assert.Equal("[] [] [] [] [] [] up", Drill(BurnDownReportTypeEnum.ProjectTeam, 0, -1, 9));
        Assert.Equal("[] [] [] [] [] [2] up", Drill(BurnDownReportTypeEnum.Customer, 0, 1, 2));
        // The Time report touches none of the lists, so customer 2 from the previous call remains
        // and no button shows.
        Assert.Equal("[] [] [] [] [] [2]", Drill(BurnDownReportTypeEnum.Time, 0, 1, 5));
    }

    [Fact]
    public void BurnDownReportFilters_ToStringSummarizes()
    {
        var day = new DateTime(2024, 1, 1);
        // JobTypeId is printed as Team Role only for the ProjectTeam report type.
        var filters = new BurnDownReportFiltersDto { BurnDownReportType = BurnDownReportTypeEnum.ProjectTeam, StartDate = day, EndDate = day, OutputValue = BurnDownReportOutputValue.LaborHours, JobTypeId = JobTypeEnum.Estimator };
        Assert.Equal($"Time: ({day.ToShortDateString()} - {day.ToShortDateString()}); Output: Labor Hours; Team Role: Estimator", filters.ToString());
        filters.JobTypeId = null;
        // A null role leaves the label with nothing after it.
        Assert.EndsWith("; Team Role: ", filters.ToString());

        (filters.BurnDownReportType, filters.EndDate, filters.OutputValue) = (BurnDownReportTypeEnum.Customer, null, BurnDownReportOutputValue.TotalCost);
        // A null end date prints as All, and the customer report has no Team Role part.
        Assert.Equal($"Time: ({day.ToShortDateString()} - All); Output: Total", filters.ToString());
    }

    // A fresh copy is equal; each change to a compared member makes it unequal.
    private static void AssertTracksChanges<T>(Func<T> make, params Action<T>[] changes)
    {
        // The factory must build equal objects; otherwise every change would appear to be noticed.
        Assert.True(make().Equals(make()), $"{typeof(T).Name}: an unchanged copy is equal");
        // Each change is applied to its own fresh copy and compared with another fresh copy. The
        // indexes of changes that still compare equal are collected so the failure message can
        // name them.
        var missed = changes.Select((change, i) => { var copy = make(); change(copy); return (i, equal: make().Equals(copy)); }).Where(r => r.equal).Select(r => r.i).ToList();
        Assert.True(missed.Count == 0, $"{typeof(T).Name}: changes {string.Join(", ", missed)} were not noticed");
    }

    private static UserDto User(int id) => new() { UserId = id };

    [Fact]
    public void EqualsMethods_NoticeEachUnsavedChange()
    {
        // Project setup equality reaches into the nested customer, address, contract, chart
        // settings and data.
        AssertTracksChanges(() => DtoValidatorTests.Setup(),
            x => x.Name = "Other", x => x.CustomerDto = new CustomerDto { Id = 4 }, x => x.ChildProjectIds = [1], x => x.AddressObjDto.City = "Rome",
            x => x.ContractDto = DtoValidatorTests.Contract(), x => x.ChartSettings = new ChartSettings { Color = "red" }, x => x.Data = new());
        // Team equality must notice a lead set from null, a list growing by one, and a field
        // leader being cleared.
        AssertTracksChanges(() => new ProjectTeamDto { LeadProjectManager = User(1), ProjectManagers = [User(2)], Estimators = [User(3)], ProjectCoordinators = [], FieldLeader = User(4) },
            x => x.LeadProjectManager = User(9), x => x.LeadEstimator = User(9), x => x.ProjectManagers = [User(2), User(9)],
            x => x.Estimators = [User(9)], x => x.ProjectCoordinators = [User(9)], x => x.FieldLeader = null);
        // Change-log equality reaches into cost-code rows and notices a new row, a pending note,
        // and the selected proposals and change order.
        AssertTracksChanges(() => { var log = DtoValidatorTests.Log(); log.ChangeLogCostCodes = [new() { CostCodeLookupId = 7, EstimatedCost = 5 }]; log.SelectedProposals = [1]; return log; },
            x => x.Description = "Other", x => x.EstimatedCost = 1, x => x.ChangeLogCostCodes[0].EstimatedCost = 6, x => x.ChangeLogCostCodes.Add(new() { CostCodeLookupId = 8, EstimatedCost = 1 }),
            x => x.SelectedProposals = [2], x => x.SelectedChangeOrder = new ChangeOrderDto(), x => x.ProjectTags = [], x => x.NewNote = "n");
        AssertTracksChanges(() => new PersonDto { Id = 1, FirstName = "Ann", CustomerId = 2, Email = "a@b.c" },
            x => x.LastName = "Lee", x => x.CustomerId = 3, x => x.Email = "x@y.z");
        AssertTracksChanges(() => new CustomerDto { Id = 1, Name = "Acme" }, x => x.Name = "Other", x => x.ContactTypeId = ContactTypeEnum.Vendor, x => x.IsActive = true);
        // Company equality compares inside the settings object and its working-day list.
        AssertTracksChanges(() => new CompanyDto { Name = "Co", CompanySettingsDataObj = new CompanySettingsData { WorkingDays = [new()] } },
            x => x.Website = "w", x => x.CompanySettingsDataObj.ChangeLogCalculationType = ChangeLogCalculationTypeEnum.CalculateMarkup,
            x => x.CompanySettingsDataObj.WorkingDays[0].IsActive = true);
        AssertTracksChanges(() => new DivisionDto { Id = 1, Name = "Main" }, x => x.DivisionCode = "M", x => x.SubsidiaryId = 2);
        AssertTracksChanges(() => new SubsidiaryDto { Id = 1, Name = "North" }, x => x.SubsidiaryCode = "N", x => x.CompanyId = 2);
        // The setup-data wrapper compares each nested project DTO, and setting one of them to null
        // counts as a change.
        AssertTracksChanges(() => new ProjectSetupDataDto
        {
            ProjectSetupDto = DtoValidatorTests.Setup(), ProjectTeamDto = new ProjectTeamDto { ProjectManagers = [], Estimators = [], ProjectCoordinators = [] },
            ElraNixProjectDto = new(), ZENVIVIOProjectDto = new Zenvivio.ProjectDto { ProjectId = 1 },
            SELLEMEXProjectDto = new Sellemex.ProjectDto { Data = new ProjectData { GracePeriod = 2, UpdateCycle = [new() { Value = true }] } }
        },
            x => x.ProjectSetupDto.Name = "Other", x => x.ElraNixProjectDto.ExpectedEndDate = DateTime.Today, x => x.ZENVIVIOProjectDto = null,
            x => x.SELLEMEXProjectDto.Data.UpdateCycle[0].Value = false, x => x.SELLEMEXProjectDto.Data.GracePeriod = 3);
        // WBS update equality covers the entry filters, nested task names and labor-code entries.
        AssertTracksChanges(() => new WBSUpdatePeriodDto
        {
            Tasks = [new() { WBSTaskNumber = 1, NamesData = new WBSTaskNamesData { TaskNames = [new() { Value = "L1" }] } }], LaborCodes = [new() { CostCodeLookupId = 2 }]
        },
            x => x.Tasks[0].CurrentObservedPercentCompleteEntryFilter = 50, x => x.Tasks[0].NamesData.TaskNames[0].Value = "L2", x => x.LaborCodes[0].AccountingHoursEntry = 1);
        // A WBS change compares its change list item by item and also by count.
        AssertTracksChanges(() => new WBSChangeDto { Name = "Split", Data = new WBSChangeData { Changes = [new() { ChangeType = WBSDataChangeTypeEnum.SplitFrom, From = new() { WBSTaskId = 1, BLHB = 10 } }] } },
            x => x.Name = "Other", x => x.Data.Changes[0].From.BLHB = 9, x => x.Data.Changes.Add(new()));
    }

    [Fact]
    public void EqualsMethods_CompareMissingPartsWithoutThrowing()
    {
        // A null CustomerDto compared with a set one gives unequal instead of throwing.
        Assert.False(new ContactCardDto().Equals(new ContactCardDto { CustomerDto = new CustomerDto { Id = 1 } }));
        // Two empty update periods are equal.
        Assert.True(new WBSUpdatePeriodDto().Equals(new WBSUpdatePeriodDto()));
        // A missing list compared with a non-empty one gives unequal.
        Assert.False(new ProjectTeamDto { ProjectManagers = [User(2)] }.Equals(new ProjectTeamDto()));
        Assert.True(new BiddingDto { CustomerDto = new CustomerDto { Id = 1 } }.Equals(new BiddingDto { CustomerDto = new CustomerDto { Id = 1 } }));
        var noAddress = DtoValidatorTests.Setup();
        noAddress.AddressObjDto = null;
        // A null address on one side makes the two setups unequal.
        Assert.False(DtoValidatorTests.Setup().Equals(noAddress));
        // Two UserDto objects with the same UserId collapse to one entry in a HashSet, so
        // GetHashCode agrees with Equals.
        Assert.Single(new HashSet<UserDto> { User(1), User(1) });
    }
}
