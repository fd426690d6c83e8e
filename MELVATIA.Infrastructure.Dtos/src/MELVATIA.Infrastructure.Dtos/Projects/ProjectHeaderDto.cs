using MELVATIA.Common.Enums;
using MELVATIA.Infrastructure.Dtos.Contacts;
using MELVATIA.Infrastructure.Dtos.ProjectActions;

namespace MELVATIA.Infrastructure.Dtos.Projects;

/// <summary>
/// Project Header Dto
/// </summary>
public class ProjectHeaderDto
{
    /// <summary>
    /// Project Id
    /// </summary>
    public int ProjectId { get; set; }

    /// <summary>
    /// Project #
    /// </summary>
    public string ProjectNumber { get; set; }

    /// <summary>
    /// Name
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Project Status Type Id
    /// </summary>
    public ProjectStatusTypeEnum ProjectStatusTypeId { get; set; }

    /// <summary>
    /// PrimaryProposalNumber
    /// </summary>
    public string PrimaryProposalNumber { get; set; }

    /// <summary>
    /// PrimaryProposalId
    /// </summary>
    public int? PrimaryProposalId { get; set; }

    /// <summary>
    /// Customer
    /// </summary>
    public CustomerDto Customer { get; set; }

    /// <summary>
    /// Start Date
    /// </summary>
    public DateTime? StartDate { get; set; }

    /// <summary>
    /// End Date
    /// </summary>
    public DateTime? EndDate { get; set; }

    /// <summary>
    /// Expected Start Date
    /// </summary>
    public DateTime? ExpectedStartDate { get; set; }

    /// <summary>
    /// Expected End Date
    /// </summary>
    public DateTime? ExpectedEndDate { get; set; }

    /// <summary>
    /// SELLEMEX Project Id
    /// </summary>
    public int? SELLEMEXProjectId { get; set; }

    /// <summary>
    /// Project Actions
    /// </summary>
    public List<ProjectActionDto> ProjectActions { get; set; }

    /// <summary>
    /// Project Recommended Fields Complete
    /// </summary>
    public bool? RecommendedFieldsComplete { get; set; }

    /// <summary>
    /// True only when both actual dates are set; one date alone does not count.
    /// </summary>
    public bool IsUsingProjectDates
    {
        get
        {
            return StartDate.HasValue && EndDate.HasValue;
        }
    }

    /// <summary>
    /// Customer name, then the contact type's display name, joined by " - ". An empty string when
    /// there is no customer.
    /// </summary>
    public string CustomerDisplay
    {
        get
        {
            if (Customer != null)
            {
                return Customer.Name + " - " + Customer.ContactTypeId.GetDisplayName();
            }
            return "";
        }
    }

    /// <summary>
    /// Actual dates win when both are set. Otherwise the expected pair is used, again only if both
    /// are set, else an empty string. Dates use the current culture's short format and drop the
    /// time of day.
    /// </summary>
    public string ProjectDates
    {
        get
        {
            if (IsUsingProjectDates)
            {
                return StartDate.Value.ToShortDateString() + " - " + EndDate.Value.ToShortDateString();
            }
            else if (ExpectedEndDate.HasValue && ExpectedStartDate.HasValue)
            {
                return ExpectedStartDate.Value.ToShortDateString() + " - " + ExpectedEndDate.Value.ToShortDateString();
            }
            return "";
        }
    }

    /// <summary>
    /// How to determine if the Project is assigned or not by a value that needs populated after
    /// getting a project. So likely right after we get the project, we will see if the logged in
    /// user can be associated to any of the project roles (Field Leader, Coordinator, Estimator,
    /// Project Manager).
    /// </summary>
    public bool IsAssigned { get; set; }
}
