using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Model.Enums;

/// <summary>
/// Job types.
/// </summary>
public enum JobTypeEnum
{
    /// <summary>
    /// Lead estimator.
    /// </summary>
    [Display(Name = "Lead Estimator")]
    LeadEstimator = 1,

    /// <summary>
    /// Lead project manager.
    /// </summary>
    [Display(Name = "Lead Project Manager")]
    LeadProjectManager = 2,

    /// <summary>
    /// Project manager.
    /// </summary>
    [Display(Name = "Project Manager")]
    ProjectManager = 3,

    /// <summary>
    /// Estimator.
    /// </summary>
    [Display(Name = "Estimator")]
    Estimator = 4,

    /// <summary>
    /// Project coordinator.
    /// </summary>
    [Display(Name = "Project Coordinator")]
    ProjectCoordinator = 5,

    /// <summary>
    /// Field leader.
    /// </summary>
    [Display(Name = "Field Leader")]
    FieldLeader = 6
}
