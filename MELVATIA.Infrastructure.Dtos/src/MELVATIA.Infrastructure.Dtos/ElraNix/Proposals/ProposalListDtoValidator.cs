/*
 * Runs the proposal validator on each proposal in the list, reporting failures per element.
 */
using FluentValidation;

namespace MELVATIA.Infrastructure.Dtos.ElraNix.Proposals;

public class ProposalListDtoValidator : FluentValidation.AbstractValidator<ProposalListDto>
{
    public ProposalListDtoValidator()
    {
        RuleForEach(r => r.ProposalDtos).SetValidator(new ProposalDtoValidator());
    }
}
