using MELVATIA.Infrastructure.Dtos.CompositeRates;
using MELVATIA.Infrastructure.Dtos.Projects;
using System.Collections.Generic;

namespace MELVATIA.Infrastructure.Dtos
{
    /// <summary>
    /// ProductivityDifferentialsDto
    /// </summary>
    public class ProductivityDifferentialsDto
    {
        /// <summary>
        /// Gets or sets the composite rates.
        /// </summary>
        public List<CompositeRateDto> CompositeRates { get; set; }

        /// <summary>
        /// Gets or sets the project headers.
        /// </summary>
        public List<ProjectHeaderDto> ProjectHeaders { get; set; }
    }
}
