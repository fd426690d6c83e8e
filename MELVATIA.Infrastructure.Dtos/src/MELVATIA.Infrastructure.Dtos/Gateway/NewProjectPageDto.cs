using MELVATIA.Infrastructure.Dtos.Projects;

namespace MELVATIA.Infrastructure.Dtos.Gateway
{

    /// <summary>
    /// The dto for the New Project Page
    /// </summary>
    public class NewProjectPageDto : ProjectPageListsDto
    {
        /// <summary>
        /// Gets or sets Dto
        /// </summary>
        public ProjectCreateDto ProjectCreateDto { get; set; }
    }
}
