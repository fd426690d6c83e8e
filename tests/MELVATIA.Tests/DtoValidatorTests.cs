/*
 * Tests the FluentValidation validators of the DTOs, matching exact error messages rather than
 * just validity. Each test builds a valid DTO through a factory, and Check runs a list of single
 * changes against fresh copies of it. The factories Contract, Log, Setup and Task share the fixed
 * date Day and are reused, so the composite validators see child DTOs that already pass their own
 * rules. Expected messages are joined in the order the validator reports them, so reordering rules
 * in a validator breaks these tests even when the same errors still fire.
 */
using FluentValidation;
using MELVATIA.Common.Enums;
using MELVATIA.Infrastructure.Dtos;
using MELVATIA.Infrastructure.Dtos.ChangeLog;
using MELVATIA.Infrastructure.Dtos.ChangeOrders;
using MELVATIA.Infrastructure.Dtos.CompositeRates;
using MELVATIA.Infrastructure.Dtos.Contacts;
using MELVATIA.Infrastructure.Dtos.Contracts;
using MELVATIA.Infrastructure.Dtos.ElraNix.Proposals;
using MELVATIA.Infrastructure.Dtos.Gateway;
using MELVATIA.Infrastructure.Dtos.Gateway.ChangeLogs;
using MELVATIA.Infrastructure.Dtos.Gateway.SELLEMEX;
using MELVATIA.Infrastructure.Dtos.Projects;
using MELVATIA.Infrastructure.Dtos.Reports;
using MELVATIA.Infrastructure.Dtos.SELLEMEX;
using MELVATIA.Infrastructure.Dtos.Users;
using MELVATIA.Model.Enums;
using MELVATIA.Model.SELLEMEX.Enums;
using MELVATIA.Model.SELLEMEX.SerializedObjects;
using ElraNix = MELVATIA.Infrastructure.Dtos.ElraNix;
using Sellemex = MELVATIA.Infrastructure.Dtos.SELLEMEX;
using Zenvivio = MELVATIA.Infrastructure.Dtos.ZENVIVIO;

namespace MELVATIA.Tests;

public class DtoValidatorTests
{
    // The valid DTO passes; each change gives exactly the listed messages (joined by " | ").
    private static void Check<T>(IValidator<T> validator, Func<T> valid, params (Action<T> change, string messages)[] cases)
    {
        // The base DTO must produce no errors: string.Join over an empty error list yields "", so
        // any error here fails before the cases run.
        Assert.Equal("", Messages(validator, valid()));
        // The case index i is kept so a failure names which tuple in the params list went wrong.
        var wrong = cases.Select((c, i) => { var dto = valid(); c.change(dto); return (i, c.messages, actual: Messages(validator, dto)); })
            .Where(r => r.actual != r.messages).Select(r => $"case {r.i}: expected [{r.messages}] got [{r.actual}]").ToList();
        // Every mismatched case is gathered into one failure message, so a single run reports all
        // wrong cases instead of stopping at the first.
        Assert.True(wrong.Count == 0, string.Join("\n", wrong));
    }

    /// <summary>
    /// Messages keep the validator's own order, including its default messages for rules without a
    /// custom one, such as "'Address Obj Dto' must not be empty.".
    /// </summary>
    private static string Messages<T>(IValidator<T> validator, T dto) => string.Join(" | ", validator.Validate(dto).Errors.Select(e => e.ErrorMessage));

    /// <summary>
    /// A fixed past date keeps date comparisons stable; only the awarded-date rule is tested
    /// against DateTime.Today, since it compares with the current day.
    /// </summary>
    private static readonly DateTime Day = new(2024, 5, 1);
    /// <summary>
    /// Long(200) sits on the length boundary: despite the "&lt; 200" wording, the address base DTO
    /// with a 200-character Address1 passes while 201 characters fail.
    /// </summary>
    private static string Long(int length) => new('a', length);

    /// <summary>
    /// EndDate is 30 days after StartDate, so moving StartDate to Day + 31 puts it one day after
    /// the end and trips both comparison rules.
    /// </summary>
    internal static ContractDto Contract() => new() { AwardedDate = Day, StartDate = Day, EndDate = Day.AddDays(30) };
    internal static ChangeLogDto Log() => new() { CurrentStatus = ChangeLogStatusTypeEnum.Draft, CurrentStatusLookupId = 1, WorkTypeLookupId = 1, Description = "Extra outlets" };
    /// <summary>
    /// Status Requested with no ContractDto is the minimal project that passes; other tests raise
    /// the status to switch on stricter rules.
    /// </summary>
    internal static ProjectSetupDto Setup() => new()
    {
        Name = "Tower", ProjectStatusTypeId = ProjectStatusTypeEnum.Requested, SubsidiaryId = 1, DivisionId = 2,
        AddressObjDto = new AddressObjDto { CountryId = 1 }, CustomerDto = new CustomerDto { Id = 3, Name = "Acme" }
    };
    /// <summary>
    /// Cost code 5 matches the single labor code in the WBS tests' Data, and the three names show
    /// that spaces, hyphens and underscores are accepted.
    /// </summary>
    private static WBSTaskDto Task(int costCode = 5) => new()
    {
        CostCodeLookupId = costCode, InitialBLHB = 10,
        NamesData = new WBSTaskNamesData { TaskNames = [new() { Value = "Level 1" }, new() { Value = "Area-B" }, new() { Value = "Rough_in" }] }
    };

    [Fact]
    public void CustomerDtoValidator_RequiresAShortName()
    {
        // Each invalid name yields exactly one error, which Assert.Single enforces along with the
        // message text.
        var validator = new CustomerDtoValidator();

        Assert.True(validator.Validate(new CustomerDto { Name = "Acme" }).IsValid);
        Assert.Equal("Name is required.", Assert.Single(validator.Validate(new CustomerDto { Name = "" }).Errors).ErrorMessage);
        Assert.Equal("Name must be < 200 characters.", Assert.Single(validator.Validate(new CustomerDto { Name = new string('a', 201) }).Errors).ErrorMessage);
    }

    [Fact]
    public void CostCodeLookupDtoValidator_Rules()
    {
        // A tab counts as whitespace for the Code rule; a null Name is accepted once CostCodeId
        // maps the code, and with CodeType NACS an empty Name or Code gets its own required
        // message instead of the mapping one.
        Check(new CostCodeLookupDtoValidator(), () => new CostCodeLookupDto { Code = "LAB", Name = "Labor" },
            (x => x.Code = "L\tAB", "Code must NOT contain any spaces."),
            (x => x.Name = null, "Name or Cost Code Mapping is required."),
            (x => { x.Name = null; x.CostCodeId = 4; }, ""),
            (x => { x.CodeType = CodeTypeEnum.NACS; x.Name = ""; }, "Name is required."),
            (x => { x.CodeType = CodeTypeEnum.NACS; x.Code = ""; }, "Labor Code is required."));
    }

    [Fact]
    public void WorkTypeLookupDtoValidator_NeedsNameOrMapping()
    {
        // An empty Name is allowed only when WorkTypeId supplies the mapping.
        Check(new WorkTypeLookupDtoValidator(), () => new WorkTypeLookupDto { Name = "Electrical" },
            (x => x.Name = "", "Name or Work Type Mapping is required."),
            (x => { x.Name = ""; x.WorkTypeId = 2; }, ""));
    }

    [Fact]
    public void AddressObjDtoValidator_Rules()
    {
        // Only the length rules and the required CountryId are exercised; the base already holds
        // the largest allowed Address1.
        Check(new AddressObjDtoValidator(), () => new AddressObjDto { CountryId = 1, Address1 = Long(200) },
            (x => x.CountryId = null, "Country Id is required."),
            (x => x.Address1 = Long(201), "Address1 must be < 200 characters."),
            (x => x.Address3 = Long(201), "Address3 must be < 200 characters."),
            (x => x.City = Long(201), "City must be < 200 characters."));
    }

    [Fact]
    public void ContractDtoValidator_Rules()
    {
        // Clearing one date reports its required message and then the cross-date comparison on the
        // other side, since a null date fails the comparison too; StartDate at Day + 31 against
        // EndDate at Day + 30 trips both comparisons.
        Check(new ContractDtoValidator(), Contract,
            (x => x.AwardedDate = null, "Awarded Date is required."),
            (x => x.StartDate = null, "Start Date is required. | End Date must be >= Start Date."),
            (x => x.EndDate = null, "End Date is required. | Start Date must be <= End Date."),
            (x => x.ProjectNumber = Long(201), "Project Number must be < 200 characters."),
            (x => x.StartDate = Day.AddDays(31), "Start Date must be <= End Date. | End Date must be >= Start Date."),
            (x => x.AwardedDate = DateTime.Today.AddDays(1), "Awarded date must be today or in the past"));
    }

    [Fact]
    public void ProjectSetupDtoValidator_Rules()
    {
        // An empty ContractDto passes while the status is Requested, but with status Awarded the
        // contract's date rules apply: StartDate without EndDate gives the required message and
        // the start comparison.
        Check(new ProjectSetupDtoValidator(), Setup,
            (x => x.Name = "", "Name is required."),
            (x => x.Name = Long(201), "Name must be < 200 characters."),
            (x => x.Description = Long(2001), "Description must be < 2000 characters."),
            (x => x.ProjectStatusTypeId = 0, "Project Status Type Id is required."),
            (x => x.AddressObjDto = null, "'Address Obj Dto' must not be empty."),
            (x => x.CustomerDto = null, "Customer Dto is required."),
            (x => x.ContractDto = new ContractDto(), ""),
            (x => { x.ProjectStatusTypeId = ProjectStatusTypeEnum.Awarded; x.ContractDto = new ContractDto { AwardedDate = Day, StartDate = Day }; }, "End Date is required. | Start Date must be <= End Date."),
            (x => x.SubsidiaryId = 0, "Subsidiary Id is required."),
            (x => x.DivisionId = 0, "Division Id is required."));
    }

    /// <summary>
    /// The base passes with empty team lists and an empty ElraNix project because Setup's status is
    /// Requested. Bidding then demands ElraNix expected dates plus a lead project manager and lead
    /// estimator, while Awarded with a contract demands a lead project manager and a contract
    /// project number but no estimator. Child messages carry the property path as a prefix. A
    /// SELLEMEX first update on Day + 31 falls after the contract end on Day + 30 and is reported
    /// from both sides.
    /// </summary>
    [Fact]
    public void ProjectSetupDataDtoValidator_Rules()
    {
        // The team's required leads are checked here.
        Check(new ProjectSetupDataDtoValidator(), () => new ProjectSetupDataDto
        {
            ProjectSetupDto = Setup(), ProjectTeamDto = new ProjectTeamDto { ProjectManagers = [], Estimators = [], ProjectCoordinators = [] }, ElraNixProjectDto = new ElraNix.ProjectDto(),
            ZENVIVIOProjectDto = new Zenvivio.ProjectDto(), SELLEMEXProjectDto = new Sellemex.ProjectDto { Data = new ProjectData() }
        },
            (x => { x.ElraNixProjectDto.ExpectedStartDate = Day.AddDays(1); x.ElraNixProjectDto.ExpectedEndDate = Day; },
                "Expected Start Date must be <= Expected End Date. | Expected End Date must be >= Expected Start Date."),
            (x => x.ProjectSetupDto.ProjectStatusTypeId = ProjectStatusTypeEnum.Bidding,
                "Elra Nix Project Dto Expected End Date is required. | Elra Nix Project Dto Expected Start Date is required. | Project Team Dto Lead Project Manager is required. | Project Team Dto Lead Estimator is required."),
            (x => { x.ProjectSetupDto.ProjectStatusTypeId = ProjectStatusTypeEnum.Awarded; x.ProjectSetupDto.ContractDto = Contract(); },
                "Project Team Dto Lead Project Manager is required. | Project Setup Dto Contract Dto Project Number is required."),
            (x => { x.ProjectSetupDto.ContractDto = Contract(); x.SELLEMEXProjectDto = new Sellemex.ProjectDto { UseSELLEMEX = true, FirstUpdateDate = Day.AddDays(31), Data = new ProjectData { GracePeriod = 1, UpdateCycle = [new() { Value = true }] } }; },
                "SELLEMEX First Update Date must be less than the project end date. | Project end date must be greater than the SELLEMEX First Update Date."),
            (x => x.ZENVIVIOProjectDto = null, "'ZENVIVIO Project Dto' must not be empty."),
            (x => x.SELLEMEXProjectDto = null, "'SELLEMEX Project Dto' must not be empty."));
    }

    [Fact]
    public void SellemexProjectDtoValidator_Rules()
    {
        // UseSELLEMEX = false switches every rule off, even with the other fields set; a
        // GracePeriod of 0 fails both the required and the greater-than-zero rule, and the update
        // cycle needs at least one day whose Value is true.
        Check(new Sellemex.ProjectDtoValidator(), () => new Sellemex.ProjectDto { UseSELLEMEX = true, FirstUpdateDate = Day, Data = new ProjectData { GracePeriod = 2, UpdateCycle = [new() { Value = false }, new() { Value = true }] } },
            (x => x.UseSELLEMEX = false, ""),
            (x => x.FirstUpdateDate = null, "First Update Date is required."),
            (x => x.Data.GracePeriod = 0, "Data Grace Period is required. | Data Grace Period must be greater than 0"),
            (x => x.Data.UpdateCycle[1].Value = false, "Must have at least one day selected."));
    }

    [Fact]
    public void ChangeLogDtoValidator_Rules()
    {
        // Removed = true skips the rules. Clearing work type, description, status and status
        // lookup all together also passes, although clearing any one of them alone fails. Proposed
        // status requires the four estimate and price fields, and ContractApproved with those
        // filled in still requires a selected change order.
        Check(new ChangeLogDtoValidator(), Log,
            (x => { x.Description = ""; x.Removed = true; }, ""),
            (x => { x.WorkTypeLookupId = 0; x.Description = null; x.CurrentStatus = ChangeLogStatusTypeEnum.None; x.CurrentStatusLookupId = 0; }, ""),
            (x => x.CurrentStatus = ChangeLogStatusTypeEnum.None, "Current Status is required."),
            (x => x.CurrentStatusLookupId = 0, "Current Status Lookup Id is required."),
            (x => x.WorkTypeLookupId = 0, "Work Type Lookup Id is required."),
            (x => x.Description = "", "Description is required."),
            (x => x.Description = Long(2001), "Description must be < 2000 characters."),
            (x => x.NewNote = Long(2001), "New Note must be < 2000 characters."),
            (x => x.UseProposalData = true, "Selected Proposals is required."),
            (x => x.CurrentStatus = ChangeLogStatusTypeEnum.Proposed,
                "Estimated Cost is required. | Estimated Labor Cost is required. | Estimated Labor Hours is required. | Submitted Price is required."),
            (x => { x.CurrentStatus = ChangeLogStatusTypeEnum.ContractApproved; x.EstimatedCost = x.EstimatedLaborCost = x.EstimatedLaborHours = x.SubmittedPrice = 1; },
                "Selected Change Order is required."));
    }

    [Fact]
    public void ChangeLogStatusTypeLookupDtoValidator_RequiresAMapping()
    {
        // A lookup mapped to status None is rejected even though it has a Name.
        Check(new ChangeLogStatusTypeLookupDtoValidator(), () => new ChangeLogStatusTypeLookupDto { Name = "Won", ChangeLogStatusTypeId = ChangeLogStatusTypeEnum.Approved },
            (x => x.ChangeLogStatusTypeId = ChangeLogStatusTypeEnum.None, "Change Order Status Mapping is required."));
    }

    [Fact]
    public void CompositeRateDtoValidator_Rules()
    {
        // Labor costs and hours must be given together: setting only one reports the other as
        // required.
        Check(new CompositeRateDtoValidator(), () => new CompositeRateDto { CompositeRate = 55, ImplementationDate = Day },
            (x => x.CompositeRate = null, "Composite Rate is required."),
            (x => x.ImplementationDate = null, "Implementation Date is required."),
            (x => x.LaborCosts = 100, "Labor Hours is required."),
            (x => x.LaborHours = 2, "Labor Costs is required."));
    }

    [Fact]
    public void WBSDtoValidator_Rules()
    {
        // Each task whose cost code is not in Data.CostCodeLookupIds gives one labor-code message,
        // so emptying the list fails both tasks and adds the at-least-one rule; a deleted task is
        // not checked, and a null list also adds the default not-empty message.
        Check(new WBSDtoValidator(), () => new WBSDto { Data = new WBSData { CostCodeLookupIds = [new() { Value = 5 }] }, WBSTasks = [Task(), Task()] },
            (x => x.WBSTasks[1].CostCodeLookupId = 7, WBSDtoValidator.LABOR_CODE_MESSAGE),
            (x => { x.WBSTasks[1].CostCodeLookupId = 7; x.WBSTasks[1].IsDeleted = true; }, ""),
            (x => x.Data.CostCodeLookupIds.Clear(), $"{WBSDtoValidator.LABOR_CODE_MESSAGE} | {WBSDtoValidator.LABOR_CODE_MESSAGE} | At least one labor code must be selected."),
            (x => x.WBSTasks[0].InitialBLHB = -1, "BLHB must be between 0 and 99,999"),
            (x => x.Data.CostCodeLookupIds = null, $"{WBSDtoValidator.LABOR_CODE_MESSAGE} | {WBSDtoValidator.LABOR_CODE_MESSAGE} | 'Data Cost Code Lookup Ids' must not be empty. | At least one labor code must be selected."));
    }

    [Fact]
    public void WBSTaskDtoValidator_AndTaskNameValidator_Rules()
    {
        // A deleted task skips every rule. A null InitialBLHB fails both the required and the
        // range rule, and fewer than three names, a blank first level or a '/' in a name each give
        // their own message.
        Check(new WBSTaskDtoValidator(), () => Task(),
            (x => { x.IsDeleted = true; x.CostCodeLookupId = 0; x.InitialBLHB = null; }, ""),
            (x => x.InitialBLHB = null, "BLHB is required | BLHB must be between 0 and 99,999"),
            (x => x.NamesData.TaskNames.RemoveAt(2), "There must be at least 3 levels of names."),
            (x => x.NamesData.TaskNames[0].Value = " ", "Level 1 description is required."),
            (x => x.NamesData.TaskNames[2].Value = "Rough/in", "This contains invalid characters(s)."),
            (x => x.CostCodeLookupId = 0, "Labor Code must be selected."),
            (x => x.NamesData = null, "'Names Data' must not be empty."));
    }

    [Fact]
    public void WBSUpdatePeriodDtoValidator_AndSummaryValidators_Rules()
    {
        // The base holds out-of-range entries, 150 percent and -1 hours, yet passes because
        // neither IsPercentComplete nor IsAccountingHours is set.
        const string range = "Value must be between 0 and 100.", negative = "Value must not be negative.", required = "Required: Enter a current value or Transfer Previous Values.";
        // Submitted status with both flags off passes. With a flag on, the entry's range or sign
        // is checked, and once Submitted a null entry needs a value or a transfer; 0 hours passes.
        Check(new WBSUpdatePeriodDtoValidator(), () => new WBSUpdatePeriodDto { Tasks = [new() { CurrentObservedPercentCompleteEntryFilter = 150 }], LaborCodes = [new() { AccountingHoursEntry = -1 }] },
            (x => x.PercentCompleteStatus = x.AccountingHoursStatus = WBSStatusEnum.Submitted, ""),
            (x => x.IsPercentComplete = true, range),
            (x => { x.IsPercentComplete = true; x.Tasks[0].CurrentObservedPercentCompleteEntryFilter = 100; }, ""),
            (x => { x.IsPercentComplete = true; x.PercentCompleteStatus = WBSStatusEnum.Submitted; x.Tasks[0].CurrentObservedPercentCompleteEntryFilter = null; }, required),
            (x => x.IsAccountingHours = true, negative),
            (x => { x.IsAccountingHours = true; x.AccountingHoursStatus = WBSStatusEnum.Submitted; x.LaborCodes[0].AccountingHoursEntry = 0; x.LaborCodes[0].AccountingHours = 0; }, ""),
            (x => { x.IsAccountingHours = true; x.AccountingHoursStatus = WBSStatusEnum.Submitted; x.LaborCodes[0].AccountingHoursEntry = null; }, required));
    }

    [Fact]
    public void WBSChangeAndPageValidators_Rules()
    {
        // Both the change name and its change order are required.
        Check(new WBSChangeDtoValidator(), () => new WBSChangeDto { Name = "CO 1", ChangeOrderId = 1 },
            (x => x.Name = "", "Name is required."),
            (x => x.ChangeOrderId = null, "Change Order Id is required."));

        // The split moves task 9's BLHB of 10 into the tasks whose parent is 9: tasks 0 and 1 hold
        // 4 + 6 = 10 and pass, while task 2 has no parent and its 7 is not counted. Setting task 1
        // to 5 gives 9, which no longer matches.
        Check(new WBSPageDtoValidator(), () =>
        {
            var split = new WBSDataChange { ChangeType = WBSDataChangeTypeEnum.SplitFrom, From = new() { WBSTaskId = 9, BLHB = 10 } };
            var tasks = new List<WBSTaskDto> { Task(), Task(), Task() };
            tasks[0].EditingWSBParentTaskId = tasks[1].EditingWSBParentTaskId = 9;
            tasks[0].BLHB = 4; tasks[1].BLHB = 6; tasks[2].BLHB = 7;
            return new WBSPageDto
            {
                ChangeDto = new WBSChangeDto { Name = "Split", ChangeOrderId = 1, Data = new WBSChangeData { Changes = [split] } },
                Dto = new WBSDto { Data = new WBSData { CostCodeLookupIds = [new() { Value = 5 }] }, WBSTasks = tasks }
            };
        },
            (x => x.Dto.WBSTasks[1].BLHB = 5, "Split tasks BLHB must add up to task being split."));
    }

    [Fact]
    public void SubsidiaryPageDtoValidator_Rules()
    {
        // Id 0 marks a new subsidiary, for which DivisionDto is required; with Id 4 a null
        // division passes. A 20-character code is allowed and 21 fails, mirroring the 200 and 201
        // name boundary.
        Check(new SubsidiaryPageDtoValidator(), () => new SubsidiaryPageDto { SubsidiaryDto = new SubsidiaryDto { Id = 0, Name = "North", SubsidiaryCode = Long(20) }, DivisionDto = new DivisionDto { Name = "Main" } },
            (x => x.SubsidiaryDto.Name = "", "Subsidiary Dto Name is required."),
            (x => x.SubsidiaryDto.Name = Long(201), "Subsidiary Dto Name must be < 200 characters."),
            (x => x.SubsidiaryDto.SubsidiaryCode = Long(21), "Subsidiary Dto Subsidiary Code must be < 20 characters."),
            (x => { x.SubsidiaryDto.Id = 4; x.DivisionDto = null; }, ""),
            (x => x.SubsidiaryDto = null, "'Subsidiary Dto' must not be empty."),
            (x => x.DivisionDto = null, "'Division Dto' must not be empty."),
            (x => x.DivisionDto.Name = "", "Division Dto Name is required."),
            (x => x.DivisionDto.Name = Long(201), "Division Dto Name must be < 200 characters."),
            (x => x.DivisionDto.DivisionCode = Long(21), "Division Dto Division Code must be < 20 characters."));
    }

    [Fact]
    public void ProposalValidators_Rules()
    {
        // The new version's total differs from the current one, which is what makes RevisionName
        // and ChangesReviewed required; with equal totals both may be left empty.
        static ProposalDto Proposal() => new()
        {
            StatusTypeId = ProjectStatusTypeEnum.Bidding, CurrentVersion = new() { TotalValue = 10 }, NewVersion = new() { TotalValue = 12 },
            BidDueDate = Day, RevisionName = "R2", ChangesReviewed = true
        };
        // A Bidding proposal needs a bid due date, an Awarded one does not, and a blank revision
        // name counts as missing.
        Check(new ProposalDtoValidator(), Proposal,
            (x => { x.NewVersion.TotalValue = 10; x.RevisionName = null; x.ChangesReviewed = false; }, ""),
            (x => { x.StatusTypeId = ProjectStatusTypeEnum.Awarded; x.BidDueDate = null; }, ""),
            (x => x.BidDueDate = null, "Bid Due Date is required."),
            (x => x.RevisionName = "", "Revision Name is required."),
            (x => x.ChangesReviewed = false, "You must review and approve the changes before proceeding."));
        // The list validator applies the proposal rules to every item, so a fault in the second
        // proposal is reported.
        Check(new ProposalListDtoValidator(), () => new ProposalListDto { ProposalDtos = [Proposal(), Proposal()] },
            (x => x.ProposalDtos[1].ChangesReviewed = false, "You must review and approve the changes before proceeding."));
        Check(new ProposalVersionChangeDtoValidator(), () => new ProposalVersionChangeDto { BidDueDate = Day, RevisionName = "R3" },
            (x => x.BidDueDate = null, "Bid Due Date is required."),
            (x => x.RevisionName = " ", "Revision Name is required."));
    }

    [Fact]
    public void BiddingDtoValidator_Rules()
    {
        // Child change log errors appear without a property prefix. Bidding status needs a bid due
        // date, and Contracted applies the contract rules, so the missing StartDate gives its
        // required and comparison messages.
        Check(new BiddingDtoValidator(), () => new BiddingDto { ProjectChangeLogsDto = new ProjectChangeLogsDto { ChangeLogs = [Log()] }, CustomerDto = new CustomerDto { Name = "Acme" }, StatusTypeId = ProjectStatusTypeEnum.Requested },
            (x => x.ProjectChangeLogsDto = null, "'Project Change Logs Dto' must not be empty."),
            (x => x.ProjectChangeLogsDto.ChangeLogs[0].Description = "", "Description is required."),
            (x => x.CustomerDto = null, "'Customer Dto' must not be empty."),
            (x => x.StatusTypeId = ProjectStatusTypeEnum.Bidding, "Bid Due Date is required."),
            (x => { x.StatusTypeId = ProjectStatusTypeEnum.Contracted; x.BidDueDate = Day; x.ContractDto = new ContractDto { AwardedDate = Day, EndDate = Day }; }, "Start Date is required. | End Date must be >= Start Date."));
    }

    [Fact]
    public void ContractReviewPageDtoValidator_Rules()
    {
        // The page checks its change logs' rules, the agreement box and the presence of the
        // ZENVIVIO project.
        Check(new ContractReviewPageDto.ContractReviewPageDtoValidator(), () => new ContractReviewPageDto { ProjectChangeLogsDto = new ProjectChangeLogsDto { ChangeLogs = [Log()] }, ReviewAndAgree = true, ZENVIVIOProjectDto = new Zenvivio.ProjectDto() },
            (x => x.ProjectChangeLogsDto.ChangeLogs[0].WorkTypeLookupId = 0, "Work Type Lookup Id is required."),
            (x => x.ReviewAndAgree = false, "You must review and agree the changes before proceeding."),
            (x => x.ZENVIVIOProjectDto = null, "'ZENVIVIO Project Dto' must not be empty."));
    }

    [Fact]
    public void BurnDownReportFiltersDtoValidator_Rules()
    {
        // An open-ended range without EndDate passes, while a start after the end is reported from
        // both sides.
        Check(new BurnDownReportFiltersDtoValidator(), () => new BurnDownReportFiltersDto { StartDate = Day, EndDate = Day },
            (x => x.EndDate = null, ""),
            (x => x.StartDate = Day.AddDays(1), "Start Date must be <= End Date. | End Date must be >= Start Date."));
    }
}
