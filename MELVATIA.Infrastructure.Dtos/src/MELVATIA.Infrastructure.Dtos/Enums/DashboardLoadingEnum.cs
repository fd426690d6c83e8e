namespace MELVATIA.Infrastructure.Dtos.Enums;

/// <summary>
/// The parts of the dashboard page to reload.
/// </summary>
[Flags]
public enum DashboardLoadingEnum
{
    /// <summary>
    /// The projects list.
    /// </summary>
    Projects = 1,

    /// <summary>
    /// The dashboard report (totals and counts).
    /// </summary>
    Report = 2
}
