namespace MELVATIA.Infrastructure.Dtos.Reports;

/// <summary>
/// Burn down report.
/// </summary>
public class BurnDownReportDto
{
}
