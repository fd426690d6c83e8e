using MELVATIA.Common.Enums;
using MELVATIA.Infrastructure.Dtos.ProjectActions;
using MELVATIA.Infrastructure.Dtos.Projects;

namespace MELVATIA.Web.Common.BusinessLogic;

/// <summary>
/// The project actions and recommended fields of the project setup sections.
/// </summary>
public static class ProjectActionHelpers
{
    /// <summary>
    /// The actions of the given section; for the whole project setup, the actions of any section.
    /// </summary>
    public static List<ProjectActionDto> FilterProjectActionsByProjectSection(ProjectSectionEnum section, List<ProjectActionDto> projectActions) =>
        projectActions?.Where(a => section == ProjectSectionEnum.ProjectSetup ? a.ProjectSection != null : a.ProjectSection == section).ToList() ?? [];

    /// <summary>
    /// Whether the recommended fields of the section are filled in; null for a section without recommended fields.
    /// </summary>
    public static bool? AreRecommendedFieldsComplete(ProjectSetupDto setup, ProjectTeamDto team, ProjectSectionEnum section) => section switch
    {
        ProjectSectionEnum.ProjectInformation => !string.IsNullOrWhiteSpace(setup.Name) && !string.IsNullOrWhiteSpace(setup.Description)
            && setup.CustomerDto != null && setup.SubsidiaryId > 0 && setup.DivisionId > 0,
        ProjectSectionEnum.TypeOfWork => setup.Data?.ProjectTypes?.Any(t => t.IsChecked && t.Value > 0) == true,
        ProjectSectionEnum.Location => setup.AddressObjDto is { } a && !string.IsNullOrWhiteSpace(a.Address1) && !string.IsNullOrWhiteSpace(a.City)
            && a.GoverningDistrictId > 0 && a.CountryId > 0 && !string.IsNullOrWhiteSpace(a.PostalCode),
        ProjectSectionEnum.ProjectTeam => team?.LeadProjectManager != null && team.LeadEstimator != null,
        ProjectSectionEnum.ContractInformation => setup.ContractDto is { } c && !string.IsNullOrWhiteSpace(c.ProjectNumber) && c.ContractTypeId > 0
            && c.AwardedDate.HasValue && c.StartDate.HasValue && c.EndDate.HasValue,
        _ => null,
    };
}
