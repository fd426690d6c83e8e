/*
 * Applies rules only when the financial snapshots differ and the status is Bidding. In that case a
 * bid due date, a version name and ChangesReviewed set to true are all required; otherwise the
 * proposal passes without checks.
 */
using MELVATIA.Common.Enums;
using FluentValidation;
using System;
using System.ComponentModel.DataAnnotations;

namespace MELVATIA.Infrastructure.Dtos.ElraNix.Proposals;

public class ProposalDtoValidator : FluentValidation.AbstractValidator<ProposalDto>
{
    public ProposalDtoValidator()
    {
        When(x => x.FinancialsHaveChanged && x.StatusTypeId == ProjectStatusTypeEnum.Bidding, () =>
        {
            RuleFor(p => p.BidDueDate)
                .NotEmpty()
                .WithMessage("{PropertyName} is required.");

            RuleFor(p => p.RevisionName)
                .NotEmpty()
                .WithMessage("{PropertyName} is required.");

            RuleFor(x => x.ChangesReviewed).Must(x => x.Equals(true)).WithMessage("You must review and approve the changes before proceeding.");
        });
    }
}
