using MELVATIA.Infrastructure.Dtos.Contracts;
using MELVATIA.Infrastructure.Dtos.SELLEMEX;

namespace MELVATIA.Infrastructure.Dtos.Gateway
{
    /// <summary>
    /// Page DTO for the SELLEMEX Interconnection page
    /// </summary>
    public class SELLEMEXInterconnectionPageDto
    {
        /// <summary>
        /// Gets or sets the SELLEMEXDetails
        /// </summary>
        public SELLEMEXDetailsDto SELLEMEXDetails { get; set; }

        /// <summary>
        /// Gets or sets the SELLEMEXProjectDtos
        /// </summary>
        public List<SellemexProjectDto> SELLEMEXProjects { get; set; }

        /// <summary>
        /// Gets or sets the ContractDto
        /// </summary>
        public ContractDto Contract { get; set; }
    }
}
