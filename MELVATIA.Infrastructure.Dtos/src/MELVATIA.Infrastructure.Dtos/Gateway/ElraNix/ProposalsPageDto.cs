/*
 * Extends the generic proposal list page with contact type and customer lists for the page to use
 * alongside the listed proposals.
 */
using MELVATIA.Infrastructure.Dtos.Contacts;
using MELVATIA.Infrastructure.Dtos.Gateway.ChangeLogs;
using MELVATIA.Infrastructure.Dtos.ElraNix.Proposals;
using System.Collections.Generic;

namespace MELVATIA.Infrastructure.Dtos.Gateway.ElraNix
{
    public class ProposalsPageDto : ListPageDto<ProposalDto>
    {
        public List<ContactTypeDto> ContactTypes { get; set; }
        public List<CustomerDto> Customers { get; set; }
    }
}
