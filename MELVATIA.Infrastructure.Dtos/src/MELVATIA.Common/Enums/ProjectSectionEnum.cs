using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Common.Enums;

/// <summary>
/// Sections of the project setup page; the display name is the section's address part (/project/{id}/setup/{name}) and its card title.
/// </summary>
public enum ProjectSectionEnum
{
    [Display(Name = "Project Setup")]
    ProjectSetup = 1,

    [Display(Name = "Project Information")]
    ProjectInformation = 2,

    [Display(Name = "Type Of Work")]
    TypeOfWork = 3,

    [Display(Name = "Location")]
    Location = 4,

    [Display(Name = "Project Team")]
    ProjectTeam = 5,

    [Display(Name = "Contract Information")]
    ContractInformation = 6,

    [Display(Name = "Graphing Configuration")]
    GraphingConfiguration = 7,

    [Display(Name = "SELLEMEX")]
    SELLEMEX = 8,

    [Display(Name = "ZENVIVIO")]
    ZENVIVIO = 9,

    /// <summary>
    /// Contract and Team are aliases that share the values 6 and 5; turning such a value back into
    /// a name may give either member's name.
    /// </summary>
    [Display(Name = "Contract Information")]
    Contract = ContractInformation,

    [Display(Name = "Project Team")]
    Team = ProjectTeam
}
