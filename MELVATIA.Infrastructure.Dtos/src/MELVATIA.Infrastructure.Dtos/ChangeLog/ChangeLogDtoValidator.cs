/*
 * Validates a change log line only when it is neither blank nor removed, so empty rows and removed
 * rows pass with no errors. The required fields then grow with the status. Status, work type and
 * description are always required. Proposals are required when proposal data is used. The four
 * cost and price figures are required for Proposed or ContractApproved, and a change order only
 * for ContractApproved.
 */
using MELVATIA.Common.Enums;
using FluentValidation;

namespace MELVATIA.Infrastructure.Dtos.ChangeLog
{
    public class ChangeLogDtoValidator : AbstractValidator<ChangeLogDto>
    {
        public ChangeLogDtoValidator()
        {
            When(x => !(x.IsBlankLine || x.Removed), ConditionalValidation);
        }

        private void ConditionalValidation()
        {
            RuleFor(x => x.CurrentStatus)
                .NotEmpty().WithMessage("{PropertyName} is required.");

            // NotEmpty fails on the default value 0, so an unselected lookup id is reported as
            // missing.
            RuleFor(x => x.CurrentStatusLookupId)
                .NotEmpty().WithMessage("{PropertyName} is required.");

            RuleFor(x => x.WorkTypeLookupId)
                .NotEmpty().WithMessage("{PropertyName} is required.");

            RuleFor(x => x.Description)
                .NotEmpty().WithMessage("{PropertyName} is required.")
                .MaximumLength(2000).WithMessage("{PropertyName} must be < {MaxLength} characters.");

            RuleFor(x => x.NewNote).MaximumLength(2000).WithMessage("{PropertyName} must be < {MaxLength} characters.");

            When(x => x.UseProposalData, () =>
            {
                RuleFor(x => x.SelectedProposals)
                    .NotEmpty().WithMessage("{PropertyName} is required.");
            });

            // ContractApproved falls under both this block and the next, so it needs the figures
            // and a change order.
            When(x => x.CurrentStatus == ChangeLogStatusTypeEnum.Proposed || x.CurrentStatus == ChangeLogStatusTypeEnum.ContractApproved, () =>
            {
                RuleFor(x => x.EstimatedCost)
                    .NotEmpty().WithMessage("{PropertyName} is required.");
                RuleFor(x => x.EstimatedLaborCost)
                    .NotEmpty().WithMessage("{PropertyName} is required.");
                RuleFor(x => x.EstimatedLaborHours)
                    .NotEmpty().WithMessage("{PropertyName} is required.");
                RuleFor(x => x.SubmittedPrice)
                    .NotEmpty().WithMessage("{PropertyName} is required.");
            });

            When(x => x.CurrentStatus == ChangeLogStatusTypeEnum.ContractApproved, () =>
            {
                RuleFor(x => x.SelectedChangeOrder)
                    .NotEmpty().WithMessage("{PropertyName} is required.");
            });
        }
    }
}
