/*
 * Holds one bidding record plus customer, contact type and contract type lists and change log data
 * for a proposal page; every list starts null until assigned.
 */
using FluentValidation;

using MELVATIA.Infrastructure.Dtos.Contacts;
using MELVATIA.Infrastructure.Dtos.Contracts;
using MELVATIA.Infrastructure.Dtos.ElraNix.Proposals;
using System.Collections.Generic;

namespace MELVATIA.Infrastructure.Dtos.Gateway.ElraNix
{
    public class ProposalPageDto
    {
        public BiddingDto Dto { get; set; }
        public List<CustomerDto> Customers { get; set; }
        public List<ContactTypeDto> ContactTypes { get; set; }
        public List<ContractTypeDto> ContractTypes { get; set; }
        public ChangeLogListDataDto ChangeLogListDataDto { get; set; }
    }
}
