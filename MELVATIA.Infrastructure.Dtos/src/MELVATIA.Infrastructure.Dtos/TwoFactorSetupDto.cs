/*
 * Collects phone details for two-factor setup. PhoneNumber alone is required, AuthyUserId may be
 * null, and UserId stays zero when unset.
 */
using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Infrastructure.Dtos
{
    public class TwoFactorSetupDto
    {
        [Display(Name = "Phone Number")]
        [Required(ErrorMessage = "{0} is required.")]
        public string PhoneNumber { get; set; }
        public string CountryCode { get; set; }
        public int? AuthyUserId { get; set; }
        public int UserId { get; set; }
        public string Email { get; set; }
    }
}
