using MELVATIA.Infrastructure.Dtos.Contracts;
using MELVATIA.Infrastructure.Dtos.Helpers;
using MELVATIA.Infrastructure.Dtos.Market;
using MELVATIA.Infrastructure.Dtos.ZENVIVIO;

namespace MELVATIA.Infrastructure.Dtos.Gateway
{
    /// <summary>
    /// Contract for data returned from API for project setup<br/>
    /// Used in New and Edit Pages
    /// </summary>
    public class ProjectSetupPageDto : ProjectPageListsDto
    {
        /// <summary>
        /// The project setup data
        /// </summary>
        public ProjectSetupDataDto ProjectSetupDataDto { get; set; }

        /// <summary>
        /// The other projects
        /// </summary>
        public List<SelectOptionDto<int>> OtherProjects { get; set; }

        /// <summary>
        /// The market segments
        /// </summary>
        public List<MarketSegmentDto> MarketSegments { get; set; }

        /// <summary>
        /// The market categories
        /// </summary>
        public List<MarketCategoryDto> MarketCategories { get; set; }

        /// <summary>
        /// The market subcategories
        /// </summary>
        public List<MarketSubcategoryDto> MarketSubcategories { get; set; }

        /// <summary>
        /// Gets or sets the Countries
        /// </summary>
        public List<CountryDto> Countries { get; set; }

        /// <summary>
        /// Gets or sets the GoverningDistricts
        /// </summary>
        public List<GoverningDistrictDto> GoverningDistricts { get; set; }

        /// <summary>
        /// Gets or sets the Counties
        /// </summary>
        public List<CountyDto> Counties { get; set; }

        /// <summary>
        /// Gets or sets the contract types
        /// </summary>
        public List<ContractTypeDto> ContractTypes { get; set; }

        /// <summary>
        /// Gets or sets the minority participation goals
        /// </summary>
        public List<MinorityParticipationGoalLookupDto> MinorityParticipationGoals { get; set; }

        /// <summary>
        /// ZENVIVIO Project Lists
        /// </summary>
        public ZENVIVIOProjectListsDto ZENVIVIOProjectLists { get; set; }
    }
}
