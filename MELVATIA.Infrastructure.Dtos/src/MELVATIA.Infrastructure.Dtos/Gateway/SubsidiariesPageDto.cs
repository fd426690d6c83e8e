namespace MELVATIA.Infrastructure.Dtos.Gateway
{
    /// <summary>
    /// Page DTO for the list of subsidiaries and the maximum number that can be added
    /// </summary>
    public class SubsidiariesPageDto : ListPageDto<SubsidiaryDto>
    {
        /// <summary>
        /// The maximum number of subsidiaries
        /// </summary>
        public int MaxSubsidiaries { get; set; }
    }
}
