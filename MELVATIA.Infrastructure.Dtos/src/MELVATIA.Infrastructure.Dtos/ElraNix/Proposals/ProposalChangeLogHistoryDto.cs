/*
 * Groups the tracked entity changes recorded under one change log id.
 */
using System.Collections.Generic;

namespace MELVATIA.Infrastructure.Dtos.ElraNix.Proposals;

public class ProposalChangeLogHistoryDto
{
    public int ChangeLogId { get; set; }
    public List<ElraNixEntityChangeTrackerDto> Histories { get; set; }
}
