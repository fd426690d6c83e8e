/*
 * Holds the input for creating a project, with data-annotation attributes that a validator reads;
 * in each message {0} is replaced by the Display name and {1} by the StringLength limit.
 */
using System.ComponentModel.DataAnnotations;
using MELVATIA.Infrastructure.Dtos.Contacts;

namespace MELVATIA.Infrastructure.Dtos.Projects
{
    public class ProjectCreateDto
    {
        [Required(ErrorMessage = "{0} is required.")]
        [StringLength(200, ErrorMessage = "{0} must be < {1} characters.")]
        [Display(Name = "Project Name")]
        public string Name { get; set; }

        /// <summary>
        /// Range starts at 1, so the int default of 0, left when nothing is chosen, fails with the
        /// "is required" message.
        /// </summary>
        [Range(1, int.MaxValue, ErrorMessage = "{0} is required.")]
        [Display(Name = "Subsidiary")]
        public int SubsidiaryId { get; set; }
        [Range(1, int.MaxValue, ErrorMessage = "{0} is required.")]
        [Display(Name = "Division")]
        public int DivisionId { get; set; }

        [StringLength(2000, ErrorMessage = "{0} must be < {1} characters.")]
        [Display(Name = "Description")]
        public string Description { get; set; }

        [Required(ErrorMessage = "{0} is required.")]
        [Display(Name = "Customer")]
        public CustomerDto CustomerDto { get; set; }

        // People
        public ProjectTeamDto ProjectTeamDto { get; set; }

        public int ProjectId { get; set; }

        public string ProposalNumber { get; set; }
    }
}
