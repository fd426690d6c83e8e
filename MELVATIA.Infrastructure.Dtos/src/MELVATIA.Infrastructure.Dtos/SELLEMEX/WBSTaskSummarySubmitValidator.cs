/*
 * Applies the submit-time rule for one task: the current percent, read through
 * CurrentObservedPercentCompleteFilter, must not be null. A task with no current value fails with
 * the enter-or-transfer message, and the read fills the filter's cache.
 */
using FluentValidation;

namespace MELVATIA.Infrastructure.Dtos.SELLEMEX;

public class WBSTaskSummarySubmitValidator : AbstractValidator<WBSTaskSummaryDto>
{
    public WBSTaskSummarySubmitValidator()
    {
        ValidatorHelper();
    }

    protected void ValidatorHelper()
    {
        const string errorMessage = "Required: Enter a current value or Transfer Previous Values.";

        RuleFor(f => f.CurrentObservedPercentCompleteFilter)
            .NotNull()
            .WithMessage(errorMessage);
    }
}
