using System.ComponentModel.DataAnnotations;
using System.Reflection;
using MELVATIA.Infrastructure.Dtos;
using MELVATIA.Infrastructure.Dtos.ChangeLog;
using MELVATIA.Infrastructure.Dtos.Contacts;
using MELVATIA.Infrastructure.Dtos.Projects;
using MELVATIA.Infrastructure.Dtos.SELLEMEX;
using MELVATIA.Model.SerializedObjects;
using ElraNixProjectDto = MELVATIA.Infrastructure.Dtos.ElraNix.ProjectDto;

namespace MELVATIA.Web.Common;

/// <summary>
/// The properties of the DTOs that the pages label and edit, and their label texts.
/// </summary>
public static class PropertyReflections
{
    /// <summary>The properties of AuditFieldsDto.</summary>
    public static readonly List<PropertyInfo> AuditFieldsDtoProperties = Properties<AuditFieldsDto>();
    /// <summary>The properties of ChangeLogStatusTypeLookupDto.</summary>
    public static readonly List<PropertyInfo> ChangeLogStatusTypeDtoProperties = Properties<ChangeLogStatusTypeLookupDto>();
    /// <summary>The properties of CostCodeLookupDto.</summary>
    public static readonly List<PropertyInfo> CostCodeDtoProperties = Properties<CostCodeLookupDto>();
    /// <summary>The properties of CustomerDto.</summary>
    public static readonly List<PropertyInfo> CustomerDtoProperties = Properties<CustomerDto>();
    /// <summary>The properties of DivisionDto.</summary>
    public static readonly List<PropertyInfo> DivisionDtoProperties = Properties<DivisionDto>();
    /// <summary>The properties of ProjectDashboardDto.</summary>
    public static readonly List<PropertyInfo> ProjectDashboardDtoProperties = Properties<ProjectDashboardDto>();
    /// <summary>The properties of SubsidiaryDto.</summary>
    public static readonly List<PropertyInfo> SubsidiaryDtoProperties = Properties<SubsidiaryDto>();
    /// <summary>The properties of WorkTypeLookupDto.</summary>
    public static readonly List<PropertyInfo> WorkTypeDtoProperties = Properties<WorkTypeLookupDto>();

    /// <summary>The named property of ChangeLogStatusTypeLookupDto.</summary>
    public static PropertyInfo GetChangeLogStatusTypeDtoProperty(string name) => typeof(ChangeLogStatusTypeLookupDto).GetProperty(name);
    /// <summary>The named property of ChartSettingsDto.</summary>
    public static PropertyInfo GetChartSettingsDtoProperty(string name) => typeof(ChartSettingsDto).GetProperty(name);
    /// <summary>The named property of CompanyDto.</summary>
    public static PropertyInfo GetCompanyDtoProperty(string name) => typeof(CompanyDto).GetProperty(name);
    /// <summary>The named property of CostCodeLookupDto.</summary>
    public static PropertyInfo GetCostCodeDtoProperty(string name) => typeof(CostCodeLookupDto).GetProperty(name);
    /// <summary>The named property of CustomerDto.</summary>
    public static PropertyInfo GetCustomerDtoProperty(string name) => typeof(CustomerDto).GetProperty(name);
    /// <summary>The named property of DivisionDto.</summary>
    public static PropertyInfo GetDivisionDtoProperty(string name) => typeof(DivisionDto).GetProperty(name);
    /// <summary>The named property of ElraNixProjectDto.</summary>
    public static PropertyInfo GetElranixProjectDtoProperty(string name) => typeof(ElraNixProjectDto).GetProperty(name);
    /// <summary>The named property of PersonDto.</summary>
    public static PropertyInfo GetPersonDtoProperty(string name) => typeof(PersonDto).GetProperty(name);
    /// <summary>The named property of ProjectTypeData.</summary>
    public static PropertyInfo GetprojectTypeDataProperty(string name) => typeof(ProjectTypeData).GetProperty(name);
    /// <summary>The named property of ProjectSetupDto.</summary>
    public static PropertyInfo GetProjectSetupDtoProperty(string name) => typeof(ProjectSetupDto).GetProperty(name);
    /// <summary>The named property of SELLEMEXDetailsDto.</summary>
    public static PropertyInfo GetSELLEMEXProjectConnectionProperty(string name) => typeof(SELLEMEXDetailsDto).GetProperty(name);
    /// <summary>The named property of SubsidiaryDto.</summary>
    public static PropertyInfo GetSubsidiaryDtoProperty(string name) => typeof(SubsidiaryDto).GetProperty(name);
    /// <summary>The named property of WorkTypeLookupDto.</summary>
    public static PropertyInfo GetWorkTypeDtoProperty(string name) => typeof(WorkTypeLookupDto).GetProperty(name);

    /// <summary>
    /// The property's <see cref="DisplayAttribute"/> name, else its name; empty for no property.
    /// </summary>
    public static string GetLabelName(this PropertyInfo property) =>
        property is null ? "" : property.GetCustomAttribute<DisplayAttribute>()?.GetName() ?? property.Name;

    /// <summary>
    /// Whether the property carries a <see cref="RequiredAttribute"/>.
    /// </summary>
    public static bool IsRequired(this PropertyInfo property) => property?.GetCustomAttribute<RequiredAttribute>() is not null;

    /// <summary>
    /// The label of the named property among <paramref name="properties"/> (the name itself when it is not there),
    /// with " *" when <paramref name="markRequired"/> and the property is required.
    /// </summary>
    public static string GetLabelName(this IEnumerable<PropertyInfo> properties, string propertyName, bool markRequired = false)
    {
        // Names match ordinally and case-sensitively, and the first match wins. A null sequence
        // makes FirstOrDefault throw ArgumentNullException.
        var property = properties.FirstOrDefault(p => p.Name == propertyName);
        // An unknown name is shown as given, so "Foo" gives "Foo". A found property gives its
        // DisplayAttribute Name, else its property name, because GetName is null when no Name is
        // set.
        var label = property is null ? propertyName : property.GetLabelName();
        // IsRequired is an extension that accepts null, so an unknown name never gets the mark. A
        // [Required] property labelled "Project Name" gives "Project Name *" with markRequired and
        // "Project Name" without it.
        return markRequired && property.IsRequired() ? label + " *" : label;
    }

    /// <summary>
    /// GetProperties returns public instance and static properties, inherited ones included, in no
    /// guaranteed order. The static lists above are built once, when the class is first used. The
    /// getters above use GetProperty, which gives null for an unknown name (GetLabelName then gives
    /// "") and throws AmbiguousMatchException when a derived DTO hides a property with new.
    /// </summary>
    private static List<PropertyInfo> Properties<T>() => typeof(T).GetProperties().ToList();
}
