/*
 * Holds a contact person checked by data annotation validation: first and last name are required,
 * the text fields have length caps, and Email must pass the EmailAddress check when it is set.
 */
using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Model;

/// <summary>
/// Base entity of a contact person.
/// </summary>
public class PersonBase
{
    public int Id { get; set; }

    /// <summary>
    /// The range starts at 1, so an unset CustomerId of 0 fails with "Company is required.",
    /// because the Display name fills {0}.
    /// </summary>
    [Range(1, int.MaxValue, ErrorMessage = "{0} is required.")]
    [Display(Name = "Company")]
    public int CustomerId { get; set; }

    [Required(ErrorMessage = "{0} is required.")]
    [StringLength(100, ErrorMessage = "{0} must be < {1} characters.")]
    [Display(Name = "First Name")]
    public string FirstName { get; set; }

    [Required(ErrorMessage = "{0} is required.")]
    [StringLength(100, ErrorMessage = "{0} must be < {1} characters.")]
    [Display(Name = "Last Name")]
    public string LastName { get; set; }

    [StringLength(100, ErrorMessage = "{0} must be < {1} characters.")]
    [Display(Name = "Job Title")]
    public string JobTitle { get; set; }

    /// <summary>
    /// EmailAddressAttribute lets null pass, so the email is optional and only a value that is
    /// present is checked.
    /// </summary>
    [EmailAddress(ErrorMessage = "{0} is not a valid e-mail address.")]
    [Display(Name = "Email")]
    public string Email { get; set; }

    [Display(Name = "Phone")]
    public string Phone { get; set; }

    [StringLength(2000, ErrorMessage = "{0} must be < {1} characters.")]
    [Display(Name = "Notes")]
    public string Notes { get; set; }
}
