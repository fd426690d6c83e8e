/*
 * Requires a bid due date and a version name on every version change; NotEmpty rejects a null
 * date, and a null, empty or whitespace-only name.
 */
using MELVATIA.Common.Enums;
using FluentValidation;
using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Infrastructure.Dtos.ElraNix.Proposals;

public class ProposalVersionChangeDtoValidator : FluentValidation.AbstractValidator<ProposalVersionChangeDto>
{
    public ProposalVersionChangeDtoValidator()
    {
        RuleFor(p => p.BidDueDate)
                .NotEmpty()
                .WithMessage("{PropertyName} is required.");

        RuleFor(p => p.RevisionName)
            .NotEmpty()
            .WithMessage("{PropertyName} is required.");
    }
}
