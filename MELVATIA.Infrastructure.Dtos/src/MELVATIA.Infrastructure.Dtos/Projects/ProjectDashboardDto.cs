/*
 * Holds one project's dashboard figures: stored date-times, cost and hour totals, status and the
 * active team list. Read-only properties derive date-only values, composite rates, percent
 * complete and per-role name lists from them. The six date-only getters keep their first non-null
 * conversion in private fields and reuse it on later reads. Rates, completion and names are
 * recomputed on every read. The date-only properties carry JsonIgnore, so JSON output keeps only
 * the date-time values.
 */
using MELVATIA.Common.Enums;
using MELVATIA.Infrastructure.Dtos.ProjectActions;
using MELVATIA.Infrastructure.Dtos.Users;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace MELVATIA.Infrastructure.Dtos.Projects;

public class ProjectDashboardDto
{
    /// <summary>
    /// These cache the matching DateOnly properties. Null means either nothing has been converted
    /// yet or the source date-time was null, so the getter tries the conversion again on the next
    /// read.
    /// </summary>
    private DateOnly? expectedStartDate;
    private DateOnly? expectedEndDate;
    private DateOnly? bidDueDate;
    private DateOnly? awardedDate;
    private DateOnly? startDate;
    private DateOnly? endDate;

    [Display(Name = "Name")]
    public string? Name { get; set; }
    [Display(Name = "Proposal #")]
    public string? ProposalNumber { get; set; }
    [Display(Name = "Customer")]
    public string? CustomerName { get; set; }
    [Display(Name = "Expected Start Date/Time")]
    public DateTime? ExpectedStartDateTime { get; set; }
    /// <summary>
    /// This has no initializer, so it is null until a caller assigns a list.
    /// </summary>
    public List<ProjectActionDto> ProjectActions { get; set; }
    [Display(Name = "Exp. Start Date")]
    [JsonIgnore]
    public DateOnly? ExpectedStartDate
    {
        get
        {
            // Once the cache holds a value, ExpectedStartDateTime is no longer read, so later
            // changes to it do not show here.
            if (expectedStartDate == null)
            {
                if (ExpectedStartDateTime.HasValue)
                {
                    // The time of day is dropped: a value at 14:30 on some day becomes just that
                    // calendar day.
                    expectedStartDate = DateOnly.FromDateTime(ExpectedStartDateTime.Value.Date);
                }
            }
            return expectedStartDate;
        }
    }
    [Display(Name = "Expected End Date/Time")]
    public DateTime? ExpectedEndDateTime { get; set; }
    [Display(Name = "Exp. End Date")]
    [JsonIgnore]
    public DateOnly? ExpectedEndDate
    {
        get
        {
            if (expectedEndDate == null)
            {
                if (ExpectedEndDateTime.HasValue)
                {
                    expectedEndDate = DateOnly.FromDateTime(ExpectedEndDateTime.Value.Date);
                }
            }
            return expectedEndDate;
        }
    }
    [Display(Name = "Bid Due Date/Time")]
    public DateTime? BidDueDateTime { get; set; }
    [Display(Name = "Bid Due Date")]
    [JsonIgnore]
    public DateOnly? BidDueDate
    {
        get
        {
            if (bidDueDate == null)
            {
                if (BidDueDateTime.HasValue)
                {
                    bidDueDate = DateOnly.FromDateTime(BidDueDateTime.Value.Date);
                }
            }
            return bidDueDate;
        }
    }
    [Display(Name = "Bid Value")]
    public decimal? BidValue { get; set; }
    [Display(Name = "Est. Labor Hrs")]
    public decimal? EstimatedLaborHours { get; set; }
    [Display(Name = "Est. Labor Cost")]
    public decimal? EstimatedLaborCost { get; set; }
    [Display(Name = "Est. Total Cost")]
    public decimal? EstimatedCost { get; set; }
    [Display(Name = "Labor Cost")]
    public decimal? LaborCost { get; set; }
    [Display(Name = "Labor Hrs")]
    public decimal? LaborHours { get; set; }
    [Display(Name = "Total Cost")]
    public decimal? TotalCost { get; set; }
    [Display(Name = "Status")]
    public ProjectStatusTypeEnum ProjectStatusTypeId { get; set; }
    [Display(Name = "Status")]
    public string? ProjectStatusTypeName { get; set; }
    [Display(Name = "Awarded Date/Time")]
    public DateTime? AwardedDateTime { get; set; }
    [Display(Name = "Awarded Date")]
    [JsonIgnore]
    public DateOnly? AwardedDate
    {
        get
        {
            if (awardedDate == null)
            {
                if (AwardedDateTime.HasValue)
                {
                    awardedDate = DateOnly.FromDateTime(AwardedDateTime.Value.Date);
                }
            }
            return awardedDate;
        }
    }
    [Display(Name = "Start Date/Time")]
    public DateTime? StartDateTime { get; set; }
    [Display(Name = "Start Date")]
    [JsonIgnore]
    public DateOnly? StartDate
    {
        get
        {
            if (startDate == null)
            {
                if (StartDateTime.HasValue)
                {
                    startDate = DateOnly.FromDateTime(StartDateTime.Value.Date);
                }
            }
            return startDate;
        }
    }
    [Display(Name = "End Date/Time")]
    public DateTime? EndDateTime { get; set; }
    [Display(Name = "End Date")]
    [JsonIgnore]
    public DateOnly? EndDate
    {
        get
        {
            if (endDate == null)
            {
                if (EndDateTime.HasValue)
                {
                    endDate = DateOnly.FromDateTime(EndDateTime.Value.Date);
                }
            }
            return endDate;
        }
    }
    [Display(Name = "Contract Value")]
    public decimal? ContractValue { get; set; }
    [Display(Name = "Comp. Rate")]
    public decimal? CompositeRate
    {
        get
        {
            // Labor cost per labor hour. For example, LaborCost 5000 and LaborHours 100 give 50.
            // Null inputs or zero hours return null before the division, which avoids a
            // DivideByZeroException.
            return LaborCost == null || LaborHours == null || LaborHours == 0 ? null : LaborCost / LaborHours;
        }
    }
    [Display(Name = "Est. Comp. Rate")]
    public decimal? EstimatedCompositeRate
    {
        get
        {
            // This is the same per-hour rate as CompositeRate, built from the estimated labor
            // figures.
            return EstimatedLaborCost == null || EstimatedLaborHours == null || EstimatedLaborHours == 0 ? null : EstimatedLaborCost / EstimatedLaborHours;
        }
    }
    [Display(Name = "Current Comp. Rate")]
    public decimal? CurrentCompositeRate
    {
        get
        {
            // This uses the to-date labor totals declared further down, with the same null and
            // zero-hour guards.
            return TotalLaborCostIncurredToDate == null || TotalLaborHoursToDate == null || TotalLaborHoursToDate == 0 ? null : TotalLaborCostIncurredToDate / TotalLaborHoursToDate;
        }
    }
    [Display(Name = "Lead Estimator")]
    public string? LeadEstimatorName
    {
        get
        {
            // If several members hold this role, the first one in list order wins. The result is
            // null when the list is null or has no match.
            return AllActiveTeamMembers?.Where(x => x.TeamRoleJobTypeId == Model.Enums.JobTypeEnum.LeadEstimator).Select(x => x.FullName).FirstOrDefault();
        }
    }
    [Display(Name = "Lead Project Manager")]
    public string? LeadProjectManagerName
    {
        get
        {
            // This follows the same first-match rule as LeadEstimatorName.
            return AllActiveTeamMembers?.Where(x => x.TeamRoleJobTypeId == Model.Enums.JobTypeEnum.LeadProjectManager).Select(x => x.FullName).FirstOrDefault();
        }
    }
    /// <summary>
    /// Every name property reads this list afresh, so assigning a new list changes them right away,
    /// unlike the cached dates.
    /// </summary>
    public List<UserDto>? AllActiveTeamMembers { get; set; }
    public List<string>? AllActiveTeamMemberNames
    {
        get
        {
            // Names keep the list's order and are not sorted, unlike the per-role lists below.
            return AllActiveTeamMembers?.Select(x => x.FullName).ToList();
        }
    }
    [Display(Name = "Project #")]
    public string? ProjectNumber { get; set; }
    [Display(Name = "Total Cost-To-Date")]
    public decimal? TotalCostToDate { get; set; }
    [Display(Name = "Total Hrs-To-Date")]
    public decimal? TotalLaborHoursToDate { get; set; }
    [Display(Name = "Total Labor Cost-To-Date")]
    public decimal? TotalLaborCostIncurredToDate { get; set; }
    public int Id { get; set; }
    [Display(Name = "Project Description")]
    public string? Description { get; set; }
    [Display(Name = "SELLEMEX % Complete")]
    public double? SELLEMEXComplete { get; set; }
    [Display(Name = "% Complete")]
    public double? Completion
    {
        get
        {
            // A stored percentage takes priority over the date-based estimate, even when dates are
            // present.
            if (SELLEMEXComplete != null)
            {
                return SELLEMEXComplete;
            }
            else if (StartDate != null && EndDate != null)
            {
                // Both checks compare the full date-times against today at midnight. A start later
                // today counts as after today and gives 0, and an end earlier today counts as past
                // only if it is before midnight.
                if (StartDateTime.Value > DateTime.Today)
                {
                    return 0.0;
                }
                else if (EndDateTime.Value < DateTime.Today)
                {
                    return 100;
                }
                else
                {
                    // Both ends are counted inclusively through the +1 terms. For example, a start
                    // at midnight three days ago and an end at midnight six days from now give
                    // (3+1)/(9+1)*100 = 40. Times of day other than midnight make the day counts
                    // fractional.
                    return (((DateTime.Today - StartDateTime.Value).TotalDays + 1) / ((EndDateTime.Value - StartDateTime.Value).TotalDays + 1)) * 100.0;
                }
            }
            return null;
        }
    }

    public AuditFieldsDto? AuditFields { get; set; }

    public ProjectStatusTypeEnum? PreviousProjectStatusTypeId { get; set; }

    [Display(Name = "Project Manager(s)")]
    public string ProjectManagerNamesJoined { get { return string.Join(", ", ProjectManagerNames ?? new List<string>()); } }
    [Display(Name = "Estimators(s)")]
    public string EstimatorNamesJoined { get { return string.Join(", ", EstimatorNames ?? new List<string>()); } }
    [Display(Name = "Project Coordinator(s)")]
    public string ProjectCoordinatorNamesJoined { get { return string.Join(", ", ProjectCoordinatorNames ?? new List<string>()); } }
    [Display(Name = "Field Leader")]
    public string FieldLeaderNamesJoined { get { return string.Join(", ", FieldLeaderNames ?? new List<string>()); } }

    [Display(Name = "Project Manager(s)")]
    public List<string>? ProjectManagerNames
    {
        get
        {
            // This keeps members whose role matches and sorts their names with the default string
            // comparer. It returns null when AllActiveTeamMembers is null and an empty list when
            // nothing matches.
            return AllActiveTeamMembers?.Where(x => x.TeamRoleJobTypeId == Model.Enums.JobTypeEnum.ProjectManager).Select(x => x.FullName).OrderBy(x => x).ToList();
        }
    }

    [Display(Name = "Estimators(s)")]
    public List<string>? EstimatorNames
    {
        get
        {
            return AllActiveTeamMembers?.Where(x => x.TeamRoleJobTypeId == Model.Enums.JobTypeEnum.Estimator).Select(x => x.FullName).OrderBy(x => x).ToList();
        }
    }
    [Display(Name = "Project Coordinator(s)")]
    public List<string>? ProjectCoordinatorNames
    {
        get
        {
            return AllActiveTeamMembers?.Where(x => x.TeamRoleJobTypeId == Model.Enums.JobTypeEnum.ProjectCoordinator).Select(x => x.FullName).OrderBy(x => x).ToList();
        }
    }
    [Display(Name = "Field Leader")]
    public List<string>? FieldLeaderNames
    {
        get
        {
            return AllActiveTeamMembers?.Where(x => x.TeamRoleJobTypeId == Model.Enums.JobTypeEnum.FieldLeader).Select(x => x.FullName).OrderBy(x => x).ToList();
        }
    }
}
