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

    [Required(ErrorMessage = "{0} is required.")]
    [StringLength(100, ErrorMessage = "{0} must be < {1} characters.")]
    [Display(Name = "First Name")]
    public string FirstName { get; set; }

    [Required(ErrorMessage = "{0} is required.")]
    [StringLength(100, ErrorMessage = "{0} must be < {1} characters.")]
    [Display(Name = "Last Name")]
    public string LastName { get; set; }

    [Display(Name = "Name")]
    public string FullName => $"{FirstName} {LastName}";

    [Required(ErrorMessage = "{0} is required.")]
    [EmailAddress(ErrorMessage = "{0} is not a valid e-mail address.")]
    [Display(Name = "Email")]
    public string Email { get; set; }

    [Display(Name = "Team Role")]
    public JobTypeEnum? TeamRoleJobTypeId { get; set; }

    /// <summary>
    /// The job types the user holds on projects.
    /// </summary>
    public List<JobTypeEnum> JobTypeIds { get; set; } = [];
}
