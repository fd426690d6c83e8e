using MELVATIA.Model;
using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Infrastructure.Dtos
{
    /// <summary>
    /// FeedbackDto
    /// </summary>
    public class FeedbackDto
    {
        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        [Required(ErrorMessage = "{0} is required.")]
        [StringLength(maximumLength: 2000, ErrorMessage = "{0} must be < {1} characters.")]
        [Display(Name = "Feedback")]
        public string Message { get; set; }
    }
}
