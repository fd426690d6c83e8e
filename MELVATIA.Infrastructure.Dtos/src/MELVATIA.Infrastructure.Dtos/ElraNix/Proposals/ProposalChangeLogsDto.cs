/*
 * Links a proposal to its change log ids and one financial line item.
 */
using MELVATIA.Infrastructure.Dtos.ChangeLog;
using System.Collections.Generic;

namespace MELVATIA.Infrastructure.Dtos.ElraNix.Proposals;

public class ProposalChangeLogsDto
{
    public int ProposalId { get; set; }
    public List<int> ChangeLogIds { get; set; }
    public FinancialLineItemDto BiddingFinancialsDto { get; set; }
}
