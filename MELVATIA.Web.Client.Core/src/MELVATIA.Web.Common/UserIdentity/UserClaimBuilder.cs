using System.Security.Claims;
using MELVATIA.Common;
using MELVATIA.Common.Enums;
using MELVATIA.Common.SerializedObjects;

namespace MELVATIA.Web.Common.UserIdentity;

/// <summary>
/// The signed-in user as read from the claims of the sign-in service.
/// </summary>
public class UserClaimBuilder
{
    /// <summary>Claim type of the user's id (an int).</summary>
    public const string UserIdClaim = "UserId";
    /// <summary>Claim type of the user's first name.</summary>
    public const string FirstNameClaim = "FirstName";
    /// <summary>Claim type of the user's last name.</summary>
    public const string LastNameClaim = "LastName";
    /// <summary>Claim type of the user's company id (an int).</summary>
    public const string CompanyIdClaim = "CompanyId";
    /// <summary>Claim type of a permission: one claim per <see cref="PolicyCode"/> name the user has.</summary>
    public const string PermissionClaim = "Permission";
    /// <summary>Claim type of the company settings: JSON of <see cref="MELVATIA.Common.SerializedObjects.CompanySettingsData"/> (may be absent).</summary>
    public const string CompanySettingsDataClaim = "CompanySettingsData";

    /// <summary>
    /// Reads the user's claims.
    /// </summary>
    public UserClaimBuilder(ClaimsPrincipal user)
    {
        // A missing or non-numeric claim gives 0 rather than throwing, so 0 stands for no known
        // user. CompanyId below follows the same rule.
        UserId = int.TryParse(user.FindFirst(UserIdClaim)?.Value, out var userId) ? userId : 0;
        FirstName = user.FindFirst(FirstNameClaim)?.Value ?? "";
        LastName = user.FindFirst(LastNameClaim)?.Value ?? "";
        CompanyId = int.TryParse(user.FindFirst(CompanyIdClaim)?.Value, out var companyId) ? companyId : 0;
        // An absent claim, or JSON that deserializes to null, gives default settings, so
        // CompanySettingsData is never null.
        CompanySettingsData = user.FindFirst(CompanySettingsDataClaim)?.Value.DeserializeJson<CompanySettingsData>() ?? new CompanySettingsData();
        // The claim's JSON may carry no Modules, and Modules must not be null before the TryAdd
        // loop.
        CompanySettingsData.Modules ??= new();
        foreach (var module in Enum.GetValues<ModulesEnum>())
        {
            // TryAdd keeps each module sent in the claim and only fills the missing ones, so pages
            // can index Modules by any ModulesEnum value without a KeyNotFoundException.
            CompanySettingsData.Modules.TryAdd(module, new ModuleData());
        }
        // The set's default string comparer is ordinal and case-sensitive, and repeated permission
        // claims collapse into one.
        UserPolicies = new UserPolicies(user.FindAll(PermissionClaim).Select(c => c.Value).ToHashSet());
    }

    /// <summary>The user's id.</summary>
    public int UserId { get; }
    /// <summary>The user's first name.</summary>
    public string FirstName { get; }
    /// <summary>The user's last name.</summary>
    public string LastName { get; }
    /// <summary>The id of the user's company.</summary>
    public int CompanyId { get; }
    /// <summary>The company's settings; every module has an entry (inactive unless the claim says otherwise).</summary>
    public CompanySettingsData CompanySettingsData { get; }
    /// <summary>What the user may do.</summary>
    public UserPolicies UserPolicies { get; }
}

/// <summary>
/// The user's permissions as the pages ask for them: XViewOnly = may view X but not change it.
/// </summary>
public class UserPolicies(IReadOnlySet<string> permissions)
{
    /// <summary>May view the company but not edit it.</summary>
    public bool CompanyViewOnly => ViewOnly(PolicyCode.CompanyView, PolicyCode.CompanyEdit);
    /// <summary>May view contacts but not add, edit or delete them.</summary>
    public bool ContactViewOnly => ViewOnly(PolicyCode.ContactView, PolicyCode.ContactAddEditDelete);
    /// <summary>May view divisions but not add, edit or delete them.</summary>
    public bool DivisionViewOnly => ViewOnly(PolicyCode.DivisionView, PolicyCode.DivisionAddEditDelete);
    /// <summary>May view subsidiaries but not add, edit or delete them.</summary>
    public bool SubsidiaryViewOnly => ViewOnly(PolicyCode.SubsidiaryView, PolicyCode.SubsidiaryAddEditDelete);
    /// <summary>May see the ElraNix dashboard charts.</summary>
    public bool ElraNixDashboardChartsAny => permissions.Contains(PolicyCode.ElraNixDashboardChartsAny);
    /// <summary>May view projects.</summary>
    public bool ProjectView => permissions.Contains(PolicyCode.ProjectView);
    /// <summary>May view all projects, not only the assigned ones.</summary>
    public bool ProjectsAllView => permissions.Contains(PolicyCode.ProjectsAllView);
    /// <summary>May change the ZENVIVIO link of a project.</summary>
    public bool ZENVIVIOAddEditDelete => permissions.Contains(PolicyCode.ZENVIVIOAddEditDelete);

    /// <summary>
    /// This is true only with view and without edit. View plus edit gives false, and edit without
    /// view also gives false, so "not view-only" does not mean "may edit".
    /// </summary>
    private bool ViewOnly(string view, string edit) => permissions.Contains(view) && !permissions.Contains(edit);
}
