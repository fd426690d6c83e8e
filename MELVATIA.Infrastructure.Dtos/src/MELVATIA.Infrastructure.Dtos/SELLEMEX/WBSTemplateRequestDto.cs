/*
 * Carries a project's id, name and number, plus a company name, for a WBS template request.
 */
namespace MELVATIA.Infrastructure.Dtos.SELLEMEX;

public class WBSTemplateRequestDto
{
    public int ProjectId { get; set; }
    public string ProjectName { get; set; }
    public string ProjectNumber { get; set; }
    public string CompanyName { get; set; }
}
