/*
 * Lists three notification types, numbered 1 to 3, whose Display names label them in the UI.
 */
using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Model.Enums;

/// <summary>
/// Notification types.
/// </summary>
public enum NotificationTypeEnum
{
    [Display(Name = "Project E-mails")]
    ProjectEmail = 1,

    [Display(Name = "Project Team Changes")]
    ProjectTeamChange = 2,

    [Display(Name = "Action Flags")]
    ActionFlags = 3,
}
