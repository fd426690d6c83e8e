/*
 * Pairs a project id with a customer; Required rejects a null customer, while ProjectId has no
 * rule.
 */
using System.ComponentModel.DataAnnotations;
using MELVATIA.Infrastructure.Dtos.Contacts;

namespace MELVATIA.Infrastructure.Dtos.Projects
{
    public class ProjectCustomerDto
    {
        public int ProjectId { get; set; }

        [Required(ErrorMessage = "{0} is required.")]
        [Display(Name = "Customer")]
        public CustomerDto CustomerDto { get; set; }
    }
}
