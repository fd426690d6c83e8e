using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Common.Enums;

/// <summary>
/// Kinds of tracked entity change.
/// </summary>
public enum EntityChangeTrackerTypeEnum
{
    /// <summary>
    /// Numbered from 1, so the default 0 matches no kind.
    /// </summary>
    [Display(Name = "Added")]
    Added = 1,

    [Display(Name = "Modified")]
    Modified = 2,

    [Display(Name = "Deleted")]
    Deleted = 3
}
