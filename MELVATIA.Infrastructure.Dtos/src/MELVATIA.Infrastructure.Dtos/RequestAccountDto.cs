/*
 * Collects details for an account request. Every field is required, and DataAnnotations validation
 * fills {0} with the Display name.
 */
using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Infrastructure.Dtos
{
    public class RequestAccountDto
    {
        /// <summary>
        /// Example: an empty CompanyName yields "Company Name is required."
        /// </summary>
        [Display(Name = "Company Name")]
        [Required(ErrorMessage = "{0} is required.")]
        public string CompanyName { get; set; }

        [Display(Name = "Job Title")]
        [Required(ErrorMessage = "{0} is required.")]
        public string JobTitle { get; set; }

        [Display(Name = "First Name")]
        [Required(ErrorMessage = "{0} is required.")]
        public string FirstName { get; set; }

        [Display(Name = "Last Name")]
        [Required(ErrorMessage = "{0} is required.")]
        public string LastName { get; set; }

        /// <summary>
        /// Email must also pass the EmailAddress format check, reported as "Invalid Email". Phone
        /// below has no format check.
        /// </summary>
        [Display(Name = "Email")]
        [Required(ErrorMessage = "{0} is required.")]
        [EmailAddress(ErrorMessage = "Invalid Email")]
        public string Email { get; set; }

        [Display(Name = "Phone")]
        [Required(ErrorMessage = "{0} is required.")]
        public string Phone { get; set; }
    }
}
