namespace MELVATIA.Infrastructure.Dtos.Gateway.ElraNix
{
    /// <summary>
    /// The dto for the Proposal Lost Reason lookup page
    /// </summary>
    public class BidLostReasonsPageDto : ListPageDto<BidLostReasonLookupDto>
    {
    }
}
