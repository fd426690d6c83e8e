/*
 * Carries a submitted two-factor code with remember options. Only TwoFactorCode is required, while
 * Email and the nullable UserId identify the user without validation.
 */
using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Infrastructure.Dtos
{
    public class TwoFactorCodeDto
    {
        [Display(Name = "Two Factor Code")]
        [Required(ErrorMessage = "{0} is required.")]
        public string TwoFactorCode { get; set; }

        [Display(Name = "Remember Browser")]
        public bool RememberBrowser { get; set; }

        [Display(Name = "Remember My Email")]
        public bool RememberMe { get; set; }

        public string Email { get; set; }
        public int? UserId { get; set; }
    }
}
