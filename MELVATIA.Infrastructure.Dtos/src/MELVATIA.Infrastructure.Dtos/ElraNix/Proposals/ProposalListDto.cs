/*
 * Wraps a list of proposals so they can be validated and submitted together.
 */
using System.Collections.Generic;

namespace MELVATIA.Infrastructure.Dtos.ElraNix.Proposals;

public class ProposalListDto
{
    public List<ProposalDto> ProposalDtos { get; set; }
}
