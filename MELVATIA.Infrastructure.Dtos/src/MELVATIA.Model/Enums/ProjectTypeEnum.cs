using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Model.Enums;

/// <summary>
/// Types of work a project holds.
/// </summary>
public enum ProjectTypeEnum
{
    /// <summary>
    /// Values start at 1, so 0 has no Display name or member.
    /// </summary>
    [Display(Name = "New Construction")]
    NewConstruction = 1,

    [Display(Name = "Renovation")]
    Renovation = 2
}
