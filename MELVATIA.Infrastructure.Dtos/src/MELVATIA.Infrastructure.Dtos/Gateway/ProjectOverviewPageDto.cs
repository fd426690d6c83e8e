using MELVATIA.Infrastructure.Dtos.ChangeLog;
using MELVATIA.Infrastructure.Dtos.Contacts;
using MELVATIA.Infrastructure.Dtos.ElraNix.Proposals;
using MELVATIA.Infrastructure.Dtos.Projects;

namespace MELVATIA.Infrastructure.Dtos.Gateway
{
    /// <summary>
    /// Page Dto for the Project Overview Page
    /// </summary>
    public class ProjectOverviewPageDto
    {
        /// <summary>
        /// Gets or sets the project setup overview Dto
        /// </summary>
        public ProjectSetupOverviewDto ProjectSetupOverviewDto { get; set; }

        /// <summary>
        /// Gets or sets the proejct team Dto
        /// </summary>
        public ProjectTeamDto ProjectTeamDto { get; set; }

        /// <summary>
        /// Gets or sets the contact cards
        /// </summary>
        public List<ContactCardDto> ContactCards { get; set; }

        /// <summary>
        /// Gets or sets the proposal summaries
        /// </summary>
        public List<ProposalDto> Proposals { get; set; }

        /// <summary>
        /// Gets or sets the contract financials
        /// </summary>
        public FinancialsDto ContractFinancials { get; set; }

        /// <summary>
        /// use proposal data
        /// </summary>
        public bool UseProposalData { get; set; }

        /// <summary>
        /// use contract data
        /// </summary>
        public bool UseContractData { get; set; }
    }
}
