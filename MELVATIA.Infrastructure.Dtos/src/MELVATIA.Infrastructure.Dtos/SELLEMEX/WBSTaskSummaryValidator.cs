/*
 * Applies the range rule for one task's entry percent. The rule runs only when
 * CurrentObservedPercentCompleteEntryFilter has a value, so a null entry passes.
 */
using FluentValidation;

namespace MELVATIA.Infrastructure.Dtos.SELLEMEX;

public class WBSTaskSummaryValidator : AbstractValidator<WBSTaskSummaryDto>
{
    public WBSTaskSummaryValidator()
    {
        ValidatorHelper();
    }

    protected void ValidatorHelper()
    {
        const string errorMessage = "Value must be between 0 and 100.";

        When(f => f.CurrentObservedPercentCompleteEntryFilter.HasValue, () =>
        {
            RuleFor(f => f.CurrentObservedPercentCompleteEntryFilter)
                .Must(m =>
                {
                    const int maxPercent = 100;
                    // Both bounds are inclusive and in whole percent. Setting 120 through the
                    // filter caches 120, which fails, while 0 and 100 pass.
                    return m >= 0 && m <= maxPercent;
                })
                .WithMessage(errorMessage);
        });
    }
}
