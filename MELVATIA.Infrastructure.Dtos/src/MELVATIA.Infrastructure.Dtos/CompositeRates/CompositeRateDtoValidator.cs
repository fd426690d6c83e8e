/*
 * Requires a composite rate and an implementation date, and makes labor costs and labor hours a
 * pair.
 */
using FluentValidation;

namespace MELVATIA.Infrastructure.Dtos.CompositeRates
{
    public class CompositeRateDtoValidator : AbstractValidator<CompositeRateDto>
    {
        public CompositeRateDtoValidator()
        {
            RuleFor(x => x.CompositeRate)
                .NotNull().WithMessage("{PropertyName} is required.");

            RuleFor(x => x.ImplementationDate)
                .NotNull().WithMessage("{PropertyName} is required.");

            // Together these two blocks mean both or neither: costs of 500 with no hours fail on
            // LaborHours, and neither value set passes.
            When(x => x.LaborCosts.HasValue, () =>
            {
                RuleFor(x => x.LaborHours)
                    .NotNull().WithMessage("{PropertyName} is required.");
            });

            When(x => x.LaborHours.HasValue, () =>
            {
                RuleFor(x => x.LaborCosts)
                    .NotNull().WithMessage("{PropertyName} is required.");
            });
        }
    }
}
