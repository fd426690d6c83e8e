using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Infrastructure.Dtos.Enums;

/// <summary>
/// Action flag types.
/// </summary>
public enum ActionFlagType
{
    /// <summary>
    /// All action flag reports.
    /// </summary>
    [Display(Name = "All", Description = "ActionFlags")]
    All = 1,

    /// <summary>
    /// Airline claims report.
    /// </summary>
    [Display(Name = "Airline Claims", Description = "AirlineClaims")]
    AirlineClaims = 2,

    /// <summary>
    /// CBAs report.
    /// </summary>
    [Display(Name = "CBAs", Description = "CBAs")]
    CBAs = 3,

    /// <summary>
    /// Contracts report.
    /// </summary>
    [Display(Name = "Contracts", Description = "Contracts")]
    Contracts = 4,

    /// <summary>
    /// Self ops report.
    /// </summary>
    [Display(Name = "Self Ops", Description = "SelfOps")]
    SelfOps = 5
}
