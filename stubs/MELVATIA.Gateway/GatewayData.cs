// Stand-in for the MELVATIA backend gateway, which cannot be had here.
using MELVATIA.Infrastructure.Dtos;
using MELVATIA.Infrastructure.Dtos.ChangeLog;
using MELVATIA.Infrastructure.Dtos.Contacts;
using MELVATIA.Infrastructure.Dtos.Gateway;
using MELVATIA.Infrastructure.Dtos.Users;

namespace MELVATIA.Gateway;

/// <summary>
/// The gateway stand-in's records, loaded from seed.json and kept in memory. Each page DTO is assembled from them.
/// </summary>
public class GatewayData
{
    public List<CompanyDto> Companies { get; set; } = [];

    public List<SubsidiaryDto> Subsidiaries { get; set; } = [];

    public List<DivisionDto> Divisions { get; set; } = [];

    public List<UserDto> Users { get; set; } = [];

    public List<TitleDto> Titles { get; set; } = [];

    public List<Infrastructure.Dtos.Helpers.SelectOptionDto<Model.Enums.NotificationTypeEnum>> NotificationTypes { get; set; } = [];

    public List<JobTypeDto> JobTypes { get; set; } = [];

    /// <summary>
    /// The roles that the users of the company can be granted.
    /// </summary>
    public GrantableRolesDto Roles { get; set; } = new() { General = [], Permissions = [] };

    /// <summary>
    /// The ids of each user's roles, by user id.
    /// </summary>
    public Dictionary<int, List<int>> UserRoleIds { get; set; } = [];

    /// <summary>
    /// The e-mail addresses that a password reset e-mail was asked for.
    /// </summary>
    public List<string> PasswordResetEmails { get; set; } = [];

    /// <summary>
    /// Contact companies.
    /// </summary>
    public List<CustomerDto> Customers { get; set; } = [];

    /// <summary>
    /// Contact people.
    /// </summary>
    public List<PersonDto> People { get; set; } = [];

    /// <summary>
    /// Cost codes and labor codes (the labor ones have the NACS code type).
    /// </summary>
    public List<CostCodeLookupDto> CostCodes { get; set; } = [];

    /// <summary>
    /// The cost codes that a cost or labor code can be mapped to (CostCodeId and Name).
    /// </summary>
    public List<CostCodeLookupDto> StandardCostCodes { get; set; } = [];

    public List<WorkTypeLookupDto> WorkTypes { get; set; } = [];

    public List<WorkTypeLookupDto> StandardWorkTypes { get; set; } = [];

    public List<ChangeLogStatusTypeLookupDto> ChangeLogStatusTypes { get; set; } = [];

    /// <summary>
    /// Projects, each with its setup, team and module data.
    /// </summary>
    public List<ProjectSetupDataDto> Projects { get; set; } = [];

    public List<ChangeLogDto> ChangeLogs { get; set; } = [];

    public List<Infrastructure.Dtos.ChangeOrders.ChangeOrderDto> ChangeOrders { get; set; } = [];

    public List<ContactCardDto> ContactCards { get; set; } = [];

    public List<CountryDto> Countries { get; set; } = [];

    public List<GoverningDistrictDto> GoverningDistricts { get; set; } = [];

    public List<CountyDto> Counties { get; set; } = [];

    public List<Infrastructure.Dtos.Contracts.ContractTypeDto> ContractTypes { get; set; } = [];

    public List<Infrastructure.Dtos.ElraNix.Proposals.ProposalDto> Proposals { get; set; } = [];

    public List<Infrastructure.Dtos.SELLEMEX.SellemexProjectDto> SellemexProjects { get; set; } = [];

    /// <summary>
    /// Each project's link to a SELLEMEX project (or that it is not in SELLEMEX).
    /// </summary>
    public List<Infrastructure.Dtos.SELLEMEX.SELLEMEXDetailsDto> SellemexConnections { get; set; } = [];

    public List<Infrastructure.Dtos.Outputs.ActionFlagDto> ActionFlags { get; set; } = [];

    /// <summary>
    /// The id of the company whose records these are.
    /// </summary>
    public int CompanyId => Companies.FirstOrDefault()?.Id ?? 0;

    /// <summary>
    /// The project's revised contract amount: the "Total Project Amount (Including CO)" of its change logs' financials, that is the
    /// contract plus the approved change orders.
    /// </summary>
    public decimal? RevisedContractAmount(int projectId) =>
        FinancialsDto.GetPostContractFinancials(ChangeLogs.Where(c => c.ProjectId == projectId).ToList()).FinancialLineItems
            .Single(l => l.LineItemType == Common.Enums.FinancialsLineItemType.TotalProject).TotalValue;

    /// <summary>
    /// The contact types, named by their display names.
    /// </summary>
    public static List<ContactTypeDto> ContactTypes() =>
        Enum.GetValues<Model.Enums.ContactTypeEnum>().Select(t => new ContactTypeDto { Id = t, Name = t.GetDisplayName() }).ToList();

    /// <summary>
    /// The next free id after the given ones.
    /// </summary>
    public static int NextId(IEnumerable<int> ids) => ids.DefaultIfEmpty().Max() + 1;

    /// <summary>
    /// Stamps the audit times and the calling user's name (null when the call has no user), gives a new record its id, and replaces
    /// the stored record of that id (or adds it).
    /// </summary>
    public static void Store<T>(List<T> list, T dto, Func<T, int> getId, Action<T, int> setId, AuditFieldsDto audit, string userName)
    {
        (audit.UpdatedDateTime, audit.UpdatedByName) = (DateTime.UtcNow, userName);
        if (getId(dto) == 0)
        {
            (audit.CreatedDateTime, audit.CreatedByName) = (audit.UpdatedDateTime, userName);
            setId(dto, NextId(list.Select(getId)));
        }
        var index = list.FindIndex(r => getId(r) == getId(dto));
        if (index < 0) list.Add(dto); else list[index] = dto;
    }
}
