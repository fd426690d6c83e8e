/*
 * Adds display names for the subsidiary, division, construction and market classification to the
 * project setup data; the inherited Equals ignores these names.
 */
namespace MELVATIA.Infrastructure.Dtos.Projects
{
    public class ProjectSetupOverviewDto : ProjectSetupDto
    {
        public string SubsidiaryName { get; set; }
        public string DivisionName { get; set; }
        public string ConstructionName { get; set; }
        public string MarketSectorName { get; set; }
        public string MarketSegmentName { get; set; }
        public string MarketCategoryName { get; set; }
        public string MarketSubcategoryName { get; set; }
    }
}
