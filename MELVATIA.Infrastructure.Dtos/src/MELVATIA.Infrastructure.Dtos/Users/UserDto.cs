/*
 * Carries a user's profile, organisation ids, job types and notification choices. It has
 * validation attributes on the names and email. Its value equality covers the id, names, email,
 * title, subsidiary, division, job types and the active and deleted flags.
 */
using System.ComponentModel.DataAnnotations;

using MELVATIA.Model.Enums;

namespace MELVATIA.Infrastructure.Dtos.Users;

/// <summary>
/// User data transfer object.
/// </summary>
public class UserDto
{
    public int UserId { get; set; }

    public int CompanyId { get; set; }

    /// <summary>
    /// In these messages {0} is replaced by the Display name, so a blank value gives "First Name is
    /// required."
    /// </summary>
    [Required(ErrorMessage = "{0} is required.")]
    [StringLength(100, ErrorMessage = "{0} must be < {1} characters.")]
    [Display(Name = "First Name")]
    public string FirstName { get; set; }

    [Required(ErrorMessage = "{0} is required.")]
    [StringLength(100, ErrorMessage = "{0} must be < {1} characters.")]
    [Display(Name = "Last Name")]
    public string LastName { get; set; }

    /// <summary>
    /// Joins the two names with one space and no trimming. For example, FirstName "Jo" with a null
    /// LastName gives "Jo " with a trailing space.
    /// </summary>
    [Display(Name = "Name")]
    public string FullName => $"{FirstName} {LastName}";

    [Required(ErrorMessage = "{0} is required.")]
    [EmailAddress(ErrorMessage = "{0} is not a valid e-mail address.")]
    [Display(Name = "Email")]
    public string Email { get; set; }

    /// <summary>
    /// Nullable, so a user may have no team role. This value is kept apart from the JobTypeIds
    /// list.
    /// </summary>
    [Display(Name = "Team Role")]
    public JobTypeEnum? TeamRoleJobTypeId { get; set; }

    /// <summary>
    /// The job types the user holds on projects.
    /// </summary>
    public List<JobTypeEnum> JobTypeIds { get; set; } = [];

    [Display(Name = "Title")]
    public int? TitleId { get; set; }

    [Display(Name = "Subsidiary")]
    public int? SubsidiaryId { get; set; }

    [Display(Name = "Division")]
    public int? DivisionId { get; set; }

    [Display(Name = "Is Active")]
    public bool IsActive { get; set; }

    [Display(Name = "Is Deleted")]
    public bool IsDeleted { get; set; }

    public bool IsUpdated { get; set; }

    /// <summary>
    /// The notification types the user receives.
    /// </summary>
    public List<NotificationTypeEnum> NotificationIds { get; set; } = [];

    public AuditFieldsDto AuditFieldsDto { get; set; }

    /// <summary>
    /// Names and email are compared with null treated as empty, so null equals "". Job type ids are
    /// compared after sorting, so [2, 1] equals [1, 2], and a null list equals an empty one.
    /// TeamRoleJobTypeId, IsUpdated, NotificationIds and AuditFieldsDto are not compared.
    /// </summary>
    public override bool Equals(object obj) => obj is UserDto other
        && other.UserId == UserId
        && other.FirstName.IfNullThenEmptyString() == FirstName.IfNullThenEmptyString()
        && other.LastName.IfNullThenEmptyString() == LastName.IfNullThenEmptyString()
        && other.Email.IfNullThenEmptyString() == Email.IfNullThenEmptyString()
        && other.TitleId == TitleId
        && other.SubsidiaryId == SubsidiaryId
        && other.DivisionId == DivisionId
        && (other.JobTypeIds ?? []).Order().SequenceEqual((JobTypeIds ?? []).Order())
        && other.IsActive == IsActive
        && other.IsDeleted == IsDeleted;

    /// <summary>
    /// Hashes only UserId, which Equals also requires to match, so equal users always share a hash.
    /// </summary>
    public override int GetHashCode() => UserId.GetHashCode();
}
