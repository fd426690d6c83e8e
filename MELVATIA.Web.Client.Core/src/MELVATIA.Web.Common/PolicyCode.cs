/*
 * Keeps the authorization policy names as string constants whose values equal their names. The All
 * list collects, by reflection, the value of every public static literal field, so ClientServices
 * registers any new constant here as a policy requiring a Permission claim with that value, with
 * no other change. A constant of a type other than string would make the cast in All throw when
 * the class is first used.
 */
using System.Reflection;

namespace MELVATIA.Web.Common;

/// <summary>
/// The authorization policy names that the pages use. The app registers one policy per name, met by a
/// <see cref="UserIdentity.UserClaimBuilder.PermissionClaim"/> claim with that name as its value.
/// </summary>
public static class PolicyCode
{
    /// <summary>
    /// Each value is both the policy name and the exact Permission claim value that meets it, so
    /// changing a value changes which claim the user needs.
    /// </summary>
    public const string ChangeLogStatusTypeAdd = "ChangeLogStatusTypeAdd";
    public const string ChangeLogStatusTypeView = "ChangeLogStatusTypeView";
    public const string CompanyAdd = "CompanyAdd";
    /// <summary>
    /// UserPolicies.CompanyViewOnly is true for a user who has CompanyView but not this one.
    /// </summary>
    public const string CompanyEdit = "CompanyEdit";
    public const string CompanyView = "CompanyView";
    public const string ContactAdd = "ContactAdd";
    public const string ContactAddEditDelete = "ContactAddEditDelete";
    public const string ContactView = "ContactView";
    public const string CostCodeAdd = "CostCodeAdd";
    public const string CostCodeAddEditDelete = "CostCodeAddEditDelete";
    public const string CostCodeView = "CostCodeView";
    public const string DivisionAdd = "DivisionAdd";
    public const string DivisionAddEditDelete = "DivisionAddEditDelete";
    public const string DivisionDelete = "DivisionDelete";
    public const string DivisionView = "DivisionView";
    public const string ElraNixDashboardChartsAll = "ElraNixDashboardChartsAll";
    public const string ElraNixDashboardChartsAny = "ElraNixDashboardChartsAny";
    public const string ElraNixDashboardChartsAssigned = "ElraNixDashboardChartsAssigned";
    public const string LaborCodeAdd = "LaborCodeAdd";
    public const string LaborCodeAddEditDelete = "LaborCodeAddEditDelete";
    public const string LaborCodeView = "LaborCodeView";
    public const string ProjectDelete = "ProjectDelete";
    /// <summary>
    /// ProjectAuthorizationRequirement.ProjectView is defined as this constant, so the project
    /// pages follow any change to it.
    /// </summary>
    public const string ProjectView = "ProjectView";
    public const string ProjectsAllView = "ProjectsAllView";
    public const string ProjectsAssignedView = "ProjectsAssignedView";
    public const string SubsidiaryAdd = "SubsidiaryAdd";
    public const string SubsidiaryAddEditDelete = "SubsidiaryAddEditDelete";
    public const string SubsidiaryDelete = "SubsidiaryDelete";
    public const string SubsidiaryView = "SubsidiaryView";
    public const string SystemAdminsView = "SystemAdminsView";
    public const string UserAdd = "UserAdd";
    public const string UserView = "UserView";
    public const string WorkTypeAdd = "WorkTypeAdd";
    public const string WorkTypeAddEditDelete = "WorkTypeAddEditDelete";
    public const string WorkTypeView = "WorkTypeView";
    public const string ZENVIVIOAddEditDelete = "ZENVIVIOAddEditDelete";
    public const string ZENVIVIOView = "ZENVIVIOView";

    /// <summary>
    /// Every policy name above, for registering the policies.
    /// </summary>
    public static readonly IReadOnlyList<string> All = typeof(PolicyCode)
        .GetFields(BindingFlags.Public | BindingFlags.Static)
        .Where(f => f.IsLiteral)
        .Select(f => (string)f.GetRawConstantValue()!)
        .ToList();
}
