namespace MELVATIA.Infrastructure.Dtos.Gateway
{
    /// <summary>
    /// Represents the data in the Work Type lookup page
    /// </summary>
    public class WorkTypePageDto : ListPageDto<WorkTypeLookupDto>
    {
        /// <summary>
        /// Gets or sets the Dto
        /// </summary>
        public WorkTypeLookupDto Dto { get; set; }
    }
}
