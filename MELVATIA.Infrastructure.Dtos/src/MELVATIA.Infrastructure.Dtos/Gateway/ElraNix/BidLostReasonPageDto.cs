using MELVATIA.Infrastructure.Dtos.Helpers;

namespace MELVATIA.Infrastructure.Dtos.Gateway.ElraNix
{
    /// <summary>
    /// The page data to be returned when viewing Bid Lost Reason lookups
    /// </summary>
    public class BidLostReasonPageDto
    {
        /// <summary>
        /// Gets or Sets ProposalLost ReasonDto
        /// </summary>
        public BidLostReasonLookupDto Dto { get; set; }

        /// <summary>
        /// Bid Lost Reason Select List
        /// </summary>
        public List<SelectOptionDto<int>> BidLostReasons { get; set; }
    }
}
